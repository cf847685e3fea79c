/*
 * Holds the client-side state of the chip challenge and carries all of its server traffic. Init
 * registers ParseMsgInfo for replies of the "dizhu" module. Each Send method builds a package for
 * one action and sends it. ParseMsgInfo dispatches replies by action name and stores results in
 * public fields that the windows read. Most replies open their window when it is inactive, or
 * raise a refresh event when it is already open. A successful sign-up, sign-out or reward claim
 * triggers a fresh chip_challenge_info request, so the stored state follows the server.
 */
using DDZ.UI;
using System.Collections.Generic;

namespace DDZ.UI {
    public class CoinGoMgr : MonoSingleton<CoinGoMgr> {
        public string webviewUrl { get; set; }

        /// <summary>
        /// Latest challenge info, replaced on every chip_challenge_info reply and read by
        /// CoinGoExchange.OnEnable and others.
        /// </summary>
        public CoinGoChallengeInfoResult coinGoChallengeInfoResul;

        public CoinGoStoreResult coinGoStoreResult;

        /// <summary>
        /// Accumulates ranking pages: page 1 replaces it and later pages append their entries.
        /// </summary>
        public CoinGoRankResult rankResult;

        /// <summary>
        /// Set by SendMsgChallengeInfo; the info reply opens CoinGoReady only when this is true.
        /// </summary>
        public bool isOpenReadyView;

        public bool isSignin; //是否是报名

        public int matchPage;

        /// <summary>
        /// Today's winnings divided by the current segment's targetWinChip, as a decimal fraction.
        /// </summary>
        public decimal progress;

        protected override void Init() {
            base.Init();
            this.RegisterMsgHandler();
        }

        // 消息注册
        private void RegisterMsgHandler() {
            QMsgService.Instance.RegisterMsg("dizhu", ParseMsgInfo);
        }

        // 拆卸消息
        private void UnRegisterMsgHandler() {
            // Removes the same delegate that RegisterMsgHandler added.
            QMsgService.Instance.UnregisterMsg("dizhu", ParseMsgInfo);
        }

        /// <summary>
        /// With isOpen false the stored info is refreshed without popping up a closed CoinGoReady.
        /// The flag is stored after sending and read when the reply is handled.
        /// </summary>
        public void SendMsgChallengeInfo(bool isOpen = true) {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "chip_challenge_info");
            QMsgService.Instance.SendMsg(baseSendPackage);
            isOpenReadyView = isOpen;
        }

        public void SendMsgStore() {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "chip_challenge_store_list");
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        public void SendMsgRank(int matchIndex, int page) {
            // This generic overload supplies a CoinGoRankVo body, which is filled in before
            // sending.
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<CoinGoRankVo>("dizhu", "chip_challenge_ranklist");
            var bodydata = (baseSendPackage.@params as CoinGoRankVo);
            bodydata.matchIndex = matchIndex;
            bodydata.page = page;
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        public void SendMsgSignUp(int matchIndex) {
            // The matchIndex sent is the segment being joined; CoinGoPage passes its selected
            // page.
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<CoinGoRankVo>("dizhu", "chip_challenge_signup");
            (baseSendPackage.@params as CoinGoRankVo).matchIndex = matchIndex;
            QMsgService.Instance.SendMsg(baseSendPackage);
        }
        public void SendMsgSignOut() {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "chip_challenge_signout");
            QMsgService.Instance.SendMsg(baseSendPackage);
        }
        public void SendMsgGetReward(int target) {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<CoinGoRewardVo>("dizhu", "chip_challenge_get_reward");
            (baseSendPackage.@params as CoinGoRewardVo).target = target;
            QMsgService.Instance.SendMsg(baseSendPackage);
        }
        public void SendMsgGetTargetReward() {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "chip_challenge_target_rewards");
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        private void ParseMsgInfo(TMsgBody netpackage) {
            switch (netpackage.ActionName) {
                case "chip_challenge_info":
                    // The result is stored even if null; the remaining handling runs only for a
                    // non-null result.
                    coinGoChallengeInfoResul = (netpackage.registerObj as CoinGoChallengeInfoPackage).result;
                    if (coinGoChallengeInfoResul != null) {
                        // Only signState 1 counts as signed up.
                        isSignin = coinGoChallengeInfoResul.signState == 1;
                        // Uses the segment at matchIndex. For example, dailyWinChip 30000 against
                        // targetWinChip 120000 gives 0.25.
                        progress = coinGoChallengeInfoResul.dailyWinChip / (decimal)coinGoChallengeInfoResul.challengeMatches[coinGoChallengeInfoResul.matchIndex].targetWinChip;

                        // An open CoinGoReady is refreshed by event instead of reopened. The event
                        // also fires when isOpenReadyView is false.
                        if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<CoinGoReady>() && isOpenReadyView) {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<CoinGoReady>();
                        }
                        else {
                            EventCenter.Instance.SendEvent(UIEventType.UI_COINGO_READY_REFRESH);
                        }
                    }
                    break;
                case "chip_challenge_store_list":
                    coinGoStoreResult = (netpackage.registerObj as CoinGoStorePackage).result;
                    if (coinGoStoreResult != null) {
                        // The store opens on the first reply; later replies with the window open
                        // only send a refresh event.
                        if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<CoinGoStore>()) {
                            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<CoinGoStore>();
                        }
                        else {
                            EventCenter.Instance.SendEvent(UIEventType.UI_COINGO_STORE_REFRESH);
                        }
                    }

