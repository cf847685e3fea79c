/*
 * Drives the local player's seat on the card table. Awake finds its operation panels, result
 * labels, out-card row and clock by name, then wires the buttons to send call, multiply, pass and
 * cancel-robot messages through TableMsgSender. After that, the table manager pushes state in.
 * Seat snapshots arrive through UpdateByTableSeat and UpdateState, turn prompts through
 * OpreateCall, OpreateStartJiabei and OpreateNextCard, and played cards through OutCardsHandler.
 * ShowOp and ShowOutOp keep at most one child of their container active, and SetClockParent moves
 * the single shared clock into whichever panel is shown. curStat, set by both update methods,
 * decides whether OutCardsHandler draws anything.
 */
using System;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Needs a hierarchy with OpParent, OutOps, outCardList, Clock and BtnCancelRobot children, and
    /// a grandparent holding BottomParent/FxUiPos_My and BottomParent/FxPai; a missing name makes
    /// Transform.Find return null and later calls throw.
    /// </summary>
    public class Normal4MyPlayerComment : MonoBehaviour
    {
        //闹钟对象
        //桌上的操作条
        private UnityEngine.GameObject naozhongObj;
        /// <summary>
        /// Visible only after TuoguanHandler(true); its click sends the cancel-robot message.
        /// </summary>
        private UnityEngine.UI.Button tuoguanBtn;

        //桌上的出牌区
        private Transform myOutCardsTran;
        /// <summary>
        /// Anchor for the straight, pair-run and rocket effects, looked up from the grandparent
        /// rather than this transform.
        /// </summary>
        private Transform fxUiPosTran;
        //出牌操作区
        private Transform ops;
        /// <summary>
        /// Score-call panel with four buttons sending values 0 to 3.
        /// </summary>
        private Transform callScoreOp;
        private Button call0Btn;
        private Button call1Btn;
        private Button call2Btn;
        private Button call3Btn;
        /// <summary>
        /// Overlays shown over the score 1 and 2 buttons once the current call already reaches that
        /// score (see OpreateCall).
        /// </summary>
        private UnityEngine.GameObject call1GrayGo;
        private UnityEngine.GameObject call2GrayGo;
        /// <summary>
        /// Each panel's Clock child is only a parent slot for naozhongObj, not a clock of its own.
        /// </summary>
        private Transform callScoreOpClockTrans;

        private Transform callDizhuOp;
        private Button callBtn;
        private Button notCallBtn;
        private Transform callDizhuOpClockTrans;

        private Transform grabDizhuOp;
        private Button grabBtn;
        private Button notGrabBtn;
        private Transform grabDizhuOpClockTrans;

        /// <summary>
        /// Multiply panel; its three buttons send 1, 2 and 4, matching the labels OutShowJiabei
        /// picks for the same values.
        /// </summary>
        private Transform multiplyOp;
        private Button jiabei1Btn;
        private Button jiabei4Btn;
        private Button sjiabeiGrayBtn;
        private Button jiabei2Btn;
        private Transform multiplyOpClockTrans;

        /// <summary>
        /// Shown for a free lead (OpreateNextCard with newRound true); it has no pass button.
        /// </summary>
        private Transform activeOp;
        private Button activeHintBtn;
        public Button activeOutCardBtn;
        private Transform activeOpClockTrans;

        /// <summary>
        /// Shown when following a play and able to beat it; pass sends an empty card list.
        /// </summary>
        private Transform unactiveOp;
        private Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        private Transform unactiveOpClockTrans;

        /// <summary>
        /// Shown when following and canCatchCards is 0; its only button passes.
        /// </summary>
        private Transform cantAffordOp;
        private Button cantAffordBtn;
        private Transform cantAffordOpClockTrans;

        //出牌操作显示区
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
        /// Created and initialised in Awake; every prompt restarts it with PlayCountdown.
        /// </summary>
        public TableClock tableClock;

        /// <summary>
        /// Last card count seen by ShowLastCardsVoice, so the warning voice plays once per change
        /// rather than on every call.
        /// </summary>
        int localCardNumSave = 0;

        /// <summary>
        /// Order matters: every lookup must finish before UpdateState(0), which touches ops,
        /// outOps, myOutCardsTran and tuoguanBtn, and before listeners are registered.
        /// </summary>
        void Awake()
        {
            //操作条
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

            cantAffordOp = ops.Find("CantAffordOp");
            cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            cantAffordOpClockTrans = cantAffordOp.Find("Clock");

            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();
            naozhongObj = transform.Find("Clock").gameObject;
            // The clock component is added at runtime and must be initialised before any
            // PlayCountdown call.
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
            fxUiPosTran = this.transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            // The clock stays hidden until SetClockParent activates it for a prompt.
            naozhongObj.gameObject.SetActive(false);
            // Starts from a blank seat: no panel, no label, empty out-card row, robot button
            // hidden.
            UpdateState(0);

            RegisterBtnsFunc();
        }

        /// <summary>
        /// Each handler reads room id, table id and seat id from the singletons when clicked, not
        /// when registered, so values changed after Awake are still sent.
        /// </summary>
        void RegisterBtnsFunc()
        {
            call0Btn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId ); });
            call1Btn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId ); });
            call2Btn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId ); });
            call3Btn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId ); });

            // Multiply values 1, 2 and 4 go to the server as-is; the label for a seat's choice
            // later comes from OutShowJiabei with the same numbers.
            jiabei1Btn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId ); });
            jiabei2Btn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId ); });
            jiabei4Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                // Sends 4 only when sjb_day or sjb_count is positive, the same test
                // OpreateStartJiabei uses to show the count badge; otherwise it opens the YueKaMgr
                // view instead of sending anything.
                if (Normal4Manager.Instance.myJiabeiInfo.sjb_day > 0 || Normal4Manager.Instance.myJiabeiInfo.sjb_count > 0)
                {
                    TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId);
                }
                else
                {
                    YueKaMgr.Instance.TableOpenView();
                }
            });
            // A pass is a PlayCard message with an empty list plus the manager's ccrc;
            // OutCardsHandler treats an empty or null list the same way.
            unactivePassBtn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId, Normal4Manager.Instance.ccrc); });
            cantAffordBtn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId,  Normal4Manager.Instance.ccrc); });

            // Call and grab buttons send the same CardCall values as the score buttons (1 to take,
            // 0 to decline); only the panel shown differs.
            callBtn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId ); });
            notCallBtn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId); });

            grabBtn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId ); });
            notGrabBtn.onClick.AddListener(() => { TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId); });

            tuoguanBtn.onClick.AddListener(() => { SoundMgr.Instance.PlayVoice("effect_btn_click"); TableMsgSender.Instance.SendMsg_CancelRobot( RoomMgr.Instance.curRoomId, Normal4Manager.Instance.tableInfo.tableId, Normal4Manager.Instance.mySeatId); });
        }

        /// <summary>
        /// Hides all labels, then hides and destroys each drawn card. Destroy only takes effect at
        /// frame end, so childCount stays fixed during the loop and every index stays valid, while
        /// SetActive(false) hides the cards at once.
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
        /// Rebuilds the seat from a server snapshot. States 0 and 20 reset everything. State 30
        /// resets and then restores the prompt or result for the table phase given by tablestat.
        /// Any other state only updates curStat.
        /// </summary>
        public void UpdateByTableSeat(TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            // Set before the switch, so even unhandled states control whether OutCardsHandler
            // draws.
            curStat = tseat.state;
            switch (tseat.state)
            {
                case 0:
                case 20:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    TuoguanHandler(false);
                    break;
                case 30:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    // Table phase 15 is the calling phase: the acting seat gets the call prompt,
                    // and any other seat shows its earlier choice (call2 in grab mode, call in
                    // score mode).
                    if (tablestat == 15)
                    {
                        if (Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.mySeatId)
                            OpreateCall(10);

                        else
                        {
                            if (Normal4Manager.Instance.callModeGrab)
                                OutShowGrab(tseat.call2);
                            else
                                OutShowCall(tseat.call);
                        }
                    }
                    else if (tablestat == 18)
                    {
                        // Table phase 18: a @double of 0 means no choice yet, so the prompt opens;
                        // otherwise the 1, 2 or 4 label is shown.
                        if (tseat.@double == 0)
                            OpreateStartJiabei(5);
                        else
                            OutShowJiabei(tseat.@double);
                    }
                    else
                    {
                        // True when there is no top play (topseat 0) or the play came back to the
                        // seat that made it. Example: topseat 2 and nowop 2 give true, a free
                        // lead; topseat 2 and nowop 3 give false, so the seat must follow.
                        var nextround = Normal4Manager.Instance.tableInfo.stat.topseat == 0 || Normal4Manager.Instance.tableInfo.stat.topseat == Normal4Manager.Instance.tableInfo.stat.nowop;

                        // On this seat's turn the prompt is rebuilt, with canCatchCardsServer
                        // choosing between the pass-able and cannot-afford panels.
                        if (Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.mySeatId)
                            OpreateNextCard(nextround, 10, Normal4Manager.Instance.canCatchCardsServer);
                        else if (!nextround)
                        {
                            // If this seat holds the top play, its cards are redrawn from topcard
                            // in sorted order, each with the landlord marker set by whether this
                            // seat is the landlord.
                            if (Normal4Manager.Instance.tableInfo.stat.topseat == Normal4Manager.Instance.mySeatId)
                            {
                                var cardsSorted = CardCommon.GetCardListSorted(Normal4Manager.Instance.tableInfo.stat.topcard, false);
                                foreach (var card in cardsSorted)
                                {
                                    var go = UnityEngine.Object.Instantiate(_cardPrefab_M, myOutCardsTran);
                                    go.transform.LocalNormalize();
                                    var newOutCard = go.AddComponent<JDCardEndComponent>();
                                    newOutCard.SetCardInfoByServerNum(card.ServerNum);
                                    newOutCard.SetDizhuShow(Normal4Manager.Instance.dizhuSeatId == Normal4Manager.Instance.mySeatId);
                                }
                            }
                            else if (Normal4Manager.Instance.tableInfo.stat.topseat == Normal4Manager.Instance.leftSeatId)
                            {
                                if (Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.rightSeatId ||
                                   Normal4Manager.Instance.tableInfo.stat.nowop == Normal4Manager.Instance.oppositeSeatId)
                                {
                                    ShowOutOp(buchuTrans);
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 0 is a full reset like in UpdateByTableSeat; 20 hides panels, labels and clock but keeps
        /// the out-card row. Other values only set curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case 0:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    TuoguanHandler(false);
                    break;
                case 20:
                    ShowOp(null);
                    ShowOutOp(null);
                    // Hidden explicitly, because SetClockParent activated it and may have moved it
                    // out of the panels hidden above.
                    naozhongObj.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Every child needs a JDCardEndComponent; all cards this class creates get one.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<JDCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Draws a seat's play. islast replays a final hand grayed, with no effects or voices, even
        /// outside state 30. issvr 0 limits matches to hand cards the player has selected; any
        /// other value matches any active hand card with that number.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<JDCardEndgameClickable> mycardslist, UnityEngine.GameObject _cardPrefab_M, int outCardType, bool islast = false, int issvr = 1)
        {
            string v;
            // Outside state 30 a live play is ignored entirely.
            if (curStat != 30 && !islast)
            {
                return;
            }

            // Null or empty means pass: labels are cleared, and for a live pass the pass label,
            // hidden panels and a YaoBuQi voice follow; for islast nothing else is drawn.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    ShowOp(null);

                    var leftNotDizhu = Normal4Manager.Instance.leftSeatId != Normal4Manager.Instance.dizhuSeatId;
                    var notDizhu = Normal4Manager.Instance.mySeatId != Normal4Manager.Instance.dizhuSeatId;
                    v = TableVoiceHelper.YaoBuQi(Normal4Manager.Instance.myGender, leftNotDizhu, Normal4Manager.Instance.topcards, notDizhu);
                    if (null != v)
                        SoundMgr.Instance.PlayVoice(v);
                }
            }
            else
            {
                ShowOutOp(null);
                ShowOp(null);
                if (!islast)
                {
                    // Types 6, 7, 8 to 10, 13 and 14 each play an effect and a sound; any other
                    // type plays neither. The bomb effect also gets the number of cards played.
                    switch (outCardType)
                    {
                        case 6:
                            Normal4TableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case 7:
                            Normal4TableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case 8:
                        case 9:
                        case 10:
                            Normal4TableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", this.transform.parent.parent.transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice("plane");
                            break;
                        case 13:
                            Normal4TableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, this.transform.parent.parent.transform.Find("BottomParent/FxPai"), outcards.Count);
                            SoundMgr.Instance.PlayVoice("bomb");
                            break;
                        case 14:
                            Normal4TableFxCtrl.Instance.PlayFx_PlayCardRocket2D(fxUiPosTran, this.transform.parent.parent.transform.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice("rocket");
                            break;
                    }
                }

                // Cards are sorted, turned into server numbers, then regrouped by
                // OutCardsDoubleSort for types whose kicker cards need their own order.
                var outsortcards = CardCommon.GetCardListSorted(outcards, false);
                List<int> outsortnums = new List<int>();
                for (int i = 0; i < outsortcards.Count; i++)
                {
                    outsortnums.Add(outsortcards[i].ServerNum);
                }

                outsortnums = OutCardsDoubleSort(outsortnums, outCardType);

                // For each number, the first active matching hand card is copied into the row and
                // hidden. Because it is hidden, a repeated number takes the next copy. A number
                // with no matching active card is skipped, so the row can hold fewer cards than
                // outcards.
                foreach (var num in outsortnums)
                {
                    foreach (var card in mycardslist)
                    {
                        if (num == card.cardnum && (issvr != 0 || card.IsSelected()) && card.gameObject.activeSelf)
                        {
                            var go = UnityEngine.Object.Instantiate(_cardPrefab_M, myOutCardsTran);
                            go.transform.LocalNormalize();
                            var newOutCard = go.AddComponent<JDCardEndComponent>();
                            newOutCard.SetCardInfoByServerNum(num);
                            //设置地主
                            newOutCard.SetDizhuShow(false);
                            newOutCard.SetGrayShow(islast);
                            card.gameObject.SetActive(false);
                            break;
                        }
                    }
                }

                // Only the last card in the row carries the landlord marker.
                if (myOutCardsTran.childCount > 0)
                    myOutCardsTran.GetChild(myOutCardsTran.childCount - 1).GetComponent<JDCardEndComponent>().SetDizhuShow(Normal4Manager.Instance.dizhuSeatId == Normal4Manager.Instance.mySeatId);

                // Stops earlier tweens on the row so a quick second play does not stack scale and
                // move tweens.
                myOutCardsTran.DOKill();
                // Pop-in: starts invisible at scale 1.08, fades in and shrinks to
                // OutCardNarrowScale in 0.035s, then eases to _scale (0.9) over 0.1s.
                var canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(myOutCardsTran.gameObject);
                canvasGroup.alpha = 0;
                myOutCardsTran.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                canvasGroup.DOFade(1, 0.035f);
                myOutCardsTran.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = () => {
                    myOutCardsTran.DOScale(_scale, 0.1f).SetEase(Ease.OutQuad);
                };

                // Bounces 4 units up in 0.035s, then back in 0.1s to the y read here.
                var initPosY = myOutCardsTran.transform.localPosition.y;
                var endPosY = myOutCardsTran.transform.localPosition.y + 4;
                myOutCardsTran.DOLocalMoveY(endPosY, 0.035f).SetEase(Ease.Linear).onComplete = () => {
                    myOutCardsTran.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                };

                if (!islast)
                {
                    // A lead uses the ChuPai voice; following a play uses GuanPai, which also gets
                    // topcards and whether this seat and the left seat are not the landlord.
                    if (Normal4Manager.Instance.isNewRound)
                    {
                        v = TableVoiceHelper.ChuPai(Normal4Manager.Instance.myGender, outcards, outCardType, 0);
                        if (null != v)
                            SoundMgr.Instance.PlayVoice(v);
                    }
                    else
                    {
                        var leftNotDizhu = Normal4Manager.Instance.leftSeatId != Normal4Manager.Instance.dizhuSeatId;
                        var notDizhu = Normal4Manager.Instance.mySeatId != Normal4Manager.Instance.dizhuSeatId;
                        v = TableVoiceHelper.GuanPai(Normal4Manager.Instance.myGender, leftNotDizhu, Normal4Manager.Instance.topcards, notDizhu, outcards, outCardType, 0);
                        if (null != v)
                            SoundMgr.Instance.PlayVoice(v);
                    }
                }
            }
        }

        /// <summary>
        /// Grab mode shows the call panel until calledGrab is set, then the grab panel. Score mode
        /// shows all four score buttons with gray overlays on scores not above the current call.
        /// Example: called 1 grays score 1 only; called 2 grays 1 and 2; called 0 grays neither.
        /// </summary>
        public void OpreateCall(int selfOpTime)
        {
            if (Normal4Manager.Instance.callModeGrab)
            {
                if (!Normal4Manager.Instance.calledGrab)
                {
                    ShowOp(callDizhuOp);
                    SetClockParent(callDizhuOpClockTrans);
                }
                else
                {
                    ShowOp(grabDizhuOp);
                    SetClockParent(grabDizhuOpClockTrans);
                }
            }
            else
            {
                call1GrayGo.SetActive(Normal4Manager.Instance.called >= 1);
                call2GrayGo.SetActive(Normal4Manager.Instance.called >= 2);
                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }

            ShowOutOp(null);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Hides the panels and shows the label for scores 0 to 3; any other value leaves the
        /// current label unchanged.
        /// </summary>
        public void OutShowCall(int callScore)
        {
            ShowOp(null);
            switch (callScore)
            {
                case 0: ShowOutOp(bujiaoTrans); break;
                case 1: ShowOutOp(fen1Trans); break;
                case 2: ShowOutOp(fen2Trans); break;
                case 3: ShowOutOp(fen3Trans); break;
            }
        }

        /// <summary>
        /// The same value means different things by phase: before calledGrab, 0 and 1 show the
        /// decline and call labels; after it, the no-grab and grab labels.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOp(null);
            if (Normal4Manager.Instance.calledGrab)
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(buqiangTrans); break;
                    case 1:
                        ShowOutOp(grabdizhuTrans); break;
                }
            else
                switch (callScore)
                {
                    case 0:
                        ShowOutOp(bujiaoTrans); break;
                    case 1:
                        ShowOutOp(jiaodizhuTrans); break;
                }
        }

        /// <summary>
        /// Sets up the 4x button before showing the panel. A positive sjb_day wins and shows "无限".
        /// Otherwise a positive count is shown capped at 999, so 1500 shows "999局". With neither,
        /// the badge hides and the tips show "获取", matching the click handler that opens the
        /// YueKaMgr view.
        /// </summary>
        public void OpreateStartJiabei(int selfOpTime)
        {
            var countBgTrans = jiabei4Btn.transform.Find("countBg");
            var count = Normal4Manager.Instance.myJiabeiInfo.sjb_count;
            var sjb_day = Normal4Manager.Instance.myJiabeiInfo.sjb_day;

            countBgTrans.gameObject.SetActiveEx(count > 0 || sjb_day > 0);

            if (sjb_day > 0)
            {
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
            }
            else if (count > 0)
            {
                if (count > 999)
                    count = 999;
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = count.ToString() + "局";
            }

            var tipsTrans = jiabei4Btn.transform.Find("tips");
            if (sjb_day <= 0 && count <= 0)
            {
                tipsTrans.gameObject.SetActiveEx(true);
                jiabei4Btn.transform.Find("tips/bg/icon").gameObject.SetActiveEx(false);
                jiabei4Btn.transform.Find("tips/bg/txt_tips").GetComponent<Text>().text = "获取";
            }
            else
            {
                tipsTrans.gameObject.SetActiveEx(false);
            }

            ShowOp(multiplyOp);
            SetClockParent(multiplyOpClockTrans);
            ShowOutOp(null);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Only 1, 2 and 4 have labels; other values leave the current label unchanged.
        /// </summary>
        public void OutShowJiabei(int multi)
        {
            ShowOp(null);
            switch (multi)
            {
                case 1: ShowOutOp(bujiabeiTrans); break;
                case 2: ShowOutOp(jiabeiTrans); break;
                case 4: ShowOutOp(superJiabeiTrans); break;
            }
        }

        public void JiabeiEnd()
        {
            ShowOp(null);
            ShowOutOp(null);
        }

        /// <summary>
        /// A free lead gets the panel without pass. When following, canCatchCards 0 picks the
        /// cannot-afford panel and raises UI_TABLE_CANT_AFFORD; any other value picks the panel
        /// with pass, hint and play.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)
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

            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Types 4, 5 and 9 use SortSandai, 10 uses SortFeijiWithPair, and 11 and 12 use SortSidai;
        /// every other type returns the input list itself unchanged.
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> outsortcards2 = new List<int>();
            switch (outCardType)
            {
                case 4:
                case 5:
                case 9:
                    outsortcards2 = Normal4CardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    outsortcards2 = Normal4CardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    outsortcards2 = Normal4CardHelper.SortSidai(outsortcards);
                    break;
                default:
                    outsortcards2 = outsortcards;
                    break;
            }
            return outsortcards2;
        }

        /// <summary>
        /// -1 until the first update; Awake's UpdateState(0) sets it to 0, so plays are dropped
        /// until a state 30 arrives.
        /// </summary>
        int curStat = -1;

        /// <summary>
        /// Activates only the matching child; null hides them all. Every call, including a hide,
        /// sends UI_TABLE_YBQ_BTN_SHOW_CHANGE with 1 if the cannot-afford panel is now shown and 0
        /// otherwise.
        /// </summary>
        void ShowOp(Transform curOp)
        {
            for (int i = 0; i < ops.childCount; i++)
            {
                if (curOp == ops.GetChild(i))
                    ops.GetChild(i).gameObject.SetActive(true);
                else
                    ops.GetChild(i).gameObject.SetActive(false);
            }
            int grayout = curOp == cantAffordOp ? 1 : 0;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, grayout);
        }

        /// <summary>
        /// Same one-visible rule for the result labels; null hides all.
        /// </summary>
        void ShowOutOp(Transform curOp)
        {
            for (int i = 0; i < outOps.childCount; i++)
            {
                if (curOp == outOps.GetChild(i))
                    outOps.GetChild(i).gameObject.SetActive(true);
                else
                    outOps.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// SetParent keeps the world position, so the clock's local y is read after reparenting and
        /// kept, while x and z are zeroed to centre it in the slot.
        /// </summary>
        void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            float initY = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, initY, 0);
        }
        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }

        /// <summary>
        /// Final scale the out-card row eases to after the pop-in.
        /// </summary>
        Vector3 _scale = new Vector3(0.9f, 0.9f, 0.9f);

        /// <summary>
        /// Only counts 1 and 2 play the BaoPai voice, once per new value. Example: 2, 2, 1 plays
        /// for the first 2 and for 1. Any other count just resets the memory, so 2, 0, 2 plays
        /// twice.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    var v = TableVoiceHelper.BaoPai(Normal4Manager.Instance.myGender, num);
                    if (null != v)
                        SoundMgr.Instance.PlayVoice(v);
                }
            }
            else
            {
                localCardNumSave = num;
            }
        }
    }
}
