/*
 * Runs the lucky-turnplate feature's traffic with the server and keeps its shared state: spin
 * counts, cooldown, the reward list, and the prize currently picked. Send methods post requests
 * under one command, and replies come back through one handler that dispatches on the action name.
 * A full spin goes from the result request, through the view's animation, to the grant request.
 * The grant reply then lowers the spin count, stores the cooldown and multiplier, and either shows
 * the multiplied prize or finishes with a tip. Each step reports progress to the view through
 * EventCenter events, and the red point is refreshed after each change to the counts.
 */
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;

namespace DDZ.UI
{
    public class UITurnplateMgr : Singleton<UITurnplateMgr>
    {
        /// <summary>
        /// All four actions share this command name, so a single registration receives every
        /// turnplate reply, and TurnplateMsgHandler tells them apart by ActionName.
        /// </summary>
        private const string cmdName = "hall";
        private const string AN_GET_TURNPLATE_TIMES = "get_turnplate_times"; //获取转盘次数
        private const string AN_GET_TURNPLATE_REWARDS_LIST = "get_turnplate_rewards_list"; //获取转盘奖励列表
        private const string AN_GET_TURNPLATE_RESULT_REWARD = "get_turnplate_result_reward"; //获取当次转盘奖励
        private const string AN_SEND_TURNPLATE_REWARD = "send_turnplate_reward"; //发放转盘奖励

        /// <summary>
        /// Set from the times reply in SetTimes and passed to the red point; timesLeft is also read
        /// by the view to choose its buttons, and drops by one for each grant reply handled while a
        /// prize is pending.
        /// </summary>
        public int timesTotal;
        public int timesTotalFreeLeft;
        public int timesLeft;
        /// <summary>
        /// Cooldown taken from the grant reply; the view's Update counts elapsed Time.deltaTime up
        /// to this value before another spin is allowed.
        /// </summary>
        public int cdTime;
        public int multiple = 1;
        /// <summary>
        /// Holds the server-picked prize from the result reply until the grant reply replaces it
        /// with the granted item, after which it is set back to null.
        /// </summary>
        public TpRewardItem resultReward;
        /// <summary>
        /// Cached reward list; the view requests it only while this is null, and its multiple field
        /// labels the bonus button and is sent for a bonus grant.
        /// </summary>
        public TpRewardsListResult rewardsListResult;
        public RewardItem displayReward; //用来存储展示奖励的信息，为了获得图片名和个数

        protected override void Init()
        {
            RegisterMsgHandler();
        }

        private void RegisterMsgHandler()
        {
            // Unregistering before registering lets this run again without the same handler being
            // added a second time.
            QMsgService.Instance.UnregisterMsg(cmdName, TurnplateMsgHandler);
            QMsgService.Instance.RegisterMsg(cmdName, TurnplateMsgHandler);
        }

        private void TurnplateMsgHandler(TMsgBody netpackage)
        {
            string actionName = netpackage.ActionName;
            // Replies with any other action name fall through the switch and are ignored.
            switch (actionName)
            {
                case AN_GET_TURNPLATE_TIMES:
                    SetTimes(netpackage);
                    break;
                case AN_GET_TURNPLATE_REWARDS_LIST:
                    SetRewardsList(netpackage);
                    break;
                case AN_GET_TURNPLATE_RESULT_REWARD:
                    SetResultRewradId(netpackage);
                    break;
                case AN_SEND_TURNPLATE_REWARD:
                    SetSendedRewardInfo(netpackage);
                    break;
            }
        }

