/*
 * Runs the client side of the daily treasure hunt activity. Send* methods post requests on the
 * "dizhu" channel. ReciveMsg sends each reply, by action name, into a cached result field and a
 * matching callback, and the public getters read those caches for the UI. Info replies replace
 * their cache whole. Gacha and claim-all replies patch the cached ticket count or task states,
 * then ask the server for fresh data. Failed info replies go through IsActivityEnded, which can
 * close the open view; successful ones raise EventCenter events.
 */
namespace DDZ
{
    using DDZ.UI;
    using System;
    using System.Collections.Generic;

    public class DailyTreasureHuntMgr : Singleton<DailyTreasureHuntMgr>
    {
        /// <summary>
        /// Each cached reply stays null until its info action first arrives, so the getters that
        /// read it throw a NullReferenceException before then.
        /// </summary>
        private DailyTreasureHuntBasePackageResult dailyTreasureHuntBasePackageResult;
        private DailyTreasureHuntGachaPackageResult dailyTreasureHuntGachaPackageResult;
        private DailyTreasureHuntDailyTaskPackageResult dailyTreasureHuntDailyTaskPackageResult;
        private DailyTreasureHuntChallengeTaskPackageResult dailyTreasureHuntChallengeTaskPackageResult;
        private DailyTreasureHuntProductPackageResult dailyTreasureHuntProductPackageResult;
        private DailyTreasureHuntGachaGetPackageResult dailyTreasureHuntGachaGetPackageResult;
        /// <summary>
        /// Inclusive upper bound of the stages HasNotGetChallengeTask scans. Nothing in this class
        /// writes it, so it stays 0 unless set from outside.
        /// </summary>
        public int CurrentStage;

        /// <summary>
        /// Only reports failure. A null reply shows the fixed end-of-period tip, otherwise the
        /// server's own tip is shown. Unlike the other info callbacks it neither closes the view
        /// nor raises an event.
        /// </summary>
        private void baseInfoServerCallback()
        {
            if ((this.dailyTreasureHuntBasePackageResult == null) || (this.dailyTreasureHuntBasePackageResult.isOk == 0))
            {
                GameCommon.ShowTips((this.dailyTreasureHuntBasePackageResult == null) ? "本期每日寻宝已结束" : this.dailyTreasureHuntBasePackageResult.tip);
            }
        }

        private void challengeTasksInfoServerCallback()
        {
            if ((this.dailyTreasureHuntChallengeTaskPackageResult == null) || (this.dailyTreasureHuntChallengeTaskPackageResult.isOk == 0))
            {
                this.IsActivityEnded<DailyTreasureHuntChallengeTaskPackageResult>(this.dailyTreasureHuntChallengeTaskPackageResult);
            }
            else
            {
                EventCenter.Instance.SendEvent(0x33581);
            }
        }

        /// <summary>
        /// Throws until the daily task info reply has arrived.
        /// </summary>
        public List<DailyTreasureHuntTaskInfo> DailyTasks() => 
            this.dailyTreasureHuntDailyTaskPackageResult.tasks;

        private void dailyTasksInfoServerCallback()
        {
            if ((this.dailyTreasureHuntDailyTaskPackageResult == null) || (this.dailyTreasureHuntDailyTaskPackageResult.isOk == 0))
            {
                this.IsActivityEnded<DailyTreasureHuntDailyTaskPackageResult>(this.dailyTreasureHuntDailyTaskPackageResult);
            }
            else
            {
                EventCenter.Instance.SendEvent(0x33580);
            }
        }

        /// <summary>
        /// On success, the first reply opens the view. Later replies, while the view is open, only
        /// raise a refresh event, so SendBaseReq and the refresh after a gacha share this path.
        /// </summary>
        private void gachaInfoServerCallback()
        {
            if ((this.dailyTreasureHuntGachaPackageResult == null) || (this.dailyTreasureHuntGachaPackageResult.isOk == 0))
            {
                this.IsActivityEnded<DailyTreasureHuntGachaPackageResult>(this.dailyTreasureHuntGachaPackageResult);
            }
            else if (!DDZUIMgr.Instance.GetWindowActive<UIDailyTreasureHuntView>())
            {
                DDZUIMgr.Instance.OpenWindow<UIDailyTreasureHuntView>(null, null);
            }
            else
            {
                EventCenter.Instance.SendEvent(0x3357f);
            }
        }

