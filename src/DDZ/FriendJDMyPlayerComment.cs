/*
 * Drives the local player's seat UI at a card table. Awake looks up the seat's child nodes by
 * fixed paths, adds the countdown clock and registers every button listener. Clicks read the room,
 * table and seat ids from the RoomMgr and FriendJingdianManager singletons at click time and send
 * requests through TableMsgSender. Incoming state comes in through UpdateState, UpdateByTableSeat,
 * the Opreate* and OutShow* methods, and OutCardsHandler. Those methods switch between the
 * operation panels under OpParent and the status labels under OutOps, and after each ShowOp or
 * ShowOutOp call at most one child of each parent is active. OutCardsHandler also copies played
 * cards into the out-card area, hides them in the hand and animates them.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using YooAsset;
using TableState = DDZ.Table.TableState;

namespace DDZ
{
    public class FriendJDMyPlayerComment : MonoBehaviour
    {
        /// <summary>
        /// The "Clock" child. It carries the TableClock, is hidden in Awake, and SetClockParent
        /// shows it and moves it under the clock anchor of whichever panel is being shown.
        /// </summary>
        private GameObject naozhongObj;
        private Button tuoguanBtn;
        private Transform myOutCardsTran;
        private Transform fxUiPosTran;

        /// <summary>
        /// Parent of every operation panel. ShowOp compares each child with the requested panel, so
        /// any panel added under this node is hidden automatically when another is shown.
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
        private Transform cantAffordOp;
        private Button cantAffordBtn;
        private Transform cantAffordOpClockTrans;
        private Transform readyOp;

        /// <summary>
        /// Parent of the status labels shown after a seat acts (pass, call, grab, score, doubling).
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
        /// Countdown component added to naozhongObj in Awake. Each Opreate* method restarts it from
        /// DateTime.Now with its own time value.
        /// </summary>
        public DDZ.UI.TableClock tableClock;
        /// <summary>
        /// Last state passed to UpdateState or UpdateByTableSeat. OutCardsHandler ignores a
        /// non-final play unless this equals STAT_PLAYCARD.
        /// </summary>
        private int curStat;

        /// <summary>
        /// Last card count seen by ShowLastCardsVoice, so the warning voice plays once per change
        /// and not on every call.
        /// </summary>
        private int localCardNumSave = 0;
        
        /// <summary>
        /// Every node is found by a fixed name. If a node is renamed in the prefab, Find returns
        /// null and the next Find or GetComponent call on it throws, so the rest of Awake does not
        /// run.
        /// </summary>
        void Awake()
        {
            ops = this.transform.Find("OpParent");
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
            readyOp = ops.Find("ReadyOp");

            tuoguanBtn = this.transform.Find("BtnCancelRobot").GetComponent<Button>();
            naozhongObj = this.transform.Find("Clock").gameObject;
            
            // Added at runtime and initialised before any Opreate* method can call PlayCountdown
            // on it.
            tableClock = naozhongObj.AddComponent<DDZ.UI.TableClock>();
            tableClock.Init();

            outOps = this.transform.Find("OutOps");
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

            myOutCardsTran = this.transform.Find("outCardList");
            fxUiPosTran = this.transform.Find("FxUiPos");
            
            // The clock stays hidden until a panel needs it. UpdateState(STAT_INIT) then hides all
            // panels and labels, removes leftover out cards and hides the cancel-robot button, so
            // every field it uses must already be assigned above.
            naozhongObj.gameObject.SetActive(false);
            UpdateState(TableState.STAT_INIT);
            // Listeners are added once here. A second call would add duplicates, and each click
            // would then send its request twice.
            RegisterBtnsFunc();
        }

        /// <summary>
        /// Every handler plays the click sound, then sends exactly one request. Its values are read
        /// from the singletons when the click happens, not when the listener is registered.
        /// </summary>
        private void RegisterBtnsFunc()
        {
            // Score buttons pass their own score, 0 to 3, as the call value.
            call0Btn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
            });
            call1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
            });
            call2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(2, UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
            });
            call3Btn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(3, UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
            });

            // Doubling choices are sent as multipliers 1 (no double), 2 and 4. OutShowJiabei maps
            // the same three values back to labels.
            jiabei1Btn.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(1, UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
            });
            jiabei2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(2, UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
            });
            jiabei4Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_JiaBei(4, UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
            });
            
            // A pass is sent as a play request with an empty card list, together with the
            // manager's ccrc value. The can't-afford button below sends the identical request.
            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId,FriendJingdianManager.Instance.ccrc);
            });
            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId,FriendJingdianManager.Instance.ccrc);
            });

            // Call and grab decisions reuse SendMsg_CardCall with 1 for yes and 0 for no, the same
            // values OutShowGrab turns back into labels.
            callBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
            });
            notCallBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
            });

            grabBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(1, UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
            });
            notGrabBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CardCall(0, UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
            });

            // Only sends the cancel request. The button is hidden again only when
            // TuoguanHandler(false) is called.
            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                TableMsgSender.Instance.SendMsg_CancelRobot(UI.RoomMgr.Instance.curRoomId, FriendJingdianManager.Instance.tableInfo.tableId, FriendJingdianManager.Instance.mySeatId);
            });
        }

        /// <summary>
        /// Removes the played-card copies and hides any status label. Destroy is deferred to the
        /// end of the frame, so childCount does not drop inside the loop and index i reaches every
        /// child. SetActive(false) hides each copy at once.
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
        /// Rebuilds the seat view from a seat snapshot (tseat) plus the table-wide phase
        /// (tablestat). Each handled seat state first clears panels, labels and out cards. For
        /// STAT_PLAYCARD it then restores the panel or label the phase calls for. Other seat states
        /// change only curStat.
        /// </summary>
        public void UpdateByTableSeat(Table.TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            // curStat follows the seat's own state, not tablestat.
            curStat = tseat.state;
            switch (tseat.state)
            {
                case TableState.STAT_INIT:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    TuoguanHandler(false);
                    break;
                // Unlike UpdateState, a ready seat is only cleared here, and the ready panel is
                // not shown.
                case TableState.STAT_SEAT_READY:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    TuoguanHandler(false);
                    break;
                case TableState.STAT_PLAYCARD:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    switch (tablestat)
                    {
                        // Call phase: if this seat is the one to act, the call panel opens with
                        // time 10. Otherwise the seat's earlier answer is shown: call2 in grab
                        // mode, call in score mode.
                        case TableState.STAT_CALL:
                        {
                            if (FriendJingdianManager.Instance.tableInfo.stat.nowop == FriendJingdianManager.Instance.mySeatId)
                            {
                                OpreateCall(10);
                            }
                            else
                            {
                                if (FriendJingdianManager.Instance.callModeGrab)
                                {
                                    OutShowGrab(tseat.call2);
                                }
                                else
                                {
                                    OutShowCall(tseat.call);
                                }
                            }
                        }
                            break;
                        case TableState.STAT_STARTDOUBLE:
                        {
                            // A double value of 0 means this seat has not chosen yet, so the
                            // doubling panel opens with time 5. Any other value (1, 2 or 4) is
                            // shown as a label.
                            if (tseat.@double == 0)
                            {
                                OpreateStartJiabei(5);
                            }
                            else
                            {
                                OutShowJiabei(tseat.@double);
                            }
                        }
                            break;
                        default:
                        {
                            // True when no seat holds the top play (topseat 0) or the seat to act
                            // is also the top seat. Example: topseat 2 and nowop 2 gives true, so
                            // the seat may play freely.
                            var isnewround = FriendJingdianManager.Instance.tableInfo.stat.topseat == 0 || FriendJingdianManager.Instance.tableInfo.stat.topseat == FriendJingdianManager.Instance.tableInfo.stat.nowop;

                            if (FriendJingdianManager.Instance.tableInfo.stat.nowop == FriendJingdianManager.Instance.mySeatId)
                            {
                                // canCatchCardsServer of 0 selects the can't-afford panel, which
                                // has only a pass button.
                                OpreateNextCard(isnewround, 10, FriendJingdianManager.Instance.canCatchCardsServer);
                            }
                            else  //不是我出牌
                            {
                                if (isnewround)
                                {
                                    //不用考虑新的一轮的情况
                                }
                                else
                                {
                                    // This seat holds the top play, so its cards are rebuilt from
                                    // topcard in sorted order. The landlord mark is set on every
                                    // copy when this seat is the landlord.
                                    if (FriendJingdianManager.Instance.tableInfo.stat.topseat == FriendJingdianManager.Instance.mySeatId)
                                    {
                                        var incards = CardCommon.GetCardListSorted(FriendJingdianManager.Instance.tableInfo.stat.topcard, false);

                                        foreach (var cardinfo in incards)
                                        {
                                            var outcarditem = Instantiate(_cardPrefab_M, myOutCardsTran);
                                            outcarditem.transform.LocalNormalize();
                                            var cardcomp = outcarditem.AddComponent<UI.JDCardEndComponent>();
                                            cardcomp.SetCardInfoByServerNum(cardinfo.ServerNum);
                                            cardcomp.SetDizhuShow(FriendJingdianManager.Instance.dizhuSeatId == FriendJingdianManager.Instance.mySeatId);
                                        }
                                    }
                                    else if(FriendJingdianManager.Instance.tableInfo.stat.topseat == FriendJingdianManager.Instance.leftSeatId && FriendJingdianManager.Instance.tableInfo.stat
                                                .nowop == FriendJingdianManager.Instance.rightSeatId)
                                    {
                                        ShowOutOp(buchuTrans);
                                    }
                                }
                            }
                        }
                            break;
                    }

                    break;
            
            }
        }

        /// <summary>
        /// Lighter transition than UpdateByTableSeat. Init and seated clear everything. Ready
        /// resets the round-settlement flag, shows the ready panel and hides the clock. Playing
        /// only hides panels, leaving labels and out cards in place. Other states set only curStat.
        /// </summary>
        public void UpdateState(int state)
        {
            curStat = state;
            switch (state)
            {
                case TableState.STAT_INIT:
                case TableState.STAT_SEAT_SITED:
                    ShowOutOp(null);
                    ShowOp(null);
                    ClearOutCards();
                    TuoguanHandler(false);
                    break;
                case TableState.STAT_SEAT_READY:
                    FriendTableJiesuanManager.Instance.gameWinShowRoundJiesuan = false;
                    ShowOp(readyOp);
                    ShowOutOp(null);
                    naozhongObj.SetActive(false);
                    break;
                case TableState.STAT_PLAYCARD:
                    ShowOp(null);
                    break;
            }
        }

        /// <summary>
        /// Expects every child of the out-card area to carry JDCardEndComponent, as OutCardsHandler
        /// and UpdateByTableSeat create them. Any other child would make GetComponent return null
        /// and the call throw.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                var outcardcomp = myOutCardsTran.GetChild(i).GetComponent<UI.JDCardEndComponent>();
                outcardcomp.SetGrayShow(true);
            }
        }

        /// <summary>
        /// Shows this seat's play. islast marks the end-of-game reveal: it skips the state check,
        /// effects and voices, and draws the copies grayed. Each matching hand card is hidden as
        /// its copy is created.
        /// </summary>
        public void OutCardsHandler(List<int> outcards, List<DDZ.UI.JDCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType, bool islast = false)
        {
            string clipname = ""; // 声音文件名
        
            // Outside the playing state only the final reveal is drawn, so late play messages are
            // ignored.
            if (curStat != TableState.STAT_PLAYCARD && !islast)
            {
                return;
            }

            // Null or empty means a pass. A normal pass shows the pass label and a pass voice. For
            // the final reveal the labels are only cleared.
            if (outcards == null || outcards.Count == 0)
            {
                ShowOutOp(null);
                if (!islast)
                {
                    ShowOutOp(buchuTrans);
                    ShowOp(null);

                    // The voice clip depends on whether the left seat and this seat are the
                    // landlord, and on the cards being answered.
                    bool isPlayerNotLandLord = FriendJingdianManager.Instance.leftSeatId != FriendJingdianManager.Instance.dizhuSeatId;
                    bool isSelfNotLandLord = FriendJingdianManager.Instance.mySeatId != FriendJingdianManager.Instance.dizhuSeatId;
                    
                    clipname = TableVoiceHelper.YaoBuQi(FriendJingdianManager.Instance.myGender, isPlayerNotLandLord, FriendJingdianManager.Instance.topcards, isSelfNotLandLord);
                    if (clipname != null)
                    {
                        SoundMgr.Instance.PlayVoice(clipname);
                    }
                }
            }
            else
            {
                ShowOutOp(null);
                ShowOp(null);

                // Effects and sounds for special combinations. Other types get no effect here.
                if (!islast)
                {
                    // play cards effect
                    switch (outCardType)
                    {
                        case CardType.TYPE_SHUNZI:
                            JDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("shunzi");
                            break;
                        case CardType.TYPE_2345_LIANDUI:
                            JDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran);
                            SoundMgr.Instance.PlayVoice("liandui");
                            break;
                        case CardType.TYPE_PLANE:
                        case CardType.TYPE_PLANE_WITHKICKER:
                        case CardType.TYPE_PLANE_WITHPAIRKICKER:
                            // Plane and bomb effects are parented two levels above this seat.
                            // Straights, pairs and rocket positioning use fxUiPosTran.
                            JDTableFxCtrl.Instance.PlayFx("DDZ_Feiji/DDZ_Feiji.prefab", transform.parent.parent);
                            SoundMgr.Instance.PlayVoice("plane");
                            break;
                        case CardType.TYPE_BOMB:
                            JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D(1001, transform.parent.parent);
                            SoundMgr.Instance.PlayVoice("bomb");
                            break;
                        case CardType.TYPE_ROCKET:
                            JDTableFxCtrl.Instance.PlayFx_PlayCardRocket2D(fxUiPosTran, transform.parent.parent);
                            SoundMgr.Instance.PlayVoice("rocket");
                            break;
                    }
                }
                
                // Cards are sorted, turned into server numbers, and then reordered for kicker
                // combinations by OutCardsDoubleSort, so the display order can differ from plain
                // sorted order.
                var outsortcards = CardCommon.GetCardListSorted(outcards, false);
                var servernumlist = new List<int>();
                for (int i = 0; i < outsortcards.Count; i++)
                {
                    servernumlist.Add(outsortcards[i].ServerNum);
                }

                servernumlist = OutCardsDoubleSort(servernumlist, outCardType);

                // For each played number, every hand card with the same cardnum gets a copy and is
                // hidden. A number missing from mycardslist draws nothing.
                foreach (var n in servernumlist)
                {
                    foreach (var card in mycardslist)
                    {
                        if (n == card.cardnum)
                        {
                            var outcarditem = Instantiate(_cardPrefab_M, myOutCardsTran);
                            outcarditem.transform.LocalNormalize();
                            var cardcomp = outcarditem.AddComponent<UI.JDCardEndComponent>();
                            cardcomp.SetCardInfoByServerNum(n);
                            cardcomp.SetDizhuShow(false);
                            cardcomp.SetGrayShow(islast);
                            card.gameObject.SetActive(false);
                        }
                    }
                }

                // Only the last copy carries the landlord mark, unlike the reconnect path in
                // UpdateByTableSeat, which marks every card.
                if (myOutCardsTran.childCount > 0)
                {
                    myOutCardsTran.GetChild(myOutCardsTran.childCount - 1).GetComponent<UI.JDCardEndComponent>().SetDizhuShow(FriendJingdianManager.Instance.dizhuSeatId == FriendJingdianManager.Instance.mySeatId);
                }

                // Stops earlier tweens on this transform so a new play does not stack scale or
                // move tweens on top of the previous ones.
                myOutCardsTran.DOKill();

                var canvasGroup = CommonTools.GetOrAddComponent<CanvasGroup>(myOutCardsTran.gameObject);
                canvasGroup.alpha = 0f;
                // Pop-in: the area starts invisible at scale 1.08. It fades in over 0.035, shrinks
                // to OutCardNarrowScale over 0.035, then returns to scale 1 over 0.1.
                myOutCardsTran.transform.localScale = new Vector3(1.08f, 1.08f, 1.08f);
                canvasGroup.DOFade(1, 0.035f);
                myOutCardsTran.DOScale(TableManager.Instance.OutCardNarrowScale, 0.035f).SetEase(Ease.OutQuad).onComplete = () =>
                {
                    myOutCardsTran.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutQuad);
                };
                
                // Small bob: moves up 4 local units over 0.035 and back to the captured start y
                // over 0.1.
                var initPosY = myOutCardsTran.transform.localPosition.y;
                var destY = myOutCardsTran.transform.localPosition.y + 4;
                 myOutCardsTran.DOLocalMoveY(destY, 0.035f).SetEase(Ease.Linear).onComplete = () =>
                {
                    myOutCardsTran.DOLocalMoveY(initPosY,0.1f).SetEase(Ease.Linear);
                };

                // A free play uses the ChuPai voice. Beating another play uses GuanPai, which also
                // gets the top cards and the landlord flags.
                if (!islast)
                {
                    if (FriendJingdianManager.Instance.isNewRound)
                    {
                        clipname = TableVoiceHelper.ChuPai(FriendJingdianManager.Instance.myGender, outcards, outCardType);
                        if (clipname != null)
                        {
                            SoundMgr.Instance.PlayVoice(clipname);
                        }
                    }
                    else
                    {
                        bool isPlayerNotLandLord = FriendJingdianManager.Instance.leftSeatId != FriendJingdianManager.Instance.dizhuSeatId;
                        bool isSelfNotLandLord = FriendJingdianManager.Instance.mySeatId != FriendJingdianManager.Instance.dizhuSeatId;
                        
                        clipname = TableVoiceHelper.GuanPai(FriendJingdianManager.Instance.myGender, isPlayerNotLandLord,
                            FriendJingdianManager.Instance.topcards, isSelfNotLandLord, outcards, outCardType);
                        if (clipname != null)
                        {
                            SoundMgr.Instance.PlayVoice(clipname);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Shows the decision panel for the call phase. In grab mode it shows the grab panel once
        /// calledGrab is set, otherwise the call panel. In score mode it activates the gray
        /// overlays for scores at or below called; for example called 2 turns on the overlays for 1
        /// and 2.
        /// </summary>
        public void OpreateCall(int selfOpTime)
        {
            if (FriendJingdianManager.Instance.callModeGrab)
            {
                if (FriendJingdianManager.Instance.calledGrab)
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
                call1GrayGo.SetActive(FriendJingdianManager.Instance.called >= 1);
                call2GrayGo.SetActive(FriendJingdianManager.Instance.called >= 2);

                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }
            // Labels are cleared before the countdown starts, so an earlier answer is not left
            // visible beside the panel.
            ShowOutOp(null);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Maps a call score to its label. Scores outside 0 to 3 hide the panel but leave the
        /// labels as they were.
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
        /// calledGrab switches between the grab labels (no grab / grab) and the call labels (no
        /// call / call). Values other than 0 or 1 leave the labels unchanged.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOp(null);
            if (FriendJingdianManager.Instance.calledGrab)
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
        /// Opens the doubling panel with its own clock anchor and starts the countdown. Callers in
        /// this class pass 5.
        /// </summary>
        public void OpreateStartJiabei(int selfOpTime)
        {
            ShowOp(multiplyOp);
            SetClockParent(multiplyOpClockTrans);
            ShowOutOp(null);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Accepts the same multipliers the doubling buttons send: 1, 2 and 4. Other values only
        /// hide the panel.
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
        /// Closes the doubling phase by hiding both the panel and the label.
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOp(null);
            ShowOutOp(null);
        }
        
        /// <summary>
        /// Chooses the play panel. A new round uses the panel without a pass button. Otherwise
        /// canCatchCards 0 gives the can't-afford panel and any other value the panel with pass,
        /// hint and play.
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
        /// Only the kicker combinations are reordered, through DDZJDCardHelper. Every other type
        /// returns the input list itself, not a copy.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> result = new List<int>();
            switch (outCardType)
            {
                case CardType.TYPE_TRIAL_WITHKICKER:
                case CardType.TYPE_TRIAL_WITHPAIRKICKER:
                case CardType.TYPE_PLANE_WITHKICKER:
                    result = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case CardType.TYPE_PLANE_WITHPAIRKICKER:
                    result = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case CardType.TYPE_SIDAI:
                case CardType.TYPE_SIDAIDUI:
                    result = DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    result = outsortcards;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Activates only the child equal to curOp, so null hides every panel. Each call also
        /// raises UI_TABLE_YBQ_BTN_SHOW_CHANGE with 1 when the can't-afford panel is shown and 0
        /// otherwise.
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
            
            int n = curOp == cantAffordOp ? 1 : 0;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, n);
        }

        /// <summary>
        /// Same one-active rule as ShowOp for the status labels, but no event is raised.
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
        /// Shows the clock and moves it under the given anchor. It keeps its current local y, and x
        /// and z are set to 0 so it centres on the anchor.
        /// </summary>
        void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            naozhongObj.transform.SetParent(parent);
            float posy = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, posy);
        }

        /// <summary>
        /// Shows or hides only the cancel-robot button. It sends nothing.
        /// </summary>
        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }

        /// <summary>
        /// Plays the card-count warning only for 1 or 2 cards, and only when the count differs from
        /// the last one seen. Example: 2, 2, 1 plays twice; 2, 5, 2 also plays twice, because 5
        /// resets the saved count.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string baopai = TableVoiceHelper.BaoPai(FriendJingdianManager.Instance.myGender, num);
                    if (baopai != null)
                    {
                        SoundMgr.Instance.PlayVoice(baopai);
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
