/*
 * Drives the local player's seat area on the card table: at most one panel of action buttons, at
 * most one result label, a countdown clock, and the cards this seat has played. Awake looks up
 * every child node by a fixed name, adds and initialises the TableClock, hides everything, and
 * wires each button to send a message through TableMsgSender with the room, table and seat ids
 * read from DDZBigBangManager at click time. Callers then push state in: UpdateByTableSeat
 * rebuilds the view from a seat snapshot, the Opreate* methods open a panel and restart the clock,
 * the OutShow* methods show a label, and OutCardsHandler moves played cards from the hand into
 * outCardList with effects, a short bounce and a voice line. ShowOp and ShowOutOp share one rule:
 * activate the matching child of their parent and deactivate all the others.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using DDZ.Table;

namespace DDZ
{
    /// <summary>
    /// Keeps two pieces of per-seat state besides the cached node references: curStat, which gates
    /// OutCardsHandler, and localCardNumSave, which keeps the low-card warning voice from
    /// repeating.
    /// </summary>
    public class DDZBigBangMyPlayerComment : MonoBehaviour
    {
        #region 操作区域
        /// <summary>
        /// The single "Clock" object. SetClockParent moves it under the Clock anchor of whichever
        /// panel is opening. Awake hides it and so does UpdateState(ST_READY), so it shows only
        /// once a panel has placed it.
        /// </summary>
        GameObject naozhongObj; 
        /// <summary>
        /// Parent of the played-card copies. ClearOutCards empties it, and it is also the target of
        /// the fade, scale and bounce tweens in OutCardsHandler.
        /// </summary>
        Transform myOutCardsTran; //玩家区域出牌牌列表
        /// <summary>
        /// Found two levels above this object at "BottomParent/FxUiPos_My". It anchors the
        /// straight, connected-pair and rocket effects.
        /// </summary>
        Transform fxUiPosTran;

        /// <summary>
        /// Parent of every action panel. ShowOp walks its direct children, so any panel added here
        /// is hidden whenever another panel is shown.
        /// </summary>
        Transform ops;

        /// <summary>
        /// Score-calling panel. Its four buttons send SendMsg_CardCall with values 0 to 3.
        /// </summary>
        Transform callScoreOp;
        Button call0Btn;
        Button call1Btn;
        Button call2Btn;
        Button call3Btn;
        /// <summary>
        /// Gray objects for the 1 and 2 score buttons. OpreateCall shows them from the number
        /// already called: called 1 shows only the first, called 2 shows both.
        /// </summary>
        GameObject call1GrayGo;
        GameObject call2GrayGo;
        /// <summary>
        /// Each panel has its own "Clock" child. It serves only as the parent slot for naozhongObj
        /// when that panel is shown.
        /// </summary>
        Transform callScoreOpClockTrans;

        Transform brightIdentityOp;
        Button brightBtn;
        Button notBrightBtn;
        Transform brightIdentityOpClockTrans;

        Transform grabDizhuOp;
        Button grabBtn;
        Button notGrabBtn;
        Transform grabDizhuOpClockTrans;

        /// <summary>
        /// Panel whose three live buttons send SendMsg_JiaBei with 1, 2 or 4.
        /// </summary>
        Transform multiplyOp;
        Button jiabei1Btn;
        Button jiabei4Btn;
        Button sjiabeiGrayBtn;
        Button jiabei2Btn;
        Transform multiplyOpClockTrans;

        /// <summary>
        /// Panel used when OpreateNextCard gets newRound true. It has hint and play buttons but no
        /// pass button.
        /// </summary>
        Transform activeOp;
        Button activeHintBtn;
        /// <summary>
        /// Public, and RegisterBtnsFunc adds no listener to it, so its click handling is not set by
        /// this class.
        /// </summary>
        public Button activeOutCardBtn;
        Transform activeOpClockTrans;

        /// <summary>
        /// Panel used when this seat may pass, that is, not a new round and canCatchCards is
        /// non-zero.
        /// </summary>
        Transform unactiveOp;
        Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        Transform unactiveOpClockTrans;

        /// <summary>
        /// Panel used when canCatchCards is 0. Its only button sends an empty play, and opening it
        /// raises the bright-background event in ShowOp.
        /// </summary>
        Transform cantAffordOp;
        Button cantAffordBtn;
        Transform cantAffordOpClockTrans;
        #endregion

        #region 对话框提示区域
        /// <summary>
        /// Parent of every result label. ShowOutOp keeps at most one of its children active.
        /// </summary>
        Transform outOps;
        Transform buchuTrans;
        Transform jiabeiTrans;
        Transform superJiabeiTrans;
        Transform bujiabeiTrans;
        Transform bujiaoTrans;
        Transform jiaodizhuTrans;
        Transform buqiangTrans;
        Transform grabdizhuTrans;
        Transform fen1Trans;
        Transform fen2Trans;
        Transform fen3Trans;
        Transform brightIdentity;
        Transform notBrightIdentity;
        Transform buqiTrans;
        #endregion

        /// <summary>
        /// Created at runtime by Awake, so it is null until Awake has run. Every countdown starts
        /// from DateTime.Now with the caller's selfOpTime.
        /// </summary>
        public DDZ.UI.TableClock tableClock;
        /// <summary>
        /// Last card count seen by ShowLastCardsVoice. It starts at 0, so the first report of 1 or
        /// 2 always plays the warning.
        /// </summary>
        int localCardNumSave;
        /// <summary>
        /// Holds either a SeatState value from UpdateByTableSeat or a manager ST_ value from
        /// UpdateState. OutCardsHandler only checks whether it equals SeatState.Playing. It is -1
        /// only until Awake calls UpdateState.
        /// </summary>
        int curStat = -1;
        /// <summary>
        /// The lookups must come before the final four calls: UpdateState, ShowOp, ShowOutOp and
        /// ClearOutCards all use ops, outOps and myOutCardsTran. Transform.Find returns null when a
        /// name is absent, so a renamed child fails here with a NullReferenceException on
        /// GetComponent.
        /// </summary>
        void Awake()
        {
            ops = transform.Find("OpParent");

            callScoreOp = ops.Find("CallScoreOp");
            call0Btn = callScoreOp.Find("BtnScore_0").GetComponent<Button>();
            call1Btn = callScoreOp.Find("BtnScore_1").GetComponent<Button>();
            call2Btn = callScoreOp.Find("BtnScore_2").GetComponent<Button>();
            call3Btn = callScoreOp.Find("BtnScore_3").GetComponent<Button>();
            call1GrayGo = callScoreOp.Find("BtnScore_1_gray").gameObject;
            call2GrayGo = callScoreOp.Find("BtnScore_2_gray").gameObject;
            callScoreOpClockTrans = callScoreOp.Find("Clock");

            brightIdentityOp = ops.Find("brightIDOp");
            brightBtn = brightIdentityOp.Find("BtnBright").GetComponent<Button>();
            notBrightBtn = brightIdentityOp.Find("BtnNotBright").GetComponent<Button>();
            brightIdentityOpClockTrans = brightIdentityOp.Find("Clock");

            grabDizhuOp = ops.Find("GrabDizhuOp");
            grabBtn = grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Button>();
            notGrabBtn = grabDizhuOp.Find("BtnNotGrab").GetComponent<Button>();
            grabDizhuOpClockTrans = grabDizhuOp.Find("Clock");

            multiplyOp = ops.Find("MultiplyOp");
            jiabei1Btn = multiplyOp.Find("BtnBuJiaBei").GetComponent<Button>();
            jiabei2Btn = multiplyOp.Find("BtnJiaBei").GetComponent<Button>();
            jiabei4Btn = multiplyOp.Find("BtnSuperJiaBei").GetComponent<Button>();
            sjiabeiGrayBtn = multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Button>();
            multiplyOpClockTrans = multiplyOp.Find("Clock");

            activeOp = ops.Find("PlayCardCanNotPassOp");
            activeHintBtn = activeOp.Find("BtnHint").GetComponent<Button>();
            activeOutCardBtn = activeOp.Find("BtnPlayCard").GetComponent<Button>();
            activeOpClockTrans = activeOp.Find("Clock");

            unactiveOp = ops.Find("PlayCardCanPassOp");
            unactivePassBtn = unactiveOp.Find("BtnPass").GetComponent<Button>();
            unactiveHintBtn = unactiveOp.Find("BtnHint").GetComponent<Button>();
            unactiveOutCardBtn = unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
            unactiveOpClockTrans = unactiveOp.Find("Clock");

            cantAffordOp = ops.Find("CantAffordOp");
            cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            cantAffordOpClockTrans = cantAffordOp.Find("Clock");

            naozhongObj = transform.Find("Clock").gameObject;
            // TableClock is added here and Init is called before any PlayCountdown, so nothing may
            // start a countdown before Awake.
            tableClock = naozhongObj.AddComponent<DDZ.UI.TableClock>();
            tableClock.Init();

            outOps = transform.Find("OutOps");
            buchuTrans = outOps.Find("buchu");
            bujiabeiTrans = outOps.Find("bujiabei");
            jiabeiTrans = outOps.Find("jiabei");
            superJiabeiTrans = outOps.Find("superJiabei");
            bujiaoTrans = outOps.Find("bujiao");
            jiaodizhuTrans = outOps.Find("jiaodizhu");
            buqiangTrans = outOps.Find("buqiang");
            grabdizhuTrans = outOps.Find("grabdizhu");
            fen1Trans = outOps.Find("1fen");
            fen2Trans = outOps.Find("2fen");
            fen3Trans = outOps.Find("3fen");
            brightIdentity = outOps.Find("brightIdentity");
            notBrightIdentity = outOps.Find("notBright");
            buqiTrans = outOps.Find("buqi");

            myOutCardsTran = transform.Find("outCardList");
            // Requires this object to sit at least two levels below an ancestor that has a
            // "BottomParent/FxUiPos_My" path. OutCardsHandler also resolves "BottomParent/FxPai"
            // from the same ancestor on each effect.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            // Kept hidden until a panel opens, because SetClockParent is the only place that
            // activates it.
            naozhongObj.gameObject.SetActive(false);
            // Resets to a blank seat: all panels and labels hidden, played cards destroyed, and
            // curStat set to ST_IDLE.
            UpdateState(DDZBigBangManager.ST_IDLE);
            // Runs once. AddListener appends, so a second call would make every click send its
            // message twice.
            RegisterBtnsFunc();
            UpdateOperateBtn();
        }
        /// <summary>
        /// Styles each button image through TableManager.ChangeOperateBtn with a colour key: blue
        /// for decline or hint, yellow for accept or play, gray for the disabled copies. It finds
        /// the buttons again by the same child names as Awake, so a rename must be made in both
        /// places.
        /// </summary>
        void UpdateOperateBtn()
        {
            var activeOpHintBtnImage = activeOp.Find("BtnHint").GetComponent<Image>();
            var activeOpOutCardBtnImage = activeOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(activeOpHintBtnImage, "blue");
            TableManager.Instance.ChangeOperateBtn(activeOpOutCardBtnImage, "yellow");

            var unactiveOpPassBtnImage = unactiveOp.Find("BtnPass").GetComponent<Image>();
            var unactiveOpHintBtnImage = unactiveOp.Find("BtnHint").GetComponent<Image>();
            var unactiveOpOutCardBtnImage = unactiveOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(unactiveOpPassBtnImage, "blue");
            TableManager.Instance.ChangeOperateBtn(unactiveOpHintBtnImage, "blue");
            TableManager.Instance.ChangeOperateBtn(unactiveOpOutCardBtnImage, "yellow");

            var grabDizhuOpGrabBtnImage = grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Image>();
            var grabDizhuOpNotGrabBtnImage = grabDizhuOp.Find("BtnNotGrab").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(grabDizhuOpNotGrabBtnImage, "blue");
            TableManager.Instance.ChangeOperateBtn(grabDizhuOpGrabBtnImage, "yellow");

            var callScoreOp0BtnImage = callScoreOp.Find("BtnScore_0").GetComponent<Image>();
            var callScoreOp1BtnImage = callScoreOp.Find("BtnScore_1").GetComponent<Image>();
            var callScoreOp2BtnImage = callScoreOp.Find("BtnScore_2").GetComponent<Image>();
            var callScoreOp3BtnImage = callScoreOp.Find("BtnScore_3").GetComponent<Image>();
            var callScoreOp1BtnGrayImage = callScoreOp.Find("BtnScore_1_gray").GetComponent<Image>();
            var callScoreOp2BtnGrayImage = callScoreOp.Find("BtnScore_2_gray").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(callScoreOp0BtnImage, "blue");
            TableManager.Instance.ChangeOperateBtn(callScoreOp1BtnImage, "yellow");
            TableManager.Instance.ChangeOperateBtn(callScoreOp2BtnImage, "yellow");
            TableManager.Instance.ChangeOperateBtn(callScoreOp3BtnImage, "yellow");
            TableManager.Instance.ChangeOperateBtn(callScoreOp1BtnGrayImage, "gray");
            TableManager.Instance.ChangeOperateBtn(callScoreOp2BtnGrayImage, "gray");

            var cantAffordOpPassBtnImage = cantAffordOp.Find("BtnPass").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(cantAffordOpPassBtnImage, "blue");

            var multiplyOpJiaBeiBtnImage = multiplyOp.Find("BtnBuJiaBei").GetComponent<Image>();
            var multiplyOpDoubleBtnImage = multiplyOp.Find("BtnJiaBei").GetComponent<Image>();
            var multiplyOpQuadrupleBtnnImage = multiplyOp.Find("BtnSuperJiaBei").GetComponent<Image>();
            var multiplyOpQuadrupleGrayBtnImage = multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(multiplyOpJiaBeiBtnImage, "blue");
            TableManager.Instance.ChangeOperateBtn(multiplyOpDoubleBtnImage, "yellow");
            TableManager.Instance.ChangeOperateBtn(multiplyOpQuadrupleBtnnImage, "yellow");
            TableManager.Instance.ChangeOperateBtn(multiplyOpQuadrupleGrayBtnImage, "gray");


            brightIdentityOp = ops.Find("brightIDOp");
            var brightIdentityOpBtnImage = brightIdentityOp.Find("BtnBright").GetComponent<Image>();
            var brightIdentityOpNotBtnImage = brightIdentityOp.Find("BtnNotBright").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(brightIdentityOpNotBtnImage, "blue");
            TableManager.Instance.ChangeOperateBtn(brightIdentityOpBtnImage, "yellow");
        }
        /// <summary>
        /// Each delegate reads RoomMgr and DDZBigBangManager ids at click time, not when it is
        /// registered. Seat or table changes after Awake are therefore picked up without
        /// re-registering.
        /// </summary>
        void RegisterBtnsFunc()
        {
            // The value sent equals the button's score: BtnScore_0 sends 0 and BtnScore_3 sends 3.
            // OutShowCall maps the same 0 to 3 values back to labels.
            call0Btn.onClick.AddListener(delegate() {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId,
                    DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
            });
            call1Btn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId,
                    DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
            });
            call2Btn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId,
                    DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
            });
            call3Btn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId,
                    DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
            });

            // BtnBuJiaBei sends 1, BtnJiaBei 2 and BtnSuperJiaBei 4. OutShowJiabei reads these
            // same three values back from the seat.
            jiabei1Btn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId,
                    DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
            });
            jiabei2Btn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId,
                    DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
            });
            // Sends 4 only when sjb_day or sjb_count is above 0. For example, day 0 and count 0
            // opens YueKaMgr's table view and sends nothing. OpreateStartJiabei shows the "获取" tip
            // in exactly that case.
            jiabei4Btn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                if (DDZBigBangManager.Instance.myJiabeiInfo.sjb_day > 0 || DDZBigBangManager.Instance.myJiabeiInfo.sjb_count > 0)
                {
                    TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId,
                        DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
                } else
                {
                    Singleton<YueKaMgr>.Instance.TableOpenView();
                }
            });

            // A pass is sent as an empty card list together with ccrc from the manager.
            // OutCardsHandler treats an empty or null list as a pass.
            unactivePassBtn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId,
                    DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId, DDZBigBangManager.Instance.ccrc);
            });
            // Same empty-list message as the pass button, but shown from the cantAffordOp panel.
            cantAffordBtn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId,
                    DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId, DDZBigBangManager.Instance.ccrc);
            });

            // Sends 1 for the bright choice and 0 for not bright.
            brightBtn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_BrightIdentity(1, RoomMgr.Instance.curRoomId,
                    DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
            });

            notBrightBtn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_BrightIdentity(0, RoomMgr.Instance.curRoomId,
                    DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
            });

            // Grab and not-grab reuse SendMsg_CardCall with 1 and 0. OutShowGrab later reads the
            // seat's call2 field to show which one was chosen.
            grabBtn.onClick.AddListener(delegate () {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId,
                    DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
            });
            // Unlike the other buttons, this one plays no click sound.
            notGrabBtn.onClick.AddListener(delegate () {
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId,
                    DDZBigBangManager.Instance.tableInfo.tableId, DDZBigBangManager.Instance.mySeatId);
            });
        }

        #region 外部调用
        /// <summary>
        /// Each card is deactivated before Destroy because Destroy takes effect at the end of the
        /// frame. This makes the cards vanish at once. Since nothing is removed until then,
        /// childCount stays fixed and indexing by i visits every child.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                Destroy(myOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Rebuilds this seat's view from a server snapshot. The seat state is stored in curStat.
        /// Idle and Ready only clear the seat. Playing first clears it, then uses tablestat to pick
        /// the calling, multiplying or card-play view. Any other seat state changes nothing but
        /// curStat.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;

            switch (tseat.state)
            {
                case SeatState.Idle: // 座位等待状态
                case SeatState.Ready: //准备状态 其他座位进入状态
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    break;

                case SeatState.Playing: // 打牌状态
                    ShowOutOp(null);
                    ShowOp(null);

                    // 清除打出去的牌
                    ClearOutCards();

                    // During the calling phase, the seat whose turn it is gets the panel and a
                    // countdown of 10. Otherwise the seat shows what it already chose: call2 in
                    // grab mode, call in score mode.
                    if (tablestat == TableState.DChoose)
                    {
                        if (DDZBigBangManager.Instance.tableInfo.stat.nowop == DDZBigBangManager.Instance.mySeatId)
                        {
                            OpreateCall(10);
                        }
                        else 
                        {
                            // 首先确定是不是抢地主的模式
                            if (DDZBigBangManager.Instance.callModeGrab)
                            {
                                OutShowGrab(tseat.call2);
                            } else
                            {
                                OutShowCall(tseat.call);
                            }
                            
                        }
                    }
                    else if (tablestat == TableState.DDouble)
                    {
                        // A value of 0 opens the multiply panel with a countdown of 5. Any other
                        // value is passed to OutShowJiabei, which shows a label only for 1, 2 or
                        // 4.
                        if (tseat.@double == 0)
                        {
                            OpreateStartJiabei(5);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else
                    {
                        // 确定牌局是否是新局
                        bool isNewRound;
                        // New round when no seat holds the top play (topseat 0) or the turn has
                        // come back to the seat that made it. For example, topseat 2 and nowop 2
                        // means everyone else passed, so OpreateNextCard opens activeOp without a
                        // pass button.
                        if (DDZBigBangManager.Instance.tableInfo.stat.topseat == 0 || DDZBigBangManager.Instance.tableInfo.stat.topseat == DDZBigBangManager.Instance.tableInfo.stat.nowop)
                        {
                            isNewRound = true;
                        }
                        else
                        {
                            isNewRound = false;
                        }
                        // 轮到我的阶段
                        if (DDZBigBangManager.Instance.tableInfo.stat.nowop == DDZBigBangManager.Instance.mySeatId)
                        {
                            // canCatchCardsServer decides between the pass panel and the
                            // cannot-afford panel when this is not a new round.
                            OpreateNextCard(isNewRound, 10, DDZBigBangManager.Instance.canCatchCardsServer);
                        }
                        // 轮到不是我玩家的阶段
                        else
                        {
                            // 定义不是新局的时候显示牌面
                            if (!isNewRound)
                            {
                                // 如果是我的位置 通过不出我的牌
                                if (DDZBigBangManager.Instance.tableInfo.stat.topseat == DDZBigBangManager.Instance.mySeatId)
                                {
                                    //显示桌面牌
                                    List<CardInfo> clist = CardCommon.GetCardListSorted(DDZBigBangManager.Instance.tableInfo.stat.topcard, false);
                                    // Rebuilds this seat's top play from topcard in sorted order.
                                    // Unlike OutCardsHandler, it sets the dizhu and anDizhu
                                    // markers on every card, not only the last one.
                                    foreach (var item in clist)
                                    {
                                        //生成牌 （服务器发过来的牌必然是打出去的牌）
                                        GameObject _card = Instantiate(_cardPrefab_M, myOutCardsTran);
                                        _card.transform.LocalNormalize();
                                        DDZBigBangCardEndComponent cardsList = _card.AddComponent<DDZBigBangCardEndComponent>();
                                        cardsList.SetCardInfoByServerNum(item.ServerNum);
                                        cardsList.SetDizhuShow(DDZBigBangManager.Instance.dizhuSeatId == DDZBigBangManager.Instance.mySeatId);
                                        cardsList.SetAnDizhuShow(DDZBigBangManager.Instance.anDizhuSeatId == DDZBigBangManager.Instance.mySeatId);
                                    }
                                }
                                // 玩家是我上家
                                else if (DDZBigBangManager.Instance.tableInfo.stat.topseat == DDZBigBangManager.Instance.leftSeatId)
                                {
                                    // 轮到下家  对家 所以不出牌
                                    if (DDZBigBangManager.Instance.tableInfo.stat.nowop == DDZBigBangManager.Instance.rightSeatId || DDZBigBangManager.Instance.tableInfo.stat.nowop == DDZBigBangManager.Instance.oppositeSeatId)
                                    {
                                        // Shown only when the left seat holds the top play and the
                                        // turn is already at the right or opposite seat.
                                        ShowOutOp(buchuTrans);
                                    }
                                }
                            }
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Only ST_IDLE and ST_READY do anything. IDLE also destroys played cards but leaves the
        /// clock as it is. READY keeps played cards but hides the clock. Either way curStat takes
        /// the manager value.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;

            switch (state)
            {
                case DDZBigBangManager.ST_IDLE:
                    ShowOutOp(null);
                    ShowOp(null);

                    // 清除打出去的牌
                    ClearOutCards();
                    break;
                case DDZBigBangManager.ST_READY:
                    ShowOp(null);
                    ShowOutOp(null);
                    naozhongObj.SetActive(false);
                    break;
            }
        }

        // 结算阶段牌面显示变灰
        public void GrayOutAllCard()
        {
            // 结算手牌灰色设定
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                // Every child of myOutCardsTran is created by this class with
                // DDZBigBangCardEndComponent, so GetComponent is expected to find it here.
                myOutCardsTran.GetChild(i).GetComponent<DDZBigBangCardEndComponent>().SetGrayShow(true);
            }
        }

        //接收出牌的动作
        public void OutCardsHandler(List<int> outcards, List<DDZBigBangCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, int issvr = 1)
        {
            // Filled from TableVoiceHelper and played only when non-null, because each helper may
            // return null for no voice.
            string voiceName = "";
            // When the seat is not Playing, only a final showing (islast) gets through. For
            // example, curStat Ready with islast true still lays out the cards, drawn gray, with
            // no effects and no voice.
            if (curStat != SeatState.Playing)
            {
                if (!islast)
                {
                    return;
                }
            }
            
            // 如果回传的牌为空
            if (outcards == null || outcards.Count == 0)
            {
                // An empty or null list is a pass. A live pass shows the buchu label, closes the
                // panels and plays YaoBuQi. A pass with islast only clears the label.
                ShowOutOp(null);

                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    ShowOp(null);

                    bool isLeftPlayerNotDizhu = MonoSingleton<DDZBigBangManager>.Instance.leftSeatId != MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
                    bool isMyNotDizhu = MonoSingleton<DDZBigBangManager>.Instance.mySeatId != MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
                    // YaoBuQi receives the seat genders and dizhu relations plus the manager's
                    // topcards, so the voice can depend on who is being passed on.
                    voiceName = TableVoiceHelper.YaoBuQi(MonoSingleton<DDZBigBangManager>.Instance.myGender, isLeftPlayerNotDizhu, MonoSingleton<DDZBigBangManager>.Instance.topcards, isMyNotDizhu);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                    }

                }

            }
            else
            {
                ShowOutOp(null);
                ShowOp(null);

                if (!islast)
                {
                    // Effects play only for live plays. Bomb and Rocket get a 2D effect and no
                    // sound from this switch. Card types not listed get no effect.
                    switch (outCardType)
                    {
                        case ECardType.Straight:
                            DDZBigBangTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case ECardType.ConnectedPair:
                            DDZBigBangTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case ECardType.Airplane:
                        case ECardType.AirplaneOne:
                        case ECardType.AirplaneTwo:
                            DDZBigBangTableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent.transform.Find("BottomParent/FxPai"), 3f);
                            SoundMgr.Instance.PlayVoice("plane");
                            break;
                        case ECardType.Bomb:
                            DDZBigBangTableFxCtrl.Instance.PlayFx_PlayBomb2D(1001, transform.parent.parent.transform.Find("BottomParent/FxPai"), outcards, outBombType);
                            break;
                        case ECardType.Rocket:
                            DDZBigBangTableFxCtrl.Instance.PlayFx_PlayRocket2D(fxUiPosTran, transform.parent.parent.transform.Find("BottomParent/FxPai"), outBombType);
                            break;
                    }
                }
                // Cards are first sorted by GetCardListSorted(false), then regrouped by
                // OutCardsDoubleSort so that same-value cards sit together for the triple,
                // airplane and four-card types.
                List<int> outsortcards = new List<int>();

                //先从小到大排序
                var cardlist = CardCommon.GetCardListSorted(outcards,false);
                foreach (var card in cardlist)
                {
                    outsortcards.Add(card.ServerNum);
                }

                //双sort 把一样的牌靠一起放
                outsortcards = OutCardsDoubleSort(outsortcards, outCardType);

                // For each sorted card, takes the first hand card with the same cardnum that is
                // still active and hides it. A second identical number therefore consumes a
                // different hand card. A number with no usable hand card draws nothing, so fewer
                // copies than outcards can appear.
                foreach (var ncard in outsortcards)
                {
                    foreach (var card in mycardslist)
                    {
                        if (ncard == card.cardnum) //服务器端传来的牌需要打出
                        {
                            // When issvr is 0 (a local play), only selected hand cards qualify.
                            // Server plays match any active card with the number.
                            if (issvr == 0 & !card.IsSelected()) continue;
                            if (!card.gameObject.activeSelf) continue;
                            // 生成牌 (与手牌显示大小相同)
                            GameObject _card = Instantiate(_cardPrefab_M, myOutCardsTran);
                            _card.transform.LocalNormalize();
                            DDZBigBangCardEndComponent cardsList = _card.AddComponent<DDZBigBangCardEndComponent>();
                            cardsList.SetCardInfoByServerNum(ncard);
                            cardsList.SetAnDizhuShow(false);
                            cardsList.SetDizhuShow(false);
                            // Cards in a final showing are drawn gray straight away, the same look
                            // GrayOutAllCard gives after the fact.
                            cardsList.SetGrayShow(islast);

                            card.gameObject.SetActive(false);

                            break;
                        }
                    }
                }
                // 最后一张牌显示地主标识
                if (myOutCardsTran.childCount > 0)
                {
                    // Only the last copy carries the dizhu and anDizhu markers, so they appear
                    // once at the end of the row.
                    var cli = myOutCardsTran.GetChild(myOutCardsTran.childCount - 1).GetComponent<DDZBigBangCardEndComponent>();
                    cli.SetDizhuShow(DDZBigBangManager.Instance.dizhuSeatId == DDZBigBangManager.Instance.mySeatId);
                    cli.SetAnDizhuShow(DDZBigBangManager.Instance.anDizhuSeatId == DDZBigBangManager.Instance.mySeatId);
                }

                // Stops earlier tweens on this transform so that a quick second play does not
                // blend with the first animation.
                myOutCardsTran.DOKill();
                // end 动画
                CanvasGroup cg = myOutCardsTran.gameObject.GetOrAddComponent<CanvasGroup>();
                // Animation: alpha goes 0 to 1 in 0.035. Scale jumps to 1.08, shrinks to
                // OutCardNarrowScale in 0.035, then settles at _scale (0.9) in 0.1.
                cg.alpha = 0;
                myOutCardsTran.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                cg.DOFade(1, 0.035f);
                myOutCardsTran.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = delegate ()
                {
                    myOutCardsTran.DOScale(_scale, 0.1f).SetEase(Ease.OutQuad);
                };

                // The bounce rises 4 units above the start height in 0.035, then returns to the
                // captured initPosY in 0.1.
                float initPosY = myOutCardsTran.transform.localPosition.y;
                float tempPosY = myOutCardsTran.transform.localPosition.y + 4;
                myOutCardsTran.DOLocalMoveY(tempPosY, 0.035f).SetEase(Ease.Linear).onComplete = delegate () {
                    myOutCardsTran.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                };

                // 出牌语音
                if (!islast)
                {
                    // A new-round play gets the ChuPai line. A play onto someone else's cards gets
                    // GuanPai, which also receives the manager's topcards and the dizhu relations.
                    if (DDZBigBangManager.Instance.isNewRound)
                    {
                        voiceName = TableVoiceHelper.ChuPai(MonoSingleton<DDZBigBangManager>.Instance.myGender, outcards, outCardType, outBombType);
                        if (voiceName != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceName);
                        }
                    }
                    else
                    {
                        bool isLeftPlayerNotDizhu = MonoSingleton<DDZBigBangManager>.Instance.leftSeatId != MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
                        bool isMyNotDizhu = MonoSingleton<DDZBigBangManager>.Instance.mySeatId != MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId;
                        voiceName = TableVoiceHelper.GuanPai(MonoSingleton<DDZBigBangManager>.Instance.myGender, isLeftPlayerNotDizhu, MonoSingleton<DDZBigBangManager>.Instance.topcards, isMyNotDizhu, outcards, outCardType, outBombType);
                        if (voiceName != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceName);
                        }
                    }
                }
            }
        }
        #endregion

        #region 其他信息调用
        //叫地主 轮到自己
        public void OpreateCall(int selfOpTime)
        {
            // Grab mode opens the grab panel once calledGrab is set, and the brightIdentityOp
            // panel before that. Score mode opens the score panel with gray objects chosen by
            // called. For example, called 2 shows both gray objects.
            if (DDZBigBangManager.Instance.callModeGrab)
            {
                if (DDZBigBangManager.Instance.calledGrab)
                {
                    ShowOp(grabDizhuOp);
                    SetClockParent(grabDizhuOpClockTrans);
                }
                else
                { 
                    ShowOp(brightIdentityOp);
                    SetClockParent(brightIdentityOpClockTrans);
                }
            } else
            {
                call1GrayGo.SetActive(DDZBigBangManager.Instance.called >= 1);
                call2GrayGo.SetActive(DDZBigBangManager.Instance.called >= 2);
                
                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }
            ShowOutOp(null);
            // Closes any label and restarts the clock from now, after the clock has been placed
            // under the chosen panel.
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        //外部显示叫地主动作
        public void OutShowCall(int callScore)
        {
            // Closes the panels. A score outside 0 to 3 leaves whatever label was already showing.
            ShowOp(null);
            switch (callScore)
            {
                case 0:
                    ShowOutOp(bujiaoTrans);
                    break;
                case 1:
                    ShowOutOp(fen1Trans);
                    break;
                case 2:
                    ShowOutOp(fen2Trans);
                    break;
                case 3:
                    ShowOutOp(fen3Trans);
                    break;
            }
        }

        //外部显示叫地主动作
        public void OutShowGrab(int callScore)
        {
            // The same 0 or 1 value maps to a different label pair depending on calledGrab:
            // buqiang and grabdizhu when true, bujiao and jiaodizhu when false. Other values leave
            // the label unchanged.
            ShowOp(null);
            if (DDZBigBangManager.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(buqiangTrans);
                        break;
                    case 1:
                        ShowOutOp(grabdizhuTrans);
                        break;
                }
            } else
            {
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(bujiaoTrans);
                        break;
                    case 1:
                        ShowOutOp(jiaodizhuTrans);
                        break;
                }
            }
        }

        //开始加倍操作
        public void OpreateStartJiabei(int selfOpTime)
        {
            // Fills the BtnSuperJiaBei badge. Days take priority and show "无限". Otherwise the
            // count is capped at 999 and shown with "局", so 1500 displays as "999局". When both are
            // 0 or less, the badge stays hidden.
            var countBgTran = jiabei4Btn.transform.Find("countBg");
            var countVal = DDZBigBangManager.Instance.myJiabeiInfo.sjb_count; //剩余次数
            var dayVal = DDZBigBangManager.Instance.myJiabeiInfo.sjb_day; //月卡剩余天数
            GameObjectEx.SetActiveEx(countBgTran.gameObject, countVal > 0 || dayVal > 0);
            if (dayVal > 0)
            {
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
            }
            else if (countVal > 0)
            {
                if(countVal > 999)
                    countVal = 999;

                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = countVal + "局";
            }

            var tipTran = jiabei4Btn.transform.Find("tips");
            // The tip is shown, with its icon hidden and text "获取", exactly when the click handler
            // would open YueKaMgr instead of sending 4.
            if (dayVal <= 0 && countVal <= 0) //没月卡 没有顶牌次数
            {
                GameObjectEx.SetActiveEx(tipTran.gameObject, true);
                GameObjectEx.SetActiveEx(jiabei4Btn.transform.Find("tips/bg/icon").gameObject, false);
                jiabei4Btn.transform.Find("tips/bg/txt_tips").GetComponent<Text>().text = "获取";
            }
            else
            {
                GameObjectEx.SetActiveEx(tipTran.gameObject, false);
            }
            ShowOp(multiplyOp);
            SetClockParent(multiplyOpClockTrans);
            ShowOutOp(null);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        //显示加倍选择
        public void OutShowJiabei(int multi)
        {
            // Values 1, 2 and 4 match what the multiply buttons send. Any other value closes the
            // panels but keeps the current label.
            ShowOp(null);
            switch (multi)
            {
                case 1:
                    ShowOutOp(bujiabeiTrans);
                    break;
                case 2:
                    ShowOutOp(jiabeiTrans);
                    break;
                case 4:
                    ShowOutOp(superJiabeiTrans);
                    break;
            }
        }
        //加倍结束
        public void JiabeiEnd()
        {
            // Hides both the panel and the label. The clock is not hidden here.
            ShowOp(null);
            ShowOutOp(null);
        }
        //出牌阶段
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {
            // Picks one of three panels: a new round opens activeOp, canCatchCards 0 opens
            // cantAffordOp and raises NW_CX_HUOJIAN, and anything else opens unactiveOp. The clock
            // follows the chosen panel.
            ShowOutOp(null);

            if (newRound)
            {
                ShowOp(activeOp);
                SetClockParent(activeOpClockTrans);
            }
            else
            {
                if (canCatchCards == 0)
                {
                    ShowOp(cantAffordOp);
                    SetClockParent(cantAffordOpClockTrans);

                    EventCenter.Instance.SendEvent(DDZEvent.NW_CX_HUOJIAN);
                }
                else
                {
                    ShowOp(unactiveOp);
                    SetClockParent(unactiveOpClockTrans);
                }
            }
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        #endregion

        #region //排序
        /// <summary>
        /// 牌双点排序 把相同的牌靠到一起
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            // Triple and single-airplane types group by SortSandai, pair-airplanes by
            // SortFeijiWithPair, four-card types by SortSidai. All other types return the very
            // list passed in, not a copy.
            List<int> _cardsorts = new List<int>();
            switch (outCardType)
            {
                case ECardType.TripleOne:
                case ECardType.TripleTwo:
                case ECardType.AirplaneOne:
                    _cardsorts = DDZBigBangCardHelper.SortSandai(outsortcards);
                    break;
                case ECardType.AirplaneTwo:
                    _cardsorts = DDZBigBangCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case ECardType.FourWithTwo:
                case ECardType.FourWithTwoPair:
                    _cardsorts = DDZBigBangCardHelper.SortSidai(outsortcards);
                    break;
                case ECardType.Single:
                case ECardType.Rocket:
                default:
                    _cardsorts = outsortcards;
                    break;
            }

            return _cardsorts;
        }
        #endregion

        #region 操作区域内容设置
        //显示操作按钮
        void ShowOp(Transform curOp)
        {
            // Compares by reference against ops' direct children, so passing null or a node
            // outside ops hides every panel.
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

            // Sends 1 only when the cannot-afford panel is the one shown, and 0 on every other
            // call, including ShowOp(null).
            EventCenter.Instance.SendEvent(DDZEvent.HOT_SWITCH_DT_BOTTOM_BRIGHT_BG, curOp == cantAffordOp ? 1 : 0);
        }
        //显示操作结果
        void ShowOutOp(Transform curOp)
        {
            // Same one-active rule as ShowOp but for result labels. It raises no event.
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

        //设置naozhong 父节点
        void SetClockParent(Transform parent)
        {
            // SetParent keeps the world position by default. Reading the new local y and zeroing x
            // and z therefore keeps the clock's height and centres it horizontally on the new
            // anchor.
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            float _y = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, _y, 0);
        }

        //显示我的牌剩下2张或者一张的语音提示
        public void ShowLastCardsVoice(int num)
        {
            // Plays the warning only when the count enters 1 or 2 from a different value. For
            // example, 3 then 2 plays, 2 again is silent, 1 plays, and 0 is just stored.
            if (num > 0 && num < 3) //剩余一张或者两张 报警
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string voice = TableVoiceHelper.BaoPai(MonoSingleton<DDZBigBangManager>.Instance.myGender, num);
                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice);
                    }
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }

        /// <summary>
        /// bright true opens the brightIdentityOp panel with a countdown (length 0 unless given).
        /// false only hides the panels and leaves the clock where it was.
        /// </summary>
        public void ShowBright(bool bright, int selfOpTime = 0)
        {
            if (bright)
            {
                ShowOp(brightIdentityOp);
                tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
                SetClockParent(brightIdentityOpClockTrans);
            }
            else
            {
                ShowOp(null);
            }
        }

        /// <summary>
        /// 0 clears the label, 1 shows notBright and 2 shows brightIdentity. Other values leave the
        /// current label.
        /// </summary>
        public void ShowBrightImage(int state)
        {
            switch(state)
            {
                case 0:
                    ShowOutOp(null);
                    break;
                case 1:
                    ShowOutOp(notBrightIdentity);
                    break;
                case 2:
                    ShowOutOp(brightIdentity);
                    break;
            }
        }

        /// <summary>
        /// 0 clears the label and 1 shows buqi. Other values leave the current label.
        /// </summary>
        public void ShowQiPaiImage(int state)
        {
            switch(state)
            {
                case 0:
                    ShowOutOp(null);
                    break;
                case 1:
                    ShowOutOp(buqiTrans);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Resting scale that the second scale tween in OutCardsHandler settles the played cards
        /// at.
        /// </summary>
        Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);
    }
}