        /// <summary>
        /// ReciveMsg has already cached this reply, and GetGachaRewardsGetInfo reads it from there.
        /// </summary>
        private void gachaResultServerCallback(DailyTreasureHuntGachaGetPackageResult result)
        {
            if ((result == null) || (result.isOk == 0))
            {
                GameCommon.ShowTips("抽奖失败，请稍后再试");
            }
            else
            {
                // Patches the cached ticket count at once, so GetTicketCount and HasTicket see the
                // new value before the refreshed gacha info replaces the whole cache.
                this.dailyTreasureHuntGachaPackageResult.ticketCount = result.ticketCount;
                this.SendReqGachaInfo();
                // Listeners get the draw result after the gacha info refresh is sent and before
                // the challenge task refresh is sent.
                EventCenter.Instance.SendEvent(0x33586, result);
                this.SendReqChallengeTaskInfo();
            }
        }

        /// <summary>
        /// Returns the stage just before the first index, counting from 1, whose state is 0; index
        /// 0 is never checked. Example: [1,1,0,0] returns 1 at i = 2. [1,1,1] runs out and returns
        /// 2, the last index. A list with one entry or none returns 0.
        /// </summary>
        public int GetCurrentStage()
        {
            int stage = 0;
            for (int i = 1; i < this.dailyTreasureHuntChallengeTaskPackageResult.stagesState.Count; i++)
            {
                if (this.dailyTreasureHuntChallengeTaskPackageResult.stagesState[i] == 0)
                {
                    stage = i - 1;
                    return stage;
                }
                stage++;
            }
            return stage;
        }

        public DailyTreasureHuntGachaTaskInfo GetGachaTaskInfo() => 
            this.dailyTreasureHuntGachaPackageResult.gachaTaskInfo;

        public List<DailyTreasureHuntGachaRewards> GetGachaRewardsInfo() => 
            this.dailyTreasureHuntGachaPackageResult.gachaRewards;

        public List<DailyTreasureHuntRewards> GetGachaRewardsGetInfo() => 
            this.dailyTreasureHuntGachaGetPackageResult.rewards;

        public List<DailyTreasureHuntRewards> GetGachaTaskRewardsInfo() => 
            this.dailyTreasureHuntGachaPackageResult.gachaTaskInfo.showRewards;

        /// <summary>
        /// Returns the value from the last base info reply, or the value written by SetLeftSeconds
        /// since then.
        /// </summary>
        public int GetLeftSeconds() => 
            this.dailyTreasureHuntBasePackageResult.leftSeconds;

        public string GetOpenTimeDesc() => 
            this.dailyTreasureHuntBasePackageResult.endTime;

        public string GetRuleText() => 
            this.dailyTreasureHuntBasePackageResult.helpText;

        public List<DailyTreasureHuntProductInfo> GetShopProductInfoList() => 
            this.dailyTreasureHuntProductPackageResult.productList;

        /// <summary>
        /// Claim-all for one stage. Cached tasks of that stage in state 1 move to 2, so
        /// HasNotGetTaskStage and HasNotGetChallengeTask turn false without waiting for the server.
        /// The stage state itself is then copied from the reply.
        /// </summary>
        private void getChallengeTaskAllRewardServerCallback(DailyTreasureHuntChallengeTaskGetAllRewardPackageResult getChallengeTaskAllRewardResult)
        {
            if ((getChallengeTaskAllRewardResult == null) || (getChallengeTaskAllRewardResult.isOk == 0))
            {
                GameCommon.ShowTips("领取失败，请稍后再试");
            }
            else
            {
                // The reply's stage indexes the cached stageTasks and stagesState, so the
                // challenge task info must have arrived before this reply.
                for (int i = 0; i < this.dailyTreasureHuntChallengeTaskPackageResult.stageTasks[getChallengeTaskAllRewardResult.stage].Count; i++)
                {
                    if (this.dailyTreasureHuntChallengeTaskPackageResult.stageTasks[getChallengeTaskAllRewardResult.stage][i].state == 1)
                    {
                        this.dailyTreasureHuntChallengeTaskPackageResult.stageTasks[getChallengeTaskAllRewardResult.stage][i].state = 2;
                    }
                }
                // Asks for fresh gacha info; its cache is replaced when that reply comes back
                // through ReciveMsg.
                this.SendReqGachaInfo();
                this.dailyTreasureHuntChallengeTaskPackageResult.stagesState[getChallengeTaskAllRewardResult.stage] = getChallengeTaskAllRewardResult.state;
                EventCenter.Instance.SendEvent(0x33584);
                // The rewards popup, and the coin effect for large chip totals, come only after
                // the stage state and event are updated.
                this.ShowRewardDailyTreasureHunt(getChallengeTaskAllRewardResult.rewards);
            }
        }

