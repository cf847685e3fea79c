/*
 * Several singleton managers subscribe a handler to the "dizhu" message channel when they
 * initialise. Each handler picks out its own action names from replies on that channel, and
 * matching requests go out through QMsgService. Four of the managers cache the last reply payload
 * in fields that UI code reads back, and report changes with EventCenter events, DDZUIMgr windows,
 * reward popups or tips. A request and its reply are linked only through shared state, so a claim
 * index, box id or enter type must be set before the request, because the reply handler reads it.
 * UIBalloonMgr stands apart and only formats a remaining-time string.
 */
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;
using DDZ;

namespace DDZ
{
    public class CandyTaskMgr : MonoSingleton<CandyTaskMgr>
    {
    }

    /// <summary>
    /// Keeps the charge-gift list from the server in two orders, server order in totalRechargeList
    /// and display order in totalRechargeCloneList, and handles claim and progress replies for it.
    /// </summary>
    public class TotalRechargeMgr : Singleton<TotalRechargeMgr>
    {
        public TotalRechargeInfoResult totalRechargeInfo;
        public List<TotalRechargeInfo> totalRechargeList;
        public List<TotalRechargeInfo> totalRechargeCloneList;
        public TotalRechargeProgressResult progressResult;
        public List<TotalRechargeProgressResult> progressResultList;
        /// <summary>
        /// Position in totalRechargeList of the entry being claimed; the charge_gift_receive reply
        /// reads its rewards from this position, so it must be set before SendReceive and still
        /// point at that entry when the reply arrives.
        /// </summary>
        public int receiveIndex;

        protected override void Init()
        {
            // Base initialisation runs first, then the channel subscription; Destroy removes that
            // subscription.
            base.Init();
            RegisterMsgHandler();
        }

        protected void Destroy()
        {
            UnRegisterMsgHandler();
        }

        void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }

