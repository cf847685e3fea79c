/*
 * Turns queued server messages into table animations and state for the double-landlord table.
 * HandleMessage dequeues one message from the manager's actionList per call and routes it by Name
 * ("table_info" or "table_call"), then by ActionName. The handlers write shared round state into
 * the DLJingdianManager singleton: seat mapping, ccrc, landlord seats, top cards and multipliers.
 * Later handlers and the view components read that state. table_info must be handled before any
 * table_call, because every case reads tableInfo, tableseatDict and the seat ids it fills. canNext
 * keeps one handler's coroutines and timers from overlapping the next message.
 */
using DDZ;
using QFramework;
using System;
using System.Linq;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;
using UniFramework.Event;

namespace DDZ.UI
{
    public partial class UITableJD_DoubleLandlord : UITableBaseView
    {
        /// <summary>
        /// Drains at most one queued server message per call, and only while canNext is true.
        /// Handlers that start coroutines or delayed callbacks set canNext to false, which stalls
        /// the queue until something sets it back to true. Any branch that leaves canNext false
        /// without a path to re-enable it will freeze all later table messages.
        /// </summary>
        public void HandleMessage()
        {
            // An empty queue or a blocked canNext makes this a no-op. The method must be polled
            // repeatedly, for example every frame, for messages to flow.
            if (MonoSingleton<DLJingdianManager>.Instance.actionList.Count > 0 && canNext)
            {
                // The message leaves the queue before it is handled. If a handler throws, the
                // message is not handled again.
                TMsgBody msg = MonoSingleton<DLJingdianManager>.Instance.actionList.Dequeue();
                // Any name other than table_info or table_call is dequeued and dropped without
                // changing canNext.
                if (msg.Name.Equals("table_info"))
                {
                    // Marks the client as inside a table and blocks the queue until
                    // TableinfoHandler finishes. inQuene is cleared so the manager stops treating
                    // the client as waiting in a match queue.
                    MonoSingleton<DLJingdianManager>.Instance.innerTable = 1;
                    canNext = false;
                    MonoSingleton<DLJingdianManager>.Instance.inQuene = false;
                    // The payload cast must match the message name. A different registerObj type
                    // throws InvalidCastException.
                    var result = ((TableInfoPackage)msg.registerObj).result;
                    // The background template is switched by tableKindId before any seat data is
                    // set.
                    EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHANGE_TABLE_BG_TEMP, result.tableKindId);
                    // A missing config or a warningCount below 1 falls back to 2. With the
                    // fallback, the low-cards music starts once a player holds 1 or 2 cards.
                    if (result.config == null || result.config.warningCount < 1)
                    {
                        MonoSingleton<DLJingdianManager>.Instance.showSpecialBgMusicThreshold = 2;
                    }
                    else
                    {
                        MonoSingleton<DLJingdianManager>.Instance.showSpecialBgMusicThreshold = result.config.warningCount;
                    }
                    // Stored before the seat dictionary is built, because the code below reads
                    // tableInfo.seat1 to seat3 through the manager.
                    MonoSingleton<DLJingdianManager>.Instance.tableInfo = result;
                    // Only anchor-defence tables carry defenceInfo. Its presence switches the
                    // background here and suppresses bid prompts and call handling later.
                    if (result.defenceInfo != null)
                    {
                        // The room and anchor ids are stored for the defence manager before the
                        // background changes.
                        DefendingAnchorMgr.Instance.roomId = result.defenceInfo.roomId;
                        DefendingAnchorMgr.Instance.anchorId = result.defenceInfo.anchorId;

                        // The null-conditional skips the background change when no background view
                        // is open.
                        MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIBackgroundView>()
                            ?.ChangeBgToDefendingAnchorTable();
                    }

                    // The table background setting gets true only on defence tables.
                    MonoSingleton<UISettingMgr>.Instance.RefreshTableBg(result.defenceInfo != null);

                    // Both competition managers track the room id of the current table.
                    AnchorCompetitionMgr.Instance.curRoomId = result.roomId;
                    NewYearCompetitionMgr.Instance.curRoomId = result.roomId;
                    // Clears the replay data left over from the previous table.
                    MonoSingleton<DLJingdianManager>.Instance.videoRankData = null;// 清空该桌子的录像信息
                    // grab == 1 selects grab-the-landlord bidding, and any other value selects
                    // point calling. The "call" branch picks its voice lines and panels from this
                    // flag. A missing config selects point calling.
                    MonoSingleton<DLJingdianManager>.Instance.callModeGrab = result.config != null && result.config.grab == 1;
                    // Keeps the first jiabei entry whose userId matches the local user. If nothing
                    // matches, myJiabeiInfo keeps its earlier value.
                    for (int i = 0; i < result.jiabeiInfo.Count; i++)
                    {
                        if (result.jiabeiInfo[i].userId == UserData.Instance.userId)
                        {
                            MonoSingleton<DLJingdianManager>.Instance.myJiabeiInfo = result.jiabeiInfo[i];
                            break;
                        }
                    }

                    // Rebuilt on every table_info so seat ids 1..3 always map to the current
                    // seats. The left and right lookups below index this dictionary directly.
                    MonoSingleton<DLJingdianManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    // A new dictionary is created each time, so Add never meets a duplicate key.
                    MonoSingleton<DLJingdianManager>.Instance.tableseatDict.Add(1, MonoSingleton<DLJingdianManager>.Instance.tableInfo.seat1);
                    MonoSingleton<DLJingdianManager>.Instance.tableseatDict.Add(2, MonoSingleton<DLJingdianManager>.Instance.tableInfo.seat2);
                    MonoSingleton<DLJingdianManager>.Instance.tableseatDict.Add(3, MonoSingleton<DLJingdianManager>.Instance.tableInfo.seat3);

                    // Seats run counter-clockwise from the local player's view: right = mySeat % 3
                    // + 1, and left is the seat after that. For example, mySeat 2 gives right 3
                    // and left 1. If the user is in no seat, all three ids keep their old values.
                    if (result.seat1.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<DLJingdianManager>.Instance.mySeatId = 1;
                        MonoSingleton<DLJingdianManager>.Instance.rightSeatId = 2;
                        MonoSingleton<DLJingdianManager>.Instance.leftSeatId = 3;
                    }
                    else if (result.seat2.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<DLJingdianManager>.Instance.mySeatId = 2;
                        MonoSingleton<DLJingdianManager>.Instance.rightSeatId = 3;
                        MonoSingleton<DLJingdianManager>.Instance.leftSeatId = 1;
                    }
                    else if (result.seat3.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<DLJingdianManager>.Instance.mySeatId = 3;
                        MonoSingleton<DLJingdianManager>.Instance.rightSeatId = 1;
                        MonoSingleton<DLJingdianManager>.Instance.leftSeatId = 2;
                    }
                    // At most one of these two flags is true. They pick the combo-bomb card
                    // handling, with or without wildcards.
                    isBombGoLaizi = MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode == "combo_bomb_laizi";
                     isBombGoGo = MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode == "combo_bomb";

                    // 1001, 1002 and 1003 are the view slots for self, left and right. Every later
                    // per-seat call uses the same slot numbers.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId]);
                    // Raised only after all three view slots have seat data.
                    EventCenter.Instance.SendEvent(4206);
                    // Each clock is decorated for its own view slot.
                    myoperaCom.tableClock.SetDecoration(1001);
                    leftoperaCom.tableClock.SetDecoration(1002);
                    rightoperaCom.tableClock.SetDecoration(1003);

                    // 计算三个玩家的性别
                    MonoSingleton<DLJingdianManager>.Instance.myGender = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.mySeatId].sex;
                    MonoSingleton<DLJingdianManager>.Instance.leftGender = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.leftSeatId].sex;
                    MonoSingleton<DLJingdianManager>.Instance.rightGender = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.rightSeatId].sex;

