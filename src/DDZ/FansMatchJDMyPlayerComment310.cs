/*
 * Drives the local player's seat on a card table: it finds its child panels once in Awake, shows
 * at most one operation panel and at most one outcome label at a time, and sends a table message
 * through TableMsgSender on each button click. UpdateByTableSeat rebuilds the seat from a full
 * snapshot, while the Opreate*, OutShow* and OutCardsHandler methods apply single events as they
 * arrive. Played cards are cloned under myOutCardsTran and matched against the hand, and hand
 * cards used up are hidden. The shared clock object moves under whichever panel is active. curStat
 * gates live card plays, and localCardNumSave keeps the card-count voice from repeating.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DDZ.Table;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// Expects a fixed child hierarchy under this object (OpParent, OutOps, Clock, outCardList,
    /// outCardEff, BtnCancelRobot, BtnBawangCall, BawangCall) and a BottomParent node two levels
    /// up. Awake reads all of these by name, so every other method depends on Awake having run.
    /// </summary>
    public class FansMatchJDMyPlayerComment310 : MonoBehaviour
    {
        /// <summary>
        /// The single clock object shared by every operation panel. SetClockParent moves it under
        /// the active panel's Clock slot and shows it, and it is hidden in Awake and on ST_READY.
        /// </summary>
        private GameObject naozhongObj;
        private Button tuoguanBtn;

        /// <summary>
        /// Parent of the card objects for my last play. GenerateMyOutCards and OutCardsHandler add
        /// children here and ClearOutCards destroys them; GrayOutAllCard expects every child to
        /// carry a JDCardEndComponent.
        /// </summary>
        public Transform myOutCardsTran;
        private Transform myoutCardEffTran;
        /// <summary>
        /// Effect anchor found under BottomParent/FxUiPos_My on the grandparent; used for the
        /// shunzi, liandui and rocket effects.
        /// </summary>
        private Transform fxUiPosTran;

        // Ops
        private Transform ops;

        /// <summary>
        /// Score panel with buttons for 0 to 3. call1GrayGo and call2GrayGo are overlays that
        /// OpreateCall turns on over scores that are no longer allowed.
        /// </summary>
        private Transform callScoreOp;
        private Button call0Btn;
        private Button call1Btn;
        private Button call2Btn;
        private Button call3Btn;
        private GameObject call1GrayGo;
        private GameObject call2GrayGo;
        private Transform callScoreOpClockTrans;

        /// <summary>
        /// Panel for grab mode before anyone has called: yes sends CardCall 1 and no sends CardCall
        /// 0.
        /// </summary>
        private Transform callDizhuOp;
        private Button callBtn;
        private Button notCallBtn;
        private Transform callDizhuOpClockTrans;

        /// <summary>
        /// Panel for grab mode after someone has called, chosen by calledGrab; it sends the same 1
        /// and 0 values as the call panel.
        /// </summary>
        private Transform grabDizhuOp;
        private Button grabBtn;
        private Button notGrabBtn;
        private Transform grabDizhuOpClockTrans;

        /// <summary>
        /// Multiplier panel. The three buttons send 1, 2 and 4. sjiabeiGrayBtn takes the place of
        /// jiabei4Btn when the player has neither sjb_day nor sjb_count.
        /// </summary>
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

        /// <summary>
        /// The NotHint panels below replace activeOp and unactiveOp when isGoLaiziPlayMode is set;
        /// they have no hint button.
        /// </summary>
        private Transform activeNotHintOp;
        public Button activeOutCardNotHintBtn;
        private Transform activeOpClockNotHintTrans;

        private Transform unactiveNotHintOp;
        private Button unactivePassNotHintBtn;
        public Button unactiveOutCardNotHintBtn;
        private Transform unactiveOpClockNotHintTrans;

        /// <summary>
        /// Panel with only a pass button, shown in either mode when canCatchCards is 0. ShowOp
        /// reports 1 to NoticeFastPlayBtn only while this panel is active.
        /// </summary>
        private Transform cantAffordOp;
        private Button cantAffordBtn;
        private Transform cantAffordOpClockTrans;

        /// <summary>
        /// Parent of the outcome labels (pass, multiplier choices, call and grab choices, scores).
        /// ShowOutOp keeps at most one of them active.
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
        /// Added to the clock object at runtime in Awake and initialised there; every panel that
        /// shows a countdown restarts it with PlayCountdown.
        /// </summary>
        public TableClock tableClock;

        private Button bawangCallBtn;
        /// <summary>
        /// Configured once in Awake. ShowBawangCallBtn starts it and HideBawangCallBtn stops it.
        /// </summary>
        private QUICountdown bawangCallCountdown;
        private Transform bawangCallEffect;

        /// <summary>
        /// Remaining-card count seen on the previous ShowLastCardsVoice call, so the same count
        /// does not trigger its voice twice in a row.
        /// </summary>
        int localCardNumSave = 0;

        /// <summary>
        /// Seat state last applied by UpdateByTableSeat or UpdateState. It starts at -1 and Awake's
        /// UpdateState(0) overwrites it. OutCardsHandler drops non-final plays unless it equals
        /// ST_PLAYING.
        /// </summary>
        private int curStat = -1;

        /// <summary>
        /// Every lookup below goes by child name. Renaming or removing a child in the prefab makes
        /// Find return null, and the chained GetComponent or Find then throws. All lookups must
        /// finish before the UpdateState, RegisterBtnsFunc and UpdateOperateBtn calls at the end,
        /// because those read the cached fields.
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
            // TableClock is attached at runtime rather than found on the prefab, and it must be
            // initialised before any panel calls PlayCountdown.
            tableClock = naozhongObj.AddComponent<TableClock>();
            tableClock.Init();

            // Out ops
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
            // Needs at least two ancestors; the effect anchor is looked up from the grandparent,
            // outside this seat's own hierarchy.
            Transform bottomParent = transform.parent.parent;
            fxUiPosTran = bottomParent.transform.Find("BottomParent/FxUiPos_My");

            bawangCallBtn = transform.Find("BtnBawangCall").GetComponent<Button>();
            bawangCallCountdown = bawangCallBtn.transform.Find("CountDownBg/CountDown").GetComponent<QUICountdown>();
            // The countdown is set up once here, so ShowBawangCallBtn only has to Play and Stop
            // it.
            bawangCallCountdown.InitUI("", "", 3);
            bawangCallCountdown.SetLeftAndRightStr("(", ")", "0");
            bawangCallEffect = transform.Find("BawangCall");

            // The clock starts hidden, all panels and labels are cleared through UpdateState(0),
            // and only after that are the listeners attached and the buttons restyled.
            naozhongObj.gameObject.SetActive(false);
            UpdateState(0);
            RegisterBtnsFunc();
            UpdateOperateBtn();
        }

        /// <summary>
        /// Restyles the button images by passing a colour keyword to TableManager.ChangeOperateBtn:
        /// pass and decline buttons get "blue", confirm buttons "yellow", disabled overlays "gray",
        /// and the cancel-robot button "blueBig". It looks the buttons up again by name because it
        /// needs their Image components, not the Button fields cached in Awake. Some calls pass a
        /// third empty-string argument and others use the two-argument form. It runs once, from
        /// Awake.
        /// </summary>
        private void UpdateOperateBtn()
        {
            Image callHintBtnImage = activeOp.Find("BtnHint").GetComponent<Image>();
            Image callHintBtnGrayImage = activeOp.Find("BtnHintGray").GetComponent<Image>();
            Image callPlayCardBtnImage = activeOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(callHintBtnImage, "blue", ""); ;
            TableManager.Instance.ChangeOperateBtn(callPlayCardBtnImage, "yellow", "");
            TableManager.Instance.ChangeOperateBtn(callHintBtnGrayImage, "gray", "");

            Image active45Btn = unactiveOp.Find("BtnPass").GetComponent<Image>();
            Image active50Btn = unactiveOp.Find("BtnHint").GetComponent<Image>();
            Image active51Btn = unactiveOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(active45Btn, "blue"); ;
            TableManager.Instance.ChangeOperateBtn(active50Btn, "blue");
            TableManager.Instance.ChangeOperateBtn(active51Btn, "yellow");

            Image activeNotHintOp47Btn = activeNotHintOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(activeNotHintOp47Btn, "yellow"); ;

            Image unactiveNotHintOp45Btn = unactiveNotHintOp.Find("BtnPass").GetComponent<Image>();
            Image unactiveNotHintOp51Btn = unactiveNotHintOp.Find("BtnPlayCard").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(unactiveNotHintOp45Btn, "blue");
            TableManager.Instance.ChangeOperateBtn(unactiveNotHintOp51Btn, "yellow");

            Image call31Btn = callDizhuOp.Find("BtnCallDizhu").GetComponent<Image>();
            Image call32Btn = callDizhuOp.Find("BtnNotCall").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(call32Btn, "blue");
            TableManager.Instance.ChangeOperateBtn(call31Btn, "yellow");

            Image grab34Btn = grabDizhuOp.Find("BtnGrabDizhu").GetComponent<Image>();
            Image grab35Btn = grabDizhuOp.Find("BtnNotGrab").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(grab35Btn, "blue");
            TableManager.Instance.ChangeOperateBtn(grab34Btn, "yellow");

            Image callScore28Btn = callScoreOp.Find("BtnScore_0").GetComponent<Image>();
            Image callScore29Btn = callScoreOp.Find("BtnScore_1").GetComponent<Image>();
            Image callScore30Btn = callScoreOp.Find("BtnScore_2").GetComponent<Image>();
            Image callScore31Btn = callScoreOp.Find("BtnScore_3").GetComponent<Image>();
            Image callScore1GrayGoBtn = callScoreOp.Find("BtnScore_1_gray").GetComponent<Image>();
            Image callScore2GrayGoBtn = callScoreOp.Find("BtnScore_2_gray").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(callScore28Btn, "blue");
            TableManager.Instance.ChangeOperateBtn(callScore29Btn, "yellow");
            TableManager.Instance.ChangeOperateBtn(callScore30Btn, "yellow");
            TableManager.Instance.ChangeOperateBtn(callScore31Btn, "yellow");
            TableManager.Instance.ChangeOperateBtn(callScore1GrayGoBtn, "gray");
            TableManager.Instance.ChangeOperateBtn(callScore2GrayGoBtn, "gray");


            Image cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(cantAffordBtn, "blue");

            Image multiply37Btn = multiplyOp.Find("BtnBuJiaBei").GetComponent<Image>();
            Image multiply38Btn = multiplyOp.Find("BtnJiaBei").GetComponent<Image>();
            Image multiply39Btn = multiplyOp.Find("BtnSuperJiaBei").GetComponent<Image>();
            Image multiply1GrayGoBtn = multiplyOp.Find("BtnSuperJiaBeiGray").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(multiply37Btn, "blue");
            TableManager.Instance.ChangeOperateBtn(multiply38Btn, "yellow");
            TableManager.Instance.ChangeOperateBtn(multiply39Btn, "yellow");
            TableManager.Instance.ChangeOperateBtn(multiply1GrayGoBtn, "gray");

            Image cancelTuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Image>();
            TableManager.Instance.ChangeOperateBtn(cancelTuoguanBtn, "blueBig");
        }

        /// <summary>
        /// Attaches every click handler. Each lambda reads curRoomId, tableId and mySeatId when the
        /// button is clicked, not when the handler is registered, so they follow the current table.
        /// Listeners are added without removing any, so a second call would make each click send
        /// twice.
        /// </summary>
        private void RegisterBtnsFunc()
        {
            // The score buttons send CardCall with their own score, 0 to 3.
            call0Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
            });
            call1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
            });
            call2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
            });
            call3Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
            });
            // The multiplier buttons send 1, 2 and 4; OutShowJiabei maps the same values back to
            // labels.
            jiabei1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
            });
            jiabei2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
            });
            // The value-4 multiplier is sent only when sjb_day or sjb_count is positive; otherwise
            // the click only plays the sound. OpreateStartJiabei also hides this button in that
            // case.
            jiabei4Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                if (FansMatchJDManager310.Instance.myJiabeiInfo.sjb_day > 0 || FansMatchJDManager310.Instance.myJiabeiInfo.sjb_count > 0)
                {
                    TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
                }
            });
            //点击不要的时候
            unactivePassBtn.onClick.AddListener(() =>
            {
                // A pass is a PlayCard message with an empty card list plus the manager's ccrc.
                // The pass buttons on the other panels send exactly the same message.
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(
                    new List<int>(),
                    RoomMgr.Instance.curRoomId,
                    FansMatchJDManager310.Instance.tableInfo.tableId,
                    FansMatchJDManager310.Instance.mySeatId,
                    FansMatchJDManager310.Instance.ccrc);
            });
            unactivePassNotHintBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(
                    new List<int>(),
                    RoomMgr.Instance.curRoomId,
                    FansMatchJDManager310.Instance.tableInfo.tableId,
                    FansMatchJDManager310.Instance.mySeatId,
                    FansMatchJDManager310.Instance.ccrc);
            });
            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(
                    new List<int>(),
                    RoomMgr.Instance.curRoomId,
                    FansMatchJDManager310.Instance.tableInfo.tableId,
                    FansMatchJDManager310.Instance.mySeatId,
                    FansMatchJDManager310.Instance.ccrc);
            });
            // Grab mode reuses the score message: the call and grab buttons send CardCall 1, and
            // the decline buttons send 0.
            callBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
            });
            notCallBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
            });
            grabBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
            });
            notGrabBtn.onClick.AddListener(() =>
            {
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
            });

            // The button is shown or hidden only by TuoguanHandler; a click sends the cancel-robot
            // message for this seat.
            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CancelRobot(RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
            });

            bawangCallBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_BawangCall(RoomMgr.Instance.curRoomId, FansMatchJDManager310.Instance.tableInfo.tableId, FansMatchJDManager310.Instance.mySeatId);
            });
        }

        /// <summary>
        /// Hides the outcome label, then deactivates and destroys every played-card child.
        /// Deactivating first removes the card from view at once, since Unity applies Destroy at
        /// the end of the frame. For the same reason childCount does not shrink during the loop, so
        /// indexing by i reaches every child.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                var tempin = myOutCardsTran.GetChild(i).gameObject;
                tempin.SetActive(false);
                GameObject.Destroy(tempin);
            }
        }

        /// <summary>
        /// Rebuilds my played cards from an already sorted list after a 0.033333335-second DOTween
        /// delay. The clear and the rebuild run together inside the callback, so the old cards stay
        /// visible until the new ones replace them. Unlike OutCardsHandler, every card here gets
        /// the same dizhu flag, true when dizhuSeatId equals mySeatId.
        /// </summary>
        public void GenerateMyOutCards(GameObject _cardPrefab_M, List<CardInfoGo> myoutcardslist)
        {
            int count = myoutcardslist.Count;
            Sequence seq = DOTween.Sequence();
            seq.AppendInterval(0.033333335f);
            seq.AppendCallback(() =>
            {
                ClearOutCards(); //qvchu
                int i;
                for (i = 0; i < count; i++)
                {
                    var cardclonein = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                    cardclonein.transform.LocalNormalize();

                    JDCardEndComponent jdCardEndComScr = cardclonein.AddComponent<JDCardEndComponent>();
                    jdCardEndComScr.SetCardInfoByServerNum(myoutcardslist[i].ServerNum);
                    jdCardEndComScr.SetDizhuShow(FansMatchJDManager310.Instance.dizhuSeatId == FansMatchJDManager310.Instance.mySeatId);
                }
            });
        }

        /// <summary>
        /// Rebuilds the seat from a snapshot, for example after reconnecting. tseat.state goes into
        /// curStat first. Idle and ready seats are wiped and lose the cancel-robot button. A
        /// playing seat is wiped too, then shows either the panel for my pending decision or the
        /// label for my earlier one, according to tablestat.
        /// </summary>
        public void UpdateByTableSeat(Table.TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                case FansMatchJDManager310.ST_IDLE:
                case FansMatchJDManager310.ST_READY:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards(); //qvchu
                    TuoguanHandler(false);
                    break;
                case FansMatchJDManager310.ST_PLAYING:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards(); //qvchu
                    // Calling phase, handled only while tableInfo.defenceInfo is null. If nowop is
                    // me, the call panel opens with the OP_CALL time; otherwise my stored answer
                    // is shown, call2 in grab mode and call in score mode.
                    if (tablestat == FansMatchJDManager310.TABLE_STATE_USER_DIZHU)
                    {
                        if (FansMatchJDManager310.Instance.tableInfo.defenceInfo == null)
                        {
                            if (FansMatchJDManager310.Instance.tableInfo.stat.nowop == FansMatchJDManager310.Instance.mySeatId)
                            {
                                OpreateCall((int)DDZTableCountdown.TableCountdownTime.OP_CALL);
                            }
                            else
                            {
                                if (FansMatchJDManager310.Instance.callModeGrab)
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
                    else if (tablestat == FansMatchJDManager310.TABLE_STATE_USER_JIABEI)
                    {
                        if (tseat.@double == 0)
                        {
                            OpreateStartJiabei((int)DDZTableCountdown.TableCountdownTime.OP_JIABEI);
                        }
                        else
                        {
                            OutShowJiabei(tseat.@double);
                        }
                    }
                    else
                    {
                        // A round is new when nobody holds the top play (topseat 0) or when the
                        // turn has come back to the top seat. Example: topseat 2 and nowop 2 means
                        // both others passed, so newRound is true; topseat 2 and nowop 3 is false.
                        bool newRound = FansMatchJDManager310.Instance.tableInfo.stat.topseat == 0 || FansMatchJDManager310.Instance.tableInfo.stat.topseat == FansMatchJDManager310.Instance.tableInfo.stat.nowop ? true : false;
                        if (FansMatchJDManager310.Instance.tableInfo.stat.nowop == FansMatchJDManager310.Instance.mySeatId)
                        {
                            OpreateNextCard(newRound, (int)DDZTableCountdown.TableCountdownTime.OP_OUT_CARD, FansMatchJDManager310.Instance.canCatchCardsServer);
                        }
                        else
                        {
                            if (newRound == false)
                            {
                                if (FansMatchJDManager310.Instance.tableInfo.stat.topseat == FansMatchJDManager310.Instance.mySeatId)
                                {
                                    List<CardInfoGo> myoutcardslist = CardCommonGo.GetCardListSorted(FansMatchJDManager310.Instance.tableInfo.stat.topcard);
                                    GenerateMyOutCards(_cardPrefab_M, myoutcardslist);
                                }
                                else if (FansMatchJDManager310.Instance.tableInfo.stat.topseat == FansMatchJDManager310.Instance.leftSeatId
                                    && FansMatchJDManager310.Instance.tableInfo.stat.nowop == FansMatchJDManager310.Instance.rightSeatId)
                                {
                                    ShowOutOp(buchuTrans);
                                    FansMatchJDManager310.Instance.gameFinishGaInfo.AddPassNum(RoomConfig.GamePlayID.DDZJingdianMPai310);
                                }
                            }
                        }

                    }
                    break;
            }
        }

        /// <summary>
        /// A lighter reset than UpdateByTableSeat. Idle also hides the cancel-robot button, ready
        /// also hides the clock, and any other state only updates curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case FansMatchJDManager310.ST_IDLE:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards(); //qvchu
                    TuoguanHandler(false);
                    break;
                case FansMatchJDManager310.ST_READY:
                    ClearOutCards(); //qvchu
                    ShowOp(null);
                    ShowOutOp(null);
                    naozhongObj.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Marks every played card gray. A child without a JDCardEndComponent makes GetComponent
        /// return null and the call throws.
        /// </summary>
        public void GrayOutAllCard()
        {
            int i;
            for (i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Shows one play of mine: it picks effects, stats and voice, clones the played cards and
        /// hides them in the hand. With islast set it is the final reveal: it runs even when
        /// curStat is not ST_PLAYING, skips effects, stats and voices, and draws the cards gray. It
        /// appends to myOutCardsTran without clearing it. issvr matters only in laizi mode;
        /// handsCards only decides the empty-hand flag passed to the animation.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<JDCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, Transform lastSeat = null, FansMatchJDHeadPlayerInfo310 headPlayerInfo = null, List<int> handsCards = null, int issvr = 0)
        {
            string statStr = "";
            // Live plays are ignored once the seat has left ST_PLAYING, for example when an event
            // arrives after a reset.
            if (curStat != FansMatchJDManager310.ST_PLAYING && islast == false)
            {
                return;
            }
            bool isChunTian = false;
            // A null or empty list is a pass. For a live pass the buchu label is shown, a pass is
            // counted, the panels close, and YaoBuQi picks a voice from the dizhu relations and
            // the current topcards; a null result plays nothing. A final reveal with no cards only
            // clears the label.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (islast == false)
                {
                    ShowOutOp(buchuTrans);
                    FansMatchJDManager310.Instance.gameFinishGaInfo.AddPassNum(RoomConfig.GamePlayID.DDZJingdianMPai310);
                    ShowOp(null);
                    bool leftNotDizhu = FansMatchJDManager310.Instance.leftSeatId == FansMatchJDManager310.Instance.dizhuSeatId ? false : true;
                    bool myNotDizhu = FansMatchJDManager310.Instance.mySeatId == FansMatchJDManager310.Instance.dizhuSeatId ? false : true;
                    statStr = TableVoiceHelper.YaoBuQi(FansMatchJDManager310.Instance.myGender, leftNotDizhu, FansMatchJDManager310.Instance.topcards, myNotDizhu);
                    if (statStr != null)
                        SoundMgr.Instance.PlayVoice(statStr);
                }
            }
            else
            {
                ShowOutOp(null);
                ShowOp(null);
                if (islast == false)
                {
                    // Effects and stats apply to live plays only. isChunTian is set for shunzi,
                    // liandui and every feiji type and is then handed to ShowOutCardAni.
                    switch (outCardType)
                    {
                        case CardType.Shunzi:
                            isChunTian = true;
                            FansMatchJDTableFxCtrl310.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case CardType.Liandui:
                            isChunTian = true;
                            FansMatchJDTableFxCtrl310.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case CardType.Feiji:
                        case CardType.FeijiWithSingle:
                        case CardType.FeijiWithPair:
                            isChunTian = true;
                            FansMatchJDManager310.Instance.gameFinishGaInfo.AddPlanNum(RoomConfig.GamePlayID.DDZJingdianMPai310);
                            // Feiji timing: after 0.6 s the themed voice and effect play under
                            // BottomParent/FxPai, and 1.8 s later UI_11_SHOW_NEXT_CARD is sent
                            // with -1, so the event fires about 2.4 s after the play.
                            GameCommon.DelayExecute(0.6f, (args) =>
                            {
                                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji2"));
                                FansMatchJDTableFxCtrl310.Instance.PlayFx(
                                Singleton<ThemeMgr>.Instance.GetPathByName("feiji"),
                                transform.parent.parent.Find("BottomParent/FxPai"));
                                DG.Tweening.DOTween.Sequence().AppendInterval(1.8f).AppendCallback(() =>
                                {
                                    EventCenter.Instance.SendEvent(UDPEvent.UIEvent.UI_11_SHOW_NEXT_CARD, -1);
                                });
                            }, null);
                            break;
                        case CardType.Bomb:
                            // A bomb counts as the special kind only when playMode is "combo_bomb"
                            // and IsGogogoSpecialBombType accepts outBombType; otherwise it is a
                            // regular bomb. A rocket always adds to the regular bomb count.
                            if (FansMatchJDManager310.Instance.tableInfo.playMode == "combo_bomb" && FansMatchJDManager310.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType) == true)
                            {
                                FansMatchJDManager310.Instance.gameFinishGaInfo.AddGogogoBombNum(RoomConfig.GamePlayID.DDZJingdianMPai310, outBombType);
                            }
                            else
                            {
                                FansMatchJDManager310.Instance.gameFinishGaInfo.AddBombNum(RoomConfig.GamePlayID.DDZJingdianMPai310);
                            }
                            FansMatchJDTableFxCtrl310.Instance.PlayFx_PlayCardBomb2D(RoomConfig.GamePlayID.DDZJingdianMPai310, transform.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                            break;
                        case CardType.Rocket:
                            FansMatchJDManager310.Instance.gameFinishGaInfo.AddBombNum(RoomConfig.GamePlayID.DDZJingdianMPai310);
                            FansMatchJDTableFxCtrl310.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, transform.parent.parent.Find("BottomParent/FxPai"), true);
                            break;
                    }
                }

                // cardNumValsList is the display order. In normal mode it is the sorted server
                // numbers, regrouped by card type. In laizi mode, a live play without issvr 1
                // keeps the caller's order and shares the same list instance as outcards; server
                // or final plays are sorted and then fixed by CardUtilGo.
                List<int> cardNumValsList = new List<int>();
                //预处理上牌顺序
                if (FansMatchJDManager310.Instance.isGoLaiziPlayMode == false)
                {
                    List <CardInfoGo> outListMayLizi = CardCommonGo.GetCardListSorted(outcards);
                    for (int i = 0; i < outListMayLizi.Count; i++)
                    {
                        cardNumValsList.Add(outListMayLizi[i].ServerNum);
                    }
                    cardNumValsList = OutCardsDoubleSort(cardNumValsList, outCardType);
                }
                else
                {
                    if (issvr != 1 && !islast)
                    {
                        cardNumValsList = outcards;
                    }
                    else
                    {
                        List<CardInfoGo> outListSort = CardCommonGo.GetCardListSorted(outcards);
                        for (int i = 0; i < outListSort.Count; i++)
                        {
                            cardNumValsList.Add(outListSort[i].ServerNum);
                        }
                        cardNumValsList = OutCardsDoubleSortGoLaizi(cardNumValsList, outCardType);
                    }
                }

                // Each played number takes the first active hand card that matches it, clones a
                // card showing that number, and hides the hand card so it cannot match again.
                // Since && binds tighter than ||, a hand card matches on the exact number when it
                // is not a wild card, or on being in the same wild group (2-wild, little-wang
                // wild, big-wang wild) as the played number, even if the numbers differ. A played
                // number with no active match draws nothing.
                foreach (int outCardNum in cardNumValsList)
                {
                    foreach (JDCardEndgameClickable playerCard in mycardslist)
                    {
                        if (outCardNum == playerCard.cardnum && playerCard.gameObject.activeSelf && !GameCommon.IsWildCardGo(playerCard.cardnum) || (GameCommon.Is2WildCardGo(playerCard.cardnum) && GameCommon.Is2WildCardGo(outCardNum) && playerCard.gameObject.activeSelf || (GameCommon.IsLittleWangWildCardGo(playerCard.cardnum) && GameCommon.IsLittleWangWildCardGo(outCardNum) && playerCard.gameObject.activeSelf || GameCommon.IsBigWangWildCardGo(playerCard.cardnum) && GameCommon.IsBigWangWildCardGo(outCardNum) && playerCard.gameObject.activeSelf)))
                        {
                            var cardclonein = GameObject.Instantiate(_cardPrefab_M, myOutCardsTran);
                            cardclonein.transform.LocalNormalize();

                            JDCardEndComponent jdCardEndComScr = cardclonein.AddComponent<JDCardEndComponent>();
                            jdCardEndComScr.SetCardInfoByServerNum(outCardNum);
                            jdCardEndComScr.SetDizhuShow(false); // Hard code
                            jdCardEndComScr.SetGrayShow(islast);
                            playerCard.gameObject.SetActive(false);
                            break;
                        }
                    }
                }

                // Only the last card gets the real dizhu flag; every card drawn by the loop above
                // was set to false.
                if (myOutCardsTran.childCount > 0)
                {
                    myOutCardsTran.GetChild(myOutCardsTran.childCount - 1).GetComponent<JDCardEndComponent>()
                        .SetDizhuShow(FansMatchJDManager310.Instance.dizhuSeatId == FansMatchJDManager310.Instance.mySeatId);
                }
                // True only for a non-null, empty hand. Example: null gives false, an empty list
                // gives true, and [5] gives false.
                bool handerCardsFlag = (handsCards == null || handsCards.Count > 0) ? false : true;
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(handerCardsFlag, outCardType == CardType.Bomb || outCardType == CardType.Rocket, new Vector3(-1f, 20.5f, 0f), myOutCardsTran, myoutCardEffTran, outcards, "selfSeat", isChunTian);

                // Voice for live plays: ChuPai when the manager flags a new round, otherwise
                // GuanPai, which also gets the dizhu relations and the current topcards. A null
                // result plays nothing.
                if (islast == false)
                {
                    if (FansMatchJDManager310.Instance.isNewRound)
                    {
                        statStr = TableVoiceHelper.ChuPai(FansMatchJDManager310.Instance.myGender, cardNumValsList, outCardType, outBombType);
                        if (statStr != null)
                            SoundMgr.Instance.PlayVoice(statStr);
                    }
                    else
                    {
                        bool leftNotDizhutemp = FansMatchJDManager310.Instance.leftSeatId == FansMatchJDManager310.Instance.dizhuSeatId ? false : true;
                        bool notDizhutemp = FansMatchJDManager310.Instance.mySeatId == FansMatchJDManager310.Instance.dizhuSeatId ? false : true;
                        statStr = TableVoiceHelper.GuanPai(FansMatchJDManager310.Instance.myGender, leftNotDizhutemp, FansMatchJDManager310.Instance.topcards, notDizhutemp, cardNumValsList, outCardType, 0);
                        if (statStr != null)
                            SoundMgr.Instance.PlayVoice(statStr);
                    }
                }
            }
        }

        /// <summary>
        /// Opens my calling panel and restarts the clock from DateTime.Now for selfOpTime. Grab
        /// mode picks the grab panel once calledGrab is set and the call panel before that. Score
        /// mode grays the scores not above the current called value: called 1 grays score 1 only,
        /// called 2 grays 1 and 2. Scores 0 and 3 are never grayed.
        /// </summary>
        public void OpreateCall(int selfOpTime)
        {
            if (FansMatchJDManager310.Instance.callModeGrab)
            {
                if (FansMatchJDManager310.Instance.calledGrab)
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
                call1GrayGo.SetActive(FansMatchJDManager310.Instance.called >= 1);
                call2GrayGo.SetActive(FansMatchJDManager310.Instance.called >= 2);
                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }

            ShowOutOp(null);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Panels close and the label for my score is shown. A value that matches no case leaves
        /// the outcome labels as they were.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            ShowOp(null);
            switch (callScore)
            {
                case FansMatchDDZCallType.NoCall:
                    ShowOutOp(bujiaoTrans);
                    break;
                case FansMatchDDZCallType.Call1:
                    ShowOutOp(fen1Trans);
                    break;
                case FansMatchDDZCallType.Call2:
                    ShowOutOp(fen2Trans);
                    break;
                case FansMatchDDZCallType.Call3:
                    ShowOutOp(fen3Trans);
                    break;
            }
        }
        /// <summary>
        /// calledGrab picks the wording: grab or no-grab once someone has called, call or no-call
        /// before that. A refusal also stops and hides the bawang button. Other values leave the
        /// labels unchanged.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOp(null);
            if (FansMatchJDManager310.Instance.calledGrab)
            {
                switch (callScore)
                {
                    case FansMatchDDZCallType.NoCall:
                        ShowOutOp(buqiangTrans);
                        HideBawangCallBtn();
                        break;
                    case FansMatchDDZCallType.Call1:
                        ShowOutOp(grabdizhuTrans);
                        break;
                }
            }
            else
            {
                switch (callScore)
                {
                    case FansMatchDDZCallType.NoCall:
                        ShowOutOp(bujiaoTrans);
                        HideBawangCallBtn();
                        break;
                    case FansMatchDDZCallType.Call1:
                        ShowOutOp(jiaodizhuTrans);
                        break;
                }
            }


        }

        /// <summary>
        /// Prepares the value-4 multiplier button before opening the panel. The count badge shows
        /// when either sjb_day or sjb_count is positive: the text is "无限" when days remain,
        /// otherwise the count capped at 999, so 1500 shows as "999局". With neither, the tips node
        /// shows "获取" without its icon, and the gray button replaces the real one; the two buttons
        /// are always in opposite states.
        /// </summary>
        public void OpreateStartJiabei(int selfOpTime)
        {
            Transform countBg = jiabei4Btn.transform.Find("countBg");
            int jiaBeiCount = FansMatchJDManager310.Instance.myJiabeiInfo.sjb_count;
            int jiaBeiDay = FansMatchJDManager310.Instance.myJiabeiInfo.sjb_day;
            countBg.gameObject.SetActiveEx(jiaBeiCount > 0 || jiaBeiDay > 0);
            if (jiaBeiDay > 0)
            {
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
            }
            else if (jiaBeiCount > 0)
            {
                if (jiaBeiCount > 999) jiaBeiCount = 999;
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = (jiaBeiCount).ToString() + "局";
            }
            Transform tips = jiabei4Btn.transform.Find("tips");
            if (jiaBeiDay <= 0 && jiaBeiCount <= 0)
            {
                tips.gameObject.SetActiveEx(true);
                jiabei4Btn.transform.Find("tips/bg/icon").gameObject.SetActiveEx(false);
                jiabei4Btn.transform.Find("tips/bg/txt_tips").GetComponent<Text>().text = "获取";
            }
            else
            {
                tips.gameObject.SetActiveEx(false);
            }
            sjiabeiGrayBtn.gameObject.SetActiveEx(jiaBeiDay <= 0 && !(jiaBeiCount > 0));
            jiabei4Btn.gameObject.SetActiveEx(jiaBeiDay > 0 || jiaBeiCount > 0);

            ShowOp(multiplyOp);
            SetClockParent(multiplyOpClockTrans);
            ShowOutOp(null);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// The multiplier values 1, 2 and 4 match those sent by the multiplier buttons. Any other
        /// value leaves the labels unchanged.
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
        /// Closes both the panel and the label when the multiplier phase ends.
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOp(null);
            ShowOutOp(null);
        }

        /// <summary>
        /// Picks the panel set for the mode: the laizi mode uses the panels without a hint button.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
        {
            if (FansMatchJDManager310.Instance.isGoLaiziPlayMode == true)
            {
                OpreateNextCardGoLaizi(newRound, selfOpTime, canCatchCards);
                return;
            }
            OpreateNextCardNormal(newRound, selfOpTime, canCatchCards);
        }

        /// <summary>
        /// A new round gets the panel without pass. When following, canCatchCards of 0 opens the
        /// pass-only panel and sends UI_30_MY_UN_CATCH_UP; any other value opens the panel with
        /// pass, hint and play. The clock restarts either way.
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
                    EventCenter.Instance.SendEvent(UDPEvent.UIEvent.UI_30_MY_UN_CATCH_UP);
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
        /// Same decision as OpreateNextCardNormal, but with the NotHint panels; the pass-only panel
        /// is shared by both modes.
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
                    EventCenter.Instance.SendEvent(UDPEvent.UIEvent.UI_30_MY_UN_CATCH_UP);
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
        /// Shows the bawang button and counts down from time. The callback given to Play stops the
        /// countdown and hides the button once GetCurrentNum reports 0.
        /// </summary>
        public void ShowBawangCallBtn(int time)
        {
            bawangCallBtn.gameObject.SetActiveEx(true);
            bawangCallCountdown.Play(time, CountdownFormat.SS, -1, null, null, (obj) =>
            {
                if (bawangCallCountdown.GetCurrentNum() == 0)
                {
                    bawangCallCountdown.Stop();
                    bawangCallBtn.gameObject.SetActiveEx(false);
                }
            }, null, true);
        }

        public void HideBawangCallBtn()
        {
            bawangCallCountdown.Stop();
            bawangCallBtn.gameObject.SetActiveEx(false);
        }

        public void HideOps()
        {
            ShowOp(null);
        }

        /// <summary>
        /// Hides the panels and the button, then shows the effect for 2 seconds through a coroutine
        /// on this component.
        /// </summary>
        public void ShowBawangCallEffect()
        {
            ShowOp(null);
            bawangCallBtn.gameObject.SetActiveEx(false);
            StartCoroutine(IEShowBawangCallEffect());
        }

        IEnumerator IEShowBawangCallEffect()
        {
            bawangCallEffect.gameObject.SetActiveEx(true);
            yield return new WaitForSeconds(2);

            bawangCallEffect.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Regroups sorted cards for display by type through DDZJDCardHelper: three-with types and
        /// feiji with singles share SortSandai, feiji with pairs uses SortFeijiWithPair, and
        /// four-with types use SortSidai. Single, Rocket and every other type return the same list
        /// instance.
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            var fixedCards = new List<int>();
            switch (outCardType)
            {
                case CardType.ThreeOne:
                case CardType.ThreeTwo:
                case CardType.FeijiWithSingle:
                    {
                        fixedCards = DDZJDCardHelper.SortSandai(outsortcards);
                        break;
                    }
                case CardType.FeijiWithPair:
                    {
                        fixedCards = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                        break;
                    }
                case CardType.FourTwo:
                case CardType.FourWithThePair:
                    {
                        fixedCards = DDZJDCardHelper.SortSidai(outsortcards);
                        break;
                    }
                case CardType.Single:
                case CardType.Rocket:
                default:
                    {
                        fixedCards = outsortcards;
                        break;
                    }
            }
            return fixedCards;
        }

        /// <summary>
        /// Invalid plays come back as given; any other type goes through
        /// CardUtilGo.GetFixOutCardsList.
        /// </summary>
        List<int> OutCardsDoubleSortGoLaizi(List<int> outsortcards, int outCardType)
        {
            List<int> resultList = outsortcards;
            if (outCardType != CardType.Invalid)
            {
                resultList = CardUtilGo.GetFixOutCardsList(outsortcards, outCardType);
            }

            return resultList;
        }

        /// <summary>
        /// Makes curOp the only active child of OpParent; null hides them all. Every call also
        /// sends NoticeFastPlayBtn, with 1 only for the pass-only panel and 0 otherwise, so closing
        /// panels also sends 0.
        /// </summary>
        void ShowOp(Transform curOp)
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
            int showFast = curOp == cantAffordOp ? 1 : 0;
            EventCenter.Instance.SendEvent(UDPEvent.UIEvent.NoticeFastPlayBtn, showFast);
        }

        /// <summary>
        /// Same exclusive switch over OutOps, without the event; null hides every label.
        /// </summary>
        void ShowOutOp(Transform curOp)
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
        /// Shows the clock and moves it under the given slot. SetParent keeps the world position,
        /// so the y read next is already relative to the new parent. x and z are then zeroed, so a
        /// converted (12, 40, 3) becomes (0, 40, 0).
        /// </summary>
        void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            float originY = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, originY, 0);
        }

        // Handle Tuoguan Btn
        public void TuoguanHandler(bool tuoguan)
        {
            // true shows the cancel-robot button and false hides it; UpdateByTableSeat and
            // UpdateState(ST_IDLE) call this with false.
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }

        /// <summary>
        /// Plays BaoPai only for counts 1 or 2, and only when the count differs from the previous
        /// call; any other count just records it. Example: 2 plays, 2 again is silent, 1 plays, 0
        /// resets, and a later 2 plays again.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string statStr = TableVoiceHelper.BaoPai(FansMatchJDManager310.Instance.myGender, num);
                    if (statStr != null)
                        SoundMgr.Instance.PlayVoice(statStr);
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }
    }
}
