/*
 * Client side of a scoreboard activity on the "act_wx" channel. Each SendMsg method builds a
 * request stamped with mastersTournamentActId. MsgActWxHandler takes each reply with errcode 0 and
 * caches its result in a private field that is read through a matching getter. It then either
 * raises a refresh event when the related window is already open or opens that window. The entry
 * data arrives separately through ParseMsgScoreboardActivityEnter, which caches the activity info
 * and its rule params before opening the main view. Init registers the handler and Destroy removes
 * it.
 */
using System.Collections.Generic;
using LitJson;
using DDZ.UI;

namespace DDZ
{
    public class MastersTournamentMgr : MonoSingleton<MastersTournamentMgr>
    {
        /// <summary>
        /// Each cached reply stays null until its first successful response, so the getters below
        /// can return null.
        /// </summary>
        private ScoreboardActivityInfo scoreboardActivityInfo;
        private RuleParams scoreboardActivityRule;
        private ScoreboardActivityRankInfo scoreboardActivityRankInfo;
        private ScoreboardActivityScoreUpStore scoreboardActivityScoreUpStore;
        private ScoreboardActivityRewardInfo scoreboardActivityRewardInfo;
        /// <summary>
        /// Copied into every outgoing request, so it must be assigned before any SendMsg method is
        /// called.
        /// </summary>
        public string mastersTournamentActId;
        protected override void Init()
        {
            RegisterMsg();
            RegisterEvent();
        }

        /// <summary>
        /// Reverses what Init set up.
        /// </summary>
        public void Destroy()
        {
            UnRegisterEvent();
            UnRegisterMsg();
        }
        public void RegisterEvent()
        {
        }
        public void UnRegisterEvent()
        {
        }
        public void RegisterMsg()
        {
            QMsgService.Instance.RegisterMsg("act_wx", MsgActWxHandler);
        }
        public void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("act_wx", MsgActWxHandler);
        }

