/*
 * Drives a fishing activity. Requests go out on "dizhu", and replies are stored in public result
 * fields that the views read. The base info result is the shared state: fishing, free-gift and
 * shell replies patch its counts and flags in place instead of re-requesting it, so a base info
 * reply must have arrived first. gachaLock is cleared here when a fishing reply is empty, null or
 * matches neither the single nor the multi case; after a valid fishing result it is left unchanged
 * and a fishing event is raised instead. The component unregisters in OnDestroy, and ClearData
 * resets every stored result.
 */
using System.Linq;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 钓冰鱼
    /// </summary>
    public class LuckyIceFishMgr : MonoSingleton<LuckyIceFishMgr>
    {
        /// <summary>
        /// 服务器数据-基础信息  LuckyIceFishData
        /// </summary>
        public LuckyIceFishRewardPackageResult luckyIceFishPackageResult;

        /// <summary>
        /// 服务器数据 - 抽鱼包 LuckyIceFishGachaPackage
        /// </summary>
        public LuckyIceFishGachaRewardPackageResult luckyIceFishGachaPackageResult;

        /// <summary>
        /// 服务器数据 - 商店包 LuckyIceFishStorePackage
        /// </summary>
        public LuckyIceFishStorePackageResult luckyIceFishStorePackageResult;

        /// <summary>
        /// The last shell-claim result. It is also passed straight to GetShellServerCallback.
        /// </summary>
        public LuckyIceFishRecvShellPackageResult luckyIceFishRecvShellPackageResult;
        
        /// <summary>
        /// 弹窗类型 LuckyIceFishType
        /// </summary>
        public LuckyIceFishType luckyIceFishType;

        /// <summary>
        /// This class only ever sets the flag to false, on failed fishing replies and in ClearData.
        /// </summary>
        public bool gachaLock;

        protected override void Init()
        {
            RegisterMsg();
        }

        /// <summary>
        /// Unregistering here stops the message service from calling this handler after the
        /// component is destroyed.
        /// </summary>
        protected override void OnDestroy()
        {
            UnRegisterMsg();
        }

        /// <summary>
        /// 返回服务器数据
        /// </summary>
        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ReceiveMsg);
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReceiveMsg);
        }

        public void ReceiveMsg(TMsgBody netpackage)
        {
            // A reply with no payload is dropped before any action is checked, so no callback runs;
            // an empty fishing reply only releases the fishing lock.
            if (netpackage.registerObj == null)
            {
                if (netpackage.Name == "dizhu" && netpackage.ActionName == "fishPondFishing")
                {
                    gachaLock = false;
                }
                return;
            }
            // The handler is registered for "dizhu", and this check filters on the package name
            // again before matching actions.
            if (netpackage.Name == "dizhu")
            {
                switch (netpackage.ActionName)
                {
                    case "fishPondInfo":
                        // With a payload of another type, the "as" cast leaves the field null, and
                        // BaseInfoServerCallback then treats the activity as ended.
                        luckyIceFishPackageResult = (netpackage.registerObj as LuckyIceFishRewardPackage)?.result;
                        BaseInfoServerCallback();
                        break;
                    case "fishPondFishing":
                        luckyIceFishGachaPackageResult = (netpackage.registerObj as LuckyIceFishGachaRewardPackage)?.result;
                        GachaInfoServerCallback();
                        break;
                    case "fishPondStore":
                        // This is a direct cast, unlike the other cases, so a payload of another
                        // type throws InvalidCastException instead of giving null.
                        luckyIceFishStorePackageResult = ((LuckyIceFishStorePackage)netpackage.registerObj).result;
                        ShopInfoServerCallback();
                        break;
                    case "fishPondRecvFree":
                        // The free-gift result is not stored; it is only passed to the callback.
                        GetFreeGiftServerCallback((netpackage.registerObj as LuckyIceFishStoreFreePackage)?.result);
                        break;
                    case "acFeedMonkeyRecvRwd":
                        luckyIceFishRecvShellPackageResult = (netpackage.registerObj as LuckyIceFishRecvShellPackage)?.result;
                        GetShellServerCallback(luckyIceFishRecvShellPackageResult);
                        break;
                }
            }
        }

        private void BaseInfoServerCallback()
        {
            // A null base result closes the view with a tip only if the view is open. If the view
            // is closed, nothing happens.
            if (luckyIceFishPackageResult == null)
            {
                if (DDZUIMgr.Instance.GetWindowActive<UILuckyIceFishView>())
                {
                    GameCommon.ShowTips("活动已结束");
                    DDZUIMgr.Instance.CloseWindow<UILuckyIceFishView>(true, null);
                }
            }
            else
            {
                if (!DDZUIMgr.Instance.GetWindowActive<UILuckyIceFishView>())
                {
                    DDZUIMgr.Instance.OpenWindow<UILuckyIceFishView>(view =>
                    {
                        DualDanMainMgr.Instance.HideMainView(true);
                    });
                }
                else
                {
                    EventCenter.Instance.SendEvent(EventID.EVENT_LUCKY_ICE_FISH_REFRESH);
                }
            }
        }

        private void GachaInfoServerCallback()
        {
            if (luckyIceFishGachaPackageResult == null)
            {
                GameCommon.ShowTips("网络连接不畅，请稍后再试");
                gachaLock = false;
                return;
            }
            // The counts, word stats and shell red point from the fishing reply are copied into
            // the base result, so the main view shows them without another info request.
            luckyIceFishPackageResult.feeInfo.count = luckyIceFishGachaPackageResult.fishingNetCount;
            luckyIceFishPackageResult.shellfishInfo.count = luckyIceFishGachaPackageResult.shellfishCount;
            luckyIceFishPackageResult.wordStat = luckyIceFishGachaPackageResult.wordStat;
            luckyIceFishPackageResult.shellfishInfo.redPoint = luckyIceFishGachaPackageResult.shellfishRedPoint;
            // Single mode needs times == 1, and multi mode needs times > 1. Event argument 0 means
            // single and 1 means multi. For example, times 1 with only multiFishingRes set
            // releases the lock and raises no event.
            if (luckyIceFishGachaPackageResult.singleFishingRes != null && luckyIceFishGachaPackageResult.times == 1)
            {
                EventCenter.Instance.SendEvent(EventID.EVENT_NET_FISHING, 0);
            }
            else if (luckyIceFishGachaPackageResult.multiFishingRes != null && luckyIceFishGachaPackageResult.times > 1)
            {
                EventCenter.Instance.SendEvent(EventID.EVENT_NET_FISHING, 1);
            }
            else
            {
                gachaLock = false;
            }
        }

        /// <summary>
        /// Reads the last stored fishing result and does nothing if there is none. It passes 0f,
        /// where the other popups in this class pass 3f.
        /// </summary>
        public void ShowReward()
        {
            if (luckyIceFishGachaPackageResult == null)
            {
                return;
            }
            var rewards = luckyIceFishGachaPackageResult.rewards.Select(data => new RewardItem(data.itemId, data.count, "", 0)).ToList();
            Singleton<DualDanMainMgr>.Instance.OpenRewardPopup(rewards, null, 0f);
        }

        private void ShopInfoServerCallback()
        {
            if (luckyIceFishStorePackageResult == null)
            {
                GameCommon.ShowTips("网络连接不畅，请稍后再试");
                return;
            }
            // The store window is opened on every store reply and reads
            // luckyIceFishStorePackageResult.
            DDZUIMgr.Instance.OpenWindow<UILuckyIceFishStoreView>();
        }
        
        private void GetFreeGiftServerCallback(LuckyIceFishFreeShopItemInfo storeGetFreeGiftResult)
        {
            // Success means a non-null result with remain equal to 0. Any other remain value is
            // treated as a failure and shows a tip.
            if (storeGetFreeGiftResult != null && storeGetFreeGiftResult.remain == 0)
            {
                var rewards = storeGetFreeGiftResult.rewards.Select(data => new RewardItem(data.itemId, data.count, "", 0)).ToList();
                Singleton<DualDanMainMgr>.Instance.OpenRewardPopup(rewards,null,3f);
                luckyIceFishStorePackageResult.dailyFree.remain = 0;
                // Exactly one net is added, whatever the reward list holds. The free-net red point
                // and the daily free remainder are both cleared.
                luckyIceFishPackageResult.feeInfo.count += 1;
                luckyIceFishPackageResult.freeNetRedP = 0;
                EventCenter.Instance.SendEvent(EventID.EVENT_LUCKY_ICE_FISH_GET_FREE_SUCCESS);
            }
            else
            {
                GameCommon.ShowTips("领取失败，请稍后再试");
            }
        }
        
        private void GetShellServerCallback(LuckyIceFishRecvShellPackageResult storeGetFreeGiftResult)
        {
            if (storeGetFreeGiftResult == null)
            {
                GameCommon.ShowTips("网络连接不畅，请稍后再试");
                return;
            }
            // The whole shellfishInfo object is replaced, not only its count.
            luckyIceFishPackageResult.shellfishInfo = storeGetFreeGiftResult.shellfishInfo;
            var rewards = storeGetFreeGiftResult.rewards.Select(data => new RewardItem(data.itemId, data.count, "", 0)).ToList();
            Singleton<DualDanMainMgr>.Instance.OpenRewardPopup(rewards,null,3f);
            EventCenter.Instance.SendEvent(EventID.EVENT_LUCKY_ICE_FISH_REFRESH);
        }

        public void SendBaseReqInfo()
        {
            var sendVo = QMessageTools.GetBaseSendPackage("dizhu", "fishPondInfo");
            QMsgService.Instance.SendMsg(sendVo);
        }
        
        public void SendGachaReqInfo(int fishPondType,int times)
        {
            var sendVo = QMessageTools.GetBaseSendPackage<LuckyIceFishGachaActionVo>("dizhu", "fishPondFishing");
            var param = sendVo.@params as LuckyIceFishGachaActionVo;
            // If the params cast gives null, the request is still sent, but without pond type or
            // times.
            if (param != null)
            {
                param.fishPondType = fishPondType;
                param.times = times;
            }
            QMsgService.Instance.SendMsg(sendVo);
        }
        
        public void SendShopReqInfo()
        {
            var sendVo = QMessageTools.GetBaseSendPackage("dizhu", "fishPondStore");
            QMsgService.Instance.SendMsg(sendVo);
        }
        
        public void SendShopReqFreeInfo()
        {
            var sendVo = QMessageTools.GetBaseSendPackage("dizhu", "fishPondRecvFree");
            QMsgService.Instance.SendMsg(sendVo);
        }

        public void SendShellReqInfo()
        {
            var sendVo = QMessageTools.GetBaseSendPackage("dizhu", "acFeedMonkeyRecvRwd");
            QMsgService.Instance.SendMsg(sendVo);
        }

        /// <summary>
        /// Clears stored results and the lock, but leaves the message registration in place.
        /// </summary>
        public void ClearData()
        {
            luckyIceFishPackageResult = null;
            luckyIceFishGachaPackageResult = null;
            luckyIceFishStorePackageResult = null;
            luckyIceFishRecvShellPackageResult = null;
            gachaLock = false;
        }
    }
}