                    // The three card-recorder balances come only from the local player's seat.
                    CardPlayerMgr.Instance.MyDayCardRecorderCount = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.mySeatId].cardNote;
                    CardPlayerMgr.Instance.MyTimeCardRecorderCount =  MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.mySeatId].cardNoteByTimes;
                    CardPlayerMgr.Instance.MyInfiniteCardRecorderCount =  MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.mySeatId].cardNoteInfinite;

                    // The room description shows once tableInfo is stored.
                    tipCom.ShowRoomDesc();

                    // 自己
                    myPlayerHead.SetMySeatInfo();
                    myPlayerHead.SetPlayerDataInfo(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid, MonoSingleton<DLJingdianManager>.Instance.mySeatId);
                    leftPlayerHead.SetPlayerDataInfo(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid, MonoSingleton<DLJingdianManager>.Instance.leftSeatId);
                    rightPlayerHead.SetPlayerDataInfo(MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid, MonoSingleton<DLJingdianManager>.Instance.rightSeatId);

                    // TableinfoHandler is expected to set canNext back to true. This method
                    // cleared it above.
                    StartCoroutine(TableinfoHandler(result));
                    // StartCoroutine runs TableinfoHandler at once up to its first yield, so that
                    // first part still sees the previous ccrc. The new ccrc is stored only after
                    // it returns.
                    MonoSingleton<DLJingdianManager>.Instance.ccrc = result.stat.ccrc;
                    //发送请求任务数据消息
                    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

                    // A bpSwitch of -1 asks for the balloonParty red point.
                    if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
                    {
                        MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
                    }

                    //装备：退牌器动画
                    if (result.refundCardInfo != null)
                    {
                        // refundCardInfo is indexed by seatId - 1, so it must hold three entries
                        // in seat order. Only the local player's refund card animation gets true.
                        if (result.refundCardInfo[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1].refundCard)
                        {
                            myPlayerHead.ShowRefundCard(true);
                        }
                        if (result.refundCardInfo[MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1].refundCard)
                        {
                            leftPlayerHead.ShowRefundCard(false);
                        }
                        if (result.refundCardInfo[MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1].refundCard)
                        {
                            rightPlayerHead.ShowRefundCard(false);
                        }
                    }

                    // Clears the fire effect left over from an earlier table.
                    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                    // 清空火箭待机标记
                    SetRocketStandBy(false);
                }
                else if (msg.Name.Equals("table_call"))
                {
                    // Read before the switch so every sub-message shares it. It throws if
                    // table_info has not been processed yet.
                    int baseMulti = MonoSingleton<DLJingdianManager>.Instance.tableInfo.config.basemulti;
                    // Each case casts registerObj to its own package type, so an ActionName paired
                    // with the wrong payload throws here.
                    switch (msg.ActionName)
                    {
                        case "game_ready":
                            // Every game_ready closes the match view before the round state is
                            // reset.
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                            
                            // A new round has begun, so this is no longer treated as a reconnect.
                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                            // 清空上一局比赛的倒计时
                            topCom.StopAction();
                            // innerTable is set again here, because a round can start without a
                            // fresh table_info.
                            MonoSingleton<DLJingdianManager>.Instance.innerTable = 1;
                            // Reset at the start of every round. game_start sets the real value,
                            // and until then the "card" graying logic uses the single-landlord
                            // path.
                            MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu = 0;
                            // Clears the previous round's order picture and AI heads, plus the
                            // winds, before dealing.
                            myoperaCom.ClearOrderPic();
                            myPlayerHead.ChangeAiHeadShow(false);
                            leftPlayerHead.ChangeAiHeadShow(false);
                            rightPlayerHead.ChangeAiHeadShow(false);
                            GameStartClearWinds();
                            // inGame stays true until a game_win, or a local single-landlord win,
                            // sets it back to false.
                            MonoSingleton<DLJingdianManager>.Instance.inGame = true;
                            // Both match-radar events are raised, whatever the table type.
                            EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MATCHRADAROVER);
                            EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_MATCHRADAROVER);
                            // Clears the stored bomb origin so the first play of the round does
                            // not reference the last round's bomb.
                            lastbombTrans = null;

                            // State 20 is the pre-bid deal state. It is pushed to every panel so
                            // they stay in sync.
                            topCom.UpdateState(20);
                            bottomCom.UpdateState(20);
                            tipCom.UpdateState(20);
                            EventCenter.Instance.SendEvent(UIEventType.UI_FUHAODUOBAO_STATE_1);
                            myoperaCom.UpdateState(20);
                            leftoperaCom.UpdateState(20);
                            rightoperaCom.UpdateState(20);

                            // The bottom-card count and position are reset before the new deal.
                            topCom.SetDownCardCountAndPos();
                            // Blocked until GameReadyHandler re-enables the queue.
                            canNext = false;
                            // Stored on the manager, so later handlers can read this round's ready
                            // data.
                            var e = ((TableCallGameReadyPackage)msg.registerObj).result;
                            MonoSingleton<DLJingdianManager>.Instance.gameReady = e;
                            // tchip is indexed by seatId - 1. Only the local player's head uses
                            // the self-display flag.
                            myPlayerHead.ResetPlayerTCoin(e.tchip[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1], true);
                            leftPlayerHead.ResetPlayerTCoin(e.tchip[MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1]);
                            rightPlayerHead.ResetPlayerTCoin(e.tchip[MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1]);

                            // With the base-card item enabled, the normal bottom-card display is
                            // replaced. A player who already bought the reveal sees the cards at
                            // once, and the multiplier includes bcmulti.
                            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.enableBaseCardItem == 1)
                            {
                                // The normal bottom-card display is switched off while the item
                                // display is used.
                                topCom.SwitchDownCardShow(false);
                                // basecardShow keeps the revealed cards for the base-card display.
                                basecardShow = e.basecardShow;

                                // Reset each round. game_start checks this flag to avoid revealing
                                // the bottom cards a second time.
                                _usedBaseCardItem = false;
                                // The item panel is shown from baseCardItem whether or not this
                                // player bought the reveal.
                                topCom.ShowBaseCardShow(e.baseCardItem);
                                // showBaseCardStates is indexed by seatId - 1.
                                if (e.showBaseCardStates[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1])
                                {
                                    _usedBaseCardItem = true;
                                    topCom.SetBaseCardShow(basecardShow, e.bcdesc, e.bcmulti);
                                    // With a bought reveal, the multiplier starts from baseMulti
                                    // and bcmulti. Without one it uses a factor of 1.
                                    bottomCom.multiCom.RefreshMultiWithGameReady(baseMulti, e.bcmulti);
                                }
                                else
                                {
                                    bottomCom.multiCom.RefreshMultiWithGameReady(baseMulti, 1);
                                }

                            }
                            else
                            {
                                //非basecard
                                topCom.HideBaseCardShow();
                            }

                            // Clears any robot-takeover state from the previous round before
                            // dealing.
                            TuoguanStateSet(false);
                            // Started after the coin totals and the base-card display are set.
                            StartCoroutine(GameReadyHandler(e));

                            // Clears consecutive-bomb highlighting left on the hand from the
                            // previous round.
                            ResetLianZhaCards(myCardsTran);

                            // Falls back to an empty play mode when there is no session.
                            string playModeApj = "";
                            if (MonoSingleton<DLJingdianManager>.Instance.session != null)
                            {
                                playModeApj = MonoSingleton<DLJingdianManager>.Instance.session.playMode;
                            }

                            // CurPlayMode is overwritten from the session on every game_ready.
                            MonoSingleton<TableManager>.Instance.CurPlayMode = playModeApj;
                            var comboId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId;

                            if (MonoSingleton<DLJingdianManager>.Instance.GaPlayMode == "combo_bomb" ||
                                MonoSingleton<DLJingdianManager>.Instance.GaPlayMode == "combo_bomb_laizi" ||
                                MonoSingleton<DLJingdianManager>.Instance.GaPlayMode == "bomb"
                            )
                            {
                               
                                int testNum = MonoSingleton<RoomMgr>.Instance.curRoomInfo.id;
                                testNum.ToString();
                            }
                            
                            // Clears the new-user auto-table flag and the table-to-table flag when
                            // a round starts.
                            MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                            SniperAnchorMgr.Instance.isTableToTable = false;
                            break;

                        case "next":
                            // Blocked here. Each state branch re-enables the queue when its
                            // handling finishes.
                            canNext = false;
                            // The next payload is read after the queue is blocked.
                            var nextCall = ((TableCallNextPackage)msg.registerObj).result;
                            // ccrc, called and topcards are stored before the state branch, so
                            // every state branch and later play checks use this turn's values.
                            MonoSingleton<DLJingdianManager>.Instance.ccrc = nextCall.stat.ccrc;
                            MonoSingleton<DLJingdianManager>.Instance.called = nextCall.stat.call;
                            // A call value of 1 or more means someone has already called or
                            // grabbed. Voice selection uses this to choose first-call or re-grab
                            // lines.
                            MonoSingleton<DLJingdianManager>.Instance.calledGrab = MonoSingleton<DLJingdianManager>.Instance.called >= 1;
                            // Stores the server's canCatchCards value on the manager.
                            MonoSingleton<DLJingdianManager>.Instance.canCatchCardsServer = nextCall.canCatchCards;
                            // State 15 is handled here with timers, state 20 by the NextHandler
                            // coroutine, and any other state only re-enables the queue.
                            MonoSingleton<DLJingdianManager>.Instance.topcards = nextCall.stat.topcard;
                            // 叫分完毕，抢地主
                            if (nextCall.stat.state == 15)
                            {
                                
                                // redDizhuSeat names the seat that triggered double landlord. The
                                // hat flies to that seat, and the trigger animation plays 1 s
                                // later.
                                if (nextCall.redDizhuSeat == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                {
                                    // The hat flies to redDizhuSeat's head, and
                                    // isTriggerDoubleDizhu is set. If redDizhuSeat matches no view
                                    // seat, nothing plays, and the flag keeps its earlier value.
                                    dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos);
                                    MonoSingleton<DLJingdianManager>.Instance.isTriggerDoubleDizhu = true;
                                    Timer.DelayCallBack(1f, (obj) =>
                                    {
                                        _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.Trigger);
                                    });
                                }
                                else if (nextCall.redDizhuSeat == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                {
                                    dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos);
                                    MonoSingleton<DLJingdianManager>.Instance.isTriggerDoubleDizhu = true;
                                    Timer.DelayCallBack(1f, (obj) =>
                                    {
                                        _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.Trigger);
                                    });
                                }
                                else if (nextCall.redDizhuSeat == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                {
                                    dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos);
                                    MonoSingleton<DLJingdianManager>.Instance.isTriggerDoubleDizhu = true;
                                    Timer.DelayCallBack(1f, (obj) =>
                                    {
                                        _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.Trigger);
                                    });
                                }

                                // isTriggerDoubleDizhu is not cleared in this method. Once set,
                                // every later state-15 prompt also waits 3 s.
                                float delayTime = 0;
                                // A delay of 0 still goes through Timer.DelayCallBack, so canNext
                                // is restored only after the callback runs, not on this call.
                                if(MonoSingleton<DLJingdianManager>.Instance.isTriggerDoubleDizhu)
                                {
                                    delayTime = 3f;
                                }
                                // The bid prompt and the multiplier refresh wait for the trigger
                                // animation to finish. canNext is restored only after this
                                // callback runs.
                                Timer.DelayCallBack(delayTime, (obj) =>
                                {
                                    // handle grab
                                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo == null)
                                    {
                                        // opTime is the countdown given to whichever seat acts.
                                        int t = nextCall.opTime;
                                        if (nextCall.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                        {
                                            // The local seat gets the interactive call control.
                                            // Other seats get only a countdown display.
                                            myoperaCom.OpreateCall(t);
                                        }
                                        else if (nextCall.seatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                        {
                                            // The left and right seats get OpreateAll, not the
                                            // call control.
                                            leftoperaCom.OpreateAll(t);
                                        }
                                        else if (nextCall.seatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                        {
                                            rightoperaCom.OpreateAll(t);
                                        }

                                    }

                                    // The multiplier refresh runs on every table type, including
                                    // defence tables.
                                    bottomCom.multiCom.RefreshMultiWithStat(nextCall.stat, baseMulti, MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode);
                                    canNext = true;
                                });
                                
                            }
                            else if (nextCall.stat.state == 20)
                            {
                                // NextHandler is started while canNext is false and is expected to
                                // set it back.
                                StartCoroutine(NextHandler(nextCall));
                            }
                            else
                            {
                                // States other than 15 and 20 only update the stored values above.
                                canNext = true;
                            }
                            
                            break;
                        case "call":
                            // Calls are not shown on defence tables. canNext is left unchanged
                            // here.
                            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                            {
                                break;
                            }
                            
                            // The call payload gives the seat and its call value.
                            var need = ((TableCallCAllPackage)msg.registerObj).result;
                            // Negative call values are clamped to 0 for voice selection. The
                            // panels still receive the raw value.
                            var call = need.call < 0 ? 0 : need.call;
                            // Starts as an empty string and is replaced only when the seat matches
                            // a view seat.
                            string voic = "";
                            // callModeGrab comes from table_info. True sends the call to the grab
                            // voice lines and OutShowGrab, and false to the point-call ones.
                            if (MonoSingleton<DLJingdianManager>.Instance.callModeGrab)
                            {
                                // 抢地主
                                if (need.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowGrab(need.call);
                                    // A clamped call of 1 means the seat grabbed, and anything
                                    // else means it declined. The manager's called value, from the
                                    // latest next message, chooses between the first-call and
                                    // re-grab lines.
                                    voic = TableVoiceHelper.QiangDiZhu(MonoSingleton<DLJingdianManager>.Instance.myGender,call == 1,MonoSingleton<DLJingdianManager>.Instance.called);
                                }
                                else if (need.seatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowGrab(need.call);
                                    voic = TableVoiceHelper.QiangDiZhu( MonoSingleton<DLJingdianManager>.Instance.leftGender,call == 1, MonoSingleton<DLJingdianManager>.Instance.called);
                                }
                                else if (need.seatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowGrab(need.call);
                                    voic = TableVoiceHelper.QiangDiZhu(MonoSingleton<DLJingdianManager>.Instance.rightGender,call == 1, MonoSingleton<DLJingdianManager>.Instance.called);
                                }
                            }
                            else
                            {
                                // 叫分
                                if (need.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowCall(need.call);
                                    // In point-call mode the clamped call value is passed as the
                                    // called points, for example 2 for a two-point call.
                                    voic = TableVoiceHelper.JiaoFen( MonoSingleton<DLJingdianManager>.Instance.myGender,call, MonoSingleton<DLJingdianManager>.Instance.called);
                                }
                                else if (need.seatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowCall(need.call);
                                    voic = TableVoiceHelper.JiaoFen(MonoSingleton<DLJingdianManager>.Instance.leftGender, call, MonoSingleton<DLJingdianManager>.Instance.called);
                                }
                                else if (need.seatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowCall(need.call);
                                    voic = TableVoiceHelper.JiaoFen( MonoSingleton<DLJingdianManager>.Instance.rightGender,call, MonoSingleton<DLJingdianManager>.Instance.called);
                                }
                            }

                            // Plays no sound when no voice line was chosen, such as for an
                            // unmatched seat.
                            if (voic == default || voic == null)
                            {
                                break;
                            }
                            // Plays the voice line chosen for the calling seat.
                            SoundMgr.Instance.PlayVoice(voic);
                            break;
                        case "game_start":
                             // The match view is closed again in case game_start arrives without
                             // game_ready.
                             EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                            var start = ((TableCallGameStartPackage)msg.registerObj).result;
                            // Both competition managers are told that the game has started.
                            AnchorCompetitionMgr.Instance.DealGameStart();
                            NewYearCompetitionMgr.Instance.DealGameStart();
                            MonoSingleton<DLJingdianManager>.Instance.ccrc = start.stat.ccrc;
                            // Both landlord seats must be stored before the hat and card logic
                            // below compares them to the view seats.
                            MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId = start.stat.dizhu;
                            MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId = start.stat.doubleDizhuSeat;
                            // The base cards are kept in a local so that the delayed callback and
                            // the single-landlord path read the same list.
                            var basecard = start.stat.basecard;
                            // State 30 is pushed to the three seat panels only, not to the top,
                            // bottom or tip panels.
                            myoperaCom.UpdateState(30);
                            leftoperaCom.UpdateState(30);
                            rightoperaCom.UpdateState(30);

                            // canShowDesignationAni is cleared on every game_start.
                            MonoSingleton<DLJingdianManager>.Instance.canShowDesignationAni = false;
                            
                            MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu = start.isDoubleDizhu;
                            // The add-base-card animation is skipped on double-landlord rounds,
                            // because PlayDoubleLandlordSetCardAni deals the cards instead.
                            isPlayAddBaseCardAni = start.isDoubleDizhu != 1;

                            // The bottom-card layout is reset before either landlord path runs.
                            topCom.SetDownCardCountAndPos();
                            // isDoubleDizhu is 1 when double landlord is reached, 0 for a normal
                            // round, and -1 when it was triggered but not reached.
                            if (start.isDoubleDizhu == 1)
                            {
                                // Ends up at the second landlord's head. The hat is shown there
                                // once the pairing animation ends.
                                var dizhumaoPos = myPlayerHead.dizhumaoPos;
                                if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                {
                                    if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                    {
                                        dizhumaoPos = leftPlayerHead.dizhumaoPos;
                                        // PlayBaHe takes the two landlord heads. The trailing true
                                        // appears to mark pairs where the left-hand argument is
                                        // not on the left of the screen; this cannot be confirmed
                                        // from the code shown.
                                        _doubleLandlordView.PlayBaHe(leftPlayerHead, myPlayerHead);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                    {
                                        dizhumaoPos = rightPlayerHead.dizhumaoPos;
                                        _doubleLandlordView.PlayBaHe(myPlayerHead, rightPlayerHead, true);
                                    }
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                {
                                    if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                    {
                                        dizhumaoPos = myPlayerHead.dizhumaoPos;
                                        _doubleLandlordView.PlayBaHe(leftPlayerHead, myPlayerHead, true);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                    {
                                        dizhumaoPos = rightPlayerHead.dizhumaoPos;
                                        _doubleLandlordView.PlayBaHe(leftPlayerHead, rightPlayerHead, true);
                                    }
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                {
                                    if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                    {
                                        dizhumaoPos = myPlayerHead.dizhumaoPos;
                                        _doubleLandlordView.PlayBaHe(myPlayerHead, rightPlayerHead);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                    {
                                        dizhumaoPos = leftPlayerHead.dizhumaoPos;
                                        _doubleLandlordView.PlayBaHe(leftPlayerHead, rightPlayerHead);
                                    }
                                }

                                // Waits 4.2 s so the pairing animation finishes before the reach
                                // animation, the hat and the bottom cards appear.
                                Timer.DelayCallBack(4.2f, (obj) =>
                                {
                                    _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.Reach);
                                    _doubleLandlordView.SetDizhumaoShow(dizhumaoPos);
                                   
                                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.enableBaseCardItem == 1)
                                    {
                                        // The bottom cards are revealed only if game_ready did not
                                        // already show them through the item. The flag is then
                                        // reset for the next round.
                                        if (!_usedBaseCardItem)
                                        {
                                            // In the double-landlord path, the delayed callback
                                            // reads the base cards from start.stat and not from
                                            // the captured local.
                                            topCom.SetBaseCardShow(start.stat.basecard, start.stat.bcdesc, start.stat.bcmulti);
                                        }
                                        _usedBaseCardItem = false;
                                    }
                                    else
                                    {
                                        topCom.DownCardShow(start.stat.basecard, false);
                                        topCom.ShowBaseCardMultiInfo(start.stat.bcdesc, start.stat.bcmulti);
                                        var voiceStr = TableVoiceHelper.KaiDiPai( MonoSingleton<DLJingdianManager>.Instance.myGender,start.stat.basecard);
                                        if (voiceStr != default)
                                        {
                                            SoundMgr.Instance.PlayVoice(voiceStr);
                                        }
                                    }

                                    // With no match result, result and streamerId are both 0, and
                                    // no hunter markers are shown.
                                    var result = SniperAnchorMgr.Instance.matchResult != null ? SniperAnchorMgr.Instance.matchResult.result : 0;
                                    var streamerId = SniperAnchorMgr.Instance.matchResult != null
                                        ? SniperAnchorMgr.Instance.matchResult.streamerId
                                        : 0;
                                    // The local player is either landlord, so the base cards join
                                    // the hand. On narrow screens the grid is tightened to fit 20
                                    // cards.
                                    if ( MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId ||
                                         MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                    {
                                        // The landlord's head leaves anonymous mode. The narrow
                                        // cell size is applied only on screens that are not wide.
                                        myPlayerHead.ResetUserAvatar_AnonyMity(true);
                                        if (!GameCommon.IsWideScreen()) 
                                        { 
                                            myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                                        }

                                        // The sorted base cards are passed to the deal animation
                                        // alongside the merged hand.
                                        List<CardInfoGo> baseInfoList = new List<CardInfoGo>();
                                        for (int l = 0; l < basecard.Count; l++)
                                        {
                                            baseInfoList.Add(new CardInfoGo(basecard[l]));
                                        }

                                        baseInfoList = CardCommonGo.GetCardListSorted(baseInfoList);

                                        List<CardInfoGo> myCardInfoList = new List<CardInfoGo>();
                                        // The base cards are appended to mycards before the hand
                                        // is rebuilt. For example, 17 dealt cards plus 3 base
                                        // cards gives 20. The bomb list is recomputed from the
                                        // merged hand.
                                        for (int index = 0; index < basecard.Count; index++)
                                        {
                                            // mycards is changed in place. The hand held before
                                            // this point must be the dealt hand without base
                                            // cards.
                                            mycards.Add(basecard[index]);
                                        }

                                        for (int index = 0; index < mycards.Count; index++)
                                        {
                                            myCardInfoList.Add(new CardInfoGo(mycards[index]));
                                        }

                                        myCardInfoList = CardCommonGo.GetCardListSorted(myCardInfoList);
                                        // The bomb list is rebuilt from the merged hand and not
                                        // from the sorted copy.
                                        mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);

                                        GameCommon.ColorDebug("第1处刷新", Color.yellow);
                                        // The double-landlord path deals the merged hand through
                                        // the PlayDoubleLandlordSetCardAni coroutine. The
                                        // single-landlord path calls SetCardList directly.
                                        StartCoroutine(PlayDoubleLandlordSetCardAni(myCardInfoList, myCardsTran, mycardslist, false, baseInfoList));
                                        ResetLianZhaCards(myCardsTran);

                                        SetRocketStandBy(false);
                                        MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                        MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                                        // On defence tables, SetDefendIcon gets 0 for the local
                                        // seat, 1 for left and 2 for right.
                                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                                        {
                                            SetDefendIcon(0);
                                        }

                                        // result values 1 and 2 mean an active sniper match.
                                        // Hunter markers go on the two heads other than the
                                        // streamer's.
                                        if (result == 1 || result == 2)
                                        {
                                            if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                                            {
                                                if (leftPlayerHead.sniperAnchorHunter)
                                                {
                                                    leftPlayerHead.sniperAnchorHunter.gameObject
                                                        .SetActive(true);
                                                }

                                                if (rightPlayerHead.sniperAnchorHunter)
                                                {
                                                    rightPlayerHead.sniperAnchorHunter.gameObject
                                                        .SetActive(true);
                                                }

                                            }
                                        }

                                        // When the local player is a landlord, a streamer in the
                                        // right or left seat puts a marker on the local head only.
                                        // A streamer in the local seat marks both opponents.
                                        if (result == 1 || result == 2)
                                        {
                                            if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                                            {
                                                if (myPlayerHead.sniperAnchorHunter)
                                                {
                                                    myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                                }
                                            }
                                        }

                                        if ((result == 1 || result == 2) && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                                        {
                                            if (myPlayerHead.sniperAnchorHunter)
                                            {
                                                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                            }
                                        }
                                    }
                                    else if ( MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId ||
                                              MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                    {
                                        // For a left-seat landlord only the card count and the fly
                                        // animation change. The local hand is not touched.
                                        leftPlayerHead.ResetUserAvatar_AnonyMity(true);
                                        // An opponent landlord's count is set straight to 20,
                                        // assuming 17 cards plus 3 base cards.
                                        tipCom.leftSeatCard = 20;
                                        leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                        // The base cards fly to the other player, while the local
                                        // hand stays as it is.
                                        StartCoroutine(OtherPlayerFlyBaseCard());

                                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                                        {
                                            SetDefendIcon(1);
                                        }

                                        // When the left seat is a landlord, the markers follow the
                                        // streamer. A streamer on the left marks self and right,
                                        // and a streamer on self or right marks left.
                                        if (result == 1 || result == 2)
                                        {
                                            if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                                            {
                                                if (myPlayerHead.sniperAnchorHunter)
                                                {
                                                    myPlayerHead.sniperAnchorHunter.gameObject
                                                        .SetActiveEx(true);
                                                }

                                                if (rightPlayerHead.sniperAnchorHunter)
                                                {
                                                    rightPlayerHead.sniperAnchorHunter.gameObject
                                                        .SetActiveEx(true);
                                                }

                                            }
                                        }

                                        if (result == 1 || result == 2)
                                        {
                                            if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                                            {
                                                if (leftPlayerHead.sniperAnchorHunter)
                                                {
                                                    leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                                }
                                            }
                                        }

                                        if ((result == 1 || result == 2) && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                                        { 
                                            if (leftPlayerHead.sniperAnchorHunter)
                                            {
                                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                            }
                                        }
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId ||
                                             MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                    {
                                        // The right-seat landlord path mirrors the left one with
                                        // the right head, count and icon index 2.
                                        rightPlayerHead.ResetUserAvatar_AnonyMity(true);
                                        tipCom.rightSeatCard = 20;
                                        rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                        StartCoroutine(OtherPlayerFlyBaseCard());

                                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                                        {
                                            SetDefendIcon(2);
                                        }

                                        // When the right seat is a landlord, a streamer on the
                                        // right marks self and left, and a streamer on self or
                                        // left marks right.
                                        if (result == 1 || result == 2)
                                        {
                                            if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                                            {
                                                if (myPlayerHead.sniperAnchorHunter)
                                                {
                                                    myPlayerHead.sniperAnchorHunter.gameObject
                                                        .SetActiveEx(true);
                                                }

                                                if (leftPlayerHead.sniperAnchorHunter)
                                                {
                                                    leftPlayerHead.sniperAnchorHunter.gameObject
                                                        .SetActiveEx(true);
                                                }

                                            }
                                        }

                                        if (result == 1 || result == 2)
                                        {
                                            if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                                            {
                                                if (rightPlayerHead.sniperAnchorHunter)
                                                {
                                                    rightPlayerHead.sniperAnchorHunter.gameObject
                                                        .SetActiveEx(true);
                                                }
                                            }
                                        }

                                        if (result == 1 || result == 2)
                                        {
                                            if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                                            {
                                                if (rightPlayerHead.sniperAnchorHunter)
                                                {
                                                    rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                                }
                                            }
                                        }
                                    }
                                });
                            }
                            else if (start.isDoubleDizhu == 0 || start.isDoubleDizhu == -1)
                            {
                                if (start.isDoubleDizhu == -1)
                                {
                                    // -1 plays the triggered-but-not-reached animation, and 0
                                    // plays the normal one.
                                    _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.NotReach);
                                }
                                else if (start.isDoubleDizhu == 0)
                                {
                                    _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.NotReach_Common);
                                }
                                
                                // With the base-card item on, the reveal happens only if
                                // game_ready did not already show it. The flag is then cleared.
                                if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.enableBaseCardItem == 1)
                                {
                                    if (!_usedBaseCardItem)
                                    {
                                        topCom.SetBaseCardShow(basecard, start.stat.bcdesc, start.stat.bcmulti);
                                    }
                                    _usedBaseCardItem = false;
                                }
                                else
                                {
                                    //show down card and voice
                                    topCom.DownCardShow(basecard, false);
                                    topCom.ShowBaseCardMultiInfo(start.stat.bcdesc, start.stat.bcmulti);
                                    var voiceStr =TableVoiceHelper.KaiDiPai(MonoSingleton<DLJingdianManager>.Instance.myGender, basecard);
                                    if (voiceStr != default)
                                    {
                                        SoundMgr.Instance.PlayVoice(voiceStr);
                                    }
                                }

                                // Read straight away, because this path has no delay.
                                var result2 = SniperAnchorMgr.Instance.matchResult != null ? SniperAnchorMgr.Instance.matchResult.result : 0;
                                var streamerId = SniperAnchorMgr.Instance.matchResult != null
                                    ? SniperAnchorMgr.Instance.matchResult.streamerId
                                    : 0;
                                // On a single-landlord round only dizhuSeatId is checked.
                                // doubleDizhuSeatId does not choose a branch here.
                                if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                {
                                    myPlayerHead.ResetUserAvatar_AnonyMity(true);
                                    if (!GameCommon.IsWideScreen())
                                    {
                                        myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                                    }

                                    List<CardInfoGo> baseInfoList = new List<CardInfoGo>();
                                    for (int l = 0; l < basecard.Count; l++)
                                    {
                                        baseInfoList.Add(new CardInfoGo(basecard[l]));
                                    }

                                    baseInfoList = CardCommonGo.GetCardListSorted(baseInfoList);

                                    List<CardInfoGo> myCardInfoList = new List<CardInfoGo>();
                                    for (int index = 0; index < basecard.Count; index++)
                                    {
                                        mycards.Add(basecard[index]);
                                    }

                                    for (int index = 0; index < mycards.Count; index++)
                                    {
                                        myCardInfoList.Add(new CardInfoGo(mycards[index]));
                                    }

                                    myCardInfoList = CardCommonGo.GetCardListSorted(myCardInfoList);
                                    mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);

                                    GameCommon.ColorDebug("第1处刷新", Color.yellow);
                                    // Cards are placed without the double-landlord deal animation,
                                    // and the hat flies straight after.
                                    SetCardList(myCardInfoList, myCardsTran, mycardslist, false, baseInfoList);
                                    // This condition always holds inside this branch. The hat
                                    // flies to the single landlord.
                                    if (start.isDoubleDizhu == 0 || start.isDoubleDizhu == -1)
                                    {
                                        dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos);
                                    }
                                    ResetLianZhaCards(myCardsTran);
                                    SetRocketStandBy(false);
                                    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                    MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                                    {
                                        SetDefendIcon(0);
                                    }

                                    if (result2 == 1 || result2 == 2)
                                    {
                                        if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                                        {
                                            if (leftPlayerHead.sniperAnchorHunter)
                                            {
                                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                            }

                                            if (rightPlayerHead.sniperAnchorHunter)
                                            {
                                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                            }

                                        }
                                    }

                                    if (result2 == 1 || result2 == 2)
                                    {
                                        if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                                        {
                                            if (myPlayerHead.sniperAnchorHunter)
                                            {
                                                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                            }
                                        }
                                    }

                                    if ((result2 == 1 || result2 == 2) && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                                    {
                                        if (myPlayerHead.sniperAnchorHunter)
                                        {
                                            myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                        }
                                    }
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                {
                                    leftPlayerHead.ResetUserAvatar_AnonyMity(true);
                                    // The left landlord's card count is set to 20 before the hat
                                    // flies to it.
                                    tipCom.leftSeatCard = 20;
                                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                    if (start.isDoubleDizhu == 0 || start.isDoubleDizhu == -1)
                                    {
                                        dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos);
                                    }
                                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                                    {
                                        SetDefendIcon(1);
                                    }

                                    if (result2 == 1 || result2 == 2)
                                    {
                                        if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                                        {
                                            if (myPlayerHead.sniperAnchorHunter)
                                            {
                                                myPlayerHead.sniperAnchorHunter.gameObject
                                                    .SetActiveEx(true);
                                            }

                                            if (rightPlayerHead.sniperAnchorHunter)
                                            {
                                                rightPlayerHead.sniperAnchorHunter.gameObject
                                                    .SetActiveEx(true);
                                            }

                                        }
                                    }

                                    if (result2 == 1 || result2 == 2)
                                    {
                                        if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                                        {
                                            if (leftPlayerHead.sniperAnchorHunter)
                                            {
                                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                            }
                                        }
                                    }

                                    if ((result2 == 1 || result2 == 2) && streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                                    {
                                        if (leftPlayerHead.sniperAnchorHunter)
                                        {
                                            leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                        }
                                    }
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                {
                                    rightPlayerHead.ResetUserAvatar_AnonyMity(true);
                                    // The right landlord's card count is set to 20 before the hat
                                    // flies to it.
                                    tipCom.rightSeatCard = 20;
                                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                    if (start.isDoubleDizhu == 0 || start.isDoubleDizhu == -1)
                                    {
                                        dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos);
                                    }
                                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                                    {
                                        SetDefendIcon(2);
                                    }

                                    if (result2 == 1 || result2 == 2)
                                    {
                                        if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                                        {
                                            if (myPlayerHead.sniperAnchorHunter)
                                            {
                                                myPlayerHead.sniperAnchorHunter.gameObject
                                                    .SetActiveEx(true);
                                            }

                                            if (leftPlayerHead.sniperAnchorHunter)
                                            {
                                                leftPlayerHead.sniperAnchorHunter.gameObject
                                                    .SetActiveEx(true);
                                            }

                                        }
                                    }

                                    if (result2 == 1 || result2 == 2)
                                    {
                                        if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                                        {
                                            if (rightPlayerHead.sniperAnchorHunter)
                                            {
                                                rightPlayerHead.sniperAnchorHunter.gameObject
                                                    .SetActiveEx(true);
                                            }
                                        }
                                    }

                                    if (result2 == 1 || result2 == 2)
                                    {
                                        if (streamerId == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[ MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                                        {
                                            if (rightPlayerHead.sniperAnchorHunter)
                                            {
                                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                            }
                                        }
                                    }
                                }
                            }

                            // The multiplier and the recorder data are refreshed for every
                            // isDoubleDizhu value.
                            bottomCom.multiCom.RefreshMultiWithStat(start.stat, baseMulti, MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode);
                            // The card recorder list is replaced with this round's myCardNote
                            // before its update event is raised.
                            CardPlayerMgr.Instance.cardPlayRecordList = start.myCardNote;
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                            break;
                        case "first_out":
                            // first_out reuses the "next" payload type and reads only
                            // firstOutSeat. The dice land on that seat.
                            var o = ((TableCallNextPackage)msg.registerObj).result;
                            // If firstOutSeat matches no view seat, no dice play. canNext is not
                            // touched in this case.
                            if (o.firstOutSeat == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                            {
                                _doubleLandlordView.PlayDice(DiceEndPos.My);
                            }
                            else if(o.firstOutSeat == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                            {
                                _doubleLandlordView.PlayDice(DiceEndPos.Left);
                            }
                            else if(o.firstOutSeat == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                            {
                                _doubleLandlordView.PlayDice(DiceEndPos.Right);
                            }
                            break;
                        case "start_jiabei":
                            // jiabei start
                            canNext = false;
                            // StartJiabeiHandler is expected to set canNext back to true. It was
                            // cleared just above.
                            var start_jiabei = ((TableCallStartJiabeiPackage)msg.registerObj).result;

                            StartCoroutine(StartJiabeiHandler(start_jiabei));
                            break;
                        case "user_jiabei":
                            // jiabei end
                            var user_jiabei = ((TableUserJiaBeiPackage)msg.registerObj).result;
                            // The multi is stored per seat and mirrored into the settlement info
                            // under the same view slots used elsewhere.
                            StartCoroutine(JiabeiEndHandler(user_jiabei));

                            // JiabeiEndHandler runs at once up to its first yield, so that part
                            // still sees the previous per-seat jiabei values stored below.
                            if (user_jiabei.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                            {
                                MonoSingleton<DLJingdianManager>.Instance.mySeatJiabei = user_jiabei.multi;

                                MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.SetMulti(1001, user_jiabei.multi);
                            }
                            else if (user_jiabei.seatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                            {
                                MonoSingleton<DLJingdianManager>.Instance.leftSeatJiabei = user_jiabei.multi;

                                MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.SetMulti(1002, user_jiabei.multi);
                            }
                            else if (user_jiabei.seatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                            {
                                MonoSingleton<DLJingdianManager>.Instance.rightSeatJiabei = user_jiabei.multi;

                                MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.SetMulti(1003, user_jiabei.multi);
                            }
                            // The jiabei multiplier is refreshed after the seat value is stored. A
                            // seatId that matches no view seat stores nothing, but the refresh
                            // still runs.
                            bottomCom.multiCom.RefreshMultiJiabei();
                            break;
                        case "card":
                            // Blocked while the play is processed, then re-enabled at the end of
                            // this case.
                            canNext = false;
                            // 玩家出牌
                            MonoSingleton<DLJingdianManager>.Instance.isMyOutTurn = false;

                            // The play payload holds the played cards, the resulting hand, the
                            // table state and the top card and bomb types.
                            var outCard = ((TableCallCardPackage)msg.registerObj).result;
                           
                            MonoSingleton<DLJingdianManager>.Instance.ccrc = outCard.stat.ccrc;
                            // The top card and bomb types are stored before the seat handlers and
                            // the bomb delay below read them.
                            MonoSingleton<DLJingdianManager>.Instance.topCardTypeId = outCard.topCardTypeId;
                             MonoSingleton<DLJingdianManager>.Instance.topBombTypeId = outCard.topBombTypeId;

                            // A new round starts when the top seat is the player to act, which
                            // means everyone passed, or when topseat is 0 and nothing has been
                            // played yet.
                            MonoSingleton<DLJingdianManager>.Instance.isNewRound = outCard.stat.topseat == outCard.stat.nowop || outCard.stat.topseat == 0;
                            // isDoubleDizhu is 0 until game_start sets it, so plays before then
                            // use the single-landlord overload.
                            if ( MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
                            {
                                // Double-landlord graying index: 1 for the first landlord, 2 for
                                // the second, 0 for a farmer.
                                var nowOpIndex = outCard.stat.nowop == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId
                                    ? 1
                                    : outCard.stat.nowop == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId
                                        ? 2
                                        : 0;

                                topCom.CardChangeGray(outCard.outCards, nowOpIndex);
                            }
                            else
                            {
                                // Single-landlord graying passes whether the acting seat is the
                                // landlord.
                                var isDizhu = outCard.stat.nowop == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId;
                                topCom.CardChangeGray(outCard.outCards, isDizhu);
                            }

                            // Cards played are stored under seatId - 1 for the settlement display.
                            MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.outCardsDic[outCard.seatId - 1] = outCard.outCards;

                            // count stays 0 when seatId matches no view seat, so the low-cards
                            // music check below fails.
                            int count = 0;
                            // Holds the previous bomb origin before lastbombTrans moves to the new
                            // top seat. A seat replying to its own bomb passes null, so no bomb
                            // links back to itself.
                            Transform lastbombTrans2 = lastbombTrans;
                            // lastbombTrans moves to the panel of the seat holding the top play,
                            // ready for the next play.
                            if (outCard.stat.topseat == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                            {
                                lastbombTrans = myoperaCom.transform;
                               
                            }
                            else if (outCard.stat.topseat == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                            {
                                lastbombTrans = leftoperaCom.transform;
                            }
                            else if (outCard.stat.topseat == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                            {
                                lastbombTrans = rightoperaCom.transform;
                            }
                            else
                            {
                                // A topseat of 0, which also marks a new round above, matches no
                                // seat and is logged here.
                                Debug.LogError("未匹配");
                            }


                            if (outCard.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                            {
                                // The rocket standby state is cleared when the local player plays.
                                SetRocketStandBy(false);
                                if (lastbombTrans2 == myoperaCom.transform) lastbombTrans2 = null;
                                // The server's handCards replaces the local hand outright. The
                                // count, bomb list and layout all come from it.
                                mycards = outCard.handCards;
                                count = mycards.Count;
                                mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);

                                // The out area is cleared before the new play is drawn. issvr is
                                // passed through to the play handler.
                                myoperaCom.ClearOutCards();
                                myoperaCom.OutCardsHandler(outCard.cards, mycardslist, _cardPrefab_M, MonoSingleton<DLJingdianManager>.Instance.topCardTypeId, MonoSingleton<DLJingdianManager>.Instance.topBombTypeId, false, lastbombTrans2, myPlayerHead, outCard.handCards, outCard.issvr);



                                // The landlord icon is reset before the hand is laid out again.
                                ResetDizhuIconShow();
                                // More than 17 cards on a narrow screen uses the narrow grid
                                // spacing.
                                if (outCard.handCards.Count > 17 && !GameCommon.IsWideScreen())
                                {
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                                }
                                else
                                {
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
                                }

                                // The hand objects are rebuilt from the sorted copy of the server
                                // hand, and the consecutive-bomb highlighting is then reset on the
                                // rebuilt hand.
                                List<CardInfoGo> mycardInfoList = new List<CardInfoGo>();
                                for (int i = 0; i < mycards.Count; i++)
                                {
                                    mycardInfoList.Add(new CardInfoGo(mycards[i]));
                                }
                                mycardInfoList = CardCommonGo.GetCardListSorted(mycardInfoList);
                                ResetMyCards(mycardInfoList, myCardsTran);
                                ResetLianZhaCards(myCardsTran);
                                // The diverse-play selector is hidden after a local play.
                                selectDiverseOutCard.gameObject.SetActive(false);
                                // The last-cards voice line is chosen from the remaining count.
                                myoperaCom.ShowLastCardsVoice(mycards.Count);
                                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLICK_PASS_BTN);
                                // Only the card type is used. Both out values are discarded.
                                int cardtype = GetCardTypeByMode(outCard.cards, out _, out _);
                                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                // Card types 8 to 10 trigger the aircraft animation.
                                if (cardtype == 8 || cardtype == 9
                                            || cardtype == 10)
                                {
                                    MonoSingleton<DDZTableCardEff>.Instance.showAircraftGoAni();
                                }
                                else
                                {
                                    MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                                }
                            }
                            else if (outCard.seatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                            {
                                // A seat replying to its own bomb gets null as the bomb origin.
                                if (lastbombTrans2 == leftoperaCom.transform) lastbombTrans2 = null;
                                leftoperaCom.ClearOutCards();
                                // The opponent card count comes from handCards.Count, and the last
                                // plays are kept for the left seat's card recorder.
                                leftoperaCom.OutCardsHandler(outCard.cards, _cardPrefab_M, MonoSingleton<DLJingdianManager>.Instance.topCardTypeId, MonoSingleton<DLJingdianManager>.Instance.topBombTypeId, false, lastbombTrans2, leftPlayerHead, outCard.handCards, outCard.issvr); tipCom.leftSeatCard = outCard.handCards.Count;
                                count = tipCom.leftSeatCard;
                                leftoperaCom.UpdateCardsNum ( tipCom.leftSeatCard);

                                // The left seat fills outCardsLastPersonGoLaizi and the right seat
                                // fills outCardsNextPersonGoLaizi. Each is cleared first, so it
                                // holds only the groups from the latest play.
                                CardPlayerMgr.Instance.outCardsLastPersonGoLaizi.Clear();
                                for (var index = 0; index < outCard.outCards.Count; index++)
                                {
                                    var t = outCard.outCards[index];
                                    var go = CardCommonGo.ConvertServerNumList2CardInfoList(t);
                                    CardPlayerMgr.Instance.outCardsLastPersonGoLaizi.Add(go);
                                }
                            }
                            else if (outCard.seatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                            {
                                if (lastbombTrans2 == rightoperaCom.transform) lastbombTrans2 = null;
                                rightoperaCom.ClearOutCards();
                                rightoperaCom.OutCardsHandler(outCard.cards, _cardPrefab_M, MonoSingleton<DLJingdianManager>.Instance.topCardTypeId, MonoSingleton<DLJingdianManager>.Instance.topBombTypeId, false, lastbombTrans2, rightPlayerHead, outCard.handCards,outCard.issvr);
                                tipCom.rightSeatCard = outCard.handCards.Count;
                                count = tipCom.rightSeatCard;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

                                CardPlayerMgr.Instance.outCardsNextPersonGoLaizi.Clear();
                                for (var index = 0; index < outCard.outCards.Count; index++)
                                {
                                    var t = outCard.outCards[index];
                                    var go = CardCommonGo.ConvertServerNumList2CardInfoList(t);
                                    CardPlayerMgr.Instance.outCardsNextPersonGoLaizi.Add(go);
                                }
                            }

                            // The low-cards music starts when a player drops to 1..threshold
                            // cards. Zero cards is excluded because that ends the game.
                            if (count <= MonoSingleton<DLJingdianManager>.Instance.showSpecialBgMusicThreshold && count > 0)
                            {
                                // With the default threshold of 2, a play that leaves 1 or 2 cards
                                // starts the low-cards music.
                                SoundMgr.Instance.PlayBGAudio("bgm_table_left2");
                            }

                            // The multiplier is refreshed from the table state on every play,
                            // before the bomb check.
                            bottomCom.multiCom.RefreshMultiWithStat(outCard.stat, baseMulti, MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode);
                            // Type ids of 13 and above are bombs. The multiplier flash waits for
                            // the bomb effect: 1.2 s for normal bombs or type 0, 2 s for type 2, 3
                            // s for type 18, and 2.5 s for others.
                            if (MonoSingleton<DLJingdianManager>.Instance.topCardTypeId >= 13 && outCard.cards.Count > 0)
                            {
                                // For example, topCardTypeId 13 with topBombTypeId 18 flashes
                                // after 3 s, and topBombTypeId 2 flashes after 2 s. An empty play
                                // never gets the bomb delay.
                                float delayTime = 2.5f;
                                if(TableManager.BOMB_NORMAL.Contains(MonoSingleton<DLJingdianManager>.Instance.topBombTypeId) ||MonoSingleton<DLJingdianManager>.Instance.topBombTypeId == 0)
                                {
                                    delayTime = 1.2f;
                                }
                                else if(MonoSingleton<DLJingdianManager>.Instance.topBombTypeId == 2)
                                {
                                    delayTime = 2f;
                                }
                                else if(MonoSingleton<DLJingdianManager>.Instance.topBombTypeId == 18)
                                {
                                    delayTime = 3f;
                                }
                                // outCard is captured, but the manager's multi is read when the
                                // delay ends, so it can pick up changes made in the meantime.
                                GameCommon.DelayExecute(delayTime, (object[] os) =>
                                {
                                    bottomCom.SetBrightMultipleAni(outCard.cardMulti.ToString(), MonoSingleton<DLJingdianManager>.Instance.multi);
                                }, null);
                                
                            }
                            else
                            {
                                // Without a bomb, the multiplier number changes at once.
                                bottomCom.multiCom.ChangeMultiNum(MonoSingleton<DLJingdianManager>.Instance.multi);
                            }

                            // The recorder list is replaced with this play's myCardNote.
                            CardPlayerMgr.Instance.cardPlayRecordList = outCard.myCardNote;
                            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_CARD_RECORDER);
                            // Reached only when every step above completes without an exception.
                            canNext = true;
                            break;
                        case "game_win_single_dizhu":
                            // The win payload is stored before the winner's branch is chosen, so
                            // every branch reads the same data.
                            TableCallGameWin winCall = ((TableCallGameWinPackage)msg.registerObj).result;
                            MonoSingleton<DLJingdianManager>.Instance.gameWinData = winCall;
                            // isGameWin_Single is true here and false in game_win, which tells the
                            // settlement which kind of win it handles.
                            MonoSingleton<DLJingdianManager>.Instance.isGameWin_Single = true;
                            
                            // Only a local win ends the game here and resets the per-round values.
                            // An opponent's win only plays the throw-out animation, and settlement
                            // continues below.
                            if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.winSeat == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                            {
                                MonoSingleton<DLJingdianManager>.Instance.inGame = false;
                                
                                // A malformed payload here is reported to analytics instead of
                                // aborting. GameWinHandler still runs.
                                try
                                {
                                    //出牌面板中托游动画
                                    myoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);

                                    // Clears the emote voice cooldown, the rank nodes and the
                                    // target task before settlement.
                                    Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                                    leftPlayerHead.HideRankNode();
                                    rightPlayerHead.HideRankNode();
                                    HideTargetTask();
                                    MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                    // The queue is blocked for the settlement run by
                                    // GameWinHandler.
                                    canNext = false;
                                    MonoSingleton<DLJDJiesuanMgr>.Instance.isKeepWin = false;
                                    // userTitleInfo must be present, or this line throws and the
                                    // rest of the try block is skipped.
                                    myPlayerHead.JiesuanUpdateTitle(winCall.userTitleInfo.title, UserData.Instance.userName);

                                    // Event 2109 is raised on both win paths.
                                    EventCenter.Instance.SendEvent(2109);

                                    myPlayerHead.ChangeAiHeadShow(false);
                                    leftPlayerHead.ChangeAiHeadShow(false);
                                    rightPlayerHead.ChangeAiHeadShow(false);

                                    // Each switch maps a view seat to the seat1, seat2 or seat3
                                    // array. A seat id outside 1 to 3 updates nothing.
                                    switch (MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                    {
                                        case 1:
                                            // Index [1] of each seat array is the new coin total.
                                            // Index [0], used below, is the amount won or lost.
                                            leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat1[1]));
                                            break;
                                        case 2:
                                            leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat2[1]));
                                            break;
                                        case 3:
                                            leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat3[1]));
                                            break;
                                    }

                                    switch (MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                    {
                                        case 1:
                                            rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat1[1]));
                                            break;
                                        case 2:
                                            rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat2[1]));
                                            break;
                                        case 3:
                                            rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat3[1]));
                                            break;
                                    }

                                    switch (MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                    {
                                        case 1:
                                            myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat1[1]), true);
                                            break;
                                        case 2:
                                            myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat2[1]), true);
                                            break;
                                        case 3:
                                            myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat3[1]), true);
                                            break;
                                    }

                                    // multiList is indexed by seatId - 1. The starting value of 1
                                    // is overwritten straight away.
                                    int serverMulti = 1;
                                    serverMulti = winCall.multiList[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1];
                                    bottomCom.multiCom.RefreshMultiWin(MonoSingleton<DLJingdianManager>.Instance.gameWinData.publicmulti,
                                        MonoSingleton<DLJingdianManager>.Instance.gameWinData.basemulti, serverMulti);
                                }
                                catch (Exception ex)
                                {
                                    GAManager.Instance.track(GAManager.EventType.game, "errorSend", "card1",
                                        ex.Message);
                                }
                                // GameWinHandler starts even when the try block failed part way.
                                StartCoroutine(GameWinHandler());
                                
                                // Restores the default values for the next round.
                                MonoSingleton<DLJingdianManager>.Instance.showSpecialBgMusicThreshold = 2;
                                // jiabeiMulti and the three per-seat jiabei values go back to 1
                                // for the next round.
                                MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti = 1;
                                MonoSingleton<DLJingdianManager>.Instance.mySeatJiabei = 1;
                                MonoSingleton<DLJingdianManager>.Instance.leftSeatJiabei = 1;
                                MonoSingleton<DLJingdianManager>.Instance.rightSeatJiabei = 1;
                                // Leaving here skips the score fly below, so a local
                                // single-landlord win shows no flying scores.
                                break;
                            }
                            else if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.winSeat == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                            {
                                // When the winner is left or right, only that panel plays the
                                // throw-out effect. settlement then continues below.
                                leftoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                            }
                            else if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.winSeat == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                            {
                                rightoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                            }
                            
                            // Reached only when an opponent won. Each head gets its new coin total
                            // and a flying score.
                            try
                            {
                                
                                // limitInfo[seat - 1][0] is a capped amount passed to FlyScore,
                                // narrowed to int.
                                long outCoin_left = winCall.limitInfo[MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1][0];
                                long outCoin_right = winCall.limitInfo[MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1][0];
                                long outCoin_my = winCall.limitInfo[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1][0];
                                switch (MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                {
                                    case 1:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat1[1]));
                                        // seat arrays hold boxed values, so Convert.ToInt64 is
                                        // used to read index 0 as the amount won or lost.
                                        leftoperaCom.FlyScore(Convert.ToInt64(winCall.seat1[0]), (int)outCoin_left);
                                        break;
                                    case 2:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat2[1]));
                                        leftoperaCom.FlyScore(Convert.ToInt64(winCall.seat2[0]), (int)outCoin_left);
                                        break;
                                    case 3:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat3[1]));
                                        leftoperaCom.FlyScore(Convert.ToInt64(winCall.seat3[0]), (int)outCoin_left);
                                        break;
                                }

                                switch (MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                {
                                    case 1:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat1[1]));
                                        rightoperaCom.FlyScore(Convert.ToInt64(winCall.seat1[0]), (int)(outCoin_right));
                                        break;
                                    case 2:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat2[1]));
                                        rightoperaCom.FlyScore(Convert.ToInt64(winCall.seat2[0]), (int)(outCoin_right));
                                        break;
                                    case 3:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat3[1]));
                                        rightoperaCom.FlyScore(Convert.ToInt64(winCall.seat3[0]), (int)(outCoin_right));
                                        break;
                                }

                                switch (MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                {
                                    case 1:
                                        myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat1[1]), true);
                                        myoperaCom.FlyScore(Convert.ToInt64(winCall.seat1[0]), (int)outCoin_my);
                                        break;
                                    case 2:
                                        myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat2[1]), true);
                                        myoperaCom.FlyScore(Convert.ToInt64(winCall.seat2[0]), (int)outCoin_my);
                                        break;
                                    case 3:
                                        myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(winCall.seat3[1]), true);
                                        myoperaCom.FlyScore(Convert.ToInt64(winCall.seat3[0]), (int)outCoin_my);
                                        break;
                                }

                                // The multiplier is refreshed with public, base and the local
                                // seat's multi, as in the local-win path.
                                int serverMulti = 1;
                                serverMulti = winCall.multiList[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1];
                                bottomCom.multiCom.RefreshMultiWin(MonoSingleton<DLJingdianManager>.Instance.gameWinData.publicmulti,
                                    MonoSingleton<DLJingdianManager>.Instance.gameWinData.basemulti, serverMulti);
                                
                            }
                            catch (Exception ex)
                            {
                                GAManager.Instance.track(GAManager.EventType.game, "errorSend", "card1",
                                    ex.Message);
                            }
                            
                            break;
                        case "game_win":
                            // inGame is cleared before the try block, so it is false even when the
                            // payload is malformed.
                            MonoSingleton<DLJingdianManager>.Instance.inGame = false;
                            MonoSingleton<DLJingdianManager>.Instance.isGameWin_Single = false;
                            // Same settlement as the single-landlord win. Analytics catches
                            // malformed data so GameWinHandler still runs.
                            try
                            {
                                Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                                // The partner voice flag is set only for this win type.
                                MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                                leftPlayerHead.HideRankNode();
                                rightPlayerHead.HideRankNode();
                                HideTargetTask();
                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                // The queue is blocked for the settlement run by GameWinHandler.
                                canNext = false;
                                MonoSingleton<DLJDJiesuanMgr>.Instance.isKeepWin = false;
                                // The cast runs inside the try block, so a wrong payload type is
                                // reported to analytics and gameWinData keeps its earlier value.
                                var _check = ((TableCallGameWinPackage)msg.registerObj).result;
                                MonoSingleton<DLJingdianManager>.Instance.gameWinData = _check;

                                myPlayerHead.JiesuanUpdateTitle(_check.userTitleInfo.title, UserData.Instance.userName);

                                EventCenter.Instance.SendEvent(2109);
                                myPlayerHead.ChangeAiHeadShow(false);
                                leftPlayerHead.ChangeAiHeadShow(false);
                                rightPlayerHead.ChangeAiHeadShow(false);
                                // Unlike the opponent-win path of the single-landlord case, this
                                // path updates only the opponents' totals and flies no scores.
                                switch (MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                {
                                    case 1:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_check.seat1[1]));
                                        break;
                                    case 2:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_check.seat2[1]));
                                        break;
                                    case 3:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_check.seat3[1]));
                                        break;
                                }

                                switch (MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                {
                                    case 1:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_check.seat1[1]));
                                        break;
                                    case 2:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_check.seat2[1]));
                                        break;
                                    case 3:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_check.seat3[1]));
                                        break;
                                }

                                int serverMulti = 1;
                                // multiList is indexed by seatId - 1. The starting value of 1 is
                                // overwritten straight away.
                                serverMulti = _check.multiList[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1];
                                bottomCom.multiCom.RefreshMultiWin(MonoSingleton<DLJingdianManager>.Instance.gameWinData.publicmulti,
                                    MonoSingleton<DLJingdianManager>.Instance.gameWinData.basemulti, serverMulti);
                            }
                            catch (Exception ex)
                            {
                                GAManager.Instance.track(GAManager.EventType.game, "errorSend", "card1",
                                    ex.Message);
                            }

                            // The extra settlement animation plays only when farmers win double.
                            if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.nongminWinDouble == 1)
                            {
                                _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.JieSuan);
                            }
                            // GameWinHandler starts whether or not the try block completed.
                            StartCoroutine(GameWinHandler());

                            // Resets the music threshold and every jiabei multiplier to their
                            // defaults for the next round.
                            MonoSingleton<DLJingdianManager>.Instance.showSpecialBgMusicThreshold = 2;
                            MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti = 1;
                            MonoSingleton<DLJingdianManager>.Instance.mySeatJiabei = 1;
                            MonoSingleton<DLJingdianManager>.Instance.leftSeatJiabei = 1;
                            MonoSingleton<DLJingdianManager>.Instance.rightSeatJiabei = 1;
                            break;
                        case "rb":
                            // robots must hold an entry at seatId - 1 for all three seats, or the
                            // lookups throw.
                            var robot = ((TableCallRbPackage)msg.registerObj).result;
                            // robots[seat - 1] is compared as text, so true and "True" both count
                            // as robot takeover.
                            var seat1Status = robot.robots[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                            // Only the local seat enters takeover mode. The others just change
                            // their head icon.
                            TuoguanStateSet(seat1Status);
                            myPlayerHead.ChangeAiHeadShow(seat1Status);
                        

                            // The left and right statuses only change their head icons.
                            var seat2Status = robot.robots[MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                            leftPlayerHead.ChangeAiHeadShow(seat2Status);
                            var seat3Status = robot.robots[MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                            rightPlayerHead.ChangeAiHeadShow(seat3Status);
                        
                            // The queue is re-enabled at once, because takeover changes need no
                            // animation.
                            canNext = true;
                            break;

                        case "showBaseCard":
                            var showBaseResult = ((TableCallShowBaseCardPackage)msg.registerObj).result;
                            // A non-zero code means failure, and the server text is shown as a
                            // tip.
                            if (showBaseResult.code == 0)
                            {
                                var showData = showBaseResult.baseCardItem;
                                // Only bcdesc and bcmulti are copied into the parameter passed to
                                // this view's SetBaseCardShow.
                                ShowBaseCardParam showBaseCardParam = new ShowBaseCardParam();
                                showBaseCardParam.bcdesc = showBaseResult.bcdesc;
                                showBaseCardParam.bcmulti = showBaseResult.bcmulti;
                                SetBaseCardShow(showBaseCardParam);
                            }
                            else
                            {
                                // info carries the server's failure text. canNext is not touched
                                // in either branch.
                                GameCommon.ShowTips(showBaseResult.info);
                            }
                            break;
                        default:
                            // Unknown actions do nothing but re-enable the queue, so they cannot
                            // block it.
                            canNext = true;
                            break;
                    }
                }
            }
        }
        
    }
}
