/*
 * Keeps the client's bag contents grouped into item, exchange, ticket and experience lists, and
 * tracks which entries the player has not yet seen for red-dot badges. Replies on the "item"
 * channel drive it. A list_with_tabs reply rebuilds the lists and then recomputes the badges
 * against id lists saved locally, while UpdateLoaclIdList marks everything current as seen and
 * saves it. Using an item goes through an expiry check whose reply either dispatches an action by
 * category and kind or reloads the bag. Box and reward replies on two other channels open a reward
 * popup.
 */
using UnityEngine;
using System.Collections.Generic;
using DDZ.UI;
using System;
using UnityEngine.Serialization;

namespace DDZ
{
    public class BagMgr : MonoSingleton<BagMgr>
    {
        /// <summary>
        /// The bag lists stay null until a tabbed list reply assigns them, and a list whose tab is
        /// missing from every reply stays null. GetBagItemDataById, CheckAndUpdateRedPointInfo and
        /// UpdateLoaclIdList iterate them without a null check, so they need that reply to have
        /// arrived first.
        /// </summary>
        public List<BagListTabItem> itemList;
        /// <summary>
        /// Each id list holds the ids the player has already seen; it is loaded in Init and saved
        /// by UpdateLoaclIdList. An entry whose id is absent from its id list counts as new.
        /// </summary>
        public List<long> itemIdList;
        public List<BagListTabItem> exchangeList;
        public List<long> exchangeIdList;
        public List<BagListTabItem> ticketList;
        public List<long> ticketIdList;
        public List<BagListTabItem> experienceList;
        public List<long> experienceIdList;

        /// <summary>
        /// This flag goes true in Init and on the UI_SERVER_BAG_UPDATE event, and false when a
        /// list_with_tabs reply is handled.
        /// </summary>
        public bool toUpdateBag { get; protected set; } //  物品是否需要更新

        public bool totalRedPoint; // 总红点
        public bool itemRedPoint; // 道具页面红点
        public bool exchangeRedPoint; // 兑换页面红点
        public bool ticketRedPoint; // 赛事页面红点
        public bool experienceRedPoint; // 体验道具页面红点
        /// <summary>
        /// This count covers unseen entries across the item, exchange and ticket lists.
        /// CheckAndUpdateRedPointInfo recomputes it and UpdateLoaclIdList zeroes it.
        /// </summary>
        public int totalCountForLobby { get; protected set; } // 未领取的道具个数

        [Serializable]
        public enum BagShowType
        {
            Bag,
            ExperienceBag,
        }

        /// <summary>
        /// Both open methods set this to Bag; nothing in this class sets ExperienceBag.
        /// </summary>
        public BagShowType toShowBagType;
        /// <summary>
        /// -1 is the value ClearnData restores. The attribute lets Unity load values serialized
        /// under decoration_curType.
        /// </summary>
        [FormerlySerializedAs("decoration_curType")]
        public int bagOrStoreShowDecId = -1;
        public int isClickItem;

        public bool isChangeTab;

        public int bagOrStoreCurType;
        public int bagDefaultTabId;

        public BagTabsResult bagTabsResult;