        /// <summary>
        /// Follows the same pattern as the challenge claim, but over the whole daily task list,
        /// with no stage state involved.
        /// </summary>
        private void getDailyTaskAllRewardServerCallback(DailyTreasureHuntDailyTaskGetAllRewardPackageResult getDailyTaskAllRewardResult)
        {
            if ((getDailyTaskAllRewardResult == null) || (getDailyTaskAllRewardResult.isOk == 0))
            {
                GameCommon.ShowTips("领取失败，请稍后再试");
            }
            else
            {
                for (int i = 0; i < this.dailyTreasureHuntDailyTaskPackageResult.tasks.Count; i++)
                {
                    if (this.dailyTreasureHuntDailyTaskPackageResult.tasks[i].state == 1)
                    {
                        this.dailyTreasureHuntDailyTaskPackageResult.tasks[i].state = 2;
                    }
                }
                this.SendReqGachaInfo();
                EventCenter.Instance.SendEvent(0x33583);
                this.ShowRewardDailyTreasureHunt(getDailyTaskAllRewardResult.rewards);
            }
        }

        public int GetStageState(int index) => 
            this.dailyTreasureHuntChallengeTaskPackageResult.stagesState[index];

        public int GetTicketCount() => 
            this.dailyTreasureHuntGachaPackageResult.ticketCount;

