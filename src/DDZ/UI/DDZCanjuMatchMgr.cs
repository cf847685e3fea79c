/*
 * Singleton that carries the match traffic in both directions. Incoming messages on the "dizhu",
 * "room" and "table" routes all go into one queue. Update takes at most one message per frame, and
 * only while matchIsBackground is false. HandleMsg stores each payload in the matching property
 * and then opens or closes windows or raises EventCenter events. The Send methods build a package
 * with QMessageTools.GetBaseSendPackage and fill in ids. The table-level requests read
 * _curTableId, _curRoomId and _curUserId, and only a stage_start or egm_reconnect reply sets
 * those, so one of them must arrive before any table action is sent.
 */
using System.Collections.Generic;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuMatchMgr : MonoSingleton<DDZCanjuMatchMgr>
    {
        //退赛返回页面
        public CanjuLobbyReturnView returnView;
        /// <summary>
        /// Where the lobby detail view returns to. OpenMatchLobbyView stores the chosen value in
        /// returnView each time it opens that view.
        /// </summary>
        public enum CanjuLobbyReturnView
        {
            Lobby,
            Match,
        }
        
        /// <summary>
        /// Set by every enter_wait_table reply. The same case sets waitTableInfo to null, and a
        /// later wait_table_info reply refills it.
        /// </summary>
        public DDZEgmEnterWaitTableInfo enterWaitInfo;
        public DDZEgmWaitTableInfo waitTableInfo;

        /// <summary>
        /// While true, Update stops draining actionList. Messages keep piling up and are handled in
        /// arrival order once it turns false again.
        /// </summary>
        public bool matchIsBackground = false; //比赛时是否处于后台
        /// <summary>
        /// One-shot flag. The next sync_time reply raises UI_CANJU_MATCH_PAUSE_REFRESH_TIME and
        /// then resets it to false.
        /// </summary>
        public bool pauseRefreshTime = false;
        /// <summary>
        /// Set to false by stage_start and to true by egm_reconnect, so listeners can tell a fresh
        /// stage from a rebuilt one.
        /// </summary>
        public bool isReConnect = false; //是否重连；
        //开赛相关
        public bool MatchSwitch { get; set; }  //比赛开关
        public int CurMatchType { get; set; }  //当前比赛id
        public string CurMatchNameStr { get; set; }  //报名时记录当前报名比赛的名称
        public string CurMatchTurnStr { get; set; }  //当前比赛轮次
        public int CurMatchUpCount { get; set; }  //比赛出线轮次
        public string CurMatchFinishType { get; set; }  //比赛结束类型
        public long StopTimeSecond { get; set; } //暂停时间
        public List<DdzEgmRanksItem> RankList { get; set; } //实时排行

        /// <summary>
        /// Both collections are replaced, not cleared, on each wait_table_info reply. A seat list
        /// with the same userId twice keeps one dictionary entry but two list entries.
        /// </summary>
        public Dictionary<int, DDZEgmEnterUserInfo> UserInfos { get; private set; }
        public List<int> userIdList { get; private set; }

        //比赛相关
        public int _curRoomId { get; private set; }
        public int _curUserId { get; private set; }
        
        public long _curTableId { get; private set; }
        
        /// <summary>
        /// A different value from _curRoomId. It is set from the egm_fee reply before the entry
        /// dialog is shown.
        /// </summary>
        public int CurRoomId { get; set; }

        /// <summary>
        /// Holds the ts field of the latest sync_time reply.
        /// </summary>
        public int serverTime { get; set; }
        
        /// <summary>
        /// Only stage_start updates this, from stageInfo.stageId. egm_reconnect leaves the previous
        /// value in place.
        /// </summary>
        public int _curStageId { get; set; }

        //room ticket
        public DDZEgmRoomListInfo roomListInfo { get; set; }
        //stage go
        public DDZEgmDelayWaitTableInfo delayWaitInfo { get; set; }
        //table init
        public DDZEgmTableBaseInfo TableBaseInfo { get; set; }
        //stage start
        public DDZEgmTableStageInfo stageInfo { get; set; }
        public DDZEgmTableStateInfo stateInfo { get; set; }
        public DDZEgmTablePlayerInfo playerInfo { get; set; }
        public DDZEgmTablePlayerPokerInfo playerPokerInfo { get; set; }
        public List<DDZEgmTableMiniScoreInfo> miniScoreInfo { get; set; }
        /// <summary>
        /// Set by settle. On egm_reconnect it is replaced by a new object built from the table
        /// info.
        /// </summary>
        public DDZEgmRankInfo rankInfoPackage { get; set; }         //次轮开始结果返回
        /// <summary>
        /// Filled by RecvMsg_TableInfo_Handler and drained one item per Update frame, so a burst of
        /// five messages takes five frames to handle.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();
        //match info
        public DDZEgmRoomListDetailInfo detailInfo { get; set; }
        //match rule
        public DDZEgmRuleInfo ruleInfo { get; set; }
        /// <summary>
        /// Hooks the message routes as soon as the singleton initializes. UNRegisterMsg removes the
        /// same three subscriptions.
        /// </summary>
        protected override void Init()
        {
            RegisterMsgHandler();
        }

        //监听赛场消息接受
        public void RegisterMsgHandler()
        {
            // All three routes share one handler and one queue, so messages from different routes
            // keep their relative order.
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("room", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table", RecvMsg_TableInfo_Handler);
        }

        public void UNRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("room", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table", RecvMsg_TableInfo_Handler);
        }

        /// <summary>
        /// Only queues the message. The actual handling is deferred to Update on the main loop.
        /// </summary>
        public void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        void Update()
        {
            // The background check comes before dequeueing, so paused messages stay in the queue
            // rather than being dropped.
            if (actionList.Count > 0 && !matchIsBackground)
            {
                TMsgBody msg = actionList.Dequeue();
                HandleMsg(msg);
                // Raised after HandleMsg, so listeners of UI_CANJU_MATCH_UPDATE_HANDLE already see
                // the updated properties.
                EventCenter.Instance.SendEvent(UIEventType.UI_CANJU_MATCH_UPDATE_HANDLE, msg);
            }
        }

        //发送赛事列表
        public void SendMsgForMatchList()
        {
            // Carries no fields beyond the base package. The reply comes back as "match_list" and
            // goes to ParseRoomList.
            var params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("dizhu", "match_list");

            QMsgService.Instance.SendMsg(params_body);
        }
        
        //发送赛事详情
        public void SendMsgForMatchDetail()
        {
            // The egm_info reply fills detailInfo, and that value decides whether a later egm_rule
            // reply opens the rule window.
            var params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("dizhu", "egm_info");
            QMsgService.Instance.SendMsg(params_body);
        }

        //发送赛事规则
        public void SendMsgForMatchRule()
        {
            var params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("dizhu", "egm_rule");
            QMsgService.Instance.SendMsg(params_body);
        }


        //发送门票信息
        public void SendMsgForMatchTicket(int roomId)
        {
            // The reply arrives as "egm_fee" and is handled by ParseRoomTicketInfo, which shows
            // the entry dialog.
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("room", "egm_fee");
            (params_body.@params as DDZCanjuMatchVo).roomId = roomId;
            QMsgService.Instance.SendMsg(params_body);
        }

        //发送退赛匹配
        public void SendMsgForLeaveWaitTable(int roomId)
        {
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("room", "leave_wait_table");
            DDZCanjuMatchVo params_ = params_body.@params as DDZCanjuMatchVo;
            params_.roomId = roomId;
            // Takes the user id from UserData instead of _curUserId, so this request does not
            // depend on a stage having started.
            params_.userId = UserData.Instance.userId;
            QMsgService.Instance.SendMsg(params_body);
        }

        //发送出牌数据
        public void SendMsgForTableCard(List<int> cards)
        {
            // The cards list is sent as given, together with the three ids from the last
            // stage_start or egm_reconnect.
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchTableCardVo>("table", "play_card");
            DDZCanjuMatchTableCardVo params_ = params_body.@params as DDZCanjuMatchTableCardVo;
            params_.tableId = _curTableId;
            params_.roomId = _curRoomId;
            params_.userId = _curUserId;
            params_.cards = cards;
            QMsgService.Instance.SendMsg(params_body);
        }
        //重玩
        public void SendMsgForReplay()
        {
            // Like the other table requests, this sends zeros if no stage_start or egm_reconnect
            // reply has set the ids yet.
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("table", "reset_card");
            DDZCanjuMatchVo params_ = params_body.@params as DDZCanjuMatchVo;
            params_.tableId = _curTableId;
            params_.roomId = _curRoomId;
            params_.userId = _curUserId;
            QMsgService.Instance.SendMsg(params_body);
        }
        //使用带苟
        public void SendMsgUseMulti()
        {
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("table", "use_multi");
            DDZCanjuMatchVo params_ = params_body.@params as DDZCanjuMatchVo;
            params_.tableId = _curTableId;
            params_.roomId = _curRoomId;
            params_.userId = _curUserId;
            QMsgService.Instance.SendMsg(params_body);
        }
        
        //结束死局
        public void SendMsgConfirm_Dead_End()
        {
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("table", "confirm_dead_end");
            DDZCanjuMatchVo params_ = params_body.@params as DDZCanjuMatchVo;
            params_.tableId = _curTableId;
            params_.roomId = _curRoomId;
            params_.userId = _curUserId;
            QMsgService.Instance.SendMsg(params_body);
        }

        //让牌
        public void SendMsgGive_Up()
        {
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("table", "give_up");
            DDZCanjuMatchVo params_ = params_body.@params as DDZCanjuMatchVo;
            params_.tableId = _curTableId;
            params_.roomId = _curRoomId;
            params_.userId = _curUserId;
            QMsgService.Instance.SendMsg(params_body);
        }

        //退场
        public void SendQuit()
        {
            // Unlike the other table requests, quit and sync_time send only the table and room
            // ids, with no user id.
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("table", "quit");
            DDZCanjuMatchVo params_ = params_body.@params as DDZCanjuMatchVo;
            params_.tableId = _curTableId;
            params_.roomId = _curRoomId;
            QMsgService.Instance.SendMsg(params_body);
        }
        
        //发送刷新比赛时间
        public void SendMsgUpDateTime()
        {
            // The reply sets serverTime and also consumes the pauseRefreshTime flag.
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("table", "sync_time");
            DDZCanjuMatchVo params_ = params_body.@params as DDZCanjuMatchVo;
            params_.tableId = _curTableId;
            params_.roomId = _curRoomId;
            QMsgService.Instance.SendMsg(params_body);
        }

       

        //发送入场
        public void SendMsgForEnterMatch(int kindId, int roomId)
        {
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("room", "egm_enter");
            (params_body.@params as DDZCanjuMatchVo).roomId = roomId;
            QMsgService.Instance.SendMsg(params_body);
        }

        //发送准备开始
        public void SendMsgForReady(int kindId, int roomId)
        {
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("room", "egm_ready");
            (params_body.@params as DDZCanjuMatchVo).roomId = roomId;
            QMsgService.Instance.SendMsg(params_body);
        }

        //关卡信息
        public void SendMsgForStageInfo(int kindId, int roomId)
        {
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("room", "egm_table_stage");
            (params_body.@params as DDZCanjuMatchVo).roomId = roomId;
            QMsgService.Instance.SendMsg(params_body);
        }

        //选择关卡
        public void SendMsgForEnterStageTable(int kindId, int roomId, string levelId)
        {
            // The level id string is sent in the cardId field.
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchEnterTableVo>("room", "egm_table_choice");
            DDZCanjuMatchEnterTableVo params_ = params_body.@params as DDZCanjuMatchEnterTableVo;
            params_.roomId = roomId;
            params_.cardId = levelId;
            QMsgService.Instance.SendMsg(params_body);
        }

        //停止关卡
        public void SendMsgForStopTable(int kindId, int roomId)
        {
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("room", "egm_table_stop");
            (params_body.@params as DDZCanjuMatchVo).roomId = roomId;
            QMsgService.Instance.SendMsg(params_body);
        }
        
        //进入下个场
        public void SendMsgForNextStage()
        {
            // Uses _curRoomId from the last stage_start or egm_reconnect, not a caller-supplied
            // room.
            BaseNetSendPackage params_body = QMessageTools.GetBaseSendPackage<DDZCanjuMatchVo>("room", "egm_table_next_stage");
            (params_body.@params as DDZCanjuMatchVo).roomId = _curRoomId;
            QMsgService.Instance.SendMsg(params_body);
        }

        /// <summary>
        /// Dispatches on ActionName, and any name not listed is ignored. Each case casts
        /// registerObj to the package type it expects and reads its result.
        /// </summary>
        public void HandleMsg(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                //赛事列表
                case "match_list":
                    ParseRoomList(netpackage);
                    break;
                //赛事下门票
                case "egm_fee":
                    ParseRoomTicketInfo(netpackage);
                    break;
                //报名房间信息
                case "enter_wait_table":
                    // Clears the old seat data before taking the new enter result, so the waiting
                    // view cannot keep stale seats.
                    waitTableInfo = null;
                    enterWaitInfo = (netpackage.registerObj as DDZEgmEnterWaitTableInfoPackage).result;
                    if (enterWaitInfo == null) break;

                    // Code 0 opens the Ready4 view unless it is already active. Code 1 removes the
                    // detail view's mask and shows a tip. Code 2 asks DDZCanjuMgr for a heart
                    // request. Any other code does nothing.
                    if (enterWaitInfo.code == 0)
                    {
                        if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuMatchReady4>())
                        {
                            OpenMatchReady4View();
                        }
                    }
                    else if (enterWaitInfo.code == 1)
                    {
                        DDZCanjuMatchLobbyDetail match_detail_view = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<DDZCanjuMatchLobbyDetail>();
                        if (match_detail_view != null) match_detail_view.SetMaskShow(false);
                        //操作过于频繁，请稍后再试
                        GameCommon.ShowTips("操作过于频繁，请稍后再试");
                    }
                    else if (enterWaitInfo.code == 2)
                    {
                        MonoSingleton<DDZCanjuMgr>.Instance.SendReqGetHeart();
                    }
                    
                    break;
                //报名房间信息
                case "wait_table_info":
                    ParseRoomReadyInfo(netpackage);
                    break;
                //入场消息
                case "match_start":
                    // Tracking parameters are flat key/value pairs, so the array always has an
                    // even length.
                    string[] trackParams = new string[]
                    {
                       "param01","enter_room",
                       "param02","room",
                       "param03","success",
                    };
                    // The tracking event is sent before the null check, so it fires even when the
                    // payload has no result.
                    MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "CL_EGM", trackParams);
                    
                    delayWaitInfo = (netpackage.registerObj as DDZEgmDelayWaitTableInfoPackage).result;
                    if (delayWaitInfo == null) break;
                    // Passes only delayToTs to listeners. The full delayWaitInfo stays readable on
                    // this manager.
                    EventCenter.Instance.SendEvent(UIEventType.UI_CANJU_MATCH_START_DELAY, delayWaitInfo.delayToTs);
                    break;
                //桌子初始化信息
                case "stage_start":
                    // Copies each part of the table info into its own property, so views can read
                    // them without going through TableBaseInfo.
                    TableBaseInfo = (netpackage.registerObj as DDZEgmTableBaseInfoPackage).result;
                    if (TableBaseInfo == null) break;
                    isReConnect = false;
                    _curTableId = TableBaseInfo.tableId;
                    _curRoomId = TableBaseInfo.roomId;
                    _curUserId = TableBaseInfo.userId;
                    stageInfo = TableBaseInfo.stageInfo;
                    stateInfo = TableBaseInfo.stateInfo;
                    playerInfo = TableBaseInfo.playerInfo;
                    playerPokerInfo = TableBaseInfo.playerPokerInfo;
                    miniScoreInfo = TableBaseInfo.miniScoreBoard;
                    _curStageId = stageInfo.stageId;

                    // Closes any open between-stage result window before the new stage is shown.
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuMatchFinishOrder>();
                    //DDZ对局界面已打开
                    if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuMatchTable>())
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CANJU_MATCH_ENTER_NEXT);
                    }
                    else
                    {
                        OpenMatchTableView();
                    }

                    break;
                //结算结果返回
                case "settle":
                    rankInfoPackage = (netpackage.registerObj as DDZEgmRankInfoPackage).result;
                    if (rankInfoPackage == null) break;
                    // isMatchOver chooses between the final window and the between-stage window.
                    // UI_CANJU_MATCH_START_JIESUAN is raised in both cases.
                    if (rankInfoPackage.isMatchOver)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuMatchFinish>();
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuMatchFinishOrder>();
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_CANJU_MATCH_START_JIESUAN);
                    break;
                //奖励公告返回
                case "egm_reward":
                    DDZEgmRewardsInfo rewards = (netpackage.registerObj as DDZEgmRewardsInfoPackage).result;
                    // A null reward result or an empty reward list shows no popup.
                    if (rewards == null || rewards.rewards.Count <= 0) break;
                    List<RewardItem> rewardItems = new List<RewardItem>();
                    foreach (var reward in rewards.rewards)
                    {
                        var itemId = reward.itemId;
                        var path = reward.pic;
                        var desc = reward.desc;
                        var count = reward.count;
                        // Each server reward maps one-to-one to a RewardItem with the same id,
                        // picture, description and count.
                        rewardItems.Add(new RewardItem(itemId,path,desc,count));
                    }

                    UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems);

                    break;
                //重连界面重构信息返回
                case "egm_reconnect":
                    // rankInfoPackage and delayWaitInfo are replaced before the null check, so a
                    // null result still discards their previous values.
                    TableBaseInfo = (netpackage.registerObj as DDZEgmTableBaseInfoPackage).result;
                    //创建空对象
                    rankInfoPackage = new DDZEgmRankInfo();
                    delayWaitInfo = new DDZEgmDelayWaitTableInfo();
                    if (TableBaseInfo == null) break;
                    isReConnect = true;
                    _curTableId = TableBaseInfo.tableId;
                    _curRoomId = TableBaseInfo.roomId;
                    _curUserId = TableBaseInfo.userId;
                    stageInfo = TableBaseInfo.stageInfo;
                    stateInfo = TableBaseInfo.stateInfo;
                    playerInfo = TableBaseInfo.playerInfo;
                    playerPokerInfo = TableBaseInfo.playerPokerInfo;
                    miniScoreInfo = TableBaseInfo.miniScoreBoard;
                    // Rebuilds the rank info from the table snapshot, so the result windows read
                    // the same fields they would after a settle reply.
                    rankInfoPackage.scoreBoard = TableBaseInfo.scoreBoard;
                    rankInfoPackage.stateInfo = TableBaseInfo.stateInfo;
                    rankInfoPackage.isMatchOver = TableBaseInfo.isMatchOver;
                    delayWaitInfo.ruleText = TableBaseInfo.ruleText;
                    
                    // When stateId is 4, the same windows and event as settle are shown. Otherwise
                    // the flow matches stage_start.
                    if (stateInfo.stateId == 4)
                    {
                        if (rankInfoPackage.isMatchOver)
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuMatchFinish>();
                        }
                        else
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuMatchFinishOrder>();
                        }
                        EventCenter.Instance.SendEvent(UIEventType.UI_CANJU_MATCH_START_JIESUAN);
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZCanjuMatchFinishOrder>();
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuMatchTable>())
                        {
                            EventCenter.Instance.SendEvent(UIEventType.UI_CANJU_MATCH_ENTER_NEXT);
                        }
                        else
                        {
                            OpenMatchTableView();
                        }
                    }

                    break;
                //同步时间
                case "sync_time":
                    var syncTimeInfo = (netpackage.registerObj as DDZEgmSyncTimePackage).result;
                    serverTime = syncTimeInfo.ts;
                    // The pause refresh event fires at most once per pauseRefreshTime set, because
                    // the flag is reset right away.
                    if (pauseRefreshTime)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CANJU_MATCH_PAUSE_REFRESH_TIME);
                        pauseRefreshTime = false;
                    }
                    break;
                //赛事详细信息
                case "egm_info":
                    detailInfo = (netpackage.registerObj as DDZEgmRoomListDetailInfoPackage).result;
                    if (detailInfo == null) break;
                    EventCenter.Instance.SendEvent(UIEventType.UI_CANJU_MATCH_Detail, detailInfo);
                    break;
                case "egm_rule":
                    ruleInfo = (netpackage.registerObj as DDZEgmRuleInfoPackage).result;
                    // The rule window opens only if an egm_info reply has already set detailInfo.
                    // Otherwise ruleInfo is just stored.
                    if (detailInfo != null)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuMatchRule>();
                    }
                    break;
            }
        }

        private void ParseRoomList(TMsgBody netpackage)
        {
            // The stored value is overwritten even when it is null, but the event is raised only
            // for a non-null list.
            roomListInfo = (netpackage.registerObj as DDZEgmRoomListInfoPackage).result;
            if (roomListInfo != null)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CANJU_MATCH_ROOM_INFO_BACK, roomListInfo);
            }
        }
        
        private void ParseRoomTicketInfo(TMsgBody netpackage)
        {
            var feeInfo = (netpackage.registerObj as DDZEgmFeeInfoPackage).result;
            if (feeInfo != null)
            {
                // CurRoomId is recorded before the dialog, so it holds the last room asked about
                // even if the player cancels.
                CurRoomId = feeInfo.roomId;
                // can_enter is copied into a local, and the confirm callback uses that copy.
                bool canEnter = feeInfo.can_enter;
                // Cancel has no callback. Confirm either starts the quick-start flow or falls back
                // to a heart request.
                MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提示", feeInfo.msg, "取消", "确定",
                    null, () => {
                    if (canEnter)
                    {
                        // isQuickStart is set before the quick-start request is sent.
                        MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                        TableMsgSender.Instance.SendMsg_QuickStart(feeInfo.roomId, "", "end_game_match");

                        DDZCanjuMatchLobbyDetail match_detail_view =
                            MonoSingleton<DDZUIMgr>.Instance.GetWindowView<DDZCanjuMatchLobbyDetail>();
                        // Masks the detail view while the entry is pending. An enter_wait_table
                        // reply with code 1 removes this mask.
                        if (match_detail_view != null) match_detail_view.SetMaskShow(true);

                        //参数化
                        string[] trackParams = new string[]
                        {
                           "param01","click_expend",
                           "param02","egm_hall",
                           "param03","click",
                        };
                        //埋点
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "CL_EGM", trackParams);
                    }
                    else
                    {
                        // Runs only when the player confirms but the fee reply reported that entry
                        // is not possible.
                        MonoSingleton<DDZCanjuMgr>.Instance.SendReqGetHeart();
                    }
                });
            }
        }

        private void ParseRoomReadyInfo(TMsgBody netpackage)
        {
            waitTableInfo = (netpackage.registerObj as DDZEgmWaitTableInfoPackage).result;
            if (waitTableInfo != null)
            {
                // Each reply replaces both collections with new ones, so seats from earlier
                // replies are dropped.
                UserInfos = new Dictionary<int, DDZEgmEnterUserInfo>();
                userIdList = new List<int>();
                foreach (var item in waitTableInfo.seats)
                {
                    UserInfos[item.userId] = item;
                    userIdList.Add(item.userId);
                }

                // Opens the waiting view first and then raises the event, so a newly opened view
                // can receive the seat data.
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuMatchReady4>())
                {
                    OpenMatchReady4View();
                }

                EventCenter.Instance.SendEvent(UIEventType.UI_CANJU_MATCH_ENTER_INFO_BACK, waitTableInfo);
            }
        }

        public void OpenMatchLobbyView(CanjuLobbyReturnView returnView = CanjuLobbyReturnView.Lobby)
        {
            // Stores the return target before opening, so the opened view can read it at once.
            this.returnView = returnView;
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuMatchLobbyDetail>(view =>
            {
                // The detail request is sent from the open callback, so the reply's
                // UI_CANJU_MATCH_Detail event arrives after the view exists.
                SendMsgForMatchDetail();
            });
        }

        public void OpenMatchReady4View()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuMatchReady4>();
        }
        
        public void OpenMatchTableView(System.Action callBack = null)
        {
            // If the table view is already active, the callback runs at once and
            // UI_TABLE_ENTER_SCENE is not raised again.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZCanjuMatchTable>())
            {
                callBack?.Invoke();
            }
            else
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ENTER_SCENE);
                // Otherwise the scene event is raised first and the callback waits until the
                // window has opened.
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuMatchTable>(view =>
                {
                    callBack?.Invoke();
                });
            }
        }
        
        public void OpenMatchLevelSelView()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZCanjuMatchLevelSel>(view =>
            {
                // The stage info is requested only after the level select view has opened, so its
                // reply has a receiver. The request uses CurMatchType and _curRoomId.
                SendMsgForStageInfo(CurMatchType, _curRoomId);
            });
        }
        
        public void OpenMatchFinishView(int kindId) { }
    }
}
