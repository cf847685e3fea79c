/*
 * Caches the Monday gift info and shows claimed rewards. Init registers HandlerMsg on the dizhu
 * channel. A mondayGiftInfo reply replaces zhouyiGiftInfo and sends UpdateZhouyiInfo. A
 * mondayGiftRewards reply turns each reward into a RewardItem, opens the reward popup and then
 * calls SendMsg so the info is fetched fresh.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class ZhouyiGiftShopInfoManager : MonoSingleton<ZhouyiGiftShopInfoManager>
    {
        public ZhouyiGiftInfoVo zhouyiGiftInfo;


        protected override void Init()
        {
            QMsgService.Instance.RegisterMsg("dizhu", HandlerMsg);
        }

        public void HandlerMsg(TMsgBody netpackage)
        {
            if (netpackage.registerObj == null)
            {
                return;
            }
            if (netpackage.ActionName == "mondayGiftInfo")
            {
                zhouyiGiftInfo = (netpackage.registerObj as ZhouyiGiftInfoPackage).result;
                EventCenter.Instance.SendEvent(UIEvent.UpdateZhouyiInfo);
            }
            else if (netpackage.ActionName == "mondayGiftRewards")
            {
                // An empty rewards list still opens the popup with no items, followed by the info
                // request.
                ZhouyiGiftRewardVo rewardVo = (netpackage.registerObj as ZhouyiGiftRewardPackage).result;
                List<RewardItem> rewards = new List<RewardItem>();
                for (int i = 0; i < rewardVo.rewards.Count; i++)
                {
                    RewardItem rewardItem = new RewardItem(rewardVo.rewards[i].itemId, rewardVo.rewards[i].pic, rewardVo.rewards[i].desc, rewardVo.rewards[i].count, 0);
                    rewards.Add(rewardItem);
                }
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards, null, "确定", null, "", null, null);
                //领取奖励后再发送一个请求
                SendMsg();
            }
        }

        //发送
        public void SendMsg()
        {
            BaseNetSendPackage sendItem = QMessageTools.GetBaseSendPackage("dizhu", "mondayGiftInfo");
            QMsgService.Instance.SendMsg(sendItem);

        }

    }
}