        protected override void Init()
        {
            // Setup runs in order: subscriptions first, then fresh empty id lists, then any saved
            // id lists replace those per key.
            RegisterEvent();
            RegisterMsg();

            itemList = null;
            itemIdList = new List<long>();
            exchangeList = null;
            exchangeIdList = new List<long>();
            ticketList = null;
            ticketIdList = new List<long>();
            experienceList = null;
            experienceIdList = new List<long>();

            Dictionary<string, List<long>> localSaveIdList = SaveLocalDataMgr.GetBagItemDataForRedPoint();
            List<long> tempIdList;
            // TryGetValue sets tempIdList to null when the key is missing. The null check
            // therefore skips absent keys and keeps the empty list created above, and the same
            // variable can be reused for all four keys.
            localSaveIdList.TryGetValue("item", out tempIdList);
            if (tempIdList != null)
            {
                itemIdList = tempIdList;
            }
            localSaveIdList.TryGetValue("exchange", out tempIdList);
            if (tempIdList != null)
            {
                exchangeIdList = tempIdList;
            }
            localSaveIdList.TryGetValue("ticket", out tempIdList);
            if (tempIdList != null)
            {
                ticketIdList = tempIdList;
            }
            localSaveIdList.TryGetValue("experience", out tempIdList);
            if (tempIdList != null)
            {
                experienceIdList = tempIdList;
            }

            // toUpdateBag stays true until the first list_with_tabs reply clears it. All badges
            // start off until a list reply is checked.
            toUpdateBag = true;
            totalRedPoint = false;
            itemRedPoint = false;
            exchangeRedPoint = false;
            ticketRedPoint = false;
            experienceRedPoint = false;
            totalCountForLobby = 0;
        }

        public void Destroy()
        {
            // Undoes the two registrations made in Init; each unregister must name the same
            // delegate that was registered.
            UnRegisterEvent();
            UnRegisterMsg();
        }

        public void RegisterEvent()
        {
            EventCenter.Instance.Register(EventEnum.UI_SERVER_BAG_UPDATE, BagServerDataUpdate);
        }

        public void UnRegisterEvent()
        {
            EventCenter.Instance.Unregister(EventEnum.UI_SERVER_BAG_UPDATE, BagServerDataUpdate);
        }

        public void RegisterMsg()
        {
            // Three channels feed this class. Item replies go through the action switch in
            // BagMgrItemDatahandler, while show_rewards and show_box_rewards each open a reward
            // popup.
            QMsgService.Instance.RegisterMsg("item", BagMgrItemDatahandler);
            QMsgService.Instance.RegisterMsg("show_rewards", ShowRewardshandler);
            QMsgService.Instance.RegisterMsg("show_box_rewards", RewardsHandler);

        }

        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("item", BagMgrItemDatahandler);
            QMsgService.Instance.UnregisterMsg("show_rewards", ShowRewardshandler);
            QMsgService.Instance.UnregisterMsg("show_box_rewards", RewardsHandler);

        }

        public void BagServerDataUpdate()
        {
            // This only raises the flag; the bag is not re-requested here.
            toUpdateBag = true;
        }

