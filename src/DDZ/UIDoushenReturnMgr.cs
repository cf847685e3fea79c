/*
 * Keeps the player's activity data for UIDoushenReturnView and talks to the server about it.
 * SendReqDoushenInfo requests the info. A successful reply replaces the stored data and either
 * opens the view or, if the view is already open, raises DouShenInfoChange. Reward claims use the
 * subjectId from the stored data. Each claim reply raises its own event, re-requests the info to
 * refresh experience, and shows the granted items in a reward popup. The getters read the stored
 * data directly, so an info reply must have arrived before they are used.
 */
using System;
using System.Collections.Generic;
using DDZ.UI;
using Newtonsoft.Json;

namespace DDZ
{
    public class UIDoushenReturnMgr : Singleton<UIDoushenReturnMgr>
    {
        // 兜神回归的数据信息
        private DoushenReturnInfo doushenReturnInfo = null;              // 玩家的活动数据
        public string doushenReturnStart_from;                           // 活动入口
        public string previewItemId = string.Empty;                      // 入口打开后自动弹出兜神回归界面，并显示对应等级的奖励详情，由服务器下发itemId

        protected override void Init()
        {
            base.Init();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Both names route to ReciveMsg, which acts only on "dizhu" packets; "product" packets
        /// reach it and are ignored.
        /// </summary>
        protected override void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
            QMsgService.Instance.RegisterMsg("product", ReciveMsg);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
            QMsgService.Instance.UnregisterMsg("product", ReciveMsg);
        }

        /* 基础数据-对UI层透出 */
        #region
        public int GetCurrentLevel()
        {
            return doushenReturnInfo.level;
        }

        public int GetMaxLevel()
        {
            return doushenReturnInfo.maxLevel;
        }

        public int GetCurrExp()
        {
            return doushenReturnInfo.exp;
        }

        public int GetMaxExp()
        {
            return doushenReturnInfo.levelExp;
        }

        public string GetSubjectId()
        {
            return doushenReturnInfo.subjectId;
        }

        public string GetSubjectName()
        {
            return doushenReturnInfo.subject;
        }

        public List<DoushenReturnLevelRewardInfo> GetRewards()
        {
            return doushenReturnInfo.rewards;
        }

        public List<DoushenReturnShowRewardInfo> GetShowRewards()
        {
            return doushenReturnInfo.showRewards;
        }

        public CommonProductInfo GetUnlockProduct()
        {
            return doushenReturnInfo.unlockProduct;
        }

        public int GetUnlockState()
        {
            return doushenReturnInfo.unlockState;
        }