        private void MsgActWxHandler(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "scoreboardActivity_rankInfo":
                    ScoreboardActivityRankInfoResult scoreboardActivityRankInfoResult = ((netpackage.registerObj as ScoreboardActivityRankInfoPackage)).result;
                    // A reply with a nonzero errcode leaves the earlier cache in place and raises
                    // no event or tip.
                    if (scoreboardActivityRankInfoResult.errcode == 0)
                    {
                        scoreboardActivityRankInfo = scoreboardActivityRankInfoResult.result;
                        // Rank info only raises an event; unlike the store and reward replies, it
                        // never opens a window.
                        EventCenter.Instance.SendEvent(UIEventType.UI_SCOREBOARD_ACTIVITY_RANK_INFO);
                    }
                    break;
                case "scoreboardActivity_scoreUpStore":
                    ScoreboardActivityScoreUpStoreResult scoreboardActivityScoreUpStoreResult = ((netpackage.registerObj as ScoreboardActivityScoreUpStorePackage)).result;
                    if (scoreboardActivityScoreUpStoreResult.errcode == 0)
                    {
                        scoreboardActivityScoreUpStore = scoreboardActivityScoreUpStoreResult.result;
                        // If the score view is already showing, only a refresh event is sent;
                        // otherwise a loading overlay is shown before the view is opened.
                        if (DDZUIMgr.Instance.GetWindowActive<UIMastersTournamentScoreView>())
                        {
                            //刷新
                            EventCenter.Instance.SendEvent(UIEventType.UI_SCOREBOARD_ACTIVITY_UPDATE_SCORE_UP_STORE);
                        }
                        else
                        {
                            UILoadingView.Instance.ShowWinLoading(20f, 0.04f, 1f, "正在加载中...", true);
                            DDZUIMgr.Instance.OpenWindow<UIMastersTournamentScoreView>();
                        }
                    }
                    break;
                case "scoreboardActivity_rewardInfo":
                    ScoreboardActivityRewardInfoResult scoreboardActivityRewardInfoResult = ((netpackage.registerObj as ScoreboardActivityRewardInfoPackage)).result;
                    if (scoreboardActivityRewardInfoResult.errcode == 0)
                    {
                        scoreboardActivityRewardInfo = scoreboardActivityRewardInfoResult.result;
                        // Same open-or-refresh choice as the store reply, but without a loading
                        // overlay.
                        if (DDZUIMgr.Instance.GetWindowActive<UIMastersTournamentRewardView>())
                        {
                            //刷新
                            EventCenter.Instance.SendEvent(UIEventType.UI_SCOREBOARD_ACTIVITY_UPDATE_REWARD_INFO);
                        }
                        else
                        {
                            DDZUIMgr.Instance.OpenWindow<UIMastersTournamentRewardView>();
                        }
                    }
                    break;
                case "scoreboardActivity_gainReward":
                    ScoreboardActivityGainRewardResult scoreboardActivityGainRewardResult = ((netpackage.registerObj as ScoreboardActivityGainRewardPackage)).result;
                    if (scoreboardActivityGainRewardResult.errcode == 0)
                    {
                        ScoreboardActivityGainReward scoreboardActivityGainReward = scoreboardActivityGainRewardResult.result;
                        // A non-empty issueNum updates one cached entry; a null or empty one
                        // re-requests the whole reward list.
                        if (scoreboardActivityGainReward.issueNum != null && scoreboardActivityGainReward.issueNum!="")
                        {
                            if (scoreboardActivityRewardInfo!=null)
                            {
                                // The cached list is changed in place, so a reward view reading
                                // GetScoreboardActivityRewardInfo sees state 2 without a new
                                // request. Only the first entry with that issueNum changes. If the
                                // cache is null or nothing matches, nothing is changed, but the
                                // event below is still sent.
                                List<ScoreboardActivityReward> list = scoreboardActivityRewardInfo.rewardInfo;
                                for (int i = 0; i < list.Count; i++)
                                {
                                    if (list[i].issueNum== scoreboardActivityGainReward.issueNum)
                                    {
                                        list[i].state = 2;
                                        break;
                                    }
                                }
                            }
                            // The event carries the claimed issue number so listeners can update
                            // that single reward.
                            EventCenter.Instance.SendEvent(UIEventType.UI_SCOREBOARD_ACTIVITY_UPDATE_SINGLE_REWARD_INFO,scoreboardActivityGainReward.issueNum);
                        }
                        else
                        {
                            // 领取的积分奖励
                            SendMsgScoreBoardActivityRewardInfo();
                        }
                    }
                    break;
                case "scoreboardActivity_changeAdditionItem":
                    ScoreboardActivityChangeAdditionItemResult scoreboardActivityChangeAdditionItemResult = ((netpackage.registerObj as ScoreboardActivityChangeAdditionItemPackage)).result;
                    // Success needs both the outer errcode and the nested code to be 0; because &&
                    // short-circuits, result.code is read only when errcode is 0.
                    if (scoreboardActivityChangeAdditionItemResult.errcode == 0 && scoreboardActivityChangeAdditionItemResult.result.code == 0)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_SCOREBOARD_ACTIVITY_TABLE_CHANGE_ITEM);
                    }
                    break;
            }
        }

        /// <summary>
        /// The issueNum and type strings are passed through unchanged; the reply arrives as
        /// scoreboardActivity_rankInfo and updates the rank cache.
        /// </summary>
        public void SendMsgScoreBoardActivityRankInfo(string issueNum, string type)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<ACTWXActIdScoreboradVo>("act_wx", "scoreboardActivity_rankInfo");
            ACTWXActIdScoreboradVo actionVo = sendPackage.@params as ACTWXActIdScoreboradVo;
            actionVo.actId = mastersTournamentActId;
            actionVo.issueNum = issueNum;
            actionVo.type = type;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// The reply either refreshes or opens UIMastersTournamentScoreView.
        /// </summary>
        public void SendMsgScoreBoardActivityScoreUpStore()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>("act_wx", "scoreboardActivity_scoreUpStore");
            ACTWXActIdVo actionVo = sendPackage.@params as ACTWXActIdVo;
            actionVo.actId = mastersTournamentActId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// Also called from the handler after a reward claim whose reply has no issue number.
        /// </summary>
        public void SendMsgScoreBoardActivityRewardInfo()
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<ACTWXActIdVo>("act_wx", "scoreboardActivity_rewardInfo");
            ACTWXActIdVo actionVo = sendPackage.@params as ACTWXActIdVo;
            actionVo.actId = mastersTournamentActId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// issueNum defaults to null. The handler branches on the issueNum in the reply, not on
        /// this argument.
        /// </summary>
        public void SendMsgScoreBoardActivityGainReward(string issueNum = null)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<ACTWXActIdScoreboradGainRewardVo>("act_wx", "scoreboardActivity_gainReward");
            ACTWXActIdScoreboradGainRewardVo actionVo = sendPackage.@params as ACTWXActIdScoreboradGainRewardVo;
            actionVo.actId = mastersTournamentActId;
            actionVo.issueNum = issueNum;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendMsgScoreBoardActivityChangeAdditionItem(string toItemId)
        {
            BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<ACTWXActIdScoreboradChangeAdditionItemVo>("act_wx", "scoreboardActivity_changeAdditionItem");
            ACTWXActIdScoreboradChangeAdditionItemVo actionVo = sendPackage.@params as ACTWXActIdScoreboradChangeAdditionItemVo;
            actionVo.actId = mastersTournamentActId;
            actionVo.toItemId = toItemId;
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// Called with an already parsed result. On errcode 0 it stores the rule params on their
        /// own, so GetScoreboardActivityRule does not have to walk winMainConf. On failure it does
        /// nothing.
        /// </summary>
        public void ParseMsgScoreboardActivityEnter(ScoreboardActivityEnterResult scoreboardActivityEnterResult)
        {
            if (scoreboardActivityEnterResult.errcode == 0)
            {
                scoreboardActivityInfo = scoreboardActivityEnterResult.result;
                scoreboardActivityRule = scoreboardActivityInfo.winMainConf.ruleParams;
                DDZUIMgr.Instance.OpenWindow<UIMastersTournamentView>();
            }
        }
        /// <summary>
        /// The getters return the cached objects themselves, so changes a caller makes are seen by
        /// this manager and by every other reader.
        /// </summary>
        public ScoreboardActivityInfo GetScoreboardActivityInfo()
        {
            return scoreboardActivityInfo;
        }
        public RuleParams GetScoreboardActivityRule()
        {
            return scoreboardActivityRule;
        }
        public ScoreboardActivityRankInfo GetScoreboardActivityRankInfo()
        {
            return scoreboardActivityRankInfo;
        }
        public ScoreboardActivityScoreUpStore GetScoreboardActivityScoreUpStore()
        {
            return scoreboardActivityScoreUpStore;
        }
        public ScoreboardActivityRewardInfo GetScoreboardActivityRewardInfo()
        {
            return scoreboardActivityRewardInfo;
        }
    }

}
