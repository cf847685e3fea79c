/*
 * Drives the local player's seat panel in the match table UI. It shows one operation panel at a
 * time (calling, grabbing, doubling, playing, passing) with a shared countdown clock, and shows
 * one result marker (pass, double, score) in a second group. It lays out the cards this seat has
 * played, together with their effects and voice lines. Awake looks up every child by name, adds
 * and starts the TableClock, resets the panel and binds button listeners that send table messages
 * with the room, table and seat ids. Outside callers then call UpdateByTableSeat to rebuild from a
 * seat snapshot, or call the individual Opreate/OutShow/OutCardsHandler methods as live events
 * arrive.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using Newtonsoft.Json.Linq;
using DDZ.UI;

//比赛     我 
namespace DDZ
{
    /// <summary>
    /// MonoBehaviour for the local seat; the prefab hierarchy must contain every child name looked
    /// up in Awake, or the chained Find/GetComponent calls throw during Awake.
    /// </summary>
    public class MatchJDMyPlayerComment : MonoBehaviour
    {
        GameObject naozhongObj;
        Button tuoguanBtn;
        /// <summary>
        /// Parent of the played-card objects built by GenerateMyOutCards and OutCardsHandler;
        /// ClearOutCards and GrayOutAllCard walk its children.
        /// </summary>
        public Transform myOutCardsTran;
        Transform myoutCardEffTran;
        Transform fxUiPosTran;
        Transform ops;
        Transform callScoreOp;
        Button call0Btn;
        Button call1Btn;
        Button call2Btn;
        Button call3Btn;
        GameObject call1GrayGo;
        GameObject call2GrayGo;
        Transform callScoreOpClockTrans;
        Transform callDizhuOp;
        Button callBtn;
        Button notCallBtn;
        Transform callDizhuOpClockTrans;
        Transform grabDizhuOp;
        Button grabBtn;
        Button notGrabBtn;
        Transform grabDizhuOpClockTrans;
        Transform multiplyOp;
        Button jiabei1Btn;
        Button jiabei4Btn;
        Button sjiabeiGrayBtn;
        Button jiabei2Btn;
        Transform multiplyOpClockTrans;
        Transform activeOp;
        Button activeHintBtn;
        public Button activeOutCardBtn;
        Transform activeOpClockTrans;
        Transform unactiveOp;
        Button unactivePassBtn;
        public Button unactiveHintBtn;
        public Button unactiveOutCardBtn;
        Transform unactiveOpClockTrans;
        Transform cantAffordOp;
        Button cantAffordBtn;
        Transform cantAffordOpClockTrans;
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
        /// <summary>
        /// Countdown component added to the Clock object in Awake; Opreate* methods restart it
        /// after SetClockParent moves the clock under the chosen panel.
        /// </summary>
        public DDZ.UI.TableClock tableClock;

        /// <summary>
        /// Last seat state seen by UpdateState or UpdateByTableSeat; starts at -1, and
        /// OutCardsHandler acts only when it is 30 unless the islast flag is set.
        /// </summary>
        private int curStat = -1;

        /// <summary>
        /// Last remaining-card count passed to ShowLastCardsVoice, so a warning voice plays once
        /// for each count rather than on every update; starts at 0.
        /// </summary>
        private int localCardNumSave;

        /// <summary>
        /// Resolves all UI references first, because UpdateState(0) below calls ShowOp, ShowOutOp,
        /// ClearOutCards and TuoguanHandler, which need ops, outOps, myOutCardsTran and tuoguanBtn
        /// to be assigned already.
        /// </summary>
        private void Awake()
        {
            // Every child of OpParent is one operation panel; ShowOp toggles these children by
            // identity, so a panel added here must also be a direct child of OpParent.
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

            // The cancel-robot button and the shared alarm clock sit directly under this seat, not
            // inside any panel, until SetClockParent reparents the clock.
            tuoguanBtn = this.transform.Find("BtnCancelRobot").GetComponent<Button>();
            naozhongObj = this.transform.Find("Clock").gameObject;
            // Init runs right after the component is added, so later PlayCountdown calls always
            // find an initialised clock.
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
            myoutCardEffTran = this.transform.Find("outCardEff");
            // The effect anchor is looked up two levels above this seat, so the seat must sit
            // under a parent whose parent contains BottomParent/FxUiPos_My.
            fxUiPosTran = this.transform.parent.parent.transform.Find("BottomParent/FxUiPos_My");
            // The clock stays hidden until an Opreate* method calls SetClockParent, which shows it
            // again.
            naozhongObj.gameObject.SetActive(false);
            UpdateState(0);
            RegisterBtnsFunc();
        }

        /// <summary>
        /// Each listener plays a click sound and sends one server message for this room, table and
        /// seat; the UI is not changed here and waits for the server's reply.
        /// </summary>
        void RegisterBtnsFunc()
        {
            call0Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                // Score calling sends the score itself (0 to 3) through the same CardCall message
                // that the call and grab buttons below use with 0 or 1.
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);
            });

            call1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);
            });

            call2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(2, RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);
            });

            call3Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(3, RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);
            });

            jiabei1Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_JiaBei(1, RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);
            });

            jiabei2Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_JiaBei(2, RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);
            });

            jiabei4Btn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                // Super doubling (4) is sent only while at least one of the two allowances is
                // positive; otherwise the button opens the YueKaMgr table view and sends nothing.
                if (MatchTableManager.Instance.myJiabeiInfo.sjb_day > 0 || MatchTableManager.Instance.myJiabeiInfo.sjb_count > 0)
                {
                    TableMsgSender.Instance.SendMsg_JiaBei(4, RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);
                }
                else
                {
                    YueKaMgr.Instance.TableOpenView();
                }
            });

            unactivePassBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                // Passing is sent as a play with an empty card list, together with the current
                // ccrc value from the table manager; cantAffordBtn below sends the same message.
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId, MatchTableManager.Instance.ccrc);
            });

            cantAffordBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_PlayCard(new List<int>(), RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId, MatchTableManager.Instance.ccrc);
            });

            callBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                // In grab mode both the call and the grab button send 1, and both refusals send 0;
                // the server tells them apart, not this class.
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);

            });

            notCallBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);
            });

            grabBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CardCall(1, RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);
            });

            notGrabBtn.onClick.AddListener(() =>
            {
                TableMsgSender.Instance.SendMsg_CardCall(0, RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);
            });

            tuoguanBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                TableMsgSender.Instance.SendMsg_CancelRobot(RoomMgr.Instance.curRoomId, MatchTableManager.Instance.tableInfo.tableId, MatchTableManager.Instance.mySeatId);
            });
        }

        /// <summary>
        /// Hides all result markers and removes every played card. Each child is deactivated first,
        /// so it vanishes at once, because Unity's Destroy only takes effect at the end of the
        /// frame.
        /// </summary>
        public void ClearOutCards()
        {
            ShowOutOp(null);
            // childCount does not change during the loop, because Destroy is deferred, so the
            // index walk reaches every child.
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                GameObject child = myOutCardsTran.GetChild(i).gameObject;
                child.SetActive(false);
                Destroy(child);
            }
        }
        /// <summary>
        /// 初始化进入房间时的出牌
        /// </summary>
        /// <param name="_cardPrefab_M"></param>
        /// <param name="myoutcardslist"></param>
        public void GenerateMyOutCards(GameObject _cardPrefab_M, List<CardInfo> myoutcardslist)
        {
            // The count is read now, but the list is indexed inside the delayed callback, so the
            // caller must not shrink it during the 1/30 s wait.
            var outCardCount = myoutcardslist.Count;
            DG.Tweening.Sequence seq = DOTween.Sequence();
            // The rebuild waits one 30th of a second in a DOTween sequence, then clears and
            // recreates the cards in a single callback.
            seq.AppendInterval(1f / 30f);
            seq.AppendCallback(() =>
            {
                ClearOutCards();
                for (int i = 0; i < outCardCount; i++)
                {
                    GameObject card = Instantiate(_cardPrefab_M, myOutCardsTran);
                    card.transform.LocalNormalize();
                    var jdCardEndComScr = card.AddComponent<JDCardEndComponent>();
                    jdCardEndComScr.SetCardInfoByServerNum(myoutcardslist[i].ServerNum);
                    // Unlike OutCardsHandler, which marks only the last card, every card rebuilt
                    // here gets the landlord mark when this seat is the landlord.
                    jdCardEndComScr.SetDizhuShow(MatchTableManager.Instance.dizhuSeatId == MatchTableManager.Instance.mySeatId);
                }
            });
        }

        /// <summary>
        /// Rebuilds the whole panel from a seat snapshot, for example after entering or rejoining a
        /// room. The seat state chooses between a reset (0, 20) and in-game (30); tablestat picks
        /// the phase: 15 calling, 18 doubling, anything else playing.
        /// </summary>
        public void UpdateByTableSeat(DDZ.Table.TableSeat tseat, int tablestat, GameObject _cardPrefab_M)
        {
            // Stored first so that OutCardsHandler's state-30 check sees the snapshot's state.
            curStat = tseat.state;
            switch (tseat.state)
            {
                // States 0 and 20 fall through to the same reset, which also hides the
                // cancel-robot button; states other than 0, 20 and 30 change nothing beyond
                // curStat.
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
                    // Calling phase: on this seat's turn the call panel reopens with a 10-second
                    // clock; otherwise the marker for this seat's earlier answer is shown, read
                    // from call2 in grab mode or from call in score mode.
                    if (tablestat == 15)
                    {
                        if (MatchTableManager.Instance.tableInfo.stat.nowop == MatchTableManager.Instance.mySeatId)
                        {
                            OpreateCall(10);
                        }
                        else
                        {
                            if (MatchTableManager.Instance.callModeGrab)
                            {
                                OutShowGrab(tseat.call2);
                            }
                            else
                            {
                                OutShowCall(tseat.call);
                            }
                        }
                    }
                    else if (tablestat == 18)
                    {
                        // Doubling phase: a double value of 0 reopens the doubling panel with a
                        // 5-second clock; any other value shows the marker chosen by
                        // OutShowJiabei.
                        if (tseat.@double == 0)  //还没有加倍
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
                        //出牌相关回合
                        bool isNewRound = MatchTableManager.Instance.tableInfo.stat.topseat == 0 || MatchTableManager.Instance.tableInfo.stat.topseat == MatchTableManager.Instance.tableInfo.stat.nowop;
                        // The round is new when no one holds the top play (topseat 0) or the turn
                        // has come back to the top player, e.g. topseat 2 and nowop 2. On this
                        // seat's turn that flag chooses between the must-play and the may-pass
                        // panels.
                        if (MatchTableManager.Instance.tableInfo.stat.nowop == MatchTableManager.Instance.mySeatId)
                        {
                            OpreateNextCard(isNewRound, 10, MatchTableManager.Instance.canCatchCardsServer);
                        }
                        else
                        {
                            // A new round shows nothing when it is not this seat's turn, since the
                            // table has been cleared of played cards.
                            if (!isNewRound)
                            {
                                if (MatchTableManager.Instance.tableInfo.stat.topseat == MatchTableManager.Instance.mySeatId)
                                {
                                    // This seat holds the current top play, so its played cards
                                    // are rebuilt from the table's topcard list through the
                                    // delayed rebuild.
                                    List<CardInfo> cardInfoList = CardCommon.GetCardListSorted(MatchTableManager.Instance.tableInfo.stat.topcard, false);
                                    GenerateMyOutCards(_cardPrefab_M, cardInfoList);
                                }
                                else
                                {
                                    // The pass marker is shown, and a pass counted, only when the
                                    // top play is the left seat's and the turn sits with the right
                                    // seat.
                                    if (MatchTableManager.Instance.tableInfo.stat.topseat == MatchTableManager.Instance.leftSeatId && MatchTableManager.Instance.tableInfo.stat.nowop == MatchTableManager.Instance.rightSeatId)
                                    {
                                        ShowOutOp(buchuTrans);
                                        MatchTableManager.Instance.gameFinishGaInfo.AddPassNum(1001);
                                    }
                                }
                            }
                        }

                    }
                    break;
            }
        }

        /// <summary>
        /// Lighter reset used by live state changes: 0 clears everything and hides the cancel-robot
        /// button; 20 hides both panel groups and the clock but keeps played cards; other values
        /// only update curStat.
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
                default:
                    break;
            }
        }

        /// <summary>
        /// Marks every played card gray; each child of myOutCardsTran must carry a
        /// JDCardEndComponent, as the two builders in this class add.
        /// </summary>
        public void GrayOutAllCard()
        {
            for (int i = 0; i < myOutCardsTran.childCount; i++)
            {
                var jdCardEndComp = myOutCardsTran.GetChild(i).GetComponent<JDCardEndComponent>();
                jdCardEndComp.SetGrayShow(true);
            }
        }

        //显示出牌动画
        public void OutCardsHandler(List<int> outcards, List<JDCardEndgameClickable> mycardslist, GameObject _cardPrefab_M, int outCardType, int outBombType, bool islast = false, Transform lastSeat = null, MatchJDHeadPlayerInfo headPlayerInfo = null, List<int> handsCards = null)
        {
            // Handles this seat's play or pass. A null or empty list means pass; otherwise the
            // cards are sorted, moved from the hand into myOutCardsTran and animated. islast marks
            // the final showing at game end: it skips markers, counters, effects and voices but
            // still draws the cards, grayed.
            string voiceName = "";
            // Live plays are ignored unless the seat is in state 30; the islast call is let
            // through in any state.
            if (curStat != 30 && islast == false) return;

			bool showShoot=false;
            // On a pass, the old markers are hidden; outside the final showing the pass marker is
            // shown, a pass is counted, the panels close and a can't-beat voice is chosen.
            if (outcards == null || outcards.Count == 0)    //不要
            {
                ShowOutOp(null);
                if (islast == false)       //结束的那一轮不显示（因为没办法判断）
                {
                    ShowOutOp(buchuTrans);
                    MatchTableManager.Instance.gameFinishGaInfo.AddPassNum(1001);
                    ShowOp(null);

                    // isMyLeftDizhu is true when the left seat is not the landlord, and
                    // isMyRightDizhu is true when this seat is not the landlord; both go to the
                    // voice helper together with the current top cards.
                    bool isMyLeftDizhu = (MatchTableManager.Instance.leftSeatId != MatchTableManager.Instance.dizhuSeatId);
                    bool isMyRightDizhu = (MatchTableManager.Instance.mySeatId != MatchTableManager.Instance.dizhuSeatId);
                    voiceName = TableVoiceHelper.YaoBuQi(MatchTableManager.Instance.myGender, isMyLeftDizhu, MatchTableManager.Instance.topcards, isMyRightDizhu);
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
                if (islast == false)       //结束的那一轮不显示（因为没办法判断）
                {
                    // Card types 6 to 10 set showShoot, which is passed on to the card animation;
                    // 13 and 14 pass the bomb flag instead.
                    if (outCardType == 6)
                    {
                        showShoot=true;
                        JDTableFxCtrl.Instance.PlayFx("ShunziEff/ShunZi.prefab", fxUiPosTran, 3f);
                        SoundMgr.Instance.PlayVoice("shunzi");
                    }
                    else if (outCardType == 7)
                    {
                        showShoot=true;
                        JDTableFxCtrl.Instance.PlayFx("LianduiEff/Liandui.prefab", fxUiPosTran, 3f);
                        SoundMgr.Instance.PlayVoice("liandui");

                    }
                    else if (outCardType == 8 || outCardType == 9 || outCardType == 10)
                    {
                        showShoot=true;
                        MatchTableManager.Instance.gameFinishGaInfo.AddPlanNum(1001);
                        // The plane effect and its voice start 0.6 s later through
                        // GameCommon.DelayExecute, while the count is recorded at once.
                        GameCommon.DelayExecute(0.6f, (_) =>
                        {
                            SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji2"));
                            JDTableFxCtrl.Instance.PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("feiji"), transform.parent.parent.transform.Find("BottomParent/FxPai"), 3f);
                        });
                    }
                    else if (outCardType == 13)
                    {
                        // For a bomb, gameFinishGaInfo decides by outBombType whether it goes to
                        // the special bomb counter or the plain bomb counter.
                        if (MatchTableManager.Instance.gameFinishGaInfo.IsGogogoSpecialBombType(outBombType))
                        {
                            MatchTableManager.Instance.gameFinishGaInfo.AddGogogoBombNum(1001, outBombType);
                        }
                        else
                        {
                            MatchTableManager.Instance.gameFinishGaInfo.AddBombNum(1001);
                        }
                        // The bomb effect is played under BottomParent/FxPai and is given the
                        // previous seat's transform and the head info passed in by the caller.
                        JDTableFxCtrl.Instance.PlayFx_PlayCardBomb2D_Match(1001, this.transform.parent.parent.Find("BottomParent/FxPai"), outBombType, lastSeat, headPlayerInfo);
                    }
                    else if (outCardType == 14)
                    {
                        // Type 14 is also counted through AddBombNum, and its effect starts at the
                        // seat's effect anchor and is shown under FxPai.
                        MatchTableManager.Instance.gameFinishGaInfo.AddBombNum(1001);
                        JDTableFxCtrl.Instance.New_PlayFx_PlayCardRocket2D(fxUiPosTran, transform.parent.parent.transform.Find("BottomParent/FxPai"), true);
                    }
                }

                // The cards are sorted through CardCommon first, and only their server numbers are
                // kept, so that OutCardsDoubleSort can reorder by card type.
                List<CardInfo> outcardinfolist = CardCommon.GetCardListSorted(outcards, false);
                List<int> outcardServerNumList = new List<int>();
                for (int i = 0; i < outcardinfolist.Count; i++)
                {
                    outcardServerNumList.Add(outcardinfolist[i].ServerNum);
                }

                #region 根据牌型排序
                // Types with attached cards are reordered so the main group comes before the
                // attached cards; other types keep the sorted order.
                outcardServerNumList = OutCardsDoubleSort(outcardServerNumList, outCardType);
                #endregion

                List<JDCardEndgameClickable> endgameMyCardList = new List<JDCardEndgameClickable>();

                // For each played number, the hand is searched for matching cards, and each match
                // is cloned into the played area and hidden in the hand. A number with no matching
                // hand card adds nothing.
                foreach (var cardnum in outcardServerNumList)
                {

                    foreach (var card in mycardslist)
                    {
                        if (cardnum == card.cardnum)
                        {
                            endgameMyCardList.Add(card);
                            GameObject newcardgo = Instantiate(_cardPrefab_M, myOutCardsTran);
                            newcardgo.transform.LocalNormalize();
                            JDCardEndComponent comp = newcardgo.AddComponent<JDCardEndComponent>();
                            comp.SetCardInfoByServerNum(cardnum);
                            // Each card starts without the landlord mark; after the loop only the
                            // last card gets it. During the final showing the cards are grayed.
                            comp.SetDizhuShow(false);
                            comp.SetGrayShow(islast);
                            card.gameObject.SetActive(false);
                        }
                    }
                }
                // Only the last card shows the landlord mark, and only when this seat is the
                // landlord; an empty result skips this step.
                if (myOutCardsTran.childCount > 0)
                {
                    myOutCardsTran.GetChild(myOutCardsTran.childCount - 1).GetComponent<DDZ.UI.JDCardEndComponent>().SetDizhuShow(MatchTableManager.Instance.dizhuSeatId == MatchTableManager.Instance.mySeatId);
                }

                // The animation's last-hand flag is true only when the caller passes a hand list
                // that is now empty; a null list counts as not last.
                bool isLast = (handsCards != null && handsCards.Count < 1) ? true : false;
                // The fixed offset and the "selfSeat" key are passed to the shared card animation,
                // together with the built cards and the effect parent.
                MonoSingleton<DDZTableCardEff>.Instance.ShowOutCardAni(isLast, outCardType == 13 || outCardType == 14
                    , new Vector3(-1f, 20.5f, 0), myOutCardsTran, myoutCardEffTran, outcards,"selfSeat",showShoot);

                if (islast == false)    //结束的那一轮不显示（因为没办法判断）
                {
                    // The voice depends on isNewRound in the table manager: a round opener gets
                    // the ChuPai voice, and a play that beats the top cards gets the GuanPai
                    // voice.
                    if (MatchTableManager.Instance.isNewRound)
                    {
                        voiceName = TableVoiceHelper.ChuPai(MatchTableManager.Instance.myGender, outcards, outCardType, outBombType);
                        if (voiceName != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceName);
                        }
                    }
                    else
                    {
                        bool isMyLeftDizhu = (MatchTableManager.Instance.leftSeatId != MatchTableManager.Instance.dizhuSeatId);
                        bool isMyRightDizhu = (MatchTableManager.Instance.mySeatId != MatchTableManager.Instance.dizhuSeatId);
                        // This takes the same landlord flags as the pass voice above, with the
                        // played cards, their type and a fixed 0 as the last argument.
                        voiceName = TableVoiceHelper.GuanPai(MatchTableManager.Instance.myGender, isMyLeftDizhu, MatchTableManager.Instance.topcards, isMyRightDizhu, outcards, outCardType, 0);
                        if (voiceName != null)
                        {
                            SoundMgr.Instance.PlayVoice(voiceName);
                        }
                    }
                }
            }
        }

        //显示操作动作
        public void OpreateCall(int selfOpTime)
        {
            // In grab mode, calledGrab selects the grab panel over the call panel. Score mode
            // grays out the 1 and 2 score buttons already called, e.g. called = 1 grays out only
            // the 1 button, and called = 2 grays out both.
            if (MatchTableManager.Instance.callModeGrab)
            {
                if (MatchTableManager.Instance.calledGrab)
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
                call1GrayGo.SetActive(MatchTableManager.Instance.called >= 1);
                call2GrayGo.SetActive(MatchTableManager.Instance.called >= 2);

                ShowOp(callScoreOp);
                SetClockParent(callScoreOpClockTrans);
            }

            // The panel change, the result-marker reset and the restart of the clock for
            // selfOpTime seconds are shared by all modes.
            ShowOutOp(null);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Shows the marker for a called score 0 to 3; other values only close the panel and leave
        /// the previous marker showing.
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
        /// Uses calledGrab again to tell the phase: 0 or 1 map to the no-grab and grab markers, or
        /// else to the no-call and call markers; other values only close the panel.
        /// </summary>
        public void OutShowGrab(int callScore)
        {
            ShowOp(null);
            if (MatchTableManager.Instance.calledGrab)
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
        /// Prepares the super-double button from the allowance data, then opens the doubling panel
        /// with the clock for selfOpTime seconds.
        /// </summary>
        public void OpreateStartJiabei(int selfOpTime)
        {
            Transform countBgTrans = jiabei4Btn.transform.Find("countBg");
            int count = MatchTableManager.Instance.myJiabeiInfo.sjb_count;
            int day = MatchTableManager.Instance.myJiabeiInfo.sjb_day;
            // The count badge is shown when either allowance is positive; day > 0 shows the
            // unlimited text ahead of any count.
            countBgTrans.gameObject.SetActiveEx(count>0 || day>0);
            if (day > 0)
            {
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = "无限";
            }
            else if (count > 0)
            {
                // The shown count is capped, e.g. 1500 shows as 999 with the round suffix; the
                // stored allowance is not changed.
                if (count>999)
                {
                    count = 999;
                }
                jiabei4Btn.transform.Find("countBg/count").GetComponent<Text>().text = count.ToString() + "局";
            }

            Transform getSjbTips = jiabei4Btn.transform.Find("tips");
            // With no allowance, the tip shows the get text and hides its icon; the button then
            // opens the YueKaMgr view, as set up in RegisterBtnsFunc.
            if (day <= 0 && count <= 0)
            {
                getSjbTips.gameObject.SetActiveEx(true);
                jiabei4Btn.transform.Find("tips/bg/icon").gameObject.SetActiveEx(false);
                jiabei4Btn.transform.Find("tips/bg/txt_tips").GetComponent<Text>().text = "获取";
            }
            else
            {
                getSjbTips.gameObject.SetActiveEx(false);
            }

            ShowOp(multiplyOp);
            SetClockParent(multiplyOpClockTrans);
            ShowOutOp(null);
            tableClock.PlayCountdown(DateTime.Now, selfOpTime);
        }

        /// <summary>
        /// Maps the double value 1, 2 or 4, the same values the doubling buttons send, to its
        /// marker; other values only close the panel.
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
        /// Closes both the operation panel and the result marker once doubling is over; the clock's
        /// visibility is left as it is.
        /// </summary>
        public void JiabeiEnd()
        {
            ShowOp(null);
            ShowOutOp(null);
        }

        /// <summary>
        /// Opens the play panel for this seat's turn. A new round gets the panel without pass;
        /// otherwise canCatchCards of 0 opens the can't-beat panel and any other value opens the
        /// normal pass/hint/play panel.
        /// </summary>
        public void OpreateNextCard(bool newRound, int selfOpTime, int canCatchCards)    //操作出牌
        {
            ShowOutOp(null);
            if (newRound)
            {
                ShowOp(activeOp);
                SetClockParent(activeOpClockTrans);
            }
            else
            {
                // Only the can't-beat panel raises UI_TABLE_CANT_AFFORD, so other listeners can
                // react to a turn that can only pass.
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
        /// Reorders played numbers for display according to the card type; for types not listed it
        /// returns the input list itself, not a copy.
        /// </summary>
        private List<int> OutCardsDoubleSort(List<int> outsortcards, int outCardType)
        {
            List<int> outCardsList = new List<int>();
            switch (outCardType)
            {
                // Types 4, 5 and 9 go through SortSandai, 10 through SortFeijiWithPair, and 11 and
                // 12 through SortSidai.
                case 4:
                case 5:
                case 9:
                    outCardsList = DDZJDCardHelper.SortSandai(outsortcards);
                    break;
                case 10:
                    outCardsList = DDZJDCardHelper.SortFeijiWithPair(outsortcards);
                    break;
                case 11:
                case 12:
                    outCardsList = DDZJDCardHelper.SortSidai(outsortcards);
                    break;
                default:
                    outCardsList = outsortcards;
                    break;

            }
            return outCardsList;
        }

        /// <summary>
        /// Activates the child of OpParent equal to curOp and deactivates all others, so null hides
        /// every panel. Every call also sends an event with 1 when the can't-beat panel is the one
        /// shown and 0 otherwise.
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

            var colorType = (curOp == cantAffordOp) ? 1 : 0;
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_YBQ_BTN_SHOW_CHANGE, colorType);
        }

        /// <summary>
        /// Same exclusive toggle for the result markers under OutOps; null hides them all.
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
        /// Moves the single clock into the chosen panel's Clock anchor and shows it, so it hides
        /// and shows with that panel.
        /// </summary>
        private void SetClockParent(Transform parent)
        {
            naozhongObj.SetActive(true);
            // SetParent keeps the world position by default, so the local y read next is the
            // clock's old height in the new parent; x and z are then set to 0 to centre it.
            naozhongObj.transform.SetParent(parent);
            float height = naozhongObj.transform.localPosition.y;
            naozhongObj.transform.localPosition = new Vector3(0, height, 0);
        }

        /// <summary>
        /// The cancel-robot button is shown only while the seat is in auto-play; reset paths call
        /// this with false.
        /// </summary>
        public void TuoguanHandler(bool tuoguan)
        {
            tuoguanBtn.gameObject.SetActive(tuoguan);
        }

        /// <summary>
        /// Plays the remaining-cards warning only for counts 1 and 2, and only when the count
        /// differs from the last one saved. For example 3, 2, 2, 1 plays for 2 and then 1; any
        /// other count is saved too, so a later 2 warns again.
        /// </summary>
        public void ShowLastCardsVoice(int num)
        {
            if (num > 0 && num < 3)
            {
                if (num != localCardNumSave)
                {
                    localCardNumSave = num;
                    string voiceName = TableVoiceHelper.BaoPai(MatchTableManager.Instance.myGender, num);
                    if (voiceName != null)
                    {
                        SoundMgr.Instance.PlayVoice(voiceName);
                    }
                }
            }
            else
            {
                // Counts outside 1 and 2 only update the saved value and play nothing.
                localCardNumSave = num;
            }
        }
    }
}