                    break;
                case "chip_challenge_ranklist":
                    CoinGoRankResult tempResult = (netpackage.registerObj as CoinGoRankPackage).result;
                    // Page 1 starts a new list; any other page appends to the held one. Page 1
                    // with 20 rows, then page 2 with 20, leaves 40.
                    if (tempResult.page == 1) {
                        rankResult = tempResult;
                    }
                    else {
                        for (int i = 0; i < tempResult.rankList.Count; i++) {
                            rankResult.rankList.Add(tempResult.rankList[i]);
                        }
                    }

                    // The rank window opens or updates regardless of how many rows arrived.
                    if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<CoinGoRank>()) {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<CoinGoRank>();
                    }
                    else {
                        EventCenter.Instance.SendEvent(UIEventType.UI_COINGO_RANK_UPDATE);
                    }
                    break;
                case "chip_challenge_signup":
                    CoinGoSignUpResult result = (netpackage.registerObj as CoinGoSignUpPackage).result;
                    // errCode 0 means success. Listeners get the sign-in event, and fresh info is
                    // requested with the ready view allowed to open.
                    if (result.errCode == 0) {
                        EventCenter.Instance.SendEvent(UIEventType.UI_COINGO_SIGNIN_SUCCEED);
                        this.SendMsgChallengeInfo(true);
                    }
                    else {
                        GameCommon.ShowTips(result.errMsg);
                    }
                    break;
                case "chip_challenge_signout":
                    CoinGoSignUpResult resultm = (netpackage.registerObj as CoinGoSignUpPackage).result;
                    if (resultm.errCode == 0) {
                        this.SendMsgChallengeInfo(true);
                    }
                    // The server message is shown on both success and failure.
                    GameCommon.ShowTips(resultm.errMsg);
                    break;
                case "chip_challenge_get_reward":
                    var rewardResult = (netpackage.registerObj as CoinGoRewardsPackage).result;
                    if (rewardResult.errCode == 0) {
                        // Each reward is copied into a RewardItem with a final argument of 0 for
                        // the popup.
                        var rewardList = new List<RewardItem>();
                        foreach(var item in rewardResult.rewards) {
                            var itemid = item.itemId;
                            var pic = item.pic;
                            var desc = item.desc;
                            var count = item.count;
                            rewardList.Add(new RewardItem(itemid, pic, desc, count, 0));
                        }
                        UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList);                    
                        // With the default isOpen of true, the info reply may open CoinGoReady if
                        // it is closed.
                        SendMsgChallengeInfo();
                    }
                    GameCommon.ShowTips(rewardResult.errMsg);
                    break;
                case "chip_challenge_target_rewards":
                    var targetsResult = (netpackage.registerObj as CoinGoRewardsPackage).result;
                    if (targetsResult.errCode == 0) {
                        var rewardList2 = new List<RewardItem>();
                        // Same handling as the reward claim, but the list comes from
                        // targetRewards.
                        foreach(var item in targetsResult.targetRewards) {
                            var itemid = item.itemId;
                            var pic = item.pic;
                            var desc = item.desc;
                            var count = item.count;
                            rewardList2.Add(new RewardItem(itemid, pic, desc, count, 0));
                        }
                        UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList2);                    
                        SendMsgChallengeInfo();
                    }
                    // As with the other reward reply, the message shows whatever the errCode.
                    GameCommon.ShowTips(targetsResult.errMsg);
                    break;
            }
        }
    }
}
