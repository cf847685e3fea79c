/*
 * Runs the feed-monkey activity by sending three kinds of request on the "dizhu" channel and
 * handling the matching replies in one message handler. Each reply is cast to its package type and
 * its result is stored in a property. The stored result is null when the cast fails or the package
 * has no result. A callback then shows an error tip, opens or refreshes a window, or raises a UI
 * event. Gacha and shell replies overwrite gourdInfo on the stored info result, so an info reply
 * has to be stored before either of them arrives.
 */
using DDZ.UI;
using System.Collections.Generic;
using System.Linq;
using EvmeTia;
using QFramework;
using UnityEngine;

namespace DDZ
{
    public class FeedMonkeyMgr : MonoSingleton<FeedMonkeyMgr>
    {
        /// <summary>
        /// Latest reply to the info request. Gacha and shell replies later replace its gourdInfo,
        /// and its productInfo fills the purchase window when a gacha fails with code 2.
        /// </summary>
        public FeedMonkeyPackageResult FeedMonkeyBasePackageResult { get; set; }
        /// <summary>
        /// Latest gacha reply, or null when the reply carried no readable result.
        /// </summary>
        public FeedMonkeyGachaRewardPackageResult FeedMonkeyGachaGetPackageResult { get; set; }
        private FeedMonkeyRecvShellPackageResult recvShellPackageResult { get; set; }

        /// <summary>
        /// ClearData empties this list and then sets it to null, so anything that reads it must
        /// handle null.
        /// </summary>
        public List<int> historyGain { get; set; }
        
        protected override void RegisterMsg()
        {
            // Every message on the "dizhu" channel reaches ReceiveMsg, which then picks a branch
            // by action name.
            QMsgService.Instance.RegisterMsg("dizhu", ReceiveMsg);
        }