        void UnRegisterMsgHandler()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", RecvMsg_DiZhu_Handler);
        }

        void RecvMsg_DiZhu_Handler(TMsgBody netpackage)
        {
            string actionName = netpackage.ActionName;

            // Replies without an action name are dropped before any payload cast is attempted.
            if (string.IsNullOrEmpty(actionName))
            {
                return;
            }

            if (actionName.Equals("charge_gift_info", System.StringComparison.Ordinal))
            {
                // The payload is cast with as, so for this action it must be a
                // TotalRechargeInfoPackage; both lists are rebuilt from scratch on every info
                // reply.
                totalRechargeInfo = (netpackage.registerObj as TotalRechargeInfoPackage).result;
                totalRechargeList = totalRechargeInfo.infoList;
                totalRechargeCloneList = new List<TotalRechargeInfo>();
                for (int i = 0; i < totalRechargeList.Count; i++)
                {
                    // Maps state to a display rank: state "1" ranks 0, "0" ranks 1 and "2" ranks
                    // 2; any other state keeps whatever sort value the entry already had.
                    if (totalRechargeList[i].state == "0")
                    {
                        totalRechargeList[i].sort = 1;
                    }
                    else if (totalRechargeList[i].state == "1")
                    {
                        totalRechargeList[i].sort = 0;
                    }
                    else if (totalRechargeList[i].state == "2")
                    {
                        totalRechargeList[i].sort = 2;
                    }
                    // The entries are objects shared by both lists, so index keeps each entry's
                    // position in totalRechargeList, the list receiveIndex points into, even after
                    // the clone is reordered.
                    totalRechargeList[i].index = i;
                    totalRechargeCloneList.Add(totalRechargeList[i]);
                }
                // The first pass orders by server position, descending whenever the left entry has
                // state "2"; the second pass then groups the entries by rank.
                totalRechargeCloneList.Sort((TotalRechargeInfo a, TotalRechargeInfo b) =>
                {
                    return (a.state == "2") ? -a.index.CompareTo(b.index) : a.index.CompareTo(b.index);
                });
                // Rank 0 comes first: for states ["0","1","2"] the ranks are [1,0,2], so the
                // display shows entry 1, then entry 0, then entry 2.
                totalRechargeCloneList.Sort((TotalRechargeInfo a, TotalRechargeInfo b) =>
                {
                    return (a.sort).CompareTo(b.sort);
                });
                EventCenter.Instance.SendEvent(EventID.TotalRechargeMgr_RefreshInfo);
            }
            else if (actionName.Equals("charge_gift_receive", System.StringComparison.Ordinal))
            {
                TotalRechargeReceiveResult result = (netpackage.registerObj as TotalRechargeReceivePackage).result;
                // An ok value of 1 means success; any other value shows the server's errorMsg and
                // leaves local state unchanged.
                if (result.ok == 1)
                {
                    GameCommon.ShowTips("领取成功");

                    List<RewardItem> rewardItemList = new List<RewardItem>();
                    // Rewards come from the cached list, not from the reply, so an info reply must
                    // already be cached and receiveIndex must still point at the claimed entry.
                    for (int i = 0; i < totalRechargeList[receiveIndex].rewards.Count; i++)
                     {
                         TotalRechargeReward reward = totalRechargeList[receiveIndex].rewards[i];
                         RewardItem item = new RewardItem(reward.itemId, reward.pic, reward.name, reward.count);
                         rewardItemList.Add(item);
                     }
                    UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItemList);
                    EventCenter.Instance.SendEvent(EventID.TotalRechargeMgr_ReceiveSucceed);

                    MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("chargeGift");
                }
                else
                {
                    GameCommon.ShowTips(result.errorMsg);
                }
            }
            else if (actionName.Equals("charge_gift_progress", System.StringComparison.Ordinal))
            {
                progressResult = (netpackage.registerObj as TotalRechargeProgressPackage).result;
                // This local list shadows the progressResultList field; the single result is
                // wrapped in a one-entry list, and OpenUITotalRechargeTips stores that list in the
                // field.
                List<TotalRechargeProgressResult> progressResultList = new List<TotalRechargeProgressResult>();
                progressResultList.Add(progressResult);
                OpenUITotalRechargeTips(progressResultList);
            }
        }

        public void OpenUITotalRechargeTips(List<TotalRechargeProgressResult> data)
        {
            // The data is stored before the window is opened, so the field already holds this list
            // when the open call runs.
            progressResultList = data;
            DDZUIMgr.Instance.OpenWindow<UITotalRechargeTipsView>();
        }

        public void SendInfo()
        {
            // The info request carries no parameters; its reply arrives in RecvMsg_DiZhu_Handler
            // as charge_gift_info.
            BaseNetSendPackage data = QMessageTools.GetBaseSendPackage("dizhu", "charge_gift_info");
            QMsgService.Instance.SendMsg(data);
        }

        public void SendReceive(int rewardId)
        {
            // The claim reply does not say which entry it belongs to, so receiveIndex must be set
            // to the matching list position before this is called.
            BaseNetSendPackage data = QMessageTools.GetBaseSendPackage<TotalRechargeReceiveVo>("dizhu", "charge_gift_receive");
            (data.@params as TotalRechargeReceiveVo).rewardId = rewardId;
            QMsgService.Instance.SendMsg(data);
        }
    }

    /// <summary>
    /// Loads the treasure-box store for the box named by TreasureBoxId, claims its free gift pack
    /// and counts how many of that box the player has gained.
    /// </summary>
    public class TreasureBoxStoreMgr : MonoSingleton<TreasureBoxStoreMgr>
    {
        /// <summary>
        /// Sent as the treasureBox parameter of both requests and compared with reward itemIds, so
        /// it must be set before either request is sent; it starts empty.
        /// </summary>
        public string TreasureBoxId = "";
        /// <summary>
        /// Running total of reward counts whose itemId equals TreasureBoxId; nothing in this class
        /// resets it.
        /// </summary>
        public int BoxCount;
        /// <summary>
        /// Last store-list reply; it stays null until one arrives, and GetStoreList,
        /// GetStorFreeGift and the free-gift success path read it without a null check.
        /// </summary>
        TreasureBoxStoreBasePackageResult treasureBoxStoreBasePackageResult;

        protected override void Init()
        {
            RegisterMsg();
            RegisterEvent();
        }

        protected override void OnDestroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
        }

        void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
        }

        public void RegisterEvent()
        {
            
        }

        public void UnRegisterEvent()
        {
            
        }

        public void ReciveMsg(TMsgBody netpackage)
        {
            // Replies without a payload are ignored for every action, including actions handled by
            // other managers on the same channel.
            if (netpackage.registerObj == null)
                return;
            if (netpackage.Name == "dizhu")
            {
                switch (netpackage.ActionName)
                {
                    case "treasure_box_store_list":
                        // The result is cached before the callback runs, because
                        // BaseInfoServerCallback judges success by checking this field.
                        TreasureBoxStoreBasePackageResult treasureBoxStoreBasePackageResult = (netpackage.registerObj as TreasureBoxStoreBasePackage).result;
                        this.treasureBoxStoreBasePackageResult = treasureBoxStoreBasePackageResult;
                        BaseInfoServerCallback();
                        break;
                    case "treasure_box_free_gift_pack":
                        TreasureBoxStoreGetFreeGiftPackageResult treasureBoxStoreGetFreeGiftResult = (netpackage.registerObj as TreasureBoxStoreGetFreeGiftPackage).result;
                        GetFreeGiftServerCallback(treasureBoxStoreGetFreeGiftResult);
                        break;
                }
            }
        }

        public void SendReqBaseInfo()
        {
            BaseNetSendPackage data = QMessageTools.GetBaseSendPackage<TreasureBoxStoreActionVo>("dizhu", "treasure_box_store_list");
            (data.@params as TreasureBoxStoreActionVo).treasureBox = TreasureBoxId;
            QMsgService.Instance.SendMsg(data);
        }

        public void SendReqResetGetFreeGift()
        {
            BaseNetSendPackage data = QMessageTools.GetBaseSendPackage<TreasureBoxStoreActionVo>("dizhu", "treasure_box_free_gift_pack");
            (data.@params as TreasureBoxStoreActionVo).treasureBox = TreasureBoxId;
            QMsgService.Instance.SendMsg(data);
        }

        void BaseInfoServerCallback()
        {
            // A null cached result shows a load-failure tip instead of sending the refresh event.
            if (treasureBoxStoreBasePackageResult != null)
            {
                EventCenter.Instance.SendEvent(EventID.TreasureBoxStoreMgr_RefreshInfo);
            }
            else
            {
                GameCommon.ShowTips("加载失败，请稍后再试");
            }
        }

        void GetFreeGiftServerCallback(TreasureBoxStoreGetFreeGiftPackageResult treasureBoxStoreGetFreeGiftResult)
        {
            if (treasureBoxStoreGetFreeGiftResult != null)
            {
                // State 0 shows the already-claimed tip and state 1 is success; any other state,
                // or a null result, shows the failure tip.
                if (treasureBoxStoreGetFreeGiftResult.state == 1 || treasureBoxStoreGetFreeGiftResult.state == 0)
                {
                    if (treasureBoxStoreGetFreeGiftResult.state == 0)
                    {
                        GameCommon.ShowTips("您已领取，请勿重复领取");
                    }
                    else
                    {
                        List<RewardItem> rewardItemList = new List<RewardItem>();
                        for (int i = 0; i < treasureBoxStoreGetFreeGiftResult.rewards.Count; i++)
                        {
                            string itemId = treasureBoxStoreGetFreeGiftResult.rewards[i].itemId;
                            string itemPic = treasureBoxStoreGetFreeGiftResult.rewards[i].pic;
                            long itemCount = treasureBoxStoreGetFreeGiftResult.rewards[i].count;
                            string itemName = treasureBoxStoreGetFreeGiftResult.rewards[i].desc;
                            // For example, with TreasureBoxId "A" and rewards A x2 and B x5,
                            // BoxCount grows by 2 while both items go into the popup; the long
                            // count is cast to int.
                            if (string.Compare(itemId, TreasureBoxId) == 0)
                            {
                                BoxCount += (int)itemCount;
                            }
                            rewardItemList.Add(new RewardItem(itemId, itemPic, itemName, itemCount));
                        }
                        UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItemList);
                        // Marks the cached free pack as used, so later GetStorFreeGift reads show
                        // the claim without another store-list request; this needs a store-list
                        // reply to be cached already.
                        treasureBoxStoreBasePackageResult.freeGiftPack.available = false;
                        EventCenter.Instance.SendEvent(EventID.TreasureBoxStoreMgr_GetSucceed);
                    }
                }
                else
                {
                    GameCommon.ShowTips("领取失败，请稍后再试");
                }
            }
            else
            {
                GameCommon.ShowTips("领取失败，请稍后再试");
            }
        }

        public List<TreasureBoxStoreProductInfo> GetStoreList()
        {
            return treasureBoxStoreBasePackageResult.storeList;
        }

        public TreasureBoxStorFreeGiftPack GetStorFreeGift()
        {
            return treasureBoxStoreBasePackageResult.freeGiftPack;
        }

        public void ShowAnimation()
        {
            // The animation event carries the accumulated BoxCount and is sent only when that
            // count is positive.
            if (BoxCount > 0)
            {
                EventCenter.Instance.SendEvent(EventID.TreasureBoxStoreMgr_ShowAnimation, BoxCount);
            }
        }
    }

    /// <summary>
    /// Runs the turntable game: an enter request loads its state and opens or refreshes
    /// UITurntableGame, and a play request spins it and leads to the reward popup.
    /// </summary>
    public class TurntableGameMgr : MonoSingleton<TurntableGameMgr>
    {
        /// <summary>
        /// Only Low makes OpenRewardWindow close the popup by itself; nothing in this class changes
        /// this value.
        /// </summary>
        public TurntableGameType turntableGameType = TurntableGameType.Low;
        /// <summary>
        /// Set by SendBaseReq and sent as ticketType with every play request, so a spin uses the
        /// ticket kind chosen at the last typed enter.
        /// </summary>
        public TurntableGameEnterType turntableGameEnterType = TurntableGameEnterType.Disposable;
        /// <summary>
        /// Enter-reply state; the play handler updates its buffItem count and ignores replies while
        /// this is null.
        /// </summary>
        public TurntableGameBasePackageResult turntableGameResult;
        public TurntableGameRewardPackageResult turntableGamePlayResult;

        protected override void Init()
        {
            RegisterMsg();
            RegisterEvent();
        }

        public void OnDestroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
        }

        void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
        }

        public void RegisterEvent()
        {
            
        }

        public void UnRegisterEvent()
        {
            
        }

        public void ReciveMsg(TMsgBody netpackage)
        {
            if (netpackage.registerObj == null)
                return;
            if (netpackage.Name == "dizhu")
            {
                switch (netpackage.ActionName)
                {
                    case "hyllTurntableEnter":
                        TurntableGameBasePackageResult turntableGameResult = (netpackage.registerObj as TurntableGameBasePackage).result;
                        BaseInfoServerCallback(turntableGameResult);
                        break;
                    case "hyllTurntablePlay":
                        TurntableGameRewardPackageResult getRewardResult = (netpackage.registerObj as TurntableGameRewardPackage).result;
                        GetPlayServerCallback(getRewardResult);
                        break;
                }
            }
        }

        public void SendBaseReq(TurntableGameEnterType type)
        {
            // Stored before the request is sent so SendTurnReq can use it; SendBaseReqNotype
            // re-enters without touching it and so keeps the previous type.
            turntableGameEnterType = type;
            BaseNetSendPackage data = QMessageTools.GetBaseSendPackage("dizhu", "hyllTurntableEnter");
            QMsgService.Instance.SendMsg(data);
        }

        public void SendBaseReqNotype()
        {
            BaseNetSendPackage data = QMessageTools.GetBaseSendPackage("dizhu", "hyllTurntableEnter");
            QMsgService.Instance.SendMsg(data);
        }

        public void BaseInfoServerCallback(TurntableGameBasePackageResult result)
        {
            if (result != null)
            {
                turntableGameResult = result;
                // A null result is ignored; otherwise the first reply opens the window, and later
                // replies while it is still open only send the buff refresh event.
                if (!DDZUIMgr.Instance.GetWindowActive<UITurntableGame>())
                {
                    DDZUIMgr.Instance.OpenWindow<UITurntableGame>();
                }
                else
                {
                    EventCenter.Instance.SendEvent(EventID.TurntableGameMgr_UIRefreshBuff);
                }
            }
        }

        public void SendTurnReq(bool useBuff)
        {
            BaseNetSendPackage data = QMessageTools.GetBaseSendPackage<TurntableGameActionVo>("dizhu", "hyllTurntablePlay");
            TurntableGameActionVo TurntableGameActionVo = data.@params as TurntableGameActionVo;
            TurntableGameActionVo.ticketType = (int)turntableGameEnterType;
            TurntableGameActionVo.useBuff = useBuff;
            QMsgService.Instance.SendMsg(data);
        }

        void GetPlayServerCallback(TurntableGameRewardPackageResult result)
        {
            // Play replies are dropped unless an enter reply with a buffItem is cached, because
            // that cached count is overwritten below.
            if (result == null || turntableGameResult == null || turntableGameResult.buffItem == null)
                return;
            turntableGamePlayResult = result;
            if (result.buffItem != null)
            {
                // The reply's buff count replaces the cached one whenever the reply carries a
                // buffItem, even when code is -1.
                turntableGameResult.buffItem.count = result.buffItem.count;
            }
            // Code -1 shows the not-enough-buff-coupons tip and refreshes the buff display; any
            // other code starts the spin animation, and the reward stays in
            // turntableGamePlayResult for OpenRewardWindow.
            if (result.code == -1)
            {
                GameCommon.ShowTips("您的加成券不足");
                EventCenter.Instance.SendEvent(EventID.TurntableGameMgr_UIRefreshBuff);
            }
            else
            {
                EventCenter.Instance.SendEvent(EventID.TurntableGameMgr_UIAnimation);
            }
        }

        public void OpenRewardWindow()
        {
            List<RewardItem> rewardItems = new List<RewardItem>();
            // Without a cached reward the popup still opens, with an empty list.
            if (turntableGamePlayResult != null && turntableGamePlayResult.reward != null)
            {
                rewardItems.Add(new RewardItem(turntableGamePlayResult.reward.itemId, turntableGamePlayResult.reward.count, "", 0));
            }
            // When the popup is closed, the turntable UI is reactivated through an event before
            // the popup window closes.
            RewardPopupsCallback callback = () =>
            {
                EventCenter.Instance.SendEvent(EventID.TurntableGameMgr_UIActive);
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
            };
            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems, callback);
            if (turntableGameType == TurntableGameType.Low)
            {
                // For the Low game the popup also closes itself after a delay of 3, but only if it
                // is still active and the type is still Low when the delay ends, so a popup
                // already closed by hand is not closed again.
                GameCommon.DelayExecute(3, (object[] @params) => {
                    if (DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>() && turntableGameType == TurntableGameType.Low)
                    {
                        EventCenter.Instance.SendEvent(EventID.TurntableGameMgr_UIActive);
                        UIRewardPopupsMgr.Instance.CloseWindowNormal();
                    }
                });
            }
        }

        public void ClearData()
        {
            // After clearing, play replies are ignored until a new enter reply is cached.
            turntableGameResult = null;
            turntableGamePlayResult = null;
        }
    }

    /// <summary>
    /// Caches the live-stream match record reply and tells whether a given window is the view named
    /// by NameOfTalnotiaZBView.
    /// </summary>
    public class TalnotiaZBControlMgr : MonoSingleton<TalnotiaZBControlMgr>
    {
        /// <summary>
        /// Must be true for IsZBControlWindowOpen to report any window; this class never sets it.
        /// </summary>
        public bool IsZBControlOn;
        /// <summary>
        /// Set to true by each successful record reply; nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool isRefreshed;
        public string NameOfTalnotiaZBView;
        /// <summary>
        /// Record reply cache; a reset reply clears it, after which GetRecordInfo returns null and
        /// the other getters need a new record reply.
        /// </summary>
        TalnotiaZBControlBasePackageResult talnotiaZBControlBasePackageResult;

        protected override void Init()
        {
            RegisterMsg();
            RegisterEvent();
        }

        protected override void OnDestroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
        }

        void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
        }

        public void RegisterEvent()
        {
            
        }

        public void UnRegisterEvent()
        {
            
        }

        public bool IsZBControlWindowOpen(LayerVo layer, UIWindow uiwindow)
        {
            // Every condition must hold: the layer must equal UILayers.TopLayer, and the window
            // name must match NameOfTalnotiaZBView exactly, case included.
            return IsZBControlOn && uiwindow != null && layer == UILayers.TopLayer && string.Equals(uiwindow.Name, NameOfTalnotiaZBView);
        }

        public void ReciveMsg(TMsgBody netpackage)
        {
            if (netpackage.registerObj == null)
                return;
            if(netpackage.Name == "dizhu")
            {
                switch(netpackage.ActionName)
                {
                    case "liveGameRecord":
                        TalnotiaZBControlBasePackageResult talnotiaZBControlBasePackageResult = (netpackage.registerObj as TalnotiaZBControlBasePackage).result;
                        this.talnotiaZBControlBasePackageResult = talnotiaZBControlBasePackageResult;
                        BaseInfoServerCallback();
                        break;
                    case "liveGameRecordReset":
                        // The reset reply's payload is not read here, but it must still be
                        // non-null to get past the check above.
                        ResetInfoServerCallback();
                        break;
                }
            }
        }

        public void SendReqRecordInfo()
        {
            BaseNetSendPackage data = QMessageTools.GetBaseSendPackage("dizhu", "liveGameRecord");
            QMsgService.Instance.SendMsg(data);
        }

        public void SendReqResetRecordInfo()
        {
            BaseNetSendPackage data = QMessageTools.GetBaseSendPackage("dizhu", "liveGameRecordReset");
            QMsgService.Instance.SendMsg(data);
        }

        void BaseInfoServerCallback()
        {
            if (talnotiaZBControlBasePackageResult != null)
            {
                // isRefreshed is raised only when a result arrived; a null result replaces the
                // cache with null and shows a request-failure tip.
                isRefreshed = true;
                EventCenter.Instance.SendEvent(EventID.TalnotiaZBControlMgr_RefreshInfo);
            }
            else
            {
                GameCommon.ShowTips("请求失败，请稍后再试");
            }
        }

        void ResetInfoServerCallback()
        {
            talnotiaZBControlBasePackageResult = null;
            EventCenter.Instance.SendEvent(EventID.TalnotiaZBControlMgr_RefreshReset);
        }


        public List<TalnotiaZBControlRecordInfo> GetRecordInfo()
        {
            // The only getter that tolerates a missing cache: it returns null instead of throwing.
            return talnotiaZBControlBasePackageResult?.record;
        }
        public int GetScore(bool isLeftScore)
        {
            // True picks leftScore and false picks rightScore; like the task getters below, it
            // needs a cached record reply.
            return isLeftScore ? talnotiaZBControlBasePackageResult.leftScore : talnotiaZBControlBasePackageResult.rightScore;
        }
        public int GetCurrentTask()
        {
            // Progress so far toward the target that GetTotalTask returns, read as count out of
            // totalCount.
            return talnotiaZBControlBasePackageResult.task.count;
        }
        public int GetTotalTask()
        {
            return talnotiaZBControlBasePackageResult.task.totalCount;
        }
    }

    /// <summary>
    /// Formats the time left until a Unix-time expiry for the balloon party display.
    /// </summary>
    public class UIBalloonMgr : Singleton<UIBalloonMgr>
    {
        #region 无属性气球派对

        /// <summary>
        /// 获取剩余时间
        /// </summary>
        /// <param name="expires"></param>
        /// <returns></returns>
        public string BalloonPartyTimeLimitGet(int expires)
        {
            string timeGet = "";
            // Current Unix time in whole seconds, so expires is read as a Unix timestamp in
            // seconds.
            System.TimeSpan ts = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0);
            int sec = expires - (int)ts.TotalSeconds;
            // Splits the remaining seconds into days, hours, minutes and seconds; for example
            // 90061 gives 1, 1, 1 and 1.
            int s1 = sec / 86400;
            int s2 = sec % 86400 / 3600;
            int s3 = sec % 86400 % 3600 / 60;
            int ss = sec % 86400 % 3600 % 60;
            // More than 99 days becomes a fixed label; from 1 to 99 days the hours are shown only
            // when non-zero, so 90061 seconds reads 1天1小时 and 86400 reads 1天.
            if (s1 > 99)
            {
                timeGet = "99天以上";
            }
            else if (s1 >= 1)
            {
                timeGet = s2 == 0 ? string.Format("{0}天", s1) : string.Format("{0}天{1}小时", s1, s2);
            }
            else
            {
                // Under one day each part is zero-padded to two digits, so 3725 seconds gives
                // 01:02:05.
                timeGet = (s2 < 10 ? "0" + s2.ToString() : s2.ToString()) + ":" +
                    (s3 < 10 ? "0" + s3.ToString() : s3.ToString()) + ":" +
                    (ss < 10 ? "0" + ss.ToString() : ss.ToString());
            }
            return timeGet;
        }
        #endregion
    }
}