        /// <summary>
        /// Scans stages 0 through CurrentStage inclusive for any task in state 1. With CurrentStage
        /// 1 only stages 0 and 1 count, and state 1 tasks in later stages are ignored.
        /// </summary>
        public bool HasNotGetChallengeTask()
        {
            for (int i = 0; i < this.dailyTreasureHuntChallengeTaskPackageResult.stageTasks.Count; i++)
            {
                if (i > this.CurrentStage)
                {
                    break;
                }
                for (int j = 0; j < this.dailyTreasureHuntChallengeTaskPackageResult.stageTasks[i].Count; j++)
                {
                    if (this.dailyTreasureHuntChallengeTaskPackageResult.stageTasks[i][j].state == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool HasNotGetDailyTask()
        {
            for (int i = 0; i < this.dailyTreasureHuntDailyTaskPackageResult.tasks.Count; i++)
            {
                if (this.dailyTreasureHuntDailyTaskPackageResult.tasks[i].state == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// index must be a valid index into stageTasks.
        /// </summary>
        public bool HasNotGetTaskStage(int index)
        {
            for (int i = 0; i < this.dailyTreasureHuntChallengeTaskPackageResult.stageTasks[index].Count; i++)
            {
                if (this.dailyTreasureHuntChallengeTaskPackageResult.stageTasks[index][i].state == 1)
                {
                    return true;
                }
            }
            return false;
        }

        public bool HasTicket()
        {
            return (this.dailyTreasureHuntGachaPackageResult.ticketCount > 0);
        }

        /// <summary>
        /// Shared failure path of the info callbacks. It always asks the lobby to refresh its
        /// "left" activity icons. It shows the tip and closes the view only when the view is open,
        /// so a failure with the view closed shows nothing to the player.
        /// </summary>
        private void IsActivityEnded<TValue>(TValue value) where TValue: BaseNetReadPackageResult
        {
            MonoSingleton<LobbyMgr>.Instance.SendReqLobbyActivityIconInfo("left");
            if (DDZUIMgr.Instance.GetWindowActive<UIDailyTreasureHuntView>())
            {
                GameCommon.ShowTips((value == null) ? "本期每日寻宝已结束" : value.tip);
                DDZUIMgr.Instance.CloseWindow<UIDailyTreasureHuntView>(true, null);
            }
        }

        /// <summary>
        /// Adds up the counts of every reward whose itemId contains "chip". It plays the coin
        /// effect only when the sum exceeds 0xf4240 (1,000,000). Example: chip rewards of 600000
        /// and 500000 give 1,100,000 and show it. A single 1,000,000 does not, because the test is
        /// strict.
        /// </summary>
        public void JudgeShowCoinEff(List<DailyTreasureHuntRewards> rewards)
        {
            long totalCoinCount = 0L;
            for (int i = 0; i < rewards.Count; i++)
            {
                if (rewards[i].itemId.Contains("chip"))
                {
                    totalCoinCount += rewards[i].count;
                }
            }
            if (totalCoinCount > 0xf4240L)
            {
                CoinExchangeData data = new CoinExchangeData {
                    totalCoinCount = totalCoinCount
                };
                GameCommon.ShowCoinEffect(data);
            }
        }

        /// <summary>
        /// Hooks ReciveMsg onto both channels. OnDestroy removes the same pair, so the two must
        /// stay in step if channels change.
        /// </summary>
        protected override void Init()
        {
            this.RegisterMsg();
            this.RegisterEvent();
        }

        public void OnDestroy()
        {
            this.UnRegisterMsg();
            this.UnRegisterEvent();
        }

        private void productInfoServerCallback()
        {
            if ((this.dailyTreasureHuntProductPackageResult == null) || (this.dailyTreasureHuntProductPackageResult.isOk == 0))
            {
                this.IsActivityEnded<DailyTreasureHuntProductPackageResult>(this.dailyTreasureHuntProductPackageResult);
            }
            else
            {
                EventCenter.Instance.SendEvent(0x33582);
            }
        }

        /// <summary>
        /// Acts only on packages that carry a payload and whose Name is "dizhu". Packages from the
        /// "product" registration reach this method but fall through, as do unknown action names.
        /// </summary>
        public void ReciveMsg(TMsgBody netpackage)
        {
            if (netpackage.registerObj != null)
            {
                if (netpackage.Name == "dizhu")
                {
                    DailyTreasureHuntBasePackageResult result;
                    DailyTreasureHuntGachaPackageResult result2;
                    DailyTreasureHuntGachaGetPackageResult result3;
                    DailyTreasureHuntDailyTaskPackageResult result4;
                    DailyTreasureHuntDailyTaskGetAllRewardPackageResult result5;
                    DailyTreasureHuntChallengeTaskPackageResult result6;
                    DailyTreasureHuntChallengeTaskGetAllRewardPackageResult result7;
                    DailyTreasureHuntProductPackageResult result8;
                    string actionName = netpackage.ActionName;
                    // Info actions store their reply before calling back, so the callback and the
                    // getters read the same object. The two claim-all actions pass their reply
                    // straight to the callback and keep no copy.
                    switch (actionName)
                    {
                        case "daily_gacha_info":
                            result = (netpackage.registerObj as DailyTreasureHuntBasePackage).result;
                            this.dailyTreasureHuntBasePackageResult = result;
                            this.baseInfoServerCallback();
                            return;

                        case "daily_gacha_gacha_info":
                            result2 = (netpackage.registerObj as DailyTreasureHuntGachaPackage).result;
                            this.dailyTreasureHuntGachaPackageResult = result2;
                            this.gachaInfoServerCallback();
                            return;

                        case "daily_gacha_gacha_get":
                            result3 = (netpackage.registerObj as DailyTreasureHuntGachaGetPackage).result;
                            this.dailyTreasureHuntGachaGetPackageResult = result3;
                            this.gachaResultServerCallback(result3);
                            return;

                        case "daily_gacha_daily_task_info":
                            result4 = (netpackage.registerObj as DailyTreasureHuntDailyTaskPackage).result;
                            this.dailyTreasureHuntDailyTaskPackageResult = result4;
                            this.dailyTasksInfoServerCallback();
                            return;

                        case "daily_gacha_daily_task_get":
                            result5 = (netpackage.registerObj as DailyTreasureHuntDailyTaskGetAllRewardPackage).result;
                            this.getDailyTaskAllRewardServerCallback(result5);
                            return;

                        case "daily_gacha_gacha_task_info":
                            result6 = (netpackage.registerObj as DailyTreasureHuntChallengeTaskPackage).result;
                            this.dailyTreasureHuntChallengeTaskPackageResult = result6;
                            this.challengeTasksInfoServerCallback();
                            return;

                        case "daily_gacha_gacha_task_get":
                            result7 = (netpackage.registerObj as DailyTreasureHuntChallengeTaskGetAllRewardPackage).result;
                            this.getChallengeTaskAllRewardServerCallback(result7);
                            return;

                        case "daily_gacha_product_info":
                            result8 = (netpackage.registerObj as DailyTreasureHuntProductPackage).result;
                            this.dailyTreasureHuntProductPackageResult = result8;
                            this.productInfoServerCallback();
                            return;
                    }
                }
            }
        }

        public void RegisterEvent()
        {
        }

        private void RegisterMsg()
        {
            // Both channels route to the same handler, which filters by Name.
            QMsgService.Instance.RegisterMsg("dizhu", new QMsgService.MsgHandler(this.ReciveMsg));
            QMsgService.Instance.RegisterMsg("product", new QMsgService.MsgHandler(this.ReciveMsg));
        }

        /// <summary>
        /// Requests base info and gacha info together. The gacha info reply is what opens the view;
        /// the base reply only reports failure.
        /// </summary>
        public void SendBaseReq()
        {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage("dizhu", "daily_gacha_info");
            QMsgService.Instance.SendMsg(baseSendPackage);
            this.SendReqGachaInfo();
        }

        /// <summary>
        /// The stage goes into the request parameters. The callback later uses the stage carried in
        /// the reply, not this argument.
        /// </summary>
        public void SendReqChallengeTaskAllReward(int stage)
        {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<DailyTreasureHuntChallengeTaskActionVo>("dizhu", "daily_gacha_gacha_task_get");
            (baseSendPackage.@params as DailyTreasureHuntChallengeTaskActionVo).stage = stage;
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        public void SendReqChallengeTaskInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "daily_gacha_gacha_task_info"));
        }

        public void SendReqDailyTaskAllReward()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "daily_gacha_daily_task_get"));
        }

        public void SendReqDailyTaskInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "daily_gacha_daily_task_info"));
        }

