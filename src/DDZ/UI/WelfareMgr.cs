/*
 * Handles the welfare screens' network traffic in one singleton. Init subscribes ParseMsgInfo to
 * the dizhu module, and the Send methods post requests by action name. Replies are stored in
 * welfareListResult and welfareTaskResult, and then a UI event tells listening views to read them.
 * A successful task claim, single or all, shows a reward popup and then requests both the task
 * list and the welfare list again, so both screens get new data through the same events.
 */
using System.Collections.Generic;
using UnityEngine;


namespace DDZ.UI
{
    public class WelfareMgr : MonoSingleton<WelfareMgr>
    {
        public string buyuRewardType = "";
        /// <summary>
        /// Each welfare_list reply overwrites this; views read it after UI_WELFARE_LIST_INFO fires.
        /// </summary>
        public WelfareListResult welfareListResult;
        /// <summary>
        /// Each active_tasks_list reply overwrites this; WelfareTask.SetView and
        /// WelfareTaskItem.RefreshCellView read it.
        /// </summary>
        public WelfareTaskResult welfareTaskResult;
        protected override void Init()
        {
            base.Init();
            RegisterMsgHandler();
        }


        void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ParseMsgInfo);
        }

        void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ParseMsgInfo);
        }


        public void SendMsgList()
        {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "welfare_list");
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        public void SendMsgTaskList()
        {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "active_tasks_list");
            QMsgService.Instance.SendMsg(baseSendPackage);
        }
        public void SendMsgTaskGetReward(int taskId, int subTaskId)
        {
            // The generic overload gives the package a WelfareTaskVo as params, and the two ids
            // are filled in before the package is sent.
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<WelfareTaskVo>("dizhu", "active_tasks_reward");
            WelfareTaskVo welfareTaskVo = baseSendPackage.@params as WelfareTaskVo;
            welfareTaskVo.taskId = taskId;
            welfareTaskVo.subTaskId = subTaskId;
            QMsgService.Instance.SendMsg(baseSendPackage);
        }
        public void SendMsgTaskGetAllReward()
        {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "active_tasks_all_reward");
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        public void SendMsgLuckyBundle()
        {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "lucky_bundle_info");
            QMsgService.Instance.SendMsg(baseSendPackage);

        }

        /// <summary>
        /// Every dizhu reply arrives here, and action names without a case are ignored. Each case
        /// casts registerObj to its package type with as, so a reply of another type gives null and
        /// reading result throws.
        /// </summary>
        void ParseMsgInfo(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "welfare_list":
                    welfareListResult = (netpackage.registerObj as WelfareListPackage).result;
                    // The event carries no data, so listeners must read welfareListResult; only a
                    // null result suppresses it.
                    if (welfareListResult != null)
                        EventCenter.Instance.SendEvent(UIEventType.UI_WELFARE_LIST_INFO);
                    break;
                case "active_tasks_list":
                    welfareTaskResult = (netpackage.registerObj as WelfareTaskPackage).result;
                    // isOk 1 means success; any other value shows errMsg, and the cached field
                    // still holds the failed reply.
                    if (welfareTaskResult.isOk == 1)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_WELFARE_TASK_INFO);
                    }
                    else
                    {
                        GameCommon.ShowTips(welfareTaskResult.errMsg);
                    }
                    break;
                case "active_tasks_reward":
                    WelfareTaskRewardResult rewardResult = (netpackage.registerObj as WelfareTaskRewardPackage).result;
                    if (rewardResult.isOk == 1)
                    {
                        // The popup comes first, then the two refresh requests, so the task view
                        // and the lobby list both get the claimed state.
                        ShowTaskRewards(rewardResult);
                        SendMsgTaskList();
                        SendMsgList();
                    }
                    else
                    {
                        GameCommon.ShowTips(rewardResult.errMsg);
                    }

                    break;
                case "active_tasks_all_reward":
                    WelfareTaskRewardResult rewardResult1 = (netpackage.registerObj as WelfareTaskRewardPackage).result;
                    // Like the single claim, the claim-all reply is shown and refreshed only when
                    // isOk is 1.
                    if (rewardResult1.isOk == 1)
                    {
                        ShowTaskRewards(rewardResult1);
                        SendMsgTaskList();
                        SendMsgList();
                    }
                    else
                    {
                        GameCommon.ShowTips(rewardResult1.errMsg);
                    }
                    break;
            }

        }
        public void ShowTaskRewards(WelfareTaskRewardResult rewardResult)
        {
            List<RewardItem> rewardItemList = new List<RewardItem>();
            // Each reward becomes a RewardItem with 0 as its last argument; an empty rewards list
            // is passed on as an empty list.
            for (int i = 0; i < rewardResult.rewards.Count; i++)
            {
                string itemId = rewardResult.rewards[i].itemId;
                string pic = rewardResult.rewards[i].pic;
                string desc = rewardResult.rewards[i].desc;
                long count = rewardResult.rewards[i].count;
                rewardItemList.Add(new RewardItem(itemId, pic, desc, count, 0));

            }
            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItemList);
        }

    }
}
