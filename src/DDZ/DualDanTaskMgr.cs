/*
 * Keeps a client copy of the battle-pass tasks from the "dizhu" channel: tasks grouped by task id,
 * plus fireworkCount and leftTime. An info reply rebuilds the list from scratch by grouping flat
 * subtask entries by taskId, and marks a group finished when every subtask state is 2 or more.
 * Single and all-reward replies update subtask states locally, show a popup and add to
 * fireworkCount. They then re-request info and refresh FireBattlePassMgr, so the local estimates
 * are replaced by server data. A single-claim reply depends on the ids that
 * SendDualDanTaskSingleRewardVo stored before sending.
 */
using System.Collections.Generic;
using DDZ.UI;
using EvmeTia;
using UnityEngine;

namespace DDZ
{
    public class DualDanTaskMgr : Singleton<DualDanTaskMgr>
    {
        /// <summary>
        /// Holds one task id and its subtasks in the order the server sent them. Within one list,
        /// finished is only ever set to true; it returns to false only when an info reply rebuilds
        /// the list.
        /// </summary>
        public class TaskItem
        {
            public int taskId;
            public List<DualDanDailyTask> subTasks = new List<DualDanDailyTask>();
            public bool finished;
        }
        public List<TaskItem> tasks = new List<TaskItem>();
        public long fireworkCount;
        public int leftTime;

        /// <summary>
        /// These are the ids from the last single-claim request. The reply does not carry them, so
        /// the handler uses them to find the subtask to mark. Sending a second claim before the
        /// first reply arrives overwrites them.
        /// </summary>
        private int claimedTaskId;
        private int claimedSubTaskId;
        
        protected override void Init()
        {
            base.Init();
            RegisterMsg();
        }

        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", OnReceiveMsg);
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", OnReceiveMsg);
        }

