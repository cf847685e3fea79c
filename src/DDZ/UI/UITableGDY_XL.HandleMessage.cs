/*
 * Handles server messages for the GDY_XL table view one at a time. HandleMessage is polled: it
 * takes the head of the GDYManager_XL action queue and routes it first by Name and then by
 * ActionName to a case. Each case updates shared state on GDYManager_XL, CardPlayerMgr and other
 * singletons, and drives the seat components and player heads. Most cases map server seat ids to
 * the me, left, right and opposite views through the seat ids that the table_info branch sets, so
 * a table_info has to be handled before those messages land on the right seats. The canNext field
 * keeps handling in order: a case closes it, then reopens it before returning, from a
 * GameCommon.DelayExecute callback after a fixed delay, or through a started coroutine. Some state
 * carries over from one message to the next, such as upStairsMulti, which the card case stores and
 * the two settle cases read later.
 */
using DDZ.Table;
using QFramework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UITableGDY_XL : UITableBaseView
    {
        /// <summary>
        /// Drains at most one queued server message per call, so it is meant to be polled, for
        /// example once per frame. canNext is the gate: a handler sets it false while its
        /// animations run, and only a later callback or the end of the handler sets it true again.
        /// A branch that leaves canNext false with no path back to true stalls every later message
        /// in actionList.
        /// </summary>
        public void HandleMessage()
        {
            // Only a non-empty actionList does anything. With an empty queue the call returns
            // without changing canNext or any other state, so polling every frame costs a single
            // Count check on the shared queue.
            if (MonoSingleton<GDYManager_XL>.Instance.actionList.Count > 0)
            {
                // While a previous message is still animating, the queue is left untouched, so
                // this message stays at the head and is taken on a later call.
                if (!canNext)
                {
                    return;
                }
                // Dequeue happens only after the gate check, so a message is never lost while
                // waiting; it is removed only when it is about to be handled.
                TMsgBody tMsgBody = MonoSingleton<GDYManager_XL>.Instance.actionList.Dequeue();
                // The log line runs for every dequeued message before its Name is checked, so a
                // message that is later dropped for an unknown Name still leaves its ActionName in
                // the log.
                QDebug.Log("==netpackage.ActionName==" + tMsgBody.ActionName);
                // Messages are routed on Name first ("table_info" or "table_call"), then
                // "table_call" messages on ActionName. Any other Name is dequeued and dropped
                // without touching canNext.
                if (tMsgBody.Name.Equals("table_info"))
                {
                    // innerTable is set to 1 here and again on game_ready, so either message marks
                    // the client as inside a table.
                    MonoSingleton<GDYManager_XL>.Instance.innerTable = 1;
                    // canNext stays false here, and this branch never sets it back to true itself.
                    // Reopening the gate is left to TableinfoHandler, which runs after this
                    // branch.
                    canNext = false;
                    // inQuene is cleared as soon as table data arrives, before any seat mapping is
                    // built from it.
                    MonoSingleton<GDYManager_XL>.Instance.inQuene = false;
                    // Entering a table clears the per-game flags (win shown, auto-play) so that
                    // state from an earlier table does not carry into this one.
                    shouldShowTargetTask = true;
                    MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin = false;
                    MonoSingleton<GDYManager_XL>.Instance.isTuoGuan = false;
                    // registerObj holds the decoded payload and is cast straight to the package
                    // type that matches this Name. Each table_call case below follows the same
                    // pattern with its own package type and then reads the result field.
                    TableInfoPackage tableInfoPackage = (TableInfoPackage)tMsgBody.registerObj;
                    // Everything below reads this one result object, and the same object is later
                    // handed to TableinfoHandler, so the coroutine sees exactly the data used here
                    // for the seat mapping.
                    TableInfo tableInfo = tableInfoPackage.result;
                    // The task-load event goes out before tableInfo is stored on the manager, so
                    // it only receives tableKindId from this message.
                    EventCenter.Instance.SendEvent(EventEnum.NOTIFY_MQG_LOADTASK, tableInfo.tableKindId);

                    MonoSingleton<GDYManager_XL>.Instance.tableInfo = tableInfo;
                    // callModeGrab is true only when config.grab equals exactly 1. A value of 0,
                    // or any other number, gives false.
                    MonoSingleton<GDYManager_XL>.Instance.callModeGrab = tableInfo.config.grab == 1;
                    // multi is read back from the manager's tableInfo, which was assigned two
                    // lines above, so it reflects this message rather than an earlier table.
                    MonoSingleton<GDYManager_XL>.Instance.multi = MonoSingleton<GDYManager_XL>.Instance.tableInfo.stat.tableMultiTotal;
                    // Only the first jiabeiInfo entry whose userId matches this client's real user
                    // id is kept. If none matches, myJiabeiInfo keeps whatever value it already
                    // had.
                    for (int i = 0; i < tableInfo.jiabeiInfo.Count; i++)
                    {
                        // GetRealMyUserId is called again for each entry here and for each seat
                        // check below, rather than being read once into a local. An empty
                        // jiabeiInfo list skips the loop entirely.
                        if (tableInfo.jiabeiInfo[i].userId == GetRealMyUserId())
                        {
                            MonoSingleton<GDYManager_XL>.Instance.myJiabeiInfo = tableInfo.jiabeiInfo[i];
                            break;
                        }
                    }
                    // The seat map is rebuilt on every table_info, so seat ids 1 to 4 always point
                    // at this message's seat objects. Keys are 1-based to match the seat ids the
                    // server sends.
                    MonoSingleton<GDYManager_XL>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    // The map is freshly created on the line above, so Add cannot meet a duplicate
                    // key: each of the four keys is added once, from seat1 through seat4 of the
                    // stored tableInfo.
                    MonoSingleton<GDYManager_XL>.Instance.tableseatDict.Add(1, MonoSingleton<GDYManager_XL>.Instance.tableInfo.seat1);
                    MonoSingleton<GDYManager_XL>.Instance.tableseatDict.Add(2, MonoSingleton<GDYManager_XL>.Instance.tableInfo.seat2);
                    MonoSingleton<GDYManager_XL>.Instance.tableseatDict.Add(3, MonoSingleton<GDYManager_XL>.Instance.tableInfo.seat3);
                    MonoSingleton<GDYManager_XL>.Instance.tableseatDict.Add(4, MonoSingleton<GDYManager_XL>.Instance.tableInfo.seat4);
                    // Seats run in a fixed cycle: right is my seat plus 1, opposite is plus 2,
                    // left is plus 3, wrapping from 4 back to 1. For example, mySeatId 3 gives
                    // right 4, opposite 1 and left 2. If no seat's uid matches, the four ids keep
                    // their previous values.
                    if (tableInfo.seat1.uid == GetRealMyUserId())
                    {
                        // Seat 1 gives right 2, opposite 3 and left 4, the first step of the
                        // wrap-around cycle.
                        MonoSingleton<GDYManager_XL>.Instance.mySeatId = 1;
                        MonoSingleton<GDYManager_XL>.Instance.rightSeatId = 2;
                        MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId = 3;
                        MonoSingleton<GDYManager_XL>.Instance.leftSeatId = 4;
                    }
                    else if (tableInfo.seat2.uid == GetRealMyUserId())
                    {
                        // The assignments are in a different order from the seat-1 branch, but the
                        // values follow the same cycle: mySeatId 2 gives right 3, opposite 4 and
                        // left 1.
                        MonoSingleton<GDYManager_XL>.Instance.mySeatId = 2;
                        MonoSingleton<GDYManager_XL>.Instance.rightSeatId = 3;
                        MonoSingleton<GDYManager_XL>.Instance.leftSeatId = 1;
                        MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId = 4;
                    }
                    else if (tableInfo.seat3.uid == GetRealMyUserId())
                    {
                        MonoSingleton<GDYManager_XL>.Instance.mySeatId = 3;
                        MonoSingleton<GDYManager_XL>.Instance.rightSeatId = 4;
                        MonoSingleton<GDYManager_XL>.Instance.leftSeatId = 2;
                        MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId = 1;
                    }
                    else if (tableInfo.seat4.uid == GetRealMyUserId())
                    {
                        // Seat 4 wraps all the way: right 1, opposite 2 and left 3.
                        MonoSingleton<GDYManager_XL>.Instance.mySeatId = 4;
                        MonoSingleton<GDYManager_XL>.Instance.rightSeatId = 1;
                        MonoSingleton<GDYManager_XL>.Instance.leftSeatId = 3;
                        MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId = 2;
                    }
                    // Local view slots are fixed: 1001 is me, 1002 is left, 1003 is right and 1004
                    // is opposite. The same slot numbers are used for tableClock decoration and
                    // for the trick-settle gold fly.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1001, MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId]);
                    // Each lookup uses the seat ids chosen just above. An id outside 1 to 4 has no
                    // key in tableseatDict, and the indexer then throws KeyNotFoundException.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1002, MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1003, MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(1004, MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId]);
                    // The user-info refresh is sent only after all four slots have their seat
                    // data.
                    EventCenter.Instance.SendEvent(EventEnum.UPDATE_USERINFO_TABLE);
                    // The clock decorations are set only after all four slots hold this table's
                    // seat data and the user-info refresh event has gone out.
                    myoperaCom.tableClock.SetDecoration(1001);
                    leftoperaCom.tableClock.SetDecoration(1002);
                    rightoperaCom.tableClock.SetDecoration(1003);
                    oppositeoperaCom.tableClock.SetDecoration(1004);
                    // Each seat's sex is copied into the manager's gender fields in the same me,
                    // left, right, opposite order that the seat slots use.
                    MonoSingleton<GDYManager_XL>.Instance.myGender = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId].sex;
                    MonoSingleton<GDYManager_XL>.Instance.leftGender = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId].sex;
                    MonoSingleton<GDYManager_XL>.Instance.rightGender = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId].sex;
                    MonoSingleton<GDYManager_XL>.Instance.oppositeGender = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId].sex;
                    // The three card-recorder counters are taken only from my own seat's data.
                    Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId].cardNote;
                    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId].cardNoteByTimes;
                    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId].cardNoteInfinite;
                    // The room description is shown after tableInfo has been stored on the manager
                    // in this branch.
                    tipCom.ShowRoomDesc();
                    // SetMySeatInfo is called only for my head. The four SetPlayerDataInfo calls
                    // then pass each view's uid together with its server seat id, so each head
                    // stays tied to one server seat until the next table_info rebuilds the
                    // mapping.
                    myPlayerHead.SetMySeatInfo();
                    myPlayerHead.SetPlayerDataInfo(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.mySeatId].uid, MonoSingleton<GDYManager_XL>.Instance.mySeatId);
                    leftPlayerHead.SetPlayerDataInfo(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.leftSeatId].uid, MonoSingleton<GDYManager_XL>.Instance.leftSeatId);
                    rightPlayerHead.SetPlayerDataInfo(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.rightSeatId].uid, MonoSingleton<GDYManager_XL>.Instance.rightSeatId);
                    oppositePlayerHead.SetPlayerDataInfo(MonoSingleton<GDYManager_XL>.Instance.tableseatDict[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId].uid, MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId);

                    // The rest of table setup runs in a coroutine. From the code shown here, that
                    // coroutine is the only thing that can reopen canNext for this message.
                    StartCoroutine(TableinfoHandler(tableInfo));
                }
                else if (tMsgBody.Name.Equals("table_call"))
                {
                    // ActionName is matched as an exact, case-sensitive string. Each case casts
                    // registerObj to its own package type, so the action name and the payload type
                    // have to agree.
                    switch (tMsgBody.ActionName)
                    {
                        case "game_ready":
                            {
                                // game_ready ends any reconnect attempt, since a new hand has
                                // started.
                                EventCenter.Instance.SendEvent(EventEnum.StopReconnect);

                                // innerTable and inGame are both set before any view in this case
                                // is updated.
                                MonoSingleton<GDYManager_XL>.Instance.innerTable = 1;
                                MonoSingleton<GDYManager_XL>.Instance.inGame = true;
                                // The three shared bars switch to CardBtnState.gameReady, and then
                                // card making is turned on for topCom.
                                topCom.UpdateState(CardBtnState.gameReady);
                                bottomCom.UpdateState(CardBtnState.gameReady);
                                tipCom.UpdateState(CardBtnState.gameReady);
                                topCom.SetCardMake(true);
                                // All four seat components switch to PlayerOperaState.GameReady
                                // together, before the hand's chips are shown.
                                myoperaCom.UpdateState(PlayerOperaState.GameReady);
                                leftoperaCom.UpdateState(PlayerOperaState.GameReady);
                                rightoperaCom.UpdateState(PlayerOperaState.GameReady);
                                oppositeoperaCom.UpdateState(PlayerOperaState.GameReady);
                                // The chip bag view is initialised at the start of every hand,
                                // before any bomb_settle in that hand builds a chip heap on it.
                                _chipBagCom.InitView();
                                // The other players' played-card records are cleared at the start
                                // of each hand, because the "card" handler only rebuilds them per
                                // seat.
                                Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
                                Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
                                Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
                                // The gate stays closed until GameReadyHandler, started below,
                                // reopens it.
                                canNext = false;
                                // The cast uses the game_ready package type. Its result is stored
                                // on the manager and also passed to GameReadyHandler.
                                TableCallGameReadyPackage _gameReadyMsg = (TableCallGameReadyPackage)tMsgBody.registerObj;
                                TableCallGameReady readyInfo = _gameReadyMsg.result;
                                // The ready data is stored before the heads are reset and before
                                // GameReadyHandler starts, so both work from the same object.
                                MonoSingleton<GDYManager_XL>.Instance.gameReady = readyInfo;
                                // tchip is indexed by seat id minus 1, so it must hold an entry
                                // for each of the four seats (index 0 to 3). Only my own head
                                // passes true as the second argument.
                                myPlayerHead.ResetPlayerTCoin(readyInfo.tchip[MonoSingleton<GDYManager_XL>.Instance.mySeatId - 1], true);
                                // For example, with leftSeatId 4 the left head reads tchip[3]. A
                                // seat id of 0, left over when no seat matched, would give index
                                // -1, and the list indexer throws.
                                leftPlayerHead.ResetPlayerTCoin(readyInfo.tchip[MonoSingleton<GDYManager_XL>.Instance.leftSeatId - 1]);
                                rightPlayerHead.ResetPlayerTCoin(readyInfo.tchip[MonoSingleton<GDYManager_XL>.Instance.rightSeatId - 1]);
                                oppositePlayerHead.ResetPlayerTCoin(readyInfo.tchip[MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId - 1]);
                                // The base card display on topCom is hidden before the card count
                                // is reset.
                                topCom.HideBaseCardShow();
                                // The card count shown is reset to a fixed 98 here, before
                                // central_card sets it from tileRemainingCount.
                                ShowCardNum(98);
                                // TuoguanStateSet(false) runs before GameReadyHandler starts, so
                                // every hand begins with that state off, whatever it was at the
                                // end of the previous hand.
                                TuoguanStateSet(false);
                                // Unity runs a coroutine up to its first yield inside
                                // StartCoroutine, so the first part of GameReadyHandler runs
                                // before the two flag assignments that follow.
                                StartCoroutine(GameReadyHandler(readyInfo));
                                // Both flags are cleared on every game_ready, after the handler
                                // coroutine has started.
                                MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                                Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                                break;
                            }
                        // Bankrupt seats are marked and the gate is reopened right away; none of
                        // this is delayed.
                        case "bankrupt":
                            {
                                // This case is synchronous: the gate is closed, the seats are
                                // marked, and the gate is reopened before the method returns, so
                                // the next message can be taken on the next poll.
                                canNext = false;
                                TableCallBankruptPackage _bankruptPackage = (TableCallBankruptPackage)tMsgBody.registerObj;
                                // The result is stored on the manager before the decrement below,
                                // so the stored object and this local are the same instance.
                                XLBankruptInfo result = _bankruptPackage.result;
                                MonoSingleton<GDYManager_XL>.Instance.bankruptInfo = result;
                                // The timeout is decremented in the stored result object itself,
                                // so bankruptInfo on the manager also holds the reduced value.
                                // Each message decrements it once; for example, 30 becomes 29.
                                result.bankruptTimeOut--;
                                // Each entry is a server seat id passed to SetPlayerChongzhizhong
                                // as it stands. An empty list marks no seat, but the gate still
                                // reopens.
                                foreach (int index in result.bankruptSeatIds)
                                {
                                    // Every listed seat receives the same decremented timeout from
                                    // this one message.
                                    SetPlayerChongzhizhong(index, result.bankruptTimeOut);
                                }
                                canNext = true;

                                break;
                            }
                        case "bankrupt_process":
                            {
                                // Like bankrupt, this case closes and reopens the gate within the
                                // same call, so it never holds the queue between polls.
                                canNext = false;
                                TableCallBankruptProcessPackage _bankrupt_process = (TableCallBankruptProcessPackage)tMsgBody.registerObj;
                                // Only the single player object in the result is read. Its
                                // bankruptState selects the branch below.
                                XLBankruptProcessPlayerInfo player = _bankrupt_process.result.player;

                                // bankruptState 0 puts the seat back to normal with its new chips.
                                // State 3 marks it as conceded and bankrupt. Any other state
                                // changes nothing but still reopens the gate.
                                if (player.bankruptState == 0)
                                {
                                    // seatId, userChips and goldenBellCount are passed to
                                    // SetPlayerNormal exactly as received, with no seat mapping
                                    // applied.
                                    SetPlayerNormal(player.seatId, player.userChips, player.goldenBellCount);
                                }
                                else if (player.bankruptState == 3)
                                {
                                    // SetPlayerRenshu runs before SetPlayerBankrupt for the same
                                    // seat.
                                    SetPlayerRenshu(player.seatId);

                                    // SetPlayerBankrupt takes a list, so the single seat is
                                    // wrapped in a one-item list.
                                    List<int> jinruliuchengList = new List<int>()
                                    {
                                        player.seatId
                                    };
                                    SetPlayerBankrupt(jinruliuchengList);
                                    // The partner voice flag on UIJiesuanMgr is set only on the
                                    // state-3 path.
                                    MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                                }

                                canNext = true;
                                break;
                            }
                        case "bankrupt_reset_time":
                            {
                                // No delay is used here: the gate closes and reopens within this
                                // call.
                                canNext = false;
                                TableCallBankruptResetTimePackage _bankruptResetTimePackage = (TableCallBankruptResetTimePackage)tMsgBody.registerObj;
                                XLBankruptResetTimeInfo result = _bankruptResetTimePackage.result;
                                // The server seat id and chargingTimeOut go to SetPlayerZhifuzhong
                                // unchanged. Unlike bankrupt, no decrement is applied to the
                                // timeout.
                                SetPlayerZhifuzhong(result.seatId, result.chargingTimeOut);

                                canNext = true;

                                break;
                            }
                        // Any "next" stops all three opponents' top-up and paying countdowns, so a
                        // turn change clears those labels.
                        case "next":
                            {
                                // The gate closes here and stays closed after this case returns.
                                // The coroutine started at the end of the case is what follows.
                                canNext = false;
                                // My own head's countdown texts are not stopped, only those on the
                                // left, right and opposite heads.
                                leftPlayerHead.chongZhiZhongText.Stop();
                                leftPlayerHead.zhifuZhongText.Stop();

                                rightPlayerHead.chongZhiZhongText.Stop();
                                rightPlayerHead.zhifuZhongText.Stop();

                                oppositePlayerHead.chongZhiZhongText.Stop();
                                oppositePlayerHead.zhifuZhongText.Stop();

                                // The turn data is cast from the next package. Its stat object
                                // supplies most of the fields stored below.
                                TableCallNextPackage _nextMsg = (TableCallNextPackage)tMsgBody.registerObj;
                                TableCallNext msgInfo = _nextMsg.result;
                                // ccrc is stored only when the turn is mine. The other fields
                                // below are stored for every seat's turn.
                                if (msgInfo.seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    // ccrc comes from stat, like called, isNewRound, topcards and
                                    // topCardPoint below, while canCatchCards and autoPass sit
                                    // directly on the result.
                                    MonoSingleton<GDYManager_XL>.Instance.ccrc = msgInfo.stat.ccrc;
                                }
                                // These six fields are overwritten from every next message, so
                                // they always describe the latest turn, whoever's turn it is.
                                MonoSingleton<GDYManager_XL>.Instance.called = msgInfo.stat.call;
                                MonoSingleton<GDYManager_XL>.Instance.canCatchCardsServer = msgInfo.canCatchCards;
                                MonoSingleton<GDYManager_XL>.Instance.autoPass = msgInfo.autoPass;
                                MonoSingleton<GDYManager_XL>.Instance.isNewRound = msgInfo.stat.isNewTrick;
                                MonoSingleton<GDYManager_XL>.Instance.topcards = msgInfo.stat.topcard;
                                MonoSingleton<GDYManager_XL>.Instance.topCardPoint = msgInfo.stat.topCardPoint;
                                // On a new trick, the bomb-settle data is reset so bomb counts
                                // from the previous trick do not carry over. The reset object is
                                // reused if one exists, and created if it is null.
                                if (msgInfo.stat.isNewTrick)
                                {
                                    // When the settle object already exists, only its bombInfo and
                                    // bombNumber are reset, so any other fields set by an earlier
                                    // bomb_settle stay in place.
                                    if (MonoSingleton<GDYManager_XL>.Instance.tableBombSettle != null)
                                    {
                                        MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombInfo = new BombInfo();
                                        MonoSingleton<GDYManager_XL>.Instance.tableBombSettle.bombNumber = 0;
                                    }
                                    else
                                    {
                                        MonoSingleton<GDYManager_XL>.Instance.tableBombSettle = new TableCallBombSettle();
                                    }
                                    // ResetBombNum is sent on every new trick, whether the settle
                                    // object was reset or newly created.
                                    EventCenter.Instance.SendEvent(EventEnum.ResetBombNum);
                                }
                                // NextHandler is expected to reopen canNext; this case leaves it
                                // closed.
                                StartCoroutine(NextHandler(msgInfo));
                                break;
                            }
                        // The jiefeng animation is shown only on the seat whose id matches. The
                        // gate reopens after a fixed 2 seconds, even if no seat matched.
                        case "jiefeng":
                            {
                                // The gate closes before any animation starts. Only the delayed
                                // callback below reopens it.
                                canNext = false;
                                TableCallJieFengPackage _JiefengMsgPackage = (TableCallJieFengPackage)tMsgBody.registerObj;
                                TableCallJieFeng _JiefengMsg = _JiefengMsgPackage.result;
                                // jiefengSeatId is a server seat id, matched against the four
                                // mapped ids in me, left, right, opposite order. At most one seat
                                // shows the animation.
                                int _seatId = _JiefengMsg.jiefengSeatId;
                                if (_seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    // The same _jiefengEffectPrefab is passed whichever seat shows
                                    // the animation.
                                    myoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                                }
                                else if (_seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                {
                                    leftoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                                }
                                else if (_seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                {
                                    rightoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                                }
                                else if (_seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                {
                                    oppositeoperaCom.ShowJiefengAni(_jiefengEffectPrefab);
                                }
                                // This 2-second delay is the minimum time the jiefeng effect holds
                                // the queue.
                                GameCommon.DelayExecute(2, delegate (object[] obj)
                                {
                                    // The callback only reopens the gate. It does not stop or hide
                                    // the jiefeng animation, which keeps running on its own.
                                    canNext = true;
                                });
                                break;
                            }
                        case "central_card":
                            {
                                // The gate stays closed through every staggered draw below and
                                // reopens only from the delayed callback at the end of this case.
                                canNext = false;
                                TableCallCentralCardPackage _centralCardMsg = (TableCallCentralCardPackage)tMsgBody.registerObj;
                                TableCallCentralCard _centralCardData = _centralCardMsg.result;
                                // Each entry names a server seat, and values above 10 carry the
                                // mark handled in the loop.
                                List<int> drawSequence = _centralCardData.drawSequence;
                                // All four seats' played cards are cleared before any draw starts.
                                // Only my own clear passes true.
                                rightoperaCom.ClearOutCards();
                                leftoperaCom.ClearOutCards();
                                oppositeoperaCom.ClearOutCards();
                                myoperaCom.ClearOutCards(true);
                                // The displayed count comes from tileRemainingCount, replacing the
                                // fixed 98 set on game_ready.
                                ShowCardNum(_centralCardData.tileRemainingCount);
                                // Each draw in the sequence starts 0.2 s after the previous one; a seat
                                // entry above 10 marks a special draw of seat (entry - 10).
                                float _waitSecs = 0.2f;
                                // _marked and _markIndex record the last marked entry. A later
                                // marked entry in the same sequence overwrites an earlier one.
                                bool _marked = false;
                                int _markIndex = 0;
                                // n runs from 1 to Count, so drawSequence[n - 1] covers every
                                // entry. An empty sequence starts no draw, but the delayed
                                // callback still reopens the gate.
                                for (int n = 1; n <= drawSequence.Count; n++)
                                {
                                    int seat = drawSequence[n - 1];
                                    // For example, an entry of 13 becomes seat 3 and marks this
                                    // step. An entry of exactly 10 is not marked and matches no
                                    // seat, so it starts no draw.
                                    if (seat > 10)
                                    {
                                        seat -= 10;
                                        _marked = true;
                                        _markIndex = n;
                                    }
                                    // For example, the third entry (n = 3) waits 2 × 0.2 = 0.4
                                    // seconds. Every draw is started in this one loop, and they
                                    // are spread out only by their wait values.
                                    float wait = (n - 1) * _waitSecs;
                                    if (seat == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                    {
                                        // My own draw gets both the new hand and the drawn card,
                                        // so my hand is rebuilt, while the other seats only get a
                                        // count.
                                        StartCoroutine(DealCentralCard(_centralCardData.handCards, _centralCardData.card, wait));
                                    }
                                    else if (seat == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                    {
                                        // The count goes up before the coroutine starts, so the
                                        // coroutine receives the new total. For example, 5 becomes
                                        // 6 and 6 is passed.
                                        tipCom.leftSeatCard++;
                                        StartCoroutine(SendOtherCard(leftFlyObj, leftoperaCom.displayTrans, leftoperaCom.cardCountTrans, wait, tipCom.leftSeatCard, 3));
                                    }
                                    else if (seat == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                    {
                                        tipCom.rightSeatCard++;
                                        StartCoroutine(SendOtherCard(rightFlyObj, rightoperaCom.displayTrans, rightoperaCom.cardCountTrans, wait, tipCom.rightSeatCard, 1));
                                    }
                                    else if (seat == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                    {
                                        tipCom.oppositeSeatCard++;
                                        StartCoroutine(SendOtherCard(oppFlyObj, oppositeoperaCom.displayTrans, oppositeoperaCom.cardCountTrans, wait, tipCom.oppositeSeatCard, 2));
                                    }
                                }
                                // A remaining count of zero or below counts here, so a negative
                                // count also switches the track.
                                if (_centralCardData.tileRemainingCount <= 0)
                                {
                                    // The low-stock background track plays once the remaining
                                    // count reaches zero or below.
                                    SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);
                                }
                                // For example, a marked entry at index 2 gives 2.5 + 1 × 0.2 = 2.7
                                // seconds. With no marked entry the gate waits a fixed 0.9
                                // seconds, whatever the length of the sequence.
                                float delayTime = _marked ? 2.5f + (_markIndex - 1) * _waitSecs : 0.9f;
                                GameCommon.DelayExecute(delayTime, delegate (object[] obj)
                                {
                                    // noPlayTip is read inside the callback, so the tip appears
                                    // only after the full delay has passed.
                                    if (_centralCardData.noPlayTip)
                                    {
                                        bottomCom.ShowNoPlayTip();
                                    }
                                    canNext = true;
                                    // The card recorder list is replaced only when the delay ends,
                                    // in the same callback that reopens the gate, not when the
                                    // message arrives.
                                    Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = _centralCardData.myCardNote;
                                });
                                break;
                            }
                        case "bomb_settle":
                            {
                                // playingEffectCount counts settle effects still running. It goes
                                // up here and comes back down in the 2.2-second callback below.
                                playingEffectCount++;
                                canNext = false;
                                // The settle data is cast from the bomb_settle package and stored
                                // on the manager at once, so a following next message can reset
                                // it.
                                TableCallBombSettlePackage _bombSettleMsg = (TableCallBombSettlePackage)tMsgBody.registerObj;
                                TableCallBombSettle _bombSettleData = _bombSettleMsg.result;
                                // The latest bomb settle replaces the stored one; "next" resets it
                                // when a new trick starts.
                                MonoSingleton<GDYManager_XL>.Instance.tableBombSettle = _bombSettleData;
                                // loseChips keeps the server's seat id strings as keys and is also
                                // passed whole to StartChipHeap, together with the two lists
                                // parsed from it.
                                Dictionary<string, List<long>> winLoseSettle = _bombSettleData.loseChips;
                                int _bombTotalNum = _bombSettleData.bombNumber;
                                long dom = _bombSettleData.chipHeapChipTotal;
                                int _windseatId = _bombSettleData.winSeatId;
                                // The start position is taken from the winner's server seat id
                                // before any losing seat is read.
                                Vector3 _startPos = GetChipBagPosition(_windseatId);
                                List<long> loseChipsNums = new List<long>();
                                List<int> loseseatIds = new List<int>();
                                // Keys of loseChips are seat ids as strings. Each value's first
                                // element is the chip amount. A key that is not a number makes
                                // int.Parse throw.
                                for (int i = 0; i < winLoseSettle.Count; i++)
                                {
                                    // ElementAt follows the dictionary's enumeration order, so
                                    // loseChipsNums and loseseatIds stay paired index by index. An
                                    // empty dictionary leaves both lists empty.
                                    KeyValuePair<string, List<long>> data = winLoseSettle.ElementAt(i);
                                    // Only Value[0] is read here. A value list with no elements
                                    // makes this index throw.
                                    var chip = data.Value[0];
                                    loseChipsNums.Add(chip);
                                    int seat = int.Parse(data.Key);
                                    loseseatIds.Add(seat);
                                }
                                // The chip-heap animation starts at the winner's chip bag, with a
                                // 1.3 and 0.4 timing pair.
                                StartCoroutine(_chipBagCom.StartChipHeap(_bombTotalNum, dom, _windseatId, loseChipsNums, _startPos, loseseatIds, winLoseSettle, 1.3f, 0.4f));
                                // ResetSpecialCardsState is sent only when bombInfo is present. A
                                // null bombInfo skips the event.
                                if (_bombSettleData.bombInfo != null)
                                {
                                    EventCenter.Instance.SendEvent(EventEnum.ResetSpecialCardsState);
                                }
                                // The queue reopens after 2.2 seconds, on a fixed timer that does
                                // not wait for the chip-heap coroutine.
                                GameCommon.DelayExecute(2.2f, delegate (object[] obj)
                                {
                                    canNext = true;
                                    playingEffectCount--;
                                });
                                // Role effects are shown only when a roleId is present.
                                // effects_defaultAll passes 1 where effects_default passes 0, and
                                // if both are listed, both effects play.
                                if (_bombSettleData.roleEffects != null && !string.IsNullOrEmpty(_bombSettleData.roleEffects.roleId))
                                {
                                    // Contains looks for an exact entry in the effects collection,
                                    // so each effect name has to match exactly.
                                    if (_bombSettleData.roleEffects.effects.Contains("effects_defaultAll"))
                                    {
                                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(_bombSettleData.roleEffects.roleId, "killAct", 1, 1, "role");

                                    }
                                    if (_bombSettleData.roleEffects.effects.Contains("effects_default"))
                                    {
                                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(_bombSettleData.roleEffects.roleId, "killAct", 0, 1, "role");

                                    }
                                }
                                break;
                            }
                        case "trick_settle":
                            {
                                // The gate closes here and is reopened only by one of the delayed
                                // callbacks at the end of this case.
                                canNext = false;

                                TableCallTrickSettlePackage _trickSettleMsg = (TableCallTrickSettlePackage)tMsgBody.registerObj;

                                // The result holds winLoseChips, patternName and roleEffects, and
                                // the whole object is stored on the manager below.
                                TableCallTrickSettle _trickSettleData = _trickSettleMsg.result;
                                // Keys of winLoseChips are seat id strings. Each value is [chip,
                                // jiabei], so every list must have at least two elements or the
                                // [1] index throws. The jiabei value is read but not used.
                                Dictionary<string, List<long>> winLoseSettle = _trickSettleData.winLoseChips;

                                // The coroutine gets the same dictionary that the loop below
                                // reads, and it starts before the result is stored on the manager.
                                StartCoroutine(TrickSettleScoreFly(winLoseSettle));
                                MonoSingleton<GDYManager_XL>.Instance.tableTrickSettle = _trickSettleData;
                                // The pattern event is raised only when patternName is non-empty;
                                // the null check is already covered by IsNullOrEmpty.
                                if (_trickSettleData.patternName != null && !string.IsNullOrEmpty(_trickSettleData.patternName))
                                {
                                    EventCenter.Instance.SendEvent(EventEnum.TrickSetllePattern);
                                }

                                // Server seat ids are converted to local view slots 1001 to 1004
                                // for the gold-fly effect. A seat counts as a winner only when its
                                // chip is strictly greater than 0, so a chip of 0 counts as a
                                // loss.
                                Dictionary<int, bool> winStatus = new Dictionary<int, bool>();
                                Dictionary<int, long> winLoseChips = new Dictionary<int, long>();
                                for (int i = 0; i < winLoseSettle.Count; i++)
                                {
                                    KeyValuePair<string, List<long>> data = winLoseSettle.ElementAt(i);
                                    // int.Parse throws on a key that is not a number, as in
                                    // bomb_settle.
                                    var _seatId = int.Parse(data.Key);
                                    var _chip = data.Value[0];
                                    var _jiabei = data.Value[1];
                                    if (_seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                    {
                                        // For example, a chip of -300 for my seat stores false
                                        // under 1001 and -300 as its amount.
                                        winStatus[1001] = _chip > 0;
                                        winLoseChips[1001] = _chip;
                                    }
                                    else if (_seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                    {
                                        winStatus[1002] = _chip > 0;
                                        winLoseChips[1002] = _chip;
                                    }
                                    else if (_seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                    {
                                        winStatus[1003] = _chip > 0;
                                        winLoseChips[1003] = _chip;
                                    }
                                    else if (_seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                    {
                                        winStatus[1004] = _chip > 0;
                                        winLoseChips[1004] = _chip;
                                    }
                                }

                                // A seat id that matches none of the four mapped ids adds nothing,
                                // so the two dictionaries can hold fewer than four slots.
                                GDYTableFxCtrl_XL.Instance.PlayFxGoldFly(winStatus, winLoseChips);

                                // Role effects follow the same rule as in bomb_settle: a roleId
                                // has to be present, and then each listed effect name triggers one
                                // ShowRoleEffect call.
                                if (_trickSettleData.roleEffects != null && !string.IsNullOrEmpty(_trickSettleData.roleEffects.roleId))
                                {
                                    if (_trickSettleData.roleEffects.effects.Contains("effects_defaultAll"))
                                    {
                                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(_trickSettleData.roleEffects.roleId, "killAct", 1, 1, "role");

                                    }
                                    if (_trickSettleData.roleEffects.effects.Contains("effects_default"))
                                    {
                                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(_trickSettleData.roleEffects.roleId, "killAct", 0, 1, "role");

                                    }
                                }
                                // After 1.5 seconds, an upStairsMulti above 1 adds the up-stairs
                                // effect, the multiplier animation and the eye state, and the gate
                                // reopens 1 + 1.167 seconds later (3.667 seconds in total).
                                // Otherwise it reopens at 1.5 seconds. upStairsMulti is the value
                                // stored by the most recent "card" message.
                                GameCommon.DelayExecute(1.5f, delegate (object[] obj)
                                {
                                    if (MonoSingleton<GDYManager_XL>.Instance.upStairsMulti > 1)
                                    {
                                        // The up-stairs effect is placed under the child at
                                        // BottomParent/FxPai of this view, and 0f is passed as its
                                        // second argument.
                                        GDYTableFxCtrl_XL.Instance.PlayFx_PlayShangLou(transform.Find("BottomParent/FxPai"), 0f);
                                        GameCommon.DelayExecute(1f, delegate (object[] obj1)
                                        {
                                            // The multiplier animation receives upStairsMulti as
                                            // text, along with the table multi last stored by the
                                            // card or table_info case.
                                            bottomCom.SetBrightMultipleAni(MonoSingleton<GDYManager_XL>.Instance.upStairsMulti.ToString(), MonoSingleton<GDYManager_XL>.Instance.multi);
                                            SetEyeState(MonoSingleton<GDYManager_XL>.Instance.multi, false);
                                            GameCommon.DelayExecute(1.167f, delegate (object[] obj2)
                                            {
                                                canNext = true;
                                            });
                                        });
                                    }
                                    else
                                    {
                                        canNext = true;
                                    }
                                });
                                break;
                            }
                        case "bomb_final_settle":
                            {
                                // The gate closes here and reopens only from the timer callbacks
                                // below.
                                canNext = false;

                                TableCallBombFinalSettlePackage _bombFinalSettleMsg = (TableCallBombFinalSettlePackage)tMsgBody.registerObj;

                                // winSeatId, winChip, finalChip and bombCount are read once from
                                // this result, and only the winner's seat is updated from them.
                                TableCallBombFinalSettle _bombFinalSettleData = _bombFinalSettleMsg.result;

                                // The final bomb chips go to the winner's seat: EndBomb animates
                                // toward that head, the head is set to finalChip, and winChip
                                // flies as the score. Only my own head passes true to
                                // ResetPlayerTCoin.
                                int _winSeatId = _bombFinalSettleData.winSeatId;
                                long _winchip = _bombFinalSettleData.winChip;
                                long _finalchip = _bombFinalSettleData.finalChip;
                                int _bombCount = _bombFinalSettleData.bombCount;
                                if (_winSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    // EndBomb aims at the winner head's GoldFlyFxParent and
                                    // receives bombCount, the server seat id and winChip.
                                    StartCoroutine(_chipBagCom.EndBomb(_bombCount, myPlayerHead.GoldFlyFxParent, _winSeatId, _winchip));
                                    myPlayerHead.ResetPlayerTCoin(_finalchip, true);
                                    // FlyScore shows winChip, the amount won, while the head above
                                    // is set to finalChip.
                                    myoperaCom.FlyScore(_bombFinalSettleData.winChip, 0);
                                }
                                else if (_winSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                {
                                    StartCoroutine(_chipBagCom.EndBomb(_bombCount, leftPlayerHead.GoldFlyFxParent, _winSeatId, _winchip));
                                    leftPlayerHead.ResetPlayerTCoin(_finalchip);
                                    leftoperaCom.FlyScore(_bombFinalSettleData.winChip, 0);
                                }
                                else if (_winSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                {
                                    StartCoroutine(_chipBagCom.EndBomb(_bombCount, rightPlayerHead.GoldFlyFxParent, _winSeatId, _winchip));

                                    rightPlayerHead.ResetPlayerTCoin(_finalchip);
                                    rightoperaCom.FlyScore(_bombFinalSettleData.winChip, 0);
                                }
                                else if (_winSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                {
                                    StartCoroutine(_chipBagCom.EndBomb(_bombCount, oppositePlayerHead.GoldFlyFxParent, _winSeatId, _winchip));
                                    oppositePlayerHead.ResetPlayerTCoin(_finalchip);
                                    oppositeoperaCom.FlyScore(_bombFinalSettleData.winChip, 0);
                                }
                                // This is the same up-stairs sequence as trick_settle, but here
                                // the eye state is set at once, and the gate timer (1.167 seconds)
                                // runs alongside the 1-second multiplier animation instead of
                                // after it. The gate reopens 2.667 seconds after the message.
                                GameCommon.DelayExecute(1.5f, delegate (object[] obj)
                                {
                                    // If winSeatId matches none of the four seats, no chip
                                    // animation runs, but this timer still reopens the gate.
                                    if (MonoSingleton<GDYManager_XL>.Instance.upStairsMulti > 1)
                                    {
                                        GDYTableFxCtrl_XL.Instance.PlayFx_PlayShangLou(transform.Find("BottomParent/FxPai"), 0f);
                                        SetEyeState(MonoSingleton<GDYManager_XL>.Instance.multi, false);
                                        GameCommon.DelayExecute(1f, delegate (object[] obj1)
                                        {
                                            bottomCom.SetBrightMultipleAni(MonoSingleton<GDYManager_XL>.Instance.upStairsMulti.ToString(), MonoSingleton<GDYManager_XL>.Instance.multi);
                                        });
                                        GameCommon.DelayExecute(1.167f, delegate (object[] obj2)
                                        {
                                            canNext = true;
                                        });

                                    }
                                    else
                                    {
                                        canNext = true;
                                    }
                                });
                                break;
                            }
                        case "card":
                            {
                                // isMyOutTurn is cleared on every played card, whoever played it;
                                // the turn is given again by a later message.
                                canNext = false;
                                MonoSingleton<GDYManager_XL>.Instance.isMyOutTurn = false;

                                TableCallCardPackage _cardMsg = (TableCallCardPackage)tMsgBody.registerObj;
                                TableCallCard _cardData = _cardMsg.result;
                                // playCardTypeId decides the noCenter case, and together with
                                // playBombTypeId it is passed to OutCardsHandler for the seat that
                                // played.
                                int csType = _cardData.playCardTypeId;
                                int csBombId = _cardData.playBombTypeId;
                                int _upstairsmulti = _cardData.upStairsMulti;
                                int bombPassCount = _cardData.bombPassCount;
                                int _bombnumber = _cardData.bombNumber;
                                bool trickend = _cardData.isTrickEnd;
                                int endCardsNum = _cardData.handCards.Count;
                                // Card types 13 and 14 are handled as the no-center case. Only in
                                // that case is the top seat's transform recorded, along with a
                                // dengyan index (me 1, right 2, opposite 3, left 4).
                                bool noCenter = (csType == 14 || csType == 13);
                                // isNewRound, multi, upStairsMulti and upStairsTip are stored
                                // before any view update. trick_settle and bomb_final_settle later
                                // read upStairsMulti from the most recent card.
                                MonoSingleton<GDYManager_XL>.Instance.isNewRound = _cardData.stat.isNewTrick;
                                MonoSingleton<GDYManager_XL>.Instance.multi = _cardData.tableMultiTotal;
                                MonoSingleton<GDYManager_XL>.Instance.upStairsMulti = _cardData.upStairsMulti;
                                MonoSingleton<GDYManager_XL>.Instance.upStairsTip = _cardData.upStairsTip;

                                // lastCardTrans and dengyanSeatIndex are reset on every card, so
                                // only a noCenter play whose topseat matches a mapped seat sets
                                // them.
                                lastCardTrans = null;
                                dengyanSeatIndex = 0;
                                if (noCenter)
                                {
                                    // topseat is compared with the mapped seat ids, so it is a
                                    // server seat id, like seatId.
                                    if (_cardData.stat.topseat == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                    {
                                        lastCardTrans = myoperaCom.transform;
                                        dengyanSeatIndex = 1;
                                    }
                                    else if (_cardData.stat.topseat == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                    {
                                        lastCardTrans = leftoperaCom.transform;
                                        dengyanSeatIndex = 4;
                                    }
                                    else if (_cardData.stat.topseat == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                    {
                                        lastCardTrans = rightoperaCom.transform;
                                        dengyanSeatIndex = 2;
                                    }
                                    else if (_cardData.stat.topseat == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                    {
                                        lastCardTrans = oppositeoperaCom.transform;
                                        dengyanSeatIndex = 3;
                                    }

                                }
                                // The dengyan index is kept only when noCenter is true and
                                // bombNumber is at least 2; in every other case it is reset to 0.
                                if ((!noCenter || _bombnumber < 2))
                                {
                                    dengyanSeatIndex = 0;
                                }

                                // When another seat makes a noCenter play, the chip bag's BombNum
                                // is updated and the standby effect is reset. My own noCenter play
                                // skips both.
                                if (noCenter && _cardData.seatId != MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    _chipBagCom.BombNum = _bombnumber;
                                    StartCoroutine(ResetBombStandbyFx());
                                }

                                // This clamps bombNumber to the range 0 to 4: values of 4 or more
                                // map to 4, and 0 or negative values stay 0. For example, 7 gives
                                // 4.
                                var outCardRecordBombNum = 0;
                                if (_bombnumber == 1)
                                {
                                    outCardRecordBombNum = 1;
                                }
                                else if (_bombnumber == 2)
                                {
                                    outCardRecordBombNum = 2;
                                }
                                else if (_bombnumber == 3)
                                {
                                    outCardRecordBombNum = 3;
                                }
                                else if (_bombnumber >= 4)
                                {
                                    outCardRecordBombNum = 4;
                                }
                                // seatId picks exactly one branch. A seat that matches none
                                // updates no hand or record, but the recorder update below still
                                // runs.
                                if (_cardData.seatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {

                                    // For my own play, handCards replaces my hand. For other
                                    // seats, handCards.Count is used only as their remaining card
                                    // count.
                                    mycards = _cardData.handCards;
                                    int handCardCount = mycards.Count;
                                    // The first argument is true only for my own seat. The other
                                    // three seats pass false with the same clamped bomb count and
                                    // bomb type.
                                    string myThinkingSoundKey = GetBombSound(true, outCardRecordBombNum, csBombId);

                                    // My play hides the fire effect and turns off the bomb standby
                                    // effect before my cards are laid out.
                                    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                    GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false, 0);

                                    // My branch passes mycardslist and an extra 1 that the other
                                    // seats' calls do not, and mycards has just been replaced with
                                    // the server's hand.
                                    myoperaCom.OutCardsHandler(_cardData.cards, mycards, mycardslist, _cardPrefab_M, csType, csBombId, myThinkingSoundKey, outCardRecordBombNum, _bombnumber, false, 1, _cardData.sortCards);

                                    // UpdateMyHandCards receives handCards after OutCardsHandler
                                    // has used the same list.
                                    UpdateMyHandCards(_cardData.handCards);
                                    // After my play, selectDiverseOutCard is hidden and the bottom
                                    // bar's can't-afford image is turned off.
                                    selectDiverseOutCard.gameObject.SetActive(false);
                                    bottomCom.SetImgCantAffordState(false);
                                    EventCenter.Instance.SendEvent(EventEnum.SHOW_CARD_SCORE);
                                }
                                else if (_cardData.seatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                {
                                    string leftThinkingSoundKey = GetBombSound(false, outCardRecordBombNum, csBombId);
                                    leftoperaCom.ClearOutCards();
                                    leftoperaCom.OutCardsHandler(_cardData.cards, mycards, _cardPrefab_M, csType, csBombId, leftThinkingSoundKey, outCardRecordBombNum, _bombnumber, false, _cardData.sortCards);
                                    // The remaining count is set, not added to: handCards.Count is
                                    // that seat's whole remaining hand.
                                    tipCom.leftSeatCard = _cardData.handCards.Count;
                                    int symbCnt1 = tipCom.leftSeatCard;
                                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                    // Each opponent's played-card record is cleared and rebuilt
                                    // from that seat's outCards, so it always mirrors the server's
                                    // latest list.
                                    Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Clear();
                                    for (int j = 0; j < _cardData.outCards.Count; j++)
                                    {
                                        // Each entry of outCards is converted from server numbers
                                        // to a list of CardInfo before it is added.
                                        List<CardInfo> leftOutcards = CardCommon.ConvertServerNumList2CardInfoList(_cardData.outCards[j]);
                                        Singleton<CardPlayerMgr>.Instance.outCardsLastPerson.Add(leftOutcards);
                                    }
                                }
                                else if (_cardData.seatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                {
                                    string rightThinkingSoundKey = GetBombSound(false, outCardRecordBombNum, csBombId);
                                    rightoperaCom.ClearOutCards();
                                    rightoperaCom.OutCardsHandler(_cardData.cards, mycards, _cardPrefab_M, csType, csBombId, rightThinkingSoundKey, outCardRecordBombNum, _bombnumber, false, _cardData.sortCards);
                                    tipCom.rightSeatCard = _cardData.handCards.Count;
                                    int symbCnt2 = tipCom.rightSeatCard;
                                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                    // The right seat's record goes to outCardsNextPerson, while
                                    // left uses outCardsLastPerson and opposite uses
                                    // outCardsOppositePerson.
                                    Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Clear();
                                    for (int m = 0; m < _cardData.outCards.Count; m++)
                                    {
                                        List<CardInfo> rightoutcards = CardCommon.ConvertServerNumList2CardInfoList(_cardData.outCards[m]);
                                        Singleton<CardPlayerMgr>.Instance.outCardsNextPerson.Add(rightoutcards);
                                    }
                                }
                                else if (_cardData.seatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                {
                                    string oppositeThinkingSoundKey = GetBombSound(false, outCardRecordBombNum, csBombId);
                                    oppositeoperaCom.ClearOutCards();
                                    oppositeoperaCom.OutCardsHandler(_cardData.cards, mycards, _cardPrefab_M, csType, csBombId, oppositeThinkingSoundKey, outCardRecordBombNum, _bombnumber, false, _cardData.sortCards);

                                    tipCom.oppositeSeatCard = _cardData.handCards.Count;
                                    int symbCnt3 = tipCom.oppositeSeatCard;
                                    oppositeoperaCom.UpdateCardsNum(tipCom.oppositeSeatCard);
                                    Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Clear();
                                    for (int n = 0; n < _cardData.outCards.Count; n++)
                                    {
                                        List<CardInfo> oppositeoutcards = CardCommon.ConvertServerNumList2CardInfoList(_cardData.outCards[n]);
                                        Singleton<CardPlayerMgr>.Instance.outCardsOppositePerson.Add(oppositeoutcards);
                                    }
                                }

                                // The card recorder is replaced with the server's note on every
                                // play, whoever played.
                                Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = _cardData.myCardNote;
                                // UPDATE_OPENCARDRECORDER is sent right after the recorder list is
                                // replaced, so listeners see this play's note.
                                EventCenter.Instance.SendEvent(EventEnum.UPDATE_OPENCARDRECORDER);

                                // _delay is not changed anywhere in this case.
                                float _delay = 0;
                                // Auto-play is turned off once my hand is empty. A null hand skips
                                // this, because a null count compared with <= gives false.
                                if (mycards?.Count <= 0)
                                {
                                    // The tuoguan state is switched off here, before the gate
                                    // callback is scheduled.
                                    TuoguanStateSet(false);
                                }
                                // A zero delay still goes through DelayExecute, so the gate
                                // reopens on the delayed callback rather than at once.
                                GameCommon.DelayExecute(_delay, delegate (object[] obj)
                                {
                                    canNext = true;
                                });
                                break;
                            }
                        // round_flow never touches canNext, so the gate is left exactly as it was
                        // when this message was dequeued.
                        case "round_flow":
                            {
                                TableCallRoundFlowPackage _roundFlowMsg = (TableCallRoundFlowPackage)tMsgBody.registerObj;
                                XLRoundFlowInfo _roundFlowData = _roundFlowMsg.result;
                                // roundFlow is stored as a list of string arrays. The newest entry
                                // is the last one.
                                MonoSingleton<GDYManager_XL>.Instance.scoreString = _roundFlowData.roundFlow;
                                // totalDeltaChip is stored as a display string from
                                // ConvertLongNum2DisplayStrStore, not as a number.
                                MonoSingleton<GDYManager_XL>.Instance.currentCoin = GameCommon.ConvertLongNum2DisplayStrStore(_roundFlowData.totalDeltaChip);
                                // UpdateRoundFlow is sent after both fields are stored and before
                                // the analytics step below.
                                EventCenter.Instance.SendEvent(EventEnum.UpdateRoundFlow);
                                // An empty roundFlow list skips the analytics step completely.
                                if (MonoSingleton<GDYManager_XL>.Instance.scoreString.Count > 0)
                                {
                                    // For example, with 5 entries the last index is 4.
                                    int lastIndex = MonoSingleton<GDYManager_XL>.Instance.scoreString.Count - 1;
                                    string[] lastFlow = MonoSingleton<GDYManager_XL>.Instance.scoreString[lastIndex];
                                    // Only the newest flow entry is reported, and only when it has
                                    // exactly 4 fields: [0] is the key and [1] is the chip. Any
                                    // empty chip, reason or type is replaced with the whole entry
                                    // joined by commas, so the analytics event never sends an
                                    // empty field.
                                    if (lastFlow.Length == 4)
                                    {
                                        string flowKey = lastFlow[0];
                                        string flowChip = lastFlow[1];
                                        string flowReason = "data_is_null";
                                        string flowType = "data_is_null";
                                        // The "data_is_null" starting values are overwritten by
                                        // the out parameters, so they never reach the tracked
                                        // event.
                                        GetFlowReasonAndType(flowKey, out flowReason, out flowType);
                                        if (string.IsNullOrEmpty(flowChip))
                                        {
                                            // For example, an entry of a, empty, b, c makes
                                            // flowChip "a,,b,c".
                                            flowChip = string.Join(",", lastFlow);
                                        }
                                        if (string.IsNullOrEmpty(flowReason))
                                        {
                                            flowReason = string.Join(",", lastFlow);
                                        }
                                        if (string.IsNullOrEmpty(flowType))
                                        {
                                            flowType = string.Join(",", lastFlow);
                                        }
                                        // Parameters alternate name and value: card1 is chip,
                                        // card2 is reason, card3 is type and card11 is the room
                                        // id.
                                        string[] trackParams = new string[] { "card1", flowChip, "card2", flowReason, "card3", flowType, "card11", MonoSingleton<RoomMgr>.Instance.curRoomId.ToString() };
                                        // The event is tracked under the game event type with the
                                        // name GDYMatchCoin, once for each round_flow whose last
                                        // entry has 4 fields.
                                        MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "GDYMatchCoin", trackParams);
                                    }
                                }
                                break;
                            }
                        case "player_game_win":
                            {
                                // shouldShowTargetTask is cleared on every player_game_win,
                                // whoever won.
                                shouldShowTargetTask = false;
                                TableCallGameWinPackage gamewin = (TableCallGameWinPackage)tMsgBody.registerObj;
                                TableCallGameWin _gameWinData = gamewin.result;
                                if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    MonoSingleton<GDYManager_XL>.Instance.gameWinData = _gameWinData;

                                    MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                                }

                                // isPlayrGameWin is set true in both branches. game_win, by
                                // contrast, sets it false.
                                MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin = true;
                                List<List<object>> _allPlayInfoList = new List<List<object>>();

                                // My win runs the full settlement below. Another seat's win runs
                                // only the per-seat updates in the else branch.
                                if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                                    // The gate is closed only in this branch. The else branch
                                    // leaves it as it was when the message was dequeued, which was
                                    // true, since the gate check had passed.
                                    canNext = false;
                                    // The chip-bag animations, the sniper state and the bomb
                                    // standby effect are all stopped before any settlement value
                                    // is shown.
                                    _chipBagCom.StopAll();
                                    SniperEnd();
                                    GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false, 0);
                                    GDYJiesuanMgr_XL.Instance.isKeepWin = false;
                                    // The reconnect flag on TableLogicCtrl is cleared as soon as
                                    // my win is being settled.
                                    MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                    HideTargetTask();
                                    // multi takes publicmulti from the win data, replacing the
                                    // value last stored by the card case.
                                    MonoSingleton<GDYManager_XL>.Instance.multi = _gameWinData.publicmulti;
                                    _allPlayInfoList = new List<List<object>>();

                                    // finalWinLoseChip is replaced with a new list, so this game's
                                    // values are never appended to an earlier game's.
                                    MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip = new List<long>();

                                    _allPlayInfoList.Add(_gameWinData.seat1);
                                    _allPlayInfoList.Add(_gameWinData.seat2);
                                    _allPlayInfoList.Add(_gameWinData.seat3);
                                    _allPlayInfoList.Add(_gameWinData.seat4);
                                    // Index 3 of each seatN list is read as that seat's final win
                                    // or loss, and index 1 as its chip balance. The seat lists go
                                    // in 1 to 4 order, so finalWinLoseChip is indexed by seat id
                                    // minus 1.
                                    for (int i = 0; i < _allPlayInfoList.Count; i++)
                                    {
                                        // Convert.ToInt64 converts the boxed element at index 3. A
                                        // seat list with fewer than four items makes [3] throw.
                                        MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip.Add(Convert.ToInt64(_allPlayInfoList[i][3]));
                                    }
                                    // The title is updated using my own user name from UserData.
                                    myPlayerHead.JiesuanUpdateTitle(_gameWinData.userTitleInfo.title, UserData.Instance.userName);
                                    myPlayerHead.ChangeAiHeadShow(false);
                                    // All three opponents' countdown texts are stopped once the
                                    // game is won.
                                    leftPlayerHead.chongZhiZhongText.Stop();
                                    leftPlayerHead.zhifuZhongText.Stop();

                                    rightPlayerHead.chongZhiZhongText.Stop();
                                    rightPlayerHead.zhifuZhongText.Stop();

                                    oppositePlayerHead.chongZhiZhongText.Stop();
                                    oppositePlayerHead.zhifuZhongText.Stop();
                                    // Each switch reads [1] from the seatN list that matches the
                                    // view's server seat; for example, leftSeatId 3 reads
                                    // seat3[1]. An id outside 1 to 4 matches no case and leaves
                                    // that head unchanged.
                                    switch (MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                    {
                                        case 1:
                                            leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat1[1]));
                                            break;
                                        case 2:
                                            leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat2[1]));
                                            break;
                                        case 3:
                                            leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat3[1]));
                                            break;
                                        case 4:
                                            leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat4[1]));
                                            break;
                                    }
                                    switch (MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                    {
                                        case 1:
                                            rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat1[1]));
                                            break;
                                        case 2:
                                            rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat2[1]));
                                            break;
                                        case 3:
                                            rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat3[1]));
                                            break;
                                        case 4:
                                            rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat4[1]));
                                            break;
                                    }
                                    switch (MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                    {
                                        case 1:
                                            oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat1[1]));
                                            break;
                                        case 2:
                                            oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat2[1]));
                                            break;
                                        case 3:
                                            oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat3[1]));
                                            break;
                                        case 4:
                                            oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat4[1]));
                                            break;
                                    }
                                    var _tempMulti = _gameWinData.publicmulti;
                                    // publicmulti is passed twice, directly and through
                                    // _tempMulti, with basemulti between the two.
                                    bottomCom.multiCom.RefreshMultiWin(_gameWinData.publicmulti, _gameWinData.basemulti, _tempMulti);
                                    // All jiabei multipliers are reset to 1 once the game is
                                    // settled.
                                    MonoSingleton<GDYManager_XL>.Instance.jiabeiMulti = 1;
                                    MonoSingleton<GDYManager_XL>.Instance.mySeatJiabei = 1;
                                    MonoSingleton<GDYManager_XL>.Instance.leftSeatJiabei = 1;
                                    MonoSingleton<GDYManager_XL>.Instance.rightSeatJiabei = 1;
                                    MonoSingleton<GDYManager_XL>.Instance.oppositeSeatJiabei = 1;
                                    // GameWinHandler starts 1.5 seconds after this message with
                                    // false as its second argument, while game_win starts it at
                                    // once with true.
                                    GameCommon.DelayExecute(1.5f, delegate (object[] obj3)
                                    {
                                        StartCoroutine(GameWinHandler(_gameWinData, false));
                                    });
                                }
                                else
                                {
                                    // Keys are seat id strings and each value is [delta, balance].
                                    // All four seats must be present, because a missing key leaves
                                    // the out list null and indexing it throws.
                                    Dictionary<string, List<long>> winLoseChips = _gameWinData.winLoseChips;
                                    // The key is built by string concatenation, so seat id 2 looks
                                    // up "2".
                                    winLoseChips.TryGetValue("" + MonoSingleton<GDYManager_XL>.Instance.leftSeatId, out List<long> _leftPlayerChipInfo);
                                    leftPlayerHead.ResetPlayerTCoin(_leftPlayerChipInfo[1]);

                                    winLoseChips.TryGetValue("" + MonoSingleton<GDYManager_XL>.Instance.rightSeatId, out List<long> _rightPlayerChipInfo);
                                    rightPlayerHead.ResetPlayerTCoin(_rightPlayerChipInfo[1]);

                                    winLoseChips.TryGetValue("" + MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId, out List<long> _oppositePlayerChipInfo);
                                    oppositePlayerHead.ResetPlayerTCoin(_oppositePlayerChipInfo[1]);

                                    winLoseChips.TryGetValue("" + MonoSingleton<GDYManager_XL>.Instance.mySeatId, out List<long> _myPlayerChipInfo);

                                    // The variable names do not match the seats they hold: _left
                                    // holds the opposite seat, _up holds the left seat and _down
                                    // holds mine. The ShowFinalWinLose calls below pair each value
                                    // with its correct seat.
                                    var _left = _oppositePlayerChipInfo[0];
                                    var _up = _leftPlayerChipInfo[0];
                                    var _right = _rightPlayerChipInfo[0];
                                    var _down = _myPlayerChipInfo[0];
                                    // All four final win-or-lose coroutines start in the same call
                                    // and run side by side.
                                    StartCoroutine(myoperaCom.ShowFinalWinLose(_down));
                                    StartCoroutine(rightoperaCom.ShowFinalWinLose(_right));
                                    StartCoroutine(oppositeoperaCom.ShowFinalWinLose(_left));
                                    StartCoroutine(leftoperaCom.ShowFinalWinLose(_up));

                                    // Only the winning opponent's head has its AI look turned off.
                                    // The other heads keep their current look.
                                    if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                    {
                                        leftPlayerHead.ChangeAiHeadShow(false);
                                    }
                                    else if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                    {
                                        rightPlayerHead.ChangeAiHeadShow(false);
                                    }
                                    else if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                    {
                                        oppositePlayerHead.ChangeAiHeadShow(false);
                                    }
                                }
                                // TryGetValue falls back to 0 when the winner has no winSeqDict
                                // entry, so the animation then receives a multiplier of 0.
                                if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    _gameWinData.winSeqDict.TryGetValue("" + MonoSingleton<GDYManager_XL>.Instance.mySeatId, out int mymulti);
                                    // winDance == 1 passes true. Any other winDance value passes
                                    // false.
                                    myoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, mymulti, MonoSingleton<GDYManager_XL>.Instance.tableInfo.winDance == 1);
                                }
                                else if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                {
                                    _gameWinData.winSeqDict.TryGetValue("" + MonoSingleton<GDYManager_XL>.Instance.leftSeatId, out int leftmulti);
                                    leftoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, leftmulti, MonoSingleton<GDYManager_XL>.Instance.tableInfo.winDance == 1);
                                }
                                else if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                {
                                    _gameWinData.winSeqDict.TryGetValue("" + MonoSingleton<GDYManager_XL>.Instance.rightSeatId, out int rightmulti);
                                    rightoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, rightmulti, MonoSingleton<GDYManager_XL>.Instance.tableInfo.winDance == 1);
                                }
                                else if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                {
                                    _gameWinData.winSeqDict.TryGetValue("" + MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId, out int oppositemulti);
                                    oppositeoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, oppositemulti, MonoSingleton<GDYManager_XL>.Instance.tableInfo.winDance == 1);
                                }
                                break;
                            }
                        case "game_win":
                            {
                                // The win data is cast from the same package type as
                                // player_game_win, but the table id is checked before anything is
                                // changed.
                                TableCallGameWinPackage gamewin = (TableCallGameWinPackage)tMsgBody.registerObj;
                                TableCallGameWin _gameWinData = gamewin.result;
                                // A game_win for a different table is skipped and the gate
                                // reopened, so a late result from an earlier table cannot settle
                                // this one.
                                if (_gameWinData.tableId != MonoSingleton<GDYManager_XL>.Instance.tableInfo.tableId)
                                {
                                    canNext = true;
                                    return;
                                }
                                // From here on the case clears the target task flag and sets
                                // isPlayrGameWin false, where player_game_win sets it true.
                                shouldShowTargetTask = false;
                                MonoSingleton<GDYManager_XL>.Instance.isPlayrGameWin = false;
                                Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                                // The gate closes here. Whether this case reopens it depends on
                                // settleSeatIds at the end.
                                canNext = false;
                                // As in the winner branch of player_game_win, the chip-bag
                                // animations, the sniper state, the bomb standby effect and the
                                // reconnect flag are cleared, but here it happens whoever won.
                                _chipBagCom.StopAll();
                                SniperEnd();
                                GDYTableFxCtrl_XL.Instance.PlayGDYBombStandbyFx(false, 0);
                                GDYJiesuanMgr_XL.Instance.isKeepWin = false;
                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                // gameWinData is stored on every game_win for this table, whoever
                                // won.
                                MonoSingleton<GDYManager_XL>.Instance.gameWinData = _gameWinData;
                                HideTargetTask();
                                MonoSingleton<GDYManager_XL>.Instance.multi = _gameWinData.publicmulti;

                                List<List<object>> _myAllPlayInfoList = new List<List<object>>();

                                MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip = new List<long>();

                                _myAllPlayInfoList.Add(_gameWinData.seat1);
                                _myAllPlayInfoList.Add(_gameWinData.seat2);
                                _myAllPlayInfoList.Add(_gameWinData.seat3);
                                _myAllPlayInfoList.Add(_gameWinData.seat4);
                                // finalWinLoseChip is filled in seat 1 to 4 order from index 3 of
                                // each seat list, the same rule as player_game_win.
                                for (int i = 0; i < _myAllPlayInfoList.Count; i++)
                                {
                                    MonoSingleton<GDYManager_XL>.Instance.finalWinLoseChip.Add(Convert.ToInt64(_myAllPlayInfoList[i][3]));
                                }
                                myPlayerHead.JiesuanUpdateTitle(_gameWinData.userTitleInfo.title, UserData.Instance.userName);
                                // HideGrowCountText is sent in this case but not in
                                // player_game_win.
                                EventCenter.Instance.SendEvent(EventEnum.HideGrowCountText);

                                // All four heads leave the AI look, mine included.
                                myPlayerHead.ChangeAiHeadShow(false);
                                leftPlayerHead.ChangeAiHeadShow(false);
                                rightPlayerHead.ChangeAiHeadShow(false);
                                oppositePlayerHead.ChangeAiHeadShow(false);
                                leftPlayerHead.chongZhiZhongText.Stop();
                                leftPlayerHead.zhifuZhongText.Stop();

                                rightPlayerHead.chongZhiZhongText.Stop();
                                rightPlayerHead.zhifuZhongText.Stop();

                                oppositePlayerHead.chongZhiZhongText.Stop();
                                oppositePlayerHead.zhifuZhongText.Stop();
                                // The same seat switch as player_game_win sets each opponent's
                                // chips from [1] of the matching seat list.
                                switch (MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                {
                                    case 1:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat1[1]));
                                        break;
                                    case 2:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat2[1]));
                                        break;
                                    case 3:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat3[1]));
                                        break;
                                    case 4:
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat4[1]));
                                        break;
                                }
                                switch (MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                {
                                    case 1:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat1[1]));
                                        break;
                                    case 2:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat2[1]));
                                        break;
                                    case 3:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat3[1]));
                                        break;
                                    case 4:
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat4[1]));
                                        break;
                                }
                                switch (MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                {
                                    case 1:
                                        oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat1[1]));
                                        break;
                                    case 2:
                                        oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat2[1]));
                                        break;
                                    case 3:
                                        oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat3[1]));
                                        break;
                                    case 4:
                                        oppositePlayerHead.ResetPlayerTCoin(Convert.ToInt64(_gameWinData.seat4[1]));
                                        break;
                                }
                                var _tempMulti = _gameWinData.publicmulti;
                                // The stored gameWinData and the local _gameWinData are the same
                                // object, assigned above.
                                bottomCom.multiCom.RefreshMultiWin(MonoSingleton<GDYManager_XL>.Instance.gameWinData.publicmulti, MonoSingleton<GDYManager_XL>.Instance.gameWinData.basemulti, _tempMulti);
                                // GameWinHandler starts at once with true, where player_game_win
                                // starts it after 1.5 seconds with false.
                                StartCoroutine(GameWinHandler(_gameWinData, true));

                                // My chip info is refreshed 3 seconds later, after the settle
                                // animations have had time to start.
                                GameCommon.DelayExecute(3, delegate (object[] obj)
                                {
                                    UpdateMyChipInfo();
                                });
                                // The winner's animation is chosen by matching winSeatId against
                                // the four mapped seat ids. A winner matching none plays nothing.
                                if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.mySeatId)
                                {
                                    // Unlike player_game_win, the winner's animation here runs
                                    // only when winSeqDict holds the winner's key.
                                    if (_gameWinData.winSeqDict.ContainsKey("" + MonoSingleton<GDYManager_XL>.Instance.mySeatId))
                                    {
                                        _gameWinData.winSeqDict.TryGetValue("" + MonoSingleton<GDYManager_XL>.Instance.mySeatId, out int mymulti);
                                        myoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, mymulti, MonoSingleton<GDYManager_XL>.Instance.tableInfo.winDance == 1);
                                    }
                                }
                                else if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.leftSeatId)
                                {
                                    if (_gameWinData.winSeqDict.ContainsKey("" + MonoSingleton<GDYManager_XL>.Instance.leftSeatId))
                                    {
                                        _gameWinData.winSeqDict.TryGetValue("" + MonoSingleton<GDYManager_XL>.Instance.leftSeatId, out int leftmulti);
                                        leftoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, leftmulti, MonoSingleton<GDYManager_XL>.Instance.tableInfo.winDance == 1);
                                    }
                                }
                                else if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.rightSeatId)
                                {
                                    if (_gameWinData.winSeqDict.ContainsKey("" + MonoSingleton<GDYManager_XL>.Instance.rightSeatId))
                                    {
                                        _gameWinData.winSeqDict.TryGetValue("" + MonoSingleton<GDYManager_XL>.Instance.rightSeatId, out int rightmulti);
                                        rightoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, rightmulti, MonoSingleton<GDYManager_XL>.Instance.tableInfo.winDance == 1);
                                    }
                                }
                                else if (_gameWinData.winSeatId == MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId)
                                {
                                    if (_gameWinData.winSeqDict.ContainsKey("" + MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId))
                                    {
                                        _gameWinData.winSeqDict.TryGetValue("" + MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId, out int oppositemulti);
                                        oppositeoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touyouDabaichuiEffectPrefab, _touYouAniNode, oppositemulti, MonoSingleton<GDYManager_XL>.Instance.tableInfo.winDance == 1);
                                    }
                                }
                                // The jiabei values are reset after the winner animation call, in
                                // both game_win and the winner branch of player_game_win.
                                MonoSingleton<GDYManager_XL>.Instance.jiabeiMulti = 1;
                                MonoSingleton<GDYManager_XL>.Instance.mySeatJiabei = 1;
                                MonoSingleton<GDYManager_XL>.Instance.leftSeatJiabei = 1;
                                MonoSingleton<GDYManager_XL>.Instance.rightSeatJiabei = 1;
                                MonoSingleton<GDYManager_XL>.Instance.oppositeSeatJiabei = 1;

                                // If my seat is in settleSeatIds, the gate stays closed and is
                                // left for the settlement flow to reopen. Otherwise the queue
                                // continues at once.
                                if (_gameWinData.settleSeatIds.Contains(MonoSingleton<GDYManager_XL>.Instance.mySeatId))
                                {
                                    MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;

                                }
                                else
                                {
                                    canNext = true;
                                }
                                break;
                            }
                        case "rb":
                            {
                                // Like the other synchronous cases, this one closes and reopens
                                // the gate in a single call.
                                canNext = false;
                                TableCallRbPackage _tuoguanPackage = (TableCallRbPackage)tMsgBody.registerObj;
                                TableCallRobot readyInfo = _tuoguanPackage.result;
                                // seatId is a server seat id, matched against the four mapped seat
                                // ids below.
                                int outseatId = readyInfo.seatId;
                                bool _tuoguan = readyInfo.tuoGuan;
                                // Only my own seat changes the manager's auto-play flag and the
                                // controls. Other seats only switch the AI look on their head.
                                if (MonoSingleton<GDYManager_XL>.Instance.mySeatId == outseatId)
                                {
                                    MonoSingleton<GDYManager_XL>.Instance.isTuoGuan = _tuoguan;
                                    // SetRobot receives the new flag after the manager's isTuoGuan
                                    // has been updated.
                                    SetRobot(_tuoguan);
                                    // ShowOp(null) runs only when the flag turns on and myoperaCom
                                    // is not null.
                                    if (_tuoguan && myoperaCom != null)
                                    {
                                        myoperaCom.ShowOp(null);
                                    }
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.leftSeatId == outseatId)
                                {
                                    leftPlayerHead.ChangeAiHeadShow(_tuoguan);
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.rightSeatId == outseatId)
                                {
                                    rightPlayerHead.ChangeAiHeadShow(_tuoguan);
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId == outseatId)
                                {
                                    oppositePlayerHead.ChangeAiHeadShow(_tuoguan);
                                }
                                // The gate reopens in the same call, so this case never holds the
                                // queue.
                                canNext = true;
                                break;
                            }
                        case "emoji":
                            {
                                // The gate is closed only while the emoji coroutine is being
                                // started.
                                canNext = false;
                                TableCallEmojiPackage _emojiPackage = (TableCallEmojiPackage)tMsgBody.registerObj;
                                TableCallEmoji readyInfo = _emojiPackage.result;
                                int _seatId = readyInfo.seatId;
                                string _emojiName = readyInfo.emojiName;
                                // Only the matching seat's head plays the emoji. A seat id that
                                // matches none plays nothing.
                                if (MonoSingleton<GDYManager_XL>.Instance.mySeatId == _seatId)
                                {
                                    StartCoroutine(myPlayerHead.PlayEmoji(_emojiName));
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.leftSeatId == _seatId)
                                {
                                    StartCoroutine(leftPlayerHead.PlayEmoji(_emojiName));
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.rightSeatId == _seatId)
                                {
                                    StartCoroutine(rightPlayerHead.PlayEmoji(_emojiName));
                                }
                                else if (MonoSingleton<GDYManager_XL>.Instance.oppositeSeatId == _seatId)
                                {
                                    StartCoroutine(oppositePlayerHead.PlayEmoji(_emojiName));
                                }
                                // The emoji coroutine keeps running after this, but the gate
                                // reopens at once, so later messages are handled while it plays.
                                canNext = true;
                                break;
                            }
                        // Unknown actions are dropped and the gate is reopened, so the queue does
                        // not stall.
                        default:
                            canNext = true;
                            break;
                    }
                }
            }
        }
    }
}
