/*
 * Keeps the client's copy of the current team and exchanges team requests and replies with the
 * server over the "room" message channel. Init registers OnReceiveMsg, which dispatches on
 * ActionName to one handler per action. Successful handlers mostly replace currTeamInfo with the
 * server's teamInfo, raise an EventCenter event so the UI can refresh, and show any tips. Failures
 * go to TeamupErrorHandler or to a plain error tip. The Send methods only build and send a
 * request, and the outcome arrives later through OnReceiveMsg. An unready reply records a
 * timestamp and a cooldown that CanReady checks before the player may ready again.
 */
using System;

namespace DDZ
{
    public class GuanEggTeamupMgr : Singleton<GuanEggTeamupMgr>
    {
        /// <summary>
        /// Replaced as a whole by successful replies and by UpdateTeamInfoOnReconnect. It can be
        /// null after a leave, kickout or info reply, which is why those handlers test it for null.
        /// </summary>
        public GuanEggTeamInfo currTeamInfo { get; private set; }

        /// <summary>
        /// 最近退出倒计时的时间点
        /// </summary>
        private long lastUnreadyTime = 0;
        /// <summary>
        /// 剩余取消倒计时
        /// </summary>
        private int nextReadySpan = 0;

        protected override void Init()
        {
            base.Init();
            // Registering here is what lets replies to the Send methods below reach OnReceiveMsg.
            RegisterMsg();
        }

        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("room", OnReceiveMsg);
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("room", OnReceiveMsg);
        }

        private void OnReceiveMsg(TMsgBody netpackage)
        {
            // Action names not listed in these cases are ignored without any feedback.
            switch (netpackage.ActionName)
            {
                case "team_create":
                    TeamCreateMessageHandler(netpackage);
                    break;
                case "team_join":
                    TeamJoinMessageHandler(netpackage);
                    break;
                case "team_ready":
                    TeamReadyMessageHandler(netpackage);
                    break;
                case "team_unready":
                    TeamUnReadyMessageHandler(netpackage);
                    break;
                case "team_start":
                    TeamStartMessageHandler(netpackage);
                    break;
                case "team_leave":
                    TeamLeaveMessageHandler(netpackage);
                    break;
                case "team_kickout":
                    TeamKickoutMessageHandler(netpackage);
                    break;
                case "team_info":
                    TeamInfoMessageHandler(netpackage);
                    break;
                case "team_chat":
                    TeamChatMessageHandler(netpackage);
                    break;
                case "team_single_match":
                    TeamSingleMatchMessageHandler(netpackage);
                    break;
                case "team_check_user_state":
                    TeamCheckUserStateMessageHandler(netpackage);
                    break;
                case "team_matching_back":
                    TeamMatchingBackMessageHandler(netpackage);
                    break;
            }
        }

