/*
 * Singleton that handles the first-charge offer over the "dizhu" message channel. Init registers
 * MsgFirstChargeHandle, OnDestroy removes it, and replies are routed by action name. An info reply
 * is cached in actfirstchargeResult and announced through KEvent_ReqFirstChargeInfo, and views
 * then read it back from this singleton. A reward reply either shows its errMsg or opens the
 * reward popup and updates the firstChargeV2 red point. SendMsgFirstChargeGetReward reads
 * availableDay from the cached info, so an info reply has to arrive before a reward request is
 * sent.
 */
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    ///     首充V2
    /// </summary>
    public class UIFirstChargeMgr : MonoSingleton<UIFirstChargeMgr>
    {
        private       FirstChargeRewardResult actfirstchargeRewardResult;
        public        FirstChargeInfoResult   actfirstchargeResult;
        /// <summary>
        /// These action names are used both to build requests and to match replies in
        /// MsgFirstChargeHandle.
        /// </summary>
        public const  string                  AN_FIRST_CHARGE_INFO   = "first_charge_info_v2";
        public const  string                  AN_FIRST_CHARGE_REWARD = "first_charge_rewards_v2";

        /// <summary>
        /// Written by the view when a reward icon is tapped, and read back when
        /// KEvent_OpenFirstChargeRewardTips fires.
        /// </summary>
        public FirstChargeReward rewardTips;
        public Vector3           rewardTipsPos;

        protected override void Init()
        {
            RegisterMsgHandler();
        }

        protected override void OnDestroy()
        {
            UnRegisterMsgHandler();
            base.OnDestroy();
        }

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", MsgFirstChargeHandle);
        }

        private void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", MsgFirstChargeHandle);
        }


        private void MsgFirstChargeHandle(TMsgBody netPackage)
        {
            var actionName = netPackage.ActionName;
            switch (actionName)
            {
                case AN_FIRST_CHARGE_INFO:
                {
                    // A reply of another package type, or one with no result, sets the cache to
                    // null and sends no event.
                    actfirstchargeResult = (netPackage.registerObj as FirstChargeInfoPackage)?.result;
                    if (actfirstchargeResult != null)
                    {
                        EventCenter.Instance.SendEvent(EEvent.KEvent_ReqFirstChargeInfo);
                    }

                    break;
                }
                case AN_FIRST_CHARGE_REWARD:
                    actfirstchargeRewardResult = (netPackage.registerObj as FirstChargeRewardPackage)?.result;
                    if (actfirstchargeRewardResult != null)
                    {
                        //处理获取
                        if (!string.IsNullOrEmpty(actfirstchargeRewardResult.errMsg))
                        {
                            GameCommon.ShowTips(actfirstchargeRewardResult.errMsg);
                            return;
                        }
                        List<RewardItem> rewardList = new List<RewardItem>();

                        // Each server reward becomes one RewardItem, so two rewards produce a
                        // two-entry popup list.
                        foreach (FirstChargeReward rewards in actfirstchargeRewardResult.rewards)
                        {
                            string id    = rewards.itemId;
                            long   count = rewards.count;
                            rewardList.Add(new RewardItem(id, count));
                        }
                        UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList);
                        RedPointMgr.Instance.SendOneRedPoint("firstChargeV2");
                    }
                    break;
                default:
                    break;
            }
        }
        public void SendMsgFirstChargeInfo()
        {
            var package = QMessageTools.GetBaseSendPackage("dizhu", AN_FIRST_CHARGE_INFO);
            QMsgService.Instance.SendMsg(package);
        }

        public void SendMsgFirstChargeGetReward()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<FirstChargeRewardVo>("dizhu", AN_FIRST_CHARGE_REWARD);
            FirstChargeRewardVo vo  = package.@params as FirstChargeRewardVo;
            if (vo != null)
            {
                // The day to claim comes from the most recent info reply.
                vo.day = actfirstchargeResult.availableDay;

                QMsgService.Instance.SendMsg(package);
            }
        }
    }
}
