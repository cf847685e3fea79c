/*
 * Runs the client side of the fortune feature. It caches the latest main-info result, sends every
 * fortune request on the "dizhu" channel and turns each reply into a window, tip, popup or event.
 * A claim runs in four steps: a check request, then a verification mini-game, then a receive
 * request carrying whether the player passed, then a reward popup. Item cards read the cached
 * result and learn of changes through the RefreshMoreFortuneInfo and SpeedupSuccese events, while
 * the main reply either opens the fortune window or tells an open one to refresh.
 */
using QFramework;
using UnityEngine;
using UnityEngine.Rendering;
using EvmeTia;

namespace DDZ.UI
{
    public class UIMoreFortuneMgr : MonoSingleton<UIMoreFortuneMgr>
    {
        /// <summary>
        /// Latest result from the main-info reply, null until the first one arrives. The receive
        /// and limit handlers read its lists and limits directly, so they assume a main-info reply
        /// has already been handled.
        /// </summary>
        public MoreFortuneInfoResult moreFortuneInfoResult;

        protected override void Init()
        {
            base.Init();
            RegisterMsg();
        }
        /// <summary>
        /// Unregisters first, mirroring Init, so the handler is removed while the instance is still
        /// intact.
        /// </summary>
        protected override void OnDestroy()
        {
            UnRegisterMsg();
            base.OnDestroy();
        }

