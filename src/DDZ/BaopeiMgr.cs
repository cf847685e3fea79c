/*
 * Listens on the "dizhu" message channel and, when a "get_baopei_reward" reply arrives, shows its
 * first reward in a reward popup and then closes the UIBaopeiView window. Init registers the
 * handler and Destroy removes it. RegisterMsg and UnRegisterMsg pass the same method group, so
 * unregistering removes what registering added.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class BaopeiMgr : Singleton<BaopeiMgr>
    {
        protected override void Init()
        {
            RegisterMsg();
        }

        public void Destroy()
        {
            UnRegisterMsg();
        }

        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }

        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }

        /// <summary>
        /// Dispatches on ActionName and handles only "get_baopei_reward"; other actions fall
        /// through. If registerObj is not a GetBaoPeiRewardVoPackage, the as-cast yields null and
        /// reading result throws.
        /// </summary>
        private void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "get_baopei_reward":
                    GetBaoPeiRewardVo netvo = (netpackage.registerObj as GetBaoPeiRewardVoPackage).result;
                    GetBaopeiRewardHandler(netvo);
                    break;
            }
        }

        //保赔确认领取后直接领取奖励 无需二次确认
        public void GetBaopeiRewardHandler(GetBaoPeiRewardVo getBaoPeiReward)
        {
            // Only the first entry of baopeiRewards is read, so an empty list throws here.
            int count = getBaoPeiReward.baopeiRewards[0].count;
            List<RewardItem> rewardItems = new List<RewardItem>();

            string showpic = "";
            // pic takes precedence over url. When both are null, the popup gets an empty picture
            // string.
            if (getBaoPeiReward.baopeiRewards[0].pic != null)
            {
                showpic = getBaoPeiReward.baopeiRewards[0].pic;
            }
            else if (getBaoPeiReward.baopeiRewards[0].url != null)
            {
                showpic = getBaoPeiReward.baopeiRewards[0].url;
            }

            string itemId = getBaoPeiReward.baopeiRewards[0].itemId;
            string rewarddesc = GlobalFunc.Instance.GetDescByItemId(itemId);

            rewardItems.Clear();
            rewardItems.Add(new RewardItem(itemId, showpic, rewarddesc, count, 0));

            // The popup is queued before the view is closed.
            MonoSingleton<PopWindMgr>.Instance.AddRewardPopToPopWindowByRewardList(rewardItems, false, 10, "确定");
            MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.CloseWindow<DDZ.UI.UIBaopeiView>();
        }
    }
}
