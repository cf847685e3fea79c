/*
 * Takes at most one message per call from the manager's actionList and applies it to the table
 * view, branching on Name and then, for table_call, on ActionName. table_info builds the seat
 * dictionary and the server-seat to screen mapping that every table_call case reads, so it must be
 * handled first. Cases pass state forward through the DLJingdianManager singleton and view fields.
 * game_ready sets _usedBaseCardItem for game_start, game_start sets the landlord seats that card
 * reads, and mycards changes at game_start and card. Slow work goes to coroutines and Timer
 * callbacks, and canNext decides when another message may be taken.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.UI;
using DDZ.Table;
using QFramework;
using EvmeTia;

namespace DDZ.UI
{
    /// <summary>
    /// A guided or replay table view. It applies server messages queued on DLJingdianManager one at
    /// a time and keeps per-seat screen state in line with those messages.
    /// </summary>
    public partial class GuideUITableJD_DL : UITableBaseView
    {
        /// <summary>
        /// 处理网络消息
        /// </summary>
        public void HandleMessage()
        {
            // Each call handles at most one queued message, and only while canNext is true. Cases
            // that start animations or coroutines set canNext to false, which holds back the rest
            // of the queue until something sets it to true again.
            if (MonoSingleton<DLJingdianManager>.Instance.actionList.Count > 0 && canNext)
            {
                // Dequeue removes the message before it is checked. A message whose Name is
                // neither table_info nor table_call is therefore dropped with no effect, and
                // canNext keeps its value. Every branch below casts registerObj straight to its
                // package type.
                TMsgBody TMsg = MonoSingleton<DLJingdianManager>.Instance.actionList.Dequeue();

                // table_info never touches canNext. The next call may therefore take a table_call
                // message while the TableinfoHandler coroutine started below is still running.
                if (TMsg.Name.Equals("table_info"))
                {
                    //--开启解说面板
                    guideUIComment.gameObject.SetActiveEx(true);
                    MonoSingleton<UISettingMgr>.Instance.RefreshTableBg();
                    // The table snapshot clears the in-queue flag on the manager before any seat
                    // data is rebuilt.
                    MonoSingleton<DLJingdianManager>.Instance.inQuene = false;

                    // registerObj must be a TableInfoPackage, or this cast throws
                    // InvalidCastException. Only the comment panel, the background refresh and
                    // inQuene have changed by this point.
                    TableInfo tableInfo = ((TableInfoPackage)TMsg.registerObj).result;
                    // The low-card music threshold falls back to 2 when there is no config or
                    // warningCount is below 1. For example, warningCount 0 gives 2 and
                    // warningCount 4 gives 4. The "card" case compares each player's remaining
                    // hand size against this value.
                    MonoSingleton<DLJingdianManager>.Instance.showSpecialBgMusicThreshold = tableInfo.config == null || tableInfo.config.warningCount < 1 ? 2 : tableInfo.config.warningCount;
                    // Every table_call message reads tableInfo.config.basemulti from this stored
                    // object, so a table_info with a config must come before any of them. Later
                    // cases also read defenceInfo, enableBaseCardItem and playMode from here.
                    MonoSingleton<DLJingdianManager>.Instance.tableInfo = tableInfo;

                    // 保卫主播逻辑
                    if (tableInfo.defenceInfo != null)
                    {
                        // roomId and anchorId are written only when defenceInfo is present, so a
                        // table without it leaves DefendingAnchorMgr with its earlier values. The
                        // same defenceInfo test later suppresses operate prompts and call results,
                        // and sets the defend icon at game_start.
                        Singleton<DefendingAnchorMgr>.Instance.roomId = tableInfo.defenceInfo.roomId;
                        Singleton<DefendingAnchorMgr>.Instance.anchorId = tableInfo.defenceInfo.anchorId;
                        // The ?. skips the background change when no UIBackgroundView is returned,
                        // instead of throwing.
                        MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIBackgroundView>()?.ChangeBgToDefendingAnchorTable();
                    }

                    // 存储当前bp房间
                    Singleton<AnchorCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;

                    // 存储当前新年大赛房间
                    Singleton<NewYearCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;

                    //重置视频排行榜奖励数据
                    MonoSingleton<DLJingdianManager>.Instance.videoRankData = null;

                    // Grab mode (grab == 1) later decides whether a "call" message is shown as
                    // grabbing the landlord or as bidding points.
                    MonoSingleton<DLJingdianManager>.Instance.callModeGrab = tableInfo.config != null && tableInfo.config.grab == 1;

                    // The loop stops at the first doubling entry for the viewed player. If that
                    // player has no entry, myJiabeiInfo keeps whatever value it held before.
                    for (int i = 0; i < tableInfo.jiabeiInfo.Count; i++)
                    {
                        // The uid is compared with viewPlayerId, the player whose view is shown.
                        // The same id selects mySeatId below, so jiabei info and seat always
                        // describe one player.
                        if (tableInfo.jiabeiInfo[i].userId == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                        {
                            MonoSingleton<DLJingdianManager>.Instance.myJiabeiInfo = tableInfo.jiabeiInfo[i];
                            // The break keeps the first matching entry even if the list holds
                            // several for the same uid.
                            break;
                        }
                    }

                    // The dictionary is rebuilt from scratch on every table_info and is keyed by
                    // server seat numbers 1 to 3. The lookups below index it with the seat ids
                    // chosen next.
                    MonoSingleton<DLJingdianManager>.Instance.tableseatDict = new Dictionary<int, TableSeat>();
                    // A fresh dictionary is created before the Adds, so a repeated table_info
                    // cannot trip over a duplicate key. The keys 1 to 3 are the values the seat-id
                    // fields hold.
                    MonoSingleton<DLJingdianManager>.Instance.tableseatDict.Add(1, MonoSingleton<DLJingdianManager>.Instance.tableInfo.seat1);
                    MonoSingleton<DLJingdianManager>.Instance.tableseatDict.Add(2, MonoSingleton<DLJingdianManager>.Instance.tableInfo.seat2);
                    MonoSingleton<DLJingdianManager>.Instance.tableseatDict.Add(3, MonoSingleton<DLJingdianManager>.Instance.tableInfo.seat3);

                    // Seats go round clockwise from the viewed player: right = my % 3 + 1 and left
                    // = (my + 1) % 3 + 1. With seat 2 that gives right 3 and left 1, and with seat
                    // 3 it gives right 1 and left 2.
                    if (tableInfo.seat1.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        // 自己是座位1的情况下
                        MonoSingleton<DLJingdianManager>.Instance.mySeatId = 1;
                        MonoSingleton<DLJingdianManager>.Instance.rightSeatId = 2;
                        MonoSingleton<DLJingdianManager>.Instance.leftSeatId = 3;
                    }
                    else if (tableInfo.seat2.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        // 自己是座位2的情况下
                        MonoSingleton<DLJingdianManager>.Instance.mySeatId = 2;
                        MonoSingleton<DLJingdianManager>.Instance.rightSeatId = 3;
                        MonoSingleton<DLJingdianManager>.Instance.leftSeatId = 1;
                    }
                    else if (tableInfo.seat3.uid == MonoSingleton<GuideManager>.Instance.viewPlayerId)
                    {
                        // 自己是座位3的情况下
                        MonoSingleton<DLJingdianManager>.Instance.mySeatId = 3;
                        MonoSingleton<DLJingdianManager>.Instance.rightSeatId = 1;
                        MonoSingleton<DLJingdianManager>.Instance.leftSeatId = 2;
                    }

                    // 炸弹可变癞子模式
                    isBombGoLaizi = MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode == "combo_bomb_laizi";

                    // 炸弹狗狗模式
                    isBombGoGo = MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode == "combo_bomb";

                    // Server seats are mapped onto the screen positions Self, Left and Right.
                    // Every later per-seat lookup depends on the three seat ids set above.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData((int)SeatPositionType.Self, MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId]);
                    // viewPlayerId must be the uid of one of the three seats. Otherwise none of
                    // the branches above runs, the seat ids keep their previous values, and any
                    // value outside 1 to 3 makes this lookup throw KeyNotFoundException.
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData((int)SeatPositionType.Left, MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId]);
                    MonoSingleton<TableManager>.Instance.SetPlayerTableSeatData((int)SeatPositionType.Right, MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId]);

                    //设置座位框
                    myoperaCom.tableClock.SetDecoration((int)SeatPositionType.Self);
                    // Each clock is decorated for its screen position, whichever server seat sits
                    // there.
                    leftoperaCom.tableClock.SetDecoration((int)SeatPositionType.Left);
                    rightoperaCom.tableClock.SetDecoration((int)SeatPositionType.Right);

                    // Genders are cached per screen position so the call case and KaiDiPai can
                    // choose voice lines without looking seats up again.
                    MonoSingleton<DLJingdianManager>.Instance.myGender = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].sex;
                    MonoSingleton<DLJingdianManager>.Instance.leftGender = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].sex;
                    MonoSingleton<DLJingdianManager>.Instance.rightGender = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].sex;

                    // Card-counter allowances come only from the viewed player's own seat: daily,
                    // per-use and unlimited counts.
                    Singleton<CardPlayerMgr>.Instance.MyDayCardRecorderCount = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].cardNote;
                    // These three counts are taken only from the viewed player's seat.
                    Singleton<CardPlayerMgr>.Instance.MyTimeCardRecorderCount = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].cardNoteByTimes;
                    Singleton<CardPlayerMgr>.Instance.MyInfiniteCardRecorderCount = MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].cardNoteInfinite;

                    tipCom.ShowRoomDesc();

                    // The viewed player's own head is filled in here, before the coroutine sets up
                    // the rest.
                    myPlayerHead.SetMySeatInfo();
                    // The coroutine receives the same tableInfo stored on the manager, so the rest
                    // of the setup runs over later frames after this method has returned.
                    StartCoroutine(TableinfoHandler(tableInfo));

                    // ccrc is overwritten by the stat of each message that carries one:
                    // table_info, next, game_start and card.
                    MonoSingleton<DLJingdianManager>.Instance.ccrc = tableInfo.stat.ccrc;

                    //更新任务状态
                    MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();

                    // A balloonParty red-point request is sent only while bpSwitch still holds -1.
                    if (MonoSingleton<RedPointMgr>.Instance.bpSwitch == -1)
                    {
                        // After bpSwitch changes from -1, later table_info messages send no
                        // red-point request.
                        MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("balloonParty");
                    }

                    // When refundCardInfo is present it needs at least three entries, since seat
                    // ids 1 to 3 become indices 0 to 2.
                    if (tableInfo.refundCardInfo != null)
                    {
                        // refundCardInfo is indexed by server seat minus one, so seat 1 maps to
                        // index 0. The viewed player's head gets true, and the two opponents get
                        // false.
                        if (tableInfo.refundCardInfo[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1].refundCard)
                        {
                            myPlayerHead.ShowRefundCard(true);
                        }
                        if (tableInfo.refundCardInfo[MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1].refundCard)
                        {
                            leftPlayerHead.ShowRefundCard(false);
                        }
                        if (tableInfo.refundCardInfo[MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1].refundCard)
                        {
                            rightPlayerHead.ShowRefundCard(false);
                        }
                    }

                    // Ending with the fire effect and rocket standby hidden means a table rebuilt
                    // from a snapshot shows neither from an earlier state.
                    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                    SetRocketStandBy(false);
                }
                else if (TMsg.Name.Equals("table_call"))
                {
                    // The base multiplier is read once here and shared by every action below,
                    // including the delayed callbacks that capture it.
                    int baseMulti = MonoSingleton<DLJingdianManager>.Instance.tableInfo.config.basemulti;//底注倍数;
                    // Cases leave canNext differently. next, card, rb and the default set it true;
                    // next does so only in its call-phase callback. game_ready, start_jiabei,
                    // game_win and a won game_win_single_dizhu set it false. call, game_start,
                    // first_out, user_jiabei and showBaseCard leave it unchanged.
                    switch (TMsg.ActionName)
                    {
                        case "game_ready": //收到准备数据
                            {
                                // The reconnect flag is cleared as soon as a round is ready. Both
                                // win cases clear it again at settlement.
                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                //取消计费要计费的上限时间
                                topCom.StopAction();
                                // Per-round state is cleared at game_ready: a new round starts
                                // with no double-landlord result.
                                MonoSingleton<DLJingdianManager>.Instance.innerTable = 1;
                                // 清除未来状态
                                MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu = 0;
                                myoperaCom.ClearOrderPic();

                                // AI head markers are cleared on all three heads at round start.
                                // The rb case later turns them back on per seat from the server's
                                // robot list.
                                myPlayerHead.ChangeAiHeadShow(false);
                                leftPlayerHead.ChangeAiHeadShow(false);
                                rightPlayerHead.ChangeAiHeadShow(false);

                                GameStartClearWinds();

                                // inGame becomes true here and is set false only by the win cases
                                // below.
                                MonoSingleton<DLJingdianManager>.Instance.inGame = true;
                                EventCenter.Instance.SendEvent(EventID.Daily_Table_Screenshot_Time);
                                EventCenter.Instance.SendEvent(EventID.Lion_Dance_Check_Con_Cnt);
                                //炸弹等的动画状态恢复
                                lastbombTrans = null;
                                //更改状态
                                topCom.UpdateState(TableCallGameReady.CALL_GAMEREADY);
                                // Every component switches to the ready state before the ready
                                // data is unwrapped below.
                                bottomCom.UpdateState(TableCallGameReady.CALL_GAMEREADY);
                                tipCom.UpdateState(TableCallGameReady.CALL_GAMEREADY);
                                EventCenter.Instance.SendEvent(EventID.Player_InTeamTable_Card);
                                myoperaCom.UpdateState(TableCallGameReady.CALL_GAMEREADY);
                                leftoperaCom.UpdateState(TableCallGameReady.CALL_GAMEREADY);
                                rightoperaCom.UpdateState(TableCallGameReady.CALL_GAMEREADY);
                                // SetDownCardCountAndPos runs again at game_start, once the
                                // outcome is known.
                                topCom.SetDownCardCountAndPos();
                                // game_ready leaves canNext false. Nothing in this case sets it
                                // back to true.
                                canNext = false;

                                // registerObj must be a TableCallGameReadyPackage, or the cast
                                // throws.
                                TableCallGameReadyPackage callGameReady = (TableCallGameReadyPackage)TMsg.registerObj;
                                TableCallGameReady gameReadyResult = callGameReady.result;
                                // The ready data is kept on the manager as gameReady, in addition
                                // to being handed to GameReadyHandler below.
                                MonoSingleton<DLJingdianManager>.Instance.gameReady = gameReadyResult;

                                // tchip is indexed by server seat minus one. For example, with
                                // mySeatId 3 the viewed player's coins come from tchip[2].
                                myPlayerHead.ResetPlayerTCoin(gameReadyResult.tchip[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1]);
                                // The opponents' heads get a trailing false that the viewed
                                // player's head does not. The settlement cases follow the same
                                // pattern.
                                leftPlayerHead.ResetPlayerTCoin(gameReadyResult.tchip[MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1], false);
                                rightPlayerHead.ResetPlayerTCoin(gameReadyResult.tchip[MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1], false);

                                // When the base-card item is enabled, _usedBaseCardItem records
                                // whether the viewed player already revealed the base cards at
                                // ready time. game_start reads it to avoid showing them a second
                                // time.
                                if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.enableBaseCardItem == 1)
                                {
                                    // The down cards are hidden first, so the base-card area
                                    // starts blank before the item state is shown.
                                    topCom.SwitchDownCardShow(false);
                                    // basecardShow holds the ready-time base cards, which
                                    // SetBaseCardShow shows when the viewed seat has already used
                                    // the item.
                                    basecardShow = gameReadyResult.basecardShow;
                                    _usedBaseCardItem = false;
                                    topCom.ShowBaseCardShow(gameReadyResult.baseCardItem);

                                    // 如果判断可以使用道具要站起底牌
                                    if (gameReadyResult.showBaseCardStates[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1])
                                    {
                                        // 确认有个人计数，站起底牌
                                        _usedBaseCardItem = true;
                                        topCom.SetBaseCardShow(basecardShow, gameReadyResult.bcdesc, gameReadyResult.bcmulti);
                                        // The base-card multiplier enters the ready-time
                                        // multiplier only when the viewed seat used the item.
                                        // Example: basemulti 15 with bcmulti 2 passes (15, 2), and
                                        // without the item it passes (15, 1).
                                        bottomCom.multiCom.RefreshMultiWithGameReady(baseMulti, gameReadyResult.bcmulti);
                                    }
                                    else
                                    {
                                        bottomCom.multiCom.RefreshMultiWithGameReady(baseMulti, 1);
                                    }
                                }
                                else
                                {
                                    // With the item disabled, the base-card item display is hidden
                                    // and _usedBaseCardItem is left as it was.
                                    topCom.HideBaseCardShow();
                                }

                                // Robot (auto-play) display is switched off at the start of every
                                // round. The next "rb" message sets it again.
                                TuoguanStateSet(false);

                                //补充数据
                                StartCoroutine(GameReadyHandler(gameReadyResult));
                                //连炸处理
                                ResetLianZhaCards(myCardsTran);
                                // The play mode here comes from the room session, which may be
                                // null. The ?. operator then leaves CurPlayMode null.
                                MonoSingleton<TableManager>.Instance.CurPlayMode =
                                    MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(MonoSingleton<RoomMgr>.Instance.curRoomId)?.playMode;
                                var mixId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.mixId;
                                if (MonoSingleton<DLJingdianManager>.Instance.GaPlayMode == "combo_bomb" || MonoSingleton<DLJingdianManager>.Instance.GaPlayMode == "combo_bomb_laizi" ||
                                    MonoSingleton<DLJingdianManager>.Instance.GaPlayMode == "bomb")
                                {
                                    var roomId = MonoSingleton<RoomMgr>.Instance.curRoomInfo.id.ToString();
                                }

                                // 重置自动进房间标识
                                MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                                // Both automatic table-entry flags are cleared once the round is
                                // ready.
                                Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                            }
                            break;

                        case "next"://收到下一个

                            // canNext stays false while the "next" handling runs. In the call
                            // phase it is set back to true only inside the delayed callback below.
                            canNext = false;
                            // registerObj must be a TableCallNextPackage. first_out uses the same
                            // package type.
                            TableCallNext NextData = ((TableCallNextPackage)TMsg.registerObj).result;
                            MonoSingleton<DLJingdianManager>.Instance.ccrc = NextData.stat.ccrc;
                            // called is kept on the manager because the call case reads it for its
                            // voice lines. A call message itself does not update it.
                            MonoSingleton<DLJingdianManager>.Instance.called = NextData.stat.call;
                            // calledGrab becomes true once at least one call has been made, that
                            // is when called is 1 or more.
                            MonoSingleton<DLJingdianManager>.Instance.calledGrab = MonoSingleton<DLJingdianManager>.Instance.called >= 1;
                            MonoSingleton<DLJingdianManager>.Instance.canCatchCardsServer = NextData.canCatchCards;
                            // The top cards from the stat are stored for use outside this method.
                            // Nothing here reads them.
                            MonoSingleton<DLJingdianManager>.Instance.topcards = NextData.stat.topcard;

                            // Only the start-call and first-out states are handled. For any other
                            // state neither branch runs, and canNext stays false from above with
                            // nothing scheduled to set it back.
                            if (NextData.stat.state == TableCallStat.STAT_START_CALL)
                            {
                                // Only the seat matching redDizhuSeat gets the landlord-hat
                                // flight, and the trigger animation starts 1 second later.
                                if (NextData.redDizhuSeat == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                {
                                    // The hat flies to the head of whichever screen position holds
                                    // redDizhuSeat. A seat matching none of the three gets no
                                    // flight, no trigger flag and no animation.
                                    dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos);
                                    // 播红地主的音效，动画等
                                    MonoSingleton<DLJingdianManager>.Instance.isTriggerDoubleDizhu = true;
                                    // isTriggerDoubleDizhu is set here and is not cleared anywhere
                                    // in this method. Once set, it adds the 3-second delay below
                                    // to every later call-phase "next".
                                    Timer.DelayCallBack(1f, obj => { _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.Trigger); });
                                }
                                else if (NextData.redDizhuSeat == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                {
                                    dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos);
                                    MonoSingleton<DLJingdianManager>.Instance.isTriggerDoubleDizhu = true;
                                    // The lambda ignores its argument and uses only
                                    // _doubleLandlordView, so it plays the same trigger animation
                                    // from any branch.
                                    Timer.DelayCallBack(1f, obj => { _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.Trigger); });
                                }
                                else if (NextData.redDizhuSeat == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                {
                                    dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos);
                                    MonoSingleton<DLJingdianManager>.Instance.isTriggerDoubleDizhu = true;
                                    Timer.DelayCallBack(1f, obj => { _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.Trigger); });
                                }

                                // With a double-landlord trigger, the operate prompt and the
                                // multiplier refresh wait 3 seconds so they come after the
                                // 1-second trigger animation. Otherwise they run with no delay.
                                float delay = 0f;
                                // isTriggerDoubleDizhu is read after the branches above, so a
                                // trigger set by this same message already takes the 3-second
                                // path.
                                if (MonoSingleton<DLJingdianManager>.Instance.isTriggerDoubleDizhu)
                                {
                                    delay = 3f;
                                }
                                
                                // The callback captures NextData and baseMulti, so it works with
                                // this message's seat, opTime and stat even if the manager has
                                // changed since.
                                Timer.DelayCallBack(delay, obj =>
                                {
                                    // While defenceInfo is set, no operate timer is shown for any
                                    // seat, but the multiplier refresh and canNext still run.
                                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo == null)
                                    {
                                        int opTime = NextData.opTime;//0代表立即返回第一出牌人前端显示为100%
                                        // When seatId matches none of the three, no prompt is
                                        // shown, but the multiplier refresh and canNext below
                                        // still run.
                                        if (NextData.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                        {
                                            myoperaCom.OpreateCall(opTime);
                                        }
                                        else if (NextData.seatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                        {
                                            // The two opponents use OpreateAll, while the viewed
                                            // player uses OpreateCall.
                                            leftoperaCom.OpreateAll(opTime);
                                        }
                                        else if (NextData.seatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                        {
                                            rightoperaCom.OpreateAll(opTime);
                                        }
                                    }

                                    // The multiplier is refreshed from this message's stat,
                                    // together with the table's play mode.
                                    bottomCom.multiCom.RefreshMultiWithStat(NextData.stat, baseMulti, MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode);
                                    // The queue resumes only once this callback has fired, which
                                    // is 0 or 3 seconds after the message was taken.
                                    canNext = true;
                                });
                            }
                            else if (NextData.stat.state == TableCallStat.STAT_FIRST_OUT)
                            {
                                //补充数据
                                StartCoroutine(NextHandler(NextData));
                            }

                            // In the first-out branch canNext is still false after this break.
                            // Nothing in this case sets it back to true.
                            break;

                        case "call": //收到叫地主

                            // Call results are neither shown nor voiced while defenceInfo is set.
                            if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo == null)
                            {
                                {
                                    // The package is cast only when defenceInfo is null, so under
                                    // defence the call message is taken off the queue without
                                    // being read at all.
                                    TableCallCAllPackage CallCallPackage = (TableCallCAllPackage)TMsg.registerObj;
                                    TableCallCAll CallCallResult = CallCallPackage.result;
                                    // A negative call value is clamped to 0 for the voice lines
                                    // only. The OutShow methods still receive the raw value.
                                    int call = CallCallResult.call < 0 ? 0 : CallCallResult.call;
                                    // voicePath is assigned only inside a seat match, so a seat id
                                    // that matches no one leaves the empty string from here.
                                    string voicePath = "";
                                    // In grab mode the voice takes a yes/no flag (call == 1). In
                                    // point mode it takes the clamped point value. Both also take
                                    // the running call count.
                                    if (MonoSingleton<DLJingdianManager>.Instance.callModeGrab)
                                    {
                                        if (CallCallResult.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                        {
                                            // OutShowGrab receives the raw call, so a negative
                                            // value reaches the display unchanged. Example: call
                                            // -1 gives OutShowGrab(-1) and a QiangDiZhu flag of
                                            // false through call == 1.
                                            myoperaCom.OutShowGrab(CallCallResult.call);
                                            voicePath = TableVoiceHelper.QiangDiZhu(MonoSingleton<DLJingdianManager>.Instance.myGender, call == 1,
                                                MonoSingleton<DLJingdianManager>.Instance.called);
                                        }
                                        else if (CallCallResult.seatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                        {
                                            leftoperaCom.OutShowGrab(CallCallResult.call);
                                            voicePath = TableVoiceHelper.QiangDiZhu(MonoSingleton<DLJingdianManager>.Instance.leftGender, call == 1,
                                                MonoSingleton<DLJingdianManager>.Instance.called);
                                        }
                                        else if (CallCallResult.seatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                        {
                                            rightoperaCom.OutShowGrab(CallCallResult.call);
                                            voicePath = TableVoiceHelper.QiangDiZhu(MonoSingleton<DLJingdianManager>.Instance.rightGender, call == 1,
                                                MonoSingleton<DLJingdianManager>.Instance.called);
                                        }
                                    }
                                    else
                                    {
                                        if (CallCallResult.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                        {
                                            myoperaCom.OutShowCall(CallCallResult.call);
                                            // JiaoFen gets the clamped points. A call of -1
                                            // becomes 0 for the voice, while OutShowCall still
                                            // shows -1.
                                            voicePath = TableVoiceHelper.JiaoFen(MonoSingleton<DLJingdianManager>.Instance.myGender, call, MonoSingleton<DLJingdianManager>.Instance.called);
                                        }
                                        else if (CallCallResult.seatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                        {
                                            leftoperaCom.OutShowCall(CallCallResult.call);
                                            voicePath = TableVoiceHelper.JiaoFen(MonoSingleton<DLJingdianManager>.Instance.leftGender, call, MonoSingleton<DLJingdianManager>.Instance.called);
                                        }
                                        else if (CallCallResult.seatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                        {
                                            rightoperaCom.OutShowCall(CallCallResult.call);
                                            voicePath = TableVoiceHelper.JiaoFen(MonoSingleton<DLJingdianManager>.Instance.rightGender, call, MonoSingleton<DLJingdianManager>.Instance.called);
                                        }
                                    }

                                    // voicePath starts as an empty string. It stays empty when the
                                    // seat matches none of the three ids.
                                    if (voicePath != null)
                                    {
                                        SoundMgr.Instance.PlayVoice(voicePath);
                                    }
                                }
                            }

                            // The call case leaves canNext unchanged.
                            break;

                        case "game_start":

                            // game_start does not touch canNext. When canNext is already true,
                            // later messages can be handled while the double-landlord callback
                            // below is still waiting out its 4.2 seconds.
                            TableCallGameStartPackage TjDataGameStart = (TableCallGameStartPackage)TMsg.registerObj;
                            TableCallGameStart gamestartResult = TjDataGameStart.result;

                            // 清除一下主播保卫推送UI
                            Singleton<AnchorCompetitionMgr>.Instance.DealGameStart();
                            Singleton<NewYearCompetitionMgr>.Instance.DealGameStart();

                            // ccrc is stored before any of the outcome handling.
                            MonoSingleton<DLJingdianManager>.Instance.ccrc = gamestartResult.stat.ccrc;

                            // The landlord and second-landlord seats come from this message and
                            // are used by later "card" messages to decide which base cards to grey
                            // out.
                            MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId = gamestartResult.stat.dizhu;
                            // The delayed callback below reads these seat ids from the manager
                            // when it fires, not from this message, so it uses whatever the
                            // manager holds 4.2 seconds later.
                            MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId = gamestartResult.stat.doubleDizhuSeat;

                            // 底牌
                            List<int> basecard = gamestartResult.stat.basecard;
                            myoperaCom.UpdateState(TableCallGameReady.CALL_START_GAME);
                            leftoperaCom.UpdateState(TableCallGameReady.CALL_START_GAME);
                            // The opponents' operate components switch state together with the
                            // viewed player's, before the outcome branches.
                            rightoperaCom.UpdateState(TableCallGameReady.CALL_START_GAME);
                            // isDoubleDizhu is 1 when the double landlord is reached, 0 for the
                            // ordinary outcome, and -1 for not reached. Only 1 takes the delayed
                            // double-landlord branch.
                            MonoSingleton<DLJingdianManager>.Instance.canShowDesignationAni = false;

                            // game_ready resets this to 0. The card case checks it for 1 to choose
                            // two-landlord greying of the base cards.
                            MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu = gamestartResult.isDoubleDizhu;

                            // The add-base-card animation flag is false only for a double
                            // landlord. Any other value leaves it true.
                            isPlayAddBaseCardAni = !(gamestartResult.isDoubleDizhu == 1);
                            topCom.SetDownCardCountAndPos();

                            // A value other than 1, 0 or -1 runs neither branch. Only the
                            // multiplier refresh and the card-note update at the end of this case
                            // then happen.
                            if (gamestartResult.isDoubleDizhu == 1)
                            {
                                // dizhumaoPos defaults to the viewed player's hat anchor. It is
                                // replaced by the second landlord's anchor when that seat is one
                                // of the two others.
                                Transform dizhumaoPos = myPlayerHead.dizhumaoPos;

                                // Each pairing moves dizhumaoPos to the second landlord and passes
                                // both heads to PlayBaHe. If the seats match no listed pairing,
                                // PlayBaHe is not called and the hat stays on the viewed player.
                                if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                {
                                    if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                    {
                                        dizhumaoPos = leftPlayerHead.dizhumaoPos;
                                        // PlayBaHe takes the two landlord heads as a pair. The
                                        // trailing false is passed for some seat pairings and
                                        // omitted for others.
                                        _doubleLandlordView.PlayBaHe(leftPlayerHead, myPlayerHead, false);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                    {
                                        dizhumaoPos = rightPlayerHead.dizhumaoPos;
                                        _doubleLandlordView.PlayBaHe(myPlayerHead, rightPlayerHead);
                                    }
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                {
                                    if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                    {
                                        dizhumaoPos = myPlayerHead.dizhumaoPos;
                                        _doubleLandlordView.PlayBaHe(leftPlayerHead, myPlayerHead);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                    {
                                        dizhumaoPos = rightPlayerHead.dizhumaoPos;
                                        _doubleLandlordView.PlayBaHe(leftPlayerHead, rightPlayerHead);
                                    }
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                {
                                    if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                    {
                                        dizhumaoPos = myPlayerHead.dizhumaoPos;
                                        _doubleLandlordView.PlayBaHe(myPlayerHead, rightPlayerHead, false);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                    {
                                        dizhumaoPos = leftPlayerHead.dizhumaoPos;
                                        _doubleLandlordView.PlayBaHe(leftPlayerHead, rightPlayerHead, false);
                                    }
                                }

                                // Everything after the double-landlord pairing waits 4.2 seconds.
                                // The lambda captures gamestartResult and basecard, so later
                                // messages cannot change what it shows.
                                Timer.DelayCallBack((float)4.2, obj =>
                                {
                                    // When the callback fires, the Reach animation and the hat
                                    // placement at the chosen anchor come first.
                                    _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.Reach);
                                    _doubleLandlordView.SetDizhumaoShow(dizhumaoPos);
                                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.enableBaseCardItem == 1)
                                    {
                                        // The base cards are not shown again if the viewed player
                                        // already revealed them with the item at game_ready. The
                                        // flag is reset either way, ready for the next round.
                                        if (!_usedBaseCardItem)
                                        {
                                            // gamestartResult.stat.basecard is the same list the
                                            // outer code holds as basecard, captured with the
                                            // result.
                                            topCom.SetBaseCardShow(gamestartResult.stat.basecard, gamestartResult.stat.bcdesc, gamestartResult.stat.bcmulti);
                                        }

                                        _usedBaseCardItem = false;
                                    }
                                    else
                                    {
                                        // With the item disabled, the base cards are always laid
                                        // down with their multiplier info and a voice line.
                                        topCom.DownCardShow(gamestartResult.stat.basecard, true);
                                        topCom.ShowBaseCardMultiInfo(gamestartResult.stat.bcdesc, gamestartResult.stat.bcmulti);

                                        // The voice uses the viewed player's gender, whichever
                                        // seat is landlord.
                                        string voicePath =
                                            TableVoiceHelper.KaiDiPai(MonoSingleton<DLJingdianManager>.Instance.myGender, gamestartResult.stat.basecard, true);
                                        if (voicePath != null)
                                        {
                                            SoundMgr.Instance.PlayVoice(voicePath);
                                        }
                                    }

                                    // With no sniper match result, both values default to 0. Only
                                    // results 1 and 2 light up any hunter markers.
                                    int sniperResult =
                                        Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.result : 0;
                                    int streamerUid =
                                        Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;

                                    // The viewed player counts as a landlord here when they hold
                                    // either landlord seat. Their hand then gets the base cards
                                    // added.
                                    if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId ||
                                        MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                    {
                                        //自己是双地主
                                        myPlayerHead.ResetUserAvatar_AnonyMity(true);
                                        // 显示底牌
                                        if (!GameCommon.IsWideScreen())
                                        {
                                            // On narrow screens the hand grid is squeezed to
                                            // narrowSpace because the landlord hand grows by the
                                            // base cards.
                                            myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                                        }

                                        // basecardList holds only the new cards, sorted on their
                                        // own. It is passed last to the card animation so those
                                        // cards can be marked.
                                        List<CardInfoGo> basecardList = new List<CardInfoGo>();
                                        for (int i = 0; i < basecard.Count; i++)
                                        {
                                            basecardList.Add(new CardInfoGo(basecard[i]));
                                        }

                                        basecardList = CardCommonGo.GetCardListSorted(basecardList);

                                        List<CardInfoGo> newMyCards = new List<CardInfoGo>();
                                        // The base cards are appended to mycards in place. The
                                        // whole hand is then rebuilt as sorted CardInfoGo objects,
                                        // while basecardList stays separate so the new cards can
                                        // be marked.
                                        for (int i = 0; i < basecard.Count; i++)
                                        {
                                            // Because this runs in the delayed callback, mycards
                                            // grows when the callback fires, 4.2 seconds after
                                            // game_start was taken, not when the message is
                                            // handled.
                                            mycards.Add(basecard[i]);
                                        }

                                        for (int i = 0; i < mycards.Count; i++)
                                        {
                                            newMyCards.Add(new CardInfoGo(mycards[i]));
                                        }

                                        // Sorting the whole enlarged hand places the base cards
                                        // among the rest by rank instead of at the end.
                                        newMyCards = CardCommonGo.GetCardListSorted(newMyCards);

                                        // The bomb list is recalculated from the enlarged hand, so
                                        // it has to come after the base cards are appended.
                                        mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                                        GameCommon.ColorDebug("第1处刷新", Color.yellow);
                                        // The coroutine gets the sorted full hand, the card
                                        // container, the current card object list and the marked
                                        // base cards.
                                        StartCoroutine(PlayDoubleLandlordSetCardAni(newMyCards, myCardsTran, mycardslist, false, basecardList));

                                        //检查是否有连炸，处理连炸
                                        ResetLianZhaCards(myCardsTran);
                                        // The rocket standby and the fire and aircraft effects are
                                        // cleared after the new hand has been handed to the
                                        // animation.
                                        SetRocketStandBy(false);
                                        MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                        MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();

                                        // 保卫主播逻辑
                                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                                        {
                                            // SetDefendIcon receives 0, 1 or 2 in the self, left
                                            // and right branches respectively.
                                            SetDefendIcon(0);
                                        }

                                        // 特殊match类型-抢地主-左1赢
                                        if (sniperResult == 1 || sniperResult == 2)
                                        {
                                            // When the streamer is the viewed player, both
                                            // opponents get hunter markers. When the streamer sits
                                            // elsewhere, only the viewed player gets one.
                                            if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                                            {
                                                // Each hunter reference is tested through Unity's
                                                // object bool conversion, so a missing or destroyed
                                                // marker is skipped rather than used.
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

                                        // 特殊match类型-抢地主-右1赢
                                        if (sniperResult == 1 || sniperResult == 2)
                                        {
                                            // One rule runs through the three sniper checks in
                                            // every branch. If the streamer holds the branch's
                                            // landlord seat, the other two heads get hunter
                                            // markers. If the streamer holds either other seat,
                                            // only the landlord's head does. Here a streamer on
                                            // the right marks the viewed player.
                                            if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                                            {
                                                if (myPlayerHead.sniperAnchorHunter)
                                                {
                                                    myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                                }
                                            }
                                        }

                                        // 特殊match类型-抢地主-左2赢
                                        if (sniperResult == 1 || sniperResult == 2)
                                        {
                                            // By the same rule, a streamer on the left marks the
                                            // viewed player, who holds the landlord seat in this
                                            // branch.
                                            if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                                            {
                                                if (myPlayerHead.sniperAnchorHunter)
                                                {
                                                    myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                                }
                                            }
                                        }
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId ||
                                             MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                    {
                                        //左边是双地主
                                        leftPlayerHead.ResetUserAvatar_AnonyMity(true);
                                        // 显示底牌
                                        tipCom.leftSeatCard = TableManager.CARDS_DD_COUNT;
                                        // The left seat's count becomes
                                        // TableManager.CARDS_DD_COUNT, stored in tipCom first and
                                        // then shown through UpdateCardsNum.
                                        leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);

                                        // 展现底牌飞机
                                        StartCoroutine(OtherPlayerFlyBaseCard(2));

                                        // 保卫主播逻辑
                                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                                        {
                                            // Index 1 marks the left seat as the defended
                                            // landlord.
                                            SetDefendIcon(1);
                                        }

                                        // 特殊match类型-抢地主-右边赢
                                        if (sniperResult == 1 || sniperResult == 2)
                                        {
                                            // Left holds the landlord seat here, so a streamer on
                                            // the left marks both the viewed player and the right
                                            // seat.
                                            if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                                            {
                                                if (myPlayerHead.sniperAnchorHunter)
                                                {
                                                    myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                                }

                                                if (rightPlayerHead.sniperAnchorHunter)
                                                {
                                                    rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                                }
                                            }
                                        }

                                        // 特殊match类型-抢地主-自己赢
                                        if (sniperResult == 1 || sniperResult == 2)
                                        {
                                            // A streamer on the viewed player's seat marks only
                                            // the left landlord.
                                            if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                                            {
                                                if (leftPlayerHead.sniperAnchorHunter)
                                                {
                                                    leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                                }
                                            }
                                        }

                                        // 特殊match类型-抢地主-右2赢
                                        if (sniperResult == 1 || sniperResult == 2)
                                        {
                                            // A streamer on the right likewise marks only the left
                                            // landlord.
                                            if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                                            {
                                                if (leftPlayerHead.sniperAnchorHunter)
                                                {
                                                    leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                                }
                                            }
                                        }
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId ||
                                             MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                    {
                                        //右边是双地主
                                        rightPlayerHead.ResetUserAvatar_AnonyMity(true);
                                        //显示底牌
                                        tipCom.rightSeatCard = TableManager.CARDS_DD_COUNT;
                                        // The right branch mirrors the left: CARDS_DD_COUNT
                                        // becomes the right seat's count, and the base-card flight
                                        // coroutine gets the same argument 2.
                                        rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                        // 展现底牌飞机
                                        StartCoroutine(OtherPlayerFlyBaseCard(2));

                                        // 保卫主播逻辑
                                        if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                                        {
                                            // Index 2 marks the right seat as the defended
                                            // landlord.
                                            SetDefendIcon(2);
                                        }


                                        // 特殊match类型-抢地主-左边赢
                                        if (sniperResult == 1 || sniperResult == 2)
                                        {
                                            // Right holds the landlord seat here, so a streamer on
                                            // the right marks the viewed player and the left seat.
                                            if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                                            {
                                                if (myPlayerHead.sniperAnchorHunter)
                                                {
                                                    myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                                }

                                                if (leftPlayerHead.sniperAnchorHunter)
                                                {
                                                    leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                                }
                                            }
                                        }

                                        // 特殊match类型-抢地主-自己赢
                                        if (sniperResult == 1 || sniperResult == 2)
                                        {
                                            // A streamer on the viewed player's seat marks only
                                            // the right landlord.
                                            if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                                            {
                                                if (rightPlayerHead.sniperAnchorHunter)
                                                {
                                                    rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                                }
                                            }
                                        }

                                        // 特殊match类型-抢地主-左1赢
                                        if (sniperResult == 1 || sniperResult == 2)
                                        {
                                            // A streamer on the left also marks only the right
                                            // landlord.
                                            if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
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
                            else if (gamestartResult.isDoubleDizhu == 0 || gamestartResult.isDoubleDizhu == -1)
                            {
                                // Not-reached outcomes play their animation at once, and
                                // everything else in this branch also runs immediately, without
                                // the 4.2-second wait.
                                if (gamestartResult.isDoubleDizhu == -1)
                                {
                                    _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.NotReach);
                                }
                                else if (gamestartResult.isDoubleDizhu == 0)
                                {
                                    _doubleLandlordView.PlayDoubleLandlordAni(DoubleLandlordAni.NotReach_Common);
                                }

                                // 补操作，自己非双地主，底牌直接站起
                                // 显示底牌
                                if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.enableBaseCardItem == 1)
                                {
                                    // As in the delayed branch, an item reveal already made at
                                    // game_ready stops the base cards being shown twice.
                                    if (!_usedBaseCardItem)
                                    {
                                        // The base cards go through the same item rules as in the
                                        // delayed branch, but without any delay.
                                        topCom.SetBaseCardShow(basecard, gamestartResult.stat.bcdesc, gamestartResult.stat.bcmulti);
                                    }

                                    _usedBaseCardItem = false;
                                }
                                else
                                {
                                    // With the item disabled, the base cards are laid down face up
                                    // with their multiplier info.
                                    topCom.DownCardShow(basecard, true);
                                    topCom.ShowBaseCardMultiInfo(gamestartResult.stat.bcdesc, gamestartResult.stat.bcmulti);

                                    // As in the delayed branch, the voice uses the viewed player's
                                    // gender whichever seat is landlord.
                                    string voicePath =
                                        TableVoiceHelper.KaiDiPai(MonoSingleton<DLJingdianManager>.Instance.myGender, basecard, true);
                                    if (voicePath != null)
                                    {
                                        SoundMgr.Instance.PlayVoice(voicePath);
                                    }
                                }

                                // The sniper result is read now, when the message is handled,
                                // rather than 4.2 seconds later as in the double-landlord branch.
                                int sniperResult =
                                    Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.result : 0;
                                int streamerUid =
                                    Singleton<SniperAnchorMgr>.Instance.matchResult != null ? Singleton<SniperAnchorMgr>.Instance.matchResult.streamerId : 0;

                                // Only dizhuSeatId is compared in these branches.
                                // doubleDizhuSeatId plays no part.
                                if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                                {
                                    //自己是地主
                                    myPlayerHead.ResetUserAvatar_AnonyMity(true);
                                    // 显示底牌
                                    if (!GameCommon.IsWideScreen())
                                    {
                                        myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                                    }

                                    // The base cards are wrapped and sorted on their own, as in
                                    // the delayed branch, so they can be marked in the new hand.
                                    List<CardInfoGo> basecardList = new List<CardInfoGo>();
                                    for (int i = 0; i < basecard.Count; i++)
                                    {
                                        basecardList.Add(new CardInfoGo(basecard[i]));
                                    }

                                    basecardList = CardCommonGo.GetCardListSorted(basecardList);

                                    List<CardInfoGo> newMyCards = new List<CardInfoGo>();
                                    for (int i = 0; i < basecard.Count; i++)
                                    {
                                        // Here the base cards join mycards at once, while the
                                        // message is being handled.
                                        mycards.Add(basecard[i]);
                                    }

                                    for (int i = 0; i < mycards.Count; i++)
                                    {
                                        newMyCards.Add(new CardInfoGo(mycards[i]));
                                    }

                                    newMyCards = CardCommonGo.GetCardListSorted(newMyCards);

                                    // The bomb list is rebuilt only after the base cards have been
                                    // appended.
                                    mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                                    GameCommon.ColorDebug("第1处刷新", Color.yellow);
                                    // Here the hand is set directly, with no double-landlord card
                                    // animation.
                                    SetCardList(newMyCards, myCardsTran, mycardslist, false, basecardList);
                                    // This check is always true inside this branch, since the
                                    // branch is entered only for 0 or -1.
                                    if (gamestartResult.isDoubleDizhu == 0 || gamestartResult.isDoubleDizhu == -1)
                                    {
                                        // The hat flies to the landlord in these branches, whereas
                                        // the double-landlord callback places it with
                                        // SetDizhumaoShow.
                                        dizhuMaoFlyCom.PlayDizhumaoFly(myPlayerHead.dizhumaoPos);
                                    }

                                    //检查是否有连炸，处理连炸
                                    ResetLianZhaCards(myCardsTran);
                                    // The rocket standby and both effects are cleared after the
                                    // hand is set.
                                    SetRocketStandBy(false);
                                    MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();
                                    MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();

                                    // 保卫主播逻辑
                                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                                    {
                                        // Index 0 marks the viewed player as the defended
                                        // landlord.
                                        SetDefendIcon(0);
                                    }

                                    // 特殊match类型-抢地主-左1赢
                                    if (sniperResult == 1 || sniperResult == 2)
                                    {
                                        // When the streamer is the viewed landlord, both opponents
                                        // get hunter markers.
                                        if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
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

                                    // 特殊match类型-抢地主-右1赢
                                    if (sniperResult == 1 || sniperResult == 2)
                                    {
                                        // A streamer on the right marks the viewed landlord.
                                        if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                                        {
                                            if (myPlayerHead.sniperAnchorHunter)
                                            {
                                                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                            }
                                        }
                                    }

                                    // 特殊match类型-抢地主-左2赢
                                    if (sniperResult == 1 || sniperResult == 2)
                                    {
                                        // A streamer on the left also marks the viewed landlord.
                                        if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                                        {
                                            if (myPlayerHead.sniperAnchorHunter)
                                            {
                                                myPlayerHead.sniperAnchorHunter.gameObject.SetActive(true);
                                            }
                                        }
                                    }
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                {
                                    //左边是地主
                                    leftPlayerHead.ResetUserAvatar_AnonyMity(true);
                                    // 显示底牌
                                    tipCom.leftSeatCard = TableManager.CARDS_DD_COUNT;
                                    // The left count is set as in the delayed branch, but no
                                    // base-card flight coroutine starts here. The hat flight below
                                    // is the only animation.
                                    leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);
                                    if (gamestartResult.isDoubleDizhu == 0 || gamestartResult.isDoubleDizhu == -1)
                                    {
                                        dizhuMaoFlyCom.PlayDizhumaoFly(leftPlayerHead.dizhumaoPos);
                                    }

                                    // 保卫主播逻辑
                                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                                    {
                                        // Index 1 marks the left landlord for defence.
                                        SetDefendIcon(1);
                                    }

                                    // 特殊match类型-抢地主-右边赢
                                    if (sniperResult == 1 || sniperResult == 2)
                                    {
                                        // A streamer on the left, who is landlord here, marks the
                                        // viewed player and the right seat.
                                        if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                                        {
                                            if (myPlayerHead.sniperAnchorHunter)
                                            {
                                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                            }

                                            if (rightPlayerHead.sniperAnchorHunter)
                                            {
                                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                            }
                                        }
                                    }

                                    // 特殊match类型-抢地主-自己赢
                                    if (sniperResult == 1 || sniperResult == 2)
                                    {
                                        // A streamer on the viewed player's seat marks the left
                                        // landlord.
                                        if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                                        {
                                            if (leftPlayerHead.sniperAnchorHunter)
                                            {
                                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                            }
                                        }
                                    }

                                    // 特殊match类型-抢地主-右2赢
                                    if (sniperResult == 1 || sniperResult == 2)
                                    {
                                        // A streamer on the right marks the left landlord.
                                        if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                                        {
                                            if (leftPlayerHead.sniperAnchorHunter)
                                            {
                                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                            }
                                        }
                                    }
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                {
                                    //右边是地主
                                    rightPlayerHead.ResetUserAvatar_AnonyMity(true);
                                    //显示底牌
                                    tipCom.rightSeatCard = TableManager.CARDS_DD_COUNT;
                                    // The right branch sets the count the same way and also starts
                                    // no base-card flight.
                                    rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);
                                    if (gamestartResult.isDoubleDizhu == 0 || gamestartResult.isDoubleDizhu == -1)
                                    {
                                        dizhuMaoFlyCom.PlayDizhumaoFly(rightPlayerHead.dizhumaoPos);
                                    }

                                    // 保卫主播逻辑
                                    if (MonoSingleton<DLJingdianManager>.Instance.tableInfo.defenceInfo != null)
                                    {
                                        // Index 2 marks the right landlord for defence.
                                        SetDefendIcon(2);
                                    }

                                    // 特殊match类型-抢地主-左边赢
                                    if (sniperResult == 1 || sniperResult == 2)
                                    {
                                        // A streamer on the right, who is landlord here, marks the
                                        // viewed player and the left seat.
                                        if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.rightSeatId].uid)
                                        {
                                            if (myPlayerHead.sniperAnchorHunter)
                                            {
                                                myPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                            }

                                            if (leftPlayerHead.sniperAnchorHunter)
                                            {
                                                leftPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                            }
                                        }
                                    }

                                    // 特殊match类型-抢地主-自己赢
                                    if (sniperResult == 1 || sniperResult == 2)
                                    {
                                        // A streamer on the viewed player's seat marks the right
                                        // landlord.
                                        if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.mySeatId].uid)
                                        {
                                            if (rightPlayerHead.sniperAnchorHunter)
                                            {
                                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                            }
                                        }
                                    }

                                    // 特殊match类型-抢地主-左1赢
                                    if (sniperResult == 1 || sniperResult == 2)
                                    {
                                        // A streamer on the left marks the right landlord.
                                        if (streamerUid == MonoSingleton<DLJingdianManager>.Instance.tableseatDict[MonoSingleton<DLJingdianManager>.Instance.leftSeatId].uid)
                                        {
                                            if (rightPlayerHead.sniperAnchorHunter)
                                            {
                                                rightPlayerHead.sniperAnchorHunter.gameObject.SetActiveEx(true);
                                            }
                                        }
                                    }
                                }
                            }

                            // The multiplier is refreshed immediately from the game_start stat,
                            // even when the double-landlord visuals are still waiting for their
                            // 4.2-second delay.
                            bottomCom.multiCom.RefreshMultiWithStat(gamestartResult.stat, baseMulti, MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode);

                            // 刷新记牌器数据
                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = gamestartResult.myCardNote;
                            // The event is sent after the list is replaced, so listeners read this
                            // message's myCardNote.
                            EventCenter.Instance.SendEvent(EventID.CardPlayRcorderDataChange);
                            // game_start leaves canNext unchanged.
                            break;

                        case "first_out":

                            TableCallNextPackage TableCallNextPackage = (TableCallNextPackage)TMsg.registerObj;

                            // Only firstOutSeat is read from this payload.
                            TableCallNext nextData = TableCallNextPackage.result;
                            // first_out only plays the dice toward the first seat to play. It does
                            // not change canNext.
                            if (nextData.firstOutSeat == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                            {
                                // A firstOutSeat matching none of the three plays no dice.
                                _doubleLandlordView.PlayDice(DiceEndPos.My);
                            }
                            else if (nextData.firstOutSeat == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                            {
                                _doubleLandlordView.PlayDice(DiceEndPos.Left);
                            }
                            else if (nextData.firstOutSeat == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                            {
                                _doubleLandlordView.PlayDice(DiceEndPos.Right);
                            }

                            // first_out leaves canNext unchanged.
                            break;

                        case "start_jiabei": // 加倍开始

                            // The queue stays held while the doubling-start coroutine runs.
                            canNext = false;
                            // registerObj must be a TableCallStartJiabeiPackage, or the cast
                            // throws after canNext has already been cleared.
                            TableCallStartJiabeiPackage jiabeiData = (TableCallStartJiabeiPackage)TMsg.registerObj;
                            TableCallStartJiabei jiabeiResult = jiabeiData.result;

                            // StartJiabeiHandler gets the doubling-start data. Nothing in this
                            // case sets canNext back to true.
                            StartCoroutine(StartJiabeiHandler(jiabeiResult));
                            break;

                        case "user_jiabei": // 加倍结果

                            TableUserJiaBeiPackage userJiabeiData = (TableUserJiaBeiPackage)TMsg.registerObj;
                            // The doubling result carries the acting seatId and its multi.
                            TableUserJiaBei jiabeiRet = userJiabeiData.result;

                            // The end-of-doubling coroutine starts before the per-seat multiplier
                            // is stored below.
                            StartCoroutine(JiabeiEndHandler(jiabeiRet));

                            // A seatId matching none of the screen seats stores nothing, but the
                            // end coroutine above and the multiplier refresh below still run.
                            if (jiabeiRet.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                            {
                                // Each seat's doubling value is kept both for the live multiplier
                                // and for the end-of-game summary, by screen position.
                                MonoSingleton<DLJingdianManager>.Instance.mySeatJiabei = jiabeiRet.multi;
                                // The summary is keyed by screen position, not by server seat.
                                MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.SetMulti((int)SeatPositionType.Self, jiabeiRet.multi);
                            }
                            else if (jiabeiRet.seatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                            {
                                MonoSingleton<DLJingdianManager>.Instance.leftSeatJiabei = jiabeiRet.multi;
                                MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.SetMulti((int)SeatPositionType.Left, jiabeiRet.multi);
                            }
                            else if (jiabeiRet.seatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                            {
                                MonoSingleton<DLJingdianManager>.Instance.rightSeatJiabei = jiabeiRet.multi;
                                MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.SetMulti((int)SeatPositionType.Right, jiabeiRet.multi);
                            }

                            // The doubling multiplier is refreshed after the per-seat value has
                            // been stored. user_jiabei leaves canNext unchanged.
                            bottomCom.multiCom.RefreshMultiJiabei();

                            break;

                        case "card": //接收打牌

                            // canNext is set back to true only at the end of this case.
                            canNext = false;
                            // 告诉游戏，让其知道本轮有人出牌
                            MonoSingleton<DLJingdianManager>.Instance.isMyOutTurn = false;
                            // registerObj must be a TableCallCardPackage, or the cast throws after
                            // canNext has been cleared.
                            TableCallCardPackage callCardPack = (TableCallCardPackage)TMsg.registerObj;

                            TableCallCard cardResult = callCardPack.result;

                            // ccrc is refreshed from this play's stat.
                            MonoSingleton<DLJingdianManager>.Instance.ccrc = cardResult.stat.ccrc;

                            // 设置topCardType
                            MonoSingleton<DLJingdianManager>.Instance.topCardTypeId = cardResult.topCardTypeId;
                            // Both type ids are stored before the play is drawn. OutCardsHandler
                            // receives them, and the bomb delay below reads them.
                            MonoSingleton<DLJingdianManager>.Instance.topBombTypeId = cardResult.topBombTypeId;
                            // A new round is flagged when the top seat is the one now acting,
                            // meaning everyone else passed, or when there is no top seat yet (0).
                            MonoSingleton<DLJingdianManager>.Instance.isNewRound = cardResult.stat.topseat == cardResult.stat.nowop || cardResult.stat.topseat == 0;

                            // who is 1 when the landlord plays, 2 for the second landlord and 0
                            // otherwise. Example: landlord seat 2, second landlord seat 3 and
                            // nowop 3 give who = 2.
                            if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
                            {
                                // 双地主出牌，底牌激活
                                int who = cardResult.stat.nowop == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId ? 1
                                    : cardResult.stat.nowop == MonoSingleton<DLJingdianManager>.Instance.doubleDizhuSeatId ? 2 : 0;
                                topCom.CardChangeGray(cardResult.outCards, who);
                            }
                            else
                            {
                                // In a single-landlord round CardChangeGray gets a bool instead:
                                // true only when the landlord's seat is acting.
                                bool isDizhu = cardResult.stat.nowop == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId;
                                topCom.CardChangeGray(cardResult.outCards, isDizhu);
                            }

                            // The played cards are stored by server seat minus one for the
                            // end-of-game summary.
                            MonoSingleton<DLJingdianManager>.Instance.gameFinishGaInfo.outCardsDic[cardResult.seatId - 1] = cardResult.outCards;

                            // cardsCount stays 0 unless the playing seat matches a screen seat,
                            // and 0 never starts the low-card music.
                            int cardsCount = 0;

                            // The previous bomb-icon holder is captured before lastbombTrans is
                            // moved to the current top seat. The player who is acting then drops
                            // it if they held it.
                            var recordTransform = lastbombTrans;

                            // 确认最后炸弹图标记录位置
                            if (cardResult.stat.topseat == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                            {
                                // lastbombTrans is set to the top seat's operate component. When
                                // topseat matches none of the seats, it keeps its previous value
                                // and only the error is logged.
                                lastbombTrans = myoperaCom.transform;
                            }
                            else if (cardResult.stat.topseat == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                            {
                                lastbombTrans = leftoperaCom.transform;
                            }
                            else if (cardResult.stat.topseat == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                            {
                                lastbombTrans = rightoperaCom.transform;
                            }
                            else
                            {
                                // The error is logged when topseat matches none of the three
                                // seats, for example when it is 0 at the start of a round.
                                UnityEngine.Debug.LogError("未匹配");
                            }

                            // 自己的操作
                            if (cardResult.seatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                            {
                                // Only the viewed player's own play clears the rocket standby.
                                SetRocketStandBy(false);
                                // 出牌者即为上次记录位置时清除记录位置
                                if (recordTransform == myoperaCom.transform)
                                {
                                    // When the viewed player held the marker, recordTransform
                                    // becomes null before it is passed to OutCardsHandler.
                                    recordTransform = null;
                                }

                                // For the viewed player the hand is replaced by the server's
                                // handCards, not by removing the played cards locally.
                                mycards = cardResult.handCards;
                                // mycards now refers to the server's handCards list itself, and
                                // the bomb list is rebuilt from it.
                                cardsCount = mycards.Count;
                                mycardZhaList = DDZJDCardHelper.FindZhadanList(mycards);
                                // This seat's previous cards on the table are cleared before the
                                // new play is drawn.
                                myoperaCom.ClearOutCards();
                                myoperaCom.OutCardsHandler(cardResult.cards, mycardslist, _cardPrefab_M, MonoSingleton<DLJingdianManager>.Instance.topCardTypeId,
                                    MonoSingleton<DLJingdianManager>.Instance.topBombTypeId, false, recordTransform, myPlayerHead, cardResult.handCards, cardResult.issvr);
                                // ResetDizhuIconShow runs only after the viewed player's own play.
                                ResetDizhuIconShow();

                                // Hands of more than 17 cards use the narrow cell size on non-wide
                                // screens. Every other case goes back to wideSpace.
                                if (cardResult.handCards.Count > 17 && !GameCommon.IsWideScreen())
                                {
                                    // Example: 20 cards on a narrow screen use narrowSpace, while
                                    // 17 cards, or any count on a wide screen, use wideSpace.
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = narrowSpace;
                                }
                                else
                                {
                                    myCardsTran.GetComponent<GridLayoutGroup>().cellSize = wideSpace;
                                }

                                List<CardInfoGo> cardlist = new List<CardInfoGo>();
                                for (int i = 0; i < mycards.Count; i++)
                                {
                                    cardlist.Add(new CardInfoGo(mycards[i]));
                                }

                                cardlist = CardCommonGo.GetCardListSorted(cardlist);

                                // The sorted hand is laid out first, so ResetLianZhaCards below
                                // checks the new layout.
                                ResetMyCards(cardlist, myCardsTran);

                                // 检查是否有连炸，处理连炸
                                ResetLianZhaCards(myCardsTran);
                                selectDiverseOutCard.gameObject.SetActive(false);
                                // ShowLastCardsVoice gets the number of cards left in the hand.
                                myoperaCom.ShowLastCardsVoice(mycards.Count);
                                // The event is sent after the viewed player's own play.
                                EventCenter.Instance.SendEvent(EventID.Defending_Anchor_Down_Lowest_Card);

                                // The played cards are classified only to pick the aircraft
                                // effect. Any of the three aircraft types shows it, and anything
                                // else hides it.
                                int maxCardType = GetCardTypeByMode(cardResult.cards, out _, out _);

                                // The fire effect is hidden on every own play before the aircraft
                                // check. Plays by other seats leave both effects alone.
                                MonoSingleton<DDZTableCardEff>.Instance.HideFireEff();

                                // 是否显示飞机动画
                                if (maxCardType == 8 || maxCardType == 9 || maxCardType == 10)
                                {
                                    // GetCardTypeByMode's two out values are discarded, and only
                                    // its return value selects the effect.
                                    MonoSingleton<DDZTableCardEff>.Instance.showAircraftGoAni();
                                }
                                else
                                {
                                    MonoSingleton<DDZTableCardEff>.Instance.HideAircraftAni();
                                }
                            }
                            else if (cardResult.seatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                            {
                                // 出牌者即为上次记录位置时清除记录位置
                                if (recordTransform == leftoperaCom.transform)
                                {
                                    recordTransform = null;
                                }

                                leftoperaCom.ClearOutCards();
                                // The opponent overload takes no card object list, since an
                                // opponent's hand is not drawn card by card.
                                leftoperaCom.OutCardsHandler(cardResult.cards, _cardPrefab_M, MonoSingleton<DLJingdianManager>.Instance.topCardTypeId,
                                    MonoSingleton<DLJingdianManager>.Instance.topBombTypeId, false, recordTransform, leftPlayerHead, cardResult.handCards, cardResult.issvr);
                                // Opponent card counts come from handCards.Count. cardsCount stays
                                // 0 for a seat id that matches no one.
                                tipCom.leftSeatCard = cardResult.handCards.Count;
                                // cardsCount takes the opponent's remaining count for the music
                                // check below.
                                cardsCount = tipCom.leftSeatCard;
                                leftoperaCom.UpdateCardsNum(tipCom.leftSeatCard);

                                //记牌器
                                Singleton<CardPlayerMgr>.Instance.outCardsLastPersonGoLaizi.Clear();
                                // The left seat's plays fill outCardsLastPersonGoLaizi and the
                                // right seat's fill outCardsNextPersonGoLaizi. Each list is
                                // cleared and rebuilt from outCards on every play by that seat,
                                // and the viewed player's plays update neither.
                                for (int i = 0; i < cardResult.outCards.Count; i++)
                                {
                                    List<CardInfoGo> one = CardCommonGo.ConvertServerNumList2CardInfoList(cardResult.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsLastPersonGoLaizi.Add(one);
                                }
                            }
                            else if (cardResult.seatId == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                            {
                                // 出牌者即为上次记录位置时清除记录位置
                                if (recordTransform == rightoperaCom.transform)
                                {
                                    recordTransform = null;
                                }

                                rightoperaCom.ClearOutCards();
                                // The right seat is drawn with the same arguments as the left.
                                rightoperaCom.OutCardsHandler(cardResult.cards, _cardPrefab_M, MonoSingleton<DLJingdianManager>.Instance.topCardTypeId,
                                    MonoSingleton<DLJingdianManager>.Instance.topBombTypeId, false, recordTransform, rightPlayerHead, cardResult.handCards, cardResult.issvr);
                                // The right seat's remaining count feeds tipCom, cardsCount and
                                // the card-count display.
                                tipCom.rightSeatCard = cardResult.handCards.Count;
                                cardsCount = tipCom.rightSeatCard;
                                rightoperaCom.UpdateCardsNum(tipCom.rightSeatCard);

                                //记牌器
                                Singleton<CardPlayerMgr>.Instance.outCardsNextPersonGoLaizi.Clear();
                                for (int i = 0; i < cardResult.outCards.Count; i++)
                                {
                                    List<CardInfoGo> one = CardCommonGo.ConvertServerNumList2CardInfoList(cardResult.outCards[i]);
                                    Singleton<CardPlayerMgr>.Instance.outCardsNextPersonGoLaizi.Add(one);
                                }
                            }

                            // The special music starts when a player is down to between 1 and the
                            // threshold cards. With threshold 2, hands of 1 or 2 cards trigger it,
                            // while 0 (hand emptied or no seat matched) does not.
                            if (cardsCount <= MonoSingleton<DLJingdianManager>.Instance.showSpecialBgMusicThreshold && cardsCount > 0)
                            {
                                // The bgm_table_left2 track is started with false and true on
                                // every play that qualifies, so it is restarted each time.
                                SoundMgr.Instance.PlayBGAudio("bgm_table_left2", false, true);
                            }

                            // The multiplier is refreshed from the stat before the bomb animation
                            // is decided.
                            bottomCom.multiCom.RefreshMultiWithStat(cardResult.stat, baseMulti, MonoSingleton<DLJingdianManager>.Instance.tableInfo.playMode);
                            // Type ids of 13 or more with a non-empty play count as bombs. The
                            // bright-multiplier animation then waits for the bomb effect: 1.2
                            // seconds for normal or joker bombs, 2 for the go-bomb, 3 for the
                            // special rocket, and 2.5 for anything else.
                            if (MonoSingleton<DLJingdianManager>.Instance.topCardTypeId >= 13 && cardResult.cards.Count > 0)
                            {
                                float time = 2.5f;
                                // A topBombTypeId of 0 is grouped with BOMB_NORMAL for the
                                // shortest wait.
                                if (TableManager.BOMB_NORMAL.Contains(MonoSingleton<DLJingdianManager>.Instance.topBombTypeId) || MonoSingleton<DLJingdianManager>.Instance.topBombTypeId == 0)
                                {
                                    time = 1.2f;
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.topBombTypeId == 2)
                                {
                                    time = 2;
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.topBombTypeId == 18)
                                {
                                    time = 3;
                                }

                                // cardMulti is fixed to this play, but the manager's multi is read
                                // when the callback fires, so the animation shows the multiplier
                                // current at that moment.
                                GameCommon.DelayExecute(time, obj =>
                                {
                                    // The lambda captures cardResult, so the animation uses this
                                    // play's multiplier even if more messages have arrived in the
                                    // meantime.
                                    bottomCom.SetBrightMultipleAni(cardResult.cardMulti.ToString(), MonoSingleton<DLJingdianManager>.Instance.multi);
                                });
                            }
                            else
                            {
                                // A non-bomb play updates the multiplier number at once, with no
                                // animation.
                                bottomCom.multiCom.ChangeMultiNum(MonoSingleton<DLJingdianManager>.Instance.multi);
                            }

                            // 刷新记牌器数据
                            Singleton<CardPlayerMgr>.Instance.cardPlayRecordList = cardResult.myCardNote;
                            // The card-note event follows the list replacement, so listeners read
                            // this play's notes.
                            EventCenter.Instance.SendEvent(EventID.CardPlayRcorderDataChange);
                            // Unlike most cases, the queue resumes right away after a play, while
                            // the delayed multiplier animation may still be running.
                            canNext = true;
                            break;
                        //斗地主时返回单局游戏结果
                        case "game_win_single_dizhu":

                            TableCallGameWinPackage Sf_jiesuanData = (TableCallGameWinPackage)TMsg.registerObj;
                            // The payload is cast outside any try, so a wrong package type throws
                            // here, before gameWinData is stored.
                            TableCallGameWin JiesuanResult = Sf_jiesuanData.result;
                            MonoSingleton<DLJingdianManager>.Instance.gameWinData = JiesuanResult;
                            // isGameWin_Single stays true until a game_win message clears it.
                            MonoSingleton<DLJingdianManager>.Instance.isGameWin_Single = true;
                            // On a single-landlord result, the full end-of-round flow runs only
                            // when the viewed player's seat won. Otherwise only the win animation
                            // and score flights are played.
                            if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.winSeat == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                            {
                                // inGame is cleared only in the branch where the viewed seat won.
                                MonoSingleton<DLJingdianManager>.Instance.inGame = false;
                                // Display errors at settlement are caught and reported to tracking
                                // with their message. GameWinHandler and the per-round resets
                                // below still run.
                                try
                                {
                                    myoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                    // The emote voice cooldown is cleared once the round is
                                    // settled.
                                    Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD();
                                    leftPlayerHead.HideRankNode();
                                    rightPlayerHead.HideRankNode();
                                    HideTargetTask();
                                    MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                    // canNext is cleared only if the try block reaches this line.
                                    // An exception thrown earlier leaves canNext as it was.
                                    canNext = false;
                                    MonoSingleton<DLJDJiesuanMgr>.Instance.isKeepWin = false;
                                    // The title shown comes from the result, paired with
                                    // UserData's user name.
                                    myPlayerHead.JiesuanUpdateTitle(JiesuanResult.userTitleInfo.title, UserData.Instance.userName);
                                    EventCenter.Instance.SendEvent(EventID.GAME_JIESUAN_UPDATE_TITLE);

                                    // AI head markers are cleared on all three heads at
                                    // settlement.
                                    myPlayerHead.ChangeAiHeadShow(false);
                                    leftPlayerHead.ChangeAiHeadShow(false);
                                    rightPlayerHead.ChangeAiHeadShow(false);

                                    //刷新剩余欢乐豆
                                    if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == 1)
                                    {
                                        // In each seatN array, index 1 is the remaining coin
                                        // balance and index 0 is the score change used by
                                        // FlyScore.
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat1[1]), false);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == 2)
                                    {
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat2[1]), false);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == 3)
                                    {
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat3[1]), false);
                                    }

                                    if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == 1)
                                    {
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat1[1]), false);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == 2)
                                    {
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat2[1]), false);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == 3)
                                    {
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat3[1]), false);
                                    }

                                    int multi = 1;
                                    // multiList is indexed by server seat minus one. The initial 1
                                    // is overwritten at once.
                                    multi = JiesuanResult.multiList[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1];
                                    // The displayed win multiplier combines the result's public
                                    // and base multipliers with the viewed seat's own entry.
                                    bottomCom.multiCom.RefreshMultiWin(MonoSingleton<DLJingdianManager>.Instance.gameWinData.publicmulti, MonoSingleton<DLJingdianManager>.Instance.gameWinData.basemulti, multi);
                                }
                                catch (Exception ex)
                                {
                                    {
                                        // Both result cases report caught exceptions under the
                                        // label "card1" together with the exception message.
                                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "errorSend", new string[] { "card1", ex.Message });
                                    }
                                }

                                // GameWinHandler and the resets below run only in this branch.
                                StartCoroutine(GameWinHandler());
                                // The threshold and all doubling values are reset for the next
                                // round. In this branch that only happens when the viewed player
                                // won.
                                MonoSingleton<DLJingdianManager>.Instance.showSpecialBgMusicThreshold = 2;
                                MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti = 1;

                                MonoSingleton<DLJingdianManager>.Instance.mySeatJiabei = 1;
                                MonoSingleton<DLJingdianManager>.Instance.leftSeatJiabei = 1;
                                MonoSingleton<DLJingdianManager>.Instance.rightSeatJiabei = 1;
                            }
                            else
                            {
                                //赢的是对家
                                if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.winSeat == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                                {
                                    // When an opponent won, inGame and canNext keep their values,
                                    // GameWinHandler is not started, and the doubling values are
                                    // not reset.
                                    leftoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.gameWinData.winSeat == MonoSingleton<DLJingdianManager>.Instance.rightSeatId)
                                {
                                    rightoperaCom.ShowTouYouAni(_touyouEffectPrefab, _touYouAniNode);
                                }

                                //飘分
                                try
                                {
                                    // limitInfo[seat - 1][0] is the cap passed to each score
                                    // flight, narrowed from long to int.
                                    long leftGocoin = JiesuanResult.limitInfo[MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1][0];
                                    // All three caps are read before any head is updated. A
                                    // limitInfo too short to index throws here and is caught
                                    // below, before any coin or score has changed.
                                    long rightGocoin = JiesuanResult.limitInfo[MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1][0];
                                    long mySeaGocoin = JiesuanResult.limitInfo[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1][0];

                                    //刷新剩余欢乐豆
                                    if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == 1)
                                    {
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat1[1]), false);
                                        // Example: with seat1 = [-300, 4700] on the left, the head
                                        // shows 4700 and FlyScore gets -300, with the left cap
                                        // cast to int.
                                        leftoperaCom.FlyScore(Convert.ToInt64(JiesuanResult.seat1[0]), (int)leftGocoin);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == 2)
                                    {
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat2[1]), false);
                                        leftoperaCom.FlyScore(Convert.ToInt64(JiesuanResult.seat2[0]), (int)leftGocoin);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == 3)
                                    {
                                        leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat3[1]), false);
                                        leftoperaCom.FlyScore(Convert.ToInt64(JiesuanResult.seat3[0]), (int)leftGocoin);
                                    }

                                    if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == 1)
                                    {
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat1[1]), false);
                                        rightoperaCom.FlyScore(Convert.ToInt64(JiesuanResult.seat1[0]), (int)rightGocoin);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == 2)
                                    {
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat2[1]), false);
                                        rightoperaCom.FlyScore(Convert.ToInt64(JiesuanResult.seat2[0]), (int)rightGocoin);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == 3)
                                    {
                                        rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat3[1]), false);
                                        rightoperaCom.FlyScore(Convert.ToInt64(JiesuanResult.seat3[0]), (int)rightGocoin);
                                    }

                                    //自己的欢乐豆
                                    if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == 1)
                                    {
                                        // The viewed player's head is updated without the trailing
                                        // false given to opponents.
                                        myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat1[1]));
                                        myoperaCom.FlyScore(Convert.ToInt64(JiesuanResult.seat1[0]), (int)mySeaGocoin);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == 2)
                                    {
                                        myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat2[1]));
                                        myoperaCom.FlyScore(Convert.ToInt64(JiesuanResult.seat2[0]), (int)mySeaGocoin);
                                    }
                                    else if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == 3)
                                    {
                                        myPlayerHead.ResetPlayerTCoin(Convert.ToInt64(JiesuanResult.seat3[1]));
                                        myoperaCom.FlyScore(Convert.ToInt64(JiesuanResult.seat3[0]), (int)mySeaGocoin);
                                    }

                                    int multi = 1;
                                    // multiList must hold an entry for the viewed seat. A short
                                    // list throws and the catch below reports it.
                                    multi = JiesuanResult.multiList[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1];
                                    bottomCom.multiCom.RefreshMultiWin(MonoSingleton<DLJingdianManager>.Instance.gameWinData.publicmulti, MonoSingleton<DLJingdianManager>.Instance.gameWinData.basemulti, multi);
                                }
                                catch (Exception ex)
                                {
                                    {
                                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "errorSend", new string[] { "card1", ex.Message });
                                    }
                                }
                            }

                            break;
                        //游戏结束,当有人出完牌结束时
                        case "game_win":

                            // game_win always ends the round, whichever seat won. It also clears
                            // the single-landlord flag set by the other result message.
                            MonoSingleton<DLJingdianManager>.Instance.inGame = false;
                            // Both flags change before the try, so they are set even if the
                            // display work fails.
                            MonoSingleton<DLJingdianManager>.Instance.isGameWin_Single = false;
                            try
                            {
                                Singleton<PersonalInfoMgr>.Instance.ClearSmilieVoiceCD();
                                // Only game_win sets shouldPlayPartnerVoice.
                                MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                                leftPlayerHead.HideRankNode();
                                rightPlayerHead.HideRankNode();
                                HideTargetTask();
                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                canNext = false;
                                MonoSingleton<DLJDJiesuanMgr>.Instance.isKeepWin = false;

                                // The payload is cast inside the try, so a wrong package type is
                                // caught and reported, and gameWinData keeps its previous value.
                                TableCallGameWinPackage jiesuanData = (TableCallGameWinPackage)TMsg.registerObj;
                                TableCallGameWin jiesuanResult = jiesuanData.result;
                                MonoSingleton<DLJingdianManager>.Instance.gameWinData = jiesuanResult;

                                // 更新结算界面称号
                                myPlayerHead.JiesuanUpdateTitle(jiesuanResult.userTitleInfo.title, UserData.Instance.userName);
                                // The title event is sent after the head shows the new title.
                                EventCenter.Instance.SendEvent(EventID.GAME_JIESUAN_UPDATE_TITLE);

                                myPlayerHead.ChangeAiHeadShow(false);
                                leftPlayerHead.ChangeAiHeadShow(false);
                                rightPlayerHead.ChangeAiHeadShow(false);

                                //刷新剩余欢乐豆
                                if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == 1)
                                {
                                    // Only the opponents' balances are refreshed here, and no
                                    // score flights are played.
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(jiesuanResult.seat1[1]), false);
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == 2)
                                {
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(jiesuanResult.seat2[1]), false);
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.leftSeatId == 3)
                                {
                                    leftPlayerHead.ResetPlayerTCoin(Convert.ToInt64(jiesuanResult.seat3[1]), false);
                                }

                                if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == 1)
                                {
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(jiesuanResult.seat1[1]), false);
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == 2)
                                {
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(jiesuanResult.seat2[1]), false);
                                }
                                else if (MonoSingleton<DLJingdianManager>.Instance.rightSeatId == 3)
                                {
                                    rightPlayerHead.ResetPlayerTCoin(Convert.ToInt64(jiesuanResult.seat3[1]), false);
                                }

                                int multi = 1;
                                multi = jiesuanResult.multiList[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1];
                                // The displayed win multiplier combines the public and base
                                // multipliers with the viewed seat's multiList entry.
                                bottomCom.multiCom.RefreshMultiWin(MonoSingleton<DLJingdianManager>.Instance.gameWinData.publicmulti, MonoSingleton<DLJingdianManager>.Instance.gameWinData.basemulti, multi);
                            }
                            catch (Exception ex)
                            {
                                {
                                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "errorSend", new string[] { "card1", ex.Message });
                                }
                            }

                            // The win coroutine starts even when the display block threw, so
                            // settlement still carries on.
                            StartCoroutine(GameWinHandler());
                            // These resets run even when the try block above failed.
                            MonoSingleton<DLJingdianManager>.Instance.showSpecialBgMusicThreshold = 2;
                            MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti = 1;

                            MonoSingleton<DLJingdianManager>.Instance.mySeatJiabei = 1;
                            MonoSingleton<DLJingdianManager>.Instance.leftSeatJiabei = 1;
                            MonoSingleton<DLJingdianManager>.Instance.rightSeatJiabei = 1;
                            // The resets above run before the success event is sent, so listeners
                            // see a cleared doubling state.
                            EventCenter.Instance.SendEvent(EventID.JingdianGameWinSuccess);
                            // game_win leaves canNext false when the try block reached the
                            // assignment above.
                            break;
                        case "rb":

                            TableCallRbPackage tbCallRbPackage = (TableCallRbPackage)TMsg.registerObj;
                            // robots is indexed by server seat minus one, so it needs three
                            // entries.
                            TableCallRobot tbCallRblist = tbCallRbPackage.result;

                            // 更新是否托管
                            bool isRobot = tbCallRblist.robots[MonoSingleton<DLJingdianManager>.Instance.mySeatId - 1].ToString().ToLower() == "true";
                            // Only the viewed player's seat drives the auto-play UI state. The
                            // other two only change their head icons.
                            TuoguanStateSet(isRobot);

                            myPlayerHead.ChangeAiHeadShow(isRobot);

                            // Each entry is compared through ToString().ToLower(), so a boolean
                            // true or a string "true" in any letter case counts as a robot. Any
                            // other value counts as not a robot.
                            bool isLeftRobot = tbCallRblist.robots[MonoSingleton<DLJingdianManager>.Instance.leftSeatId - 1].ToString().ToLower() == "true";
                            leftPlayerHead.ChangeAiHeadShow(isLeftRobot);

                            bool isRightRobot = tbCallRblist.robots[MonoSingleton<DLJingdianManager>.Instance.rightSeatId - 1].ToString().ToLower() == "true";
                            // All three heads are updated from this one message.
                            rightPlayerHead.ChangeAiHeadShow(isRightRobot);

                            // A robot-status update is followed straight away by the next queued
                            // message.
                            canNext = true;

                            break;

                        case "showBaseCard": //收到客户端玩家发起显示底牌的结果
                            TableCallShowBaseCardPackage showBaseCardDataPackage = (TableCallShowBaseCardPackage)TMsg.registerObj;
                            // registerObj must be a TableCallShowBaseCardPackage, or the cast
                            // throws.
                            TableCallShowBaseResult showBaseCardData = showBaseCardDataPackage.result;
                            // Code 0 means the base-card reveal succeeded. Any other code shows
                            // the server's info text as a tip.
                            if (showBaseCardData.code == 0) //发起成功，显示底牌
                            {
                                // itemCardType is read, but only the description and multiplier
                                // are passed on to SetBaseCardShow.
                                int itemCardType = showBaseCardData.baseCardItem;
                                // Only bcdesc and bcmulti are set on the new parameter object. Its
                                // other members keep their defaults.
                                ShowBaseCardParam param = new ShowBaseCardParam();
                                param.bcdesc = showBaseCardData.bcdesc;
                                param.bcmulti = showBaseCardData.bcmulti;
                                SetBaseCardShow(param);
                            }
                            else //失败提示原因
                            {
                                // The failure tip shows the server's info text unchanged.
                                GameCommon.ShowTips(showBaseCardData.info);
                            }

                            // showBaseCard does not change canNext, so the queue stays in whatever
                            // state the previous message left it.
                            break;
                        default:
                            // Any other action name sets canNext back to true, so an unrecognised
                            // message cannot hold up the queue.
                            canNext = true;
                            // Only table_call action names reach this default. A Name other than
                            // the two handled ones never gets here.
                            break;
                    }
                }
            }
        }
    }
}