        private void OnReceiveMsg(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "acBattlePassTaskInfo":
                    DualDanTaskInfo dualDanTaskInfo = (netpackage.registerObj as DualDanTaskInfoPackage).result;
                    //大小段任务
                    {
                        // The list is cleared before it is rebuilt, so tasks missing from this
                        // reply disappear. With null or empty dailyTasks the list stays empty, but
                        // fireworkCount and leftTime are still updated.
                        tasks.Clear();
                        if (dualDanTaskInfo.dailyTasks != null && dualDanTaskInfo.dailyTasks.Count > 0)
                        {
                            foreach (DualDanDailyTask task in dualDanTaskInfo.dailyTasks)
                            {
                                // Entries are grouped in first-seen order. For example, entries
                                // (task 5, sub 1), (task 7, sub 1), (task 5, sub 2) give task 5
                                // with two subtasks followed by task 7 with one.
                                var newTask = tasks.Find(i => i.taskId == task.taskId);
                                if (newTask == null)
                                {
                                    newTask = new TaskItem();
                                    newTask.taskId = task.taskId;
                                    tasks.Add(newTask);
                                }
                                newTask.subTasks.Add(task);
                            }

                            for (int i = 0; i < tasks.Count; i++)
                            {
                                bool finish = true;
                                foreach (var j in tasks[i].subTasks)
                                {
                                    // Any state below 2 counts as unfinished. States [2, 1] leave
                                    // the group unfinished, while [2, 3] mark it finished.
                                    if (j.state < 2)
                                    {
                                        finish = false;
                                        break;
                                    }
                                }

                                if (finish)
                                {
                                    tasks[i].finished = true;
                                }
                            }
                        }
                        fireworkCount = dualDanTaskInfo.fireworkCount;
                        leftTime = dualDanTaskInfo.leftTime;
                    }

                    // Any open UIModeView is closed before the event, so the pass UI refreshes
                    // with the rebuilt list.
                    if (DDZUIMgr.Instance.GetWindowActive<UIModeView>())
                    {
                        DDZUIMgr.Instance.CloseWindow<UIModeView>(false, null);
                    }
                    EventCenter.Instance.SendEvent(EventID.EVENT_PASSUI_ADDREWARD);
                    break;
                case "acBattlePassTaskSingleReward":
                    DualDanTaskSingleReward reward = (netpackage.registerObj as DualDanTaskSingleRewardPackage).result;
                    if (reward.isOk)
                    {
                        // Only the subtask recorded by the last claim request is set to state 2,
                        // and only after the server reports success.
                        tasks.Find(i => i.taskId == claimedTaskId).subTasks.Find(i => i.subTaskId == claimedSubTaskId).state = 2;
                        // Every group is re-checked, not just the claimed one, with the same rule
                        // as the info reply.
                        for (int i = 0; i < tasks.Count; i++)
                        {
                            bool finish = true;
                            foreach (var j in tasks[i].subTasks)
                            {
                                if (j.state < 2)
                                {
                                    finish = false;
                                    break;
                                }
                            }

                            if (finish)
                            {
                                tasks[i].finished = true;
                            }
                        }

                        List<RewardItem> rewardItems = new List<RewardItem>();
                        foreach (var i in reward.rewards)
                        {
                            rewardItems.Add(new RewardItem(i.itemId, i.count, "",0));
                        }
                        Singleton<DualDanMainMgr>.Instance.OpenRewardPopup(rewardItems, null, 3f);

                        // Only the first reward's count is added here. The info request that
                        // follows brings back the server's own total.
                        fireworkCount += reward.rewards[0].count;
                        
                        //请求任务数据，同步烟花数目
                        SendDualDanTaskInfoVo();
                        
                        //刷新FireBP的任务
                        MonoSingleton<FireBattlePassMgr>.Instance.SendReqFireBattlePassInfo();
                    }
                    else
                    {
                        GameCommon.ShowTips(reward.errMsg);
                    }

                    break;
                case "acBattlePassTaskAllReward":
                    DualDanTaskAllReward rewardAll = (netpackage.registerObj as DualDanTaskAllRewardPackage).result;
                    if (rewardAll.isOk)
                    {
                        // Claim-all promotes every state-1 subtask to 2 and leaves lower states
                        // alone. There is no break, so every subtask in a group is visited. For
                        // example, [1, 0] becomes [2, 0] and stays unfinished, while [1, 2]
                        // becomes [2, 2] and is marked finished.
                        for (int i = 0; i < tasks.Count; i++)
                        {
                            bool finish = true;
                            foreach (var j in tasks[i].subTasks)
                            {
                                if (j.state == 1)
                                {
                                    j.state = 2;
                                }
                                if (j.state < 2)
                                {
                                    finish = false;
                                }
                            }

                            if (finish)
                            {
                                tasks[i].finished = true;
                            }
                        }
                        List<RewardItem> rewardItems = new List<RewardItem>();
                        foreach (var i in rewardAll.rewards)
                        {
                            rewardItems.Add(new RewardItem(i.itemId, i.count, "", 0));
                            // Unlike the single claim, every reward's count is added to
                            // fireworkCount.
                            fireworkCount += i.count;
                        }
                        Singleton<DualDanMainMgr>.Instance.OpenRewardPopup(rewardItems, null, 3f);
                        
                        //请求任务数据，同步烟花数目
                        SendDualDanTaskInfoVo();
                        
                        //刷新FireBP的任务
                        MonoSingleton<FireBattlePassMgr>.Instance.SendReqFireBattlePassInfo();
                        
                        //埋点: 全部领取
                        string[] cparams = { "card1", "battle_pass", "card2", "all_tasks" };
                        // The analytics event is sent only after a successful claim-all, with
                        // paired key/value strings.
                        GAManager.Instance.track(GAManager.EventType.game, "activity_collection", cparams);
                    }
                    else
                    {
                        GameCommon.ShowTips(rewardAll.errMsg);
                    }

                    break;
            }
        }
        #region 请求相关
        /// <summary>
        /// 行动派-任务-获取大小段任务信息
        /// </summary>
        public void SendDualDanTaskInfoVo()
        {
            // DualDanTaskSingleRewardSendVo is used only as the params type; none of its fields
            // are set for this action.
            var sendVo = QMessageTools.GetBaseSendPackage<DualDanTaskSingleRewardSendVo>("dizhu", "acBattlePassTaskInfo");
            var param = sendVo.@params as DualDanTaskSingleRewardSendVo;
            QMsgService.Instance.SendMsg(sendVo);
        }
        
        /// <summary>
        /// 行动派-任务-领取大小段任务奖励
        /// </summary>
        public void SendDualDanTaskSingleRewardVo(int taskId, int subTaskId)
        {
            // The ids are stored before sending, because the success reply is matched against
            // them.
            claimedTaskId = taskId;
            claimedSubTaskId = subTaskId;
            
            var sendVo = QMessageTools.GetBaseSendPackage<DualDanTaskSingleRewardSendVo>("dizhu", "acBattlePassTaskSingleReward");
            var param = sendVo.@params as DualDanTaskSingleRewardSendVo;
            param.taskId = taskId;
            param.subTaskId = subTaskId;
            QMsgService.Instance.SendMsg(sendVo);
        }
        
        /// <summary>
        /// 行动派-任务-领取全部大小段任务奖励
        /// </summary>
        public void SendDualDanTaskAllRewardVo()
        {
            // This uses the non-generic package, so the request carries no task ids.
            var sendVo = QMessageTools.GetBaseSendPackage("dizhu", "acBattlePassTaskAllReward");
            QMsgService.Instance.SendMsg(sendVo);
        }
        
        #endregion
    }
}