        private void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
        }
        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
        }

        /// <summary>
        /// Every reply on the channel lands here and is routed by ActionName. Replies without a
        /// decoded body are dropped, and unknown actions fall through to default.
        /// </summary>
        private void ReciveMsg(TMsgBody netpackage)
        {
            if (netpackage.registerObj == null)
            {
                return;
            }
            if (netpackage.Name == "dizhu")
            {
                switch (netpackage.ActionName)
                {
                    case "hyllMain":
                        var moreFortunePackage = netpackage.registerObj as MoreFortuneInfoPackage;
                        moreFortuneInfoResult = moreFortunePackage.result;
                        // The same main request serves for both opening and refreshing. If the
                        // window is already open it is told to redraw from the new cache;
                        // otherwise it is opened and builds from it.
                        if (DDZUIMgr.Instance.GetWindowActive<UIMoreFortuneView>())
                        {
                            EventCenter.Instance.SendEvent(EGameEvent.RefreshMoreFortuneView);
                        }
                        else
                        {
                            DDZUIMgr.Instance.OpenWindow<UIMoreFortuneView>();
                        }
                        break;
                    case "hyllCheckReceiveKy":
                        var littlekyResult = (netpackage.registerObj as ReceiveLuckInfoPackage).result;
                        // Code 0 lets the claim go ahead. A mini-game opens whose success callback
                        // sends the receive request with passCheck true and whose failure callback
                        // sends it with false, each logged as right or wrong. Code -1 shows a
                        // timing tip, -2 shows the holding-limit dialog, and any other code does
                        // nothing.
                        if (littlekyResult.code == 0)
                        {
                            GameCommon.OpenNoticeGame(() =>
                            {
                                SendRequestReceiveLittleLuckInfo(true);
                                var paraParam = new string[] { "card1", "find_true_coin", "card2", "right" };
                                GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", paraParam);
                            }, () =>
                            {
                                SendRequestReceiveLittleLuckInfo(false);
                                var paraParam = new string[] { "card1", "find_true_coin", "card2", "wrong" };
                                GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", paraParam);
                            }, 3);
                            // Logged as soon as the mini-game opens, before the player has
                            // answered.
                            var trackParam = new string[] { "card1", "receive", "card2", "kai_coin" };
                            GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", trackParam);
                        }
                        else if (littlekyResult.code == -1)
                        {
                            GameCommon.ShowTips("未倒领取时间");
                        }
                        else if (littlekyResult.code == -2)//持有金币过多 提示弹窗
                        {
                            ShowReceiveLimitView(MoreFortuneType.LittleLuck);
                        }
                        break;
                    case "hyllCheckReceiveHy":
                        var goodHyResult = (netpackage.registerObj as ReceiveLuckInfoPackage).result;
                        // Same flow as the LittleLuck check, but for GoodLuck with the hao_coin
                        // label.
                        if (goodHyResult.code == 0)
                        {
                            GameCommon.OpenNoticeGame(() =>
                            {
                                SendRequestReceiveGoodLuckInfo(true);
                                var paraParam = new string[] { "card1", "find_true_coin", "card2", "right" };
                                GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", paraParam);
                            }, () =>
                            {
                                SendRequestReceiveGoodLuckInfo(false);
                                var paraParam = new string[] { "card1", "find_true_coin", "card2", "wrong" };
                                GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", paraParam);
                            }, 3);
                            var trackParam = new string[] { "card1", "receive", "card2", "hao_coin" };
                            GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", trackParam);
                        }
                        else if (goodHyResult.code == -1)
                        {
                            GameCommon.ShowTips("未倒领取时间");
                        }
                        else if (goodHyResult.code == -2)//持有金币过多 提示弹窗
                        {
                            ShowReceiveLimitView(MoreFortuneType.GoodLuck);
                        }
                        break;
                    case "hyllReceiveKy":
                        var littleReceiveResult = (netpackage.registerObj as ReceiveLuckInfoPackage).result;
                        if (littleReceiveResult.code == 0)
                        {
                            // On success only the LittleLuck entry in the cache gets its new
                            // countdown. That one entry is broadcast, so just the matching card
                            // rebuilds and restarts its timer; the first match ends the search.
                            for (int i = 0; i < moreFortuneInfoResult.moduleList.Count; i++)
                            {
                                var info = moreFortuneInfoResult.moduleList[i];
                                if (info.moduleType == (int)MoreFortuneType.LittleLuck)
                                {
                                    info.countDown = littleReceiveResult.countdown;
                                    EventCenter.Instance.SendEvent(EGameEvent.RefreshMoreFortuneInfo, info);
                                    break;
                                }
                            }
                            // The reward popup gets a one-item list built from the reply's reward
                            // id and count.
                            var rewardParam = new System.Collections.Generic.List<RewardItem>();
                            string itemId = littleReceiveResult.reward.itemId;
                            long rewardCount = littleReceiveResult.reward.count;
                            rewardParam.Add(new RewardItem(itemId, rewardCount, "", 0));
                            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardParam);
                        }
                        else if (littleReceiveResult.code == -1)
                        {
                            GameCommon.ShowTips("未倒领取时间");
                        }
                        else if (littleReceiveResult.code == -2)//持有金币过多 提示弹窗
                        {
                            ShowReceiveLimitView(MoreFortuneType.LittleLuck);
                        }
                        else if (littleReceiveResult.code == -3)
                        {
                            // Code -3 re-requests all main data so the cards show current state,
                            // then shows a tip.
                            SendRequestMoreFortuneInfo();
                            GameCommon.ShowTips("抱歉！您未通过验证！");
                        }
                        break;
                    case "hyllReceiveHy":
                        var goodReceiveResult = (netpackage.registerObj as ReceiveLuckInfoPackage).result;
                        if (goodReceiveResult.code == 0)
                        {
                            // Unlike LittleLuck, a GoodLuck claim refreshes by re-requesting all
                            // main info rather than patching one cached entry.
                            SendRequestMoreFortuneInfo();
                            var rewardParam = new System.Collections.Generic.List<RewardItem>();
                            string itemId = goodReceiveResult.reward.itemId;
                            long rewardCount = goodReceiveResult.reward.count;
                            rewardParam.Add(new RewardItem(itemId, rewardCount, "", 0));
                            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardParam);
                        }
                        else if (goodReceiveResult.code == -1)
                        {
                            GameCommon.ShowTips("未倒领取时间");
                        }
                        else if (goodReceiveResult.code == -2)//持有金币过多 提示弹窗
                        {
                            ShowReceiveLimitView(MoreFortuneType.GoodLuck);
                        }
                        else if (goodReceiveResult.code == -3)
                        {
                            SendRequestMoreFortuneInfo();
                            GameCommon.ShowTips("抱歉！您未通过验证！");
                        }
                        break;
                    case "hyllSpeedUp":
                        var resultData = (netpackage.registerObj as UseLuckSpeedUpInfoPackage).result;
                        if (resultData.code == 0)
                        {
                            // On success, fresh info is requested so the boost card gets its new
                            // countdown, and the event lets that card play its speed-up effect.
                            // Any non-zero code is ignored.
                            SendRequestMoreFortuneInfo(); //加速成功请求刷新号运来了信息
                            EventCenter.Instance.SendEvent(EGameEvent.SpeedupSuccese);
                            GameCommon.ShowTips("加速成功！");
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Linear search of the cached list that returns the first entry whose moduleType equals
        /// the enum's integer value. It returns null when nothing is cached yet or no entry
        /// matches.
        /// </summary>
        public MoreFortuneItemInfo GetMoreFortuneItemInfo(MoreFortuneType moreFortuneType)
        {
            if (moreFortuneInfoResult != null)
            {
                int type = (int)moreFortuneType;
                for (int i = 0; i < moreFortuneInfoResult.moduleList.Count; i++)
                {
                    if (type == moreFortuneInfoResult.moduleList[i].moduleType)
                    {
                        return moreFortuneInfoResult.moduleList[i];
                    }
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Dialog for a claim refused because the player holds too many coins. The limit and the
        /// tracking label are taken from the cache by type; any other type leaves the limit at 0
        /// and the label empty.
        /// </summary>
        public void ShowReceiveLimitView(MoreFortuneType type)
        {
            string card2 = "";
            long num = 0;
            if (type == MoreFortuneType.GoodLuck) //福到摇摇乐
            {
                num = moreFortuneInfoResult.hyReceiveLimit;
                card2 = "hao_coin";
            }
            else if (type == MoreFortuneType.LittleLuck) //福到小金垫手气
            {
                num = moreFortuneInfoResult.kyReceiveLimit;
                card2 = "kai_coin";
            }
            // The three callbacks are confirm, start a game through quick start, and close. Each
            // logs a much_coin event whose card3 value records which one was chosen.
            MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", "您已经携带很多金币啦！\n(持有金币高于" + GameCommon.ConvertLongNum2DisplayStr(num) + "不能领取)", "确 认", "开始游戏", () =>
            {
                var parameter = new string[] { "card1", "much_coin", "card2", card2, "card3", "ok" };
                GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", parameter);
            }, () =>
            {
                QuickStartLogicCtrl.Instance.QuickStartBtnFunction("quickStart");
                var parameter = new string[] { "card1", "much_coin", "card2", card2, "card3", "open" };
                GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", parameter);
            }, () =>
            {
                var parameter = new string[] { "card1", "much_coin", "card2", card2, "card3", "close" };
                GAManager.Instance.track(GAManager.EventType.game, "good_luck_main", parameter);
            }, true);
        }

        /// <summary>
        /// The reply, handled under hyllMain, opens or refreshes the fortune window, so this call
        /// also serves to reload every card.
        /// </summary>
        public void SendRequestMoreFortuneInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu",
                "hyllMain"));
        }
        /// <summary>
        /// Starts a LittleLuck claim. Only a successful check reply leads on to the actual receive
        /// request.
        /// </summary>
        public void SendRequestCanReceiveLittleLuckInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu",
                "hyllCheckReceiveKy"));
        }
        public void SendRequestCanReceiveGoodLuckInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu",
                "hyllCheckReceiveHy"));
        }
        /// <summary>
        /// passCheck carries the outcome of the verification mini-game opened after a successful
        /// check reply; the reply is handled under hyllReceiveKy.
        /// </summary>
        public void SendRequestReceiveLittleLuckInfo(bool passCheck)
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage<MoreFortuneReceiveActionVo>("dizhu",
                "hyllReceiveKy");
            (netSendPackage.@params as MoreFortuneReceiveActionVo).passCheck = passCheck;
            QMsgService.Instance.SendMsg(netSendPackage);
        }
        /// <summary>
        /// Same as the LittleLuck receive, for GoodLuck, with the reply handled under
        /// hyllReceiveHy.
        /// </summary>
        public void SendRequestReceiveGoodLuckInfo(bool passCheck)
        {
            var netSendPackage = QMessageTools.GetBaseSendPackage<MoreFortuneReceiveActionVo>("dizhu",
                "hyllReceiveHy");
            (netSendPackage.@params as MoreFortuneReceiveActionVo).passCheck = passCheck;
            QMsgService.Instance.SendMsg(netSendPackage);
        }
        public void SendRequestSpeedUpGoodLuckInfo()
        {
            //发送加速协议
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu",
                "hyllSpeedUp"));
        }
    }
}