        private void TeamCreateMessageHandler(TMsgBody netpackage)
        {
            // registerObj must be the package type for this action. Otherwise the as-cast yields
            // null and reading .result throws.
            var result = ((netpackage.registerObj as GuanEggTeamCreatePackage).result);
            if (result.errCode == 0)
            {
                this.currTeamInfo = result.teamInfo;
                // Create and join both raise TEAMUP_TEAM_JOINED, while ready and unready raise
                // TEAMUP_TEAM_INFO_UPDATE.
                EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_TEAM_JOINED);

                if (!string.IsNullOrEmpty(result.tips))
                {
                    GameCommon.ShowTips(result.tips);
                }
            }
            else
            {
                TeamupErrorHandler(result);
            }
        }

        private void TeamJoinMessageHandler(TMsgBody netpackage)
        {
            var result = ((netpackage.registerObj as GuanEggTeamJoinPackage).result);
            if (result.errCode == 0)
            {
                this.currTeamInfo = result.teamInfo;
                EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_TEAM_JOINED);

                if (!string.IsNullOrEmpty(result.tips))
                {
                    GameCommon.ShowTips(result.tips);
                }
            }
            else
            {
                TeamupErrorHandler(result);
            }
        }

        private void TeamReadyMessageHandler(TMsgBody netpackage)
        {
            var result = ((netpackage.registerObj as GuanEggTeamReadyPackage).result);
            if (result.errCode == 0)
            {
                this.currTeamInfo = result.teamInfo;
                EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_TEAM_INFO_UPDATE);

                if (!string.IsNullOrEmpty(result.tips))
                {
                    GameCommon.ShowTips(result.tips);
                }
            }
            else
            {
                TeamupErrorHandler(result);
            }
        }
        private void TeamUnReadyMessageHandler(TMsgBody netpackage)
        {
            var result = ((netpackage.registerObj as GuanEggTeamUnreadyPackage).result);
            if (result.errCode == 0)
            {
                this.currTeamInfo = result.teamInfo;

                lastUnreadyTime = DateTime.UtcNow.Ticks;
                // Only this user's own leftReadySeconds is kept. If the user is not found in
                // teamList, nextReadySpan keeps its earlier value.
                foreach (var mate in result.teamInfo.teamList)
                {
                    if(mate.userId == UserData.Instance.userId)
                    {
                        nextReadySpan = mate.leftReadySeconds;
                        break;
                    }
                }

                EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_TEAM_INFO_UPDATE);

                if (!string.IsNullOrEmpty(result.tips))
                {
                    GameCommon.ShowTips(result.tips);
                }
            }
        }

        private void TeamStartMessageHandler(TMsgBody netpackage)
        {
            var result = ((netpackage.registerObj as GuanEggTeamStartPackage).result);
        }
        private void TeamLeaveMessageHandler(TMsgBody netpackage)
        {
            var result = ((netpackage.registerObj as GuanEggTeamLeavePackage).result);
            if (result.errCode == 0)
            {
                this.currTeamInfo = result.teamInfo;
                // The team counts as still present for this client only when the reply has members
                // and the first entry is this user. A null team, an empty list, or another user in
                // the first slot raises TEAMUP_TEAM_NOT_EXIST instead. Errors here show only
                // errMsg and skip TeamupErrorHandler.
                if(currTeamInfo != null && currTeamInfo.teamList != null && currTeamInfo.teamList.Count > 0 && currTeamInfo.teamList[0].userId == UserData.Instance.userId)
                {
                    EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_TEAM_INFO_UPDATE);
                }
                else
                {
                    EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_TEAM_NOT_EXIST);
                }

                if (!string.IsNullOrEmpty(result.tips))
                {
                    GameCommon.ShowTips(result.tips);
                }
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }
        private void TeamKickoutMessageHandler(TMsgBody netpackage)
        {
            var result = ((netpackage.registerObj as GuanEggTeamKickoutPackage).result);
            if (result.errCode == 0)
            {
                this.currTeamInfo = result.teamInfo;
                // Same rule as a leave reply: the UI refreshes only when this user is the first
                // entry, and any other outcome is reported as the team no longer existing.
                if (currTeamInfo != null && currTeamInfo.teamList != null && currTeamInfo.teamList.Count > 0 && currTeamInfo.teamList[0].userId == UserData.Instance.userId)
                {
                    EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_TEAM_INFO_UPDATE);
                }
                else
                {
                    EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_TEAM_NOT_EXIST);
                }

                if (!string.IsNullOrEmpty(result.tips))
                {
                    GameCommon.ShowTips(result.tips);
                }
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }
        private void TeamInfoMessageHandler(TMsgBody netpackage)
        {
            var result = ((netpackage.registerObj as GuanEggInitiativeTeamInfoPackage).result);
            if (result.errCode == 0)
            {
                this.currTeamInfo = result.teamInfo;
                // Unlike leave and kickout, any non-empty team counts as existing here, whoever is
                // in the first slot. A non-zero errCode is ignored without a tip.
                if (currTeamInfo == null || currTeamInfo.teamList == null || currTeamInfo.teamList.Count == 0)
                {
                    EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_TEAM_NOT_EXIST);
                }
                else
                {
                    EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_TEAM_INFO_UPDATE);
                }

                if (!string.IsNullOrEmpty(result.tips))
                {
                    GameCommon.ShowTips(result.tips);
                }
            }
        }
        private void TeamChatMessageHandler(TMsgBody netpackage)
        {
            var result = ((netpackage.registerObj as GuanEggTeamChatPackage).result);
            if (result.errCode == 0)
            {
                // Chat does not change currTeamInfo. The whole result is passed as the event
                // argument so listeners can read the chat data themselves.
                EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_CHAT, result);
            }
        }
        private void TeamSingleMatchMessageHandler(TMsgBody netpackage)
        {
            var result = ((netpackage.registerObj as GuanEggTeamSingleMatchPackage).result);
            if (result.errCode == 0)
            {
                this.currTeamInfo = result.teamInfo;
                // Single-match and check-user-state replies both raise TEAMUP_TEAMMATE_MATCH. Only
                // this handler shows tips or routes errors to TeamupErrorHandler.
                EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_TEAMMATE_MATCH);

                if (!string.IsNullOrEmpty(result.tips))
                {
                    GameCommon.ShowTips(result.tips);
                }
            }
            else
            {
                TeamupErrorHandler(result);
            }
        }
        private void TeamCheckUserStateMessageHandler(TMsgBody netpackage)
        {
            var result = ((netpackage.registerObj as GuanEggTeamCheckUserStatePackage).result);
            if(result.errCode == 0)
            {
                this.currTeamInfo = result.teamInfo;
                EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_TEAMMATE_MATCH);
            }
        }
        private void TeamMatchingBackMessageHandler(TMsgBody netpackage)
        {
            var result = ((netpackage.registerObj as GuanEggTeamMatchingBackPackage).result);
            if (result.errCode == 0)
            {
                this.currTeamInfo = result.teamInfo;
                // A matching-back reply updates the team and raises TEAMUP_CANCEL_MATCH, and
                // failures are ignored.
                EventCenter.Instance.SendEvent(DDZEvents.TEAMUP_CANCEL_MATCH);
            }
        }

        /// <summary>
        /// 组队出错的处理
        /// </summary>
        private void TeamupErrorHandler(GuanEggTeamupResult result)
        {
            // Only one path is taken, in this order: a quick-start bundle, then a guide room, then
            // a plain tip. The bundle is stored on both UIQuickStartGiftMgr and PochanMgr before
            // the window opens. In the fallback, errCode 5 with errMsg "x" shows "5: x".
            if(result.quickstartBundle != null)
            {
                MonoSingleton<UI.UIQuickStartGiftMgr>.Instance.quickStartBundle = result.quickstartBundle;
                Singleton<PochanMgr>.Instance.quickStartBundle = result.quickstartBundle;
                MonoSingleton<UI.UIQuickStartGiftMgr>.Instance.OpenWindow(null);
            }
            else if (result.guideRoom != null)
            {
                MonoSingleton<QuickStartResPopupMgr>.Instance.GuideRoom(result.guideRoom);
            }
            else
            {
                GameCommon.ShowTips($"{result.errCode}: {result.errMsg}");
            }
        }

        #region send msg

        public void SendGuanEggTeamCreateVo(int roomId)
        {
            // Every Send method follows this pattern: GetBaseSendPackage creates a package whose
            // params object has the given type, the fields are set on that object, and then it is
            // sent. The reply is handled later by the handler for the same action name.
            var packageBase = QMessageTools.GetBaseSendPackage<GuanEggTeamCreateSendVo>("room", "team_create");
            var msg = packageBase.@params as GuanEggTeamCreateSendVo;
            msg.roomId = roomId;
            QMsgService.Instance.SendMsg(packageBase);
        }

        public void SendGuanEggTeamJoinVo(int roomId, string teamId)
        {
            var packageBase = QMessageTools.GetBaseSendPackage<GuanEggTeamJoinSendVo>("room", "team_join");
            var msg = packageBase.@params as GuanEggTeamJoinSendVo;
            msg.roomId = roomId;
            msg.teamId = teamId;
            QMsgService.Instance.SendMsg(packageBase);
        }

        public void SendGuanEggTeamReadyVo(int roomId)
        {
            var packageBase = QMessageTools.GetBaseSendPackage<GuanEggTeamReadySendVo>("room", "team_ready");
            var msg = packageBase.@params as GuanEggTeamReadySendVo;
            msg.roomId = roomId;
            QMsgService.Instance.SendMsg(packageBase);
        }

        public void SendGuanEggTeamUnreadyVo(int roomId)
        {
            var packageBase = QMessageTools.GetBaseSendPackage<GuanEggTeamUnreadySendVo>("room", "team_unready");
            var msg = packageBase.@params as GuanEggTeamUnreadySendVo;
            msg.roomId = roomId;
            QMsgService.Instance.SendMsg(packageBase);
        }

        public void SendGuanEggTeamStartVo(int roomId, string teamId)
        {
            var packageBase = QMessageTools.GetBaseSendPackage<GuanEggTeamStartSendVo>("room", "team_start");
            var msg = packageBase.@params as GuanEggTeamStartSendVo;
            msg.roomId = roomId;
            msg.teamId = teamId;
            QMsgService.Instance.SendMsg(packageBase);
        }

        public void SendGuanEggTeamLeaveVo(int roomId, string teamId)
        {
            var packageBase = QMessageTools.GetBaseSendPackage<GuanEggTeamLeaveSendVo>("room", "team_leave");
            var msg = packageBase.@params as GuanEggTeamLeaveSendVo;
            msg.roomId = roomId;
            msg.teamId = teamId;
            QMsgService.Instance.SendMsg(packageBase);
        }

        public void SendGuanEggTeamKickoutVo(int roomId, string teamId, int teammateId)
        {
            var packageBase = QMessageTools.GetBaseSendPackage<GuanEggTeamKickoutSendVo>("room", "team_kickout");
            var msg = packageBase.@params as GuanEggTeamKickoutSendVo;
            msg.roomId = roomId;
            msg.teamId = teamId;
            msg.teammateId = teammateId;
            QMsgService.Instance.SendMsg(packageBase);
        }

        public void SendGuanEggTeamChatVo(int roomId, int msgId)
        {
            var packageBase = QMessageTools.GetBaseSendPackage<GuanEggTeamChatSendVo>("room", "team_chat");
            var msg = packageBase.@params as GuanEggTeamChatSendVo;
            msg.roomId = roomId;
            msg.msgId = msgId;
            QMsgService.Instance.SendMsg(packageBase);
        }
        public void SendGuanEggTeamSingleMatchVo(int roomId)
        {
            var packageBase = QMessageTools.GetBaseSendPackage<GuanEggTeamSingleMatchSendVo>("room", "team_single_match");
            var msg = packageBase.@params as GuanEggTeamSingleMatchSendVo;
            msg.roomId = roomId;
            QMsgService.Instance.SendMsg(packageBase);
        }

        public void SendGuanEggTeamCheckUserStateVo(int roomId)
        {
            var packageBase = QMessageTools.GetBaseSendPackage<GuanEggTeamCheckUserStateSendVo>("room", "team_check_user_state");
            var msg = packageBase.@params as GuanEggTeamCheckUserStateSendVo;
            msg.roomId = roomId;
            QMsgService.Instance.SendMsg(packageBase);
        }
        
        public void SendGuanEggTeamMatchingBackVo(int roomId)
        {
            var packageBase = QMessageTools.GetBaseSendPackage<GuanEggTeamMatchingBackSendVo>("room", "team_matching_back");
            var msg = packageBase.@params as GuanEggTeamMatchingBackSendVo;
            msg.roomId = roomId;
            QMsgService.Instance.SendMsg(packageBase);
        }
        #endregion

        /// <summary>
        /// Sets the team directly, without raising events or showing tips, so any UI refresh is
        /// left to the caller.
        /// </summary>
        public void UpdateTeamInfoOnReconnect(GuanEggTeamInfo info)
        {
            this.currTeamInfo = info;
        }

        /// <summary>
        /// 获取当前是否可以准备，倒计时中返回剩余秒数
        /// </summary>
        public bool CanReady(out int leftReadySecond)
        {
            if(nextReadySpan > 0)
            {
                // Integer division truncates, so 9.9 s counts as 9 and the remaining seconds round
                // up from the player's view.
                int spanSecond = (int)((DateTime.UtcNow.Ticks - lastUnreadyTime) / TimeSpan.TicksPerSecond);
                if (spanSecond < nextReadySpan)
                {
                    leftReadySecond = nextReadySpan - spanSecond;
                    return false;
                }
                else
                {
                    nextReadySpan = 0;
                }
            }
            leftReadySecond = 0;
            return true;
        }
    }
}