        /// <summary>
        /// Returns true only when the level rewards are unlocked (unlockState 1) and some reward is
        /// unclaimed (state 0) at or below the current level. For example, at level 5 an unclaimed
        /// level-3 reward counts, while an unclaimed level-6 reward does not.
        /// </summary>
        public bool HasRewardCanGet()
        {
            if (doushenReturnInfo.unlockState == 1)
            {
                int rewardCount = doushenReturnInfo.rewards.Count;
                for (int i = 0; i < rewardCount; ++i)
                {
                    var rewardInfo = doushenReturnInfo.rewards[i];
                    if (rewardInfo.state == 0 && rewardInfo.level <= doushenReturnInfo.level)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the same value as GetCurrExp, just as GetLevelExp returns the same value as
        /// GetMaxExp.
        /// </summary>
        public int GetExp()
        {
            return doushenReturnInfo.exp;
        }

        public int GetLevelExp()
        {
            return doushenReturnInfo.levelExp;
        }
        #endregion

        public void ReciveMsg(TMsgBody netpackage)
        {
            // Packets without a parsed body are dropped before the name and action are checked.
            if (netpackage.registerObj == null) return;
            if (netpackage.Name == "dizhu")
            {
                string _action = netpackage.ActionName;
                switch (_action)
                {
                    // 主界面信息
                    case "doushenCollectInfo":
                        {
                            // The stored info is replaced only by a packet that is ok, so a
                            // failed or empty packet keeps the previous data.
                            var info = (netpackage.registerObj as DoushenReturnPackage).result;
                            if (info == null || info.isOk == false) break;
                            doushenReturnInfo = info;
                            doushenInfoServerCallback();
                            break;
                        }

                    // 领取单个奖励
                    case "doushenCollectSingleReward":
                        {
                            var result = (netpackage.registerObj as DoushenReturnGetSingleRewardPackage).result;
                            getSingleRewardServerCallback(result);
                            break;
                        }

                    // 领取所有奖励
                    case "doushenCollectAllReward":
                        {
                            var result = (netpackage.registerObj as DoushenReturnGetAllRewardPackage).result;
                            getAllRewardServerCallback(result);
                            break;
                        }

                    default:
                        break;
                }
            }
        }

        private void doushenInfoServerCallback()
        {
            // With the view already open, the event alone refreshes it; otherwise the view is
            // opened first.
            if (doushenReturnInfo == null || doushenReturnInfo.isOk == false) return;
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIDoushenReturnView>())
            {
                // 只是发送数据刷新的通知
                EventCenter.Instance.SendEvent(MainEvent.DouShenInfoChange);
            }
            else     // 界面没有打开，是首次打开界面
            {
                // The event is sent from the open callback so the refresh reaches the view once it
                // exists.
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDoushenReturnView>((v) =>
                {
                    // 只是发送数据刷新的通知
                    EventCenter.Instance.SendEvent(MainEvent.DouShenInfoChange);
                });
            }
        }

        // 兜神回归奖励领取 - 单个奖领取回调
        private void getSingleRewardServerCallback(DoushenReturnGetSingleRewardResult result)
        {
            // A reply without rewards changes nothing: no event, no info refresh and no popup.
            if (result.rewards == null) return;
            // The refresh request below passes no previewItemId, so the stored previewItemId is
            // reset to empty.
            EventCenter.Instance.SendEvent(MainEvent.DouShenSingleReward);
            // 刷新经验条
            SendReqDoushenInfo(doushenReturnInfo.subjectId);
            // 代币道具奖励弹窗
            showRewardCommon(result.rewards);
        }

        // 兜神回归奖励领取 - 批量领取回调
        private void getAllRewardServerCallback(DoushenReturnGetAllRewardResult result)
        {
            if (result.rewards == null) return;
            // As with the single claim, the follow-up info request resets previewItemId to empty.
            EventCenter.Instance.SendEvent(MainEvent.DouShenAllReward);
            // 刷新经验条
            SendReqDoushenInfo(doushenReturnInfo.subjectId);
            // 代币道具奖励弹窗
            showRewardCommon(result.rewards);
        }

        private void showRewardCommon(List<DoushenReturnRewardInfo> rewards)
        {
            // An empty list opens no popup; each reward becomes a RewardItem built from its itemId
            // and count.
            if (rewards.Count <= 0) return;
            var itemList = new List<RewardItem>();
            foreach (var reward in rewards)
            {
                string itemId = reward.itemId;
                long itemCnt = reward.count;
                var rewardItem = new RewardItem(itemId, itemCnt);
                itemList.Add(rewardItem);
            }
            UIRewardPopupsMgr.Instance.OpenWindowNormal(itemList);
        }

        /// <summary>
        /// Stores previewItemId before sending, so it is in place when the reply opens the view;
        /// leaving the argument out clears any earlier value.
        /// </summary>
        public void SendReqDoushenInfo(string subjectId, string previewItemId = "")
        {
            this.previewItemId = previewItemId;         // 记录玩儿家点击的兜神回归奖励对应的道具，用于请求接口后界面打开自动显示该奖励详情
            BaseNetSendPackage package =
                QMessageTools.GetBaseSendPackage<DoushenReturnBaseInfoActionVo>("dizhu", "doushenCollectInfo");
            DoushenReturnBaseInfoActionVo vo = package.@params as DoushenReturnBaseInfoActionVo;
            vo.subjectId = subjectId;
            QMsgService.Instance.SendMsg(package);
        }

        // 请求单个领取
        public void SendReqSingleReward(int level)
        {
            // A claim needs the stored subjectId, so nothing is sent before the first accepted
            // info reply.
            if (doushenReturnInfo == null)
            {
                return;
            }

            BaseNetSendPackage package =
                QMessageTools.GetBaseSendPackage<DoushenReturnGetSingleRewardActionVo>("dizhu",
                    "doushenCollectSingleReward");
            DoushenReturnGetSingleRewardActionVo vo = package.@params as DoushenReturnGetSingleRewardActionVo;
            vo.level = level;
            vo.subjectId = doushenReturnInfo.subjectId;
            QMsgService.Instance.SendMsg(package);
        }

        // 请求批量领取
        public void SendReqAllReward()
        {
            if (doushenReturnInfo == null)
            {
                return;
            }

            BaseNetSendPackage package =
                QMessageTools.GetBaseSendPackage<DoushenReturnGetAllRewardActionVo>("dizhu", "doushenCollectAllReward");
            DoushenReturnGetAllRewardActionVo vo = package.@params as DoushenReturnGetAllRewardActionVo;
            vo.subjectId = doushenReturnInfo.subjectId;
            QMsgService.Instance.SendMsg(package);
        }
    }
}
