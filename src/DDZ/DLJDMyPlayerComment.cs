/*
 * Drives the local player's seat UI on a card table: bid, double and play button panels, the
 * countdown clock, the status markers and the cards the player has just played. Awake looks up
 * fixed child names, attaches the clock and score components, resets to state 0 and wires the
 * buttons, which send table messages built from DLJingdianManager's room, table and seat ids.
 * Server-driven callers then push updates through UpdateByTableSeat, UpdateState, the Opreate*
 * methods and OutCardsHandler, which read shared table data from DLJingdianManager. ShowOp and
 * ShowOutOp keep at most one child of each panel group visible, and curStat gates whether played
 * cards are drawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DLJDMyPlayerComment : MonoBehaviour
    {

        /// <summary>
        /// Shared countdown clock object; SetClockParent moves it under whichever panel is shown,
        /// and it is hidden in Awake and by UpdateState(20).
        /// </summary>
        private GameObject naozhongObj;
        /// <summary>
        /// Last seat state applied by UpdateState or UpdateByTableSeat; it starts at -1, and
        /// OutCardsHandler draws nothing unless it is 30 or the call is marked as the final reveal.
        /// </summary>
        private int curStat = -1;

        private Button tuoguanBtn;

        /// <summary>
        /// Container whose children are the card objects shown for this player's last play; they
        /// are cleared and rebuilt by ClearOutCards, GenerateMyOutCards and OutCardsHandler.
        /// </summary>
        public Transform myOutCardsTran;
        private Transform myoutCardEffTran;
        private Transform fxUiPosTran;
        
        /// <summary>
        /// Parent of every action panel; ShowOp activates at most one of its children at a time.
        /// </summary>
        private Transform ops;

        private Transform callScoreOp;
        private Button call0Btn;
        private Button call1Btn;
        private Button call2Btn;
        private Button call3Btn;
        private GameObject call1GrayGo;
        private GameObject call2GrayGo;
        private Transform callScoreOpClockTrans;
        
        private Transform callDizhuOp;
        private Button callBtn;
        private Button notCallBtn;
        private Transform callDizhuOpClockTrans;
        
        private Transform grabDizhuOp;
        private Button grabBtn;
        private Button notGrabBtn;
        private Transform grabDizhuOpClockTrans;

        private Transform multiplyOp;
        private Button jiabei1Btn;
        private Button jiabei4Btn;
        private Button sjiabeiGrayBtn;
        private Button jiabei2Btn;
        private Transform multiplyOpClockTrans;

        private Transform activeOp;
        private Button activeHintBtn;
        public Button activeOutCardBtn;
        private Transform activeOpClockTrans;

        private Transform unactiveOp;
        private Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        private Transform unactiveOpClockTrans;

        private Transform activeNotHintOp;
        public Button activeOutCardNotHintBtn;
        private Transform activeOpClockNotHintTrans;

        private Transform unactiveNotHintOp;
        private Button unactivePassNotHintBtn;
        public Button unactiveOutCardNotHintBtn;
        private Transform unactiveOpClockNotHintTrans;

        private Transform cantAffordOp;
        private Button cantAffordBtn;
        private Transform cantAffordOpClockTrans;

        /// <summary>
        /// Parent of the status markers shown beside the seat; ShowOutOp activates at most one
        /// child.
        /// </summary>
        private Transform outOps;
        private Transform buchuTrans;
        private Transform jiabeiTrans;
        private Transform superJiabeiTrans;
        private Transform bujiabeiTrans;
        private Transform bujiaoTrans;
        private Transform jiaodizhuTrans;
        private Transform buqiangTrans;
        private Transform grabdizhuTrans;

        private Transform fen1Trans;
        private Transform fen2Trans;
        private Transform fen3Trans;

        /// <summary>
        /// Countdown component added to the clock object in Awake; each Opreate* method restarts it
        /// from the current time with its own duration.
        /// </summary>
        public TableClock tableClock;
        /// <summary>
        /// Last remaining-card count passed to ShowLastCardsVoice, kept so a repeated count does
        /// not replay its voice.
        /// </summary>
        private int localCardNumSave = 0;

        /// <summary>
        /// Order picture that lives beside this seat under the parent transform, not under this
        /// object.
        /// </summary>
        private Transform _orderPic;
        
        /// <summary>
        /// Score fly-out component attached in Awake and driven by IEFlyScore after a one-second
        /// delay.
        /// </summary>
        private FlyScore flyScore;
        /// <summary>
        /// Resolves every child by its fixed path, so the prefab must contain all of them; a
        /// missing name leaves a null that throws on the following Find or GetComponent.
        /// UpdateState(0) and RegisterBtnsFunc run last because both use the references found
        /// above.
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
            
            callDizhuOp = ops.Find("CallDizhuOp");
            callBtn = callDizhuOp.Find("BtnCallDizhu").GetComponent<Button>();
            notCallBtn = callDizhuOp.Find("BtnNotCall").GetComponent<Button>();
            callDizhuOpClockTrans = callDizhuOp.Find("Clock");
            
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
            
            activeNotHintOp = ops.Find("PlayCardCanNotPassNotHintOp");
            activeOutCardNotHintBtn = activeNotHintOp.Find("BtnPlayCard").GetComponent<Button>();
            activeOpClockNotHintTrans = activeNotHintOp.Find("Clock");

            unactiveNotHintOp = ops.Find("PlayCardCanPassNotHintOp");
            unactivePassNotHintBtn = unactiveNotHintOp.Find("BtnPass").GetComponent<Button>();
            unactiveOutCardNotHintBtn = unactiveNotHintOp.Find("BtnPlayCard").GetComponent<Button>();
            unactiveOpClockNotHintTrans = unactiveNotHintOp.Find("Clock");
            
            cantAffordOp = ops.Find("CantAffordOp");
            cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            cantAffordOpClockTrans = cantAffordOp.Find("Clock");
            
            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();
            
            naozhongObj = transform.Find("Clock").gameObject;
            // The TableClock is added at runtime instead of being read from the prefab, so Init
            // must run before any countdown is started.
            tableClock = naozhongObj.AddComponent<TableClock>();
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

            myOutCardsTran = transform.Find("outCardList");
            myoutCardEffTran = transform.Find("outCardEff");

            // The effect anchor is looked up two levels up the hierarchy, so this object has to
            // sit inside that table layout.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");
            
            _orderPic = transform.parent.Find("orderPic");

            // TryAddComponent attaches FlyScore to the FlyScore child if it is missing; Init
            // prepares it before any score is flown.
            flyScore = transform.Find("FlyScore").gameObject.TryAddComponent<FlyScore>();
            flyScore.Init();
            
            // The clock starts hidden and appears only once SetClockParent places it under an
            // active panel.
            naozhongObj.gameObject.SetActive(false);
            // State 0 hides all panels and markers, clears played cards and hides the cancel-robot
            // button, so the seat starts empty.
            UpdateState(0);
            
            RegisterBtnsFunc();
        }
        
        /// <summary>
        /// Adds one listener per button; each sends a table message with the current room id, table
        /// id and this player's seat id. Calling it twice would add duplicate listeners and double
        /// every message, so it runs once from Awake.
        /// </summary>
        private void RegisterBtnsFunc()
        {
            // The score buttons send values 0 to 3 directly as the call value, the same message
            // that the call and grab buttons send with 1 or 0.
            call0Btn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId);
            }));
            call1Btn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId);
            }));
            call2Btn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId);
            }));
            call3Btn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId);
            }));

            // The double buttons send multipliers 1, 2 and 4, matching the values OutShowJiabei
            // maps to markers.
            jiabei1Btn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId);
            }));
            jiabei2Btn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId);
            }));
            // The 4x option is sent only when sjb_day or sjb_count is positive; otherwise the
            // click opens the YueKaMgr table view and nothing reaches the server.
            jiabei4Btn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                if (DLJingdianManager.Instance.myJiabeiInfo.sjb_day > 0 || DLJingdianManager.Instance.myJiabeiInfo.sjb_count > 0)
                {
                    TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId);
                }
                else
                {
                    Singleton<YueKaMgr>.Instance.TableOpenView();
                }
            }));

            // Passing is sent as a play message with an empty card list plus the manager's ccrc
            // value; the two other pass buttons below send exactly the same message.
            unactivePassBtn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                List<int> cards = new List<int>();
                TableMsgSender.Instance.SendMsg_PlayCard(cards, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId, DLJingdianManager.Instance.ccrc);
            }));
            unactivePassNotHintBtn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                List<int> cards = new List<int>();
                TableMsgSender.Instance.SendMsg_PlayCard(cards, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId, DLJingdianManager.Instance.ccrc);
            }));
            cantAffordBtn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                List<int> cards = new List<int>();
                TableMsgSender.Instance.SendMsg_PlayCard(cards, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId, DLJingdianManager.Instance.ccrc);
            }));

            // Call and grab reuse SendMsg_CardCall with 1 for yes and 0 for no, so the server
            // tells them apart by table state, not by message type.
            callBtn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId);
            }));
            notCallBtn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId);
            }));
            
            grabBtn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId);
            }));
            notGrabBtn.onClick.AddListener((() =>
            {
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId);
            }));

            // The cancel-robot button is shown only while TuoguanHandler(true) is in effect.
            tuoguanBtn.onClick.AddListener((() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CancelRobot(RoomMgr.Instance.curRoomId, DLJingdianManager.Instance.tableInfo.tableId, DLJingdianManager.Instance.mySeatId);
            }));
        }

        /// <summary>
        /// Also clears any status marker. Destroy is deferred to the end of the frame, so
        /// childCount stays the same during the loop and each card is hidden with SetActive(false)
        /// first so it disappears at once.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                var child = myOutCardsTran.GetChild(i).gameObject;
                child.SetActive(false);
                UnityEngine.Object.Destroy(child);
            }
        }
        
        /// <summary>
        /// Rebuilds the played-card row from a list, used when a whole seat is restored rather than
        /// animated.
        /// </summary>
        public void GenerateMyOutCards(GameObject _cardPrefab_M, List<CardInfoGo> myoutcardslist)
        {
            int cardCount = myoutcardslist.Count;
            // The rebuild runs in a DOTween callback after a very short interval, so ClearOutCards
            // and the new instances happen together on a later tick, after any pending layout
            // work.
            var seq = DOTween.Sequence();
            seq.AppendInterval(0.033333335f);
            seq.AppendCallback(delegate()
            {
                // Each card gets the dizhu mark when this seat is either the dizhu seat or the
                // double dizhu seat.
                this.ClearOutCards();
                for (int num = 0; num < cardCount; num++)
                {
                    GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(_cardPrefab_M, this.myOutCardsTran);
                    UnityExtension.LocalNormalize(gameObject.transform);
                    JDCardEndComponent jdcardEndComponent = gameObject.AddComponent<JDCardEndComponent>();
                    jdcardEndComponent.SetCardInfoByServerNum(myoutcardslist[num].ServerNum, false, false);
                    jdcardEndComponent.SetDizhuShow(DLJingdianManager.Instance.dizhuSeatId == DLJingdianManager.Instance.mySeatId || DLJingdianManager.Instance.doubleDizhuSeatId == DLJingdianManager.Instance.mySeatId);
                }
            });
        }

        /// <summary>
        /// Restores the seat from a server snapshot. The seat state decides the branch: 0 and 20
        /// reset the seat, 30 clears it and then redraws from the table state; any other seat state
        /// only updates curStat.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 0:
                case 20:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();
                        TuoguanHandler(false);
                        break;
                    }
                case 30:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();
                        // Table state 15 with no defenceInfo is the bidding phase: this player
                        // gets the bid panel with a 10-second clock if it is their turn, otherwise
                        // their earlier call or grab is shown as a marker.
                        if (tablestat == 15)
                        {
                            if(DLJingdianManager.Instance.tableInfo.defenceInfo == null)
                            {
                                if (DLJingdianManager.Instance.tableInfo.stat.nowop == DLJingdianManager.Instance.mySeatId)
                                {
                                    OpreateCall(10);
                                }
                                else
                                {
                                    if (DLJingdianManager.Instance.callModeGrab)
                                    {
                                        OutShowGrab(tseat.call2);
                                    }
                                    else
                                    {
                                        OutShowCall(tseat.call);
                                    }
                                }
                            }
                        }
                        else if(tablestat == 18)
                        {
                            // Table state 18 opens the double panel with a 5-second clock while
                            // this seat's double value is 0; a non-zero value is shown as the
                            // matching marker.
                            if(tseat.@double == 0)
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
                            // A new round starts when no seat holds the top play (topseat 0) or
                            // the play has come back to the seat that holds it; for example
                            // topseat 2 and nowop 2 means both other seats passed, so seat 2 may
                            // lead freely.
                            bool newRound = (DLJingdianManager.Instance.tableInfo.stat.topseat == 0 || DLJingdianManager.Instance.tableInfo.stat.topseat == DLJingdianManager.Instance.tableInfo.stat.nowop);
                            bool isnext = (DLJingdianManager.Instance.tableInfo.stat.nowop == DLJingdianManager.Instance.mySeatId);
                            if (isnext == true)
                            {
                                // canCatchCardsServer picks between the pass panel and the
                                // cannot-afford panel when it is not a new round.
                                OpreateNextCard(newRound, 10, DLJingdianManager.Instance.canCatchCardsServer);
                            }
                            else
                            {
                                if(newRound == false)
                                {
                                    // When this seat holds the top play, its top cards are redrawn
                                    // from the table snapshot so the last play stays visible.
                                    if (DLJingdianManager.Instance.tableInfo.stat.topseat == DLJingdianManager.Instance.mySeatId)
                                    {
                                        List<CardInfoGo> top = CardCommonGo.GetCardListSorted(DLJingdianManager.Instance.tableInfo.stat.topcard,false);
                                        GenerateMyOutCards(_cardPrefab_M, top);
                                    }
                                    else if (DLJingdianManager.Instance.tableInfo.stat.topseat == DLJingdianManager.Instance.leftSeatId && DLJingdianManager.Instance.tableInfo.stat.nowop == DLJingdianManager.Instance.rightSeatId)
                                    {
                                        ShowOutOp(buchuTrans);
                                        DLJingdianManager.Instance.gameFinishGaInfo.AddPassNum(1001);
                                    }
                                }
                            }
                        }
                        break;
                    }
            }
        }
        
        /// <summary>
        /// Lighter reset than UpdateByTableSeat: state 0 clears everything including the robot
        /// button, state 20 also hides the clock; other values only set curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case 0:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();
                        TuoguanHandler(false);
                        break;
                    }
                case 20:
                    {
                        ClearOutCards();
                        ShowOp(null);
                        ShowOutOp(null);
                        naozhongObj.SetActive(false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Every child of the played-card row is expected to carry a JDCardEndComponent; a child
        /// without one would throw here.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }

        //我出牌
        public void OutCardsHandler(List<int> outcards,List<JDCardEndgameClickable> mycardslist,GameObject _cardPrefab_M,int outCardType,int outBombType, bool islast=false,Transform lastSeat=null, DLJDHeadPlayerInfo headPlayerInfo=null,List<int> handsCards=null,int issvr=0)
        {
            // Empty until one of the branches below picks a voice; a null result from the voice
            // helpers means nothing is played.
            string voicename = "";
            // Plays are drawn only while the seat is in state 30; islast lets the final reveal
            // through in any state.
            if (curStat != 30 && islast == false)
            {
                return;
            }

            // Set for the play types that have their own effect and voice, and handed to
            // ShowOutCardAni.
            bool SandaiVoice = false;
            // A null or empty list means this player passed; on the final reveal an empty list
            // only clears the marker.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (islast == false)
                {
                    ShowOutOp(buchuTrans);
                    DLJingdianManager.Instance.gameFinishGaInfo.AddPassNum(1001);
                    ShowOp(null);
                    // The flag passed as isBoy is true when the left seat is neither dizhu seat,
                    // and voiceTop is true when this seat is neither; both only choose which pass
                    // voice TableVoiceHelper returns.
                    bool isBoy = DLJingdianManager.Instance.leftSeatId != DLJingdianManager.Instance.dizhuSeatId && DLJingdianManager.Instance.leftSeatId!= DLJingdianManager.Instance.doubleDizhuSeatId;
                    bool voiceTop = DLJingdianManager.Instance.mySeatId != DLJingdianManager.Instance.dizhuSeatId && DLJingdianManager.Instance.mySeatId != DLJingdianManager.Instance.doubleDizhuSeatId;
                    voicename = TableVoiceHelper.YaoBuQi(DLJingdianManager.Instance.myGender, isBoy, DLJingdianManager.Instance.topcards, voiceTop);
                    if (voicename != null)
                    {
                        SoundMgr.Instance.PlayVoice(voicename);
                    }
                }
            }
            else
            {
                ShowOutOp(null);
                ShowOp(null);
                // Effects and statistics run only for a live play, never for the final reveal.
                if (islast == false)
                {
                    switch(outCardType)
                    {
                        case 6:
                            {
                                SandaiVoice = true;
                                float fxLifeTime = 3f;
                                DLJDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, fxLifeTime);
                                SoundMgr.Instance.PlayVoice("shunzi");
                                break;
                            }
                        case 7:
                            {
                                SandaiVoice = true;
                                float fxLifeTime = 3f;
                                DLJDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, fxLifeTime);
                                SoundMgr.Instance.PlayVoice("liandui");
                                break;
                            }
                        // Types 8, 9 and 10 share one effect: after 0.6 s the feiji voice and
                        // effect start, and 1.8 s later UI_CHENGHAO_ADD_BLOOM is sent with -1.
                        case 8:
                        case 9:
                        case 10:
                            {
                                SandaiVoice = true;
                                DLJingdianManager.Instance.gameFinishGaInfo.AddPlanNum(1001);
                                GameCommon.DelayExecute(0.6f, (_) =>
                                {
                                    float fxLifeTime = 3f;
                                    SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceFeiji2"));
                                    DLJDTableFxCtrl.Instance.PlayFx(ThemeMgr.Instance.GetPathByName("feiji"), transform.parent.parent.Find("BottomParent/FxPai"), fxLifeTime);
                                    Sequence s = DOTween.Sequence();
                                    s.AppendInterval(1.8f);
                                    s.AppendCallback(() =>
                                    {
                                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM,-1);
                                    });
                                });
                                break;
                            }
                        case 13:
                            {
                                // In combo_bomb mode a bomb type the stats object treats as
                                // special is counted separately with its bomb type; every other
                                // bomb is counted as a plain bomb.
                                if (DLJingdianManager.Instance.tableInfo.playMode == "combo_bomb" && DLJingdianManager.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                                {
                                    DLJingdianManager.Instance.gameFinishGaInfo.AddGogogoBombNum(1001, outBombType);
                                }
                                else
                                {
                                    DLJingdianManager.Instance.gameFinishGaInfo.AddBombNum(1001);
                                }
                                DLJDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, transform.parent.parent.Find("BottomParent/FxPai"), outBombType,lastSeat, headPlayerInfo);
                                break;
                            }
                        // Type 14 is counted with the same bomb counter as type 13 but plays the
                        // rocket effect instead.
                        case 14:
                            {
                                DLJingdianManager.Instance.gameFinishGaInfo.AddBombNum(1001);
                                DLJDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, this.transform.parent.parent.Find("BottomParent/FxPai"), true);
                                break;
                            }
                    }
                }
                // Cards are ordered for display before being matched against the hand; in the
                // normal mode this is always a sort followed by the type-specific regrouping.
                List<int> sortedcards = new List<int>();
                if (DLJingdianManager.Instance.isGoLaiziPlayMode == false)
                {
                    List<CardInfoGo> outSortedGo = CardCommonGo.GetCardListSorted(outcards, false);
                    for (int i = 0; i < outSortedGo.Count; i++)
                    {
                        sortedcards.Add(outSortedGo[i].ServerNum);
                    }
                    sortedcards = OutCardsDoubleSort(sortedcards, outCardType);
                }
                else
                {
                    // In GoLaizi mode only server plays (issvr 1) and the final reveal are
                    // re-sorted; a local play keeps the order it arrived in, and sortedcards then
                    // refers to the caller's outcards list itself.
                    if (issvr == 1 || islast == true)
                    {
                        List<CardInfoGo> outSortedGo = CardCommonGo.GetCardListSorted(outcards, false);
                        for (int i = 0; i < outSortedGo.Count; i++)
                        {
                            sortedcards.Add(outSortedGo[i].ServerNum);
                        }
                        sortedcards = OutCardsDoubleSortGoLaizi(sortedcards, outCardType);
                    }
                    else
                    {
                        sortedcards = outcards;
                    }
                }

                // Each played card takes the first active hand card that matches; the matched hand
                // card is hidden at once, so two played cards of the same value consume two
                // different hand cards. A played card with no active match adds nothing to the
                // row.
                foreach (var outed in sortedcards)
                {
                    foreach (var _card in mycardslist)
                    {
                        bool active = _card.gameObject.activeSelf;
                        // A plain card must equal the played value and not be a wild card; wild
                        // cards match by category instead, so any 2-wild, small-joker wild or
                        // big-joker wild in hand stands for a played card of the same category.
                        bool matched = (outed == _card.cardnum && active && !GameCommon.IsWildCardGo(_card.cardnum))
                            || (GameCommon.Is2WildCardGo(_card.cardnum) && GameCommon.Is2WildCardGo(outed) && active)
                            || (GameCommon.IsLittleWangWildCardGo(_card.cardnum) && GameCommon.IsLittleWangWildCardGo(outed) && active)
                            || (GameCommon.IsBigWangWildCardGo(_card.cardnum) && GameCommon.IsBigWangWildCardGo(outed) && active);
                        if (!matched)
                        {
                            continue;
                        }
                        GameObject cardGo = UnityEngine.Object.Instantiate<GameObject>(_cardPrefab_M, this.myOutCardsTran);
                        cardGo.transform.LocalNormalize();

                        JDCardEndComponent cardJDEndComponent = cardGo.AddComponent<JDCardEndComponent>();
                        cardJDEndComponent.SetCardInfoByServerNum(outed, false, false);
                        cardJDEndComponent.SetDizhuShow(false);
                        // On the final reveal the shown cards are grayed so they read as leftover
                        // cards rather than a live play.
                        cardJDEndComponent.SetGrayShow(islast);
                        _card.gameObject.SetActive(false);
                        break;
                    }
                }
                // Only the last card in the row carries the dizhu mark, and only when this seat is
                // the dizhu or the double dizhu; all others were set to false above.
                if (myOutCardsTran.childCount > 0)
                {
                    myOutCardsTran.GetChild(myOutCardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(DLJingdianManager.Instance.dizhuSeatId == DLJingdianManager.Instance.mySeatId || DLJingdianManager.Instance.doubleDizhuSeatId == DLJingdianManager.Instance.mySeatId);
                }
                // The last-hand animation flag is true only when a hand list is passed and it is
                // empty, meaning this play emptied the hand.
                bool showLast = handsCards != null && handsCards.Count < 1;
                DDZTableCardEff.Instance.ShowOutCardAni(showLast, outCardType == 13 || outCardType == 14, new Vector3(-1f, 20.5f), myOutCardsTran, myoutCardEffTran, outcards, "selfSeat", SandaiVoice);
                if (islast == false)
                {
                    // Leading a new round uses the ChuPai voice; beating another play uses
                    // GuanPai, which also gets the top cards and the same seat flags as the pass
                    // voice.
                    if (DLJingdianManager.Instance.isNewRound)
                    {
                        voicename = TableVoiceHelper.ChuPai(DLJingdianManager.Instance.myGender, sortedcards, outCardType, outBombType);
                        if (voicename != null)
                        {
                            SoundMgr.Instance.PlayVoice(voicename);
                        }
                    }
                    else
                    {
                        bool isBoy = DLJingdianManager.Instance.leftSeatId != DLJingdianManager.Instance.dizhuSeatId && DLJingdianManager.Instance.leftSeatId != DLJingdianManager.Instance.doubleDizhuSeatId;
                        bool voiceTop = DLJingdianManager.Instance.mySeatId != DLJingdianManager.Instance.dizhuSeatId && DLJingdianManager.Instance.mySeatId != DLJingdianManager.Instance.doubleDizhuSeatId;
                        voicename = TableVoiceHelper.GuanPai(DLJingdianManager.Instance.myGender, isBoy, DLJingdianManager.Instance.topcards, voiceTop, sortedcards, outCardType, 0);
                        if (voicename != null)
                        {
                            SoundMgr.Instance.PlayVoice(voicename);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the bidding panel for this player and starts the clock. In grab mode the grab
        /// panel is used once calledGrab is set, otherwise the call panel.
        /// </summary>
        public void OpreateCall(int selfOpTime)
        {
            if (DLJingdianManager.Instance.callModeGrab)
            {
                if (DLJingdianManager.Instance.calledGrab)
                {
                    ShowOp(grabDizhuOp);
                    SetClockParent(grabDizhuOpClockTrans);
                }
                else
                {
                    ShowOp(callDizhuOp);
                    SetClockParent(callDizhuOpClockTrans);
                }
            }
            else
            {
                // In score mode the gray covers hide scores that cannot beat the current call:
                // called 1 grays score 1, called 2 grays scores 1 and 2, and called 0 leaves both
                // active.
                call1GrayGo.SetActive((DLJingdianManager.Instance.called >= 1));
                call2GrayGo.SetActive((DLJingdianManager.Instance.called >= 2));
                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }
            ShowOutOp(null);
            // The countdown always starts from DateTime.Now, so a restored seat gets the full
            // selfOpTime rather than the time actually left.
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Only scores 0 to 3 have a marker; any other value hides the action panels and leaves the
        /// current marker as it was.
        /// </summary>
        public void OutShowCall(int callScore)
        {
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
        /// <summary>
        /// Whether the same 0 or 1 reads as a grab or as a call depends on calledGrab at the moment
        /// of display, not at the moment of the bid.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOp(null);
            if(DLJingdianManager.Instance.calledGrab)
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
            }
            else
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

        /// <summary>
        /// Prepares the 4x button before showing the double panel: the count badge appears when
        /// either a day allowance or a count is positive, and the day allowance takes precedence
        /// over the count.
        /// </summary>
        public void OpreateStartJiabei(int selfOpTime)
        {
            Transform countBg = jiabei4Btn.transform.Find("countBg");
            int count = DLJingdianManager.Instance.myJiabeiInfo.sjb_count;
            int day = DLJingdianManager.Instance.myJiabeiInfo.sjb_day;
            countBg.gameObject.SetActiveEx(count > 0 || day > 0);
            if (day > 0)
            {
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
            }
            else if (count > 0)
            {
                // The count shown is capped at 999, so a count of 1500 is displayed as 999
                // followed by 局; the stored value is unchanged.
                if (count > 999)
                {
                    count = 999;
                }
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = count.ToString() + "局";
            }

            Transform tips = jiabei4Btn.transform.Find("tips");
            // With no day allowance and no count, the tips bubble is shown with its icon hidden
            // and the text 获取, matching the click path that opens the YueKaMgr view.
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

            ShowOp(multiplyOp);
            SetClockParent(multiplyOpClockTrans);
            ShowOutOp(null);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        /// <summary>
        /// Multipliers 1, 2 and 4 map to the three double markers; any other value changes no
        /// marker.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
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
        /// <summary>
        /// Hides both the action panels and the markers once doubling is over; the clock is left as
        /// it is.
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOp(null);
            ShowOutOp(null);
        }

        /// <summary>
        /// GoLaizi mode uses the panels without a hint button; both paths otherwise choose panels
        /// the same way.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {
            if (DLJingdianManager.Instance.isGoLaiziPlayMode)
            {
                OpreateNextCardGoLaizi(newRound, selfOpTime, canCatchCards);
                return;
            }
            OpreateNextCardNormal(newRound, selfOpTime, canCatchCards);
        }

        /// <summary>
        /// Leading a new round shows the panel that cannot pass. When following, a canCatchCards of
        /// 0 shows the cannot-afford panel and sends UI_TABLE_CANT_AFFORD; any other value shows
        /// the normal pass panel.
        /// </summary>
        public void OpreateNextCardNormal(bool newRound, int selfOpTime, int canCatchCards)
        {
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
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
                }
                else
                {
                    ShowOp(unactiveOp);
                    SetClockParent(unactiveOpClockTrans);
                }
            }
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Same decision as OpreateNextCardNormal but with the no-hint panels, so this player can
        /// play or pass only by choosing cards manually.
        /// </summary>
        public void OpreateNextCardGoLaizi(bool newRound, int selfOpTime, int canCatchCards)
        {
            ShowOutOp(null);
            if (newRound)
            {
                ShowOp(activeNotHintOp);
                SetClockParent(activeOpClockNotHintTrans);
            }
            else
            {
                if (canCatchCards == 0)
                {
                    ShowOp(cantAffordOp);
                    SetClockParent(cantAffordOpClockTrans);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CANT_AFFORD);
                }
                else
                {
                    ShowOp(unactiveNotHintOp);
                    SetClockParent(unactiveOpClockNotHintTrans);
                }
            }
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Regroups an already sorted play by type so the main group is shown first: types 4, 5 and
        /// 9 use SortSandai, 10 uses SortFeijiWithPair, 11 and 12 use SortSidai; other types keep
        /// the sorted order.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> cardNumSort = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    cardNumSort = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    cardNumSort = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    cardNumSort = DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    cardNumSort = outsortcards;
                    break;
            }
            return cardNumSort;
        }

        /// <summary>
        /// Type 0 keeps the input list unchanged; every other type is rearranged by
        /// CardUtilGo.GetFixOutCardsList.
        /// </summary>
        private List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            List<int> cardNumSort = outsortcards;
            if (outCardType != 0)
            {
                cardNumSort = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            }
            return cardNumSort;
        }
        
        /// <summary>
        /// Passing null hides every panel. The event always fires, with 1 only when the
        /// cannot-afford panel is the one shown, so listeners can track that panel even when it is
        /// being hidden.
        /// </summary>
        private void ShowOp(Transform curOp)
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

            int showcantafford = ( curOp == cantAffordOp) ? 1 : 0;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE,showcantafford);
        }

        /// <summary>
        /// Like ShowOp but for the status markers, with no event; null hides them all.
        /// </summary>
        private void ShowOutOp(Transform curOp)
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
        /// Moves the shared clock under the panel's Clock anchor. SetParent keeps the world
        /// position, so the local x and z are reset to 0 to centre it while the recomputed local y
        /// is kept.
        /// </summary>
        private void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            float yy = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0f, yy, 0f);
        }
        
        /// <summary>
        /// Only shows or hides the cancel-robot button; the robot state itself is kept elsewhere.
        /// </summary>
        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }

        /// <summary>
        /// Voices only counts 1 and 2, and only when the count differs from the last saved one; any
        /// other count just becomes the saved value. For example 2, 2, 1 plays the 2 voice once and
        /// then the 1 voice, while 2, 0, 2 plays the 2 voice twice.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                if (num != localCardNumSave) //除去网路不好收到一堆消息又是0,解决在收到相同消息时的重复叫牌
                {
                    localCardNumSave = num;
                    string voicename = TableVoiceHelper.BaoPai(DLJingdianManager.Instance.myGender,num);
                    if (voicename != null)
                    {
                        SoundMgr.Instance.PlayVoice(voicename);
                    }
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }
        //-------------------------------------------------------Egg

        //通知出点游的动画
        public void ShowTouYouAni(GameObject go, Transform goParent)
        {
            // Runs on this MonoBehaviour, so disabling or destroying the object stops the
            // animation part-way.
            StartCoroutine(BeginShowTouYouAni(go, goParent));
        }

        /// <summary>
        /// Shows the first-place animation: after 1.3 s it is created under goParent, its first
        /// Spine animation plays once with the place voice, and 2 s later it shrinks and flies to
        /// the order picture over 0.5 s. When the move finishes the copy is destroyed and the order
        /// picture is set to place 1.
        /// </summary>
        private IEnumerator BeginShowTouYouAni(GameObject go, Transform goParent)
        {
            // A null prefab or parent ends the coroutine before anything is created or played.
            if (go == null || goParent == null)
            {
                yield break;
            }
            yield return new WaitForSeconds(1.3f);
           
            GameObject aniGo = UnityEngine.Object.Instantiate<GameObject>(go, goParent);
            aniGo.SetActiveEx(true);
            SkeletonGraphic ani = aniGo.GetComponent<SkeletonGraphic>();
            if (ani != null)
            {
                // Track 0 is given the skeleton's first animation without looping; an object
                // without SkeletonGraphic is still shown and moved.
                ani.AnimationState.SetAnimation(0, ani.SkeletonData.Animations.Items[0], false);
            }
            SoundMgr.Instance.PlayVoice(MonoSingleton<DDZGuanEggManager>.Instance.GetYouVoiceName(DLJingdianManager.Instance.myGender, 1));
            yield return new WaitForSeconds(2f);
            aniGo.transform.DOScale(new Vector3(0.375f, 0.312f, 1f), 0.5f);
            aniGo.transform.DOMove(_orderPic.position,0.5f,false).onComplete = () =>
            {
                UnityEngine.Object.Destroy(aniGo);
                if (_orderPic != null)
                {
                    DisplayYouPic(1);
                }
            };
        }

        //显示第几个点游
        public void DisplayYouPic(int order)
        {
            // Only places 1 to 4 are shown; other values return without touching the picture.
            // Places 1 to 3 have their own sprite and 4 keeps the default file name.
            if (order < 1 || order > 4)
            {
                return;
            }
            string sFileName = "guan_egg_head_mo_you.png";
            if (order == 1)
            {
                sFileName = "guan_egg_head_tou_you.png";
            }
            else if (order == 2)
            {
                sFileName = "guan_egg_head_er_you.png";
            }
            else if (order == 3)
            {
                sFileName = "guan_egg_head_san_you.png";
            }
            string tableUIAssetPath = "UI/Atlas/guanegg/" + sFileName;
            // The sprite is loaded asynchronously, so the callback re-checks the picture and the
            // loaded object, and skips the work if either is gone.
            ResourceMgr.Instance.LoadAsync(tableUIAssetPath, typeof(Sprite), (obj) =>
            {
                if(_orderPic == null|| obj==null)
                {
                    return;
                }
                // The sprite is assigned only when it differs, so a repeated call just makes sure
                // the picture is active.
                if (_orderPic.GetComponent<Image>().sprite != obj as Sprite)
                {
                    _orderPic.GetComponent<Image>().sprite = obj as Sprite;
                }
                _orderPic.gameObject.SetActiveEx(true);
            });
        }

        //隐藏点游
        public void ClearOrderPic()
        {
            // Only hides the picture; the sprite stays assigned, so the next DisplayYouPic with
            // the same place just reactivates it.
            _orderPic.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Mode 1 marks the amount as the maximum; every other mode flies it as a normal amount.
        /// </summary>
        public void FlyScore(long num, int mode, int burstCount = 0)
        {
            StartCoroutine(IEFlyScore(num, mode == 1, burstCount));
        }

        /// <summary>
        /// Waits one second before the score flies. Positive amounts fly as wins with the burst
        /// count, negative ones as losses without it, and 0 shows nothing.
        /// </summary>
        public IEnumerator IEFlyScore(long num, bool isMax, int burstCount = 0)
        {
            yield return new WaitForSeconds(1);
            if (num > 0)
            {
                flyScore.FlyWinNumber(num, isMax, burstCount);
            }
            else if (num < 0)
            {
                flyScore.FlyLoseNumber(num, isMax);
            }
        }
    }
}
