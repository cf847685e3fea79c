/*
 * Keeps the client-side state of the legend wish activity and carries its requests and replies.
 * Public SendReq methods build a request on the dizhu channel with an action name.
 * LegendWishInfoMsgRspHandler is registered on that channel in Init and sends each reply to a
 * handler chosen by the same action name. Each handler drops a null result and shows result.msg as
 * a tip when it is set. Otherwise it stores the result in a public field and raises UIEventType
 * events so open views re-read those fields; lottery and exchange replies also send a follow-up
 * info or shop request, and lottery rewards are merged into allLotteryRewards.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace DDZ.UI
{
    public class LegendWishMgr : MonoSingleton<LegendWishMgr>
    {
        public int usePropCount = 1;//使用抽奖券数量
        public LegendWishInfoResult legendWishInfoResult;
        public LegendWishRoleResult legendWishRoleResult;
        public LegendWishExchangeShopResult legendWishExchangeShopResult;
        public LegendWishGiftPackResult legendWishGiftPackResult;
        public LegendWishExchangeShopProduct curExchangeProductData;
        public LegendWishLotteryResult legendWishLotteryResult;
        public int useLuckyCount;

        /// <summary>
        /// Called through the MonoSingleton base; the channel handler registered here stays active
        /// until Destroy is called.
        /// </summary>
        protected override void Init()
        {
            RegisterEvent();
            RegisterMsg();
        }

        /// <summary>
        /// Undoes Init in reverse order; after this no dizhu reply reaches the handlers below.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }


        protected override void RegisterMsg()
        {
            // Every reply on the dizhu channel arrives at this handler, including actions this
            // class does not handle; the switch inside it filters them.
            QMsgService.Instance.RegisterMsg("dizhu", LegendWishInfoMsgRspHandler);

        }


        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", LegendWishInfoMsgRspHandler);
        }

        public void RegisterEvent()
        {
        }

        public void UnRegisterEvent()
        {
        }




        /// <summary>
        /// A reply whose registerObj is null, or whose action name has no case, is ignored. Each
        /// case casts registerObj to the package type for that action, so the action name and the
        /// package type must correspond.
        /// </summary>
        private void LegendWishInfoMsgRspHandler(TMsgBody netpackage)
        {

            if (netpackage.registerObj == null)
                return;

            switch (netpackage.ActionName)
            {
                case "legendWishInfo":
                    LegendWishInfoHandler(netpackage);
                    break;
                case "legendWishLottery":
                    LegendWishLotteryHandler(netpackage);
                    break;
                case "legendWishRole":
                    LegendWishRoleHandler(netpackage);
                    break;
                case "legendWishSelect":
                    LegendWishSelectRoleHandler(netpackage);
                    break;
                case "legendWishBundle":
                    LegendWishGiftPackHandler(netpackage);
                    break;
                case "legendWishStore":
                    LegendWishExchangeShopHandler(netpackage);
                    break;
                case "legendWishRewards":
                    LegendWishFirstRewardHandler(netpackage);
                    break;
                case "legendWishExchange":
                    LegendWishExchangeOneHandler(netpackage);
                    break;
            }

        }

        /// <summary>
        /// Replaces the whole cached info result, then fires five refresh events so each part of
        /// the main view redraws from legendWishInfoResult. The select and first-reward handlers
        /// later patch this object in place, so it has to be filled before their replies arrive.
        /// </summary>
        private void LegendWishInfoHandler(TMsgBody netpackage)
        {
            LegendWishInfoResult result = (netpackage.registerObj as LegendWishInfoPackage).result;
            if (result == null)
            {
                return;
            }

            // A non-empty msg marks a refusal from the server: the tip is shown and the cached
            // state is left as it was.
            if (!string.IsNullOrEmpty(result.msg))
            {
                GameCommon.ShowTips(result.msg);
                return;
            }
            legendWishInfoResult = result;

            EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_REFRESH_TICKET);//更新传奇鸿愿界面
            EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_UPDATE_MAIN_LUCKY);//刷新宝箱进度宝箱按钮
            EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_UPDATE_WISH_LIST);//刷新选择角色按钮
            EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_UPDATE_MAIN);//刷新兑换商店按钮
            EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_UPDATE_FIRST_REWARD);//刷新右下活动按钮

        }

        /// <summary>
        /// On success the result is cached, its rewards are merged into allLotteryRewards, the
        /// reward animation event fires, and an info request follows so that ticket counts and
        /// progress are redrawn from the next legendWishInfo reply.
        /// </summary>
        private void LegendWishLotteryHandler(TMsgBody netpackage)
        {
            LegendWishLotteryResult result = (netpackage.registerObj as LegendWishLotteryPackage).result;

            if (result == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(result.msg))
            {
                GameCommon.ShowTips(result.msg);
                // Only the refusal path sends this event; the success path sends
                // UI_LEGENDWISH_SHOW_REWARD_ANI instead, so each reply reaches the view through
                // exactly one of the two.
                EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_UPDATE_WISH_BTN_STATE, 1); //关闭锁定
                return;
            }

            legendWishLotteryResult = result;
            ZhengHeJiangLi(result.rewards);
            EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_SHOW_REWARD_ANI); //关闭锁定,抽奖动画播放完成
            SendReqLegendWishInfo();
        }

        private void LegendWishRoleHandler(TMsgBody netpackage)
        {

            LegendWishRoleResult result = (netpackage.registerObj as LegendWishRolePackage).result;
            if (result == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(result.msg))
            {
                GameCommon.ShowTips(result.msg);
                return;
            }

            legendWishRoleResult = result;
            EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_UPDATE_ROLE);
        }



        /// <summary>
        /// Patches wishRole and clears wishRedPoint on the cached info result instead of
        /// refetching, so legendWishInfoResult must already hold a legendWishInfo reply. The
        /// UI_LEGENDWISH_UPDATE_WISH_LIST event raised here is also what makes LegendWishRole close
        /// itself.
        /// </summary>
        private void LegendWishSelectRoleHandler(TMsgBody netpackage)
        {

            LegendWishSelectRoleResult result = (netpackage.registerObj as LegendWishSelectRolePackage).result;

            if (result == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(result.msg))
            {
                GameCommon.ShowTips(result.msg);
                return;
            }

            legendWishInfoResult.wishRole = result.roleItemId;
            legendWishInfoResult.wishRedPoint = false;

            EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_UPDATE_WISH_LIST);
        }

        private void LegendWishGiftPackHandler(TMsgBody netpackage)
        {
            LegendWishGiftPackResult result = (netpackage.registerObj as LegendWishGiftPackPackage).result;

            if (result == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(result.msg))
            {
                GameCommon.ShowTips(result.msg);
                return;
            }

            legendWishGiftPackResult = result;
            EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_UPDATE_GIFT_PACK);
        }

        private void LegendWishExchangeShopHandler(TMsgBody netpackage)
        {
            LegendWishExchangeShopResult result = (netpackage.registerObj as LegendWishExchangeShopPackage).result;
            if (result == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(result.msg))
            {
                GameCommon.ShowTips(result.msg);
                return;
            }

            legendWishExchangeShopResult = result;
            EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_UPDATE_EXCHANGE_SHOP);
        }

        /// <summary>
        /// A successful exchange sends a fresh legendWishStore request so the shop view is redrawn
        /// from the server's data, and it shows the granted rewards in the standard popup.
        /// </summary>
        private void LegendWishExchangeOneHandler(TMsgBody netpackage)
        {

            LegendWishExchangeOneResult result = (netpackage.registerObj as LegendWishExchangeOnePackage).result;

            if (result == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(result.msg))
            {
                GameCommon.ShowTips(result.msg);
                return;
            }

            //刷新一次商店数据
            SendReqLegendWishExchangeShop();

            //礼包弹窗
            List<LegendWishRewardInfo> rewards = result.rewards;
            // Each LegendWishRewardInfo becomes one RewardItem, kept in the same order and not
            // merged, unlike in ZhengHeJiangLi.
            List<RewardItem> itemDatas = new List<RewardItem>();
            for (int i = 0; i < rewards.Count; i++)
            {
                string itemId = rewards[i].itemId;
                long count = rewards[i].count;
                RewardItem rewardItem = new RewardItem(itemId, count);
                itemDatas.Add(rewardItem);
            }
            UIRewardPopupsMgr.Instance.OpenWindowNormal(itemDatas);


        }

        /// <summary>
        /// Sets firstRewardState to 3 on the cached info result without refetching. It then shows
        /// the rewards in the popup, built the same way as in the exchange handler.
        /// </summary>
        private void LegendWishFirstRewardHandler(TMsgBody netpackage)
        {
            LegendWishFirstRewardResult result = (netpackage.registerObj as LegendWishFirstRewardPackage).result;

            if (result == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(result.msg))
            {
                GameCommon.ShowTips(result.msg);
                return;
            }

            legendWishInfoResult.firstRewardState = 3;
            EventCenter.Instance.SendEvent(UIEventType.UI_LEGENDWISH_UPDATE_FIRST_REWARD);

            //开宝箱
            List<LegendWishRewardInfo> rewards = result.rewards;
            List<RewardItem> itemDatas = new List<RewardItem>();
            for (int i = 0; i < rewards.Count; i++)
            {
                string itemId = rewards[i].itemId;
                long count = rewards[i].count;
                RewardItem rewardItem = new RewardItem(itemId, count);
                itemDatas.Add(rewardItem);
            }
            UIRewardPopupsMgr.Instance.OpenWindowNormal(itemDatas);

        }


        /// <summary>
        /// Running total of lottery rewards across draws, with one entry per itemId, kept in
        /// descending order by ZhengHeJiangLi and SortData. This class only appends to it or
        /// increments its counts.
        /// </summary>
        public List<RewardItem> allLotteryRewards = new List<RewardItem>();

        /// <summary>
        /// 获取传奇鸿愿状态
        /// </summary>
        public void SendReqLegendWishInfo()
        {
            // No params are needed; the action name matches the legendWishInfo case of the reply
            // switch.
            BaseNetSendPackage baseSend = QMessageTools.GetBaseSendPackage("dizhu", "legendWishInfo");

            QMsgService.Instance.SendMsg(baseSend);
        }

        /// <summary>
        /// 传奇鸿愿抽奖
        /// </summary>
        public void SendReqLottery(int count)
        {
            // The generic overload creates a LegendWishLotteryActionVo as params, which is filled
            // with the number of draws before sending.
            BaseNetSendPackage baseSend = QMessageTools.GetBaseSendPackage<LegendWishLotteryActionVo>("dizhu", "legendWishLottery");
            (baseSend.@params as LegendWishLotteryActionVo).count = count;
            QMsgService.Instance.SendMsg(baseSend);
        }

        /// <summary>
        /// 传奇鸿愿角色列表
        /// </summary>
        public void SendReqLegendWishRole()
        {
            BaseNetSendPackage baseSend = QMessageTools.GetBaseSendPackage("dizhu", "legendWishRole");
            QMsgService.Instance.SendMsg(baseSend);
        }

        /// <summary>
        /// 选择角色
        /// </summary>
        public void SendReqLegendWishSelectRole(string roleId)
        {
            BaseNetSendPackage baseSend = QMessageTools.GetBaseSendPackage<LegendWishSelectRoleActionVo>("dizhu", "legendWishSelect");
            (baseSend.@params as LegendWishSelectRoleActionVo).roleItemId = roleId;
            QMsgService.Instance.SendMsg(baseSend);
        }

        /// <summary>
        /// 传奇鸿愿商店-月卡秘宝礼包
        /// </summary>
        public void SendReqLegendWishGiftPack()
        {
            BaseNetSendPackage baseSend = QMessageTools.GetBaseSendPackage("dizhu", "legendWishBundle");
            QMsgService.Instance.SendMsg(baseSend);
        }

        /// <summary>
        /// 传奇鸿愿商店
        /// </summary>
        public void SendReqLegendWishExchangeShop()
        {
            BaseNetSendPackage baseSend = QMessageTools.GetBaseSendPackage("dizhu", "legendWishStore");
            QMsgService.Instance.SendMsg(baseSend);
        }

        /// <summary>
        /// 传奇鸿愿兑换
        /// </summary>
        public void SendReqLegendWishExchangeOne(int storeId, int count)
        {
            // storeId picks the shop entry and count the quantity; the reply is handled by
            // LegendWishExchangeOneHandler.
            BaseNetSendPackage baseSend = QMessageTools.GetBaseSendPackage<LegendWishExchangeOneActionVo>("dizhu", "legendWishExchange");
            LegendWishExchangeOneActionVo actionVo = (baseSend.@params as LegendWishExchangeOneActionVo);
            actionVo.storeId = storeId;
            actionVo.count = count;
            QMsgService.Instance.SendMsg(baseSend);
        }

        /// <summary>
        /// 领取首次
        /// </summary>
        public void SendReqLegendWishFirstReward()
        {
            BaseNetSendPackage baseSend = QMessageTools.GetBaseSendPackage("dizhu", "legendWishRewards");
            QMsgService.Instance.SendMsg(baseSend);
        }

        /// <summary>
        /// Merges one draw's rewards into allLotteryRewards. A reward whose transform has a
        /// non-empty itemId is counted as that item and count instead of the original. Each
        /// resulting item either adds to the entry with the same itemId or is appended as a new
        /// entry. Example: the list holds a:3 with count 2, and the draw gives a:3 with count 1
        /// plus a reward transformed to b:1 with count 5. The result is a:3 with count 3 and b:1
        /// with count 5, and SortData keeps a:3 before b:1.
        /// </summary>
        public void ZhengHeJiangLi(List<LegendWishLotteryReward> rewards)
        {

            foreach (LegendWishLotteryReward reward in rewards)
            {
                var itemId = reward.itemId;
                var count = reward.count;
                if (reward.transform != null && !string.IsNullOrEmpty(reward.transform.itemId))
                {
                    itemId = reward.transform.itemId;
                    count = reward.transform.count;
                }

                // isteshu stays true only when no entry with this itemId exists yet; a matching
                // entry is updated in place.
                bool isteshu = true;
                foreach (var _itemId in allLotteryRewards)
                {
                    if (itemId == _itemId.itemId)
                    {
                        isteshu = false;
                        _itemId.count += count;
                        break;
                    }
                }
                if (isteshu)
                    allLotteryRewards.Add(new RewardItem(itemId, count));
            }

            //排序
            SortData(allLotteryRewards);
        }

        /// <summary>
        /// Sorts in place by the segment of itemId after the first colon. The literal chip counts
        /// as priority 0, any other value is parsed as an integer, and higher priorities come
        /// first. Every itemId therefore needs a colon followed by chip or an integer. Example:
        /// x:5, y:chip and z:12 end up as z:12, x:5, y:chip. An empty list returns at once.
        /// </summary>
        public void SortData(List<RewardItem> _allRewardList)
        {
            if (_allRewardList.Count < 1)
                return;

            _allRewardList.Sort(delegate (RewardItem a, RewardItem b)
            {
                string rewardA = a.itemId.Split(':')[1];
                int priorityA = rewardA.Equals("chip") ? 0 : int.Parse(rewardA);
                string rewardB = b.itemId.Split(':')[1];
                int priorityB = rewardB.Equals("chip") ? 0 : int.Parse(rewardB);
                // Subtracting A's priority from B's gives descending order.
                return priorityB - priorityA;
            });
        }

    }


}
