/*
 * Takes at most one message per call from the LWDManager action queue, and only while canNext is
 * true, then applies it to the table view. A "table_info" message sets up the table: flags, seat
 * mapping, heads, clocks and card-recorder counts. "table_call" messages are dispatched by
 * ActionName to the steps of a hand, from game_ready through calling, base cards, doubling and
 * card play to game_win. State is shared through the LWDManager, TableManager and CardPlayerMgr
 * singletons and through fields of this partial class such as canNext, mycards and lastbombTrans.
 * Several handlers set canNext to false, often next to starting a coroutine, and this method never
 * turns it back on for them. Every table_call handler reads tableInfo, so a table_info message has
 * to be handled before any of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using DDZ;
using DG.Tweening;
using EvmeTia;
using Spine.Unity;
using DDZ.Table;
using DDZ.UI;

namespace DDZ.UI
{
    public partial class UITableLongWangDou: UITableBaseView
    {

        /// <summary>
        /// Each call handles at most one queued entry, so draining the queue takes one call per
        /// entry. Every handled case returns directly after its work; only an unknown ActionName
        /// falls through to the final canNext assignment.
        /// </summary>
        public void HandleMessage()
        {
            // Both checks are needed. An empty queue means there is nothing to do. canNext false
            // means an earlier handler closed the queue and nothing has reopened it yet; the entry
            // then stays queued until a later call finds canNext true.
            if (MonoSingleton<LWDManager>.Instance.actionList.Count > 0 && canNext)
            {
                // The entry is removed before its Name is checked, so an entry named neither
                // table_info nor table_call is consumed without any effect.
                var ret = MonoSingleton<LWDManager>.Instance.actionList.Dequeue();
                // table_info builds all per-table state that the table_call cases read later:
                // tableInfo, tableseatDict, the three seat ids and the cached genders.
                if (ret.Name.Equals("table_info"))
                {
                    // game_ready sets innerTable to 1 as well, so either message leaves it set.
                    MonoSingleton<LWDManager>.Instance.innerTable = 1;
                    // The queue stays closed after table setup. This branch never reopens it, and
                    // TableinfoHandler, started near the end, begins while it is still closed.
                    canNext = false;
                    MonoSingleton<LWDManager>.Instance.inQuene = false;
                    // The cast uses as, so registerObj has to be a TableInfoPackage. With any
                    // other type the cast gives null, and reading .result then throws.
                    var result = (ret.registerObj as TableInfoPackage).result;

                    // The || is evaluated before ?:. With no config, or a warningCount of 0 or
                    // less, the threshold is 2; otherwise warningCount is used. For example,
                    // warningCount 5 gives 5. The "card" case compares a seat's remaining count
                    // against this value, and game_win puts it back to 2.
                    MonoSingleton<LWDManager>.Instance.showSpecialBgMusicThreshold =  result.config == null || result.config.warningCount < 1? 2 : result.config.warningCount;

                    MonoSingleton<LWDManager>.Instance.tableInfo = result;
                    // The ?. turns a missing config into null, and null == 1 is false. So
                    // anti-cheating and the advanced combo-bomb effect are on only when config
                    // exists and the field is exactly 1.
                    MonoSingleton<LWDManager>.Instance.isAntiCheating = result.config?.isAntiCheating == 1;
                    this.comboBombAdvancedEffect = result.config?.comboBombAdvancedEffect == 1;
                    // A present defenceInfo marks a defending-anchor table. Its room and anchor
                    // ids go to DefendingAnchorMgr, and the background changes only if a
                    // UIBackgroundView window is found. The "next", "call" and "game_start" cases
                    // check the same defenceInfo again.
                    if (result.defenceInfo != null)
                    {
                        Singleton<DefendingAnchorMgr>.Instance.roomId   = result.defenceInfo.roomId;
                        Singleton<DefendingAnchorMgr>.Instance.anchorId = result.defenceInfo.anchorId;
                        MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIBackgroundView>()?
                                               .ChangeBgToDefendingAnchorTable();
                    }

                    // Called on every table_info, with true exactly when defenceInfo exists, so
                    // the background is refreshed for normal tables too.
                    MonoSingleton<UISettingMgr>.Instance.RefreshTableBg(result.defenceInfo != null);
                    
                    
                    // The loading window is hidden only after tableInfo and the anti-cheating
                    // flags are stored. The event carries tableKindId as its argument.
                    EventCenter.Instance.SendEvent(GameEvent.ddz_loading_window_hide, result.tableKindId);
                    
                    // Both competition managers get the same roomId; game_start later calls
                    // DealGameStart on both.
                    Singleton<AnchorCompetitionMgr>.Instance.curRoomId     = result.roomId;
                    Singleton<NewYearCompetitionMgr>.Instance.curRoomId    = result.roomId;
                    // Clears any video rank data left over from the previous table.
                    MonoSingleton<LWDManager>.Instance.videoRankData = null;

                    // callModeGrab decides how the "call" case shows and voices a call: as a grab
                    // with QiangDiZhu, or as a score with JiaoFen. A missing config means score
                    // mode.
                    MonoSingleton<LWDManager>.Instance.callModeGrab = (result.config?.grab == 1);
                    // Takes the first jiabeiInfo entry whose userId is the local user. If none
                    // matches, myJiabeiInfo keeps its earlier value. jiabeiInfo has to be non-null
                    // for Count to be read.
                    for (int i = 0; i < result.jiabeiInfo.Count; i++)
                    {
                        if (result.jiabeiInfo[i].userId == UserData.Instance.userId)
                        {
                            MonoSingleton<LWDManager>.Instance.myJiabeiInfo = result.jiabeiInfo[i];
                            break;
                        }
                        
                    }
                    
                    // A new dictionary replaces the old one on each table_info. Keys 1 to 3 are
                    // the server seat ids, so the server's seatId fields can be used directly as
                    // keys in every later lookup.
                    MonoSingleton<LWDManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    MonoSingleton<LWDManager>.Instance.tableseatDict.Add(1, MonoSingleton<LWDManager>.Instance.tableInfo.seat1);
                    MonoSingleton<LWDManager>.Instance.tableseatDict.Add(2, MonoSingleton<LWDManager>.Instance.tableInfo.seat2);
                    MonoSingleton<LWDManager>.Instance.tableseatDict.Add(3, MonoSingleton<LWDManager>.Instance.tableInfo.seat3);
                    
                    // Maps server seats to screen positions, and the order wraps around. Seat 1
                    // gives right 2 and left 3; seat 2 gives right 3 and left 1; seat 3 gives
                    // right 1 and left 2. So right is my%3+1 and left is (my+1)%3+1. If no seat
                    // holds the user, all three ids keep their earlier values.
                    if (result.seat1.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<LWDManager>.Instance.mySeatId      = 1;
                        MonoSingleton<LWDManager>.Instance.rightSeatId   = 2;
                        MonoSingleton<LWDManager>.Instance.leftSeatId = 3;
                    }
                    else if (result.seat2.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<LWDManager>.Instance.mySeatId      = 2;
                        MonoSingleton<LWDManager>.Instance.rightSeatId   = 3;
                        MonoSingleton<LWDManager>.Instance.leftSeatId = 1;
                    }
                    else if (result.seat3.uid == UserData.Instance.userId)
                    {
                        MonoSingleton<LWDManager>.Instance.mySeatId      = 3;
                        MonoSingleton<LWDManager>.Instance.rightSeatId   = 1;
                        MonoSingleton<LWDManager>.Instance.leftSeatId = 2;
                    }
                    // Exact string matches on playMode. At most one of the two flags can be true,
                    // and any other play mode leaves both false.
                    this.isBombGoLaizi = MonoSingleton<LWDManager>.Instance.tableInfo.playMode == "combo_bomb_laizi";
                    this.isBombGoGo    = MonoSingleton<LWDManager>.Instance.tableInfo.playMode == "combo_bomb";

                    // TableManager receives seat data by logical position (me, left, right), not
                    // by server seat. That is why this has to run after the seat ids above are
                    // set.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(DDZConstDefine.LogicSeatId.MyPlayerSeatId,
                        MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(DDZConstDefine.LogicSeatId.LeftPlayerSeatId,
                        MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData(DDZConstDefine.LogicSeatId.RightPlayerSeatId,
                        MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId]);
                    // Sent after TableManager has seat data for all three logical seats.
                    EventCenter.Instance.SendEvent(GameEvent.refresh_jiashangjia_watch_spear);

                    // My own clock is always decorated for my seat. With anti-cheating on, the two
                    // opponent clocks get the default decoration instead of their own, so nothing
                    // on them is specific to the opponent.
                    myoperaCom.tableClock.SetDecoration(DDZConstDefine.LogicSeatId.MyPlayerSeatId);

                    // Uses the flag stored from the config a few lines earlier.
                    if (MonoSingleton<LWDManager>.Instance.isAntiCheating)
                    {
                        leftoperaCom.tableClock.SetDefaultDecorationForClock();
                        rightoperaCom.tableClock.SetDefaultDecorationForClock();
                    }
                    else
                    {
                        leftoperaCom.tableClock.SetDecoration(DDZConstDefine.LogicSeatId.LeftPlayerSeatId);
                        rightoperaCom.tableClock.SetDecoration(DDZConstDefine.LogicSeatId.RightPlayerSeatId);
                    }
                    // The genders are cached once per table. The "call" and "bawang_call" cases
                    // pick the voice for a seat from these fields without reading the seat data
                    // again.
                    MonoSingleton<LWDManager>.Instance.myGender = (MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].sex);
                    MonoSingleton<LWDManager>.Instance.leftGender = (MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].sex);
                    MonoSingleton<LWDManager>.Instance.rightGender = (MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].sex);
                    
                    //下发数据存储
                    CardPlayerMgr.Instance.MyDayCardRecorderCount = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].cardNote;
                    // With the lines around it, copies the three card-recorder counts from my own
                    // seat only; the other seats' values are not stored.
                    CardPlayerMgr.Instance.MyTimeCardRecorderCount = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].cardNoteByTimes;
                    CardPlayerMgr.Instance.MyInfiniteCardRecorderCount = MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].cardNoteInfinite;

                    
                    // ShowRoomDesc runs before the heads are filled in. Each head gets the uid of
                    // the seat mapped to its position and that server seat id.
                    ShowRoomDesc();
                    myPlayerHead.SetMySeatInfo();
                    // Only my own head also gets SetMySeatInfo; the two side heads receive just
                    // the uid and seat id.
                    myPlayerHead.SetPlayerDataInfo(MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].uid,
                        MonoSingleton<LWDManager>.Instance.mySeatId);
                   
                    rightPlayerHead.SetPlayerDataInfo(MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].uid, MonoSingleton<LWDManager>.Instance.rightSeatId);
                    leftPlayerHead.SetPlayerDataInfo(MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].uid, MonoSingleton<LWDManager>.Instance.leftSeatId);
                    // Stops a TableinfoHandler still running from an earlier table_info. A
                    // repeated message then restarts the handler instead of running a second copy
                    // next to the first.
                    if (tableInfoHandlerCoroutine != null)
                    {
                        StopCoroutine(tableInfoHandlerCoroutine);
                        tableInfoHandlerCoroutine = null;
                    }
                    // The coroutine reference is stored so that the next table_info can stop it.
                    tableInfoHandlerCoroutine   = StartCoroutine(TableinfoHandler(result));
                    // ccrc is refreshed here and again by the "next", "game_start" and "card"
                    // cases, so it always holds the value from the latest of those messages.
                    MonoSingleton<LWDManager>.Instance.ccrc = result.stat.ccrc;
                    // Clears the fire, fly-bomb and long-card highlight effects, along with the
                    // rocket stand-by, that may be left over from an earlier hand.
                    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                    MonoSingleton<DDZTableCardEff>.Instance.HideFeiZhaEff();
                    MonoSingleton<DDZTableCardEff>.Instance.HideTiPaiLongEff(TiPaiTeXiaoLongGObj);
                    MonoSingleton<DDZTableCardEff>.Instance.HideTiPaiLongEff(TiPaiTeXiaoZhouBianGObj);
                    SetRocketStandBy(false);
                    // Returns with canNext still false, unlike the default path at the end that
                    // reopens the queue.
                    return;
                }
                else if (ret.Name.Equals("table_call"))
                {
                    // Read before the switch for every table_call message. It needs tableInfo and
                    // its config to be set by an earlier table_info. The value is the base handed
                    // to every multiplier refresh below.
                    var jushu = MonoSingleton<LWDManager>.Instance.tableInfo.config.basemulti;
                    // Cases that never touch canNext leave it true, because this code only runs
                    // when canNext was true on entry.
                    switch (ret.ActionName)
                    {
                        // game_ready starts a new hand. It resets the top, bottom, tip and
                        // operation components to GameStart before any card or chip data is
                        // applied.
                        case "game_ready":
                            EventCenter.Instance.SendEvent(GameEvent.close_bottom_panel_vs_config);
                            MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                            topCom.StopAction();
                            // Set here as well as by table_info, so a hand that starts without a
                            // fresh table_info still counts as inside the table.
                            MonoSingleton<LWDManager>.Instance.innerTable = 1;
                            
                            // Closes leftover windows and clears lastbombTrans, so that the first
                            // "card" message of the hand has no earlier top player to compare
                            // against.
                            GameStartClearWinds();
                            MonoSingleton<LWDManager>.Instance.inGame = true;
                            EventCenter.Instance.SendEvent(GameEvent.gameStart);
                            EventCenter.Instance.SendEvent(GameEvent.zhubuye_show_bottom_cards);
                            lastbombTrans = null;
                            topCom.UpdateState((int)PlayState.GameStart);
                            bottomCom.UpdateState((int)PlayState.GameStart);
                            tipCom.UpdateState((int)PlayState.GameStart);
                            EventCenter.Instance.SendEvent(GameEvent.change_card_show_mode);
                            myoperaCom.UpdateState((int)PlayState.GameStart);
                            leftoperaCom.UpdateState((int)PlayState.GameStart);
                            rightoperaCom.UpdateState((int)PlayState.GameStart);
                            // The queue stays closed. GameReadyHandler, started below, receives
                            // the same gameReady data.
                            canNext = false;
                            var tableCallGameReadyPackage = ret.registerObj as TableCallGameReadyPackage;
                            var gameReady = tableCallGameReadyPackage.result;
                            MonoSingleton<LWDManager>.Instance.gameReady = gameReady;
                            // tchip is indexed by server seat minus one. For example, mySeatId 3
                            // reads tchip[2]. Only my own head is reset with true.
                            myPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<LWDManager>.Instance.mySeatId - 1], true);
                            leftPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<LWDManager>.Instance.leftSeatId - 1], false);
                            rightPlayerHead.ResetPlayerTCoin(gameReady.tchip[MonoSingleton<LWDManager>.Instance.rightSeatId - 1], false);
                            //下发数据存储
                          
                            {
                                // Base-card item flow: if the table allows the item, the hidden
                                // base cards and the item are shown. If my seat has already used
                                // it, which is read from showBaseCardStates[mySeatId - 1], the
                                // base cards are revealed now with their multiplier.
                                if(MonoSingleton<LWDManager>.Instance.tableInfo.enableBaseCardItem == 1)
                                {
                                    // The regular base-card display is switched off, so only the
                                    // item display is used while the table allows the item.
                                    topCom.SwitchDownCardShow(false);
                                    
                                    basecardShow = gameReady.basecardShow;
                                 
                                    // Reset for each hand. game_start reads this flag to decide
                                    // whether it still has to reveal the base cards, then clears
                                    // it.
                                    _usedBaseCardItem = false;
                                    topCom.ShowBaseCardShow(gameReady.baseCardItem);
                                    
                                    if(gameReady.showBaseCardStates[MonoSingleton<LWDManager>.Instance.mySeatId - 1])
                                    {
                                        _usedBaseCardItem = true;
                                        topCom.SetBaseCardShow(basecardShow, gameReady.bcdesc, gameReady.bcmulti);
                                        // When the base cards are revealed now, their multiplier
                                        // bcmulti goes into the starting multiplier. Otherwise 1
                                        // is used, so the multiplier is jushu alone.
                                        bottomCom.multiCom.RefreshMultiWithGameReady(jushu, gameReady.bcmulti);
                                    }
                                    else
                                    {
                                        bottomCom.multiCom.RefreshMultiWithGameReady(jushu, 1);
                                    }
                                }
                                else
                                {
                                    // Tables without the item hide its display. game_start then
                                    // shows the base cards through the regular path instead.
                                    topCom.HideBaseCardShow();
                                }
                            }
                            // Each hand starts with the managed state off; a later "rb" message
                            // turns it on per seat.
                            TuoguanStateSet(false);

                            // Started after the chips and base-card display are set, so the
                            // coroutine sees them in their new state.
                            StartCoroutine(GameReadyHandler(gameReady));
                            ResetLianZhaCards(myCardsTran);
                            
                            // With ?., CurPlayMode becomes null when RoomMgr has no session for
                            // the current room id.
                            MonoSingleton<TableManager>.Instance.CurPlayMode =  MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(MonoSingleton<RoomMgr>.Instance.curRoomId)?.playMode;
                            var mixId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId;
                            string modeId = "";

                            if (MonoSingleton<LWDManager>.Instance.GaPlayMode == "combo_bomb" || MonoSingleton<LWDManager>.Instance.GaPlayMode == "combo_bomb_laizi"  || MonoSingleton<LWDManager>.Instance.GaPlayMode == "bomb")
                            {
                                int id = MonoSingleton<RoomMgr>.Instance.curRoomInfo.id;
                                modeId = id.ToString();
                            }
                            
                            // Both flags are cleared once a hand has started at the table.
                            MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                            Singleton<SniperAnchorMgr>.Instance.isTableToTable     = false;
                            return;
                        // "next" announces whose turn it is and stores the current stat: ccrc,
                        // call count, top cards and top seat.
                        case "next":
                            // Card tips are hidden for every turn change. The queue stays closed
                            // unless one of the state branches below reopens it.
                            canNext = false;
                            SetMyCardTipsState(false);
                            var next = (ret.registerObj as TableCallNextPackage).result;
                            MonoSingleton<LWDManager>.Instance.ccrc = next.stat.ccrc;
                            MonoSingleton<LWDManager>.Instance.called = next.stat.call;

                            // calledGrab becomes true once at least one call has been made. For
                            // example, a call of 0 gives false, and 1 or 2 give true.
                            MonoSingleton<LWDManager>.Instance.calledGrab = MonoSingleton<LWDManager>.Instance.called >= 1;
                            // canCatchCards is stored as sent by the server; this case does not
                            // check it.
                            MonoSingleton<LWDManager>.Instance.canCatchCardsServer = next.canCatchCards;

                            // The top cards and top seat are kept in LWDManager so that other code
                            // can compare them with the current play.
                            MonoSingleton<LWDManager>.Instance.topcards = next.stat.topcard;
                            MonoSingleton<LWDManager>.Instance.topSeatId = next.stat.topseat;
                            // During the grab-lord view, the queue reopens as soon as the
                            // operations are shown. During the play view, the coroutine takes over
                            // and canNext stays false. In any other view the queue reopens at once.
                            if (next.stat.state == (int)CardState.GrabLordView)
                            {
                                // On a defending-anchor table, no call buttons are shown to any
                                // seat, but the multiplier is still refreshed and the queue still
                                // reopens.
                                if (MonoSingleton<LWDManager>.Instance.tableInfo.defenceInfo == null)
                                {
                                    // opTime is the time passed to whichever seat's operation
                                    // component is chosen by seatId.
                                    int op = next.opTime;
                                    // My own seat gets OpreateCall, while the left and right seats
                                    // get OpreateAll. A seatId that matches none of the three
                                    // shows nothing.
                                    if (next.seatId == MonoSingleton<LWDManager>.Instance.mySeatId)
                                        myoperaCom.OpreateCall(op);
                                    else if (next.seatId == MonoSingleton<LWDManager>.Instance.leftSeatId)
                                        leftoperaCom.OpreateAll(op);
                                    else if (next.seatId == MonoSingleton<LWDManager>.Instance.rightSeatId)
                                    {
                                        rightoperaCom.OpreateAll(op);
                                    }
                                }
                                // The multiplier is refreshed from the stat during the grab phase,
                                // using jushu and the table's play mode.
                                bottomCom.multiCom.RefreshMultiWithStat(next.stat, jushu,MonoSingleton<LWDManager>.Instance.tableInfo.playMode);
                                canNext = true;
                            }
                            else if (next.stat.state == (int)CardState.PlayCardView)
                            {
                                StartCoroutine(NextHandler(next));
                            }
                            else
                            {
                                // Any state other than GrabLordView and PlayCardView only stores
                                // the stat fields above and reopens the queue.
                                canNext = true;
                            }
                            return;
                        // "call" shows and voices one seat's call. It never changes canNext, so
                        // the queue stays open.
                        case "call":
                            // Returns before any display or sound. canNext is still true, so the
                            // next entry is handled on the next call.
                            if (MonoSingleton<LWDManager>.Instance.tableInfo.defenceInfo != null)
                                return; // 防守锚地不响应

                            var tableCallBawangCallStartPackage = ret.registerObj as TableCallCAllPackage;
                            var tableCallBawangCall = tableCallBawangCallStartPackage.result;

                            // Negative call values are clamped to 0 for the voice only; the
                            // display calls below still receive the raw call value. For example,
                            // -1 shows as -1 but is voiced as 0.
                            int callCount = tableCallBawangCall.call < 0 ? 0 : tableCallBawangCall.call;
                            string callVoice = "";
                            // Grab mode voices a yes-or-no grab (callCount == 1) and score mode
                            // voices the score itself. Both also pass the called count stored by
                            // the latest "next" message.
                            if (MonoSingleton<LWDManager>.Instance.callModeGrab)
                            {
                                if (tableCallBawangCall.seatId == MonoSingleton<LWDManager>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowGrab(tableCallBawangCall.call);
                                    // The gender cached at table_info picks the voice for each
                                    // seat.
                                    callVoice = TableVoiceHelper.QiangDiZhu(MonoSingleton<LWDManager>.Instance.myGender, callCount == 1, MonoSingleton<LWDManager>.Instance.called);
                                }
                                else if (tableCallBawangCall.seatId == MonoSingleton<LWDManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowGrab(tableCallBawangCall.call);
                                    callVoice = TableVoiceHelper.QiangDiZhu(MonoSingleton<LWDManager>.Instance.leftGender, callCount == 1, MonoSingleton<LWDManager>.Instance.called);
                                }
                                else if (tableCallBawangCall.seatId == MonoSingleton<LWDManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowGrab(tableCallBawangCall.call);
                                    callVoice = TableVoiceHelper.QiangDiZhu(MonoSingleton<LWDManager>.Instance.rightGender, callCount == 1, MonoSingleton<LWDManager>.Instance.called);
                                }
                            }
                            else
                            {
                                if (tableCallBawangCall.seatId == MonoSingleton<LWDManager>.Instance.mySeatId)
                                {
                                    myoperaCom.OutShowCall(tableCallBawangCall.call);
                                    callVoice = TableVoiceHelper.JiaoFen(MonoSingleton<LWDManager>.Instance.myGender,   callCount,MonoSingleton<LWDManager>.Instance.called);
                                }
                                else if (tableCallBawangCall.seatId == MonoSingleton<LWDManager>.Instance.leftSeatId)
                                {
                                    leftoperaCom.OutShowCall(tableCallBawangCall.call);
                                    callVoice = TableVoiceHelper.JiaoFen(MonoSingleton<LWDManager>.Instance.leftGender, callCount,MonoSingleton<LWDManager>.Instance.called);
                                }
                                else if (tableCallBawangCall.seatId == MonoSingleton<LWDManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.OutShowCall(tableCallBawangCall.call);
                                    callVoice = TableVoiceHelper.JiaoFen(MonoSingleton<LWDManager>.Instance.rightGender, callCount, MonoSingleton<LWDManager>.Instance.called);
                                }
                            }

                            // The sound is played only when the voice helper returned a value.
                            if (callVoice != null)
                            {
                                SoundMgr.Instance.PlayVoice(callVoice);
                            }
                            return;
                        // "game_start" fixes the dizhu seat, reveals the base cards, gives them to
                        // the dizhu's hand or count, and starts the hat animation. It leaves
                        // canNext open.
                        case "game_start":
                            EventCenter.Instance.SendEvent(GameEvent.close_bottom_panel_vs_config);

                            // As with the other cases, the as cast means registerObj has to be the
                            // matching package type.
                            var tableCallGameStartPackage = ret.registerObj as TableCallGameStartPackage;
                            var gameStart = tableCallGameStartPackage.result;

                            Singleton<AnchorCompetitionMgr>.Instance.DealGameStart();
                            Singleton<NewYearCompetitionMgr>.Instance.DealGameStart();
                            MonoSingleton<LWDManager>.Instance.ccrc = gameStart.stat.ccrc;
                            // dizhuSeatId is read later by the "card" case (isDz) and by game_win
                            // for the multiplier formula.
                            MonoSingleton<LWDManager>.Instance.dizhuSeatId = gameStart.stat.dizhu;

                            var baseCards = gameStart.stat.basecard;
                            // All three operation components switch to PlayCard before the
                            // seat-specific branches below.
                            myoperaCom.UpdateState((int)PlayState.PlayCard);
                            leftoperaCom.UpdateState((int)PlayState.PlayCard);
                            rightoperaCom.UpdateState((int)PlayState.PlayCard);

                            // Cleared here; game_win sets it back to true.
                            MonoSingleton<LWDManager>.Instance.canShowDesignationAni = false;
                            // Matches game_ready. If my seat did not use the base-card item, the
                            // base cards are revealed now. The flag is then cleared either way,
                            // ready for the next hand.
                            if(MonoSingleton<LWDManager>.Instance.tableInfo.enableBaseCardItem == 1)
                            {
                                if(_usedBaseCardItem == false)
                                {
                                    topCom.SetBaseCardShow(baseCards, gameStart.stat.bcdesc, gameStart.stat.bcmulti);
                                }
                                
                                _usedBaseCardItem = false;
                            }
                            else
                            {
                                // Without the item, the base cards are shown through the regular
                                // display together with their multiplier description, followed by
                                // a voice line chosen by my gender.
                                topCom.DownCardShow(baseCards, true);
                                topCom.ShowBaseCardMultiInfo(gameStart.stat.bcdesc, gameStart.stat.bcmulti);
                                string baseCardVocie = TableVoiceHelper.KaiDiPai(MonoSingleton<LWDManager>.Instance.myGender,  baseCards, true);
                                if (baseCardVocie != null)
                                {
                                    SoundMgr.Instance.PlayVoice(baseCardVocie);
                                }
                            }


                            // With no match result, both values fall back to 0, and then no hunter
                            // icon below is switched on. Across the three branches, results 1 and
                            // 2 follow one pattern. If the streamer uid is the dizhu's seat, icons
                            // turn on for the two other heads. If the streamer sits in another
                            // seat, only the dizhu's head gets one.
                            var ultimateMatchResult = Singleton<SniperAnchorMgr>.Instance.matchResult?.result ?? 0;
                            var ultimateStreamerId  = Singleton<SniperAnchorMgr>.Instance.matchResult?.streamerId ?? 0;
                            
                            // The first check uses the stored dizhuSeatId and the later ones use
                            // gameStart.stat.dizhu. Both hold the same value, stored a few lines
                            // up.
                            if (MonoSingleton<LWDManager>.Instance.dizhuSeatId == MonoSingleton<LWDManager>.Instance.mySeatId)
                            {
                                // The dizhu's avatar is reset in each of the three branches; the
                                // other two heads are left as they are.
                                myPlayerHead.ResetUserAvatar_AnonyMity(true);
                                // The dizhu's long-card count is set to 3 in all three branches.
                                // For an opponent dizhu, the card count is also set to 20, while
                                // my own count follows from mycards.
                                tipCom.mySeatLongCard = 3;
                                myPlayerHead.UpdateLongCardsNum(tipCom.mySeatLongCard);
                                // parseBaseCard holds only the base cards, sorted. It is passed to
                                // SetCardList together with the full hand, so the base cards can
                                // be told apart within it.
                                List<CardInfo> parseBaseCard = new List<CardInfo>();
                                var flightIcon = false;
        
                                for (int i = 0; i < baseCards.Count; i++)
                                {
                                    parseBaseCard.Add(new CardInfo(baseCards[i]));
                                }

                                // Cards are converted to server numbers and sorted with the same
                                // helper used for the full hand below, so both lists share one
                                // order.
                                parseBaseCard = CardCommon.GetCardListSortedLong(CardCommon.ConvertCardInfoList2SeverNumList(parseBaseCard));
                                List<CardInfo> newCardGroup = new List<CardInfo>();
                                // The base cards are appended to mycards before the cell size is
                                // chosen. GetCardCellSize then receives the count after the
                                // append, so a hand of n cards with three base cards gives n+3.
                                for (int i = 0; i < baseCards.Count; i++)
                                {
                                    mycards.Add(baseCards[i]);
                                }
                                myCardsTran.GetComponent<GridLayoutGroup>().cellSize = GetCardCellSize(mycards.Count);
                                for (int i = 0; i < mycards.Count; i++)
                                {
                                    newCardGroup.Add(new CardInfo(mycards[i])); 
                                }
                                // The whole hand, base cards included, is rebuilt as CardInfo and
                                // sorted again before it is laid out.
                                newCardGroup = CardCommon.GetCardListSortedLong(CardCommon.ConvertCardInfoList2SeverNumList(newCardGroup));
                                // The bomb list has to be recomputed because the base cards
                                // changed the hand.
                                mycardZhaList = DDZLongWangDouCardHelper.FindZhadanList(mycards);
                                GameCommon.ColorDebug("第1处刷新", Color.yellow);
                                // flightIcon is always false at this call.
                                SetCardList(newCardGroup, myCardsTran, mycardslist, flightIcon, parseBaseCard);
                                // The dizhu hat flies to the dizhu's head after a delay of 3
                                // passed to DelayExecute; the other two branches use the same
                                // delay.
                                GameCommon.DelayExecute(3, (obj)=>
                                {
                                    dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos);
                                }
                                    );
                                // Clears the effect and rocket state again after my hand changed,
                                // the same steps as in table_info.
                                ResetLianZhaCards(myCardsTran);
                                SetRocketStandBy(false);
                                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                MonoSingleton<DDZTableCardEff>.Instance.HideFeiZhaEff();
                                MonoSingleton<DDZTableCardEff>.Instance.HideTiPaiLongEff(TiPaiTeXiaoLongGObj);
                                MonoSingleton<DDZTableCardEff>.Instance.HideTiPaiLongEff(TiPaiTeXiaoZhouBianGObj);
                                MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                                
                                //反收割防守锚地逻辑
                                if (MonoSingleton<LWDManager>.Instance.tableInfo.defenceInfo != null)
                                    this.SetDefendIcon((int)PlayerPosit.Me);

                                //主播餐厅弹窗
                                if ((ultimateMatchResult == 1 || ultimateMatchResult == 2) && ultimateStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].uid)
                                {
                                    // 主播，显示亮牌图标
                                    if (leftPlayerHead.sniperAnchorHunter)
                                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                    // This branch treats my own seat as the streamer's, so it is
                                    // the two side heads that show the icon.
                                    if (rightPlayerHead.sniperAnchorHunter)
                                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                }

                                //右边猎人弹窗
                                if ((ultimateMatchResult == 1 || ultimateMatchResult == 2) && ultimateStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].uid)
                                {
                                    if (myPlayerHead.sniperAnchorHunter)
                                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                }

                                //左边猎人弹窗
                                if ((ultimateMatchResult == 1 || ultimateMatchResult == 2) && ultimateStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].uid)
                                {
                                    // Same as for the right seat: a streamer in the left seat
                                    // lights only my head.
                                    if (myPlayerHead.sniperAnchorHunter)
                                        myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                }
                            }
                            else if (gameStart.stat.dizhu == MonoSingleton<LWDManager>.Instance.leftSeatId)
                            {
                                // Left dizhu: the opponent's visible card count becomes 20 and its
                                // long-card count 3, and the hat flies to the left head.
                                leftPlayerHead.ResetUserAvatar_AnonyMity(true);
                                // tipCom keeps the counts, and the operation component only
                                // displays them; the "card" case later overwrites both from server
                                // data.
                                tipCom.leftSeatCard = 20;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                // Same delay as the other branches, written as a float.
                                GameCommon.DelayExecute(3f, (obj)=>
                                {
                                    dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos);
                                }
                                    );
                                // The long-card count is kept apart from the card count and shown
                                // by its own call.
                                tipCom.leftSeatLongCard = 3;
                                leftoperaCom.UpdateLongCardsNum(tipCom.leftSeatLongCard);
                                // On a defending-anchor table, the defend icon marks the dizhu's
                                // position.
                                if (MonoSingleton<LWDManager>.Instance.tableInfo.defenceInfo != null)
                                    this.SetDefendIcon((int)PlayerPosit.Left);
                                
                                //主播餐厅弹窗
                                if ((ultimateMatchResult == 1 || ultimateMatchResult == 2) && ultimateStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].uid)
                                {
                                    // 主播，显示亮牌图标
                                    if (myPlayerHead.sniperAnchorHunter)
                                        myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                    // Streamer is the left dizhu, so my head and the right head
                                    // both show the icon.
                                    if (rightPlayerHead.sniperAnchorHunter)
                                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                }

                                //自己猎人弹窗
                                if ((ultimateMatchResult == 1 || ultimateMatchResult == 2) && ultimateStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].uid)
                                {
                                    // Streamer in my seat while the left seat is dizhu: only the
                                    // left head, the dizhu's, shows the icon.
                                    if (leftPlayerHead.sniperAnchorHunter)
                                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                }

                                //右边猎人弹窗
                                if ((ultimateMatchResult == 1 || ultimateMatchResult == 2) && ultimateStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].uid)
                                {
                                    // Streamer in the right seat: again only the left dizhu's
                                    // head.
                                    if (leftPlayerHead.sniperAnchorHunter)
                                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                }
                            }
                            else if (gameStart.stat.dizhu == MonoSingleton<LWDManager>.Instance.rightSeatId)
                            {
                                // Right dizhu, handled like the left one, but the long-card count
                                // is set before the hat delay is scheduled.
                                rightPlayerHead.ResetUserAvatar_AnonyMity(true);
                                // The count 20 is shown for the dizhu opponent until its first
                                // "card" message replaces it.
                                tipCom.rightSeatCard = 20;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                tipCom.rightSeatLongCard = 3;
                                rightoperaCom.UpdateLongCardsNum(tipCom.rightSeatLongCard);
                                // The right head's hat position is the target.
                                GameCommon.DelayExecute(3, (obj)=>
                                {
                                    dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos);
                                }
                                );
                                // The defend icon is placed at the right position.
                                if (MonoSingleton<LWDManager>.Instance.tableInfo.defenceInfo != null)
                                    this.SetDefendIcon((int)PlayerPosit.Right);
                                
                                //主播餐厅弹窗
                                if ((ultimateMatchResult == 1 || ultimateMatchResult == 2) && ultimateStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.rightSeatId].uid)
                                {
                                    // Streamer is the right dizhu, so my head and the left head
                                    // light up.
                                    if (myPlayerHead.sniperAnchorHunter)
                                        myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                    if (leftPlayerHead.sniperAnchorHunter)
                                        leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                }

                                //自己猎人弹窗
                                if ((ultimateMatchResult == 1 || ultimateMatchResult == 2) && ultimateStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.mySeatId].uid)
                                {
                                    // Streamer in my seat, with the right seat as dizhu: only the
                                    // right head lights up.
                                    if (rightPlayerHead.sniperAnchorHunter)
                                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                }

                                //左边猎人弹窗
                                if ((ultimateMatchResult == 1 || ultimateMatchResult == 2) && ultimateStreamerId == MonoSingleton<LWDManager>.Instance.tableseatDict[MonoSingleton<LWDManager>.Instance.leftSeatId].uid)
                                {
                                    // Streamer in the left seat: only the right dizhu's head.
                                    if (rightPlayerHead.sniperAnchorHunter)
                                        rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                }
                            }
                            // Hidden at game start whether or not the bawang call button was
                            // shown.
                            myoperaCom.HideBawangCallBtn();
                            // The multiplier is refreshed from the game_start stat, which now
                            // includes the base-card multiplier.
                            bottomCom.multiCom.RefreshMultiWithStat(gameStart.stat, jushu, MonoSingleton<LWDManager>.Instance.tableInfo.playMode);
                            // The card record list is replaced, not merged, and listeners are
                            // notified through the event.
                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gameStart.myCardNote;
                            EventCenter.Instance.SendEvent(GameEvent.card_play_record_data_change);

                            return;
                        // start_jiabei closes the queue, and StartJiabeiHandler takes the package
                        // result.
                        case "start_jiabei":
                            canNext = false;
                            var tableCallStartJiabeiPackage = ret.registerObj as TableCallStartJiabeiPackage;
                            var startJiabei = tableCallStartJiabeiPackage.result;
                            // Only a coroutine is started here; this branch never reopens the
                            // queue.
                            StartCoroutine(StartJiabeiHandler(startJiabei));
                            return;
                        // "user_jiabei" records one seat's doubling choice. It starts
                        // JiabeiEndHandler before storing the value and leaves canNext open.
                        case "user_jiabei":
                            var tableUserJiaBeiPackage = ret.registerObj as TableUserJiaBeiPackage;
                            var userJiabei = tableUserJiaBeiPackage.result;
                            // The coroutine starts before the per-seat multiplier is stored, but
                            // it will not run on past its first yield until after this method
                            // returns, by which time the value is set.
                            StartCoroutine(JiabeiEndHandler(userJiabei));
                            // The seat id selects which LWDManager field and which logical seat in
                            // gameFinishGaInfo get the multiplier. A seat that matches none of
                            // them stores nothing.
                            if (userJiabei.seatId == MonoSingleton<LWDManager>.Instance.mySeatId)
                            {
                                MonoSingleton<LWDManager>.Instance.mySeatJiabei = userJiabei.multi;
                                MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.SetMulti(DDZConstDefine.LogicSeatId.MyPlayerSeatId, userJiabei.multi);
                            }
                            else if (userJiabei.seatId == MonoSingleton<LWDManager>.Instance.leftSeatId)
                            {
                                MonoSingleton<LWDManager>.Instance.leftSeatJiabei = userJiabei.multi;
                                MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.SetMulti(DDZConstDefine.LogicSeatId.LeftPlayerSeatId, userJiabei.multi);
                            }
                            else if (userJiabei.seatId == MonoSingleton<LWDManager>.Instance.rightSeatId)
                            {
                                MonoSingleton<LWDManager>.Instance.rightSeatJiabei = userJiabei.multi;
                                MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.SetMulti(DDZConstDefine.LogicSeatId.RightPlayerSeatId, userJiabei.multi);
                            }
                            // Refreshed even when no seat matched. game_win later resets all three
                            // per-seat values to 1.
                            bottomCom.multiCom.RefreshMultiJiabei();
                            return;
                        // "card" applies one play: it stores the top-card stat, updates the
                        // player's shown cards and counts, and refreshes the multiplier, with a
                        // delay when the play is special. It then reopens the queue.
                        case "card":
                            // Closed for the duration of this case and reopened at its end.
                            canNext = false;
                            // Cleared for every play; this case does not set it back to true.
                            MonoSingleton<LWDManager>.Instance.isMyOutTurn = false;
                            var tableCallCardPackage = (ret.registerObj as TableCallCardPackage);
                            var card = tableCallCardPackage.result;
                            MonoSingleton<LWDManager>.Instance.ccrc = card.stat.ccrc;
                            // The type ids of the top play are stored, then passed to each
                            // OutCardsHandler below and used for the multiplier delay.
                            MonoSingleton<LWDManager>.Instance.topCardTypeId = card.topCardTypeId;
                            MonoSingleton<LWDManager>.Instance.topBombTypeId = card.topBombTypeId;
                            // A round is new when the top seat is the one about to act, or when
                            // there is no top seat yet (0). For example, topseat 2 and nowop 2
                            // give true, while topseat 1 and nowop 3 give false.
                            MonoSingleton<LWDManager>.Instance.isNewRound = card.stat.topseat == card.stat.nowop || card.stat.topseat == 0;
                            // Checks whether the seat about to act is the dizhu; the top component
                            // uses this to grey out cards.
                            var isDz = card.stat.nowop == MonoSingleton<LWDManager>.Instance.dizhuSeatId;
                            topCom.CardChangeGray(card.outCards, isDz);
                            // Index seatId - 1 maps server seats 1 to 3 onto entries 0 to 2.
                            MonoSingleton<LWDManager>.Instance.gameFinishGaInfo.outCardsDic[card.seatId - 1] = card.outCards;
                            
                            // index ends up as the remaining count of the seat that played, and
                            // stays 0 if no seat matched. The background-music check below relies
                            // on that.
                            int index = 0;

                            // tempPreOper keeps the previous top player's transform, and
                            // lastbombTrans then moves to the current top seat. The previous one
                            // is handed to OutCardsHandler unless the player who just played was
                            // that same top player.
                            var tempPreOper = lastbombTrans;
                            // The top seat is matched against the three seat ids to pick that
                            // seat's operation transform.
                            if (card.stat.topseat == MonoSingleton<LWDManager>.Instance.mySeatId)
                            {
                                lastbombTrans = myoperaCom.transform;
                            }
                            else if (card.stat.topseat == MonoSingleton<LWDManager>.Instance.leftSeatId)
                            {
                                lastbombTrans = leftoperaCom.transform;
                            }
                            else if (card.stat.topseat == MonoSingleton<LWDManager>.Instance.rightSeatId)
                            {
                                lastbombTrans = rightoperaCom.transform;
                            }
                            else
                            {
                                // When topseat matches no seat, such as 0, an error is logged and
                                // lastbombTrans keeps its old value.
                                Debug.LogError("未匹配");
                            }


                            // My own play: the hand, the bombs and the layout are rebuilt from
                            // handCards, and the aircraft effect is chosen from the type of the
                            // cards played.
                            if (card.seatId == MonoSingleton<LWDManager>.Instance.mySeatId)
                            {
                                SetRocketStandBy(false);
                                if(tempPreOper == myoperaCom.transform)
                                    tempPreOper = null;
                                // My long-card count comes straight from dragonCardCount, and my
                                // hand is replaced by the server's handCards.
                                tipCom.mySeatLongCard = card.dragonCardCount;
                                myPlayerHead.UpdateLongCardsNum(tipCom.mySeatLongCard);
                                mycards = card.handCards;
                                // For my seat, index is the whole hand count, dragon cards
                                // included, while the side seats subtract dragonCardCount.
                                index   = mycards.Count;
                                mycardZhaList = DDZLongWangDouCardHelper.FindZhadanList(mycards);
                                // Earlier played cards are cleared before the new ones are handed
                                // to OutCardsHandler together with my card list and prefab.
                                myoperaCom.ClearOutCards();
                                myoperaCom.OutCardsHandler(card.cards, mycardslist, _cardPrefab_M, MonoSingleton<LWDManager>.Instance.topCardTypeId, MonoSingleton<LWDManager>.Instance.topBombTypeId, false, tempPreOper, myPlayerHead, card.handCards,card.issvr);
                                // Called after the played cards are shown.
                                ResetDizhuIconShow();
                                // Hands of 19 cards or fewer use wideSpace. Larger hands use
                                // narrowSpace on a screen that is not wide and a count-based size
                                // on a wide one. For example, 20 cards on a wide screen give
                                // GetCardCellSize(20).
                                if (card.handCards.Count <= 19)
                                {
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
                                }
                                else
                                {
                                    if (!GameCommon.IsWideScreen())
                                    {
                                        myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                                    }
                                    else
                                    {
                                        // Same sizing helper as game_start uses after adding the
                                        // base cards.
                                        myCardsTran.GetComponent<GridLayoutGroup>().cellSize = GetCardCellSize(card.handCards.Count);
                                    }
                                }

                                // The new hand is rebuilt as CardInfo, sorted like the game_start
                                // hand, and laid out again.
                                List<CardInfo> parseCard = new List<CardInfo>();
                                for (int i = 0; i < mycards.Count; i++)
                                {
                                    parseCard.Add(new CardInfo(mycards[i]));
                                }
                                // Sorted through server numbers first, so the order matches the
                                // other sorted hands.
                                parseCard = CardCommon.GetCardListSortedLong(CardCommon.ConvertCardInfoList2SeverNumList(parseCard));
                                // Resets the layout and combo-bomb state of my own cards after the
                                // hand changed.
                                ResetMyCards(parseCard, myCardsTran);

                                ResetLianZhaCards(myCardsTran);
                                
                                selectDiverseOutCard.gameObject.SetActive(false);
                                // The voice depends on my remaining count, the whole hand.
                                myoperaCom.ShowLastCardsVoice(mycards.Count);
                                EventCenter.Instance.SendEvent(GameEvent.card_play_suggest);

                                // The two out values are discarded; only the card type is used.
                                var outCardType = GetCardTypeByMode(card.cards, out _, out _);
                                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                MonoSingleton<DDZTableCardEff>.Instance.HideFeiZhaEff();
                                MonoSingleton<DDZTableCardEff>.Instance.HideTiPaiLongEff(TiPaiTeXiaoLongGObj);
                                MonoSingleton<DDZTableCardEff>.Instance.HideTiPaiLongEff(TiPaiTeXiaoZhouBianGObj);
                                // Only the three plane types start the aircraft animation. Every
                                // other type hides it. The other effects are hidden first in every
                                // case.
                                if (outCardType == (int)DDZCardType.PlaneOne
                                    || outCardType == (int)DDZCardType.PlaneTwo
                                    || outCardType == (int)DDZCardType.PlaneZero)
                                {
                                    MonoSingleton<DDZTableCardEff>.Instance.showAircraftGoAni();
                                }
                                else
                                {
                                    // Any other type hides the aircraft animation, so it never
                                    // stays on after a later play of mine.
                                    MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                                }
                            }
                            else if (card.seatId == MonoSingleton<LWDManager>.Instance.leftSeatId)
                            {
                                // Left play: the shown count excludes dragon cards, and the
                                // outCards groups are stored as the last person's cards.
                                if(tempPreOper == leftoperaCom.transform)
                                    tempPreOper = null;
                                // The same OutCardsHandler flow as my own, but without a card list
                                // of my own.
                                leftoperaCom.ClearOutCards();
                                leftoperaCom.OutCardsHandler(card.cards, _cardPrefab_M, MonoSingleton<LWDManager>.Instance.topCardTypeId, MonoSingleton<LWDManager>.Instance.topBombTypeId, false, tempPreOper, leftPlayerHead, card.handCards,card.issvr);
                                // For example, 10 hand cards with 2 dragon cards show 8, which
                                // also becomes index.
                                tipCom.leftSeatCard = card.handCards.Count - card.dragonCardCount;
                                index = tipCom.leftSeatCard;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                
                                // The long-card count is shown on its own.
                                tipCom.leftSeatLongCard = card.dragonCardCount;
                                leftoperaCom.UpdateLongCardsNum(tipCom.leftSeatLongCard);
                                // outCardsLastPerson is replaced by the left seat's groups. The
                                // right seat fills outCardsNextPerson instead, and my own plays
                                // fill neither.
                                CardPlayerMgr.Instance.outCardsLastPerson.Clear();
                                for (int i = 0; i < card.outCards.Count; i++)
                                {
                                    // Each group in outCards is converted from server numbers into
                                    // a CardInfo list.
                                    var ppp = CardCommon.ConvertServerNumList2CardInfoList(card.outCards[i]);
                                    CardPlayerMgr.Instance.outCardsLastPerson.Add(ppp);
                                }
                            }
                            else if (card.seatId == MonoSingleton<LWDManager>.Instance.rightSeatId)
                            {
                                // Right play, the same flow as the left seat.
                                if(tempPreOper == rightoperaCom.transform)
                                    tempPreOper = null;
                                rightoperaCom.ClearOutCards();
                                rightoperaCom.OutCardsHandler(card.cards, _cardPrefab_M, MonoSingleton<LWDManager>.Instance.topCardTypeId, MonoSingleton<LWDManager>.Instance.topBombTypeId, false, tempPreOper, rightPlayerHead, card.handCards,card.issvr);
                                // Remaining count minus dragon cards, as for the left seat.
                                tipCom.rightSeatCard = card.handCards.Count - card.dragonCardCount;
                                index = tipCom.rightSeatCard;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                
                                tipCom.rightSeatLongCard = card.dragonCardCount;
                                rightoperaCom.UpdateLongCardsNum(tipCom.rightSeatLongCard);
                                // The right seat's groups replace outCardsNextPerson.
                                CardPlayerMgr.Instance.outCardsNextPerson.Clear();
                                for (int i = 0; i < card.outCards.Count; i++)
                                {
                                    var ppp = CardCommon.ConvertServerNumList2CardInfoList(card.outCards[i]);
                                    CardPlayerMgr.Instance.outCardsNextPerson.Add(ppp);
                                }
                            }

                            // Plays the warning background music when the remaining count is
                            // between 1 and the threshold. With threshold 2, counts 1 and 2 play
                            // it, while 0 and 3 do not; 0 also covers an unmatched seat.
                            if (index <= MonoSingleton<LWDManager>.Instance.showSpecialBgMusicThreshold && index > 0)
                            {
                                // The same track is used for all seats.
                                SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);
                            }



                            // Refreshed from the stat before the multiplier animation is chosen.
                            bottomCom.multiCom.RefreshMultiWithStat(card.stat, jushu,MonoSingleton<LWDManager>.Instance.tableInfo.playMode);
                            // Counts the dragon cards in the cards just played.
                            int longCount = DDZLongWangDouCardHelper.GetCardsLongCount(card.cards);
                            // The multiplier animation is delayed when the top type id is 13 or
                            // more, or when long cards were played. A play with no cards skips the
                            // animation and updates the number at once.
                            if (MonoSingleton<LWDManager>.Instance.topCardTypeId >= 13 || longCount > 0)
                            {
                                if (card.cards.Count > 0)
                                {
                                    // Delay: 1 by default. When topCardTypeId is 13 or more, 3
                                    // long cards give 4.5 and 1 or 2 give 2.5. For example, type
                                    // 14 with 2 long cards gives 2.5, while type 5 with 1 long
                                    // card stays 1.
                                    float time = 1f;
                                    if (MonoSingleton<LWDManager>.Instance.topCardTypeId >= 13)
                                    {
                                        // Any other longCount, including 0, keeps the default of
                                        // 1.
                                        switch (longCount)
                                        {
                                            case 3:
                                                time = 4.5f;
                                                break;
                                            case 1:
                                            case 2:
                                                time = 2.5f;
                                                break;
                                        }
                                    }
                                    
                                    // The lambda reads LWDManager.multi when the delay ends, not
                                    // now, so it shows whatever value is stored by then.
                                    // card.cardMulti is captured now.
                                    GameCommon.DelayExecute(time, (obj) =>
                                    {
                                        bottomCom.SetBrightMultipleAni(card.cardMulti.ToString(), MonoSingleton<LWDManager>.Instance.multi);
                                    });
                                }
                                else
                                {
                                    // No cards were played, so the number changes at once without
                                    // the bright animation.
                                    bottomCom.multiCom.ChangeMultiNum(MonoSingleton<LWDManager>.Instance.multi);
                                }
                            }
                            else
                            {
                                // Ordinary plays update the number at once.
                                bottomCom.multiCom.ChangeMultiNum(MonoSingleton<LWDManager>.Instance.multi);
                            }

                            // The card record list is replaced on every play, then listeners are
                            // notified.
                            CardPlayerMgr.Instance.cardPlayRecordList = card.myCardNote;
                            EventCenter.Instance.SendEvent(GameEvent.card_play_record_data_change);
                            // Reopens the queue, so the next message is handled on the next call.
                            canNext = true;
                            return;
                        // "game_win" shows the settlement. The display steps sit in a try block,
                        // and the coroutine and resets after it run even if one of them throws.
                        case "game_win":
                            // Set before the try block, so the hand counts as over even if the
                            // display steps fail.
                            MonoSingleton<LWDManager>.Instance.inGame = false;

                            // A failure stops the rest of the try block. If it happens before
                            // canNext = false, the queue stays open.
                            try
                            {
                                // These steps clear the voice cooldown and prepare the partner
                                // voice before the settlement data is read.
                                Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD(true);
                                MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;

                                leftPlayerHead.HideRankNode();
                                rightPlayerHead.HideRankNode();

                                HideTargetTask();
                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                // The queue closes before the result is read; GameWinHandler
                                // starts after the try.
                                canNext = false;
                                // Reset before the result is stored.
                                MonoSingleton<LWDJiesuanMgr>.Instance.isKeepWin = false;
                                var tableCallGameWinPackage = ret.registerObj as TableCallGameWinPackage;
                                var gameWin = tableCallGameWinPackage.result;
                                // Stored so that RefreshMultiWin below reads publicmulti and
                                // basemulti from it.
                                MonoSingleton<LWDManager>.Instance.gameWinData = gameWin;
                                // My head title comes from userTitleInfo, together with the local
                                // user name.
                                myPlayerHead.JiesuanUpdateTitle(gameWin.userTitleInfo.title,
                                    UserData.Instance.userName);
                                EventCenter.Instance.SendEvent(GameEvent.table_game_win);
                                myPlayerHead.ChangeAiHeadShow(false);
                                leftPlayerHead.ChangeAiHeadShow(false);
                                rightPlayerHead.ChangeAiHeadShow(false);
                                 
                                // seat1 to seat3 hold per-seat values, and element [1], converted
                                // to Int64, is passed to ResetPlayerTCoin. The left seat id
                                // chooses which array is used. My own head is not updated here.
                                if (MonoSingleton<LWDManager>.Instance.leftSeatId == 1)
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]), false);
                                else if (MonoSingleton<LWDManager>.Instance.leftSeatId == 2)
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]), false);
                                else if (MonoSingleton<LWDManager>.Instance.leftSeatId == 3)
                                {
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]), false);
                                }

                                // The same choice is made for the right head.
                                if (MonoSingleton<LWDManager>.Instance.rightSeatId == 1)
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat1[1]), false);
                                else if (MonoSingleton<LWDManager>.Instance.rightSeatId == 2)
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat2[1]), false);
                                else if (MonoSingleton<LWDManager>.Instance.rightSeatId == 3)
                                {
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(gameWin.seat3[1]), false);
                                }

                                // With me as dizhu, multi = mine * (left + right); otherwise multi
                                // = mine * dizhu's. For example, with seatmulti [2,1,2], me in
                                // seat 1 as dizhu, left 3 and right 2, the result is 2*(2+1)=6.
                                // With me in seat 2 and seat 1 as dizhu, it is 1*2=2.
                                int multi = 1;
                                
                                // seatmulti is indexed by server seat minus one, like tchip.
                                if (MonoSingleton<LWDManager>.Instance.dizhuSeatId == MonoSingleton<LWDManager>.Instance.mySeatId)
                                    multi = gameWin.seatmulti[MonoSingleton<LWDManager>.Instance.mySeatId - 1] * (gameWin.seatmulti[MonoSingleton<LWDManager>.Instance.leftSeatId - 1] + gameWin.seatmulti[MonoSingleton<LWDManager>.Instance.rightSeatId - 1]);
                                else
                                {
                                    multi = gameWin.seatmulti[MonoSingleton<LWDManager>.Instance.mySeatId - 1] * gameWin.seatmulti[MonoSingleton<LWDManager>.Instance.dizhuSeatId - 1];
                                }
                                
                                // Set back to true here, after game_start cleared it.
                                MonoSingleton<LWDManager>.Instance.canShowDesignationAni = true;
                                // The settlement multiplier combines the public multiplier, the
                                // base multiplier and the per-seat product computed above.
                                bottomCom.multiCom.RefreshMultiWin(MonoSingleton<LWDManager>.Instance.gameWinData.publicmulti, MonoSingleton<LWDManager>.Instance.gameWinData.basemulti, multi);


                            }
                            catch (System.Exception e)
                            {
                                // The exception message is tracked instead of being rethrown.
                                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "errorSend", "card1", e.Message);
                            }

                            // Runs whether or not the try block finished.
                            StartCoroutine(GameWinHandler());
                            // The threshold goes back to 2 until the next table_info sets it from
                            // config again.
                            MonoSingleton<LWDManager>.Instance.showSpecialBgMusicThreshold =   2;
                            // All doubling values go back to 1 for the next hand.
                            MonoSingleton<LWDManager>.Instance.jiabeiMulti = 1;
                            MonoSingleton<LWDManager>.Instance.mySeatJiabei = 1;
                            MonoSingleton<LWDManager>.Instance.leftSeatJiabei = 1;
                            MonoSingleton<LWDManager>.Instance.rightSeatJiabei = 1;
                            return;
                        case "rb":
                            // "rb" shows which seats are under automatic play. robots is indexed
                            // by server seat minus one.
                            var tableCallRbPackage = ret.registerObj as TableCallRbPackage;
                            var robot = tableCallRbPackage.result;
                            // ToString().ToLower() == "true" accepts a boolean true as well as the
                            // string "true" in any letter case; anything else counts as false.
                            var myrb = robot.robots[MonoSingleton<LWDManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                            // Only my own seat also changes the managed state; the other seats
                            // change just their heads.
                            this.TuoguanStateSet(myrb);
                            myPlayerHead.ChangeAiHeadShow(myrb);
                            // The same check is made for the left and right seats.
                            var leftrb = robot.robots[MonoSingleton<LWDManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                            leftPlayerHead.ChangeAiHeadShow(leftrb);
                            var rightrb = robot.robots[MonoSingleton<LWDManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                            rightPlayerHead.ChangeAiHeadShow(rightrb);
                            // Reopens the queue, as the default path does.
                            canNext = true;
                            return;
                        // "showBaseCard" answers a request to show the base cards; code 0 is the
                        // only success value.
                        case "showBaseCard":
                            TableCallShowBaseCardPackage tableCallShowBaseCardPackage = ret.registerObj as TableCallShowBaseCardPackage;
                            TableCallShowBaseResult result = tableCallShowBaseCardPackage.result;
                            if (result.code == 0)//成功
                            {
                                // Only bcdesc and bcmulti are copied into the parameter passed to
                                // SetBaseCardShow.
                                int baseCard = result.baseCardItem;
                                ShowBaseCardParam param = new ShowBaseCardParam();
                                param.bcdesc = result.bcdesc;
                                param.bcmulti = result.bcmulti;
                                SetBaseCardShow(param);
                            }
                            else
                            {
                                // On failure, the server's info text is shown as a tip.
                                GameCommon.ShowTips(result.info);
                            }


                            // canNext is left as it was, so the queue stays open.
                            return;
                        // "bawang_call_start" shows my bawang call button with the server's timer
                        // in seconds.
                        case "bawang_call_start":
                            TableCallBawangCallStartPackage tableCallBawangCallStartPackage2 = ret.registerObj as TableCallBawangCallStartPackage;
                            TableCallBawangCallStart tableCallBawangCallStart2 = tableCallBawangCallStartPackage2.result;
                            // Only my own operation component shows the button.
                            myoperaCom.ShowBawangCallBtn(tableCallBawangCallStart2.timerSeconds);



                            return;
                        // "bawang_call" hides the button and my operations, then plays the effect
                        // at the caller's seat.
                        case "bawang_call":


                            TableCallBawangCallPackage tableCallBawangCallPackage2 = ret.registerObj as TableCallBawangCallPackage;
                            TableCallBawangCall tableCallBawangCallResult = tableCallBawangCallPackage2.result;
                            // Stays null unless a seat matches, and then the sound step below is
                            // skipped.
                            string bawangVoice = null;
                            // Hidden for every caller, not only for me.
                            myoperaCom.HideBawangCallBtn();
                            myoperaCom.HideOps();
                            // The caller's seat picks the effect and the gender for the voice.
                            if (tableCallBawangCallResult.seatId == MonoSingleton<LWDManager>.Instance.mySeatId)
                            {
                                myoperaCom.ShowBawangCallEffect();
                                bawangVoice = TableVoiceHelper.BawangCall(MonoSingleton<LWDManager>.Instance.myGender);
                            }
                            else if (tableCallBawangCallResult.seatId == MonoSingleton<LWDManager>.Instance.leftSeatId)
                            {
                                leftoperaCom.ShowBawangCallEffect();
                                bawangVoice = TableVoiceHelper.BawangCall(MonoSingleton<LWDManager>.Instance.leftGender);
                            }
                            else if (tableCallBawangCallResult.seatId == MonoSingleton<LWDManager>.Instance.rightSeatId)
                            {
                                rightoperaCom.ShowBawangCallEffect();
                                bawangVoice = TableVoiceHelper.BawangCall(MonoSingleton<LWDManager>.Instance.rightGender);
                            }
                            // The shared effect sound plays first, then the seat voice.
                            if (bawangVoice != null)
                            {
                                SoundMgr.Instance.PlayVoice("ddz_combobomb_effect_bawangcall");
                                SoundMgr.Instance.PlayVoice(bawangVoice);
                            }
                            return;
                        // Unknown ActionNames end up here and are consumed without any display.
                        default:
                            break;
                    }
                        // canNext was already true on entry, so this keeps the queue open for an
                        // unknown ActionName.
                        canNext = true;
                }
            }

        }
        
        
    }
    
}