        public void SendMsgGetTurnplateTimes()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage(cmdName, AN_GET_TURNPLATE_TIMES));
        }

        public void SendMsgGetTurnplateRewardList()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage(cmdName, AN_GET_TURNPLATE_REWARDS_LIST));
        }

        public void SendMsgGetTurnplateResultReward()
        {
            // The loading overlay goes up before the request; nothing in this class hides it
            // again.
            MonoSingleton<UILoadingView>.Instance.ShowWinLoading();
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage(cmdName, AN_GET_TURNPLATE_RESULT_REWARD));
        }

        public void SendMsgSendTurnplateReward(bool multi = false)
        {
            var package = QMessageTools.GetBaseSendPackage<TurnplateresultrewardVo>(cmdName,
                AN_SEND_TURNPLATE_REWARD);
            var vo = package.@params as TurnplateresultrewardVo;
            // With no pending prize the request carries reward id 0.
            vo.rewardId = resultReward != null ? resultReward.rewardId : 0;
            if (multi)
            {
                // A bonus grant sends the multiplier from the cached reward list, so that list
                // must already be loaded; a plain grant always sends 1.
                vo.multiple = rewardsListResult.multiple;
            }
            else
            {
                vo.multiple = 1;
            }

            QMsgService.Instance.SendMsg(package);
        }

        private void SetTimes(TMsgBody netpackage)
        {
            QDebug.Log("UITurnplateMgr.SetTimes");
            
            try
            {
                var result = (netpackage.registerObj as TurnPlateTimesPackage).result;
                // When ads are closed the totals come from RedPointMgr instead of the reply. For
                // example, with leftTimes 7, turnplateTotalTimes 8 and turnplateTotalFreeTimes 3,
                // timesLeft = max(7 - 8 + 3, 0) = 2; with leftTimes 5 the result is clamped to 0.
                timesTotal = (MonoSingleton<LobbyMgr>.Instance.adclosed) ? (MonoSingleton<RedPointMgr>.Instance.turnplateTotalFreeTimes) : (result.totalTimes);
                timesLeft = (MonoSingleton<LobbyMgr>.Instance.adclosed) ? Math.Max(result.leftTimes - MonoSingleton<RedPointMgr>.Instance.turnplateTotalTimes + MonoSingleton<RedPointMgr>.Instance.turnplateTotalFreeTimes, 0) : (result.leftTimes);
            }
            catch (Exception ex)
            {
                // A bad or missing package only zeroes timesLeft; timesTotal keeps its previous
                // value, and the red point below is still updated.
                timesLeft = 0;
                QDebug.LogError("UITurnplateMgr.SetTimes error occur, err=" + ex.Message);
            }

            MonoSingleton<RedPointMgr>.Instance.UpdateTurnplateRedPointData(timesLeft, timesTotal);
        }

        private void SetRewardsList(TMsgBody netpackage)
        {
            rewardsListResult = (netpackage.registerObj as TurnPlateRewardListPackage).result;
            // The view redraws its slots on this event, but only if this list object differs from
            // the one it last drew.
            EventCenter.Instance.SendEvent(EventDefine.UI_Main_ReceiveTurnPlateRewardList);
        }

        private void SetResultRewradId(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as TurnPlateRewardPackage).result;
            // The view reacts to this event by starting the spin, either directly on a free spin
            // or after an ad.
            resultReward = result.resultReward;
            EventCenter.Instance.SendEvent(EventDefine.UI_GetTurnplateRewardId);
        }

        private void SetSendedRewardInfo(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as TurnPlateSendRewardPackage).result;
            // A grant reply that arrives with no prize pending is dropped before timesLeft is
            // decremented.
            if (resultReward == null)
            {
                return;
            }

            timesLeft--;
            multiple = result.multiple;
            cdTime = result.cdTime;
            // With no reward in the reply, the spin is finished without a popup: the picked prize
            // is cleared and the red point is refreshed.
            if (result.reward == null)
            {
                CloseMultipleReward();
                MonoSingleton<RedPointMgr>.Instance.UpdateTurnplateRedPointData(timesLeft, timesTotal);
                resultReward = null;
                return;
            }

            resultReward = result.reward;

            // With a multiplier above 1, the single-prize popup is replaced by one that shows the
            // granted reward, and its confirm button goes through CloseMultipleReward to finish
            // the spin.
            if (multiple > 1)
            {
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                var rewardList = new List<RewardItem>();
                var desc = GetDescByItemId(resultReward.itemId);
                rewardList.Add(new RewardItem(resultReward.itemId, resultReward.pic, desc, resultReward.count));
                
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardList, CloseMultipleReward, "确定");
            }
            else if (multiple == 1)
            {
                // For a multiplier of exactly 1 the spin finishes at once; the single-reward tip
                // is shown only when ads are on. A multiplier of 0 or below takes neither branch
                // and only refreshes the red point below.
                if (!MonoSingleton<LobbyMgr>.Instance.adclosed)
                {
                    GameCommon.ShowTips("您只获得了单倍奖励");
                }
                UIRewardPopupsMgr.Instance.CloseWindowNormal();
                EventCenter.Instance.SendEvent(EventDefine.UI_GetRewardDone);
                CloseWindowWhenInPushList();
            }

            MonoSingleton<RedPointMgr>.Instance.UpdateTurnplateRedPointData(timesLeft, timesTotal);

            resultReward = null;
        }

        private void CloseWindowWhenInPushList()
        {
            // The turnplate closes by itself after a reward only when it was opened as a pushed
            // popup; otherwise it stays open for another spin.
            if (Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.luckyTurnplate"))
            {
                CloseWindow();
                EventCenter.Instance.SendEvent(EventDefine.CloseSpecialPopwnd);
            }
        }
        private void CloseMultipleReward()
        {
            UIRewardPopupsMgr.Instance.CloseWindowNormal();
            // UI_GetRewardDone starts the view's cooldown and resets the highlight on its slots.
            EventCenter.Instance.SendEvent(EventDefine.UI_GetRewardDone);
            CloseWindowWhenInPushList();
        }

        public string GetDescByItemId(string itemId)
        {
            switch (itemId)
            {
                case "user:chip":
                    return "金币";
                case "user:coupon":
                    return "福卡";
                case "item:1311":
                    return "钻石";
                case "item:2003":
                    return "记牌器(天)";
                case "item:1490":
                    return "记牌器(局)";
                case "item:1487":
                    return "超级加倍";
                case "item:6666":
                    return "星豆";
            }
            // Item ids not in the table are logged and get an empty description.
            QDebug.Log("UITurnplateMgr itemId=" + itemId);
            return "";
        }

        public void OpenWindow(bool clickBtn = false)
        {
            // Only an open from a button click is blocked when no spins are left; other callers
            // open the window regardless.
            if (clickBtn && timesLeft <= 0)
            {
                GameCommon.ShowTips("今日转盘次数已用完");
                return;
            }

            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITurnplateView>(ui =>
            {
                if (Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.luckyTurnplate"))
                {
                    MonoSingleton<GAManager>.Instance.track("OpenScreenPushTurntableShow");
                }
            });
        }

        public void CloseWindow()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITurnplateView>();
        }
    }
}
