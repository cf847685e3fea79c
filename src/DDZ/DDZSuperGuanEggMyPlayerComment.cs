/*
 * Runs the local player's seat UI at a card table. Awake finds the operation panels, result
 * labels, a shared clock and the out-card area by name under this object, styles the buttons and
 * wires each one to send a message through TableMsgSender. Callers then drive the seat through
 * calling, grabbing, multiplying and card play with UpdateByTableSeat, UpdateState, the Opreate*
 * methods and OutCardsHandler, and all of these read table state from
 * DDZSuperGuanEggManager.Instance. ShowOp and ShowOutOp leave at most one child of each container
 * active, and SetClockParent moves the single clock object under whichever panel is shown.
 * Placing-order pictures load asynchronously and are tracked by _hadSetOrderPic, so the
 * end-of-game rank check does not replace one that is already set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using QFramework;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using RoomMgr = DDZ.UI.RoomMgr;

namespace DDZ
{
    /// <summary>
    /// Needs a fixed child hierarchy (OpParent, OutOps, Clock, outCardList, orderPic, jiefengNode)
    /// and a grandparent that holds BottomParent/FxUiPos_My. Awake dereferences each Find result
    /// directly, so a renamed or missing child throws a NullReferenceException there.
    /// </summary>
    public class DDZSuperGuanEggMyPlayerComment : MonoBehaviour
    {
        /////////////////选择oP/////////////////
        private GameObject      naozhongObj;
        /// <summary>
        /// Holds the card instances this seat has played. ClearOutCards empties it, and
        /// OutCardsHandler and UpdateByTableSeat fill it; OutCardsHandler also animates it.
        /// </summary>
        private Transform       myOutCardsTran;

        /// <summary>
        /// Effect anchor found two levels above this object and used as the parent for the
        /// FiveCards_Single and SixCards_Pair effects.
        /// </summary>
        private Transform      fxUiPosTran;
        /// <summary>
        /// Parent of every operation panel. ShowOp toggles all of its direct children, so any panel
        /// placed here is hidden whenever another one is shown.
        /// </summary>
        private Transform      ops;
        /// <summary>
        /// Call-score panel with values 0 to 3. The two gray overlays below cover scores 1 and 2
        /// when OpreateCall finds they are no longer above the called score.
        /// </summary>
        private Transform      callScoreOp;
        private Button         call0Btn;
        private Button         call1Btn;
        private Button         call2Btn;
        private Button         call3Btn;
        private GameObject     call1GrayGo;
        private GameObject     call2GrayGo;
        /// <summary>
        /// Each panel has its own Clock slot, and SetClockParent moves the shared clock object into
        /// the slot of the panel being shown.
        /// </summary>
        private Transform      callScoreOpClockTrans;
        /// <summary>
        /// Grab panel. OpreateCall shows it only in grab mode, and only after calledGrab is set.
        /// </summary>
        private Transform      grabDizhuOp;
        private Button         grabBtn;
        private Button         notGrabBtn;
        private Transform      grabDizhuOpClockTrans;
        /// <summary>
        /// Multiply panel whose buttons send 1, 2 or 4. BtnSuperJiaBei also carries the countBg
        /// badge and the tips node that OpreateStartJiabei fills.
        /// </summary>
        private Transform      multiplyOp;
        private Button         jiabei1Btn;
        private Button         jiabei4Btn;
        private Button         sjiabeiGrayBtn;
        private Button         jiabei2Btn;
        private Transform      multiplyOpClockTrans;
        /// <summary>
        /// PlayCardCanNotPassOp panel, which has only hint and play buttons. OpreateNextCard shows
        /// it when a new round starts.
        /// </summary>
        private Transform      activeOp;
        private Button         activeHintBtn;
        /// <summary>
        /// Public, and this class adds no listener to it, so clicks on it are handled outside this
        /// class.
        /// </summary>
        public  Button         activeOutCardBtn;
        private Transform      activeOpClockTrans;
        /// <summary>
        /// PlayCardCanPassOp panel with pass, hint and play buttons. OpreateNextCard shows it when
        /// the round is not new and canCatchCards is nonzero.
        /// </summary>
        private Transform      unactiveOp;
        private Button         unactivePassBtn;
        public  Button         unactiveHintBtn;
        public  Button         unactiveOutCardBtn;
        private Transform      unactiveOpClockTrans;
        /// <summary>
        /// CantAffordOp panel with a pass button only. Showing it makes ShowOp broadcast
        /// CantAffordCardHint with flag 1.
        /// </summary>
        private Transform      cantAffordOp;
        private Button         cantAffordBtn;
        private Transform      cantAffordOpClockTrans;
        /// <summary>
        /// 出牌类
        /// </summary>
        private Transform      outOps;
        /// <summary>
        /// Labels under OutOps that show this seat's last choice. ShowOutOp activates one of them
        /// by reference. OutShowCall maps calls 1 to 3 to the 1fen, 2fen and 3fen children.
        /// </summary>
        private Transform      buchuTrans;
        private Transform      jiabeiTrans;
        private Transform      superJiabeiTrans;
        private Transform      bujiabeiTrans;
        private Transform      bujiaoTrans;
        private Transform      jiaodizhuTrans;
        private Transform      buqiangTrans;
        private Transform      grabdizhuTrans;
        private Transform      fen1Trans;
        private Transform      fen2Trans;
        private Transform      fen3Trans;
        /// <summary>
        /// Added to the clock object at runtime in Awake and initialised there. Every Opreate*
        /// method restarts its countdown from DateTime.Now.
        /// </summary>
        public DDZ.UI.TableClock tableClock;

        /// <summary>
        /// Stays true in this class, so the Awake branch that hides the hint button and shifts the
        /// other buttons runs only if this initialiser is changed.
        /// </summary>
        private bool _isShowHint = true;

        /// <summary>
        /// Last seat state received through UpdateByTableSeat or UpdateState. It starts at -1, and
        /// OutCardsHandler drops non-final plays unless it equals ST_PLAYING.
        /// </summary>
        private int    curStat = -1;
        int            localCardNumSave;

        /// <summary>
        /// Image node that shows the placing picture. DisplayYouPic sets its sprite and
        /// ResetOrderPic hides it.
        /// </summary>
        private Transform _orderPic;
        /// <summary>
        /// Set once a placing picture has been scheduled or loaded, so GameWinCheckRankInfo skips
        /// the rank lookup. ResetOrderPic clears it.
        /// </summary>
        private bool      _hadSetOrderPic;
        /// <summary>
        /// Parent for the instances spawned by ShowJiefengAni. Each call adds a new child here.
        /// </summary>
        private Transform _jiefengNode;

        /// <summary>
        /// Scale the out-card container settles to after the bounce in OutCardsHandler.
        /// </summary>
        private Vector3 _scale = new Vector3(0.9f, 0.9f, 1f);

        private void Awake()
        {
            // Every panel is found under OpParent and every button by its child name.
            // UpdateOperateBtn later reads an Image from the same children, so each named button
            // child needs both a Button and an Image.
            ops                   =  transform.Find("OpParent");
            callScoreOp           =  this.ops.Find("CallScoreOp");
            this.call0Btn         = this.callScoreOp.Find("BtnScore_0").GetComponent<Button>();
            this.call1Btn         = this.callScoreOp.Find("BtnScore_1").GetComponent<Button>();
            this.call2Btn         = this.callScoreOp.Find("BtnScore_2").GetComponent<Button>();
            this.call3Btn         = this.callScoreOp.Find("BtnScore_3").GetComponent<Button>();
            this.call1GrayGo      = this.callScoreOp.Find("BtnScore_1_gray").gameObject;
            this.call2GrayGo      = this.callScoreOp.Find("BtnScore_2_gray").gameObject;
            this.callScoreOpClockTrans = this.callScoreOp.Find("Clock");
            grabDizhuOp           =  this.ops.Find("GrabDizhuOp");
            this.grabBtn          = this.grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Button>();
            this.notGrabBtn       = this.grabDizhuOp.Find("BtnNotGrab").GetComponent<Button>();
            this.grabDizhuOpClockTrans = this.grabDizhuOp.Find("Clock");
            multiplyOp            =  this.ops.Find("MultiplyOp");
            this.jiabei1Btn       = this.multiplyOp.Find("BtnBuJiaBei").GetComponent<Button>();
            this.jiabei2Btn       = this.multiplyOp.Find("BtnJiaBei").GetComponent<Button>();
            this.jiabei4Btn       = this.multiplyOp.Find("BtnSuperJiaBei").GetComponent<Button>();
            this.sjiabeiGrayBtn   = this.multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Button>();
            this.multiplyOpClockTrans = multiplyOp.Find("Clock");
            activeOp              =  ops.Find("PlayCardCanNotPassOp");
            this.activeHintBtn    = activeOp.Find("BtnHint").GetComponent<Button>();
            this.activeOutCardBtn = activeOp.Find("BtnPlayCard").GetComponent<Button>();
            activeOpClockTrans    =  activeOp.Find("Clock");
            this.unactiveOp       =  this.ops.Find("PlayCardCanPassOp");
            this.unactivePassBtn  = this.unactiveOp.Find("BtnPass").GetComponent<Button>();
            this.unactiveHintBtn  = this.unactiveOp.Find("BtnHint").GetComponent<Button>();
            this.unactiveOutCardBtn = this.unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
            this.unactiveOpClockTrans = this.unactiveOp.Find("Clock");
            // With the hint button hidden, the pass button and the clock move right by 150 local
            // units and the play button moves left by 70 to fill the gap. For example, a pass
            // button at x = -200 ends up at x = -50.
            if (!_isShowHint)
            {
                this.unactiveHintBtn.gameObject.SetActiveEx(false);
                Vector3 unactivePos = this.unactivePassBtn.gameObject.transform.localPosition;
                Vector3 centerPos   = this.unactiveOutCardBtn.gameObject.transform.localPosition;
                Vector3 clockPos    = this.unactiveOpClockTrans.transform.localPosition;
                this.unactivePassBtn.gameObject.transform.localPosition =
                    new Vector3(unactivePos.x + 150, unactivePos.y, unactivePos.z);
                this.unactiveOpClockTrans.transform.localPosition =
                    new Vector3(clockPos.x + 150, clockPos.y, clockPos.z);
                this.unactiveOutCardBtn.gameObject.transform.localPosition = new Vector3(centerPos.x - 70, centerPos.y, centerPos.z);
            }
            this.cantAffordOp                         = this.ops.Find("CantAffordOp");
            this.cantAffordBtn                        = this.cantAffordOp.Find("BtnPass").GetComponent<Button>();
            this.cantAffordOpClockTrans               = this.cantAffordOp.Find("Clock");
            this.naozhongObj                          = transform.Find("Clock").gameObject;
            // TableClock is added here and Init is called before any method can start a countdown,
            // so the prefab does not need to carry the component.
            this.tableClock                           = this.naozhongObj.AddComponent<DDZ.UI.TableClock>();
            this.tableClock.Init();
            this.outOps                              = this.transform.Find("OutOps");
            this.buchuTrans                          = this.outOps.Find("buchu");
            this.bujiabeiTrans                       = this.outOps.Find("bujiabei");
            this.jiabeiTrans                         = this.outOps.Find("jiabei");
            this.superJiabeiTrans                    = this.outOps.Find("superJiabei");
            this.bujiaoTrans                         = this.outOps.Find("bujiao");
            this.jiaodizhuTrans                      = this.outOps.Find("jiaodizhu");
            this.buqiangTrans                        = this.outOps.Find("buqiang");
            this.grabdizhuTrans                      = this.outOps.Find("grabdizhu");
            this.fen1Trans                           = this.outOps.Find("1fen");
            this.fen2Trans                           = this.outOps.Find("2fen");
            this.fen3Trans                           = this.outOps.Find("3fen");
            
            this.myOutCardsTran                      = this.transform.Find("outCardList");
            // Resolved from the grandparent, so this object must sit exactly two levels below the
            // node that owns BottomParent.
            this.fxUiPosTran                         = this.transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            _orderPic       = transform.Find("orderPic");
            _jiefengNode    = transform.Find("jiefengNode");
            
            // The clock is hidden before any panel is shown. UpdateState(0) also replaces the
            // initial curStat of -1 before listeners are attached and the buttons are restyled.
            naozhongObj.gameObject.SetActive(false);
            this.UpdateState(0);
            this.RegisterBtnsFunc();
            this.UpdateOperateBtn();
        }

        /// <summary>
        /// Finds each button again by name to get its Image and passes TableManager a colour key.
        /// BtnPass, BtnHint, BtnNotGrab, BtnScore_0 and BtnBuJiaBei get blue. BtnPlayCard,
        /// BtnGrabDizhu, BtnScore_1 to 3, BtnJiaBei and BtnSuperJiaBei get yellow. The three gray
        /// overlays get gray.
        /// </summary>
        private void UpdateOperateBtn()
        {
            var activeHintBtn1 = this.activeOp.Find("BtnHint").GetComponent<Image>();
            var activeOutCardBtn1 = this.activeOp.Find("BtnPlayCard")
                                    .GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(activeHintBtn1, "blue");
            TableManager.Instance.ChangeOperateBtn(activeOutCardBtn1, "yellow");

            var unactivePassBtn1 = this.unactiveOp.Find("BtnPass").GetComponent<Image>();
            var unactiveHintBtn1 = this.unactiveOp.Find("BtnHint").GetComponent<Image>();
            var unactiveOutCardBtn1 = this.unactiveOp.Find("BtnPlayCard")
                                      .GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(unactivePassBtn1, "blue");
            TableManager.Instance.ChangeOperateBtn(unactiveHintBtn1, "blue");
            TableManager.Instance.ChangeOperateBtn(unactiveOutCardBtn1, "yellow");

            var grabBtn1 = this.grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Image>();
            var notGrabBtn1 = this.grabDizhuOp.Find("BtnNotGrab").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(notGrabBtn1, "blue");
            TableManager.Instance.ChangeOperateBtn(grabBtn1, "yellow");

            var call0Bn    = this.callScoreOp.Find("BtnScore_0").GetComponent<Image>();
            var call1Btn1  = this.callScoreOp.Find("BtnScore_1").GetComponent<Image>();
            var call2Btn1  = this.callScoreOp.Find("BtnScore_2").GetComponent<Image>();
            var call3Btn1  = this.callScoreOp.Find("BtnScore_3").GetComponent<Image>();
            var call1Gray1 = this.callScoreOp.Find("BtnScore_1_gray").GetComponent<Image>();
            var call2Gray1 = this.callScoreOp.Find("BtnScore_2_gray").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(call0Bn, "blue");
            TableManager.Instance.ChangeOperateBtn(call1Btn1, "yellow");
            TableManager.Instance.ChangeOperateBtn(call2Btn1, "yellow");
            TableManager.Instance.ChangeOperateBtn(call3Btn1, "yellow");
            TableManager.Instance.ChangeOperateBtn(call1Gray1, "gray");
            TableManager.Instance.ChangeOperateBtn(call2Gray1, "gray");

            var cantAffordBtn1 = cantAffordOp.Find("BtnPass").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(cantAffordBtn1, "blue");

            var jiabei1Btn1  = this.multiplyOp.Find("BtnBuJiaBei").GetComponent<Image>();
            var jiabei2Btn1  = this.multiplyOp.Find("BtnJiaBei").GetComponent<Image>();
            var jiabei4Btn1  = this.multiplyOp.Find("BtnSuperJiaBei").GetComponent<Image>();
            var jiabei4Gray1 = this.multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(jiabei1Btn1, "blue");
            TableManager.Instance.ChangeOperateBtn(jiabei2Btn1, "yellow");
            TableManager.Instance.ChangeOperateBtn(jiabei4Btn1, "yellow");
            TableManager.Instance.ChangeOperateBtn(jiabei4Gray1, "gray");
        }

        /// <summary>
        /// Runs once from Awake. Calling it again would add duplicate listeners, and each click
        /// would then send its message twice. Every listener reads the room, table and seat ids
        /// from the singletons at click time, so the same listeners stay valid after those ids
        /// change.
        /// </summary>
        void RegisterBtnsFunc()
        {
            // Call buttons send their score of 0 to 3 through SendMsg_CardCall. The grab buttons
            // below reuse the same message, with 1 for grab and 0 for not grab.
            call0Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId,
                    DDZSuperGuanEggManager.Instance.tableInfo.tableId,
                    DDZSuperGuanEggManager.Instance.mySeatId);
            });

            call1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId,
                    DDZSuperGuanEggManager.Instance.tableInfo.tableId,
                    DDZSuperGuanEggManager.Instance.mySeatId);
            });

            call2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId,
                    DDZSuperGuanEggManager.Instance.tableInfo.tableId,
                    DDZSuperGuanEggManager.Instance.mySeatId);
            });

            call3Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId,
                    DDZSuperGuanEggManager.Instance.tableInfo.tableId,
                    DDZSuperGuanEggManager.Instance.mySeatId);
            });

            // Multiply buttons send 1, 2 or 4 through SendMsg_JiaBei. OutShowJiabei maps these
            // same values back to labels.
            jiabei1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId,
                    DDZSuperGuanEggManager.Instance.tableInfo.tableId,
                    DDZSuperGuanEggManager.Instance.mySeatId);
            });

            jiabei2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId,
                    DDZSuperGuanEggManager.Instance.tableInfo.tableId,
                    DDZSuperGuanEggManager.Instance.mySeatId);
            });

            jiabei4Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // The 4 request is sent only when sjb_day or sjb_count is positive. When both are
                // 0, YueKaMgr's table view opens instead and no message goes out.
                if (DDZSuperGuanEggManager.Instance.myJiabeiInfo.sjb_day > 0 ||
                    DDZSuperGuanEggManager.Instance.myJiabeiInfo.sjb_count > 0)
                {
                    TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId,
                        DDZSuperGuanEggManager.Instance.tableInfo.tableId,
                        DDZSuperGuanEggManager.Instance.mySeatId);
                }
                else
                {
                    Singleton<YueKaMgr>.Instance.TableOpenView();
                }
            });

            // A pass is sent as a play with an empty card list, and the manager's ccrc is the last
            // argument. The cant-afford pass button below sends the identical message.
            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(
                    new List<int>(), RoomMgr.Instance.curRoomId,
                    DDZSuperGuanEggManager.Instance.tableInfo.tableId,
                    DDZSuperGuanEggManager.Instance.mySeatId,
                    DDZSuperGuanEggManager.Instance.ccrc);
            });

            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(
                    new List<int>(), RoomMgr.Instance.curRoomId,
                    DDZSuperGuanEggManager.Instance.tableInfo.tableId,
                    DDZSuperGuanEggManager.Instance.mySeatId,
                    DDZSuperGuanEggManager.Instance.ccrc);
            });

            grabBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId,
                    DDZSuperGuanEggManager.Instance.tableInfo.tableId,
                    DDZSuperGuanEggManager.Instance.mySeatId);
            });

            notGrabBtn.onClick.AddListener(() =>
            {
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId,
                    DDZSuperGuanEggManager.Instance.tableInfo.tableId,
                    DDZSuperGuanEggManager.Instance.mySeatId);
            });
        }

        /// <summary>
        /// Hides the OutOps labels and removes every played card. Each child is deactivated at once
        /// because Destroy only takes effect at the end of the frame. Until then childCount does
        /// not shrink, so the index loop visits each child exactly once.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp();
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                UnityEngine.Object.Destroy(myOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Rebuilds the seat UI from a seat snapshot. It resets panels, labels and cards, then
        /// chooses what to show from the seat's state and from tablestat, the table's stage. States
        /// other than idle, ready and playing only update curStat.
        /// </summary>
        public void UpdateByTableSeat(DDZ.Table.TableSeat tseat, int tablestat,GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case DDZSuperGuanEggManager.ST_IDLE:
                case DDZSuperGuanEggManager.ST_READY:
                    this.ShowOutOp();
                    this.ShowOp();
                    this.ClearOutCards();
                    break;
                case  DDZSuperGuanEggManager.ST_PLAYING:
                {
                    this.ShowOutOp();
                    this.ShowOp();
                    this.ClearOutCards();
                    // In the calling stage, if the acting seat (nowop) is this seat, the call
                    // panel opens with a countdown of 10. Otherwise the recorded call2 (grab mode)
                    // or call is shown as a label.
                    if (tablestat == DDZSuperGuanEggManager.TABLE_STATE_USER_DIZHU)
                    {
                        if (DDZSuperGuanEggManager.Instance.tableInfo.stat.nowop == DDZSuperGuanEggManager.Instance.mySeatId)
                        {
                            this.OpreateCall(10);
                            break;
                        }

                        // 叫完后当前座位展示
                        if (DDZSuperGuanEggManager.Instance.callModeGrab)
                        {
                            this.OutShowGrab(tseat.call2);
                            break;
                        }
                        else
                        {
                            this.OutShowCall(tseat.call);
                            break;
                        }
                    }
                    else if (tablestat == DDZSuperGuanEggManager.TABLE_STATE_USER_JIABEI)
                    {
                        // A @double of 0 opens the multiply panel with a countdown of 5. Any other
                        // value is shown as its label by OutShowJiabei.
                        if (tseat.@double == 0)
                        {
                            this.OpreateStartJiabei(5);
                            break;
                        }
                        else
                        {
                            this.OutShowJiabei(tseat.@double);
                            break;
                        }
                    }
                    else
                    {
                        // A round counts as new when topseat is 0 or equals nowop. For example,
                        // topseat 2 and nowop 2 gives true, while topseat 2 and nowop 3 gives
                        // false.
                        var    newRound = DDZSuperGuanEggManager.Instance.tableInfo.stat.topseat == 0 || DDZSuperGuanEggManager.Instance.tableInfo.stat.topseat == DDZSuperGuanEggManager.Instance.tableInfo.stat.nowop;
                        if (DDZSuperGuanEggManager.Instance.tableInfo.stat.nowop ==
                            DDZSuperGuanEggManager.Instance.mySeatId)
                            this.OpreateNextCard(newRound, 10,DDZSuperGuanEggManager.Instance.canCatchCardsServer);
                        else if (!newRound)
                        {
                            // While this seat still holds the top play, its cards are redrawn from
                            // stat.topcard. They are sorted by value and then reordered for
                            // topCardTypeId, the same way OutCardsHandler orders a normal play.
                            if (DDZSuperGuanEggManager.Instance.tableInfo.stat.topseat == DDZSuperGuanEggManager.Instance.mySeatId)
                            {
                                var topCardList = DDZSuperGuanEggManager.Instance.tableInfo.stat.topcard;
                                var topCardListSort = CardCommon.GetCardListSorted(topCardList);
                                var outcardnums =new List<int>();
                                for (var i = 0; i < topCardListSort.Count;i++)
                                {
                                    outcardnums.Add(topCardListSort[i].ServerNum);
                                }

                                outcardnums = DDZSuperGuanEggCardHelper.OutCardsAgainSort(outcardnums, DDZSuperGuanEggManager.Instance.topCardTypeId);
                                foreach (var servnum in outcardnums)
                                {
                                    GameObject go =
                                        UnityEngine.Object.Instantiate(_cardPrefab_M,
                                            myOutCardsTran);
                                    go.transform.LocalNormalize();
                                    var component =
                                        go.AddComponent<DDZ.UI.DDZGuanEggCardEndComponent>();
                                    // Only values above 53 pass through GetFixedServerNum and get
                                    // the PeiPai tag. Lower values are drawn as they are, and no
                                    // Ji tag is checked on this path.
                                    if (servnum > 53)
                                    {
                                        component.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(servnum));
                                        component.ShowOutCardPeiPaiTag();
                                    }
                                    else
                                    {
                                        component.SetCardInfoByServerNum(servnum);
                                    }
                                }
                            }
                            else if (DDZSuperGuanEggManager.Instance.tableInfo.stat.topseat == DDZSuperGuanEggManager.Instance.leftSeatId && DDZSuperGuanEggManager.Instance.tableInfo.stat.nowop == DDZSuperGuanEggManager.Instance.rightSeatId && DDZSuperGuanEggManager.Instance.tableInfo.stat.nowop == DDZSuperGuanEggManager.Instance.oppositeSeatId)
                                this.ShowOutOp(this.buchuTrans);
                        }
                    }

                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// A lighter reset for when there is no seat snapshot. IDLE clears panels, labels and
        /// cards. READY hides panels, labels and the clock but keeps the played cards. Any other
        /// value only stores curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case DDZSuperGuanEggManager.ST_IDLE:
                {
                    this.ShowOutOp();
                    this.ShowOp();
                    this.ClearOutCards();
                    break;
                }
                case DDZSuperGuanEggManager.ST_READY:
                {
                    this.ShowOp();
                    this.ShowOutOp();
                    this.naozhongObj.SetActive(false);
                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// Each child of the out-card container must carry DDZGuanEggCardEndComponent, as the cards
        /// added by this class do. A child without it would throw a NullReferenceException here.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < this.myOutCardsTran.childCount; i++)
            {
                this.myOutCardsTran.GetChild(i).GetComponent<DDZ.UI.DDZGuanEggCardEndComponent>()
                    .SetGrayShow(true);
            }
        }

        /// <summary>
        /// Draws this seat's play, then plays its effect and voice. islast marks the final reveal:
        /// it bypasses the curStat check, skips effects and voices, and sorts cards by EggCardInfo
        /// with fengRenPeiNum instead of by card type.
        /// </summary>
        public void OutCardsHandler(List<int> outcards,
            List<DDZ.UI.SuperGuanEggCardEndgameClickable> mycardslist, GameObject _cardPrefab_M,
            int outCardType, int outBombType, bool isVertical, bool islast = false, int issvr = 1)
        {
            string returnVoiceName = "";
            bool   isPlayEff       = false;
            // A non-final play that arrives while this seat is not ST_PLAYING is dropped before
            // any UI changes.
            if (curStat != DDZSuperGuanEggManager.ST_PLAYING && !islast)
            {
                return;
            }

            // A null or empty list clears the labels and draws no cards. On a non-final call it
            // also shows buchu, hides every panel and plays the YaoBuQi voice if a name comes
            // back.
            if (outcards == null || outcards.Count == 0)
            {
                this.ShowOutOp();
                if (!islast)
                {
                    this.ShowOutOp(this.buchuTrans);
                    this.ShowOp();
                    bool hasFriend = !DDZSuperGuanEggManager.Instance.IsDizhu(DDZSuperGuanEggManager.Instance.leftSeatId);
                    bool isDizhu   = !DDZSuperGuanEggManager.Instance.IsDizhu(DDZSuperGuanEggManager.Instance.mySeatId);
                    returnVoiceName =
                        TableVoiceHelper.YaoBuQi(DDZSuperGuanEggManager.Instance.myGender, hasFriend, DDZSuperGuanEggManager.Instance.topcards, isDizhu);
                    if (returnVoiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(returnVoiceName);
                        return;
                    }
                }
            }
            else
            {
                this.ShowOutOp();
                this.ShowOp();
                if (!islast)
                {
                    // Special card types play their own effect and voice and set isPlayEff. The
                    // generic ChuPai or GuanPai voice at the end is then skipped, so it does not
                    // also play.
                    switch (outCardType)
                    {
                        case CardType.FiveCards_Single:
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            //顺子特效播放前先播顺子语音，之后再播“顺子几”
                            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetShunZiVoiceName(DDZSuperGuanEggManager.Instance.myGender));
                            isPlayEff = true;
                            break;
                        case CardType.SixCards_Pair:
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetMubanVoiceName(DDZSuperGuanEggManager.Instance.myGender));
                            isPlayEff = true;
                            break;
                        case CardType.Bomb_Six:
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayGangBan(1001, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetGangbanVoiceName(DDZSuperGuanEggManager.Instance.myGender));
                            isPlayEff = true;
                            break;
                        case CardType.Bomb_Normal:
                        {
                            // An outBombType of 2 passes 2 + 3 = 5 to PlayFx_PlayNXingZha, and
                            // types 4 to 10 pass type + 2, so 4 gives 6 and 10 gives 12. Any other
                            // value uses the 2D bomb effect with no voice and leaves isPlayEff
                            // false, so the generic voice follows later.
                            if (outBombType == 2)
                            {
                                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1001, transform.Find("BottomParent/FxPai"), outBombType+3);
                                SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetXingZhaVoiceName(
                                    outBombType, DDZSuperGuanEggManager.Instance.myGender));
                                isPlayEff = true;
                            }
                            else if (outBombType == 4 || outBombType == 5 || outBombType == 6 || outBombType == 7
                                || outBombType == 8 || outBombType == 9 || outBombType == 10)
                            {
                                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayNXingZha(1001, transform.Find("BottomParent/FxPai"), outBombType+2);
                                SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetXingZhaVoiceName(outBombType, DDZSuperGuanEggManager.Instance.myGender));
                                isPlayEff = true;
                            }
                            else
                            {
                                DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayBomb2D(1001, transform.parent.parent.transform.Find("BottomParent/FxPai"), outcards, outBombType);
                                break;
                            }
                            break;
                        }
                        case CardType.Bomb_DF:
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTianWangZha(1001, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(
                                DDZSuperGuanEggManager.Instance.GetTianWangZhaVoiceName(
                                    DDZSuperGuanEggManager.Instance.myGender));
                            isPlayEff = true;
                            break;
                        case CardType.FiveCards_ShunJin:
                            DDZSuperGuanEggTableFxCtrl.Instance.PlayFx_PlayTongHuaShun(1001, transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetTongHuaShunVoiceName(DDZSuperGuanEggManager.Instance.myGender));
                            isPlayEff = true;
                            break;
                        default:
                            break;
                    }
                }
                // Normal plays are sorted by value and then reordered for the card type by
                // OutCardsAgainSort. The final reveal wraps each card in EggCardInfo with
                // fengRenPeiNum and sorts with GetEggCardListSorted.
                List<int> SortedList = new List<int>();
                if (!islast)
                {
                    var cardList = CardCommon.GetCardListSorted(outcards);
                    for (int i = 0; i < cardList.Count; i++)
                    {
                        SortedList.Add(cardList[i].ServerNum);
                    }

                    SortedList = DDZSuperGuanEggCardHelper.OutCardsAgainSort(SortedList, outCardType);
                }
                else
                {
                    List<EggCardInfo> templist = new List<EggCardInfo>();
                    foreach (var cardNum in outcards)
                    {
                        templist.Add(new EggCardInfo(cardNum, DDZSuperGuanEggManager.Instance.fengRenPeiNum));
                    }

                    templist = CardCommon.GetEggCardListSorted(templist);
                    foreach (var eggCardInfo in templist)
                    {
                        SortedList.Add(eggCardInfo.ServerNum);
                    }
                }

                // One prefab instance per card, in sorted order. The Ji tag depends on the raw
                // value and on fengRenPeiNum, and raw values above 53 also get the PeiPai tag, so
                // one card can carry both tags.
                foreach (var servnum in SortedList)
                {
                    GameObject go =
                        UnityEngine.Object.Instantiate(_cardPrefab_M, myOutCardsTran);
                    go.transform.LocalNormalize();
                    var component =
                        go.AddComponent<DDZ.UI.DDZGuanEggCardEndComponent>();
                    // 主牌会有颜色偏移，-53
                    component.SetCardInfoByServerNum(EggCardInfo.GetFixedServerNum(servnum));
                    if (EggCardInfo.GetIsPureJiPaiByServerNum(servnum,
                            DDZSuperGuanEggManager.Instance.fengRenPeiNum))
                    {
                        component.ShowOutCardJiTag();
                    }

                    if (servnum > 53)
                    {
                        component.ShowOutCardPeiPaiTag();
                    }
                }

                // Bounce: tweens on the container transform are killed, the container starts
                // transparent at scale 1.08, and it fades in over 0.035 s while shrinking to
                // OutCardNarrowScale before easing to _scale over 0.1 s. Its position rises 4
                // units and comes back on the same timings. initPosY is read after the kill, and
                // the return move goes to that value.
                myOutCardsTran.DOKill();
                CanvasGroup canvasGroup = myOutCardsTran.gameObject.GetOrAddComponent<CanvasGroup>();
                canvasGroup.alpha      = 0;
                myOutCardsTran.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                canvasGroup.DOFade(1, 0.035f);
                myOutCardsTran.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete += () =>
                {
                    myOutCardsTran.DOScale(_scale, 0.1f).SetEase(Ease.OutQuad);
                };
                var initPosY = myOutCardsTran.localPosition.y;
                var LocalPosY = myOutCardsTran.localPosition.y + 4;
                myOutCardsTran.DOLocalMoveY(LocalPosY, 0.035f).SetEase(Ease.Linear).onComplete += () =>
                {
                    myOutCardsTran.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                };
                
                // The generic voice plays only for non-final plays with no special effect. ChuPai
                // is used when the manager flags a new round, and GuanPai, weighed against
                // topcards, is used otherwise. A null name plays nothing.
                if (!islast)
                {
                    if (isPlayEff)
                    {
                        return;
                    }

                    if (DDZSuperGuanEggManager.Instance.isNewRound)
                    {
                        returnVoiceName =
                            TableVoiceHelper.ChuPai(DDZSuperGuanEggManager.Instance.myGender, outcards, outCardType, outBombType);
                        if (returnVoiceName != null)
                        {
                            SoundMgr.Instance.PlayVoice(returnVoiceName);
                        }
                    }
                    else
                    {
                        var hasFriend = !DDZSuperGuanEggManager.Instance.IsDizhu(DDZSuperGuanEggManager.Instance.leftSeatId);
                        var isDizhu   = !DDZSuperGuanEggManager.Instance.IsDizhu(DDZSuperGuanEggManager.Instance.mySeatId);
                        returnVoiceName = TableVoiceHelper.GuanPai(DDZSuperGuanEggManager.Instance.myGender,
                            hasFriend,
                            DDZSuperGuanEggManager.Instance.topcards, isDizhu, outcards, outCardType, outBombType);
                        if (returnVoiceName != null)
                        {
                            SoundMgr.Instance.PlayVoice(returnVoiceName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In grab mode, the grab panel and its clock appear only when calledGrab is set. Otherwise
        /// the call panel opens with overlays on every score not above called, so called 1 grays
        /// score 1 only and called 2 grays both. In both modes the labels are cleared and the
        /// countdown restarts, even if no panel was shown.
        /// </summary>
        public void OpreateCall(int selfOpTime)
        {
            if (DDZSuperGuanEggManager.Instance.callModeGrab)
            {
                if (DDZSuperGuanEggManager.Instance.calledGrab)
                {
                    this.ShowOp(grabDizhuOp);
                    this.SetClockParent(this.grabDizhuOpClockTrans);
                }
            }
            else
            {
                call1GrayGo.SetActive(DDZSuperGuanEggManager.Instance.called >= 1);
                call2GrayGo.SetActive(DDZSuperGuanEggManager.Instance.called >= 2);
                this.ShowOp(this.callScoreOp);
                this.SetClockParent(this.callScoreOpClockTrans);
            }
            
            this.ShowOutOp();
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Hides all panels, then shows the label for a call of 0 to 3. Any other value leaves the
        /// labels as they were.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            this.ShowOp();
            switch (callScore)
            {
                case 0:
                    this.ShowOutOp(this.bujiaoTrans);
                    break;
                case 1:
                    this.ShowOutOp(this.fen1Trans);
                    break;
                case 2:
                    this.ShowOutOp(this.fen2Trans);
                    break;
                case 3:
                    this.ShowOutOp(this.fen3Trans);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// calledGrab decides how a 0 or 1 is labelled: buqiang or grabdizhu when it is set, bujiao
        /// or jiaodizhu when it is not. Other values leave the labels unchanged.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            this.ShowOp();
            if (DDZSuperGuanEggManager.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case 0:
                        this.ShowOutOp(this.buqiangTrans);
                        break;
                    case 1:
                        this.ShowOutOp(this.grabdizhuTrans);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (callScore)
                {
                    case 0:
                        this.ShowOutOp(this.bujiaoTrans);
                        break;
                    case 1:
                        this.ShowOutOp(this.jiaodizhuTrans);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Fills the BtnSuperJiaBei badge from myJiabeiInfo. A positive sjb_day shows 无限; otherwise
        /// a positive sjb_count shows the count capped at 999, so 1500 shows 999局. With neither,
        /// the badge hides and the tips node shows 获取 with its icon hidden.
        /// </summary>
        public void OpreateStartJiabei(int selfOpTime)
        {
            // 超倍位置显示超倍数量
            Transform countBg = jiabei4Btn.transform.Find("countBg");
            int count = DDZSuperGuanEggManager.Instance.myJiabeiInfo.sjb_count;
            int day = DDZSuperGuanEggManager.Instance.myJiabeiInfo.sjb_day;
            countBg.gameObject.SetActiveEx(count > 0 || day > 0);
            if (day > 0)
            {
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
            }
            else if (count > 0)
            {
                if (count > 999)
                {
                    count = 999;
                }
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = count + "局";
            }
            // 无超倍获取提示
            Transform tips = jiabei4Btn.transform.Find("tips");
            if (day <= 0 && count <= 0)
            {
                tips.gameObject.SetActiveEx(true);
                jiabei4Btn.transform.Find("tips/bg/icon").gameObject.SetActiveEx(false);
                jiabei4Btn.transform.Find("tips/bg/txt_tips").GetComponent<Text>().text = "获取";
            }
            else
            {
                tips.gameObject.SetActiveEx(false);
            }
            this.ShowOp(this.multiplyOp);
            this.SetClockParent(this.multiplyOpClockTrans);
            this.ShowOutOp();
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Hides all panels, then maps 1, 2 and 4, the values the multiply buttons send, to their
        /// labels. Other values, including 0, leave the labels unchanged.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            this.ShowOp();
            switch (multi)
            {
                case 1:
                    this.ShowOutOp(this.bujiabeiTrans);
                    break;
                case 2:
                    this.ShowOutOp(this.jiabeiTrans);
                    break;
                case 4:
                    this.ShowOutOp(this.superJiabeiTrans);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides every panel and label at the end of the multiply stage.
        /// </summary>
        public void JiabeiEnd()
        {
            this.ShowOp();
            this.ShowOutOp();
        }

        /// <summary>
        /// Picks one of three play panels. A new round gets the panel with only hint and play.
        /// Otherwise a canCatchCards of 0 gets the cant-afford panel and raises TableTimeOutPass,
        /// and any other value gets the panel with pass, hint and play. The countdown restarts on
        /// every call.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime,int canCatchCards)
        {
            this.ShowOutOp();
            if (newRound)
            {
                this.ShowOp(this.activeOp);
                this.SetClockParent(this.activeOpClockTrans);
            }
            else
            {
                if (canCatchCards == 0)
                {
                    this.ShowOp(cantAffordOp);
                    this.SetClockParent(cantAffordOpClockTrans);
                    EventCenter.Instance.SendEvent(EventId.TableTimeOutPass);
                }
                else
                {
                    this.ShowOp(this.unactiveOp);
                    this.SetClockParent(this.unactiveOpClockTrans);
                }
            }

            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Activates only curOp among the children of ops. A null value, or a transform that is not
        /// a direct child, hides them all. Every call broadcasts CantAffordCardHint with 1 when
        /// curOp is cantAffordOp and 0 otherwise, so listeners receive 0 whenever the panels are
        /// hidden.
        /// </summary>
        private void ShowOp(Transform curOp = null)
        {
            for (int i = 0; i < ops.childCount; i++)
            {
                if (curOp == ops.GetChild(i))
                {
                    ops.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    ops.GetChild(i).gameObject.SetActive(false);
                }
            }

            int flag = curOp == cantAffordOp ? 1 : 0;
            EventCenter.Instance.SendEvent(EventId.CantAffordCardHint, flag);
        }

        /// <summary>
        /// Same selection rule as ShowOp, applied to the OutOps labels and sending no event. A null
        /// value hides every label.
        /// </summary>
        private void ShowOutOp(Transform curOp = null)
        {
            for (int i = 0; i < outOps.childCount; i++)
            {
                if (curOp == outOps.GetChild(i))
                {
                    outOps.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    outOps.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Shows the one clock object and reparents it under the given slot. Under the two play
        /// panels it sits at the slot origin; under any other slot it sits 32 units below.
        /// </summary>
        private void SetClockParent(Transform parent)
        {
            this.naozhongObj.SetActive(true);
            this.naozhongObj.transform.SetParent(parent);
            if (parent == this.activeOpClockTrans || parent == this.unactiveOpClockTrans)
            {
                this.naozhongObj.transform.localPosition = new Vector3(0, 0, 0);
                return;
            }

            this.naozhongObj.transform.localPosition = new Vector3(0, -32, 0);
        }

        public void ShowLastCardsVoice(int num)
        {
            if (num>0 && num<11)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }

        /// <summary>
        /// Sets the flag before the coroutine starts, so a GameWinCheckRankInfo call during the
        /// animation's delay does not load a rank picture.
        /// </summary>
        public void ShowTouYouAni(GameObject go, Transform goParent)
        {
            _hadSetOrderPic = true;
            StartCoroutine(BeginShowTouYouAni(go, goParent));
        }

        /// <summary>
        /// Waits 1.3 s, spawns a copy of go, plays its first Spine animation once and plays the
        /// voice. After 2 more seconds it shrinks the copy to (0.375, 0.312) and moves it to
        /// _orderPic over 0.3 s.
        /// </summary>
        IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
        {
            if (go == null || goParent == null)
            {
                yield break;
            }

            yield return new WaitForSeconds(1.3f);
            var obj = Instantiate(go, goParent);
            obj.SetActiveEx(true);
            SkeletonGraphic ani = obj.GetComponent<SkeletonGraphic>();
            if (ani != null)
            {
                // Uses track 0 with looping off and takes the first entry in the skeleton's
                // animation list, so the skeleton needs at least one animation.
                ani.AnimationState.SetAnimation(0, ani.SkeletonData.Animations.Items[0], false);
            }
            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetYouVoiceName(DDZSuperGuanEggManager.Instance.myGender,1));
            yield return new WaitForSeconds(2.0f);
            obj.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.3f);
            // The target is _orderPic's position at the moment the tween is created. On arrival
            // the copy is destroyed and the order 1 picture is loaded.
            obj.transform.DOMove(_orderPic.position, 0.3f).onComplete += () =>
            {
                GameObject.Destroy(obj);
                if (_orderPic != null)
                {
                    DisplayYouPic(1);
                }
            };
        }

        /// <summary>
        /// Orders outside 1 to 4 are ignored. Orders 1, 2 and 3 each pick their own sprite, and 4
        /// keeps guan_egg_head_mo_you.png. The flag is set at once, but the sprite arrives later
        /// through the load callback, which does nothing if _orderPic is null or the load returned
        /// null.
        /// </summary>
        public void DisplayYouPic(int order)
        {
            if (order < 1 || order > 4)
            {
                return;
            }
            string touyou = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                touyou = "guan_egg_head_tou_you.png";
            }else if (order == 2)
            {
                touyou = "guan_egg_head_er_you.png";
            }else if (order == 3)
            {
                touyou = "guan_egg_head_san_you.png";
            }
            string path = "UI/Atlas/guanegg/" + touyou;
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (UnityEngine.Object obj) =>
            {
                //防空
                if (_orderPic == null || obj == null)
                {
                    return;
                }
                    
                // The sprite is assigned only when it changed, while the node is activated in
                // every case.
                if (_orderPic.GetComponent<Image>().sprite != (obj as Sprite))
                {
                    _orderPic.GetComponent<Image>().sprite = obj as Sprite;
                }

                _orderPic.gameObject.SetActiveEx(true);
            }, true);
            _hadSetOrderPic = true;
        }

        /// <summary>
        /// Shows the picture from the final ranking only when neither ShowTouYouAni nor
        /// DisplayYouPic has set it since the last ResetOrderPic. A rank outside 1 to 4 shows
        /// nothing.
        /// </summary>
        public void GameWinCheckRankInfo(DDZ.Table.TableCallGameWin gameWin, int seatId)
        {
           if (!_hadSetOrderPic)
           {
               int rank = DDZGuanEggJiesuanMgr.Instance.GetUserRankBySeatId(gameWin, seatId);
               DisplayYouPic(rank);
           }
        }

        /// <summary>
        /// Each call adds a new prefab instance under jiefengNode and plays the voice for myGender.
        /// </summary>
        public void ShowJiefengAni(GameObject prefab)
        {
            Instantiate(prefab, _jiefengNode);
            SoundMgr.Instance.PlayVoice(DDZSuperGuanEggManager.Instance.GetJieFengVoiceName(DDZSuperGuanEggManager.Instance.myGender));
        }

        /// <summary>
        /// Hides the picture and clears the flag, so the next GameWinCheckRankInfo can set it
        /// again.
        /// </summary>
        public void ResetOrderPic()
        {
            _orderPic.gameObject.SetActiveEx(false);
            _hadSetOrderPic = false;
        }
    }
}