        protected override void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReceiveMsg);
        }

        /// <summary>
        /// Asks for the activity info. The reply comes back as "acFeedMonkeyInfo" and ends in
        /// BaseInfoServerCallback.
        /// </summary>
        public void SendBaseReq()
        {
            BaseNetSendPackage baseNetSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "acFeedMonkeyInfo");
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        private void ReceiveMsg(TMsgBody netpackage)
        {
            // A reply with no decoded body is dropped without a tip, so no callback runs and the
            // stored results keep their old values.
            if (netpackage.registerObj == null)
            {
                return;
            }

            if (netpackage.Name == "dizhu")
            {
                switch (netpackage.ActionName)
                {
                    case "acFeedMonkeyInfo":
                        // A type mismatch makes "as" return null, and ?. then stores null, which
                        // the callback reports as a network tip.
                        FeedMonkeyBasePackage recvFeedMonkeyInBigTurntablePackage = (netpackage.registerObj as FeedMonkeyBasePackage);
                        FeedMonkeyBasePackageResult = recvFeedMonkeyInBigTurntablePackage?.result;
                        BaseInfoServerCallback();
                        break;
                    case "acFeedMonkey":
                        FeedMonkeyGachaRewardPackage recvGachaResultInBigTurntablePackage = (netpackage.registerObj as FeedMonkeyGachaRewardPackage);
                        FeedMonkeyGachaGetPackageResult = recvGachaResultInBigTurntablePackage?.result;
                        GachaResultServerCallback();
                        break;
                    case "acFeedMonkeyRecvRwd":
                        FeedMonkeyRecvShellPackage recvShellPackage = (netpackage.registerObj as FeedMonkeyRecvShellPackage);
                        recvShellPackageResult = recvShellPackage?.result;
                        GetShellServerCallback();
                        break;
                }
            }
        }

        /// <summary>
        /// A null result shows a generic network tip and a nonzero code shows the server's errMsg.
        /// On success the activity window is opened if it is closed; if it is already open,
        /// UI_FEEDMONKEY_INFO is sent so it redraws.
        /// </summary>
        private void BaseInfoServerCallback()
        {
            if (FeedMonkeyBasePackageResult == null)
            {
                GameCommon.ShowTips("网络异常，请稍后再试~");
                return;
            }

            if (FeedMonkeyBasePackageResult.code != 0)
            {
                GameCommon.ShowTips(FeedMonkeyBasePackageResult.errMsg);
                return;
            }

            if (!DDZUIMgr.Instance.GetWindowActive<UIFuHaoBaoBaoWuView>())
            {
                DDZUIMgr.Instance.OpenWindow<UIFuHaoBaoBaoWuView>();
            }
            else
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_FEEDMONKEY_INFO);
            }
        }

        private void GachaResultServerCallback()
        {
            // Every failure, including a null result, ends with UI_MONKEY_GACHA_FAIL_INFO. Code 2
            // also opens the purchase window with initialVal 10 and the product from the info
            // reply. Any other failure shows errMsg only when it is not empty.
            if (FeedMonkeyGachaGetPackageResult == null || FeedMonkeyGachaGetPackageResult.code != 0)
            {
                if (FeedMonkeyGachaGetPackageResult?.code == 2)
                {
                    var data = new UIFestivalZPBuyViewData();
                    data.initialVal = 10;
                    data.product = FeedMonkeyBasePackageResult?.productInfo;
                    DDZUIMgr.Instance.OpenWindow<UIFestivalZPBuy>(null, data);
                }
                else if (!string.IsNullOrEmpty(FeedMonkeyGachaGetPackageResult?.errMsg))
                {
                    GameCommon.ShowTips(FeedMonkeyGachaGetPackageResult.errMsg);
                }

                EventCenter.Instance.SendEvent(UIEventType.UI_MONKEY_GACHA_FAIL_INFO);
                return;
            }
            
            // A "stop" reply leaves the raffle coin count and gourd info as they are. Every other
            // method copies both from the reply into UserData and into the stored info result.
            if (FeedMonkeyGachaGetPackageResult.method != "stop")
            {
                UserData.Instance.raffleCoin = FeedMonkeyGachaGetPackageResult.raffleCoinCount;
                FeedMonkeyBasePackageResult.gourdInfo = FeedMonkeyGachaGetPackageResult.gourdInfo;
            }
            
            EventCenter.Instance.SendEvent(UIEventType.UI_MONKEY_GACHA_SUCCESS_INFO);
        }

        /// <summary>
        /// The method string is sent as it is and also selects the tracking event. Values other
        /// than "single", "continuous" or "stop" are sent but not tracked. Nothing is sent when
        /// params is not a FeedMonkeyActionVo.
        /// </summary>
        public void SendReqGacha(string method)
        {
            BaseNetSendPackage baseNetSendPackage =
                QMessageTools.GetBaseSendPackage<FeedMonkeyActionVo>("dizhu", "acFeedMonkey");
            FeedMonkeyActionVo actionVo = baseNetSendPackage.@params as FeedMonkeyActionVo;
            if (null != actionVo)
            {
                actionVo.method = method;

                QMsgService.Instance.SendMsg(baseNetSendPackage);
                //记录G点
                switch (method)
                {
                    case "single":
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                            "activity_collection",
                            "card1", "feed_money",
                            "card2", "turn_once");
                        break;
                    case "continuous":
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                            "activity_collection",
                            "card1", "feed_money",
                            "card2", "turn_more");
                        break;
                    case "stop":
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game,
                            "activity_collection",
                            "card1", "feed_money",
                            "card2", "stop");
                        break;
                }
            }
        }
        
        /// <summary>
        /// A null or empty list opens nothing, so okBtnCallback is never called.
        /// </summary>
        public void ShowRewardFeedMonkey(List<FeedMonkeyRewardsInfo> rewards, RewardPopupsCallback okBtnCallback = null)
        {
            if (rewards != null && rewards.Count > 0)
            {
                // The three Select steps only carry itemId and count forward, giving one
                // RewardItem per reward in the same order.
                List<RewardItem> showItemList = rewards.Select((data) =>
                {
                    return new { data = data, itemId = data.itemId };
                }).Select((a) =>
                {
                    return new { a = a, count = a.data.count };
                }).Select((a) =>
                {
                    return new RewardItem(a.a.itemId, a.count);
                }).ToList();

                UIRewardPopupsMgr.Instance.OpenWindowNormal(showItemList, okBtnCallback);
            }
        }

        /// <summary>
        /// Asks to collect the shell reward. The reply comes back as "acFeedMonkeyRecvRwd".
        /// </summary>
        public void SendShellReqInfo()
        {
            BaseNetSendPackage baseNetSendPackage =
                QMessageTools.GetBaseSendPackage("dizhu", "acFeedMonkeyRecvRwd");
            QMsgService.Instance.SendMsg(baseNetSendPackage);
        }

        private void GetShellServerCallback()
        {
            if (recvShellPackageResult == null)
            {
                GameCommon.ShowTips("网络连接不畅，请稍后再试");
                return;
            }

            if (recvShellPackageResult.code != 0)
            {
                GameCommon.ShowTips(recvShellPackageResult.errMsg);
                return;
            }

            // Gourd info is replaced and the view refreshed before any popup, so the window shows
            // the new state even when no rewards come back.
            FeedMonkeyBasePackageResult.gourdInfo = recvShellPackageResult.gourdInfo;
            EventCenter.Instance.SendEvent(UIEventType.UI_FEEDMONKEY_INFO);

            if (recvShellPackageResult.rewards != null && recvShellPackageResult.rewards.Count > 0)
            {
                List<RewardItem> showItemList = recvShellPackageResult.rewards.Select((data) =>
                {
                    return new { data = data, itemId = data.itemId };
                }).Select((a) =>
                {
                    return new { a = a, count = a.data.count };
                }).Select((a) =>
                {
                    return new RewardItem(a.a.itemId, a.count);
                }).ToList();

                // UI_MONKEY_SHELL_RECV is sent only when the popup's button is pressed, so it is
                // never sent when the reply has no rewards.
                UIRewardPopupsMgr.Instance.OpenWindowNormal(showItemList, () =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_MONKEY_SHELL_RECV);
                    UIRewardPopupsMgr.Instance.CloseWindowNormal();
                });
            }
        }

        /// <summary>
        /// Drops all three cached replies, so the next info request starts from an empty state.
        /// </summary>
        public void ClearData()
        {
            FeedMonkeyBasePackageResult = null;
            FeedMonkeyGachaGetPackageResult = null;
            recvShellPackageResult = null;
            historyGain?.Clear();
            historyGain = null;
        }

    }
}