		public BagListTabItem GetBagItemDataById(long id)
		{
            // Searches the item, exchange, ticket and experience lists in that order and returns
            // the first entry whose id matches, or null. An id present in two lists resolves to
            // the earlier list, and all four lists must be non-null.
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].id == id)
                {
                    return itemList[i];
                }
            }

            for (int i = 0; i < exchangeList.Count; i++)
            {
                if (exchangeList[i].id == id)
                {
                    return exchangeList[i];
                }
            }

            for (int i = 0; i < ticketList.Count; i++)
            {
                if (ticketList[i].id == id)
                {
                    return ticketList[i];
                }
            }

            for (int i = 0; i < experienceList.Count; i++)
            {
                if (experienceList[i].id == id)
                {
                    return experienceList[i];
                }
            }

            return null;
        }


        /// <summary>
        /// 发送带tab背包列表请求
        /// </summary>
        public void SendItemListWithTabsReqMsg()
        {
            // The reply is handled under list_with_tabs in BagMgrItemDatahandler.
            BaseNetSendPackage netMsg = QMessageTools.GetBaseSendPackage("item", "list_with_tabs");
            QMsgService.Instance.SendMsg(netMsg);
        }

        //检测道具是否过期
        public void SendItemCheckItemExpiresReqMsg(long itemId)
        {
            // The reply comes back as checkItemExpires_withTabs, and
            // CheckItemExpiresWithTabsHandler uses it to decide between acting on the item and
            // reloading the bag.
            BaseNetSendPackage netMsg = QMessageTools.GetBaseSendPackage<ItemCheckItemExpireswithTabsActionVo>("item", "checkItemExpires_withTabs");
            (netMsg.@params as ItemCheckItemExpireswithTabsActionVo).itemId = itemId;
            QMsgService.Instance.SendMsg(netMsg);
        }

        /// <summary>
        /// 发送道具使用消息（只包含在背包界面里面的使用）
        /// </summary>
        /// <param name="_kindId"> 道具id</param>
        /// <param name="count"> 使用数量 </param>
        /// <param name="_selectedItemIds"> 选中的道具id列表</param>
        public void SendItemOpenReqMsg(long _kindId, int count = 1, List<string> _selectedItemIds = null)
        {
            BaseNetSendPackage netMsg = QMessageTools.GetBaseSendPackage<ItemOpenActionVo>("item", "open");
            ItemOpenActionVo paramVo = netMsg.@params as ItemOpenActionVo;

            // kindId and the selection list are fields of the Vo, while the count goes into its
            // own params dictionary under "count"; a null _selectedItemIds is sent as is.
            paramVo.kindId = _kindId;

            paramVo.selectedItemIds = _selectedItemIds;

            paramVo.@params["count"] = count;

            QMsgService.Instance.SendMsg(netMsg);

            // A tabbed list request follows right after the open request, so its reply reloads the
            // lists; nothing waits for the open reply first.
            SendItemListWithTabsReqMsg();
        }

        /// <summary>
        /// 打开背包界面
        /// </summary>
        public void OpenBagView()
        {
            // Both open methods reset toShowBagType to Bag and show the loading overlay before
            // opening the view.
            toShowBagType = BagShowType.Bag;
            MonoSingleton<UILoadingView>.Instance.ShowWinLoading(20f, 0.04f, 1.0f, "正在加载中...", true);
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBagView>();
        }

        /// <summary>
        /// 打开指定tab页签的背包界面
        /// </summary>
        public void OpenBagViewWithTab(int tabId)
        {
            toShowBagType = BagShowType.Bag;
            MonoSingleton<UILoadingView>.Instance.ShowWinLoading(20f, 0.04f, 1.0f, "正在加载中...", true);
            // The callback sets startShowTabIndex only when the view it receives is a UIBagView; a
            // null or different view is ignored.
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIBagView>(((view) =>
            {
                if (view != null)
                {
                    UIBagView bagView = view as UIBagView;
                    if (bagView != null)
                    {
                        bagView.startShowTabIndex = tabId;
                    }
                }
            }));
        }

        protected void BagMgrItemDatahandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName) {

            case "tabInfo":
                {
                    // tabInfo replies only cache the tab layout and send UI_SHOP_TABS_UPDATE; they
                    // leave the bag lists alone.
                    bagTabsResult = (netpackage.registerObj as BagTabsPackage).result;
                    EventCenter.Instance.SendEvent(EventEnum.UI_SHOP_TABS_UPDATE);
                    break;
                }

            case "list":
                // A plain list reply is not parsed. It only triggers a tabbed list request, whose
                // reply is handled by the next case.
                SendItemListWithTabsReqMsg();
                break;
            case "list_with_tabs":
                // The flag is cleared before parsing, so it reads false even when the reply
                // carries an error and parsing returns early; NEW_BAG_DATA_UPDATA is sent in that
                // case too.
                SetToUpdateBag(false);
                ItemListWithTabsHandler(netpackage);
                EventCenter.Instance.SendEvent(EventEnum.NEW_BAG_DATA_UPDATA);
                break;
            case "checkItemExpires_withTabs":
                CheckItemExpiresWithTabsHandler(netpackage);
                break;
            }
    	}

        /// <summary>
        /// Builds rewards in server order but skips any reward whose itemId is not
        /// "item:14290". If no reward matches, the popup opens with an empty list.
        /// </summary>
        protected void ShowRewardshandler(TMsgBody netpackage){
            // Missing or empty rewards return before any popup opens.
            ShowRewardsResult result = (netpackage.registerObj as ShowRewardsPackage).result;
            if (result == null || result.rewards == null || result.rewards.Count == 0)
            {
                return;
            }
            List<RewardItem> rewardItems = new List<RewardItem>();
            for (int i = 0; i < result.rewards.Count; i++)
			{
                Reward reward = result.rewards[i];
                // This is a continue: only this reward is skipped and the rest are still built.
                if(reward.itemId != "item:14290"){
                    continue;
                }
                RewardItem item = null;
                // pic_yuan is used when it is non-empty and pic otherwise; RewardsHandler follows
                // the same rule.
                if (string.IsNullOrEmpty(reward.pic_yuan))
                {
                    item = new RewardItem(reward.itemId, reward.pic, reward.name, reward.count);
                }
                else
                {
                    item = new RewardItem(reward.itemId, reward.pic_yuan, reward.name, reward.count);
                }
                rewardItems.Add(item);
			}

            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems,okBtnDesc: "确定");
        }

        protected void CheckItemExpiresWithTabsHandler(TMsgBody netpackage)
        {
            // Reads the same BagListTabsData shape as a list reply, so the expired branch can pass
            // this payload to ItemListWithTabsHandler. A non-null error ends handling with no
            // feedback.
            BagListTabsData bagDatas = (netpackage.registerObj as BagListWithTabsPackage).result;
            if(bagDatas.error!= null)
            {
                return;
            }
            if (!bagDatas.expires)
			{
                // The item is looked up in the cached lists, not in the reply. When it is not
                // there, the bag view opens instead of acting on it.
                BagListTabItem itemData = GetBagItemDataById(bagDatas.itemId);
                if (itemData == null)
                {
                    OpenBagView();
                    return;
                }

                DoDifferentActionByBagData(itemData);
            }
            else
            {
                GameCommon.ShowTips("您使用的道具已过期");
                // The expired branch refreshes the lists from this reply, which changes them only
                // when the reply carries tabs, and then asks MatchMgr for room info.
                ItemListWithTabsHandler(netpackage);
                MonoSingleton<MatchMgr>.Instance.SendReqRoomHfsInfoMsg();
            }
        }

        /// <summary>
        /// 打开道具处理
        /// </summary>
        protected void ItemOpenHandler(TMsgBody netpackage)
        {
            // Follows the same steps as CheckItemExpiresWithTabsHandler, reading the reply as a
            // BagListWithTabsPackage.
            BagListTabsData bagDatas = (netpackage.registerObj as BagListWithTabsPackage).result;
            if (bagDatas.error != null)
            {
                return;
            }
        	if (!bagDatas.expires)
			{
                BagListTabItem itemData = GetBagItemDataById(bagDatas.itemId);
                if (itemData == null)
                {
                    OpenBagView();
                    return;
                }

                DoDifferentActionByBagData(itemData);
            }
            else
            {
                GameCommon.ShowTips("您使用的道具已过期");
                ItemListWithTabsHandler(netpackage);
                MonoSingleton<MatchMgr>.Instance.SendReqRoomHfsInfoMsg();
            }
        }

        /// <summary>
        /// 带标签的列表
        /// </summary>
        protected void ItemListWithTabsHandler(TMsgBody netpackage)
        {
            BagListTabsData bagDatas = (netpackage.registerObj as BagListWithTabsPackage).result;
            if (bagDatas.error != null)
            {
                return;
            }
            // A reply without tabs leaves every list as it was and sends no refresh event. With
            // tabs, only the lists whose tab is present are replaced.
            if (bagDatas.tabs != null && bagDatas.tabs.Count > 0)
            {
                // itemList is reset so that tabs 1 and 7 merge into one list. The first of them
                // becomes itemList itself and the other's items are appended to it; for example,
                // tab 1 with ids [a, b] and tab 7 with [c] give itemList [a, b, c], held in tab
                // 1's list object.
                itemList = null;
                for (int i = 0; i < bagDatas.tabs.Count; i++)
                {
                    BagListTabData tempData = bagDatas.tabs[i];
                    switch (tempData.tab)
                    {
                        case 1:     // 道具
                        case 7:     // 最近获得
                            {
                                if (itemList == null)
                                {
                                    itemList = tempData.items;
                                }
                                else
                                {
                                    for (int j = 0; j < tempData.items.Count; j++)
                                    {
                                        itemList.Add(tempData.items[j]);
                                    }
                                }
                                
                                // This scan runs after each merged tab and removes only the first
                                // entry with kindId 1311 it finds, then stops. For example,
                                // [x(1311), y, z(1311)] becomes [y, z(1311)], and z is removed
                                // only if a later merged tab triggers another pass.
                                for (int j = 0; j < itemList.Count; j++)
                                {
                                    if(itemList[j].kindId == 1311)
                                    {
                                        itemList.Remove(itemList[j]);
                                        break;
                                    }
                                }
                                break;
                            }
                        case 2:     // 优惠券
                            {
                                // The other tabs replace their list with the reply's list object
                                // outright; unknown tab numbers are skipped.
                                exchangeList = tempData.items;
                                break;
                            }
                        case 3:     // 赛事门票
                            {
                                ticketList = tempData.items;                                
                                break;
                            }
                        case 5:     // 体验道具
                            {
                                experienceList = tempData.items;
                                break;
                            }
                        default:
                            break;
                    }
                }
                // 拿到所有背包道具之后，检测红点情况
                CheckAndUpdateRedPointInfo();
                // 通知背包页面更新
                EventCenter.Instance.SendEvent(EventEnum.UI_BAG_ALL_DATA_REFRESH_NEW);
            }
        }

        public void CheckAndUpdateRedPointInfo()
        {
            // Resets every badge flag and the count, then marks as new each entry whose id is
            // missing from its saved id list. For example, itemIdList {10, 11} with item ids 10,
            // 12 and 13 marks 12 and 13 new, sets itemRedPoint and adds 2 to totalCountForLobby.
            // Only the item, exchange and ticket lists are scanned, and this method never sets
            // isNew back to false.
            itemRedPoint = false;
            exchangeRedPoint = false;
            ticketRedPoint = false;
            totalRedPoint = false;
            experienceRedPoint = false;
            totalCountForLobby = 0;
            for (int i = 0; i < itemList.Count; i++)
            {
                if (!itemIdList.Contains(itemList[i].id))
                {
                    itemRedPoint = true;
                    // 大厅红点表现需要
                    itemList[i].isNew = true;
                    totalCountForLobby++;
                }
            }

            for (int i = 0; i < exchangeList.Count; i++)
            {
                if (!exchangeIdList.Contains(exchangeList[i].id))
                {
                    exchangeRedPoint = true;
                    // 大厅红点表现需要
                    exchangeList[i].isNew = true;
                    totalCountForLobby++;
                }
            }

            for (int i = 0; i < ticketList.Count; i++)
            {
                if (!ticketIdList.Contains(ticketList[i].id))
                {
                    ticketRedPoint = true;
                    // 大厅红点表现需要
                    ticketList[i].isNew = true;
                    totalCountForLobby++;
                }
            }

            // The total badge is the OR of the three scanned tab badges; experienceRedPoint, reset
            // above, is not part of it.
            if (itemRedPoint || ticketRedPoint || exchangeRedPoint)
            {
                totalRedPoint = true;
            }

            EventCenter.Instance.SendEvent(EventEnum.UI_BAG_LOBBY_BUTTON_RED_POINT_STATUS_CHANGE);
        }

        // 更新本地存储ItemId数据
        public void UpdateLoaclIdList()
        {
            // The saved id lists are cleared and refilled in place from the current lists, so the
            // next CheckAndUpdateRedPointInfo finds nothing new until the bag gains new ids. All
            // four bag lists must be loaded.
            itemIdList.Clear();
            for (int i = 0; i < itemList.Count; i++)
            {
                itemIdList.Add(itemList[i].id);
            }

            exchangeIdList.Clear();
            for (int i = 0; i < exchangeList.Count; i++)
            {
                exchangeIdList.Add(exchangeList[i].id);
            }

            ticketIdList.Clear();
            for (int i = 0; i < ticketList.Count; i++)
            {
                ticketIdList.Add(ticketList[i].id);
            }
            
            experienceIdList.Clear();
            for (int i = 0; i < experienceList.Count; i++)
            {
                experienceIdList.Add(experienceList[i].id);
            }

            // These four keys must match the ones Init reads back; if either side changes a key,
            // that saved list is not found on the next launch.
            Dictionary<string, List<long>> localSaveIdList = new Dictionary<string, List<long>>();
            localSaveIdList.Add("item", itemIdList);
            localSaveIdList.Add("exchange", exchangeIdList);
            localSaveIdList.Add("ticket", ticketIdList);
            localSaveIdList.Add("experience", experienceIdList);
            SaveLocalDataMgr.SaveBagItemDataForRedPoint(localSaveIdList);

            // Only the lobby count is reset here; the badge flags and isNew stay as they were
            // until ClearAllNewLabel runs.
            totalCountForLobby = 0;
            EventCenter.Instance.SendEvent(EventEnum.UI_BAG_LOBBY_BUTTON_RED_POINT_STATUS_CHANGE);
        }

        // 清除所有"new"文字标签
        public void ClearAllNewLabel()
        {
            // Skips null lists and null entries. It turns off every badge flag but leaves
            // totalCountForLobby and the saved id lists unchanged.
            if (itemList != null)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    if(itemList[i] != null)
                    {
                        itemList[i].isNew = false;
                    }
                }
            }
            
            if (exchangeList != null)
            {
                for (int i = 0; i < exchangeList.Count; i++)
                {
                    if (exchangeList[i] != null)
                    {
                        exchangeList[i].isNew = false;
                    }
                }
            }

            if (ticketList != null)
            {
                for (int i = 0; i < ticketList.Count; i++)
                {
                    if (ticketList[i] != null)
                    {
                        ticketList[i].isNew = false;
                    }
                }
            }
            
            if (experienceList != null)
            {
                for (int i = 0; i < experienceList.Count; i++)
                {
                    if (experienceList[i] != null)
                    {
                        experienceList[i].isNew = false;
                    }
                }
            }

            itemRedPoint = false;
            exchangeRedPoint = false;
            ticketRedPoint = false;
            totalRedPoint = false;
            experienceRedPoint = false;
        }


        /// <summary>
        /// 不同道具有不同的表现
        /// </summary>
        /// <param name="bagData"> 背包内数据</param>
        private void DoDifferentActionByBagData(BagListTabItem bagData)
        {
            // Chooses the action by catagoryId first (1, 2 or 7; any other value does nothing),
            // then by kindId inside category 1. Category-1 kinds that match no branch fall back to
            // opening the mode view.
            switch (bagData.catagoryId)
            {
                case 1:     // 道具
                    {
                        if (bagData.kindId == 14227) // 兑换券道具
                        {
                            UIBulletinActivityMgr.Instance.defaultTabId = "activity_exchange";
                            UIBulletinActivityMgr.Instance.OpenWindow(true, false);
                        }
                        else if (bagData.kindId == 13656) // 满天星道具
                        {
                            // The bag closes only when ranked play is unlocked and no table game
                            // is running. Otherwise a tip names the blocking condition, using
                            // LobbyMgr.count_dajiang when play is still locked.
                            if (UserData.Instance.unLockMode.paiWeiUnlock)
                            {
                                if (MonoSingleton<TableManager>.Instance.IsInTableGame())
                                {
                                    GameCommon.ShowTips("您正在对局中，无法跳转，等对局结束即可跳转");
                                }
                                else
                                {
                                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBagView>();
                                }
                            }
                            else
                            {
                                GameCommon.ShowTips(MonoSingleton<LobbyMgr>.Instance.count_dajiang.ToString() + "局后即可解锁排位赛");
                            }
                        }
                        else if(13652 == bagData.kindId || 13698 == bagData.kindId || 13699 == bagData.kindId)// 马戏团道具 -- 防诈骗/反沉迷/锵锵礼包
                        {
                            // These kinds are opened directly through SendItemOpenReqMsg, and the
                            // early return skips closing the personal-info view below.
                            SendItemOpenReqMsg(bagData.id);
                            return;
                        }
                        else if (bagData.kindId == 14288 || bagData.kindId == 14289 || bagData.kindId == 14290 || bagData.kindId == 14291
                        || bagData.kindId == 14292|| bagData.kindId == 16003|| bagData.kindId == 14293) // -- 元宝礼盒|| 钻石礼盒 || 竞技点礼盒+  || 招财猫 || 推币机 || 十里桃花入场券 || 金元宝 || 话币
                        {
                            QuickStartLogicCtrl.Instance.QuickStartBtnFunction("");
                        }
                        else if (bagData.kindId == 6666) // 自选装扮卡
                        {
                            DecorationMgr.Instance.OpenStoreDecorationView();
                        }
                        else if (bagData.kindId == 18100 || bagData.kindId == 18101 || bagData.kindId == 18102 ||
                            bagData.kindId == 18103 || bagData.kindId == 18104 || bagData.kindId == 18105) // 福运卡
                        {
                            // Both branches send the same lucky_hunt_enter tracking event, each
                            // with its own parameter array.
                            if (MonoSingleton<UILuckyHuntMgr>.Instance.isUnlockLuckyHunt())
                            {
                                var param = new []
                                {
                                    "card1",
                                    "prop"
                                };
                                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "lucky_hunt_enter", param);
                                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILuckyHuntView>();
                            }
                            else
                            {
                                var param = new[]
                               {
                                    "card1",
                                    "level_limnit",
                                    "card2",
                                    "bag"
                                };
                                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "lucky_hunt_enter", param);
                                GameCommon.ShowTips("用户等级6级解锁！");
                            }
                        }
                        else if (bagData.kindId == 18106 || bagData.kindId == 18107 || bagData.kindId == 18108 ||
                            bagData.kindId == 18109 || bagData.kindId == 18110) // 福运卡2
                        {
                            MonoSingleton<UIMoreFortuneMgr>.Instance.SendRequestMoreFortuneInfo();
                        }
                        else if (bagData.kindId == 18111) // 福来捕鱼
                        {
                            MonoSingleton<LuckyIceFishMgr>.Instance.SendBaseReqInfo();
                        }
                        else if (bagData.kindId == 18154) // Vip
                        {
                            // The tab number is stored on DecorationMgr before the store opens; 15
                            // and 16 are the values used for these two kinds.
                            DecorationMgr.Instance.willShowTabInDecorationStore = 15;
                            DecorationMgr.Instance.OpenDecorationStore();
                        }
                        else if (bagData.kindId == 18155) // 至尊Vip
                        {
                            DecorationMgr.Instance.willShowTabInDecorationStore = 16;
                            DecorationMgr.Instance.OpenDecorationStore();
                        }
                        else
                        {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIModeView>();
                        }

                        // 关闭开启包的界面
                        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIPersonalInfoView>())
                        {
                            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIPersonalInfoView>();
                        }
                        break;
                    }
                case 2:     // 兑换券
                    {
                        // 显示地址或者手机号填写界面
                        ToShowExchangeTipsViewAndExchangeItem(bagData);
                        break;
                    }
                case 7:     // 比赛卷
                    {
                        // A match ticket leads to the match room only when matches are open in the
                        // lobby, the match session exists and matchSwitch is 1. Both failure paths
                        // show the same tip.
                        if (MonoSingleton<LobbyMgr>.Instance.matchOpen)
                        {
                            Sessions matchSession = MonoSingleton<RoomMgr>.Instance.sessionMatch;
                            if (matchSession != null && matchSession.matchSwitch == 1)
                            {
                                MonoSingleton<MatchMgr>.Instance.ToShowMatchRoomView();
                            }
                            else
                            {
                                GameCommon.ShowTips("比赛场本赛季已结束，即将再次开赛");
                            }
                        }
                        else
                        {
                            GameCommon.ShowTips("比赛场本赛季已结束，即将再次开赛");
                        }
                        break;
                    }
                default:
                    break;
            }
        }
        
        /// <summary>
        /// 显示兑换弹窗（手机号or收货地址）
        /// </summary>
        public void ToShowExchangeTipsViewAndExchangeItem(BagListTabItem bagData)
        {
            // Only the first action named "exchange" counts. needAddress 1 stores the item name on
            // ExchangeInfoMgr and opens the address form, any other value opens the phone form,
            // and with no such action a tip is shown.
            for (int i = 0; i < bagData.actions.Count; i++)
            {
                if (bagData.actions[i].action == "exchange")
                {
                    if (bagData.actions[i].@params.needAddress == 1)
                    {
                        Singleton<ExchangeInfoMgr>.Instance.exchangeName = bagData.name;
                        Singleton<ExchangeInfoMgr>.Instance.ShowDetailAddressExchangeWindowFromBag(bagData.id, bagData.name);
                        return;
                    }
                    else
                    {
                        Singleton<ExchangeInfoMgr>.Instance.ShowPhoneExchangeWindowFromBag(bagData.id, bagData.name);
                        return;
                    }
                }
            }
            
            // 非满足条件直接提示功能暂未开放
            GameCommon.ShowTips("功能暂未开放");
        }

        public bool SetToUpdateBag(bool flag = false)
        {
            // Returns the value just stored, so callers can set and test the flag in one
            // expression; the default argument clears it.
            toUpdateBag = flag;
            return toUpdateBag;
        }

        public void SendTabsReqMsg()
        {
            // The reply arrives as tabInfo and is cached in bagTabsResult.
            BaseNetSendPackage netMsg = QMessageTools.GetBaseSendPackage("item", "tabInfo");
            QMsgService.Instance.SendMsg(netMsg);
        }

        public void ClearnData(){
            // Resets the tab cache, the decoration id to its -1 default and the default tab to 0,
            // and clears DecorationMgr.showItemInfo. The bag lists and id lists are kept.
            bagTabsResult = null;
            bagOrStoreShowDecId = -1;
            Singleton<DecorationMgr>.Instance.showItemInfo.Clear();
            bagDefaultTabId = 0;
        }

        //打开宝箱奖励弹出框
        protected void RewardsHandler(TMsgBody netpackage)
        {
            // Guards against a null registerObj before casting, then builds a popup entry for
            // every reward in server order, with no itemId filter.
            if (netpackage.registerObj == null)
            {
                return;
            }
            ShowRewardsResult result = (netpackage.registerObj as ShowRewardsPackage).result;
            if (result == null || result.rewards == null || result.rewards.Count == 0)
            {
                return;
            }
            List<RewardItem> rewardItems = new List<RewardItem>();
            for (int i = 0; i < result.rewards.Count; i++)
            {
                Reward reward = result.rewards[i];
                RewardItem item = null;
                if (string.IsNullOrEmpty(reward.pic_yuan))
                {
                    item = new RewardItem(reward.itemId, reward.pic, reward.name, reward.count);
                }
                else
                {
                    item = new RewardItem(reward.itemId, reward.pic_yuan, reward.name, reward.count);
                }
                rewardItems.Add(item);
            }

            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems,
            okBtnDesc: "确定");
        }
    }
}
