/*
 * Tracks the in-room small target task: its latest data, the progress count toward the chest fly
 * threshold, and reward popups. One "dizhu" handler routes four actions. Claim replies store the
 * task data and show rewards, progress messages store it and add reward counts toward the
 * threshold, info replies fill smallTargetInfo, and reward messages open a popup directly.
 * CheckTargetTaskCount reports a threshold crossing and consumes it.
 */
using System;
using System.Collections.Generic;
using QFramework;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 小目标管理器
    /// </summary>
    public class TargetTaskMgr : Singleton<TargetTaskMgr>
    {
        public string targetTaskPrefab = "UI/Prefabs/View/targetTask/targettask.prefab";

        public float aniTime = 2.1f;
        /// <summary>
        /// Latest task data from either a claim reply or a progress message; CheckHaveTargetTask
        /// reads it.
        /// </summary>
        public PerTargetTaskData targetTaskResult;
        public Action JiesuanLeaveCallBack;
        public Action JiesuanContinueCallBack;

        /// <summary>
        /// 小目标宝箱枚举
        /// </summary>
        public Dictionary<string, string> dicChest = new Dictionary<string, string>()
        {
            { "item:18096", "Extend/Item/Icon/Box/icon_chest1" },
            { "item:18097", "Extend/Item/Icon/Box/icon_chest2" },
            { "item:18098", "Extend/Item/Icon/Box/icon_chest3" }

        };

        public SmallTargetInfo smallTargetInfo;
        /// <summary>
        /// Threshold replaced by each progress message; 25 applies until the first one arrives.
        /// </summary>
        private int flyToBoxCount = 25;
        /// <summary>
        /// Running total of reward counts across progress messages, reset only when
        /// CheckTargetTaskCount reaches the threshold.
        /// </summary>
        private int rewardCount;

        protected override void Init()
        {
            Register();
        }

        #region 消息处理
        private void Register()
        {
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }

        private void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "smallTargetReward":
                    {
                        TargetTaskReceive result = (netpackage.registerObj as TargetTaskReceivePackage).result;
                        // The reply's task data replaces the cached one before the rewards popup
                        // and the button-state event.
                        targetTaskResult = result.smallTarget;
                        ShowReceiveRewards(result.rewards);
                        EventCenter.Instance.SendEvent(UIEventType.UI_TARGET_TASK_UPDATE_BTNSTATE);
                        break;
                    }
                case "small_target_rewards":
                    {
                        targetTaskResult = (netpackage.registerObj as SmallTargetRewardPackage).result;
                        // Progress adds to the running count before the receive event, so
                        // listeners can call CheckTargetTaskCount at once.
                        UpdateTargetTaskCount(targetTaskResult);
                        EventCenter.Instance.SendEvent(UIEventType.UI_TARGET_TASK_RECEIVE);
                        break;
                    }
                case "smallTargetInfo":
                    {
                        HandleSmallTargetInfo(netpackage);
                        break;
                    }
                case "smallTargetRewards":
                    {
                        HandleSmallTargetRewards(netpackage);
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds popup items in the reply's order, using pic_yuan as the image when it is
        /// non-empty and pic otherwise.
        /// </summary>
        public void ShowReceiveRewards(List<CommonReward> reward)
        {
            List<RewardItem> rewards = new List<RewardItem>();
            for (int i = 0; i < reward.Count; i++)
            {
                CommonReward perReward = reward[i];
                RewardItem item = null;
                // 背景图下新增一张小目标中奖图，此位置放置的全部改为中奖图
                if (string.IsNullOrEmpty(perReward.pic_yuan))
                {
                    item = new RewardItem(perReward.itemId, perReward.pic, perReward.desc, perReward.count);
                }
                else
                {
                    item = new RewardItem(perReward.itemId, perReward.pic_yuan, perReward.desc, perReward.count);
                }
                rewards.Add(item);
            }
            DDZ.UI.UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards, null);
        }

        public void SendReceive()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<UITargetTaskReceiveVo>("dizhu", "smallTargetReward");
            UITargetTaskReceiveVo sendDataParams = (UITargetTaskReceiveVo)sendPackage.@params;
            // Claims for the room and mix currently held by RoomMgr.
            sendDataParams.roomId = DDZ.UI.RoomMgr.Instance.curRoomId;
            sendDataParams.mixId = DDZ.UI.RoomMgr.Instance.curMixId;
            QMsgService.Instance.SendMsg(sendPackage);
        }
        #endregion
        // 检查是否开启了小目标任务
        public bool CheckHaveTargetTask()
        {
            // False when no task data exists or it lists no rewards.
            if(targetTaskResult == null || targetTaskResult.rewards == null || targetTaskResult.rewards.Count < 1)
            {
                return false;
            }
            return true;
        }
        public void UpdateTargetTaskCount(PerTargetTaskData result)
        {
            if (result == null)
            {
                return;
            }
            // The threshold always takes the latest message's value, even if that is lower than
            // the count already gathered.
            flyToBoxCount = result.flyToBoxCount;
            if (result.rewards != null)
            {
                foreach (PerTargetTaskRewards rewardResult in result.rewards)
                {
                    // Counts add up across messages; for example, messages whose rewards sum to 10
                    // and then 16 give 26, which meets the default 25.
                    rewardCount += rewardResult.count;
                }
            }
        }
        /// <summary>
        /// 检测是否满足飞宝箱条件
        /// </summary>
        /// <returns></returns>
        public bool CheckTargetTaskCount()
        {
            // Returns true once per crossing: the total drops to 0, so any count above the
            // threshold is not carried over.
            if(rewardCount < flyToBoxCount) {
                return false;
            }
            rewardCount = 0;
            return true;
        }

        /// <summary>
        /// 请求小目标信息
        /// </summary>
        public void ReqSmallTargetInfo(int roomId, string mixId)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<SmallTargetInfoVo>("dizhu", "smallTargetInfo");
            SmallTargetInfoVo sendDataParams = (SmallTargetInfoVo)sendPackage.@params;
            sendDataParams.roomId = roomId;
            sendDataParams.mixId = mixId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// 小目标信息的接收
        /// </summary>
        private void HandleSmallTargetInfo(TMsgBody netpackage)
        {
            smallTargetInfo = (netpackage.registerObj as SmallTargetInfoPackage).result;
            EventCenter.Instance.SendEvent(UIEventType.UI_SMALL_TARGET_RECEIVE);
        }

        private void HandleSmallTargetRewards(TMsgBody netpackage)
        {
            SmallTargetRewards result = (netpackage.registerObj as SmallTargetRewardsPackage).result;
            // Passes the reply's rewards straight to the popup, without the pic_yuan choice that
            // ShowReceiveRewards makes.
            DDZ.UI.UIRewardPopupsMgr.Instance.OpenWindowNormal(result.rewards, null);
        }
    }
}
