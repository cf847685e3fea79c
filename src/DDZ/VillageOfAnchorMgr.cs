/*
 * Keeps client-side state for the village screens and talks to the server over the dizhu channel
 * of QMsgService. Init registers RecvMsg_DiZhu_Handler on that channel and Destroy removes it. In
 * between, the Send methods build packages named by an action, most of them stamped with
 * currSelectVillageId. The handler switches on the reply's action name, stores each result in a
 * public field or curr counter, and raises EventCenter events so views can re-read those fields.
 * Several replies chain further requests: the info reply, the select reply and a successful bag
 * share call SendReqList, and a bag open re-requests the bag list.
 */
using DDZ;
using System;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using DDZ.UI;
using EvmeTia;

namespace DDZ
{
    public class VillageOfAnchorMgr : Singleton<VillageOfAnchorMgr>
    {
        /// <summary>
        /// Registers the dizhu handler, which stays registered until Destroy calls UnRegisterMsg.
        /// </summary>
        protected override void Init()
        {
            RegisterMsg();
        }

        /// <summary>
        /// Set by the getPokerUnionInfo reply. The getSheepFoldInfo reply writes into its activity
        /// list, so the info reply must have been handled before any sheepfold reply.
        /// </summary>
        public VillageOfAnchorMainResult VillageMainData;
        /// <summary>
        /// Replaced by each getSheepFoldInfo reply, which also feeds the worth, fans, prosperity
        /// and count fields below.
        /// </summary>
        public VillageOfAnchorSheepsResult VillageSheepData;
        /// <summary>
        /// Set by getPokerUnionNews. The getSheepFoldInfo reply replaces its news list, so this
        /// must already be loaded by then.
        /// </summary>
        public VillageOfAnchorNewsResult VillageNewsData;
        /// <summary>
        /// Null until the first getPokerUnionList reply. The handler uses that null check to tell a
        /// first load from a refresh, and ClearnData does not reset it.
        /// </summary>
        public VillageOfAnchorListResult listData;
        /// <summary>
        /// Filled by the getPokerUnionJoined reply, which uses the same package type as the main
        /// list.
        /// </summary>
        public VillageOfAnchorListResult attentionData;
        /// <summary>
        /// rankData comes from getSheepDiary and experienceData from getPokerUnionDailyBoard. Both
        /// use one result type but are cached separately.
        /// </summary>
        public VillageOfAnchorRankResult rankData;
        public VillageOfAnchorRankResult experienceData;
        public VillageOfAnchorShopResult shopData;
        public VillageLuckyBagListResult bagListData;
        /// <summary>
        /// Written by both the open reply and the detail reply, so it holds whichever of the two
        /// arrived last.
        /// </summary>
        public VillageLuckyBagOpenResult bagOpenResult;
        /// <summary>
        /// Not assigned in this class. After an open reply with isOK 1 or 2, its current value is
        /// sent as listType to refresh the bag list.
        /// </summary>
        public int bagListType;
        /// <summary>
        /// The reply's rankType picks the slot: exactly "juji" (ordinal compare) goes to
        /// honorData_Juji, and any other value goes to honorData_Cishan.
        /// </summary>
        public VillageOfAnchorHonorResult honorData_Juji;
        public VillageOfAnchorHonorResult honorData_Cishan;

        /// <summary>
        /// Changed only by a select reply with code 0. Reply type 1 makes it true and any other
        /// type makes it false; other codes leave it unchanged.
        /// </summary>
        public bool currSelectState;
        /// <summary>
        /// Overwritten by the info, sheepfold, collect and collect-success replies, and set to 0 by
        /// a successful sale. ClearnData does not reset it.
        /// </summary>
        public long currAllSheepWorth;
        public long currFans = 0;
        public long currProsperity = 0;
        /// <summary>
        /// Stamped into every SendAction, SendSelect and SendReqRank request. It is updated from
        /// basic.id by each info reply and zeroed by ClearnData.
        /// </summary>
        public int currSelectVillageId;

        /// <summary>
        /// Remaining feed and collect counts, refreshed by the sheepfold, feed, collect and
        /// feed-count replies.
        /// </summary>
        public int currCanFeedTimes = 0;
        public int currCanCollectTimes = 0;

