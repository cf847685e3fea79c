/*
 * Runs the client side of three parallel guide activities (newcomer, advanced and excellent) over
 * the "dizhu" message module. Public Req* methods build a package for an action name and send it.
 * The server's reply arrives later in OnReceiveMsg, which routes on that same action name to a
 * handler. Info and task-info handlers replace the shared actInfo and taskInfo, while reward
 * handlers change those objects in place and raise UI events. All three activities write the same
 * two fields, so an info reply must arrive before point rewards and a task-info reply before task
 * rewards.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    ///	新手引导
    /// </summary>
    public class NewcomerGuideActMgr : Singleton<NewcomerGuideActMgr>
    {
        public string itemId = "newcomerGuide:exp";
        public string showType = "";// 类型：skypiea 卡普约
        /// <summary>
        /// Holds the latest successful info reply from any of the three activities. Point-reward
        /// and task-reward handlers change it in place, and it stays null until the first info
        /// reply is stored.
        /// </summary>
        public NewcomerGuideActInfo actInfo;
        /// <summary>
        /// Holds the latest successful task-list reply from any of the three activities.
        /// Task-reward handlers look tasks up in it and mark them claimed.
        /// </summary>
        public NewcomerGuideActTaskInfo taskInfo;

        // 注册监听游戏业务消息
        protected override void RegisterMsg()
        {
            // After the base registration, the manager subscribes to replies of the "dizhu"
            // module. Actions not listed in OnReceiveMsg fall through the switch, which has no
            // default, and are ignored.
            base.RegisterMsg();
            QMsgService.Instance.RegisterMsg("dizhu", OnReceiveMsg);
        }

        protected override void UnRegisterMsg()
        {
            base.UnRegisterMsg();
            // Removes the same handler that RegisterMsg added, so later "dizhu" replies no longer
            // reach this manager's state.
            QMsgService.Instance.UnregisterMsg("dizhu", OnReceiveMsg);
        }

        private void OnReceiveMsg(TMsgBody netpackage)
        {
            // A reply's action name equals the one its Req* method sent. For example,
            // ReqAdvancedGuideActTaskInfo sends "advancedGuideActTaskInfo", and the reply lands in
            // NewPlayerAdvancedGuideActTaskInfoHandler.
            string action = netpackage.ActionName;
            switch (action)
            {
                // 主界面
                case "newcomerGuideActInfo":
                    NewcomerGuideActInfoHandler(netpackage);
                    break;
                case "advancedGuideActInfo":
                    AdvancedGuideActInfoHandler(netpackage);
                    break;
                case "excellentGuideActInfo":
                    ExcellentGuideActInfoHandler(netpackage);
                    break;
                // 单个积分奖励
                case "newcomerGuideActPointReward":
                    NewcomerGuideActPointRewardHandler(netpackage);
                    break;
                case "advancedGuideActPointReward":
                    NewPlayerAdvancedGuideActPointRewardHandler(netpackage);
                    break;
                case "excellentGuideActPointReward":
                    NewPlayerExcellentGuideActPointRewardHandler(netpackage);
                    break;
                case "newcomerGuideActTaskInfo":
                    NewcomerGuideActTaskInfoHandler(netpackage);
                    break;
                case "newcomerGuideActTaskSingleReward":
                    NewcomerGuideActTaskSingleRewardHandler(netpackage);
                    break;
                // 信息界面
                case "advancedGuideActTaskInfo":
                    NewPlayerAdvancedGuideActTaskInfoHandler(netpackage);
                    break;
                case "advancedGuideActTaskSingleReward":
                    NewPlayerAdvancedGuideActTaskSingleRewardHandler(netpackage);
                    break;
                case "excellentGuideActTaskInfo":
                    NewPlayerExcellentGuideActTaskInfoHandler(netpackage);
                    break;
                case "excellentGuideActTaskSingleReward":
                    NewPlayerExcellentGuideActTaskSingleRewardHandler(netpackage);
                    break;
            }
        }

        // 主界面信息
        private void NewcomerGuideActInfoHandler(TMsgBody netpackage)
        {
            // registerObj is expected to hold the reply already read as the package type for this
            // action name; every handler below follows the same pattern with its own type.
            var package = netpackage.registerObj as NewcomerGuideActInfoPackage;
            var info = package.result;
            if (info.isOk)
            {
                // The reply is stored before the window opens, so actInfo already holds it when
                // the window is created. The advanced and excellent info handlers overwrite this
                // same field.
                actInfo = info;
                // A null or empty showType opens UINewcomerGuideActView; any other value opens
                // NewPlayerBookLiuMangXingView.
                if (string.IsNullOrEmpty(info.showType))
                {
                    DDZUIMgr.Instance.OpenWindow<UINewcomerGuideActView>();
                }
                else
                {
                    DDZUIMgr.Instance.OpenWindow<NewPlayerBookLiuMangXingView>();
                }
            }
            else
            {
                // On failure actInfo keeps its previous value, no window opens, and only the
                // server's message is shown.
                GameCommon.ShowTips(info.errMsg);
            }
        }

        // 主界面
        private void AdvancedGuideActInfoHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as NewPlayerAdvancedGuideActInfoPackage;
            var info = package.result;
            if (info.isOk)
            {
                // This is the same shared field the newcomer reply uses, so later reward handlers
                // act on this activity's data until another info reply replaces it.
                actInfo = info;
                DDZUIMgr.Instance.OpenWindow<NewPlayerBookFuXingView>();
            }
            else
            {
                GameCommon.ShowTips(info.errMsg);
            }
        }

        // 主界面
        private void ExcellentGuideActInfoHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as NewPlayerExcellentGuideActInfoPackage;
            var info = package.result;
            if (info.isOk)
            {
                // The excellent activity replaces actInfo the same way before its window opens.
                actInfo = info;
                DDZUIMgr.Instance.OpenWindow<NewPlayerBookDalleLorView>();
            }
            else
            {
                GameCommon.ShowTips(info.errMsg);
            }
        }

        // 单个积分奖励响应
        private void NewcomerGuideActPointRewardHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as NewcomerGuideActPointRewardPackage;
            var info = package.result;
            if (info.isOk)
            {
                // rewardId is used as a position in the rewards list, not matched against
                // NewcomerGuideActReward.id, so it must be a valid index into the list from the
                // latest info reply. For example, rewardId 2 marks the third entry. State 1 is
                // what this class writes for a claimed point reward.
                actInfo.rewards[info.rewardId].state = 1;

                // Listeners get the same rewardId so they can refresh that entry. A popup then
                // shows the granted items with a "确定" button.
                EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_ONPOINTREWARD, info.rewardId);
                UIRewardPopupsMgr.Instance.OpenWindowNormal(info.rewards, null, "确定", null, "", null, null);
            }
            else
            {
                GameCommon.ShowTips(info.errMsg);
            }
        }

        // 单个积分奖励响应
        private void NewPlayerAdvancedGuideActPointRewardHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as NewPlayerAdvancedGuideActPointRewardPackage;
            var info = package.result;
            if (info.isOk)
            {
                // This uses the same index-based update as the newcomer handler, applied to
                // whichever activity's info actInfo currently holds.
                actInfo.rewards[info.rewardId].state = 1;

                // The event type is the newcomer one, so listeners cannot tell the three
                // activities apart from the event alone.
                EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_ONPOINTREWARD, info.rewardId);
                UIRewardPopupsMgr.Instance.OpenWindowNormal(info.rewards, null, "确定", null, "", null, null);
            }
            else
            {
                GameCommon.ShowTips(info.errMsg);
            }
        }

        // 单个积分奖励响应
        private void NewPlayerExcellentGuideActPointRewardHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as NewPlayerExcellentGuideActPointRewardPackage;
            var info = package.result;
            if (info.isOk)
            {
                // This makes the same index-based state change, sends the same event and shows the
                // same popup as the other two point-reward handlers.
                actInfo.rewards[info.rewardId].state = 1;

                EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_ONPOINTREWARD, info.rewardId);
                UIRewardPopupsMgr.Instance.OpenWindowNormal(info.rewards, null, "确定", null, "", null, null);
            }
            else
            {
                GameCommon.ShowTips(info.errMsg);
            }
        }

        // 任务详情
        private void NewcomerGuideActTaskInfoHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as NewcomerGuideActTaskInfoPackage;
            var info = package.result;
            if (info.isOk)
            {
                // The whole task list is replaced, not merged, and UPDATETASK listeners then read
                // taskInfo afresh.
                taskInfo = info;
                EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_UPDATETASK);
            }
            else
            {
                GameCommon.ShowTips(info.errMsg);
            }
        }

        // 任务详情
        private void NewPlayerAdvancedGuideActTaskInfoHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as NewPlayerAdvancedGuideActTaskInfoPackage;
            var info = package.result;
            if (info.isOk)
            {
                // The advanced task list replaces the same shared taskInfo.
                taskInfo = info;
                EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_UPDATETASK);
            }
            else
            {
                GameCommon.ShowTips(info.errMsg);
            }
        }

        // 任务详情
        private void NewPlayerExcellentGuideActTaskInfoHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as NewPlayerExcellentGuideActTaskInfoPackage;
            var info = package.result;
            if (info.isOk)
            {
                // The excellent task list replaces the same shared taskInfo.
                taskInfo = info;
                EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_UPDATETASK);
            }
            else
            {
                GameCommon.ShowTips(info.errMsg);
            }
        }

        // 单个任务奖励响应
        private void NewcomerGuideActTaskSingleRewardHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as NewcomerGuideActTaskSingleRewardPackage;
            NewcomerGuideActTaskSingleReward result = package.result;
            if (result.isOk)
            {
                // A task is identified by the pair of taskId and subTaskId. If no task in the
                // current list matches, for instance after another task-info reply has replaced
                // taskInfo, the state change is skipped but points are still added.
                NewcomerGuideActTask task = taskInfo.tasks.Find(t => t.taskId == result.taskId && t.subTaskId == result.subTaskId);
                if (task != null)
                {
                    // The task is marked claimed (2) in place, so views reading taskInfo see it
                    // without a new task-info request.
                    task.state = 2;
                }
                long addExp = 0;
                if (result.rewards != null)
                {
                    foreach (RewardItem rewardItem in result.rewards)
                    {
                        // Any item whose id contains "exp" as a substring counts. With rewards
                        // {"newcomerGuide:exp", 30} and {"coin", 500}, addExp is 30, and points of
                        // 120 become 150.
                        if (rewardItem.itemId.Contains("exp"))
                        {
                            addExp += rewardItem.count;
                        }
                    }
                }
                // Points are updated locally, without a new info request. A null rewards list adds
                // 0.
                actInfo.points += addExp;
                // Listeners receive the whole reply, with taskId, subTaskId and rewards.
                EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_ONTASKREWARD, result);
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        // 单个任务
        private void NewPlayerAdvancedGuideActTaskSingleRewardHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as NewPlayerAdvancedGuideActTaskSingleRewardPackage;
            NewcomerGuideActTaskSingleReward result = package.result;
            if (result.isOk)
            {
                // This finds the task by the same taskId and subTaskId pair and marks it claimed,
                // as in the newcomer handler.
                NewcomerGuideActTask task = taskInfo.tasks.Find(t => t.taskId == result.taskId && t.subTaskId == result.subTaskId);
                if (task != null)
                {
                    task.state = 2;
                }
                long addExp = 0;
                if (result.rewards != null)
                {
                    foreach (RewardItem rewardItem in result.rewards)
                    {
                        if (rewardItem.itemId.Contains("exp"))
                        {
                            addExp += rewardItem.count;
                        }
                    }
                }
                // Experience from advanced task rewards goes into the same shared actInfo.points.
                actInfo.points += addExp;
                EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_ONTASKREWARD, result);
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        // 单个任务
        private void NewPlayerExcellentGuideActTaskSingleRewardHandler(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as NewPlayerExcellentGuideActTaskSingleRewardPackage;
            NewcomerGuideActTaskSingleReward result = package.result;
            if (result.isOk)
            {
                // This finds the task by the same taskId and subTaskId pair and marks it claimed,
                // as in the newcomer handler.
                NewcomerGuideActTask task = taskInfo.tasks.Find(t => t.taskId == result.taskId && t.subTaskId == result.subTaskId);
                if (task != null)
                {
                    task.state = 2;
                }
                long addExp = 0;
                if (result.rewards != null)
                {
                    foreach (RewardItem rewardItem in result.rewards)
                    {
                        if (rewardItem.itemId.Contains("exp"))
                        {
                            addExp += rewardItem.count;
                        }
                    }
                }
                // Experience from excellent task rewards goes into the same shared actInfo.points.
                actInfo.points += addExp;
                EventCenter.Instance.SendEvent(UIEventType.UI_NEWCOMERGUIDEACT_ONTASKREWARD, result);
            }
            else
            {
                GameCommon.ShowTips(result.errMsg);
            }
        }

        #region -----请求-----
        // 信息
        public void ReqNewcomerGuideActInfo()
        {
            // The info request carries no parameters. A successful reply stores actInfo and opens
            // a window in NewcomerGuideActInfoHandler.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "newcomerGuideActInfo");
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        // 积分奖励
        public void ReqNewcomerGuideActPointReward(int rewardId)
        {
            // The generic overload gives params as the requested Vo type, which is cast back to
            // set rewardId before sending. The reply echoes rewardId for the list update.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<NewcomerGuideActPointRewardVo>("dizhu", "newcomerGuideActPointReward");
            (baseNetSendPackage.@params as NewcomerGuideActPointRewardVo).rewardId = rewardId;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        // 任务列表
        public void ReqNewcomerGuideActTaskInfo(int day)
        {
            // day chooses which day's task list the server returns, and the reply replaces
            // taskInfo entirely.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<NewcomerGuideActTaskInfoVo>("dizhu", "newcomerGuideActTaskInfo");
            (baseNetSendPackage.@params as NewcomerGuideActTaskInfoVo).day = day;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        // 单个任务
        public void ReqNewcomerGuideActTaskSingleReward(int taskId, int subTaskId)
        {
            // The taskId and subTaskId pair sent here comes back in the reply and is used there to
            // find the task to mark claimed.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<NewcomerGuideActTaskSingleRewardVo>("dizhu", "newcomerGuideActTaskSingleReward");
            NewcomerGuideActTaskSingleRewardVo vo = baseNetSendPackage.@params as NewcomerGuideActTaskSingleRewardVo;
            vo.taskId = taskId;
            vo.subTaskId = subTaskId;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }



        // 信息
        public void ReqAdvancedGuideActInfo()
        {
            // This sends the advanced activity's info request, whose reply opens
            // NewPlayerBookFuXingView.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "advancedGuideActInfo");
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        // 积分奖励
        public void ReqAdvancedGuideActPointReward(int rewardId)
        {
            // The advanced and excellent requests reuse the newcomer parameter types; only the
            // action name differs.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<NewcomerGuideActPointRewardVo>("dizhu", "advancedGuideActPointReward");
            (baseNetSendPackage.@params as NewcomerGuideActPointRewardVo).rewardId = rewardId;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        // 任务列表
        public void ReqAdvancedGuideActTaskInfo(int day)
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<NewcomerGuideActTaskInfoVo>("dizhu", "advancedGuideActTaskInfo");
            (baseNetSendPackage.@params as NewcomerGuideActTaskInfoVo).day = day;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        // 单个任务
        public void ReqAdvancedGuideActTaskSingleReward(int taskId, int subTaskId)
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<NewcomerGuideActTaskSingleRewardVo>("dizhu", "advancedGuideActTaskSingleReward");
            NewcomerGuideActTaskSingleRewardVo vo = baseNetSendPackage.@params as NewcomerGuideActTaskSingleRewardVo;
            vo.taskId = taskId;
            vo.subTaskId = subTaskId;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        // 信息
        public void ReqExcellentGuideActInfo()
        {
            // This sends the excellent activity's info request, whose reply opens
            // NewPlayerBookDalleLorView.
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "excellentGuideActInfo");
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        // 积分奖励
        public void ReqExcellentGuideActPointReward(int rewardId)
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<NewcomerGuideActPointRewardVo>("dizhu", "excellentGuideActPointReward");
            (baseNetSendPackage.@params as NewcomerGuideActPointRewardVo).rewardId = rewardId;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        // 任务列表
        public void ReqExcellentGuideActTaskInfo(int day)
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<NewcomerGuideActTaskInfoVo>("dizhu", "excellentGuideActTaskInfo");
            (baseNetSendPackage.@params as NewcomerGuideActTaskInfoVo).day = day;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        // 单个任务
        public void ReqExcellentGuideActTaskSingleReward(int taskId, int subTaskId)
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage<NewcomerGuideActTaskSingleRewardVo>("dizhu", "excellentGuideActTaskSingleReward");
            NewcomerGuideActTaskSingleRewardVo vo = baseNetSendPackage.@params as NewcomerGuideActTaskSingleRewardVo;
            vo.taskId = taskId;
            vo.subTaskId = subTaskId;
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }
        #endregion

        /// <summary>
        /// This only sends the request. The window opens when a successful reply reaches the info
        /// handler; on failure only a tip is shown.
        /// </summary>
        public void OpenView()
        {
            ReqNewcomerGuideActInfo();
        }

        /// <summary>
        /// This opens the advanced view indirectly, through the info request and its reply.
        /// </summary>
        public void OpenAdvancedView()
        {
            ReqAdvancedGuideActInfo();
        }

        /// <summary>
        /// This opens the excellent view indirectly, through the info request and its reply.
        /// </summary>
        public void OpenExcellentView()
        {
            ReqExcellentGuideActInfo();
        }
    }
}
