/*
 * Drives the local player's seat area on a card table: the operation panels, the result badges,
 * the played-card row and a shared countdown clock. Awake resolves every child by fixed path, then
 * wires each button so that it plays a click sound and sends a message through TableMsgSender with
 * the room, table and seat ids read from TiandilaiziManager. Table updates arrive through
 * UpdateByTableSeat and UpdateState. Both store the seat state in curStat, and OutCardsHandler
 * checks that value before it draws a play. ShowOp and ShowOutOp each leave at most one child
 * visible under their parent. SetClockParent moves the single clock object onto whichever panel is
 * currently showing.
 */
using DDZ.UI;
using DG.Tweening;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// MonoBehaviour on the local seat's root. Awake expects the children OpParent, OutOps,
    /// outCardList, Clock and BtnCancelRobot, and a BottomParent/FxUiPos_My two levels up; if any
    /// is missing, the Find calls leave null and later access fails.
    /// </summary>
    public class TDLZMyPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// The Clock child. A TableClock is added to it in Awake, and SetClockParent reparents it
        /// under the Clock anchor of whichever panel is showing, so one countdown object serves
        /// every panel.
        /// </summary>
        private GameObject naozhongObj = null;

        Button tuoguanBtn;
        Transform myOutCardsTran;
        Transform fxUiPosTran;

        Transform ops;

        /// <summary>
        /// Panel with four score buttons. The gray overlays for scores 1 and 2 are toggled in
        /// OpreateCall from the score already called.
        /// </summary>
        private Transform callScoreOp;
        private Button call0Btn;
        private Button call1Btn;
        private Button call2Btn;
        private Button call3Btn;
        private Transform callScoreOpClockTrans;

        /// <summary>
        /// Overlay objects only: OpreateCall sets them active, and the buttons themselves stay
        /// wired in RegisterBtnsFunc.
        /// </summary>
        private GameObject call1GrayGo;
        private GameObject call2GrayGo;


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

        /// <summary>
        /// Panel used when the turn must be led: it has hint and play buttons but no pass button;
        /// OpreateNextCard picks it when newRound is true.
        /// </summary>
        private Transform activeOp;
        private Button activeHintBtn;
        public Button activeOutCardBtn;
        private Transform activeOpClockTrans;

        /// <summary>
        /// Panel used when following another seat's play: it has pass, hint and play; its hint
        /// button is swapped for a gray one when no tips exist.
        /// </summary>
        private Transform unactiveOp;
        private Button unactivePassBtn;
        public Button unactiveHintBtn;
        private GameObject unactiveHintGrayBtn;
        public Button unactiveOutCardBtn;
        private Transform unactiveOpClockTrans;

        /// <summary>
        /// Panel with only a pass button, shown when canCatchCards is 0.
        /// </summary>
        private Transform cantAffordOp;
        private Button cantAffordBtn;
        private Transform cantAffordOpClockTrans;

        /// <summary>
        /// Parent of the result badges (pass, call, grab, score and multiply results); ShowOutOp
        /// keeps at most one of them visible.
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
        /// Created in Awake rather than assigned in the editor, so it is null until Awake has run.
        /// </summary>
        public TableClock tableClock;
        void Awake()
        {
            // The children of ops are exactly the set ShowOp cycles through, so any panel added
            // under OpParent is hidden by every ShowOp call that does not name it.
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
            unactiveHintGrayBtn = unactiveOp.Find("BtnHintGray").gameObject;
            unactiveOutCardBtn = unactiveOp.Find("BtnPlayCard").GetComponent<Button>();
            unactiveOpClockTrans = unactiveOp.Find("Clock");

            cantAffordOp = ops.Find("CantAffordOp");
            cantAffordBtn = cantAffordOp.Find("BtnPass").GetComponent<Button>();
            cantAffordOpClockTrans = cantAffordOp.Find("Clock");

            tuoguanBtn = transform.Find("BtnCancelRobot").GetComponent<Button>();
            // The clock is looked up before outOps so that tableClock exists before UpdateState(0)
            // and any later PlayCountdown call.
            naozhongObj = transform.Find("Clock").gameObject;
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

            myOutCardsTran = transform.Find("outCardList");
            // Climbs two parents from this seat to reach the shared bottom area; the effects in
            // OutCardsHandler use this anchor for straights, pair runs and rockets.
            fxUiPosTran = transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");

            // Starts hidden; SetClockParent is the only method in this class that shows it again.
            naozhongObj.gameObject.SetActive(false);
            // Resets the seat to state 0: no panel, no badge, no played cards, and the cancel
            // button hidden.
            UpdateState(0);

            // Listeners are added after every field is resolved. Awake runs once per instance, so
            // each button gets exactly one handler from this class.
            RegisterBtnsFunc();
        }

        void RegisterBtnsFunc()
        {
            // Score buttons send their own value, 0 through 3, as the call argument.
            call0Btn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
            });

            call1Btn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
            });

            call2Btn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId, TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
            });

            call3Btn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId, TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
            });

            // Multiply buttons send 1, 2 or 4 as the factor through SendMsg_JiaBei.
            jiabei1Btn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId, TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
            });

            jiabei2Btn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId, TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
            });

            jiabei4Btn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                //我有翻倍卡
                if (TiandilaiziManager.Instance.myJiabeiInfo.sjb_day > 0 || TiandilaiziManager.Instance.myJiabeiInfo.sjb_count > 0)
                {
                    // Factor 4 is sent only while either counter in myJiabeiInfo is positive. With
                    // both at 0, the click opens the YueKaMgr table view instead, and nothing is
                    // sent.
                    TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId,
                        TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
                }
                else
                {
                    Singleton<YueKaMgr>.Instance.TableOpenView();
                }
            });

            // Passing is sent as a play with an empty card list, together with
            // TiandilaiziManager's ccrc value; the cant-afford button below sends exactly the same
            // message.
            unactivePassBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId,
                    TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId, TiandilaiziManager.Instance.ccrc);
            });

            cantAffordBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId,
                    TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId, TiandilaiziManager.Instance.ccrc);
            });

            // The call-dizhu and grab buttons reuse SendMsg_CardCall with 1 for yes and 0 for no,
            // the same encoding that OutShowCall and OutShowGrab read back.
            callBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
            });

            notCallBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
            });

            grabBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
            });

            notGrabBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
            });

            // Sends SendMsg_CancelRobot. The button is shown or hidden only through
            // TuoguanHandler.
            tuoguanBtn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CancelRobot(RoomMgr.Instance.curRoomId, TiandilaiziManager.Instance.tableInfo.tableId, TiandilaiziManager.Instance.mySeatId);
            });
        }

        /// <summary>
        /// Rebuilds the seat's view from a server seat snapshot. Seat states 0 and 20 reset
        /// everything, and state 30 redraws according to tablestat. Any other seat state only
        /// updates curStat.
        /// </summary>
        public void UpdateByTableSeat(Table.TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            curStat = tseat.state;
            switch (tseat.state)
            {
                // States 0 and 20 share one reset here, while UpdateState treats 20 differently
                // and leaves the played cards and the cancel button in place.
                case 0:
                case 20:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    TuoguanHandler(false);
                    break;
                // Every state-30 update first clears panels, badges and played cards, so the
                // branches below always draw onto an empty seat.
                case 30:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();

                    // With tablestat 15 the seat either gets a live call/grab panel (when nowop is
                    // this seat) or shows its recorded answer. Call mode reads tseat.call, and
                    // grab mode reads tseat.call2.
                    if (tablestat == 15)
                    {
                        if (TiandilaiziManager.Instance.tableInfo.stat.nowop == TiandilaiziManager.Instance.mySeatId)   //我能选择叫地主、抢地主
                        {
                            OpreateCall(10);
                        }
                        else
                        {
                            if (TiandilaiziManager.Instance.callModeGrab) //抢地主模式
                            {
                                OutShowGrab(tseat.call2);
                            }
                            else            //叫地主模式
                            {
                                OutShowCall(tseat.call);
                            }
                        }
                    }
                    else if (tablestat == 18)
                    {
                        // With tablestat 18, a @double of 0 opens the multiply panel with a
                        // 5-second countdown. Otherwise the chosen factor is shown as a badge.
                        if (tseat.@double == 0)//未加倍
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
                        // True when no seat holds the top play (topseat 0) or the top play belongs
                        // to the seat now acting. Example: topseat 0 gives true; topseat 3 with
                        // nowop 1 gives false.
                        bool startnewturn = TiandilaiziManager.Instance.tableInfo.stat.topseat == 0 || TiandilaiziManager.Instance.tableInfo.stat.topseat == TiandilaiziManager.Instance.tableInfo.stat.nowop;
                        if (TiandilaiziManager.Instance.tableInfo.stat.nowop == TiandilaiziManager.Instance.mySeatId)  //轮到我操作
                        {
                            // Run as a coroutine because follow tips come from helpers whose
                            // results MyOperate reads only after yielding.
                            StartCoroutine(MyOperate(startnewturn));

                        }
                        else        //轮到其他人操作
                        {

                            // In a new turn nothing from the previous play is redrawn; otherwise
                            // the earlier ClearOutCards would leave this seat's last play missing.
                            if (!startnewturn)
                            {
                                if (TiandilaiziManager.Instance.tableInfo.stat.topseat == TiandilaiziManager.Instance.mySeatId)     //上家是我
                                {
                                    // Redraws this seat's top play from the server's topcard list,
                                    // because ClearOutCards above removed the instantiated cards.
                                    List<CardInfo> oSL = CardCommon.GetCardListSorted(TiandilaiziManager.Instance.tableInfo.stat.topcard, false);
                                    foreach (CardInfo cardinfo in oSL)
                                    {
                                        GameObject go_card = UnityEngine.Object.Instantiate(_cardPrefab_M, myOutCardsTran);
                                        go_card.transform.LocalNormalize();
                                        TDLZCardEndComponent cardend = go_card.AddComponent<TDLZCardEndComponent>();
                                        cardend.SetCardInfoByServerNum(cardinfo.ServerNum, false);
                                        // Every rebuilt card gets the dizhu mark when this seat is
                                        // the dizhu. OutCardsHandler instead marks only the last
                                        // card.
                                        if (TiandilaiziManager.Instance.dizhuSeatId == TiandilaiziManager.Instance.mySeatId)
                                        {
                                            cardend.SetDizhuShow(true);
                                        }
                                        else
                                        {
                                            cardend.SetDizhuShow(false);
                                        }
                                    }



                                }
                                else if (TiandilaiziManager.Instance.tableInfo.stat.topseat == TiandilaiziManager.Instance.leftSeatId && TiandilaiziManager.Instance.tableInfo.stat.nowop == TiandilaiziManager.Instance.rightSeatId)       //上家是上家（左边），轮到的是我的下家（右边），下家明确显示不要
                                {
                                    // Shows the pass badge here only in the case named by the
                                    // existing comment; every other waiting case leaves this
                                    // seat's area empty.
                                    ShowOutOp(buchuTrans);
                                }
                            }

                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Builds the tip list for this seat's turn and then opens the right play panel. A new
        /// round uses an empty list. topCardTypeId 12 asks TDLZAIHelp, and every other type asks
        /// CardTipsTransfer and reads AIMgr's result list.
        /// </summary>
        IEnumerator MyOperate(bool isNewRound)
        {
            //发牌阶段的自己操作的时候传一个空的
            List<List<int>> tipCard = null;
            if (isNewRound)
            {
                tipCard = new List<List<int>>();
            }
            else
            {
                // Type 12 takes its own tip path through TDLZAIHelp.TipCards; the result is read
                // from that helper's tipCards field after the yield.
                if (TiandilaiziManager.Instance.topCardTypeId == 12)
                {
                    QDebug.LogError("判断牌型为4带2对");
                    TDLZAIHelp.Instance.TipCards(TiandilaiziManager.Instance.topcards, TiandilaiziManager.Instance.topCardTypeId);
                    // In a Unity coroutine, yielding a bool value suspends for one frame before
                    // the next statement runs.
                    yield return TDLZAIHelp.Instance.tipCards != null;
                    QDebug.LogError(JsonMapper.ToJson(TDLZAIHelp.Instance.tipCards));
                    tipCard = TDLZAIHelp.Instance.tipCards;
                    yield return tipCard != null;
                }
                else
                {
                    // Passes the top cards, this hand converted to server numbers, the wild-card
                    // list, a fixed 1 and the top type. The tips are then read from
                    // AIMgr.Instance.AiTipResultList rather than from a return value.
                    CardTipsTransfer.GetLaiziFollowTips(TiandilaiziManager.Instance.topcards,
                        CardCommon.ConvertCardInfoList2SeverNumList(TiandilaiziManager.Instance.mycardInfoList),
                        TiandilaiziManager.Instance.MyWildCardsList, 1, TiandilaiziManager.Instance.topCardTypeId);
     
                    yield return AIMgr.Instance.AiTipResultList != null;
                    QDebug.LogError(JsonMapper.ToJson(AIMgr.Instance.AiTipResultList));
                    tipCard = AIMgr.Instance.AiTipResultList;
                    yield return tipCard != null;
                }
            }
            // Uses a 10-second countdown and the server's canCatchCardsServer flag; a 0 there
            // picks the cant-afford panel over the tip list.
            OpreateNextCard(isNewRound, 10, tipCard, TiandilaiziManager.Instance.canCatchCardsServer);
        }

        /// <summary>
        /// Lighter state update with no seat snapshot. 0 is a full reset; 20 hides panels, badges
        /// and the clock but keeps played cards and the cancel button. Any other value only sets
        /// curStat.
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
                    naozhongObj.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Hides the badges, then deactivates and destroys every played card. Destroy takes effect
        /// at frame end, so childCount does not shrink while the loop runs.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).gameObject.SetActive(false);
                GameObject.Destroy(myOutCardsTran.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Every child of myOutCardsTran must carry TDLZCardEndComponent. Cards instantiated in
        /// this class always get one added.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                myOutCardsTran.GetChild(i).GetComponent<TDLZCardEndComponent>().SetGrayShow(true);
            }
        }

        /// <summary>
        /// Draws a play from this seat. It hides matching cards in the hand, instantiates face
        /// cards, animates the row, and plays effects and voice. islast marks a final reveal: it
        /// runs outside state 30, shows gray cards, and skips effects and voice.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<TDLZCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType, bool islast = false)
        {
            string outVoice = "";
            // Plays are ignored unless the seat is in state 30, except for the final reveal.
            if (curStat != 30 && !islast)
            {
                return;
            }


            // Null or empty means pass. A normal pass shows the pass badge and plays a voice
            // chosen from gender, the top cards, and whether the left seat and this seat are not
            // the dizhu. A final reveal with no cards only clears the badges.
            if (outcards == null || outcards.Count == 0)    //不要
            {
                ShowOutOp(null);

                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    ShowOp(null);

                    bool lefld = TiandilaiziManager.Instance.leftSeatId != TiandilaiziManager.Instance.dizhuSeatId;
                    bool my = TiandilaiziManager.Instance.mySeatId != TiandilaiziManager.Instance.dizhuSeatId;
                    outVoice = TableVoiceHelper.YaoBuQi(TiandilaiziManager.Instance.myGender, lefld, TiandilaiziManager.Instance.topcards, my);
                    if (outVoice != null)
                    {
                        SoundMgr.Instance.PlayVoice(outVoice, null);
                    }
                }
                return;
            }
            else    //出牌
            {
                // outcards is sorted once into CardInfo order, then re-sorted by
                // OutCardsDoubleSort with the play type; the resulting order is the display order
                // of the instantiated cards.
                ShowOutOp(null);
                ShowOp(null);
                float myOutCardsDestPosy;
                List<CardInfo> curOutCards = CardCommon.GetCardListSorted(outcards, false);
                List<int> OutCardServerNumList = new List<int>();

                for (int i = 0; i < curOutCards.Count; i++)
                {
                    OutCardServerNumList.Add(curOutCards[i].ServerNum);
                }

                //排序顺序
                OutCardServerNumList = OutCardsDoubleSort(OutCardServerNumList, outCardType);

                if (!islast)
                {
                    #region OnceFx

                    // Classifies the sorted play again locally only to give the bomb effect a
                    // group type; the switch itself keys on the server's outCardType.
                    var compType = CardUtil.GetCardGroupType(CardCommon.FixedCardListSorted(CardCommon.GetCardListSorted(OutCardServerNumList, false), CardGroupType.NULL), out int _);
                    // Types 1 to 5 have no effect. 6, 7, 8 to 10, 13 and 14 each pick an effect
                    // and a sound; any other type plays neither.
                    switch (outCardType)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            break;

                        case 8:
                        case 9:
                        case 10:
                            MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent.Find("BottomParent/FxPai"), 3);
                            SoundMgr.Instance.PlayVoice("plane", null);
                            break;

                        case 7:
                            MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("liandui", null);

                            break;

                        case 6:
                            MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3);
                            SoundMgr.Instance.PlayVoice("shunzi", null);
                            break;

                        case 13:
                            // The bomb effect also gets the local group type and the card count,
                            // so a bomb's effect can vary with its size.
                            MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_PlayCardBomb2D(1001, transform.parent.parent.Find("BottomParent/FxPai"), compType, outcards.Count);
                            SoundMgr.Instance.PlayVoice("bomb", null);
                            break;
                        case 14:
                            MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFx_PlayCardRocket2D(
                                fxUiPosTran,
                                transform.parent.parent.Find("BottomParent/FxPai"));
                            SoundMgr.Instance.PlayVoice("rocket", null);
                            break;
                    }



                    #endregion
                }

                // Each played number consumes one active hand card. Example: playing two cards
                // with the same number hides the first matching card, and that card is then
                // inactive, so the second pass finds the next one.
                foreach (var i in OutCardServerNumList)
                {
                    foreach (TDLZCardEndgameClickable card in mycardslist)
                    {
                        // A non-wild number must match exactly, while wild cards match by kind.
                        // Any active tian wild card stands for a played tian wild, and likewise
                        // for normal wild cards, since their numbers in hand and in the play need
                        // not be equal.
                        if ((i == card.cardnum && card.gameObject.activeSelf && !GameCommon.IsWildCard(card.cardnum)) ||
            (GameCommon.IsTianWildCard(card.cardnum) && GameCommon.IsTianWildCard(i) && card.gameObject.activeSelf) ||
            (GameCommon.IsNormalWildCard(card.cardnum) && GameCommon.IsNormalWildCard(i) && card.gameObject.activeSelf)

            )
                        {
                            GameObject go_card = UnityEngine.Object.Instantiate(_cardPrefab_M, myOutCardsTran);
                            go_card.transform.LocalNormalize();
                            TDLZCardEndComponent cardend = go_card.AddComponent<TDLZCardEndComponent>();
                            cardend.SetCardInfoByServerNum(i, false);
                            cardend.SetDizhuShow(false);
                            cardend.SetGrayShow(islast);
                            // Hidden rather than destroyed, so the activeSelf checks above skip it
                            // for the rest of the play.
                            card.gameObject.SetActive(false);
                            card.SetSelected(false);//选中的牌如果被弃牌了
                            break;
                        }
                    }
                }
                // Only the last card in the row carries the dizhu mark, and it is turned on only
                // when this seat is the dizhu.
                if (myOutCardsTran.childCount > 0)
                {//显示地主标志

                    myOutCardsTran.GetChild(myOutCardsTran.childCount - 1).GetComponent<TDLZCardEndComponent>().SetDizhuShow(TiandilaiziManager.Instance.dizhuSeatId == TiandilaiziManager.Instance.mySeatId);
                }

                // Kills running tweens on the row first, so a fast second play does not mix its
                // scale or move with the previous one.
                myOutCardsTran.DOKill();
                var canvasGroup = myOutCardsTran.gameObject.GetOrAddComponent<CanvasGroup>();
                canvasGroup.alpha = 0;
                // Pop-in: alpha 0 to 1 and scale 1.08 to OutCardNarrowScale over 0.035 s, then
                // back to scale 1 over 0.1 s; the row rises 4 units and returns in the same
                // timing.
                myOutCardsTran.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                canvasGroup.DOFade(1, 0.035f);
                myOutCardsTran.DOScale(MonoSingleton<TableManager>.Instance.OutCardNarrowScale, 0.035f).
                    SetEase(Ease.OutQuad).onComplete = () =>
                {
                    myOutCardsTran.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                };
                // The start height is captured after DOKill, so the return tween goes to wherever
                // the row stood when the tweens were stopped.
                var initPosY = myOutCardsTran.transform.localPosition.y;
                myOutCardsDestPosy = myOutCardsTran.transform.localPosition.y + 4;
                myOutCardsTran.DOLocalMoveY(myOutCardsDestPosy, 0.035f).SetEase(Ease.Linear).onComplete = () =>
                {
                    myOutCardsTran.DOLocalMoveY(initPosY, 0.1f).SetEase(Ease.Linear);
                };

            }
            // Voice is skipped for the final reveal. A pass returned earlier, so this part runs
            // only for real plays.
            if (!islast)
            {
                #region Sound

                // A led play uses ChuPai. A follow uses GuanPai, which also gets the top cards and
                // the two non-dizhu flags used for the pass voice.
                if (TiandilaiziManager.Instance.isNewRound)
                {
                    outVoice = TableVoiceHelper.ChuPai(TiandilaiziManager.Instance.myGender, outcards, outCardType);
                    if (outVoice != null)
                    {
                        SoundMgr.Instance.PlayVoice(outVoice, null);
                    }
                }
                else
                {
                    bool lefld = TiandilaiziManager.Instance.leftSeatId != TiandilaiziManager.Instance.dizhuSeatId;
                    bool my = TiandilaiziManager.Instance.mySeatId != TiandilaiziManager.Instance.dizhuSeatId;
                    outVoice = TableVoiceHelper.GuanPai(TiandilaiziManager.Instance.myGender,
                        lefld,
                        TiandilaiziManager.Instance.topcards,
                        my,
                        outcards,
                        outCardType);
                    if (outVoice != null)
                    {
                        SoundMgr.Instance.PlayVoice(outVoice, null);
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Opens this seat's call panel and starts the clock from now for selfOpTime seconds. Grab
        /// mode shows the grab panel once calledGrab is set, and the call panel before that; score
        /// mode shows the four score buttons.
        /// </summary>
        public void OpreateCall(int selfOpTime)
        {

            if (TiandilaiziManager.Instance.callModeGrab)//抢地主模式
            {
                if (TiandilaiziManager.Instance.calledGrab)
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
            {//叫地主模式
                // Grays the scores that are no longer above the current call. Example: called 1
                // shows the 1 overlay only, called 2 shows both, called 0 shows neither.
                call1GrayGo.SetActive(TiandilaiziManager.Instance.called >= 1);
                call2GrayGo.SetActive(TiandilaiziManager.Instance.called >= 2);
                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }
            ShowOutOp(null);
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Shows the badge for a finished score call. Scores 0 to 3 map to the no-call and 1 to 3
        /// badges; any other value leaves all badges hidden, because ShowOutOp is not called.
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
        /// Grab-mode result: after a call has happened, 0 and 1 show the no-grab or grab badge, and
        /// before that they show the no-call or call badge. Other values show nothing.
        /// </summary>
        public void OutShowGrab(int callScore)
        {

            ShowOp(null);
            if (TiandilaiziManager.Instance.calledGrab)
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
        /// Prepares the multiply panel, then starts the clock from GetJiabeiStartTime rather than
        /// from now.
        /// </summary>
        public void OpreateStartJiabei(int selfOpTime)
        {
            Transform countBg = jiabei4Btn.transform.Find("countBg");
            // The two counters decide the factor-4 button's extras: a positive day limit shows a
            // fixed text, otherwise a positive count shows that count. When both are 0 the tips
            // badge is shown, and its text is set to a fixed label.
            int playedCount = TiandilaiziManager.Instance.myJiabeiInfo.sjb_count;
            int limitDay = TiandilaiziManager.Instance.myJiabeiInfo.sjb_day;

            //超级加倍折扣卡
            countBg.gameObject.SetActiveEx(playedCount > 0 || limitDay > 0);
            if (limitDay > 0)
            {
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
            }
            else if (playedCount > 0)
            {
                // Display is capped. Example: a count of 1500 shows as 999 followed by the fixed
                // suffix; the stored counter is not changed.
                if (playedCount > 999)
                {
                    playedCount = 999;
                }
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = playedCount.ToString() + "局";
            }
            //超级加倍 领取
            Transform tipsBg = jiabei4Btn.transform.Find("tips");
            if (limitDay <= 0 && playedCount <= 0)
            {
                tipsBg.gameObject.SetActiveEx(true);
                jiabei4Btn.transform.Find("tips/bg/icon").gameObject.SetActiveEx(false);
                jiabei4Btn.transform.Find("tips/bg/txt_tips").GetComponent<Text>().text = "获取";
            }
            else
            {
                tipsBg.gameObject.SetActiveEx(false);
            }

            // The panel is shown last, so the labels are already updated when it appears.
            ShowOp(multiplyOp);
            SetClockParent(multiplyOpClockTrans);
            ShowOutOp(null);

            tableClock.PlayCountdown(TiandilaiziManager.Instance.GetJiabeiStartTime, selfOpTime);
        }
        /// <summary>
        /// Maps factors 1, 2 and 4 to their badges; any other factor hides every badge.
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
        /// Clears both the panel and the badge when the multiply phase ends; the clock is left as
        /// it is.
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOp(null);
            ShowOutOp(null);
        }
        /// <summary>
        /// Chooses this seat's play panel: lead panel for a new round, cant-afford panel when
        /// canCatchCards is 0, and the follow panel otherwise. The clock always restarts from now.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, List<List<int>> tipCards, int canCatchCards)
        {
            var topType = TiandilaiziManager.Instance.topCardTypeId;
            ShowOutOp(null);
            if (newRound)
            {
                ShowOp(activeOp);
                SetClockParent(activeOpClockTrans);
            }
            else
            {
                // The cant-afford branch also raises UI_TABLE_CANT_AFFORD, and ShowOp raises its
                // own event with 1 for this panel.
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
                    // With an empty tip list, the gray hint object replaces the live hint button;
                    // tipCards must be non-null here.
                    unactiveHintGrayBtn.SetActive(tipCards.Count == 0);
                    unactiveHintBtn.gameObject.SetActive(tipCards.Count != 0);
                }
            }
            tableClock.PlayCountdown(System.DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Orders played server numbers for display. Type 0 uses the generic sort with true; any
        /// other type maps to a group type through TableManager and uses the fixed sort for that
        /// group.
        /// </summary>
        List<int> OutCardsDoubleSort(List<int> outsortcards, int cardType)
        {
            List<int> outsortcards2;
            if (cardType == 0)
            {
                List<CardInfo> card_list1 = CardCommon.ConvertServerNumList2CardInfoList(outsortcards);

                outsortcards2 = CardCommon.ConvertCardInfoList2SeverNumList(CardCommon.GetCardListSorted(card_list1, true));
            }
            else
            {
                List<CardInfo> card_list1 = CardCommon.ConvertServerNumList2CardInfoList(outsortcards);

                outsortcards2 = CardCommon.ConvertCardInfoList2SeverNumList(CardCommon.FixedCardListSorted(card_list1, MonoSingleton<TableManager>.Instance.GetCardGroupTypeFromServerType(cardType)));
            }
            return outsortcards2;
        }

        /// <summary>
        /// Activates the child equal to curOp and deactivates the rest; null hides every panel. A
        /// transform that is not a child of ops also hides every panel.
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

            // Raised on every call, with 1 only when the cant-afford panel is the one now shown.
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, curOp == cantAffordOp ? 1 : 0);

        }

        /// <summary>
        /// Same rule as ShowOp, applied to the badges, with no event.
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
        /// Always shows the clock. SetParent keeps the world position, so the local y left by that
        /// move is kept, while x and z are zeroed to center the clock on the new anchor.
        /// </summary>
        void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            float yOffset = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, yOffset, 0);
        }

        /// <summary>
        /// Shows or hides the cancel button; resets pass false.
        /// </summary>
        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }

        /// <summary>
        /// Last seat state applied; -1 until UpdateState(0) in Awake sets it.
        /// </summary>
        int curStat = -1;
        /// <summary>
        /// Last hand size passed to ShowLastCardsVoice, used so the warning voice plays once per
        /// count.
        /// </summary>
        int localCardNumSave = 0;
        /// <summary>
        /// Plays the warning voice only when num is 1 or 2 and differs from the saved value.
        /// Example: 2 plays, 2 again stays silent, 1 plays. Any other number, such as 5, only
        /// updates the saved value, so a later 2 plays again.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string outVoice = TableVoiceHelper.BaoPai(TiandilaiziManager.Instance.myGender, num);
                    if (outVoice != null)
                    {
                        SoundMgr.Instance.PlayVoice(outVoice, null);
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
