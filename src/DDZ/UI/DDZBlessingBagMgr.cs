/*
 * Keeps the client-side state of the blessing bag feature and runs its network round trips. Init
 * registers MsgHandler on the "dizhu" channel. Replies are routed by action name into viewInfo,
 * the buy and extract counters, ChargeInfo, EmptyTip and rewardInfo, and the UI is told through
 * EventCenter events or by opening windows. Each send method builds a base package with the same
 * channel and one of the action names, so its reply returns through the same switch. A reward
 * reply opens the reward popup, which then sends another extract request.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

namespace DDZ.UI
{
public class DDZBlessingBagMgr : MonoSingleton<DDZBlessingBagMgr>
    {
        /// <summary>
        /// These action names are used both as the outgoing request names and as the keys
        /// MsgHandler switches on.
        /// </summary>
        public const string BLESSING_BAG_ICON = "dou_blessing_bag_ui";
        public const string BLESSING_BAG = "dou_blessing_bag";
        public const string BLESSING_REWARD = "dou_blessing_bag_reward";
        
        public DDZBlessingBagInfo viewInfo;
        public DDZBlessingBagRewardInfo rewardInfo;
        public bool ShowIcon { get; set; }
        public int LeftExtractCount { get; set; }
        public int LeftBuyCount { get; set; }
        public string EmptyTip { get; set; }
        
        public DDZBlessingBagProduct ChargeInfo { get; set; }

        /// <summary>
        /// Called by the singleton base; registering here means replies can be handled before any
        /// window opens.
        /// </summary>
        protected override void Init()
        {
            RegisterMsgHandler();
        }

        /// <summary>
        /// 监听netword的回复数据
        /// </summary>
        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", this.MsgHandler);
        }

        /// <summary>
        /// Each case casts registerObj with as, so a package of an unexpected type yields a null
        /// result and is ignored.
        /// </summary>
        private void MsgHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case BLESSING_BAG_ICON:
                    QDebug.Log("[blessing bag]:receive blessing_bag_ui msg");
                    viewInfo = (netpackage.registerObj as DDZBlessingBagPackage)?.result;
                    if (viewInfo == null)
                        return;

                    ShowIcon = viewInfo.enable == 1;
                    LeftBuyCount = viewInfo.buy_count;
                    LeftExtractCount = viewInfo.extract_count;
                    // Assigned even when product is null here, unlike the extract branch below,
                    // which keeps the previous product.
                    ChargeInfo = viewInfo.product;
                    // Listeners are notified before EmptyTip is updated on the next line.
                    EventCenter.Instance.SendEvent(DDZUIEventEnum.DDZUI_BLESSING_BAG_REQ_DATA_SUCCESS);
                    // An empty tip leaves the previously stored EmptyTip in place.
                    if(!String.IsNullOrEmpty(viewInfo.tip))
                        EmptyTip = viewInfo.tip;
                    break;
                case BLESSING_BAG:
                    QDebug.Log("[blessing bag]:receive blessing_bag msg");
                    // Read into a local first, so a reply without a result returns with viewInfo
                    // and the counters unchanged.
                    DDZBlessingBagInfo extractInfo = (netpackage.registerObj as DDZBlessingBagPackage)?.result;
                    if (extractInfo == null)
                        return;

                    viewInfo = extractInfo;
                    
                    ShowIcon = viewInfo.enable == 1;
                    LeftBuyCount = viewInfo.buy_count;
                    LeftExtractCount = viewInfo.extract_count;
                    if(viewInfo.product != null)
                        ChargeInfo = viewInfo.product;
    
                    // 如果详情页面打开
                    EventCenter.Instance.SendEvent(DDZUIEventEnum.DDZUI_BLESSING_BAG_REQ_EXTRACT_SUCCESS);
                    // A non-empty tip is stored and shown instead of opening the window. Otherwise
                    // the detail window is opened if it is closed, which is how ClickHallIcon's
                    // fallback request ends up showing the window.
                    if (!String.IsNullOrEmpty(viewInfo.tip))
                    {
                        EmptyTip = viewInfo.tip;
                        GameCommon.ShowTips(viewInfo.tip);
                    }
                    // 如果详情页关闭则需要检查，打开后刷出一次新数据
                    else if(!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DDZBlessingBagView>())
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZBlessingBagView>();
                    break;
                case BLESSING_REWARD:
                    QDebug.Log("[blessing bag]:receive reward info msg");
                    // The popup is only opened when a result is present.
                    rewardInfo = (netpackage.registerObj as DDZBlessingBagRewardPackage)?.result;
                    if(rewardInfo != null)
                        OpenRewardWindow();
                    break;
            }
        }
    
        // 武馆的图标
        public void SendMsgForHallIconInfo()
        {
            var baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", BLESSING_BAG_ICON);
            QMsgService.Instance.SendMsg(baseSendPackage);
        }
        
        // 领取
        public void SendMsgForExtract()
        {
            var baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", BLESSING_BAG);
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        /// <summary>
        /// 兑换弹窗时，同时使用该值
        /// </summary>
        public long GetRewardCoinCount()
        {
            // Returns the count of the first ChargeInfo reward whose itemId is exactly
            // "user:chip", using an ordinal match. It returns 0 when there is no ChargeInfo or no
            // such reward.
            if (ChargeInfo == null)
                return 0l;
            
            foreach (var reward in ChargeInfo.rewards)
            {
                if (reward.itemId.Equals("user:chip", StringComparison.Ordinal))
                {
                    return reward.count;
                }
            }

            return 0l;
        }

        // 武馆的点击效果
        public void ClickHallIcon()
        {
            MonoSingleton<GAHelper>.Instance.GABlessingBagBtnClick("hall", "", "");

            // Without loaded data, the method requests an extract instead; the reply handler then
            // opens the window once the data has arrived.
            if (viewInfo == null || ChargeInfo == null)
            {
                SendMsgForExtract();
                return;
            }
            
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZBlessingBagView>();
        }
        
        /// <summary>
        /// 打开奖励弹窗
        /// </summary>
        public void OpenRewardWindow()
        {
            // Depends on rewardInfo and ChargeInfo both being set, since both are dereferenced
            // below.
            List<RewardItem> rewards = new List<RewardItem>();

            rewards.Clear();

            foreach (var reward in rewardInfo.rewards)
            {
                rewards.Add(new RewardItem(reward.itemId,reward.pic, reward.desc, reward.count));
            }

            // 弹窗
            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewards, () => { UIRewardPopupsMgr.Instance.CloseWindowNormal(); }, "确定");
            // Reports the charge success with the current product's id, price and discount.
            MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("blessing_bag", ChargeInfo.productId, ChargeInfo.price, new List<string> { "param01", ChargeInfo.discount});

            // Asks for fresh bag state after a reward, so the counters reflect the purchase.
            SendMsgForExtract();
        }
    }
}