        /// <summary>
        /// Takes goldChange from every doSheepLottery reply before the code is checked, so a failed
        /// collect updates it too.
        /// </summary>
        public int currGetCoin = 0;

        /// <summary>
        /// Resets the selected village's data, its counters and the fly end position. It leaves
        /// currAllSheepWorth, the list, attention, rank, shop, bag and honor caches, bagListType
        /// and the nested show lists as they are, and the handler stays registered.
        /// </summary>
        public void ClearnData()
        {
            VillageMainData = null;
            VillageSheepData = null;
            VillageNewsData = null;
            currCanFeedTimes = 0;
            currFans = 0;
            currProsperity = 0;
            currCanCollectTimes = 0;
            currSelectVillageId = 0;
            currGetCoin = 0;
            currSelectState = false;
            _FlyPrefabEndPos = Vector3.zero;
        }

        /// <summary>
        /// Only unregisters the handler. Cached data is not touched, so state survives unless
        /// ClearnData is also called.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();
        }

        /// <summary>
        /// Created empty, and never filled or cleared by this class.
        /// </summary>
        public List<List<VillageOfAnchorListInfo>> showInfoData = new List<List<VillageOfAnchorListInfo>>();

        public List<List<VillageOfAnchorShopInfo>> shopShowData = new List<List<VillageOfAnchorShopInfo>>();

        public List<List<VillageLuckyBag>> villageLuckyBagListData = new List<List<VillageLuckyBag>>();

        public enum SheepState
        {
            idle1,
            eat,
            idle2,
            collectSuccess
        }

        public enum ChickenState
        {
            none,
            idle,
            eat,
            collectSuccess,
            collectFail
        }

