/*
 * Turns queued server table messages into table-view updates for a four-seat tile game. Each call
 * to HandleMessage dequeues at most one package from XLManager.actionList, branches on its name
 * and then its action name, casts registerObj to that action's package type, and updates the
 * shared XLManager singleton and the seat heads and operators. The cases depend on one another
 * through that shared state: table/info sets the seat ids that every later seat check uses,
 * bao_pai stores the mirror histories that chips reads, zha_pai stores the tingInfo that chu_pai,
 * hu_pai and lingji read, and hasWinned gates those lookups. Because each call handles only one
 * package, the queue drains only as fast as HandleMessage is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;
using Spine.Unity;
using Random = UnityEngine.Random;
using Debug = UnityEngine.Debug;
using DDZ.Table;
using QFramework;
using EvmeTia;
using DDZ.UI;

namespace DDZ.UI
{
    public partial class UITableXL : UITableBaseView
    {


        /// <summary>
        /// Runs at most one queued server package per call. Nothing is dequeued while
        /// isInsertOneCard is true. The local-seat mo_pai branch sets that flag, so later packages
        /// stay queued until it is cleared.
        /// </summary>
        public void HandleMessage()
        {
            // When the queue is empty or the insert-card gate is set, the call returns without
            // touching the queue, so nothing is lost on this path. The gate is checked before
            // Dequeue, so a blocked package stays at the head of the queue.
            if (MonoSingleton<XLManager>.Instance.actionList.Count > 0 && !isInsertOneCard)
            {
                // Dequeue runs before any validation. Every early return below therefore drops the
                // package for good rather than leaving it for a retry: the missing table info
                // check, a null result, isReadyToNextGame, the decisive-battle check and the
                // zero-seat check in auto_cuopai.
                var netpackage = MonoSingleton<XLManager>.Instance.actionList.Dequeue();
                // name selects the outer switch, "table" or "table_call", and actionName selects
                // the inner one. A pair that matches no case runs through both switches with no
                // effect and is simply consumed.
                string name = netpackage.Name;
                string actionName = netpackage.ActionName;
                // Until a table info is stored, every package other than table/info is dequeued
                // and dropped. It is not re-queued.
                if (!name.Equals("table") || !actionName.Equals("info"))
                {
                    if (MonoSingleton<XLManager>.Instance.tableInfo == null)
                    {
                        // Only this package is dropped. The next call moves on to the following
                        // package in the queue.
                        return;
                    }
                }

                // While auto-play is on, the four operation buttons are hidden before any package
                // is handled.
                if (MonoSingleton<XLManager>.Instance.isTuoGuan)
                {
                    // The hide runs before the switch, so any case that shows buttons again does
                    // so after this call has hidden them.
                    myOperator.SetButtonState(false,false,false,false);
                }
                switch (name)
                {
                    // Table packages cover entering a table, a player sitting down, chip changes,
                    // the end of a round and the start of a round.
                    case "table":
                        switch (actionName)
                        {
                            case "info":
                                // innerTable is set to 1 here and again a few lines below.
                                MonoSingleton<XLManager>.Instance.innerTable = 1;
                                // Clearing inHighTime on entry means a later play_over on this
                                // table skips HideFirebiankuangEffect, unless baihua_high_time
                                // sets the flag again first.
                                MonoSingleton<XLManager>.Instance.inHighTime = false;
                                // shouldShowTargetTask is set to true on entry and back to false
                                // in play_over.
                                shouldShowTargetTask = true;
                                // Clearing isReadyToNextGame lets mo_pai, chu_pai, zha_pai, hu_pai
                                // and completed lingji packages through again, since each of them
                                // returns early while it is true.
                                isReadyToNextGame = false;
                                xlTopComponent.ShowSharkChargeIcon();
                                CloseCostPanel(); //房费
                                DealSupeiForNormal(false);//进入桌子的时候默认播放正常animation
                                // Both Supei helpers take false on entry. DealSupeiForNormal is
                                // called again below with true, but only when the start button is
                                // still showing.
                                DealSupeiLoadingForOb(false);
                                // The manager's formation reset runs before the four heads refresh
                                // their formation text. Keep that order if either call is moved.
                                MonoSingleton<XLManager>.Instance.XLZhuLuFormationReset();
                                myPlayerHead.SetZhuLuZhenFaString();
                                leftPlayerHead.SetZhuLuZhenFaString();
                                rightPlayerHead.SetZhuLuZhenFaString();
                                upPlayerHead.SetZhuLuZhenFaString();
                                // The flow details from the previous table are dropped.
                                // round_flow_detail and round_flow_all_details fill the dictionary
                                // again.
                                MonoSingleton<XLManager>.Instance.zhuLuFlowDataDic.Clear();
                                // With hasWinned false, the first-win tingInfo lookups in chu_pai,
                                // hu_pai and lingji run again on this table.
                                MonoSingleton<XLManager>.Instance.hasWinned = false;
                                MonoSingleton<XLManager>.Instance.isSwitchTable = false;
                                MonoSingleton<XLManager>.Instance.inQuene = false;
                                //开桌时候重置
                                MonoSingleton<XLManager>.Instance.innerTable = 1;
                                MonoSingleton<XLManager>.Instance.isAutoPass = false;//进入桌子需要重置
                                MonoSingleton<XLManager>.Instance.zhuluMaxFormMulti = 0; //进入桌子需要重置

                                // Whatever tableInfo was stored before is replaced here, so every
                                // later package reads this table's data.
                                TableInfo tableInfo = (netpackage.registerObj as TableInfoPackage).result;
                                MonoSingleton<XLManager>.Instance.videoRankData = null;//清空数据
                                MonoSingleton<XLManager>.Instance.tableInfo = tableInfo;
                                // This overwrites the zero set a few lines above, so after a table
                                // info the value always comes from tableInfo.maxFormMulti.
                                MonoSingleton<XLManager>.Instance.zhuluMaxFormMulti = tableInfo.maxFormMulti;//最大倍数
                                // A missing duobaoCards list becomes an empty one, so readers of
                                // XLManager.duobaoCards never get null from this path.
                                if (tableInfo.duobaoCards == null)
                                {
                                    tableInfo.duobaoCards = new List<int>();
                                }
                                // The manager and tableInfo now hold the same list instance, so a
                                // change made through either reference shows in both.
                                MonoSingleton<XLManager>.Instance.duobaoCards = tableInfo.duobaoCards;
                                // The skill word, card and mana lists are only copied in that play
                                // mode. Otherwise they keep their earlier values.
                                if (MonoSingleton<XLManager>.Instance.isDuoBaoLingjiPlayMode)
                                {
                                    // These are plain reference copies from tableInfo. A null list
                                    // in the package is stored as null.
                                    MonoSingleton<XLManager>.Instance.lingjiWordIdList = tableInfo.wordIdList;
                                    MonoSingleton<XLManager>.Instance.lingjiCardInfoList = tableInfo.cardInfoList;
                                    MonoSingleton<XLManager>.Instance.lingjiManaList = tableInfo.manaList;
                                }
                                // Both competition managers receive the same room id, taken from
                                // tableInfo rather than from RoomMgr.
                                Singleton<AnchorCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;
                                Singleton<NewYearCompetitionMgr>.Instance.curRoomId = tableInfo.roomId;
                                // 玩家可以聊天 且聊天按钮点亮
                                xLBottomComponent.SetChatButton(true);
                                // The event carries the table kind id as its payload.
                                EventCenter.Instance.SendEvent(UIEventType.UI_CHANGE_TABLE_BG_TEMP, tableInfo.tableKindId);
                                // When defenceInfo is present, the room name text, the defending
                                // manager's room and anchor ids, and the background are all set
                                // from it.
                                if (tableInfo.defenceInfo != null)
                                {
                                    RefreshRoomInfoNameText(tableInfo.defenceInfo);
                                    Singleton<DefendingAnchorMgr>.Instance.roomId = tableInfo.defenceInfo.roomId;
                                    Singleton<DefendingAnchorMgr>.Instance.anchorId = tableInfo.defenceInfo.anchorId;
                                    // The null-conditional call skips the background change when
                                    // GetWindowView returns null.
                                    MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIBackgroundView>()?.ChangeBgToDefendingAnchorTable();
                                }
                                // Seat setup only happens when the player list is present. Without
                                // it the seat ids keep their previous values.
                                if (tableInfo.players != null)
                                {
                                    XLReconnectPlayerInfo[] reInfoArr = tableInfo.players;
                                    XLSitInfo[] playerInfoArr = tableInfo.playerInfos;
                                    int len = reInfoArr.Length;
                                    // This first pass only finds the local player. The second pass
                                    // compares against rightSeatId, upSeatId and leftSeatId, which
                                    // are set here, so the order of the two loops matters. If the
                                    // local user is not in the list, the old seat ids are used.
                                    for(int i = 0; i < len; i++)
                                    {
                                        XLReconnectPlayerInfo item =reInfoArr[i];
                                        // Each entry's userId is compared with GetRealMyUserId().
                                        // The break keeps the first match, so a duplicate entry
                                        // for the local user is ignored.
                                        if (item.userId == GetRealMyUserId())
                                        {
                                            MonoSingleton<XLManager>.Instance.mySeatId = item.seatId;
                                            // Seats count around the table from the local seat.
                                            // For example, mySeatId 2 gives right 3, up 0 and left
                                            // 1.
                                            MonoSingleton<XLManager>.Instance.rightSeatId = (item.seatId + 1) % 4;
                                            MonoSingleton<XLManager>.Instance.upSeatId = (item.seatId + 2) % 4;
                                            MonoSingleton<XLManager>.Instance.leftSeatId = (item.seatId + 3) % 4;
                                            // myTurnSeatID receives the raw server seat, the same
                                            // value stored in mySeatId.
                                            MonoSingleton<XLManager>.Instance.myTurnSeatID = item.seatId;
                                            
                                            MonoSingleton<XLManager>.Instance.myGender = item.sex;
                                            
                                            // The local seat number is written to the log at error
                                            // level.
                                            Debug.LogError(string.Format("我的座位号：{0}", MonoSingleton<XLManager>.Instance.myTurnSeatID));
                                            break;
                                        }
                                    }
                                    // Each entry is tested against all three neighbour seat ids
                                    // with separate ifs. The local player's own entry matches none
                                    // of them and is skipped.
                                    for (int i = 0; i < len; i++)
                                    {
                                        XLReconnectPlayerInfo item = reInfoArr[i];
                                        if (item.seatId == MonoSingleton<XLManager>.Instance.rightSeatId)
                                        {
                                            MonoSingleton<XLManager>.Instance.rightGender = item.sex;
                                            // playerInfoArr is read with the same index as
                                            // reInfoArr. Both arrays must list the players in the
                                            // same order and have at least the same length.
                                            rightPlayerHead.SetPlayerDataInfo(playerInfoArr[i].userId,MonoSingleton<XLManager>.Instance.rightSeatId);
                                        }
                                        if (item.seatId == MonoSingleton<XLManager>.Instance.leftSeatId)
                                        {
                                            MonoSingleton<XLManager>.Instance.leftGender = item.sex;
                                            leftPlayerHead.SetPlayerDataInfo(playerInfoArr[i].userId, MonoSingleton<XLManager>.Instance.leftSeatId);
                                        }
                                        if (item.seatId == MonoSingleton<XLManager>.Instance.upSeatId)
                                        {
                                            MonoSingleton<XLManager>.Instance.upGender = item.sex;
                                            upPlayerHead.SetPlayerDataInfo(playerInfoArr[i].userId, MonoSingleton<XLManager>.Instance.upSeatId);
                                        }
                                    }
                                    //数据
                                    MonoSingleton<XLManager>.Instance.xlSitInfoList.Clear();
                                    // The sit list is rebuilt from scratch so a repeated table
                                    // info does not add duplicate entries. The sit case below
                                    // appends to the same list.
                                    MonoSingleton<XLManager>.Instance.xlSitInfoList.AddRange(tableInfo.playerInfos);
                                    // The match view starts once four sit entries are known.
                                    // Either this path or a later sit package can reach the count.
                                    if (MonoSingleton<XLManager>.Instance.xlSitInfoList.Count >= 4)
                                    {
                                        // Every table info that leaves four or more entries in the
                                        // list starts a new run of the coroutine, including a
                                        // repeated table info.
                                        StartCoroutine(toShowMatchView());
                                    }

                                }
                               
                                // The start button being visible means the player was still
                                // waiting. That waiting state is torn down once the table info
                                // arrives.
                                if (startBtn.gameObject.activeSelf)
                                {
                                    Debug.LogError("收到tableinfo");

                                    DealSupeiForNormal(true);//我点击开始游戏或者准备之后隐藏掉不是此动画的动画 （先这样保稳妥)
                                    startBtn.gameObject.SetActive(false);
                                    btnChangeTablecloth.gameObject.SetActive(false);
                                    btnShuffleCards.gameObject.SetActive(false);
                                }

                                //玩法为诸侯令发8张牌  ,name=XL_ZHULUCONFIG,\useZhuLuRules,value=1,1:使用，0：不使用
                                if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                                {
                                    // In this mode each table info creates a new controller that
                                    // replaces the old one. In other modes the earlier controller,
                                    // or null, stays in place, and mo_pai only calls it when it is
                                    // not null.
                                    _decisiveBattleControler = new UIDecisiveBattleControler();
                                }

                                // The back-state event is sent with 0, just as play_start sends
                                // it.
                                EventCenter.Instance.SendEvent(UIEventType.XL_UpdateBackState, 0);

                                // AdapterBao gets 1 on entry and 0 in play_over.
                                AdapterBao(1);
                                //如果是重连 就需要重连动画
                                //如果是加载旁观老虎机动画
                                if (tableInfo.isReconnect || MonoSingleton<XLManager>.Instance.isOBTable)
                                {
                                    ChongLian(tableInfo);
                                    DealSupeiForNormal(false);
                                    MonoSingleton<XLManager>.Instance.canTuoGuan = true;//重连可以托管
                                    MonoSingleton<XLManager>.Instance.canShowJiesuan = true;//重连后可以显示结算结果
                                    MonoSingleton<XLManager>.Instance.inGame = true;//重连后游戏开始
                                }
                                // play_over sets CurPlayMode to the same string.
                                MonoSingleton<TableManager>.Instance.CurPlayMode = "xueliubabao";
                                MonoSingleton<LobbyMgr>.Instance._isNewUserAutoGoTable = false;
                                // The same SetAutoPassStatus(true, false) call runs after a local
                                // win in hu_pai and in a completed lingji.
                                xLBottomComponent.SetAutoPassStatus(true,false);
                                string playMode = tableInfo.playMode;
                                // In the hundred-flowers mode the play mode comes from the room
                                // session, not from the table info.
                                if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                                    playMode = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(tableInfo.roomId).playMode;
                                // The lobby's selected mode index follows the play mode of the
                                // table just entered.
                                HallInfo.Instance.roomList.selectModeInit = MonoSingleton<RoomMgr>.Instance.GetListIndex(playMode);
                                break;
                            case "sit":
                                // A sit always switches to the normal animation and hides the
                                // pre-game buttons, whoever sits.
                                DealSupeiForNormal(false);//玩家入座的时候直接播普通动画不播放等待动画，可理解为 入座之前的动画都播完
                                btnChangeTablecloth.gameObject.SetActive(false);
                                btnShuffleCards.gameObject.SetActive(false);
                                startBtn.gameObject.SetActive(false);
                                // registerObj must be a TableSitPackage. Otherwise the as cast
                                // gives null and reading result throws.
                                TableSitPackage sitPackage = netpackage.registerObj as TableSitPackage;
                                XLSitInfo result = sitPackage.result;
                                // Only the other three heads are filled here. A sit at the local
                                // seat matches none of these branches.
                                if (result.seatId == MonoSingleton<XLManager>.Instance.rightSeatId)
                                {
                                    rightPlayerHead.SetPlayerDataInfo(result.userId, MonoSingleton<XLManager>.Instance.rightSeatId);
                                }
                                if (result.seatId == MonoSingleton<XLManager>.Instance.leftSeatId)
                                {
                                    leftPlayerHead.SetPlayerDataInfo(result.userId, MonoSingleton<XLManager>.Instance.leftSeatId);
                                }
                                if (result.seatId == MonoSingleton<XLManager>.Instance.upSeatId)
                                {
                                    upPlayerHead.SetPlayerDataInfo(result.userId, MonoSingleton<XLManager>.Instance.upSeatId);
                                }
                                //hint：注意到 按理说要根据座位Layout来转换 (该桌某玩家座位号,该桌自己的系统座位号,该桌总人数);但是发现传进去的其实是 MonoSingleton<XLManager>.Instance.seatId；而该函数内的get自己的座位号有
                                int newSeatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(result.seatId);
                                // The seat-to-user map is filled only while SniperAnchorMgr holds
                                // a match result. Otherwise a sit leaves it untouched.
                                if (Singleton<SniperAnchorMgr>.Instance.matchResult != null)
                                {
                                    // Dictionary.Add throws when the seat is already present, for
                                    // example on a repeated sit. The exception is logged so the
                                    // rest of the handler still runs.
                                    try
                                    {
                                        MonoSingleton<XLManager>.Instance.seatIdUserIdDict.Add(newSeatId, result.userId);
                                    }
                                    catch (Exception e)
                                    {
                                        QDebug.Log(e.ToString());
                                    }
                                }
                               
                                // The sit-level decoration, user id and chips are copied onto
                                // playerInfo before the entry is stored, so readers of
                                // xlSitInfoList find them there.
                                result.playerInfo.decoration = result.decoration;
                                result.playerInfo.uid = result.userId;
                                result.playerInfo.chip = result.userChips;
                                // Entries are added without checking the seat, so each sit package
                                // adds one to the count checked below.
                                MonoSingleton<XLManager>.Instance.xlSitInfoList.Add(result);

                                // The same four-entry threshold as in table info. The sit that
                                // completes the table starts the match view.
                                if (MonoSingleton<XLManager>.Instance.xlSitInfoList.Count >= 4)
                                {
                                    // Each sit that leaves the count at four or more starts
                                    // another run of the coroutine.
                                    StartCoroutine(toShowMatchView());
                                }
                               
                                break;
                            case "chips":
                                // All four arrays and the nested list are in server seat order.
                                // They are read only through GetArraySeatId, never through a view
                                // index directly.
                                TableChipsPackage tableChipsPackage = netpackage.registerObj as TableChipsPackage;
                                XLChipsInfo chipsInfo = tableChipsPackage.result;
                                int[] deltaChipsMode = chipsInfo.deltaChipsMode;
                                long[] deltaChips = chipsInfo.deltaChips;
                                long[] userChips = chipsInfo.userChips;
                                List<List<List<long>>> qualeTraDeltaChips = chipsInfo.qualeTraDeltaChips;
                                // Maps a view index (0 me, 1 right, 2 up, 3 left) to an index in
                                // the server's per-seat arrays. All arrays below must hold four
                                // entries.
                                Func<int, int> GetArraySeatId = MonoSingleton<XLManager>.Instance.GetArraySeatId;
                                // The burst totals come from the mirror histories stored by
                                // earlier bao_pai packages.
                                int myAllMirrorCount = GetAllBurstCount(MonoSingleton<XLManager>.Instance.myMirrorHistory);
                                int rightAllMirrorCount = GetAllBurstCount(MonoSingleton<XLManager>.Instance.rightMirrorHistory);
                                int upAllMirrorCount = GetAllBurstCount(MonoSingleton<XLManager>.Instance.upMirrorHistory);
                                int leftAllMirrorCount = GetAllBurstCount(MonoSingleton<XLManager>.Instance.leftMirrorHistory);
                                // 流局爆镜形成的疯狂反分获胜部分信息
                                if (string.Equals(chipsInfo.preActionName, "zha_pai")) {
                                    // Only the counts passed to FlyScore are zeroed. The stored
                                    // histories stay as they are.
                                    myAllMirrorCount = 0;
                                    rightAllMirrorCount = 0;
                                    upAllMirrorCount = 0;
                                    leftAllMirrorCount = 0;
                                }

                                // The per-player breakdown is passed only when the list is present
                                // and non-empty. It is then indexed like the other arrays, so it
                                // must hold four entries.
                                if (qualeTraDeltaChips != null && qualeTraDeltaChips.Count > 0)
                                {
                                    // Both branches use the same order (local, right, up, left)
                                    // with view indexes 0 to 3, each mapped through GetArraySeatId
                                    // to a server array index.
                                    myOperator.FlyScore(deltaChips[GetArraySeatId(0)], deltaChipsMode[GetArraySeatId(0)], myAllMirrorCount, qualeTraDeltaChips[GetArraySeatId(0)]);
                                    rightOperator.FlyScore(deltaChips[GetArraySeatId(1)], deltaChipsMode[GetArraySeatId(1)], rightAllMirrorCount, qualeTraDeltaChips[GetArraySeatId(1)]);
                                    upOperator.FlyScore(deltaChips[GetArraySeatId(2)], deltaChipsMode[GetArraySeatId(2)], upAllMirrorCount, qualeTraDeltaChips[GetArraySeatId(2)]);
                                    leftOperator.FlyScore(deltaChips[GetArraySeatId(3)], deltaChipsMode[GetArraySeatId(3)], leftAllMirrorCount, qualeTraDeltaChips[GetArraySeatId(3)]);
                                }
                                else
                                {
                                    // This form passes no per-player breakdown. It is used when
                                    // qualeTraDeltaChips is null or empty.
                                    myOperator.FlyScore(deltaChips[GetArraySeatId(0)], deltaChipsMode[GetArraySeatId(0)], myAllMirrorCount);
                                    rightOperator.FlyScore(deltaChips[GetArraySeatId(1)], deltaChipsMode[GetArraySeatId(1)], rightAllMirrorCount);
                                    upOperator.FlyScore(deltaChips[GetArraySeatId(2)], deltaChipsMode[GetArraySeatId(2)], upAllMirrorCount);
                                    leftOperator.FlyScore(deltaChips[GetArraySeatId(3)], deltaChipsMode[GetArraySeatId(3)], leftAllMirrorCount);
                                }

                                // The local head uses the default for the second argument. The
                                // other three pass false.
                                myPlayerHead.NewUpdatePlayerNormalGold(userChips[GetArraySeatId(0)]);
                                rightPlayerHead.NewUpdatePlayerNormalGold(userChips[GetArraySeatId(1)], false);
                                upPlayerHead.NewUpdatePlayerNormalGold(userChips[GetArraySeatId(2)], false);
                                leftPlayerHead.NewUpdatePlayerNormalGold(userChips[GetArraySeatId(3)], false);
                                break;
                            case "play_over":
                                // Order matters here. Flags and the finish event are set before
                                // EndGame, and the result is read after it.
                                AdapterBao(0);
                                HideTargetTask();
                                shouldShowTargetTask = false;
                                MonoSingleton<UIJiesuanMgr>.Instance.shouldPlayPartnerVoice = true;
                                // The reconnect flag is cleared at the end of every round, whether
                                // or not the round began with a reconnect.
                                MonoSingleton<TableLogicCtrl>.Instance.SetReconnectFlag(false);
                                MonoSingleton<XLManager>.Instance.canTuoGuan = false;//对局结束不可以托管
                                MonoSingleton<TableManager>.Instance.CurPlayMode = "xueliubabao";
                                string[] GA_finish = new string[] { "product", "battling", "coreplay", "xueliubabao" };
                                // The analytics event is fixed: "finishGame" with the same four
                                // parameters every time.
                                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "finishGame", GA_finish);
                                EndGame();

                                // registerObj must be a TablePlayOverPackage. The as cast gives
                                // null otherwise, and reading result throws.
                                TablePlayOverPackage tablePlayOverPackage = netpackage.registerObj as TablePlayOverPackage;
                                XLPlayOverInfo playOverInfo = tablePlayOverPackage.result;
                                // The result is kept on the manager so the settlement flow started
                                // below can read it.
                                MonoSingleton<XLManager>.Instance.playOverInfo = playOverInfo;
                                // Only the other three seats reveal their hands. The local seat
                                // matches no branch.
                                foreach (var player in playOverInfo.players)
                                {
                                    if (player.seatId == MonoSingleton<XLManager>.Instance.rightSeatId)
                                    {
                                        // Each of the other seats reveals the handPile from its
                                        // own tiles entry.
                                        rightOperator.GameOverLiangPai(player.tiles.handPile);
                                    }
                                    else if (player.seatId == MonoSingleton<XLManager>.Instance.upSeatId)
                                    {
                                        upOperator.GameOverLiangPai(player.tiles.handPile);
                                    }
                                    else if (player.seatId == MonoSingleton<XLManager>.Instance.leftSeatId)
                                    {
                                        leftOperator.GameOverLiangPai(player.tiles.handPile);
                                    }
                                }
                                //清空玩家担心动画
                                myPlayerHead.ShowJinZhongAni(0);
                                rightPlayerHead.ShowJinZhongAni(0);
                                upPlayerHead.ShowJinZhongAni(0);
                                leftPlayerHead.ShowJinZhongAni(0);
                                // The bell animations are cleared before the win sequence starts.
                                StartCoroutine(GameWinHandler());
                               
                                xLBottomComponent.CloseRecommendPanel();
                                ClearWind();//对局结束清除风向，只在结算显示
                                // The activity icon is hidden at the end of every round.
                                HideActivityIcon();
                                // The high-time border effect is only hidden if it was turned on,
                                // and the flag is reset with it.
                                if (MonoSingleton<XLManager>.Instance.inHighTime)
                                {
                                    MonoSingleton<XLManager>.Instance.inHighTime = false;
                                    HideFirebiankuangEffect();
                                }
                                break;
                            case "play_start":
                                // The round start first sends the event that closes the match
                                // view.
                                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CLOSEMACTHVIEW);
                                // A new round clears table-to-table state and marks the game as
                                // running.
                                MonoSingleton<XLManager>.Instance.innerTable = 1;
                                // The sniper manager's table-to-table flag is cleared at each
                                // round start.
                                Singleton<SniperAnchorMgr>.Instance.isTableToTable = false;
                                MonoSingleton<XLManager>.Instance.inGame = true;//游戏开始
                                // The start button is hidden again at round start, whatever table
                                // info or sit did before.
                                startBtn.gameObject.SetActive(false);
                                EventCenter.Instance.SendEvent(UIEventType.XL_UpdateBackState, 0);
                                // Both competition managers get their game-start call. They were
                                // given the room id on table entry.
                                Singleton<AnchorCompetitionMgr>.Instance.DealGameStart();
                                Singleton<NewYearCompetitionMgr>.Instance.DealGameStart();
                                // Both match-radar-over events are sent, one for each anchor mode.
                                EventCenter.Instance.SendEvent(UIEventType.UI_SNIPERANCHOR_MATCHRADAROVER);
                                EventCenter.Instance.SendEvent(UIEventType.UI_DEFENDINGANCHOR_MATCHRADAROVER);
                                break;
                        }
                        // This ends the "table" branch. Action names not listed above do nothing.
                        break;
                    // table_call packages carry the in-round actions: draws, discards, bombs,
                    // wins, skills, bankruptcy and the mode-specific notices.
                    case "table_call":
                        switch (actionName)
                        {
                            case "round_flow":
                                // registerObj must be a TableCallRoundFlowPackage. The as cast
                                // gives null otherwise, and reading result throws.
                                TableCallRoundFlowPackage tableCallRoundFlowPackage = netpackage.registerObj as TableCallRoundFlowPackage;
                                XLRoundFlowInfo roundFlowInfo = tableCallRoundFlowPackage.result;
                                // The whole flow list is replaced. Only its last entry is reported
                                // below.
                                MonoSingleton<XLManager>.Instance.scoreString = roundFlowInfo.roundFlow;
                                // The total change in chips is converted to a display string
                                // before it is stored in currentCoin.
                                MonoSingleton<XLManager>.Instance.currentCoin = GameCommon.ConvertLongNum2DisplayStrStore(roundFlowInfo.totalDeltaChip);
                                // The record-update event is sent after both scoreString and
                                // currentCoin are set.
                                EventCenter.Instance.SendEvent(UIEventType.XL_UPDATE_RECORD);
                                // An empty flow list sends no analytics.
                                if (MonoSingleton<XLManager>.Instance.scoreString.Count > 0)
                                {
                                    // The index of the last entry is Count - 1. For example, three
                                    // entries give index 2.
                                    int oneCount = MonoSingleton<XLManager>.Instance.scoreString.Count - 1;
                                    var one = MonoSingleton<XLManager>.Instance.scoreString[oneCount];
                                    // Only entries with exactly four fields are tracked. Index 0
                                    // is the flow type. Indexes 1 and 2 are read into oneLeft and
                                    // oneRight; the server does not order them.
                                    if (one.Length == 4)
                                    {
                                        string oneTop = one[0];//flowType
                                        //二，三，四后台没排序
                                        string oneLeft = one[1];//自己左侧玩家 
                                        string oneRight = one[2];//自己右侧玩家
                                        string oneBottom = "data_is_null";//自己
                                        string oneMiddle = "data_is_null";//自己上家
                                        // The two placeholder strings are always overwritten,
                                        // because GetFlowReasonAndType must assign both out
                                        // parameters from the flow type.
                                        GetFlowReasonAndType(oneTop, out oneBottom, out oneMiddle);
                                        // Each empty field is replaced by the whole entry joined
                                        // with commas. For example, ["a","","c","d"] sends
                                        // "a,,c,d" for that field.
                                        if (oneRight == null || oneRight.Length == 0)
                                            oneRight = string.Join(",", one);
                                        if (oneBottom == null || oneBottom.Length == 0)
                                            oneBottom = string.Join(",", one);
                                        if (oneMiddle == null || oneMiddle.Length == 0)
                                            oneMiddle = string.Join(",", one);
                                        if (oneLeft == null || oneLeft.Length == 0)
                                            oneLeft = string.Join(",", one);
                                        //埋点
                                        string[] eventparams = new string[] {"card1",oneRight
                                            ,"card2",oneBottom
                                            ,"card3",oneMiddle
                                            ,"card4",oneLeft
                                            ,"card11",$"{MonoSingleton<RoomMgr>.Instance.curRoomId}"};
                                        // The event name "matchCoin" is shared with
                                        // round_flow_zhulu.
                                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchCoin", eventparams);
                                    }
                                    
                                }
                                break;
                            case "round_flow_zhulu":
                                // registerObj must be a TableCallRoundFlowZhuLuPackage. Its result
                                // is the same XLRoundFlowInfo type that round_flow uses.
                                TableCallRoundFlowZhuLuPackage tableCallRoundFlowZhuLuPackage = netpackage.registerObj as TableCallRoundFlowZhuLuPackage;
                                XLRoundFlowInfo roundFlowInfoZhuLu = tableCallRoundFlowZhuLuPackage.result;
                                // Same handling as round_flow, except the local names for indexes
                                // 1 and 2 are swapped. The event still sends index 2 as card1 and
                                // index 1 as card4.
                                MonoSingleton<XLManager>.Instance.scoreString = roundFlowInfoZhuLu.roundFlow;
                                MonoSingleton<XLManager>.Instance.currentCoin = GameCommon.ConvertLongNum2DisplayStrStore(roundFlowInfoZhuLu.totalDeltaChip);
                                EventCenter.Instance.SendEvent(UIEventType.XL_UPDATE_RECORD);
                                if (MonoSingleton<XLManager>.Instance.scoreString.Count > 0)
                                {
                                    // As in round_flow, only the last entry of the new list is
                                    // read.
                                    int count = MonoSingleton<XLManager>.Instance.scoreString.Count - 1;
                                    string[] oneData = MonoSingleton<XLManager>.Instance.scoreString[count];
                                    if (oneData.Length == 4)
                                    {
                                        string oneTop = oneData[0];
                                        //二，三，四后台没排序
                                        string oneRight = oneData[1];
                                        string oneLeft = oneData[2];
                                        string oneBottom = "data_is_null";
                                        string oneMiddle = "data_is_null";
                                        // The two placeholders are overwritten by the out
                                        // parameters here, as in round_flow.
                                        GetFlowReasonAndType(oneTop, out oneBottom, out oneMiddle);
                                        if (oneLeft == null || oneLeft.Length == 0)
                                            oneLeft = string.Join(",", oneData);
                                        if (oneBottom == null || oneBottom.Length == 0)
                                            oneBottom = string.Join(",", oneData);
                                        if (oneMiddle == null || oneMiddle.Length == 0)
                                            oneMiddle = string.Join(",", oneData);
                                        if (oneRight == null || oneRight.Length == 0)
                                            oneRight = string.Join(",", oneData);
                                        //埋点
                                        string[] eventparams = new string[] {"card1",oneLeft
                                            ,"card2",oneBottom
                                            ,"card3",oneMiddle
                                            ,"card4",oneRight
                                            ,"card11",$"{MonoSingleton<RoomMgr>.Instance.curRoomId}"};
                                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "matchCoin", eventparams);
                                    }

                                }
                                break;
                            case "round_flow_detail":
                                // registerObj must be a TableCallRoundFlowDetailPackage. Its
                                // result holds a single flowId and its detail.
                                TableCallRoundFlowDetailPackage tableCallRoundFlowDetailPackage = netpackage.registerObj as TableCallRoundFlowDetailPackage;
                                XLRoundFlowDetailInfo roundFlowDetailInfoZhuLu = tableCallRoundFlowDetailPackage.result;
                                // The indexer overwrites any earlier detail for the same flowId.
                                // The record window opens after each single detail.
                                MonoSingleton<XLManager>.Instance.zhuLuFlowDataDic[roundFlowDetailInfoZhuLu.flowId] = roundFlowDetailInfoZhuLu.flowDetail;
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIScoreRecordZhuluView>();
                                break;
                            case "round_flow_all_details":
                                // registerObj must be a TableCallRoundFlowAllDetailPackage.
                                // details must not be null, because its Count is read.
                                TableCallRoundFlowAllDetailPackage tableCallRoundFlowAllDetailPackage = netpackage.registerObj as TableCallRoundFlowAllDetailPackage;
                                XLRoundFlowAllDetailInfo roundFlowAllDetailInfoZhuLu = tableCallRoundFlowAllDetailPackage.result;
                                // The full set replaces the dictionary, so flows missing from this
                                // message are dropped.
                                MonoSingleton<XLManager>.Instance.zhuLuFlowDataDic.Clear();
                                // Later entries overwrite earlier ones with the same flowId. For
                                // example, two details with flowId 3 leave only the second.
                                for (int i = 0; i < roundFlowAllDetailInfoZhuLu.details.Count; i++)
                                {
                                    MonoSingleton<XLManager>.Instance.zhuLuFlowDataDic[roundFlowAllDetailInfoZhuLu.details[i].flowId] = roundFlowAllDetailInfoZhuLu.details[i].flowDetail;
                                }
                                break;
                            case "duobao_res":
                                // registerObj must be a TableCallDuoBaoPackage. A null result is
                                // handled by the check below.
                                TableCallDuoBaoPackage duobaoPackage = netpackage.registerObj as TableCallDuoBaoPackage;
                                XLDuoBaoInfo duobaoInfo = duobaoPackage.result;
                                // A null result or card list returns early and keeps the previous
                                // duobaoCards.
                                if (duobaoInfo == null || duobaoInfo.duobaoCards == null)
                                {
                                    return;
                                }
                                // The package's list is stored directly. Unlike the table info
                                // path, it is never null here, because of the check above.
                                MonoSingleton<XLManager>.Instance.duobaoCards = duobaoInfo.duobaoCards;
                                ShowDuoBaoWindow(duobaoInfo.globalTip);
                                // The cards are joined with commas. For example, 3 and 7 become
                                // "3,7", and the same text goes to the analytics event and the
                                // debug log.
                                string duobaoCardsStr = String.Join(",", duobaoInfo.duobaoCards);
                                string[] eventduobaoparams = new string[] { "param01", duobaoCardsStr };
                                MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "showBaopai", eventduobaoparams);
                                GameCommon.ColorDebug("tidewell say duobaoCards:" + duobaoCardsStr, null);
                                break;
                            case "mirror_transform":
                                // This is a direct cast, so a registerObj of another type throws
                                // InvalidCastException instead of giving null the way the as casts
                                // do.
                                TableCallMirrorTransPackage tranpackage = (TableCallMirrorTransPackage)netpackage.registerObj;
                                XLMirrorTransInfo info = tranpackage.result;
                                if (info == null)
                                {
                                    return;
                                }
                                // Win info is only replaced and shown when the transform carries a
                                // non-empty list.
                                if (info.huInfo != null && info.huInfo.Count > 0)
                                {
                                    MonoSingleton<XLManager>.Instance.huInfo = info.huInfo;
                                    EventCenter.Instance.SendEvent(UIEventType.XL_ShowHePaiHint, true);
                                }
                                // The recommendation is saved whether or not the transform carries
                                // win info.
                                xLBottomComponent.SaveCardsType(info.recommendation);
                                // mirrorInfo is stored before either display branch below runs.
                                MonoSingleton<XLManager>.Instance.mirrorInfo = info;
                                // With the burst effect enabled a window shows the transform.
                                // Otherwise only the card node is marked for info.to.
                                if (MonoSingleton<XLManager>.Instance.isShowBurstEff)
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIXLMirrorView>();
                                }
                                else
                                {
                                    // The card node is marked using info.to, the transform target.
                                    SetMirrorCardNodeState(true, info.to);
                                }
                                break;
                            case "mirror_group_notify":
                                // registerObj must be a TableCallHundresFlowerPackage. A null
                                // result returns before the window opens.
                                TableCallHundresFlowerPackage hunFlowerPackage = netpackage.registerObj as TableCallHundresFlowerPackage;
                                XLHundresFlowerInfo hundredFlowerInfo = hunFlowerPackage.result;
                                if (hundredFlowerInfo == null)
                                {
                                    return;
                                }
                                // The info is stored before the exchange window opens.
                                MonoSingleton<XLManager>.Instance.hundredFlowerInfo = hundredFlowerInfo;
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIHundredFlowerExchangeNode>();
                                break;
                            case "choose_mirror_notify":
                                HundresFlowerChooseNotifyPackage hundredFlowerChoosePackage = netpackage.registerObj as HundresFlowerChooseNotifyPackage;
                                HundresFlowerChooseNotifyInfo chooseData = hundredFlowerChoosePackage.result; 
                                // A null result returns before the collect event is sent.
                                if (chooseData == null) return;
                                EventCenter.Instance.SendEvent(UIEventType.UI_HUNDRED_FLOWER_NOTIFY_COLLECT);
                                break;
                            case "mirror_res_notify":
                                // This is a direct cast, so a registerObj of another type throws
                                // instead of giving null.
                                HundresFlowerResultNotifyPackage resultPakage = (HundresFlowerResultNotifyPackage)netpackage.registerObj;
                                // The result is kept on a field because the coroutine started
                                // below reads it.
                                hundredFlowerResultInfo = resultPakage.result;
                                if (hundredFlowerResultInfo == null)
                                {
                                    return;
                                }
                                StartCoroutine(ShowAllFlowerCards());
                                break;
                            case "bao_pai":
                                // This is a direct cast, so a registerObj of another type throws.
                                // A null result is handled just below.
                                TableCallBurstPackage torpackage = (TableCallBurstPackage)netpackage.registerObj;
                                var burst = torpackage.result;
                                if (burst == null)
                                {
                                    return;
                                }
                                // Win info from a burst is applied only for the local seat, and
                                // only when the list is non-empty.
                                if (burst.seatId == MonoSingleton<XLManager>.Instance.mySeatId && burst.huInfo != null && burst.huInfo.Count > 0)
                                {
                                    MonoSingleton<XLManager>.Instance.huInfo = burst.huInfo;
                                    EventCenter.Instance.SendEvent(UIEventType.XL_ShowHePaiHint, true);
                                }
                                // For another seat the bursting tile is first shown leaving that
                                // player, then BurstCards runs.
                                if (burst.seatId != MonoSingleton<XLManager>.Instance.mySeatId)
                                {
                                    // The burst's server seat is converted to a view seat.
                                    // DisCardOneCard gets both flags as false, unlike chu_pai,
                                    // which passes true for the last one.
                                    int otherBaoSeatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(burst.seatId);
                                    DisCardOneCard(otherBaoSeatId, burst.tile, false, false);
                                }
                               
                                // BurstCards runs for every burst, including one at the local
                                // seat.
                                BurstCards(burst);
                                // The stored history feeds the burst totals used by the next chips
                                // package.
                                if (burst.seatId == MonoSingleton<XLManager>.Instance.mySeatId)
                                {
                                    // A local burst also clears the card locks and closes every
                                    // local button.
                                    RestAllCardLock();
                                    myOperator.CloseAllButton();
                                    // Each seat's history is replaced, not merged. The chips case
                                    // reads the latest history for each seat.
                                    MonoSingleton<XLManager>.Instance.myMirrorHistory = burst.history;
                                }
                                else if (burst.seatId == MonoSingleton<XLManager>.Instance.rightSeatId)
                                {
                                    MonoSingleton<XLManager>.Instance.rightMirrorHistory = burst.history;
                                }
                                else if (burst.seatId == MonoSingleton<XLManager>.Instance.upSeatId)
                                {
                                    MonoSingleton<XLManager>.Instance.upMirrorHistory = burst.history;
                                }
                                else if (burst.seatId == MonoSingleton<XLManager>.Instance.leftSeatId)
                                {
                                    MonoSingleton<XLManager>.Instance.leftMirrorHistory = burst.history;
                                }
                                break;

                            // Opening the hand resets the skill and draw state before the package
                            // is read.
                            case "kai_pai":
                                // Opening the hand clears skill state and marks dealing as not
                                // finished.
                                MonoSingleton<XLManager>.Instance.lingjiInfo = null;
                                MonoSingleton<XLManager>.Instance.isMoPai = false;
                                MonoSingleton<XLManager>.Instance.canTuoGuan = true;//开牌可以显示托管按钮
                                MonoSingleton<XLManager>.Instance.canShowJiesuan = true;//开牌可以显示结算结果
                                MonoSingleton<XLManager>.Instance.canShowDesignationAni = false;
                                MonoSingleton<XLManager>.Instance.faPaiFinish = false;//发牌尚未开始
                                HideFlowerCardsAni();//开始发牌后直接关掉组队动画
                                // This is a direct cast, so a registerObj of another type throws.
                                TableCallKaiPaiPackage kaipackage = (TableCallKaiPaiPackage)netpackage.registerObj;
                                XLKaiPaiInfo kaiPaiInfo = kaipackage.result;
                                // The recommendation is saved in both the reconnect branch and the
                                // first-open branch.
                                xLBottomComponent.SaveCardsType(kaiPaiInfo.recommendation);
                                // A non-empty start hand means this opening is a reconnect. Only
                                // the tiles and tile count are refreshed; match success, state,
                                // formation and win info are skipped.
                                if (MonoSingleton<XLManager>.Instance.MyStartCards != null &&
                                    MonoSingleton<XLManager>.Instance.MyStartCards.Count > 0) //如果开牌已经存在的情况 就是断线重连收到的开牌
                                {
                                    //预先存储牌 方便在分配自己的牌时候去用
                                    MonoSingleton<XLManager>.Instance.StoreAllCardsInTable(kaiPaiInfo.tiles);
                                    // MyStartCards is the same list as kaiPaiInfo.tiles. The
                                    // in-place sort below reorders the package's list too.
                                    MonoSingleton<XLManager>.Instance.MyStartCards = kaiPaiInfo.tiles;
                                    //手牌排序
                                    MonoSingleton<XLManager>.Instance.MyStartCards.Sort(XLBaseOperator.CompareFunc);
                                    // The reconnect branch also refreshes the remaining tile
                                    // count.
                                    ShowCardNum(kaiPaiInfo.tileRemainingCount);
                                }
                                else //第一次收到开牌
                                {
                                    //预先存储牌 方便在分配自己的牌时候去用
                                    MonoSingleton<XLManager>.Instance.StoreAllCardsInTable(kaiPaiInfo.tiles);
                                    // As in the reconnect branch, MyStartCards becomes the
                                    // package's own list, and the sort reorders it in place.
                                    MonoSingleton<XLManager>.Instance.MyStartCards = kaiPaiInfo.tiles;
                                    //手牌排序
                                    MonoSingleton<XLManager>.Instance.MyStartCards.Sort(XLBaseOperator.CompareFunc);
                                    if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                                    {
                                        // Seat 0 here means the local seat. The formation comes
                                        // from kaiPaiInfo.myFormation.
                                        MonoSingleton<XLManager>.Instance.SetZhuLuFormation(0, kaiPaiInfo.myFormation);
                                    }
                                    ShowCardNum(kaiPaiInfo.tileRemainingCount);

                                    // Receive_MatchSuccess runs only on the first opening, never
                                    // on a reconnect opening.
                                    Receive_MatchSuccess();
                                    
                                    // The local state moves to S_START only on the first opening.
                                    MonoSingleton<XLManager>.Instance.myState = XLTableState.S_START;
                                    // GetRealSeatId yields 0 for the local seat, as the seat
                                    // checks throughout this handler rely on.
                                    int seat = MonoSingleton<XLManager>.Instance.GetRealSeatId(kaiPaiInfo.seatId);
                                    if (seat == 0)
                                    {
                                        if (kaiPaiInfo.huInfo != null && kaiPaiInfo.huInfo.Count > 0)
                                        {
                                            MonoSingleton<XLManager>.Instance.huInfo = kaiPaiInfo.huInfo;
                                            EventCenter.Instance.SendEvent(UIEventType.XL_ShowHePaiHint, true);
                                        }
                                    }
                                }

                                break;
                            case "mo_pai":
                                // Once the next game is being prepared, late draws are dropped.
                                if (isReadyToNextGame)
                                {
                                    return;
                                }

                                // Every draw clears the skill info, closes the local win hint and
                                // hides the fly-card object before the package is read.
                                MonoSingleton<XLManager>.Instance.lingjiInfo = null;
                                myOperator.CloseWinHint();
                                MonoSingleton<XLManager>.Instance.canShowJiesuan = true;//摸牌可以显示结算结果
                                GameObjectEx.SetActiveEx(zhuLuFlyCardObj, false);
                                TableCallMoPaiPackage movepackage = (TableCallMoPaiPackage)netpackage.registerObj;
                                XLMoPaiInfo infodata = movepackage.result;
                                // The remaining tile count is refreshed for every draw, whichever
                                // seat draws.
                                ShowCardNum(infodata.tileRemainingCount);
                                // seatId is the view seat. The variable is reused by the lingji,
                                // trustee and guo_pai cases.
                                int seatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(infodata.seatId);
                                // The nian state is reset for every draw and only set again for
                                // the local seat.
                                MonoSingleton<XLManager>.Instance.isNianPai = (int)NianPaiType.None;
                                if (seatId == 0)
                                {
                                    // The flag is set before the early return below. If the
                                    // controller consumes the draw, DealMoPai is not started and
                                    // no queued package is handled until the flag is cleared.
                                    isInsertOneCard = true;
                                    if (MonoSingleton<ReplayManager>.Instance.isReplay)
                                    {
                                        // In replays the nian option is always turned off.
                                        infodata.isNianpai = (int)NianPaiType.None;
                                    }

                                    MonoSingleton<XLManager>.Instance.isNianPai = infodata.isNianpai;
                                    // The nian item count and max flag are taken only from the
                                    // local seat's draw.
                                    MonoSingleton<XLManager>.Instance.cuopaiItemCount = infodata.cuopaiItemCount;
                                    MonoSingleton<XLManager>.Instance.isNianpaiMax = infodata.isNianpaiMax;
                                    // The server gives a duration, and this stores an absolute
                                    // deadline. For example, a timestamp of 1000 plus a cuopaiTime
                                    // of 15 stores 1015, in GetTimeStamp units.
                                    MonoSingleton<XLManager>.Instance.cuopaiTimestamp = infodata.cuopaiTime + GlobalFunc.GetTimeStamp();
                                    // The recommendation is saved before the decisive-battle
                                    // check, so it is stored even when that check ends the call.
                                    xLBottomComponent.SaveCardsType(infodata.recommendation);
                                    if (_decisiveBattleControler != null && _decisiveBattleControler.CheckIsGeneral(infodata))
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    // Share data is only taken from other seats' draws.
                                    MonoSingleton<XLManager>.Instance.cuopaiShareFlag = infodata.shareFlag;
                                    MonoSingleton<XLManager>.Instance.cuopaiShareTile = infodata.shareTile;
                                }
                               
                                // DealMoPai runs for every draw that gets this far, with the same
                                // infodata. For the local seat, isInsertOneCard was already set
                                // above.
                                StartCoroutine(DealMoPai(infodata));
                                // Any draw hides the local waiting animation.
                                myOperator.SelfTrans.Find("dengdaizhong").GetComponent<SkeletonGraphic>().gameObject.SetActive(false);
                                break;

                            case "chu_pai":
                                if (isReadyToNextGame)
                                {
                                    return;
                                }

                                MonoSingleton<XLManager>.Instance.lingjiInfo = null;
                                myOperator.CloseWinHint();
                                MonoSingleton<XLManager>.Instance.canShowJiesuan = true;//出牌可以显示结算结果

                                // This is a direct cast, so a registerObj of another type throws.
                                TableCallChuPaiPackage chupackage = (TableCallChuPaiPackage)netpackage.registerObj;
                                XLChuPaiInfo disCardData = chupackage.result;

                                // The discarding seat is converted to a view seat for the discard,
                                // the timer and the voice.
                                int discardSeat = MonoSingleton<XLManager>.Instance.GetRealSeatId(disCardData.seatId);
                                // isShowDBQJ is stored before DisCardOneCard, which receives the
                                // same flag.
                                MonoSingleton<XLManager>.Instance.isShowDBQJ = disCardData.dbqjFlag;
                                
                                DisCardOneCard(discardSeat, disCardData.tile, disCardData.dbqjFlag, true);
                                // The turn timer starts on the discarding seat, using the package
                                // timeout.
                                StartTimer(discardSeat, disCardData.timeout);

                                int gender = 1;
                                // Every case assigns gender, so the initial 1 is never used.
                                // Unknown seats fall back to the local gender.
                                switch (discardSeat)
                                {
                                    case 0:
                                        gender = MonoSingleton<XLManager>.Instance.myGender;
                                        break;
                                    case 1:
                                        gender = MonoSingleton<XLManager>.Instance.rightGender;
                                        break;
                                    case 2:
                                        gender = MonoSingleton<XLManager>.Instance.upGender;
                                        break;
                                    case 3:
                                        gender = MonoSingleton<XLManager>.Instance.leftGender;
                                        break;
                                    default:
                                        gender = MonoSingleton<XLManager>.Instance.myGender;
                                        break;
                                }
                                // The voice name depends on the discarder's gender and on the
                                // tile.
                                string voiceName = TableVoiceHelper.ChuPai(gender, disCardData.tile);
                                SoundMgr.Instance.PlayVoice(voiceName);
                                // DealActions gets the actions attached to this discard.
                                DealActions(disCardData.actions);
                                // The skill button timer uses the same timeout as the turn timer.
                                myOperator.StartTimerInLingjiBtn(disCardData.timeout);
                                if (discardSeat == 0)
                                {
                                    // A local discard clears card locks, the nian panel, the hint
                                    // window, highlights and any split-card state.
                                    RestAllCardLock();
                                    // NianpaiPanel must carry a NianPai component. OnCancel runs
                                    // on every local discard.
                                    NianpaiPanel.GetComponent<NianPai>().OnCancel();
                                    // The hint window is closed only if it is currently active.
                                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<XLHintPanel>())
                                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<XLHintPanel>();
                                    EventCenter.Instance.SendEvent(UIEventType.XL_CloseCardHint);//出牌的时候清除红色圈圈灯效
                                    EventCenter.Instance.SendEvent(UIEventType.XL_CancelCardSelect);//发送取消分牌消息
                                    // Win info follows the discarded tile's entry in tingInfo only
                                    // before the local player has won. tingInfo is cleared further
                                    // down in this case.
                                    if (!MonoSingleton<XLManager>.Instance.hasWinned)
                                    {
                                        var tingInfo = MonoSingleton<XLManager>.Instance.tingInfo;
                                        if (tingInfo != null && tingInfo.Count > 0)
                                        {
                                            // tingInfo is keyed by the tile value as a decimal
                                            // string.
                                            string key = disCardData.tile.ToString();
                                            if (tingInfo.ContainsKey(key))
                                            {
                                                // This value lasts only until the huInfo assignment
                                                // after the mode checks, which replaces it with the
                                                // discard's huInfo. The hint event has already been
                                                // sent by then.
                                                MonoSingleton<XLManager>.Instance.huInfo = tingInfo[key];
                                                EventCenter.Instance.SendEvent(UIEventType.XL_ShowHePaiHint, true);
                                            }
                                            else
                                            {
                                                // When the tile is not a key in tingInfo, the hint
                                                // event is sent with false.
                                                EventCenter.Instance.SendEvent(UIEventType.XL_ShowHePaiHint, false);
                                            }
                                            
                                        }
                                        
                                    }

                                    // The recommendation is saved only for a local discard.
                                    xLBottomComponent.SaveCardsType(disCardData.recommendation);
                                }
                                else//如果不是自己出牌就将相关牌状态加到牌桌已知牌
                                {
                                    int serverN = disCardData.tile;//出牌那家出的牌值
                                    MonoSingleton<XLManager>.Instance.StoreAllCardsInTable(serverN);

                                    //如果出的牌是宝牌  替换之前提示
                                    if (!MonoSingleton<XLManager>.Instance.hasWinned)
                                    {
                                        // The default tip is replaced when the tile is one of the
                                        // treasure cards in the treasure mode.
                                        string burstStr = "星牌7不可以明炸";
                                        // GetCardRealNum turns the server tile into a card number.
                                        // isBaoCard, duobaoCardNums and the hand dictionary are
                                        // all keyed by that number.
                                        int cardNum = MonoSingleton<XLManager>.Instance.GetCardRealNum(serverN);
                                        if (MonoSingleton<XLManager>.Instance.isBaoCard(cardNum))
                                        {
                                            // IndexOf returning 0 or more means the number is in
                                            // duobaoCardNums. Only then does the treasure text
                                            // replace the default tip.
                                            if (MonoSingleton<XLManager>.Instance.isDuoBaoPlayMode && MonoSingleton<XLManager>.Instance.duobaoCardNums.IndexOf(cardNum) >= 0)
                                            {
                                                burstStr = "宝牌不可以明炸";
                                            }

                                            // The hand is grouped by card number. For example, a
                                            // hand holding three of number 7 gives
                                            // handCard[7].Count == 3, which passes the check
                                            // below.
                                            Dictionary<int, List<int>> handCard = myOperator.GetMyHandCards();

                                            if (handCard.ContainsKey(cardNum))
                                            {
                                                // The tip only shows when the local hand holds three
                                                // or more of that card and has not bombed yet.
                                                if (handCard[cardNum].Count >= 3)
                                                {
                                                    // A null bombCards counts as not bombed, so the tip
                                                    // still shows.
                                                    if (myOperator.bombCards == null || !myOperator.bombCards.isBombed)
                                                    {
                                                        GameCommon.ShowTips(burstStr);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // The mode is checked through RoomMgr.curRoomId, as on table
                                // entry.
                                if (MonoSingleton<RoomMgr>.Instance.isZhuLuPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                                {
                                    if (disCardData.dbqjFlag)
                                    {
                                        ShowZhuLuDBQJ(discardSeat);
                                    }
                                    else if (disCardData.tile == 52 || disCardData.tile == 53)
                                    {
                                        GameCommon.ShowTips("武将已摸完");
                                    }
                                }

                                //本地变量保存每家的状态
                                MonoSingleton<XLManager>.Instance.huInfo = disCardData.huInfo;
                                MonoSingleton<XLManager>.Instance.tingInfo = null; //收到出牌消息就清空听牌信息 暂时不碰
                                // Every discard moves the local state to S_SELECT, whoever
                                // discarded.
                                MonoSingleton<XLManager>.Instance.myState = XLTableState.S_SELECT;
                                // When no draw follows and no operation button is showing, the
                                // waiting animation is shown.
                                if (disCardData.goToNextCard == 0)//直接不去摸牌 包括暗杠的情况  有操作的话是不去摸牌
                                {
                                    // These are the four operation buttons; all four must be
                                    // hidden.
                                    if (!myOperator.ops[0].gameObject.activeSelf && !myOperator.ops[1].gameObject.activeSelf && !myOperator.ops[2].gameObject.activeSelf && !myOperator.ops[3].gameObject.activeSelf)
                                    {
                                        // The same "dengdaizhong" child lookup as in mo_pai. Here
                                        // it shows the animation instead of hiding it.
                                        myOperator.SelfTrans.Find("dengdaizhong").GetComponent<SkeletonGraphic>().gameObject.SetActive(true);
                                    }
                                }
                                break;
                            case "zha_pai":
                                if (isReadyToNextGame)
                                {
                                    return;
                                }
                                
                                MonoSingleton<XLManager>.Instance.lingjiInfo = null;
                                //现在有炸牌一定会有另外一个消息
                                TableCallZhaPaiPackage bombpackage = (TableCallZhaPaiPackage)netpackage.registerObj;
                                XLZhaPaiInfo zhaInfo = bombpackage.result;
                                // Both the bombing seat and the source seat are converted to view
                                // seats.
                                int bombSeat = MonoSingleton<XLManager>.Instance.GetRealSeatId(zhaInfo.seatId);
                                int fromSeat = MonoSingleton<XLManager>.Instance.GetRealSeatId(zhaInfo.fromSeatIndex);
                                // type must not be null, since Equals is called on it. A type of
                                // "anzha" marks a concealed bomb both here and in the storing
                                // branch below.
                                BombCards(bombSeat, zhaInfo.patterns, zhaInfo.type.Equals("anzha"), fromSeat,zhaInfo.roleEffects);
                                // The bombing seat's timer gets a fixed value here instead of one
                                // from the package.
                                StartTimer(bombSeat, 16);
                                if (bombSeat == 0)//排除我自己的ob
                                {
                                    // The recommendation is saved only for a local bomb.
                                    xLBottomComponent.SaveCardsType(zhaInfo.recommendation);
                                    // A local bomb moves the state to S_SEND. Other seats' bombs
                                    // move it to S_SELECT.
                                    MonoSingleton<XLManager>.Instance.myState = XLTableState.S_SEND;
                                    myOperator.CloseAllButton();
                                }
                                else
                                {
                                    MonoSingleton<XLManager>.Instance.myState = XLTableState.S_SELECT;
                                     // Another seat's bomb hides the four local operation buttons.
                                     myOperator.SetButtonState(false, false, false, false);
                                    // A concealed bomb adds all its tiles to the known tiles.
                                    if (zhaInfo.type.Equals("anzha"))
                                    {
                                        // The whole pattern list is stored as known tiles.
                                        MonoSingleton<XLManager>.Instance.StoreAllCardsInTable(zhaInfo.patterns);
                                    }
                                    else
                                    {
                                        // For an open bomb, every tile equal to the last discard
                                        // is left out, because an opponent's discard was already
                                        // stored in chu_pai.
                                        List<int> pai = new List<int>();
                                        for (int i = 0; i < zhaInfo.patterns.Count; i++)
                                        {
                                            int card = zhaInfo.patterns[i];
                                            // lastDiscard must be set when an open bomb arrives.
                                            // For example, patterns [12,12,12,12] with a last
                                            // discard of 12 leave pai empty, so nothing is stored.
                                            if (card != lastDiscard.serverNum)
                                            {
                                                pai.Add(card);
                                            }
                                        }
                                        MonoSingleton<XLManager>.Instance.StoreAllCardsInTable(pai);
                                    }
                                }
                                // tingInfo is replaced by the bomb's data. The next discard or win
                                // reads it.
                                MonoSingleton<XLManager>.Instance.tingInfo = zhaInfo.tingInfo;
                                // DealActions runs for every bomb, after tingInfo has been
                                // replaced.
                                DealActions(zhaInfo.actions);
                                break;
                            case "hu_pai":
                                if (isReadyToNextGame)
                                {
                                    return;
                                }

                                MonoSingleton<XLManager>.Instance.lingjiInfo = null;
                                myOperator.CloseWinHint();
                                // This is a direct cast, so a registerObj of another type throws.
                                TableCallHuPaiPackage hupackage = (TableCallHuPaiPackage)netpackage.registerObj;
                                XLHuPaiInfo huInfo = hupackage.result;
                                // huSeat is the view seat, so 0 marks a win by the local player.
                                int huSeat = MonoSingleton<XLManager>.Instance.GetRealSeatId(huInfo.seatId);
                                if (huSeat == 0)
                                {
                                    // Before the local player's first win, huInfo is refreshed
                                    // from tingInfo for the winning tile. Later wins skip this.
                                    if (!MonoSingleton<XLManager>.Instance.hasWinned)
                                    {
                                        // This lookup matches the one in chu_pai, but it is keyed
                                        // by the winning tile, and the no-key and no-tingInfo
                                        // cases are only logged.
                                        var tingInfo = MonoSingleton<XLManager>.Instance.tingInfo;
                                        if (tingInfo != null && tingInfo.Count > 0)
                                        {
                                            string key = huInfo.tile.ToString();
                                            if (tingInfo.ContainsKey(key))
                                            {
                                                MonoSingleton<XLManager>.Instance.huInfo = tingInfo[key];
                                                EventCenter.Instance.SendEvent(UIEventType.XL_ShowHePaiHint, true);
                                                Debug.LogError("我的第一张自摸，根据tinginfo更新");
                                            }
                                            else
                                            {
                                                Debug.LogError("我的第一张自摸，有tinginfo,没有key");
                                            }
                                        }
                                        else
                                        {
                                            Debug.LogError("我的第一张自摸，但是前面没有tinginfo");
                                        }
                                    }
                                    // After hasWinned is set, the first-win lookups in chu_pai,
                                    // hu_pai and lingji are skipped.
                                    MonoSingleton<XLManager>.Instance.hasWinned = true;
                                    RestAllCardLock();
                                    MonoSingleton<XLManager>.Instance.tingInfo = null;//收到胡牌消息就清空听牌信息
                                    myOperator.CloseAllButton();
                                    EventCenter.Instance.SendEvent(UIEventType.XL_CloseCardHint);
                                    xLBottomComponent.SetAutoPassStatus(true,false);
                                }
                                else
                                {
                                     // Another seat's win hides the four local operation buttons.
                                     myOperator.SetButtonState(false, false, false, false);
                                }
                                // The effect id defaults to 1 and changes only when fanCode is a
                                // key in serverEffectNames.
                                int winName = 1;
                                // A null fanCode becomes "temp" so the lookup has a key. Any code
                                // not found keeps effect 1.
                                if (huInfo.fanCode == null)
                                {
                                    // This writes "temp" into the package's own result object.
                                    huInfo.fanCode = "temp";
                                }
                                if (FxName.serverEffectNames.ContainsKey(huInfo.fanCode))
                                {
                                    winName = FxName.serverEffectNames[huInfo.fanCode];

                                }
                                else
                                {
                                    Debug.LogError("不存在特效:" + huInfo.fanCode);
                                }
                                // type must not be null, since Equals is called on it. "zimo"
                                // marks a self-drawn win.
                                bool isZiMo = huInfo.type.Equals("zimo");
                                int winseat = huSeat;
                                int fSeat = huInfo.fromSeatIndex;
                                // fromSeatIndex is converted to a view seat even for a self-drawn
                                // win.
                                fSeat = MonoSingleton<XLManager>.Instance.GetRealSeatId(fSeat);
                                // WinCard runs at once here. In a completed lingji the same call
                                // is delayed by two seconds.
                                WinCard(winseat, huInfo.tile, winName, isZiMo, fSeat, huInfo.kaihuEffect, huInfo.roleEffects);

                                // The package's huInfo replaces any value the tingInfo lookup
                                // above set for the local seat.
                                MonoSingleton<XLManager>.Instance.huInfo = huInfo.huInfo;
                                MonoSingleton<XLManager>.Instance.myState = XLTableState.S_SELECT;
                                // This return only skips storing the tile. Only another seat's
                                // self-drawn win adds its tile to the known tiles; a discard win's
                                // tile was already stored.
                                if (!(huSeat != 0 && isZiMo))
                                {
                                    return;
                                }
                                // Only another seat's self-drawn tile reaches this line and is
                                // added to the known tiles.
                                MonoSingleton<XLManager>.Instance.StoreAllCardsInTable(huInfo.tile);
                                break;
                            case "lingji":
                                // This is a direct cast, so a registerObj of another type throws.
                                TableCallLingjiPackage lingji = (TableCallLingjiPackage)netpackage.registerObj;
                                var lingjiInfo = lingji.result;
                                // The skill info is stored before anything else.
                                // auto_lingji_setting later changes this same object, and draws,
                                // discards, bombs, wins and passes clear it.
                                MonoSingleton<XLManager>.Instance.lingjiInfo = lingjiInfo;
                                // completed chooses between the win path and the skill-in-use path
                                // below.
                                bool isLingji = lingjiInfo.completed;
                                // seatId is the local declared in the mo_pai section. Switch
                                // sections share one scope.
                                seatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(lingjiInfo.seatId);
                              
                                if (seatId == 0)
                                {
                                    // The local seat closes every button. Other seats only hide
                                    // the four operation buttons.
                                    myOperator.CloseAllButton();
                                }
                                else
                                {
                                    myOperator.SetButtonState(false, false, false, false);
                                }

                                // Only a completed skill is handled as a win. Otherwise the seat
                                // is shown as using the skill, with a timer.
                                if (isLingji)
                                {
                                    // The isReadyToNextGame check applies only to completed
                                    // skills. A skill still in use is shown even while the next
                                    // game is being prepared.
                                    if (isReadyToNextGame)
                                    {
                                        return;
                                    }

                                    myOperator.CloseWinHint();
                                    if (seatId == 0)
                                    {
                                        // This is the same first-win lookup as in hu_pai, keyed by
                                        // the skill's tile.
                                        if (!MonoSingleton<XLManager>.Instance.hasWinned)
                                        {
                                            var tingInfo = MonoSingleton<XLManager>.Instance.tingInfo;
                                            if (tingInfo != null && tingInfo.Count > 0)
                                            {
                                                string key = lingjiInfo.tile.ToString();
                                                if (tingInfo.ContainsKey(key))
                                                {
                                                    MonoSingleton<XLManager>.Instance.huInfo = tingInfo[key];
                                                    EventCenter.Instance.SendEvent(UIEventType.XL_ShowHePaiHint, true);
                                                    Debug.LogError("我的第一张自摸，根据tinginfo更新");
                                                }
                                                else
                                                {
                                                    Debug.LogError("我的第一张自摸，有tinginfo,没有key");
                                                }
                                            }
                                            else
                                            {
                                                Debug.LogError("我的第一张自摸，但是前面没有tinginfo");
                                            }
                                        }

                                        MonoSingleton<XLManager>.Instance.hasWinned = true;
                                        MonoSingleton<XLManager>.Instance.tingInfo = null; //收到胡牌消息就清空听牌信息
                                        xLBottomComponent.SetAutoPassStatus(true,false);
                                    }

                                    // An unknown cardId keeps effect -1.
                                    int lingjinName = -1;
                                    // The effect id is looked up by cardId, not by a fan code.
                                    if (FxName.serverEffectNames.ContainsKey(lingjiInfo.cardId))
                                    {
                                        lingjinName = FxName.serverEffectNames[lingjiInfo.cardId];
                                    }
                                    else
                                    {
                                        Debug.LogError("不存在特效:" + lingjiInfo.cardId);
                                    }


                                    // type must not be null, since Equals is called on it. "zimo"
                                    // marks a self-drawn skill win.
                                    bool lingjziMo = lingjiInfo.type.Equals("zimo");
                                    // fSeat is the local declared in the hu_pai section and is
                                    // reused here.
                                    fSeat = lingjiInfo.fromSeatIndex;
                                    fSeat = MonoSingleton<XLManager>.Instance.GetRealSeatId(fSeat);
                                    // WinCard runs two seconds later. huInfo, state and known
                                    // tiles below are updated at once.
                                    GameCommon.DelayExecute(2f, delegate
                                    {
                                        //灵机胡牌过后使听牌按钮和操作按钮消失
                                        WinCard(seatId, lingjiInfo.tile, lingjinName, lingjziMo, fSeat, 0, lingjiInfo.roleEffects);
                                    });


                                    // huInfo and state are set at once, two seconds before the
                                    // delayed WinCard runs.
                                    MonoSingleton<XLManager>.Instance.huInfo = lingjiInfo.huInfo;
                                    MonoSingleton<XLManager>.Instance.myState = XLTableState.S_SELECT;
                                    // As in hu_pai, only another seat's self-drawn tile is added
                                    // to the known tiles.
                                    if (seatId != 0 && lingjziMo)
                                    {
                                        MonoSingleton<XLManager>.Instance.StoreAllCardsInTable(lingjiInfo.tile);
                                    }
                                }
                                else
                                {
                                    // The skill-in-use display and the turn timer both use the
                                    // timeout from the package.
                                    SetPlayerLingjizhong(seatId, lingji.result.timeout);
                                    StartTimer(seatId, lingji.result.timeout);
                                    myOperator.SelfTrans.Find("dengdaizhong").GetComponent<SkeletonGraphic>().gameObject.SetActive(false);
                                }

                                break;
                            case "mana_list":
                                // This is a direct cast, so a registerObj of another type throws.
                                // A null result returns before any change.
                                TableCallLingjiManaPackage manPackage = (TableCallLingjiManaPackage)netpackage.registerObj;
                                XLLingjiMana manaInfo = manPackage.result;
                                if (manaInfo == null)
                                {
                                    return;
                                }
                                // The mana list is replaced as a whole, and the update event is
                                // sent only after it is stored.
                                MonoSingleton<XLManager>.Instance.lingjiManaList = manaInfo.manaList;
                                EventCenter.Instance.SendEvent(UIEventType.UI_LINGJI_UPDATE_LINGQI);
                                break;
                            case "auto_lingji_setting":
                                // This is a direct cast, so a registerObj of another type throws.
                                TableCallLingjiAutoPackage aPackage = (TableCallLingjiAutoPackage)netpackage.registerObj;
                                XLLingjiAutoInfo auto = aPackage.result;
                                // The setting is dropped when there is no result or no current
                                // skill info. Clearing lingjiInfo elsewhere therefore stops later
                                // settings from applying.
                                if (auto == null || MonoSingleton<XLManager>.Instance.lingjiInfo == null)
                                {
                                    return;
                                }
                                // Only the auto flag is changed on the current skill info.
                                if (MonoSingleton<XLManager>.Instance.lingjiInfo != null)
                                {
                                    MonoSingleton<XLManager>.Instance.lingjiInfo.auto = auto.auto;
                                }
                                break;
                            case "trustee":
                                // This is a direct cast, so a registerObj of another type throws.
                                TableCallTuoGuanPackage tuoPackage = (TableCallTuoGuanPackage)netpackage.registerObj;
                                XLTuoGuanInfo tuoInfo = tuoPackage.result;
                                seatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(tuoInfo.seatId);
                                // The converted view seat is written to the log at error level.
                                Debug.LogError(string.Format("收到托管消息 {0}", seatId));
                                // The operation and hint nodes are shown before the auto-play
                                // state is applied.
                                if (!myOperator.SelfTrans.Find("Op").gameObject.activeSelf)
                                {
                                    // The local operator must have children named "Op" and "Hint".
                                    // Hint is only turned on when Op was off.
                                    myOperator.SelfTrans.Find("Op").gameObject.SetActive(true);
                                    myOperator.SelfTrans.Find("Hint").gameObject.SetActive(true);
                                }

                                // SetTuoGuan receives the status and the view seat, not the server
                                // seat.
                                SetTuoGuan(tuoInfo.status, seatId);
                                break;
                            case "guo_pai":
                                // This is a direct cast, so a registerObj of another type throws.
                                TableCallGuoPaiPackage guopaiPackage = (TableCallGuoPaiPackage)netpackage.registerObj;
                                XLGuoPaiInfo guopaiInfo = guopaiPackage.result;
                                // A pass clears skill state. Only the local seat closes its
                                // buttons and win hint.
                                MonoSingleton<XLManager>.Instance.lingjiInfo = null;
                                seatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(guopaiInfo.seatId);
                                if (seatId == 0)
                                {
                                    myOperator.CloseAllButton();
                                    myOperator.CloseWinHint();
                                }
                                // Every pass, whichever seat made it, replaces huInfo with the
                                // package's value.
                                MonoSingleton<XLManager>.Instance.huInfo = guopaiInfo.huInfo;
                                break;
                            case "bankrupt":
                                // This is a direct cast, so a registerObj of another type throws.
                                XLBankruptInfo bankruptInfo = ((TableCallBankruptPackage)netpackage.registerObj).result;
                                //需要服务器2秒回调时间 表现提前调用
                                bankruptInfo.bankruptTimeOut = bankruptInfo.bankruptTimeOut - 1;
                                // The stored info holds the reduced timeout, the same value passed
                                // to each seat below.
                                MonoSingleton<XLManager>.Instance.bankruptInfo = bankruptInfo;
                                // These seat ids are passed on as received, not through
                                // GetRealSeatId.
                                foreach (int item in bankruptInfo.bankruptSeatIds)
                                {
                                    SetPlayerChongzhizhong(item, bankruptInfo.bankruptTimeOut);
                                }
                                //破产alltext独立播放
                                if (bankruptInfo.roleEffects != null && !string.IsNullOrEmpty(bankruptInfo.roleEffects.roleId))
                                {
                                    // The two effect keys are checked on their own and can both
                                    // play.
                                    if (bankruptInfo.roleEffects.effects.Contains("effects_defaultAll"))
                                    {
                                        // The two effect calls differ only in their third
                                        // argument, 1 here and 0 for "effects_default".
                                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(bankruptInfo.roleEffects.roleId, "killAct", 1, 1, "role");
                                    }

                                    if (bankruptInfo.roleEffects.effects.Contains("effects_default"))
                                    {
                                        MonoSingleton<RoleEffectManager>.Instance.ShowRoleEffect(bankruptInfo.roleEffects.roleId, "killAct", 0, 1, "role");

                                    }
                                }
                                break;
                            case "bankrupt_process":
                                // This is a direct cast, so a registerObj of another type throws.
                                // Its result must hold a player.
                                XLBankruptProcessPlayerInfo act = ((TableCallBankruptProcessPackage)netpackage.registerObj).result.player;
                                // Only state 0 (restored) and state 3 (given up) are handled.
                                // Other states change nothing.
                                switch (act.bankruptState)
                                {
                                    case 0:
                                        // A restored player gets its chips and golden bell count
                                        // passed with the seat id as received.
                                        SetPlayerNormal(act.seatId, act.userChips, act.goldenBellCount);
                                        break;
                                    case 3:
                                        SetPlayerRenshu(act.seatId);
                                        // A player who gives up is marked first, then
                                        // CheckWXJBCoin gets the same player info.
                                        CheckWXJBCoin(act);
                                        break;
                                }
                                break;
                            case "bankrupt_reset_time":
                                Debug.LogError("bankrupt_reset_time");
                                XLBankruptResetTimeInfo resetTimeInfo = ((TableCallBankruptResetTimePackage)netpackage.registerObj).result;
                                // The seat id is passed as received, as in the other bankruptcy
                                // cases.
                                SetPlayerZhifuzhong(resetTimeInfo.seatId, resetTimeInfo.chargingTimeOut);
                                break;
                            case "use_golden_bell":
                                XLUseGoldBellInfo bell = ((TableCallGoldBellPackage)netpackage.registerObj).result;
                                // The golden bell animation runs as a coroutine with the package
                                // result.
                                StartCoroutine(PlayGoldBellFullScreenAni(bell));
                                break;
                            case "auto_cuopai":
                                var autoCuopai =
                                    ((TableCallAutoNianpaiPackage)netpackage.registerObj).result;
                                // The panel's automatic nian runs whenever the panel is active,
                                // whatever seat the package names.
                                if (NianpaiPanel.gameObject.activeSelf)
                                {
                                    NianpaiPanel.gameObject.GetComponent<NianPai>().AutoNianPai();
                                }

                                // theSeatId is the view seat. Values 1, 2 and 3 are right, up and
                                // left.
                                var theSeatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(autoCuopai.seatId);
                                // The local seat (0) and any negative result stop here. Only other
                                // seats hide their nian area.
                                if (theSeatId <= 0)
                                {
                                    // This break leaves the switch section. Nothing else in the
                                    // handler runs for this package.
                                    break;
                                }

                                // A view seat above 3 matches no case and hides nothing.
                                switch (theSeatId)
                                {
                                    case 1:
                                        rightOperator.HideNianPaiRoot();
                                        break;
                                    case 2:
                                        upOperator.HideNianPaiRoot();
                                        break;
                                    case 3:
                                        leftOperator.HideNianPaiRoot();
                                        break;
                                }

                                break;
                            case "mo_qualetra":
                                {
                                    // This is a direct cast, so a registerObj of another type
                                    // throws. huInfo is replaced from it without any seat check.
                                    XLMoQualeTraInfo qualeTraInfo = ((TableCallMoQualeTraPackage)netpackage.registerObj).result;
                                    MonoSingleton<XLManager>.Instance.huInfo = qualeTraInfo.huInfo;
                                    // The remaining tile count is refreshed for every such draw.
                                    ShowCardNum(qualeTraInfo.tileRemainingCount);
                                    // duobaoCards are replaced only when cardType is 0.
                                    if (qualeTraInfo.cardType == 0)
                                    {
                                        MonoSingleton<XLManager>.Instance.duobaoCards = qualeTraInfo.duobaoCards;
                                    }
                                    // ShowZhuLuWujiang receives the whole draw info.
                                    ShowZhuLuWujiang(qualeTraInfo);
                                    int qualeTraSeatId = MonoSingleton<XLManager>.Instance.GetRealSeatId(qualeTraInfo.seatId);
                                    // The drawing seat's timer gets a fixed value instead of one
                                    // from the package.
                                    StartTimer(qualeTraSeatId, 15);
                                    // The local formation is always refreshed; another seat's only when that seat drew.
                                    MonoSingleton<XLManager>.Instance.SetZhuLuFormation(0, qualeTraInfo.myFormation);
                                    if (qualeTraSeatId != 0)
                                    {
                                        MonoSingleton<XLManager>.Instance.SetZhuLuFormation(qualeTraSeatId, qualeTraInfo.curSeatFormation);
                                    }
                                    break;
                                }
                            case "baihua_high_time":
                                {
                                    // The package's result is not used. Entering high time only
                                    // sets the flag and shows the effects two seconds later.
                                    _ = (netpackage.registerObj as TableCallBaihuaHightimePackage).result;
                                    MonoSingleton<XLManager>.Instance.inHighTime = true;
                                    // The callback ignores its argument. The two effects appear
                                    // two seconds after inHighTime is set, and play_over hides the
                                    // border effect only while the flag is still true.
                                    Timer.DelayCallBack(2f, c =>
                                    {
                                        ShowFirebiankuangEffect();
                                        ShowJueshengshikeEffect();
                                    });
                                    break;
                                }
                            case "qixingReviveCheck":
                                {
                                    // No package data is read. Receiving the action only triggers
                                    // the revive check message.
                                    MonoSingleton<XLManager>.Instance.SendReviveCheckMsg();
                                    break;
                                }
                        }

                        // This ends the "table_call" branch. An unknown outer name matches neither
                        // case and does nothing.
                        break;
                }
            }
        }
    }
}