        /// <summary>
        /// num is sent as gachaType, and the result returns as the daily_gacha_gacha_get action.
        /// </summary>
        public void SendReqGacha(int num)
        {
            BaseNetSendPackage baseSendPackage = QMessageTools.GetBaseSendPackage<DailyTreasureHuntActionVo>("dizhu", "daily_gacha_gacha_get");
            (baseSendPackage.@params as DailyTreasureHuntActionVo).gachaType = num;
            QMsgService.Instance.SendMsg(baseSendPackage);
        }

        /// <summary>
        /// Also sent after each gacha and each claim-all, so the open view gets a refresh event
        /// once the reply arrives.
        /// </summary>
        public void SendReqGachaInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "daily_gacha_gacha_info"));
        }

        public void SendReqProductInfo()
        {
            QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage("dizhu", "daily_gacha_product_info"));
        }

        /// <summary>
        /// Overwrites the cached remaining seconds and returns the value set. GetLeftSeconds reads
        /// it until the next base info reply replaces the cache.
        /// </summary>
        public int SetLeftSeconds(int seconds) => 
            this.dailyTreasureHuntBasePackageResult.leftSeconds = seconds;

        /// <summary>
        /// An empty list shows neither the popup nor the coin effect. Each reward maps to a
        /// RewardItem with type 0.
        /// </summary>
        public void ShowRewardDailyTreasureHunt(List<DailyTreasureHuntRewards> rewards)
        {
            if (rewards.Count > 0)
            {
                List<RewardItem> rewardItems = new List<RewardItem>();
                foreach (DailyTreasureHuntRewards reward in rewards)
                {
                    string itemId = reward.itemId;
                    string pic = reward.pic;
                    string desc = reward.desc;
                    long count = reward.count;
                    int type = 0;
                    rewardItems.Add(new RewardItem(itemId, pic, desc, count, type));
                }
                this.JudgeShowCoinEff(rewards);
                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems, null, "确定", null, "", null, null);
            }
        }

        /// <summary>
        /// index must be a valid index into stageRewards; throws until the challenge task reply has
        /// arrived.
        /// </summary>
        public List<DailyTreasureHuntRewards> SingleStageExtraRewards(int index) => 
            this.dailyTreasureHuntChallengeTaskPackageResult.stageRewards[index];

        public List<DailyTreasureHuntTaskInfo> SingleStageTasks(int index) => 
            this.dailyTreasureHuntChallengeTaskPackageResult.stageTasks[index];

        public void UnRegisterEvent()
        {
        }

        /// <summary>
        /// Builds new delegates over the same method and instance. C# delegate equality treats
        /// these as equal to the ones passed in RegisterMsg.
        /// </summary>
        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", new QMsgService.MsgHandler(this.ReciveMsg));
            QMsgService.Instance.UnregisterMsg("product", new QMsgService.MsgHandler(this.ReciveMsg));
        }
    }
}