        /// <summary>
        /// Every Send method here uses the dizhu channel, so all the replies they cause come back
        /// through this one handler.
        /// </summary>
        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }

        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }

        /// <summary>
        /// Uses BaseSendActionVoImpl with no fields set, so only the action name goes out. The info
        /// reply, the select reply and a successful bag share also call this.
        /// </summary>
        public void SendReqList()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<BaseSendActionVoImpl>("dizhu", "getPokerUnionList");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Sends the selected village id and the given type. The reply's own type field, not this
        /// argument, decides currSelectState.
        /// </summary>
        public void SendSelect(int type)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<SelectVillageSendVo>("dizhu", "selectPokerUnion");
            SelectVillageSendVo sendHead = package.@params as SelectVillageSendVo;
            sendHead.id = currSelectVillageId;
            sendHead.type = type;
            QMsgService.Instance.SendMsg(package);
        }
        
        /// <summary>
        /// Shared builder for requests whose only parameter is the selected village id. Each action
        /// name passed in has a case of the same name in RecvMsg_DiZhu_Handler.
        /// </summary>
        public void SendAction(string action)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<GetVillageDataBaseSendVo>("dizhu", action);
            GetVillageDataBaseSendVo sendHead = package.@params as GetVillageDataBaseSendVo;
            sendHead.id = currSelectVillageId;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendDetails()
        {
            // Its reply sets currSelectVillageId from the server's basic.id and then triggers
            // SendReqList.
            SendAction("getPokerUnionInfo");
        }

        public void SendNews()
        {
            SendAction("getPokerUnionNews");
        }

        /// <summary>
        /// The reply refreshes five counters, replaces the news and activity lists, and raises five
        /// update events.
        /// </summary>
        public void SendSheepfold()
        {
            SendAction("getSheepFoldInfo");
        }

        /// <summary>
        /// A reply with code 1 opens the VillageOfAnchorTip window instead of showing tips.
        /// </summary>
        public void SendFeed()
        {
            SendAction("feedSheep");
        }

        /// <summary>
        /// Handled under doSheepLottery, where the code and the sign of goldChange choose the
        /// outcome.
        /// </summary>
        public void SendCollect()
        {
            SendAction("doSheepLottery");
        }

        /// <summary>
        /// On success the reply handler zeros currAllSheepWorth and raises the collect-sheep event.
        /// </summary>
        public void SendSale()
        {
            SendAction("saleSheep");
        }

        /// <summary>
        /// 请求公会日榜
        /// </summary>
        public void SendReqExperience()
        {
            // The reply fills experienceData.
            SendAction("getPokerUnionDailyBoard");
        }

        /// <summary>
        /// 请求超市
        /// </summary>
        public void SendReqSupermarket()
        {
            // The reply fills shopData.
            SendAction("getPokerUnionShop");
        }

        /// <summary>
        /// Does not send currSelectVillageId. The reply is cached by the rankType it carries, not
        /// by the argument passed here.
        /// </summary>
        public void SendHonorMgr(int anchorId, string rankType)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<VillageHonorVo>("dizhu", "pokerunion_honor_board");
            VillageHonorVo sendHead = package.@params as VillageHonorVo;
            sendHead.anchorId = anchorId;
            sendHead.rankType = rankType;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendReqRank(int type)
        {
            // The reply is cached in rankData.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<VillageRankVo>("dizhu", "getSheepDiary");
            VillageRankVo sendHead = package.@params as VillageRankVo;
            sendHead.id = currSelectVillageId;
            sendHead.type = type;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendReqPsesonal(int userId)
        {
            // Sends a user id instead of the village id, and the reply lands in attentionData.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<GetVillagePersonalSendVo>("dizhu", "getPokerUnionJoined");
            GetVillagePersonalSendVo sendHead = package.@params as GetVillagePersonalSendVo;
            sendHead.otherUserId = userId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Takes the anchor id explicitly. After an open reply, the handler calls this again with
        /// bagListType and currSelectVillageId.
        /// </summary>
        public void SendLuckyBagList(int listType, int anchorId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<VillageLuckyBagListSendVo>("dizhu", "pokerunion_lucky_bag_list");
            VillageLuckyBagListSendVo sendHead = package.@params as VillageLuckyBagListSendVo;
            sendHead.listType = listType;
            sendHead.anchorId = anchorId;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Sends the bag and anchor ids. The reply may show a reward popup and then refreshes the
        /// bag list.
        /// </summary>
        public void SendLuckyBagOpen(string bagId, int anchorId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<VillageLuckyBagSendVo>("dizhu", "pokerunion_lucky_bag_open");
            VillageLuckyBagSendVo sendHead = package.@params as VillageLuckyBagSendVo;
            sendHead.bagId = bagId;
            sendHead.anchorId = anchorId;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendLuckyBagShare(string typeId, int anchorId)
        {
            // Sets typeId instead of bagId, on the same send type used for open and detail.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<VillageLuckyBagSendVo>("dizhu", "pokerunion_lucky_bag_send");
            VillageLuckyBagSendVo sendHead = package.@params as VillageLuckyBagSendVo;
            sendHead.typeId = typeId;
            sendHead.anchorId = anchorId;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendLuckyBagDetail(string bagId)
        {
            // Sends only bagId, and the reply is stored in bagOpenResult.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<VillageLuckyBagSendVo>("dizhu", "pokerunion_lucky_bag_detail");
            VillageLuckyBagSendVo sendHead = package.@params as VillageLuckyBagSendVo;
            sendHead.bagId = bagId;
            QMsgService.Instance.SendMsg(package);
        }
        
        /// <summary>
        /// Dispatches on ActionName. Each case assumes registerObj is the package type it casts to,
        /// and actions with no case are ignored.
        /// </summary>
        private void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            switch (action)
            {
                case "getPokerUnionList":
                {
                    // Both branches store the same result; only the event differs. The first reply
                    // (listData still null) raises VillageOfAnchorReqList, and later ones raise
                    // VillageOfAnchorUpdataList.
                    if (listData == null)
                    {
                        listData = (netpackage.registerObj as VillageOfAnchorListPackage).result;
                        //第一次请求 进入界面
                        EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorReqList);
                    }
                    else
                    {
                        //刷新界面
                        listData = (netpackage.registerObj as VillageOfAnchorListPackage).result;
                        EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorUpdataList);
                    }

                    break;
                }
                case "getPokerUnionInfo":
                    // Also copies the fold worth and the village id, then requests the list, so a
                    // list reply always follows an info reply.
                    VillageMainData = (netpackage.registerObj as VillageOfAnchorMainPackage).result;
                    currAllSheepWorth = VillageMainData.sheepfold.worth;
                    currSelectVillageId = VillageMainData.basic.id;
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorReqMainInfo);
                    SendReqList();
                    break;
                case "selectPokerUnion":
                    var data = (netpackage.registerObj as VillageOfAnchorSelectOrNotPackage).result;
                    // Tips are shown whatever the code. The update event fires before the new list
                    // arrives, and once listData is set, the list reply raises
                    // VillageOfAnchorUpdataList again.
                    GameCommon.ShowTips(data.tips);
                    if (data.code == 0)
                    {
                        currSelectState = data.type == 1;
                    }
                    //刷新界面
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorUpdataList);
                    SendReqList();
                    break;
                case "getPokerUnionNews":
                    VillageNewsData = (netpackage.registerObj as VillageOfAnchorNewsPackage).result;
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorUpdataNews);
                    break;
                case "getSheepFoldInfo":
                    // Copies worth, fans, prosperity and both counts, then replaces the news and
                    // activity lists inside the already loaded news and main data before raising
                    // the events.
                    VillageSheepData = (netpackage.registerObj as VillageOfAnchorSheepsPackage).result;
                    currAllSheepWorth = VillageSheepData.worth;
                    currFans = VillageSheepData.fans;
                    currProsperity = VillageSheepData.prosperity;
                    currCanFeedTimes = VillageSheepData.feedCount;
                    currCanCollectTimes = VillageSheepData.remainLottery;
                    VillageNewsData.news = VillageSheepData.news;
                    VillageMainData.activity = VillageSheepData.activity;
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorFeedUpAllSheepValue);
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorUpdateStatusInfo);
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorUpdataNews);
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorFeedUpdataFeedTime);
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorFeedUpdataCollectTime);

                    break;
                
                case "feedSheep":
                {
                    var feedResult = (netpackage.registerObj as VillageOfAnchorFeedPackage).result;
                    if (feedResult.code == 0)
                    {
                        GameCommon.ShowTips(feedResult.tips);
                        // On success the feed-count and tip events always fire. The whole view
                        // refreshes only when incrSheep is set.
                        currCanFeedTimes = feedResult.feedCount;
                        EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorFeedUpdataFeedTime);
                        if (feedResult.incrSheep)
                            EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorUpdataView);
                        EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorFeedUpdataTip);
                    }
                    else if (feedResult.code == 1)
                    {
                        // Code 1 shows no tips and opens the tip window instead. Any other nonzero
                        // code only shows tips.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageOfAnchorTip>();
                    }
                    else
                    {
                        GameCommon.ShowTips(feedResult.tips);
                    }

                    break;
                }
                case "doSheepLottery":
                {
                    var collectResult = (netpackage.registerObj as VillageOfAnchorCollectPackage).result;
                    // The remaining count and currGetCoin are set before the code is checked, so
                    // they change even when the collect fails.
                    currCanCollectTimes = collectResult.remainLottery;
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorFeedUpdataCollectTime);
                    currGetCoin = collectResult.goldChange;
                    if (collectResult.code == 0)
                    {
                        //c.goldChange 为负数时失败
                        currAllSheepWorth = collectResult.worth;
                        EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorFeedUpAllSheepValue);
                        // Stops the collect bubble, passing VillageOfAnchorBubbleImage.Collect as
                        // the event argument.
                        EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorStopCollect, VillageOfAnchorBubbleImage.Collect);
                        GameCommon.ShowTips(collectResult.tips);
                    }
                    else if (collectResult.code == 1)
                    {
                        // For code 1, a negative goldChange updates the worth and opens the
                        // capture window with its absolute value (-300 shows 300). A zero or
                        // positive change only shows tips. Codes other than 0 and 1 do nothing
                        // beyond the counter updates.
                        if (collectResult.goldChange < 0)
                        {
                            currAllSheepWorth = collectResult.worth;
                            EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorFeedUpAllSheepValue);
                            VillageOfAnchorExperienceViewData viewData =
                                new VillageOfAnchorExperienceViewData();
                            viewData.value = Math.Abs(collectResult.goldChange);
                            MonoSingleton<DDZUIMgr>.Instance
                                .OpenWindow<VillageOfAnchorCapture>(null, viewData);
                        }
                        else
                        {
                            GameCommon.ShowTips(collectResult.tips);
                        }
                    }
                    break;
                }
                case "doSheepLotterySuccess":
                {
                    // No Send method here uses this action. It refreshes the worth and passes the
                    // tips string along with VillageOfAnchorNotifyCollectLucky.
                    var collectNoticeResult = (netpackage.registerObj as VillageOfAnchorCollectNoticePackage).result;
                    currAllSheepWorth = collectNoticeResult.worth;
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorNotifyCollectLucky, collectNoticeResult.tips);
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorFeedUpAllSheepValue);
                    break;
                }
                case "saleSheep":
                {
                    var saleResult = (netpackage.registerObj as VillageOfAnchorSalePackage).result;
                    if (saleResult.code == 0)
                    {
                        // Success zeros the worth locally instead of reading a value from the
                        // reply.
                        currAllSheepWorth = 0;
                        EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorFeedUpAllSheepValue);
                        EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorFeedUpCollectSheep);
                    }
                    else
                    {
                        GameCommon.ShowTips(saleResult.tips);
                    }
                    break;
                }
                case "getPokerUnionJoined":
                    attentionData = (netpackage.registerObj as VillageOfAnchorListPackage).result;
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorReqListAttention);
                    break;
                case "getSheepDiary":
                    rankData = (netpackage.registerObj as VillageOfAnchorRankPackage).result;
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorReqListRank);
                    break;

                case "getPokerUnionDailyBoard":
                    experienceData = (netpackage.registerObj as VillageOfAnchorRankPackage).result;
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorReqListExperience);
                    break;
                case "getPokerUnionShop":
                    shopData = (netpackage.registerObj as VillageOfAnchorShopPackage).result;
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorReqListShop);
                    break;
                
                case "notifyUserFeedCount":
                    // Only the feed count and its event are touched.
                    var pushResult = (netpackage.registerObj as VillageOfAnchorBuySuccessPackage).result;
                    currCanFeedTimes = pushResult.feedCount;
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorFeedUpdataFeedTime);
                    break;
                case "pokerunion_lucky_bag_list":
                    var luckyBagListResult = (netpackage.registerObj as VillageLuckyBagListPackage).result;
                    bagListData = luckyBagListResult;
                    EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorReqBagList);
                    break;
                case "pokerunion_lucky_bag_open":
                    bagOpenResult = (netpackage.registerObj as VillageLuckyBagOpenPackage).result;
                    if (bagOpenResult.isOK == 1)
                    {
                        // Assumes details has an entry for the current UserData user. Each of that
                        // user's rewards becomes a RewardItem with 0 as its last argument.
                        var userInfo = bagOpenResult.details.Find(data => data.userId == UserData.Instance.userId);
                        List<RewardItem> rewardItems = new List<RewardItem>();
                        for (int i = 0; i < userInfo.rewards.Count; i++)
                        {
                            var itemId = userInfo.rewards[i].itemId;
                            var picUrl = userInfo.rewards[i].pic;
                            var desc = userInfo.rewards[i].desc;
                            var count = userInfo.rewards[i].count;
                            rewardItems.Add(new RewardItem(itemId,  picUrl, desc, count, 0));
                        }
                        UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems, null);
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageLuckyReward>();
                        SendLuckyBagList(bagListType, currSelectVillageId);
                    }
                    else if (bagOpenResult.isOK == 2)
                    {
                        // isOK 2 opens the reward window and refreshes the list without the popup.
                        // Any other value only shows tips.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageLuckyReward>();
                        SendLuckyBagList(bagListType, currSelectVillageId);
                    }
                    else
                        GameCommon.ShowTips(bagOpenResult.tips);
                    break;
                case "pokerunion_lucky_bag_send":
                    var luckyBagShareResult = (netpackage.registerObj as VillageLuckyBagSharePackage).result;
                    // On success the union list, not the bag list, is requested again, and the
                    // send is tracked as sendBag with card1 and the bag's typeId. Failure shows
                    // errMsg rather than tips.
                    if (luckyBagShareResult.isOK == 1)
                    {
                        GameCommon.ShowTips("发送成功");
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<VillageLuckyShare>();
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageLuckyList>();
                        SendReqList();

                        string[] luckyBagShareParameters = new string[]
                        {
                            "card1",
                            luckyBagShareResult.typeId
                        };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "sendBag", luckyBagShareParameters);
                    }
                    else
                        GameCommon.ShowTips(luckyBagShareResult.errMsg);
                    break;
                case "pokerunion_lucky_bag_detail":
                    // Reuses bagOpenResult, so the reward window shows detail data. Unlike open,
                    // no bag list refresh follows.
                    bagOpenResult = (netpackage.registerObj as VillageLuckyBagOpenPackage).result;
                    if (bagOpenResult.isOK == 1)
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<VillageLuckyReward>();
                    }
                    else
                        GameCommon.ShowTips(bagOpenResult.tips);
                    break;
                case "pokerunion_honor_board":
                {
                    var honorResult = (netpackage.registerObj as VillageOfAnchorHonorPackage).result;
                    // A null result is ignored and raises no event.
                    if (honorResult != null)
                    {
                        if (string.Equals(honorResult.rankType, "juji", StringComparison.Ordinal))
                        {
                            honorData_Juji = honorResult;
                        }
                        else
                        {
                            honorData_Cishan = honorResult;
                        }
                        EventCenter.Instance.SendEvent(EventEnum.VillageOfAnchorReqListHonor);
                    }
                }
                    break;
            }
        }

        public void GABtnClick(int code2)
        {
            // The parameters are flat key/value pairs: code2 5 with village 10000 gives
            // param01=click, param02=5, param03=10000.
            string[] parameters = new string[]
            {
                "param01",
                "click",
                "param02",
                code2.ToString(),
                "param03",
                currSelectVillageId.ToString()
            };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "unionEvent", parameters);
        }

        /// <summary>
        /// 是否可以申请荣誉认证
        /// </summary>
        /// <returns></returns>
        public bool CanApplyHonorDesignation()
        {
            // True only when CurPlayMode equals one of these eleven mode names exactly (ordinal,
            // case-sensitive). Any other value, null included, returns false.
            if (string.Equals(MonoSingleton<TableManager>.Instance.CurPlayMode, "combo_bomb", StringComparison.Ordinal) ||
                string.Equals(MonoSingleton<TableManager>.Instance.CurPlayMode, "xueliubabao", StringComparison.Ordinal) ||
                string.Equals(MonoSingleton<TableManager>.Instance.CurPlayMode, "xueliubabao_duobao", StringComparison.Ordinal) ||
                string.Equals(MonoSingleton<TableManager>.Instance.CurPlayMode, "xueliubabao_mirror", StringComparison.Ordinal) ||
                string.Equals(MonoSingleton<TableManager>.Instance.CurPlayMode, "xueliubabao_zhulu", StringComparison.Ordinal) ||
                string.Equals(MonoSingleton<TableManager>.Instance.CurPlayMode, "gandengyan", StringComparison.Ordinal) ||
                string.Equals(MonoSingleton<TableManager>.Instance.CurPlayMode, "combo_bomb_joker", StringComparison.Ordinal) ||
                string.Equals(MonoSingleton<TableManager>.Instance.CurPlayMode, "xueliubabao_baihua", StringComparison.Ordinal) ||
                string.Equals(MonoSingleton<TableManager>.Instance.CurPlayMode, "qiwangwuersan", StringComparison.Ordinal) ||
                string.Equals(MonoSingleton<TableManager>.Instance.CurPlayMode, "dark_cards", StringComparison.Ordinal) ||
                string.Equals(MonoSingleton<TableManager>.Instance.CurPlayMode, "bxp_guandan", StringComparison.Ordinal))
            {
                return true;
            }

            return false;
        }

        public int GetUserHonorType(long userId)
        {
            // Returns 1 if userId is on the juji board, else 2 if it is on the other board, else
            // 0. A user on both boards gets 1, and a board not yet loaded is skipped through ?.
            var userInfo = honorData_Juji?.rankList.Find(x => x.userId == userId);
            if (userInfo != null)
            {
                return 1;
            }

            var commonUserInfo = honorData_Cishan?.rankList.Find(x => x.userId == userId);
            if (commonUserInfo != null)
            {
                return 2;
            }

            return 0;
        }
        
        /// <summary>
        /// Neither field is read in this class. ClearnData resets _FlyPrefabEndPos to Vector3.zero.
        /// </summary>
        public GameObject _fxFlyPrefab;
        public Vector3 _FlyPrefabEndPos;

        public void TestData()
        {
            // Fills VillageMainData and VillageNewsData with fixed sample values and matches
            // currAllSheepWorth to the sample fold worth. It raises no events, and it leaves
            // currSelectVillageId unchanged even though basic.id is set.
            VillageMainData = new VillageOfAnchorMainResult();
            VillageMainData.isAnchor = false;
            VillageMainData.basic = new VillageOfAnchorMainBaseData();
            VillageMainData.basic.id = 10000;
            VillageMainData.basic.icon = "10000";
            VillageMainData.basic.name = "七星俱乐部";
            VillageMainData.basic.fans = 10000;
            VillageMainData.basic.prosperity = 100001111;
            VillageMainData.basic.haveJoined = true;
            VillageMainData.sheepfold = new VillageOfAnchorMainSheepData();
            VillageMainData.sheepfold.feedCount = 2;
            VillageMainData.sheepfold.lotteryCount = 20;
            VillageMainData.sheepfold.remainLottery = 10;
            VillageMainData.sheepfold.sheepCount = 2;
            VillageMainData.sheepfold.worth = 2111111112222;
            currAllSheepWorth = 2111111112222;
            VillageMainData.activity = new List<VillageOfAnchorMainActiveData>();
            VillageOfAnchorMainActiveData data01 = new VillageOfAnchorMainActiveData();
            data01.state = 1;
            data01.type = "zhubosai";
            VillageOfAnchorMainActiveData data02 = new VillageOfAnchorMainActiveData();
            data02.state = 0;
            data02.type = "baowei";
            VillageOfAnchorMainActiveData data03 = new VillageOfAnchorMainActiveData();
            data03.state = 1;
            data03.type = "juji";
            VillageMainData.activity.Add(data01);
            VillageMainData.activity.Add(data02);
            VillageMainData.activity.Add(data03);

            VillageNewsData = new VillageOfAnchorNewsResult();
            VillageNewsData.news = new List<VillageOfAnchorNewData>();
            VillageOfAnchorNewData newData01 = new VillageOfAnchorNewData();
            newData01.type = "activity";
            newData01.link = "juji";
            newData01.msg = "【林老板】开启了【主播保卫战】，保卫还是挑战？";
            newData01.time = 1669025837;
            VillageNewsData.news.Add(newData01);
            VillageOfAnchorNewData newData02 = new VillageOfAnchorNewData();
            newData02.type = "info";
            newData02.link = "juji";
            newData02.msg = "昨天有N个人狙击到了【林老板】，共薅走XXX金币狙击前3：XXX,XXX,XXX林老板】，共薅走XXX金币狙击前3：XXX,XXX,XXX" +
                            "林老板】，共薅走XXX金币狙击前3：XXX,XXX,XXX林老板】，共薅走XXX金币狙击前3：XXX,XXX,XXX";
            newData02.time = 1669024837;
            VillageNewsData.news.Add(newData02);
            VillageOfAnchorNewData newData03 = new VillageOfAnchorNewData();
            newData03.type = "info";
            newData03.link = "juji";
            newData03.msg = "昨天有N个人狙击到了【林老板】，共薅走XXX金币狙击\n" +
                            "狙击前3：XXX,XXX,XXX";
            newData03.time = 1669023837;
            VillageNewsData.news.Add(newData03);
            VillageOfAnchorNewData newData04 = new VillageOfAnchorNewData();
            newData04.type = "activity";
            newData04.link = "baowei";
            newData04.msg = "【林老板】开启了【自建赛】，快去参与赢大奖。";
            newData04.time = 1669023837;
            VillageNewsData.news.Add(newData04);
        }
    }
}
