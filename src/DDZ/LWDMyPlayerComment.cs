/*
 * Drives the local player's seat area on the card table. Awake caches the child buttons, result
 * labels and clock, and wires each button to send a call, double, play, pass or cancel-robot
 * message through TableMsgSender. Callers push state in through UpdateByTableSeat, UpdateState,
 * OutCardsHandler and the Opreate/OutShow methods, which read shared game state from
 * LWDManager.Instance. ShowOp and ShowOutOp keep at most one child of each container active.
 * SetClockParent moves the single clock object into the shown group before each countdown starts.
 */
using DG.Tweening;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class LWDMyPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// Found as the "Clock" child; Awake adds a TableClock to it, and SetClockParent reparents
        /// it into whichever operation group is shown.
        /// </summary>
        GameObject naozhongObj;
        /// <summary>
        /// Sends the cancel-robot message when clicked; only TuoguanHandler shows or hides it.
        /// </summary>
        Button tuoguanBtn;

        /// <summary>
        /// Row of cards this player has played; every child gets an LWDCardEndComponent from
        /// GenerateMyOutCards or OutCardsHandler, and ClearOutCards destroys them.
        /// </summary>
        public Transform myOutCardsTran;
        /// <summary>
        /// Effect anchor passed to ShowOutCardAni alongside the card row.
        /// </summary>
        private Transform myoutCardEffTran;

        /// <summary>
        /// Effect anchor looked up two parents above this object under BottomParent; card-type
        /// effects and voices for my plays are positioned here.
        /// </summary>
        Transform fxUiPosTran;
        //所有操作按钮
        Transform ops;
        //叫分操作 组
        Transform callScoreOp;
        /// <summary>
        /// Each score button sends its own number as the call value, 0 through 3.
        /// </summary>
        Button call0Btn, call1Btn, call2Btn, call3Btn;
        /// <summary>
        /// Overlays that OpreateCall toggles from LWDManager.called: with called = 1 only the
        /// score-1 overlay shows, with called = 2 both show.
        /// </summary>
        GameObject call1GrayGo, call2GrayGo;
        Transform callScoreOpClockTrans;
        //叫地主 操作 组
        Transform callDizhuOp;
        Button callBtn, notCallBtn;
        Transform callDizhuOpClockTrans;
        //抢地主 操作 组
        Transform grabDizhuOp;
        Button grabBtn, notGrabBtn;
        Transform grabDizhuOpClockTrans;
        //加倍 操作 组
        Transform multiplyOp;
        /// <summary>
        /// jiabei1Btn, jiabei2Btn and jiabei4Btn send the values 1, 2 and 4; sjiabeiGrayBtn is
        /// looked up but gets no listener in RegisterBtnsFunc.
        /// </summary>
        Button jiabei1Btn, jiabei4Btn, sjiabeiGrayBtn, jiabei2Btn;
        Transform multiplyOpClockTrans;
        //出牌 操作 组 可出牌
        Transform activeOp;
        Button activeHintBtn;
        public Button activeOutCardBtn;
        Transform activeOpClockTrans;
        //出牌 操作 组 不可出牌
        Transform unactiveOp;
        Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        Transform unactiveOpClockTrans;
        //无提示出牌 操作 组 可出牌
        Transform activeNotHintOp;
        public Button activeOutCardNotHintBtn;
        Transform activeOpClockNotHintTrans;
        //无提示出牌 操作 组 不可出牌
        Transform unactiveNotHintOp;
        Button unactivePassNotHintBtn;
        public Button unactiveOutCardNotHintBtn;
        Transform unactiveOpClockNotHintTrans;
        //无牌可要 操作 组
        Transform cantAffordOp;
        Button cantAffordBtn;
        Transform cantAffordOpClockTrans;


        //所有叫分/抢地主/加倍/出牌结果 节点
        Transform outOps;
        /// <summary>
        /// Result labels under OutOps; ShowOutOp activates at most one of them and hides the rest.
        /// </summary>
        Transform buchuTrans, jiabeiTrans, superJiabeiTrans, bujiabeiTrans, bujiaoTrans, jiaodizhuTrans, buqiangTrans, grabdizhuTrans, fen1Trans, fen2Trans, fen3Trans;

        public TableClock tableClock;
        /// <summary>
        /// Seat state last set by UpdateByTableSeat or UpdateState; OutCardsHandler drops non-final
        /// plays unless it equals LWD_S_DOING. Awake replaces the initial -1 with 0 through
        /// UpdateState(0).
        /// </summary>
        int curStat = -1;

        Button bawangCallBtn;
        /// <summary>
        /// Countdown shown inside the bawang call button; ShowBawangCallBtn starts it and
        /// HideBawangCallBtn stops it.
        /// </summary>
        QUICountdown bawangCallCountdown;
        Transform bawangCallEffect;

        /// <summary>
        /// Every lookup assumes the named child exists; if a path is missing, Find returns null and
        /// the next GetComponent or Find call throws. The closing calls depend on this order: the
        /// groups, labels and clock must all be cached before UpdateState(0), RegisterBtnsFunc and
        /// UpdateOperateBtn use them.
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

            // The group at path PlayCardCanNotPassOp is stored as activeOp and PlayCardCanPassOp
            // as unactiveOp; the two not-hint groups follow the same pairing.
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
            // The TableClock is added here and initialised before any PlayCountdown call reaches
            // it.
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

            // Goes two levels up and expects a RectTransform there; if it is not one, the as-cast
            // gives null and the following Find throws.
            RectTransform rt = transform.parent.parent as RectTransform;
            Transform zuobiao = rt.transform.Find("BottomParent/FxUiPos_My");
            fxUiPosTran = zuobiao;



            bawangCallBtn = transform.Find("BtnBawangCall").GetComponent<Button>();
            bawangCallCountdown = bawangCallBtn.transform.Find("CountDownBg/CountDown").GetComponent<QUICountdown>();
            bawangCallCountdown.InitUI("", "", 3);
            // Sets the countdown's left and right strings to parentheses.
            bawangCallCountdown.SetLeftAndRightStr("(", ")", "0");
            bawangCallEffect = transform.Find("BawangCall");
            // The clock starts hidden; SetClockParent is the only place in this class that shows
            // it again.
            naozhongObj.gameObject.SetActive(false);
            // Sets curStat to 0 and runs whichever UpdateState branch matches 0 to reset the area.
            UpdateState(0);
            RegisterBtnsFunc();
            UpdateOperateBtn();
        }

        /// <summary>
        /// Asks TableManager to restyle each operation button's Image with a colour key. Pass, hint
        /// and decline buttons get "blue", positive actions "yellow", disabled variants "gray", and
        /// the cancel-robot button "blueBig". The Images are looked up again by path rather than
        /// through the cached Buttons. This also covers BtnHintGray, which has no cached field.
        /// </summary>
        void UpdateOperateBtn()
        {
            //出牌-可压
            Image btnActiveHint = activeOp.Find("BtnHint").GetComponent<Image>();
            Image btnActiveHintGray = activeOp.Find("BtnHintGray").GetComponent<Image>();
            Image btnActivePlayCard = activeOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnActiveHint, "blue");
            TableManager.Instance.ChangeOperateBtn(btnActivePlayCard, "yellow");
            TableManager.Instance.ChangeOperateBtn(btnActiveHintGray, "gray");
            //出牌-不可压
            Image btnUnactivePass = unactiveOp.Find("BtnPass").GetComponent<Image>();
            Image btnUnactiveHint = unactiveOp.Find("BtnHint").GetComponent<Image>();
            Image btnUnactivePlayCard = unactiveOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnUnactivePass, "blue");
            TableManager.Instance.ChangeOperateBtn(btnUnactiveHint, "blue");
            TableManager.Instance.ChangeOperateBtn(btnUnactivePlayCard, "yellow");
            //出牌-可压-无提示
            Image btnNotHintActivePlayCard = activeNotHintOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnNotHintActivePlayCard, "yellow");
            //出牌-不可压-无提示
            Image btnNotHintUnactivePass = unactiveNotHintOp.Find("BtnPass").GetComponent<Image>();
            Image btnNotHinUnactivePlayCard = unactiveNotHintOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnNotHintUnactivePass, "blue");
            TableManager.Instance.ChangeOperateBtn(btnNotHinUnactivePlayCard, "yellow");
            //叫地主
            Image btncallDizhu = callDizhuOp.Find("BtnCallDizhu").GetComponent<Image>();
            Image btnNotcall = callDizhuOp.Find("BtnNotCall").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnNotcall, "blue");
            TableManager.Instance.ChangeOperateBtn(btncallDizhu, "yellow");
            //抢地主
            Image btnGrab = grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Image>();
            Image btnGrabNot = grabDizhuOp.Find("BtnNotGrab").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnGrabNot, "blue");
            TableManager.Instance.ChangeOperateBtn(btnGrab, "yellow");
            //叫分
            Image btnScore0 = callScoreOp.Find("BtnScore_0").GetComponent<Image>();
            Image btnScore1 = callScoreOp.Find("BtnScore_1").GetComponent<Image>();
            Image btnScore2 = callScoreOp.Find("BtnScore_2").GetComponent<Image>();
            Image btnScore3 = callScoreOp.Find("BtnScore_3").GetComponent<Image>();
            Image btnScore1Gray = callScoreOp.Find("BtnScore_1_gray").GetComponent<Image>();
            Image btnScore2Gray = callScoreOp.Find("BtnScore_2_gray").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnScore0, "blue");
            TableManager.Instance.ChangeOperateBtn(btnScore1, "yellow");
            TableManager.Instance.ChangeOperateBtn(btnScore2, "yellow");
            TableManager.Instance.ChangeOperateBtn(btnScore3, "yellow");
            TableManager.Instance.ChangeOperateBtn(btnScore1Gray, "gray");
            TableManager.Instance.ChangeOperateBtn(btnScore2Gray, "gray");
            //无牌可要
            Image btnCantAfford = cantAffordOp.Find("BtnPass").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnCantAfford, "blue");
            //加倍
            Image btnBujiabei = multiplyOp.Find("BtnBuJiaBei").GetComponent<Image>();
            Image btnjiabei = multiplyOp.Find("BtnJiaBei").GetComponent<Image>();
            Image btnsuperjiabei = multiplyOp.Find("BtnSuperJiaBei").GetComponent<Image>();
            Image btnsuperjiabeiGray = multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnBujiabei, "blue");
            TableManager.Instance.ChangeOperateBtn(btnjiabei, "yellow");
            TableManager.Instance.ChangeOperateBtn(btnsuperjiabei, "yellow");
            TableManager.Instance.ChangeOperateBtn(btnsuperjiabeiGray, "gray");
            //取消托管
            Image btnCancel = transform.Find("BtnCancelRobot").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(btnCancel, "blueBig");
        }


        /// <summary>
        /// Each listener sends one message carrying the room id, table id and my seat id. These
        /// values are read from RoomMgr and LWDManager at click time, not at registration. The
        /// method runs once from Awake; a second call would add duplicate listeners, so one click
        /// would send each message twice.
        /// </summary>
        void RegisterBtnsFunc()
        {

            call0Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
            });
            call1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
            });
            call2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
            });
            call3Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
            });

            // Sends the bawang call with no extra value.
            bawangCallBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_BawangCall(RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
            });

            jiabei1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
            });
            jiabei2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
            });
            // Super double is sent only when myJiabeiInfo shows remaining days or remaining uses.
            // If both are 0, YueKaMgr's table view opens and nothing is sent.
            jiabei4Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                if (LWDManager.Instance.myJiabeiInfo.sjb_day > 0 || LWDManager.Instance.myJiabeiInfo.sjb_count > 0)
                {
                    TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
                }
                else
                {
                    YueKaMgr.Instance.TableOpenView();
                }
            });

            // All three pass buttons send an empty card list plus LWDManager.ccrc; an empty list
            // expresses a pass, and OutCardsHandler treats an empty or null list the same way.
            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId, LWDManager.Instance.ccrc);
            });
            unactivePassNotHintBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId, LWDManager.Instance.ccrc);
            });
            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId, LWDManager.Instance.ccrc);
            });

            // Call and grab buttons reuse SendMsg_CardCall with 1 for yes and 0 for no, the same
            // values the score-1 and score-0 buttons send.
            callBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
            });
            notCallBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
            });

            grabBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
            });
            notGrabBtn.onClick.AddListener(() =>
            {
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
            });

            tuoguanBtn.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CancelRobot(RoomMgr.Instance.curRoomId, LWDManager.Instance.tableInfo.tableId, LWDManager.Instance.mySeatId);
            });
        }

        /// <summary>
        /// Hides all result labels, then destroys every played card. Destroy takes effect at the
        /// end of the frame, so childCount stays fixed during the loop and indexing by i reaches
        /// every child. SetActive(false) hides each card right away, because the object remains
        /// until the frame ends.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);

            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                GameObject go = myOutCardsTran.GetChild(i).gameObject;
                go.SetActive(false);
                Destroy(go);
            }
        }

        public void GenerateMyOutCards(GameObject _cardPrefab_M, List<CardInfo> myoutcardslist)
        {
            int count = myoutcardslist.Count;
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(1 / 30f);
            sequence.AppendCallback(() =>
            {
                ClearOutCards();
                for (int i = 0; i < count; i++)
                {
                    GameObject _cardGo = Instantiate(_cardPrefab_M, myOutCardsTran);
                    _cardGo.transform.LocalNormalize();
                    LWDCardEndComponent lwdCardEndComScr = _cardGo.AddComponent<LWDCardEndComponent>();
                    lwdCardEndComScr.SetCardInfoByServerNum(myoutcardslist[i].ServerNum);
                    lwdCardEndComScr.SetDizhuShow(LWDManager.Instance.dizhuSeatId == LWDManager.Instance.mySeatId);
                }
            });
        }

        /// <summary>
        /// Redraws this seat from a TableSeat snapshot and the table status. An empty or ready seat
        /// is cleared and its robot button hidden. A seat in the doing state is cleared first and
        /// then redrawn for the current phase.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            this.curStat = tseat.state;
            switch (tseat.state)
            {
                case (int)SeatStatus.LWD_S_EMPTY:
                case (int)SeatStatus.LWD_S_READY:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();
                        TuoguanHandler(false);
                        break;
                    }
                case (int)SeatStatus.LWD_S_DOING:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();

                        switch (tablestat)
                        {
                            case (int)TableStatus.LWD_T_PREPARE:
                                {
                                    // The calling phase is drawn only while defenceInfo is null;
                                    // otherwise control falls to the break and nothing more is
                                    // shown.
                                    if (LWDManager.Instance.tableInfo.defenceInfo == null)
                                    {
                                        // On my turn the call controls open with selfOpTime 10.
                                        // Otherwise my earlier choice is shown: from call2 in grab
                                        // mode, or from call in score mode.
                                        if (LWDManager.Instance.tableInfo.stat.nowop == LWDManager.Instance.mySeatId)
                                        {
                                            OpreateCall(10);
                                        }
                                        else if (LWDManager.Instance.callModeGrab)
                                        {
                                            OutShowGrab(tseat.call2);
                                        }
                                        else
                                        {
                                            OutShowCall(tseat.call);
                                        }
                                        return;
                                    }
                                    break;
                                }
                            case (int)TableStatus.LWD_T_JIABEI:
                                {
                                    // An @double of 0 means no choice has been made yet, so the
                                    // double controls open with time 5; any other value is shown
                                    // as a result label.
                                    if (tseat.@double == 0)
                                    {
                                        OpreateStartJiabei(5);
                                    }
                                    else
                                    {
                                        OutShowJiabei(tseat.@double);
                                    }
                                    return;
                                }
                            default:
                                {
                                    // A round is new when no seat holds the top play (topseat 0)
                                    // or when the top play belongs to the seat now acting.
                                    // Example: topseat 2 and nowop 2 give newRound true, so that
                                    // seat gets the lead controls instead of the beat-or-pass
                                    // ones.
                                    bool newRound = LWDManager.Instance.tableInfo.stat.topseat == 0 || LWDManager.Instance.tableInfo.stat.topseat == LWDManager.Instance.tableInfo.stat.nowop;
                                    if (LWDManager.Instance.tableInfo.stat.nowop == LWDManager.Instance.mySeatId)
                                    {
                                        // On my turn the play controls open with selfOpTime 10 and
                                        // LWDManager.canCatchCardsServer deciding between the beat
                                        // and cant-afford groups.
                                        OpreateNextCard(newRound, 10, LWDManager.Instance.canCatchCardsServer);
                                    }
                                    else
                                    {
                                        //有自己属性 但为穿透牌的时候  说明自己出牌
                                        if (!newRound)
                                        {
                                            // Another seat is acting and the top play is mine, so
                                            // my played cards are rebuilt from stat.topcard.
                                            if (LWDManager.Instance.tableInfo.stat.topseat == LWDManager.Instance.mySeatId)
                                            {
                                                List<CardInfo> outcards = CardCommon.GetCardListSortedLong(LWDManager.Instance.tableInfo.stat.topcard);
                                                GenerateMyOutCards(_cardPrefab_M, outcards);
                                            }
                                            else if (LWDManager.Instance.tableInfo.stat.topseat == LWDManager.Instance.leftSeatId && LWDManager.Instance.tableInfo.stat.nowop == LWDManager.Instance.rightSeatId)
                                            {
                                                ShowOutOp(buchuTrans);
                                                LWDManager.Instance.gameFinishGaInfo.AddPassNum(1001);
                                            }
                                        }
                                    }
                                    break;
                                }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// A lighter reset than UpdateByTableSeat, acting only on the empty and ready states. Empty
        /// also hides the robot button, and ready also hides the clock. Any other state only
        /// updates curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            this.curStat = state;
            switch (state)
            {
                case (int)SeatStatus.LWD_S_EMPTY:
                    {
                        ShowOutOp(null);
                        ShowOp(null);
                        ClearOutCards();
                        TuoguanHandler(false);
                        break;
                    }
                case (int)SeatStatus.LWD_S_READY:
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
        /// Assumes every child of the row has an LWDCardEndComponent, which both card builders add.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<LWDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Shows one play of mine. A null or empty outcards is a pass. Otherwise each number is
        /// matched to a visible hand card, which is hidden and copied into the played row. With
        /// islast the copies are grayed and no effects, statistics or voices run. The curStat check
        /// is also skipped then, so final hands still show when curStat is not LWD_S_DOING.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<LWDCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, Transform lastSeat = null, LWDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
        {
            string voice = "";
            if (curStat != (int)SeatStatus.LWD_S_DOING && !islast) return;

            // Set true for lwd_cards_straight, lwd_cards_damonds and the three flushTo types, then
            // passed to ShowOutCardAni.
            bool isBigWang = false;

            if (outcards == null || outcards.Count == 0)
            {
                // An empty list always clears the labels. A non-final pass then shows the pass
                // label, counts a pass and hides the controls. It also plays the voice YaoBuQi
                // picks from gender, dizhu roles and topcards. A final empty list shows nothing.
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    LWDManager.Instance.gameFinishGaInfo.AddPassNum(1001);

                    ShowOp(null);
                    bool leftNotDZ = LWDManager.Instance.leftSeatId != LWDManager.Instance.dizhuSeatId;
                    bool myNotDZ = LWDManager.Instance.mySeatId != LWDManager.Instance.dizhuSeatId;
                    voice = TableVoiceHelper.YaoBuQi(LWDManager.Instance.myGender, leftNotDZ, LWDManager.Instance.topcards, myNotDZ);
                    if (voice != null)
                    {
                        SoundMgr.Instance.PlayVoice(voice);
                    }
                }
            }
            else
            {
                ShowOutOp(null);
                ShowOp(null);
                if (!islast)
                {
                    // The last argument is true when the type's enum value is at or above
                    // lwd_cards_bomb, so bomb and every type ordered after it count as bomb-level.
                    LWDTableFxCtrl.Instance.PlayLongType(outcards, fxUiPosTran, (outCardType >= (int)EnumLWDCardType.lwd_cards_bomb));
                    switch (outCardType)
                    {
                        case (int)EnumLWDCardType.lwd_cards_straight:
                            isBigWang = true;
                            LWDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case (int)EnumLWDCardType.lwd_cards_damonds:
                            isBigWang = true;
                            LWDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case (int)EnumLWDCardType.lwd_cards_flushTo:
                        case (int)EnumLWDCardType.lwd_cards_flushToWithWing:
                        case (int)EnumLWDCardType.lwd_cards_flushToWithWing_2:
                            isBigWang = true;
                            LWDManager.Instance.gameFinishGaInfo.AddPlanNum(1001);

                            // The airplane voice and effect start 0.6 s after the play. A further
                            // 1.8 s later a SelfOutCardNumChange event with -1 is sent, 2.4 s
                            // after the play in total.
                            GameCommon.DelayExecute(0.6F, obj =>
                            {
                                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceFeiji2", false));
                                LWDTableFxCtrl.Instance.PlayFx(ThemeMgr.Instance.GetPathByName("feiji", false), transform.parent.parent.Find("BottomParent/FxPai"), 3);
                                DOTween.Sequence().AppendInterval(1.8F).AppendCallback(() =>
                                {
                                    EventCenter.Instance.SendEvent(EventId.SelfOutCardNumChange, -1);
                                });
                            }, null);
                            break;
                        case (int)EnumLWDCardType.lwd_cards_bomb:
                            // In the combo_bomb mode, special bomb types are counted by kind;
                            // every other bomb adds to the plain bomb count.
                            if (LWDManager.Instance.tableInfo.playMode == "combo_bomb" && LWDManager.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                            {
                                LWDManager.Instance.gameFinishGaInfo.AddGogogoBombNum(1001, outBombType);
                            }
                            else
                            {
                                LWDManager.Instance.gameFinishGaInfo.AddBombNum(1001);
                            }
                            LWDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, transform.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                            break;
                        // lwd_cards_avobe_maxcard adds to the bomb count and plays the rocket
                        // effect between the two anchors.
                        case (int)EnumLWDCardType.lwd_cards_avobe_maxcard:
                            LWDManager.Instance.gameFinishGaInfo.AddBombNum(1001);
                            LWDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, transform.parent.parent.Find("BottomParent/FxPai"), true);
                            break;
                    }
                }

                // Builds the display order. Outside go-laizi mode the cards are always sorted and
                // then arranged by type. In go-laizi mode only server or final plays (issvr 1 or
                // islast) are sorted and arranged, while a local play keeps the caller's list and
                // order.
                List<int> outcardsOfDouble = new List<int>();
                if (!LWDManager.Instance.isGoLaiziPlayMode)
                {
                    List<CardInfo> cardNumSorted = CardCommon.GetCardListSortedLong(outcards);
                    for (int j = 0; j < cardNumSorted.Count; j++)
                    {
                        outcardsOfDouble.Add(cardNumSorted[j].ServerNum);
                    }
                    outcardsOfDouble = OutCardsDoubleSort(outcardsOfDouble, outCardType);
                }
                else
                {

                    bool isSvr = issvr == 1 | islast;
                    if (isSvr)
                    {
                        List<CardInfo> cardNumSorted = CardCommon.GetCardListSortedLong(outcards);
                        for (int j = 0; j < cardNumSorted.Count; j++)
                        {
                            outcardsOfDouble.Add(cardNumSorted[j].ServerNum);
                        }
                        outcardsOfDouble = OutCardsDoubleSortGoLaizi(outcardsOfDouble, outCardType);
                    }
                    else
                    {
                        outcardsOfDouble = outcards;
                    }
                }

                //copy牌
                foreach (int num in outcardsOfDouble)
                {
                    foreach (LWDCardEndgameClickable card in mycardslist)
                    {
                        if (num == card.cardnum && card.gameObject.activeSelf)
                        {
                            GameObject _cardGo = Instantiate(_cardPrefab_M, myOutCardsTran);
                            _cardGo.transform.LocalNormalize();
                            LWDCardEndComponent component = _cardGo.AddComponent<LWDCardEndComponent>();
                            component.SetCardInfoByServerNum(num);
                            component.SetDizhuShow(false);
                            // Copies are grayed only for a final play; the dizhu mark is set later
                            // on the last card alone.
                            component.SetGrayShow(islast);
                            card.gameObject.SetActive(false);
                            break;
                        }
                    }
                }
                if (myOutCardsTran.childCount > 0)
                {
                    myOutCardsTran.GetChild(myOutCardsTran.childCount - 1).GetComponent<LWDCardEndComponent>().SetDizhuShow(LWDManager.Instance.dizhuSeatId == LWDManager.Instance.mySeatId);
                }

                #region 炸弹
                // True only when handsCards is given and empty; a null handsCards gives false.
                bool showEffWithResult = handsCards != null && handsCards.Count < 1;
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(showEffWithResult, outCardType == (int)EnumLWDCardType.lwd_cards_bomb || outCardType == (int)EnumLWDCardType.lwd_cards_avobe_maxcard, new Vector3(-1, 20.5f, 0), myOutCardsTran, myoutCardEffTran, outcards, "selfSeat", isBigWang);
                #endregion

                // Any card counted by GetCardsLongCount selects ChuPaiLong. Otherwise a fresh
                // round uses ChuPai, and beating a play uses GuanPai with dizhu roles and
                // topcards. A null voice plays nothing.
                if (!islast)
                {
                    if (DDZLongWangDouCardHelper.GetCardsLongCount(outcardsOfDouble) > 0)
                    {
                        voice = TableVoiceHelper.ChuPaiLong(LWDManager.Instance.myGender, outcardsOfDouble, outCardType, outBombType);
                        if (voice != null)
                        {
                            SoundMgr.Instance.PlayVoice(voice);
                        }
                    }
                    else
                    {
                        if (LWDManager.Instance.isNewRound)
                        {
                            voice = TableVoiceHelper.ChuPai(LWDManager.Instance.myGender, outcardsOfDouble, outCardType, outBombType);
                            if (voice != null)
                            {
                                SoundMgr.Instance.PlayVoice(voice);
                            }
                        }
                        else
                        {
                            bool leftNotDZ = LWDManager.Instance.leftSeatId != LWDManager.Instance.dizhuSeatId;
                            bool myNotDZ = LWDManager.Instance.mySeatId != LWDManager.Instance.dizhuSeatId;

                            voice = TableVoiceHelper.GuanPai(LWDManager.Instance.myGender, leftNotDZ, LWDManager.Instance.topcards, myNotDZ, outcardsOfDouble, outCardType);
                            if (voice != null)
                            {
                                SoundMgr.Instance.PlayVoice(voice);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Grab mode shows the grab group once calledGrab is set, and the call group before that.
        /// Score mode shows the score group with overlays on scores at or below LWDManager.called.
        /// In every branch the clock moves into the shown group and counts down selfOpTime.
        /// </summary>
        public void OpreateCall(int selfOpTime)
        {
            if (LWDManager.Instance.callModeGrab)
            {
                if (LWDManager.Instance.calledGrab)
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
                call1GrayGo.SetActive(LWDManager.Instance.called >= 1);
                call2GrayGo.SetActive(LWDManager.Instance.called >= 2);
                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }

            ShowOutOp(null);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Values outside the four CallType cases only hide the controls and leave the current
        /// label as it was.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            ShowOp(null);
            switch (callScore)
            {
                case (int)CallType.NO_CALL:
                    //不叫
                    ShowOutOp(bujiaoTrans);
                    break;
                case (int)CallType.CALL:
                    //1分
                    ShowOutOp(fen1Trans);
                    break;
                case (int)CallType.CALL2:
                    //2分
                    ShowOutOp(fen2Trans);
                    break;
                case (int)CallType.CALL3:
                    //3分
                    ShowOutOp(fen3Trans);
                    break;
            }
        }
        /// <summary>
        /// calledGrab picks the wording: once grabbing has begun the labels are not-grab and grab,
        /// before that not-call and call. A decline in either mode also hides the bawang button.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOp(null);
            if (LWDManager.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case (int)CallType.NO_CALL:
                        //不抢
                        ShowOutOp(buqiangTrans);
                        HideBawangCallBtn();
                        break;
                    case (int)CallType.CALL:
                        //抢地主
                        ShowOutOp(grabdizhuTrans);
                        break;
                }
            }
            else
            {
                switch (callScore)
                {
                    case (int)CallType.NO_CALL:
                        //不叫
                        ShowOutOp(bujiaoTrans);
                        HideBawangCallBtn();
                        break;
                    case (int)CallType.CALL:
                        //叫地主
                        ShowOutOp(jiaodizhuTrans);
                        break;
                }
            }
        }

        /// <summary>
        /// Prepares the super double button. The count badge shows when days or uses remain, and
        /// remaining days take priority over the use count. Counts above 999 are capped, so
        /// sjb_count 1500 displays 999 with the suffix. With neither remaining, the tip shows
        /// without its icon, matching the click handler that opens a view instead of sending.
        /// </summary>
        public void OpreateStartJiabei(int selfOpTime)
        {
            Transform countBg = jiabei4Btn.transform.Find("countBg");
            int superBeiCount = LWDManager.Instance.myJiabeiInfo.sjb_count;
            int superBeiDays = LWDManager.Instance.myJiabeiInfo.sjb_day;
            GameObjectEx.SetActiveEx(countBg.gameObject, superBeiCount > 0 || superBeiDays > 0);
            if (superBeiDays > 0)
            {
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
            }
            else if (superBeiCount > 0)
            {
                if (superBeiCount > 999)
                {
                    superBeiCount = 999;
                }
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = superBeiCount + "局";
            }

            Transform tips = jiabei4Btn.transform.Find("tips");
            if (superBeiDays <= 0 && superBeiCount <= 0)
            {
                GameObjectEx.SetActiveEx(tips.gameObject, true);
                GameObjectEx.SetActiveEx(jiabei4Btn.transform.Find("tips/bg/icon").gameObject, false);
                jiabei4Btn.transform.Find("tips/bg/txt_tips").GetComponent<Text>().text = "获取";
            }
            else
            {
                GameObjectEx.SetActiveEx(tips.gameObject, false);
            }

            ShowOp(multiplyOp);
            SetClockParent(multiplyOpClockTrans);
            ShowOutOp(null);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }
        /// <summary>
        /// Values outside the three MultiplyType cases only hide the controls and leave the current
        /// label unchanged.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            ShowOp(null);
            switch (multi)
            {
                case (int)MultiplyType.NO_MULTIPLY:
                    //不加倍
                    ShowOutOp(bujiabeiTrans);
                    break;
                case (int)MultiplyType.MULTIPLY:
                    //加倍
                    ShowOutOp(jiabeiTrans);
                    break;
                case (int)MultiplyType.SUPER_MULTIPLY:
                    //超级加倍
                    ShowOutOp(superJiabeiTrans);
                    break;
            }
        }
        /// <summary>
        /// Clears both the controls and the result label once the double phase ends.
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOp(null);
            ShowOutOp(null);
        }

        /// <summary>
        /// Routes to the go-laizi version, whose groups have no hint button, or to the normal one;
        /// both follow the same logic.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {
            if (LWDManager.Instance.isGoLaiziPlayMode)
            {
                OpreateNextCardGoLaizi(newRound, selfOpTime, canCatchCards);
                return;
            }
            OpreateNextCardNormal(newRound, selfOpTime, canCatchCards);
        }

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
                // With canCatchCards 0 only the cant-afford pass group shows, and
                // OnMyPlayerOperateTimeOver is sent at once, before the countdown starts.
                if (canCatchCards == 0)
                {
                    ShowOp(cantAffordOp);
                    SetClockParent(cantAffordOpClockTrans);

                    EventCenter.Instance.SendEvent(EventId.OnMyPlayerOperateTimeOver);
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
        /// Same logic as OpreateNextCardNormal, but the lead and beat-or-pass groups are the
        /// not-hint ones.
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

                    EventCenter.Instance.SendEvent(EventId.OnMyPlayerOperateTimeOver);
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
        /// Shows the button and counts down from time; on each tick the callback stops the
        /// countdown and hides the button once the current number reaches 0.
        /// </summary>
        public void ShowBawangCallBtn(int time)
        {
            GameObjectEx.SetActiveEx(bawangCallBtn.gameObject, true);
            bawangCallCountdown.Play(time, CountdownFormat.SS, -1, null, null, (obj) =>
            {
                if (bawangCallCountdown.GetCurrentNum() == 0)
                {
                    bawangCallCountdown.Stop();
                    GameObjectEx.SetActiveEx(bawangCallBtn.gameObject, false);
                }
            });
        }

        public void HideBawangCallBtn()
        {
            bawangCallCountdown.Stop();
            GameObjectEx.SetActiveEx(bawangCallBtn.gameObject, false);
        }

        public void HideOps()
        {
            ShowOp(null);
        }

        /// <summary>
        /// Hides the controls and the bawang button, then a coroutine shows the effect for 2
        /// seconds and hides it again.
        /// </summary>
        public void ShowBawangCallEffect()
        {
            ShowOp(null);
            GameObjectEx.SetActiveEx(bawangCallBtn.gameObject, false);
            StartCoroutine(IEShowBawangCallEffect());
        }
        IEnumerator IEShowBawangCallEffect()
        {
            GameObjectEx.SetActiveEx(bawangCallEffect.gameObject, true);
            yield return new WaitForSeconds(2f);
            GameObjectEx.SetActiveEx(bawangCallEffect.gameObject, false);
        }

        /// <summary>
        /// Picks an arrangement by type. lwd_cards_3_1, lwd_cards_3_2 and lwd_cards_flushToWithWing
        /// use SortSandai. lwd_cards_flushToWithWing_2 uses SortFeijiWithPair, and the 4_2 types
        /// use SortSidai. Every other type returns the sorted input list itself.
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> doublesortcards = new List<int>();
            switch (outCardType)
            {
                case (int)EnumLWDCardType.lwd_cards_3_1:
                case (int)EnumLWDCardType.lwd_cards_3_2:
                case (int)EnumLWDCardType.lwd_cards_flushToWithWing:
                    doublesortcards = DDZLongWangDouCardHelper.SortSandai(outsortcards);
                    break;
                case (int)EnumLWDCardType.lwd_cards_flushToWithWing_2:
                    doublesortcards = DDZLongWangDouCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case (int)EnumLWDCardType.lwd_cards_4_2:
                case (int)EnumLWDCardType.lwd_cards_4_2_2:
                    doublesortcards = DDZLongWangDouCardHelper.SortSidai(outsortcards);
                    break;
                case (int)EnumLWDCardType.lwd_cards_single:
                case (int)EnumLWDCardType.lwd_cards_avobe_maxcard:
                default:
                    //もも,gogogo carList 类型则遵循 carlist 的顺序  // 
                    doublesortcards = outsortcards;
                    break;
            }
            return doublesortcards;
        }

        /// <summary>
        /// lwd_cards_invalid returns the input list itself; every other type goes through
        /// CardUtilGo.GetFixOutCardsList.
        /// </summary>
        List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            List<int> doublesortcards = outsortcards;
            if (outCardType != (int)EnumLWDCardType.lwd_cards_invalid)
            {
                doublesortcards = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            }
            return doublesortcards;
        }

        /// <summary>
        /// Activates curOp only if it is a direct child of ops and hides all other children; null
        /// hides them all. Every call, null included, sends OnMyOperatingCantAffordChange: 1 when
        /// the cant-afford group is shown, 0 otherwise.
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

            int tag = curOp == cantAffordOp ? 1 : 0;
            EventCenter.Instance.SendEvent(EventId.OnMyOperatingCantAffordChange, tag);
        }

        /// <summary>
        /// Same one-active rule for the result labels, without sending an event.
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
        /// SetParent keeps the world position, so the local x and z are zeroed afterwards to centre
        /// the clock in the group while its local y, as computed after reparenting, is kept.
        /// </summary>
        void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            float havey = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, havey, 0);
        }

        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }

        /// <summary>
        /// Last count ShowLastCardsVoice received; keeps the same warning from repeating.
        /// </summary>
        int localCardNumSave;

        /// <summary>
        /// Plays a warning voice only for a count of 1 or 2 that differs from the saved count, and
        /// saves every count it gets. Example: 2 then 2 plays once; 2 then 1 plays twice; a 5
        /// between two 2s resets the save, so the second 2 plays again.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string voice = TableVoiceHelper.BaoPai(LWDManager.Instance.myGender, num);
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

    }
}
