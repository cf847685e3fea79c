/*
 * Handles the peak match feature's traffic on the "dizhu" message channel. The Send* methods build
 * request packages with an action name and parameters. The single registered handler routes each
 * reply by ActionName to a per-action handler. On success, a handler either caches the result in a
 * public field or turns it into view data, then broadcasts it through EventCenter or opens a
 * window; most failures show the reply's errMsg as a tip. The task and charge caches are patched
 * in place when reward-claim replies arrive, then re-filtered through DealTaskByType or
 * DealChargeTaskByType and broadcast again. Init registers the handler and Destroy unregisters it.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    /// <summary>
    /// Its public fields hold the latest successful server results and pending view choices. Inside
    /// this class they are written only by the reply handlers and ShowPeakRaceView, and jiesuanFlag
    /// is only read here.
    /// </summary>
    public class PeakRaceMgr : MonoSingleton<PeakRaceMgr>
    {
        /// <summary>
        /// Set by ShowPeakRaceView together with willShowAnchorTab. Nothing in this class reads
        /// either value back.
        /// </summary>
        public UIPeakRaceMain.ToggleType willShowTab;
        public PeakRaceAnchorType willShowAnchorTab;

        /// <summary>
        /// The last successful peakMatchInfo reply, replaced as a whole each time. It stays null
        /// until the first successful reply and is never cleared here.
        /// </summary>
        public PeakMatchInfo peakMatchInfo;

        /// <summary>
        /// Cached by PeakMatchAnchorTodayRankListHandler just before its paged view data is
        /// broadcast.
        /// </summary>
        public PeakRaceTodayRankListResult peakRaceTodayRankListResult;

        /// <summary>
        /// The raw, unfiltered task reply. The reward handlers look up and modify its items and
        /// sign-in info, so those replies only refresh the task view when this has already been
        /// fetched; while it is null they skip that part.
        /// </summary>
        public PeakRaceTaskInfoResult peakRaceTaskInfoResult;

        /// <summary>
        /// The raw, unfiltered charge-task reply. The task reward handler searches it the same way,
        /// and skips it while it is null.
        /// </summary>
        public PeakRaceChargeInfoResult peakRaceChargeInfoResult;

        /// <summary>
        /// Gift messages appended by PeakMatchAnchorReceivedGiftHandler whenever all its conditions
        /// hold. This class only adds entries and never removes any.
        /// </summary>
        public List<PeakMatchAnchorReceivedGiftItem> lisTips = new List<PeakMatchAnchorReceivedGiftItem>();

        /// <summary>
        /// The fans list from the last successful top-fans reply that passed the control check. It
        /// is null until then.
        /// </summary>
        public List<string> contributionList;

        /// <summary>
        /// While true, PeakMatchAnchorReceivedGiftHandler drops incoming gift messages instead of
        /// queuing them. No code in this class sets it.
        /// </summary>
        public bool jiesuanFlag = false;

        /// <summary>
        /// Hooks up local events and the protocol handler; Destroy undoes both.
        /// </summary>
        protected override void Init()
        {
            RegisterEvent();
            RegisterMsg();
        }

        /// <summary>
        /// Unregisters in the reverse order of Init. If this is not called,
        /// PeakRaceInfoMsgRspHandler stays registered with QMsgService.
        /// </summary>
        public void Destroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        //注册协议消息
        void RegisterMsg()
        {
            // Every reply on the "dizhu" channel reaches this handler, not only peak match
            // actions. The switch in the handler ignores action names it does not list.
            QMsgService.Instance.RegisterMsg("dizhu", PeakRaceInfoMsgRspHandler);
        }

        //反注册协议消息
        void UnRegisterMsg()
        {
            // Passes the same method group used when registering, so the delegate compares equal
            // to the registered one and is removed.
            QMsgService.Instance.UnregisterMsg("dizhu", PeakRaceInfoMsgRspHandler);
        }

        //注册本地事件
        public void RegisterEvent()
        {

        }

        //反注册本地事件
        public void UnRegisterEvent()
        {
           
        }
        /// <summary>
        /// Dispatches one reply by its ActionName. An action that is not listed falls through the
        /// switch with no effect.
        /// </summary>
        private void PeakRaceInfoMsgRspHandler(TMsgBody netpackage)
        {
            // Replies without a parsed body object are dropped before dispatch, because every
            // handler begins by casting registerObj to its package type.
            if (netpackage.registerObj == null)
            {
                return;
            }
            // The case strings are the action names the Send* methods below pass to
            // GetBaseSendPackage. For example, SendPeakMatchInfo uses "peakMatchInfo", which is
            // handled by PeakMatchInfoHandler.
            switch (netpackage.ActionName)
            {
                case "peakMatchInfo":
                    PeakMatchInfoHandler(netpackage);
                    break;
                case "peakMatchAnchorRankList":
                    PeakMatchAnchorRankListHandler(netpackage);
                    break;
                case "peakMatchAnchorDailyRankList":
                    PeakMatchAnchorDailyRankListHandler(netpackage);
                    break;
                case "peakMatchFanRankList":
                    PeakMatchFanRankListHandler(netpackage);
                    break;
                case "peakMatchFanOfAnchorRankList":
                    PeakMatchFanOfAnchorRankListHandler(netpackage);
                    break;
                case "peakMatchAnchorTodayRankList":
                    PeakMatchAnchorTodayRankListHandler(netpackage);
                    break;
                case "peakMatchSupportedAnchorList":
                    PeakMatchSupportedAnchorListHandler(netpackage);
                    break;
                case "peakMatchAllAnchorList":
                    PeakMatchAllAnchorListHandler(netpackage);
                    break;
                case "peakMatchAnchorInfo":
                    PeakMatchAnchorInfoHandler(netpackage);
                    break;
                case "peakMatchSendGift":
                    PeakMatchSendGiftHandler(netpackage);
                    break;
                case "peakMatchTaskInfo":
                    PeakMatchTaskInfoHandler(netpackage);
                    break;
                case "peakMatchChargeInfo":
                    PeakMatchChargeInfoHandler(netpackage);
                    break;
                // No request method in this class uses this action, and its handler checks no isOk
                // flag.
                case "peakMatchAnchorReceivedGift":
                    PeakMatchAnchorReceivedGiftHandler(netpackage);
                    break;
                case "peakMatchTopFans":
                    PeakMatchTopFansHandler(netpackage);
                    break;
                case "peakMatchRewardsInfo":
                    PeakMatchRewardsInfoHandler(netpackage);
                    break;
                // The action strings here differ from the handler names: "peakMatchTaskRewdRecv"
                // is sent by SendPeakMatchTaskRewards and "peakMatchSigninRecv" by
                // SendPeakSignInTaskRewards.
                case "peakMatchTaskRewdRecv":
                    PeakMatchTaskRewardsHandler(netpackage);
                    break;
                case "peakMatchSigninRecv":
                    PeakMatchSigninRewardsHandler(netpackage);
                    break;
            }
            
        }

        /// <summary>
        /// On success it caches the info, notifies listeners, and opens UIPeakRaceMain only if it
        /// is not already active. A repeated reply therefore refreshes an open window through the
        /// event instead of opening a second one.
        /// </summary>
        private void PeakMatchInfoHandler(TMsgBody netpackage)
        {
            PeakMatchInfoPackage peakMatchInfoPackage = netpackage.registerObj as PeakMatchInfoPackage;

            PeakMatchInfo peakMatchInfo = peakMatchInfoPackage.result;

            if (peakMatchInfo.isOk)
            {
                this.peakMatchInfo = peakMatchInfo;
                // The event goes out before OpenWindow, so it only reaches listeners that already
                // exist. A window opened on the next line has the cached peakMatchInfo field
                // available to it instead.
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_UPDATE_MAIN);
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIPeakRaceMain>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPeakRaceMain>();
                }
            }
            else
            {
                GameCommon.ShowTips(peakMatchInfo.errMsg);
            }
        }

        /// <summary>
        /// Copies the paging fields into a fresh PeakRaceRankListData and broadcasts
        /// UI_PEAKRACE_UPDATERANKLIST. Unlike the fan-list handlers, it leaves rank and score
        /// unset.
        /// </summary>
        private void PeakMatchAnchorRankListHandler(TMsgBody netpackage)
        {
            PeakRaceRankListPackage peakRaceRankListPackage = netpackage.registerObj as PeakRaceRankListPackage;

            PeakRaceRankList peakMatchRankList = peakRaceRankListPackage.result;

            if (peakMatchRankList.isOk)
            {
                PeakRaceRankListData vo = new PeakRaceRankListData();
                vo.rankList = peakMatchRankList.rankList;
                vo.perPageCount = peakMatchRankList.perPageCount;
                vo.totalPage = peakMatchRankList.totalPage;
                vo.page = peakMatchRankList.page;
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAKRACE_UPDATERANKLIST, vo);
            }
            else
            {
                GameCommon.ShowTips(peakMatchRankList.errMsg);
            }
        }

        /// <summary>
        /// Produces the same view data and the same event type as the overall anchor list. A
        /// listener cannot tell the two apart from the event alone.
        /// </summary>
        private void PeakMatchAnchorDailyRankListHandler(TMsgBody netpackage)
        {
            PeakRaceRankListPackage peakRaceDailtRankListPackage = netpackage.registerObj as PeakRaceRankListPackage;

            PeakRaceRankList peakMatchRankList = peakRaceDailtRankListPackage.result;

            if (peakMatchRankList.isOk)
            {
                PeakRaceRankListData vo = new PeakRaceRankListData();
                vo.rankList = peakMatchRankList.rankList;
                vo.perPageCount = peakMatchRankList.perPageCount;
                vo.totalPage = peakMatchRankList.totalPage;
                vo.page = peakMatchRankList.page;
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAKRACE_UPDATERANKLIST, vo);
            }
            else
            {
                GameCommon.ShowTips(peakMatchRankList.errMsg);
            }
        }

        /// <summary>
        /// Like the anchor list, but also copies rank and score from the reply into the view data.
        /// </summary>
        private void PeakMatchFanRankListHandler(TMsgBody netpackage)
        {
            PeakRaceRankListPackage peakRaceFanRankListPackage = netpackage.registerObj as PeakRaceRankListPackage;

            PeakRaceRankList peakMatchRankList = peakRaceFanRankListPackage.result;

            if (peakMatchRankList.isOk)
            {
                PeakRaceRankListData vo = new PeakRaceRankListData();
                vo.rankList = peakMatchRankList.rankList;
                vo.perPageCount = peakMatchRankList.perPageCount;
                vo.totalPage = peakMatchRankList.totalPage;
                vo.page = peakMatchRankList.page;
                vo.rank = peakMatchRankList.rank;
                vo.score = peakMatchRankList.score;
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAKRACE_UPDATERANKLIST, vo);
            }
            else
            {
                GameCommon.ShowTips(peakMatchRankList.errMsg);
            }
        }

        /// <summary>
        /// Builds the same view data as the fan list, including rank and score, and raises the same
        /// event.
        /// </summary>
        private void PeakMatchFanOfAnchorRankListHandler(TMsgBody netpackage)
        {
            PeakRaceRankListPackage peakFanOfAnchorRankListPackage = netpackage.registerObj as PeakRaceRankListPackage;

            PeakRaceRankList peakMatchFanOfAnchorRankListHandler = peakFanOfAnchorRankListPackage.result;

            if (peakMatchFanOfAnchorRankListHandler.isOk)
            {
                PeakRaceRankListData vo = new PeakRaceRankListData();
                vo.rankList = peakMatchFanOfAnchorRankListHandler.rankList;
                vo.perPageCount = peakMatchFanOfAnchorRankListHandler.perPageCount;
                vo.totalPage = peakMatchFanOfAnchorRankListHandler.totalPage;
                vo.page = peakMatchFanOfAnchorRankListHandler.page;
                vo.rank = peakMatchFanOfAnchorRankListHandler.rank;
                vo.score = peakMatchFanOfAnchorRankListHandler.score;
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAKRACE_UPDATERANKLIST, vo);
            }
            else
            {
                GameCommon.ShowTips(peakMatchFanOfAnchorRankListHandler.errMsg);
            }
        }

        /// <summary>
        /// Caches the whole reply, then reduces its paging to an item offset plus totalPage for
        /// UI_PEAK_RACE_UPDATE_SIUATION. The page number itself is not passed on.
        /// </summary>
        private void PeakMatchAnchorTodayRankListHandler(TMsgBody netpackage)
        {
            PeakRaceTodayRankListPackage peakRaceTodayRankListPackage = netpackage.registerObj as PeakRaceTodayRankListPackage;

            PeakRaceTodayRankListResult peakMatchAnchorTodayRankList = peakRaceTodayRankListPackage.result;

            if (peakMatchAnchorTodayRankList.isOk)
            {
                this.peakRaceTodayRankListResult = peakMatchAnchorTodayRankList;
                PeakRaceTodayRankListData vo = new PeakRaceTodayRankListData();
                vo.rankList = peakMatchAnchorTodayRankList.rankList;
                // This is the number of items covered by pages up to and including the current
                // one. For example, page 2 with 5 per page (the default in
                // SendPeakMatchAnchorTodayRankList) gives 10.
                vo.prePageCount = peakMatchAnchorTodayRankList.page * peakMatchAnchorTodayRankList.perPageCount;
                vo.totalPage = peakMatchAnchorTodayRankList.totalPage;
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_UPDATE_SIUATION, vo);
            }
            else
            {
                GameCommon.ShowTips(peakMatchAnchorTodayRankList.errMsg);
            }
        }

        /// <summary>
        /// Shares UI_PEAK_RACE_UPDATE_ANCHOR with the all-anchor handler. The anchorType tag (My
        /// here) is the only way a listener can tell which list arrived.
        /// </summary>
        private void PeakMatchSupportedAnchorListHandler(TMsgBody netpackage)
        {
            PeakRaceAnchorListPackage peakRaceAnchorListPackage = netpackage.registerObj as PeakRaceAnchorListPackage;

            PeakRaceAnchorListResult peakMatchAnchorTodayRankList = peakRaceAnchorListPackage.result;

            if (peakMatchAnchorTodayRankList.isOk)
            {
                PeakRaceAnchorListData vo = new PeakRaceAnchorListData();
                vo.anchorList = peakMatchAnchorTodayRankList.anchorList;
                // Same offset formula as the today rank list. For example, page 3 with the default
                // 10 per page gives 30.
                vo.prePageCount = peakMatchAnchorTodayRankList.page * peakMatchAnchorTodayRankList.perPageCount;
                vo.totalPage = peakMatchAnchorTodayRankList.totalPage;
                vo.anchorType = PeakRaceAnchorType.My;
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_UPDATE_ANCHOR, vo);
            }
            else
            {
                GameCommon.ShowTips(peakMatchAnchorTodayRankList.errMsg);
            }
        }

        /// <summary>
        /// Identical to the supported-anchor handler except that it tags the data as
        /// PeakRaceAnchorType.All.
        /// </summary>
        private void PeakMatchAllAnchorListHandler(TMsgBody netpackage)
        {
            PeakRaceAnchorListPackage peakRaceAnchorListPackage = netpackage.registerObj as PeakRaceAnchorListPackage;

            PeakRaceAnchorListResult peakMatchAnchorTodayRankList = peakRaceAnchorListPackage.result;

            if (peakMatchAnchorTodayRankList.isOk)
            {
                PeakRaceAnchorListData vo = new PeakRaceAnchorListData();
                vo.anchorList = peakMatchAnchorTodayRankList.anchorList;
                vo.prePageCount = peakMatchAnchorTodayRankList.page * peakMatchAnchorTodayRankList.perPageCount;
                vo.totalPage = peakMatchAnchorTodayRankList.totalPage;
                vo.anchorType = PeakRaceAnchorType.All;
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_UPDATE_ANCHOR, vo);
            }
            else
            {
                GameCommon.ShowTips(peakMatchAnchorTodayRankList.errMsg);
            }
        }

        /// <summary>
        /// Nothing is cached: the whole reply object is handed to a newly opened details window.
        /// </summary>
        private void PeakMatchAnchorInfoHandler(TMsgBody netpackage)
        {
            PeakMatchAnchorInfoPackage peakMatchAnchorInfoPackage = netpackage.registerObj as PeakMatchAnchorInfoPackage;

            PeakMatchAnchorInfo peakMatchAnchorInfo = peakMatchAnchorInfoPackage.result;

            if (peakMatchAnchorInfo.isOk)
            {
                UIPeakRaceAnchorDetails.ViewData viewData = new UIPeakRaceAnchorDetails.ViewData();
                viewData.anchorInfo = peakMatchAnchorInfo;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPeakRaceAnchorDetails>(null, viewData);
                
            }
            else
            {
                GameCommon.ShowTips(peakMatchAnchorInfo.errMsg);
            }
        }

        /// <summary>
        /// The whole successful result is passed with UI_PEAKRACE_UPDATEANCHORINFO. Nothing is
        /// cached here.
        /// </summary>
        private void PeakMatchSendGiftHandler(TMsgBody netpackage)
        {
            PeakMatchSendGiftPackage peakMatchSendGiftPackage = netpackage.registerObj as PeakMatchSendGiftPackage;

            PeakMatchSendGift peakMatchSendGift = peakMatchSendGiftPackage.result;

            if (peakMatchSendGift.isOk)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAKRACE_UPDATEANCHORINFO, peakMatchSendGift);

            }
            else
            {
                GameCommon.ShowTips(peakMatchSendGift.errMsg);
            }
        }

        /// <summary>
        /// Caches the raw reply, then broadcasts a filtered task list with the sign-in info. The
        /// cache keeps the unfiltered dailyTasks so that later reward replies can find items that
        /// the filtered view has hidden.
        /// </summary>
        private void PeakMatchTaskInfoHandler(TMsgBody netpackage)
        {
            PeakRaceTaskInfoPackage peakRaceTaskInfoPackage = netpackage.registerObj as PeakRaceTaskInfoPackage;

            PeakRaceTaskInfoResult peakRaceTaskInfoResult = peakRaceTaskInfoPackage.result;

            if (peakRaceTaskInfoResult.isOk)
            {
                this.peakRaceTaskInfoResult = peakRaceTaskInfoResult;
                PeakRaceTaskInfoData vo = new PeakRaceTaskInfoData();
                // Shows at most one entry per taskId, and only items in state 0 or 1.
                // DealTaskByType describes how the entry is chosen.
                vo.taskList = DealTaskByType(peakRaceTaskInfoResult.dailyTasks);
                vo.signInInfo = peakRaceTaskInfoResult.signInInfo;
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_UPDATE_TASK, vo);
            }
            else
            {
                GameCommon.ShowTips(peakRaceTaskInfoResult.errMsg);
            }
        }

        /// <summary>
        /// Caches the raw charge reply and broadcasts every item in state 0 or 1 with
        /// UI_PEAK_RACE_UPDATE_SHOP.
        /// </summary>
        private void PeakMatchChargeInfoHandler(TMsgBody netpackage)
        {
            PeakRaceChargeInfoPackage peakRaceChargeInfoPackage = netpackage.registerObj as PeakRaceChargeInfoPackage;

            PeakRaceChargeInfoResult peakRaceChargeInfoResult = peakRaceChargeInfoPackage.result;

            if (peakRaceChargeInfoResult.isOk)
            {
                this.peakRaceChargeInfoResult = peakRaceChargeInfoResult;
                PeakRaceChargeInfoData vo = new PeakRaceChargeInfoData();
                vo.chargeList = DealChargeTaskByType(peakRaceChargeInfoResult.dailyChargeTasks);
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_UPDATE_SHOP, vo);
            }
            else
            {
                GameCommon.ShowTips(peakRaceChargeInfoResult.errMsg);
            }
        }

        /// <summary>
        /// For a claimed task it works on both caches, keyed by the reply's (taskId, subTaskId)
        /// pair. On success, matching items are set to state 2, views are rebuilt, the reward popup
        /// opens and match info is re-requested. On failure, the error is shown, match info is
        /// re-requested, and task or charge info is fetched again from the server if the pair
        /// exists in that cache.
        /// </summary>
        private void PeakMatchTaskRewardsHandler(TMsgBody netpackage)
        {
            PeakRaceTaskRewardsPackage peakRaceTaskRewardsPackage = netpackage.registerObj as PeakRaceTaskRewardsPackage;

            PeakRaceTaskRewardsResult peakRaceTaskRewardsResult = peakRaceTaskRewardsPackage.result;

            if (peakRaceTaskRewardsResult.isOk)
            {
                int taskId = peakRaceTaskRewardsResult.taskId;
                int subTaskId = peakRaceTaskRewardsResult.subTaskId;
                if (peakRaceTaskInfoResult != null)
                {
                    bool isDailyTask = false;
                    // The loop does not break, so every item with the pair is set to state 2,
                    // including any duplicates.
                    for (int i = 0; i < peakRaceTaskInfoResult.dailyTasks.Count; i++)
                    {
                        DailyTaskItem item = peakRaceTaskInfoResult.dailyTasks[i];
                        if (taskId == item.taskId && subTaskId == item.subTaskId)
                        {
                            // DealTaskByType keeps only states 0 and 1, so this item drops out of
                            // the rebuilt view. For example, if taskId 7 has subtasks with states
                            // [1, 0], claiming the first turns it to 2 and the second subtask
                            // becomes the visible entry for taskId 7.
                            item.state = 2;
                            isDailyTask = true;
                        }
                    }

                    if (isDailyTask)
                    {
                        // Sign-in progress is taken from the reply only when the pair belonged to
                        // a daily task; a charge-task claim leaves it unchanged.
                        peakRaceTaskInfoResult.signInInfo.progress = peakRaceTaskRewardsResult.signinProgress;

                        PeakRaceTaskInfoData vo = new PeakRaceTaskInfoData();
                        vo.taskList = DealTaskByType(peakRaceTaskInfoResult.dailyTasks);
                        vo.signInInfo = peakRaceTaskInfoResult.signInInfo;
                        EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_UPDATE_TASK, vo);
                    }
                }

                // Checked independently of the daily-task search, so a pair found in both caches
                // updates and re-broadcasts both views.
                if (peakRaceChargeInfoResult != null)
                {
                    bool isDailyChargeTask = false;
                    for (int i = 0; i < peakRaceChargeInfoResult.dailyChargeTasks.Count; i++)
                    {
                        DailyTaskItem item = peakRaceChargeInfoResult.dailyChargeTasks[i];
                        if (taskId == item.taskId && subTaskId == item.subTaskId)
                        {
                            item.state = 2;
                            isDailyChargeTask = true;
                        }
                    }

                    if (isDailyChargeTask)
                    {
                        PeakRaceChargeInfoData vo = new PeakRaceChargeInfoData();
                        vo.chargeList = DealChargeTaskByType(peakRaceChargeInfoResult.dailyChargeTasks);
                        EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_UPDATE_SHOP, vo);
                    }
                }

                // The rewards are rebuilt as new RewardItem instances (item id and count) before
                // being passed to the popup.
                List<RewardItem> _rewardItems = new List<RewardItem>();
                foreach (RewardItem sRi in peakRaceTaskRewardsResult.rewards)
                {
                    string _itemKind = sRi.itemId;
                    long _count = sRi.count;
                    _rewardItems.Add(new RewardItem(_itemKind, _count));
                }
                UIRewardPopupsMgr.Instance.OpenWindowNormal(_rewardItems);

                // Match info is re-requested on both branches of this handler.
                SendPeakMatchInfo();
            }
            else
            {
                GameCommon.ShowTips(peakRaceTaskRewardsResult.errMsg);

                SendPeakMatchInfo();

                //刷新任务
                int taskId = peakRaceTaskRewardsResult.taskId;
                int subTaskId = peakRaceTaskRewardsResult.subTaskId;
                // On failure the local cache is left unchanged. Task info is re-fetched from the
                // server only when the pair is found locally, and the reply then replaces
                // peakRaceTaskInfoResult through PeakMatchTaskInfoHandler.
                if (peakRaceTaskInfoResult != null)
                {
                    bool isDailyTask = false;
                    for (int i = 0; i < peakRaceTaskInfoResult.dailyTasks.Count; i++)
                    {
                        DailyTaskItem item = peakRaceTaskInfoResult.dailyTasks[i];
                        if (taskId == item.taskId && subTaskId == item.subTaskId)
                        {
                            isDailyTask = true;
                        }
                    }
                    if (isDailyTask)
                    {
                        SendPeakMatchTaskInfo();
                    }
                }
                //刷新充值任务
                if(peakRaceChargeInfoResult!=null)
                {
                    // Same lookup against the charge cache; a match re-fetches charge info.
                    bool isDailyTask = false;
                    for (int i = 0; i < peakRaceChargeInfoResult.dailyChargeTasks.Count; i++)
                    {
                        DailyTaskItem item = peakRaceChargeInfoResult.dailyChargeTasks[i];
                        if (taskId == item.taskId && subTaskId == item.subTaskId)
                        {
                            isDailyTask = true;
                        }
                    }
                    if (isDailyTask)
                    {
                        SendPeakMatchChargeInfo();
                    }
                }
            }


        }

        /// <summary>
        /// Uses the day echoed in the reply, not the argument of the request. On success it marks
        /// matching sign-in nodes, re-broadcasts the task view, shows the rewards and re-requests
        /// match info. A failure only shows the tip, with no re-fetch.
        /// </summary>
        private void PeakMatchSigninRewardsHandler(TMsgBody netpackage)
        {
            PeakRaceSignInRewardsPackage peakRaceSignInRewardsPackage = netpackage.registerObj as PeakRaceSignInRewardsPackage;

            PeakRaceSignInRewardsResult peakRaceSignInRewardsResult = peakRaceSignInRewardsPackage.result;

            if (peakRaceSignInRewardsResult.isOk)
            {
                int day = peakRaceSignInRewardsResult.day;
                if (peakRaceTaskInfoResult != null)
                {
                    List<nodeRewardInfo> nodeList = peakRaceTaskInfoResult.signInInfo.nodeList;
                    // If nodeList is null, no node is marked, but the task view is still rebuilt
                    // and broadcast below.
                    if (nodeList != null)
                    {
                        for (int i = 0; i < nodeList.Count; i++)
                        {
                            nodeRewardInfo item = nodeList[i];
                            // Matches on the node's goal. For example, a reply with day 3 sets
                            // recvStat to 1 on every node whose goal is 3.
                            if (item.goal == day)
                            {
                                item.recvStat = 1;
                            }
                        }

                    }

                    PeakRaceTaskInfoData vo = new PeakRaceTaskInfoData();
                    vo.taskList = DealTaskByType(peakRaceTaskInfoResult.dailyTasks);
                    vo.signInInfo = peakRaceTaskInfoResult.signInInfo;
                    EventCenter.Instance.SendEvent(UIEventType.UI_PEAK_RACE_UPDATE_TASK, vo);
                }

                List<RewardItem> _rewardItems = new List<RewardItem>();
                foreach (RewardItem sRi in peakRaceSignInRewardsResult.rewards)
                {
                    string _itemKind = sRi.itemId;
                    long _count = sRi.count;
                    _rewardItems.Add(new RewardItem(_itemKind, _count));
                }
                UIRewardPopupsMgr.Instance.OpenWindowNormal(_rewardItems);

                SendPeakMatchInfo();
            }
            else
            {
                GameCommon.ShowTips(peakRaceSignInRewardsResult.errMsg);
            }
        }

        /// <summary>
        /// Queues the pushed gift messages only when all five conditions hold: message is non-null,
        /// a table game is running, jiesuanFlag is false, IsZBControlOn is true and this is not a
        /// replay. In any other case the messages are dropped silently, with no tip.
        /// </summary>
        private void PeakMatchAnchorReceivedGiftHandler(TMsgBody netpackage)
        {
            PeakMatchAnchorReceivedGiftPackage peakRaceAnchorReceivedGiftPackage = netpackage.registerObj as PeakMatchAnchorReceivedGiftPackage;

            PeakMatchAnchorReceivedGift peakMatchAnchorReceivedGift = peakRaceAnchorReceivedGiftPackage.result;

            if (peakMatchAnchorReceivedGift.message != null && 
                MonoSingleton<TableManager>.Instance.IsInTableGame() && 
                !jiesuanFlag &&
                MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn &&
                !MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                // Messages are appended even when the tips window is already open. The window is
                // opened with openType 0 only when it is not active.
                lisTips.AddRange(peakMatchAnchorReceivedGift.message);
                if(!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIPeakRaceTips>())
                {
                    UIPeakRaceTips.ViewData viewData = new UIPeakRaceTips.ViewData();
                    viewData.openType = 0;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPeakRaceTips>(null, viewData);
                }
                

            }

        }

        /// <summary>
        /// Requires both isOk and IsZBControlOn; a failure shows no tip. On success it stores the
        /// fans list, opens the tips window with openType 1 if it is not active, and then always
        /// raises UI_PEAKRACE_JIESUAN, even when the window was already open.
        /// </summary>
        private void PeakMatchTopFansHandler(TMsgBody netpackage)
        {
            PeakMatchTopFansPackage peakRaceTopFansPackage = netpackage.registerObj as PeakMatchTopFansPackage;

            PeakMatchTopFans peakMatchTopFans = peakRaceTopFansPackage.result;

            if (peakMatchTopFans.isOk && MonoSingleton<TalnotiaZBControlMgr>.Instance.IsZBControlOn)
            {
                contributionList = peakMatchTopFans.fansList;
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIPeakRaceTips>())
                {
                    UIPeakRaceTips.ViewData viewData = new UIPeakRaceTips.ViewData();
                    viewData.openType = 1;
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPeakRaceTips>(null, viewData);
                }
                EventCenter.Instance.SendEvent(UIEventType.UI_PEAKRACE_JIESUAN);
            }

        }

        /// <summary>
        /// Passes the reply's inner result collection to a newly opened reward preview window;
        /// nothing is cached.
        /// </summary>
        private void PeakMatchRewardsInfoHandler(TMsgBody netpackage)
        {
            PeakMatchRewardsInfoPackage peakMatchRewardsInfoPackage = netpackage.registerObj as PeakMatchRewardsInfoPackage;

            PeakMatchRewardsInfo peakMatchRewardsInfo = peakMatchRewardsInfoPackage.result;

            if (peakMatchRewardsInfo.isOk)
            {
                UIPeakRaceRewardPreview.ViewData viewData = new UIPeakRaceRewardPreview.ViewData();
                viewData.rewards = peakMatchRewardsInfo.result;
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIPeakRaceRewardPreview>(null, viewData);
            }
            else
            {
                GameCommon.ShowTips(peakMatchRewardsInfo.errMsg);
            }
        }
        
        /// <summary>
        /// The parameterless requests use the non-generic GetBaseSendPackage, which has no params
        /// object. Replies come back through PeakRaceInfoMsgRspHandler.
        /// </summary>
        public void SendPeakMatchInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "peakMatchInfo");
            QMsgService.Instance.SendMsg(package);
        }

        public void SendPeakMatchAnchorRankList(int page)
        {
            // The generic overload gives package.@params the requested type, so the cast before
            // setting the page matches it.
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<PeakMatchAnchorRankListVo>("dizhu", "peakMatchAnchorRankList");
            (package.@params as PeakMatchAnchorRankListVo).page = page;

            QMsgService.Instance.SendMsg(package);
        }

        public void SendPeakMatchAnchorDailyRankList(int page,int day)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<PeakMatchAnchorDailyRankListVo>("dizhu", "peakMatchAnchorDailyRankList");
            var peakMatchAnchorDailyRankListVo = package.@params as PeakMatchAnchorDailyRankListVo;
            peakMatchAnchorDailyRankListVo.page = page;
            peakMatchAnchorDailyRankListVo.day = day;

            QMsgService.Instance.SendMsg(package);
        }

        public void SendPeakMatchFanRankList(int page)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<PeakMatchFanRankListVo>("dizhu", "peakMatchFanRankList");
            (package.@params as PeakMatchFanRankListVo).page = page;

            QMsgService.Instance.SendMsg(package);
        }

        public void SendPeakMatchFanOfAnchorRankList(int page, int anchorId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<PeakMatchFanOfAnchorRankListVo>("dizhu", "peakMatchFanOfAnchorRankList");
            var peakMatchFanOfAnchorRankListVo = (package.@params as PeakMatchFanOfAnchorRankListVo);
            peakMatchFanOfAnchorRankListVo.page = page;
            peakMatchFanOfAnchorRankListVo.anchorId = anchorId;

            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Defaults to 5 per page. The reply's page times perPageCount becomes prePageCount in the
        /// today-rank handler.
        /// </summary>
        public void SendPeakMatchAnchorTodayRankList(int page, int perPageCount = 5)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<PeakMatchAnchorTodayRankListVo>("dizhu", "peakMatchAnchorTodayRankList");
            var peakMatchAnchorTodayRankListVo = package.@params as PeakMatchAnchorTodayRankListVo;
            peakMatchAnchorTodayRankListVo.page = page;
            peakMatchAnchorTodayRankListVo.perPageCount = perPageCount;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Defaults to 10 per page. The reply is tagged PeakRaceAnchorType.My by its handler.
        /// </summary>
        public void SendPeakMatchSupportedAnchorList(int page, int perPageCount = 10)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<PeakMatchAnchorInfoListVo>("dizhu", "peakMatchSupportedAnchorList");
            var peakMatchAnchorInfoListVo = package.@params as PeakMatchAnchorInfoListVo;
            peakMatchAnchorInfoListVo.page = page;
            peakMatchAnchorInfoListVo.perPageCount = perPageCount;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Same parameters as the supported list under a different action; the reply is tagged
        /// PeakRaceAnchorType.All.
        /// </summary>
        public void SendPeakMatchAllAnchorList(int page, int perPageCount = 10)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<PeakMatchAnchorInfoListVo>("dizhu", "peakMatchAllAnchorList");
            var peakMatchAnchorInfoListVo = package.@params as PeakMatchAnchorInfoListVo;
            peakMatchAnchorInfoListVo.page = page;
            peakMatchAnchorInfoListVo.perPageCount = perPageCount;
            QMsgService.Instance.SendMsg(package);
        }

        public void SendPeakMatchAnchorInfo(int anchorId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<PeakMatchAnchorInfoVo>("dizhu", "peakMatchAnchorInfo");
            (package.@params as PeakMatchAnchorInfoVo).anchorId = anchorId;

            QMsgService.Instance.SendMsg(package);
        }

        public void SendPeakMatchSendGift(int anchorId,int giftId)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<PeakMatchSendGiftVo>("dizhu", "peakMatchSendGift");
            var peakMatchSendGiftVo = (package.@params as PeakMatchSendGiftVo);
            peakMatchSendGiftVo.anchorId = anchorId;
            peakMatchSendGiftVo.giftId = giftId;

            QMsgService.Instance.SendMsg(package);
        }

        public void SendPeakMatchTaskInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "peakMatchTaskInfo");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// The reply carries the same (taskId, subTaskId) pair, which PeakMatchTaskRewardsHandler
        /// uses to find items in both caches. The timestamp is forwarded as given.
        /// </summary>
        public void SendPeakMatchTaskRewards(int taskId,int  subTaskId,long timestamp)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<PeakMatchTaskRewardsVo>("dizhu", "peakMatchTaskRewdRecv");
            var peakMatchTaskRewardsVo = (package.@params as PeakMatchTaskRewardsVo);
            peakMatchTaskRewardsVo.taskId = taskId;
            peakMatchTaskRewardsVo.subTaskId = subTaskId;
            peakMatchTaskRewardsVo.timestamp = timestamp;
            QMsgService.Instance.SendMsg(package);

        }

        /// <summary>
        /// The reply's day value, not this argument, decides which sign-in nodes get marked.
        /// </summary>
        public void SendPeakSignInTaskRewards(int day)
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<PeakMatchSignInRewardsVo>("dizhu", "peakMatchSigninRecv");

            (package.@params as PeakMatchSignInRewardsVo).day = day;

            QMsgService.Instance.SendMsg(package);
        }

        public void SendPeakMatchChargeInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "peakMatchChargeInfo");
            QMsgService.Instance.SendMsg(package);

        }

        public void SendPeakMatchTopFans()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "peakMatchTopFans");
            QMsgService.Instance.SendMsg(package);
        }

        public void SendPeakMatchRewardsInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", "peakMatchRewardsInfo");
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Groups tasks by taskId, keeping input order within each group, and takes the first item
        /// in state 0 or 1 from each group; groups with none are omitted. Null input gives an empty
        /// list. Example: (5,sub1,state 2), (5,sub2,state 0), (3,sub1,state 1), (9,sub1,state 2)
        /// gives task 5 as sub2 and task 3, with task 9 omitted; after sorting the result is [3,
        /// 5].
        /// </summary>
        public List<DailyTaskItem> DealTaskByType(List<DailyTaskItem> taskList)
        {
            List<DailyTaskItem> resultList = new List<DailyTaskItem>();
            if (taskList == null) return resultList;

            Dictionary <int, List<DailyTaskItem>> dailyDic = new Dictionary<int, List<DailyTaskItem>>();

            for(int i=0;i< taskList.Count;i++)
            {
                DailyTaskItem item = taskList[i];
                int taskId = item.taskId;
                if(!dailyDic.ContainsKey(taskId))
                {
                    dailyDic[taskId] = new List<DailyTaskItem>();
                }

                dailyDic[taskId].Add(item);
            }

            // The dictionary's enumeration order does not matter, because the result is fully
            // sorted afterwards.
            foreach(KeyValuePair<int, List<DailyTaskItem>>keyValue in dailyDic)
            {
                List<DailyTaskItem> list = keyValue.Value;

                for(int i = 0 ; i < list.Count; i++)
                {
                    DailyTaskItem item = list[i];
                    // The break stops at the first unclaimed item, so later subtasks of the same
                    // taskId stay hidden until the earlier ones leave states 0 and 1.
                    if(item.state == 0 || item.state == 1)
                    {
                        resultList.Add(item);
                        break;
                    }
                }
            }

            // The higher state sorts first, so state 1 comes before state 0, and ties are ordered
            // by ascending taskId. Here each taskId appears at most once, so the order is total.
            resultList.Sort(delegate (DailyTaskItem a, DailyTaskItem b)
            {
                if (a.state != b.state)
                {
                    return b.state - a.state;
                }
                return a.taskId - b.taskId;
            });

            return resultList;
        }

        /// <summary>
        /// Unlike DealTaskByType there is no grouping: every item in state 0 or 1 is kept, so
        /// several subtasks of one taskId can appear together.
        /// </summary>
        public List<DailyTaskItem> DealChargeTaskByType(List<DailyTaskItem> taskList)
        {
            List<DailyTaskItem> resultList = new List<DailyTaskItem>();
            if (taskList == null) return resultList;

            for (int i = 0; i < taskList.Count; i++)
            {
                DailyTaskItem item = taskList[i];
                if (item.state == 0 || item.state == 1)
                {
                    resultList.Add(item);
                }
            }
            // Same order as the task list. List.Sort is not stable, so items with equal state and
            // taskId may come out in any relative order.
            resultList.Sort(delegate (DailyTaskItem a, DailyTaskItem b)
            {
                if (a.state != b.state)
                {
                    return b.state - a.state;
                }
                return a.taskId - b.taskId;
            });
            return resultList;
        }

        /// <summary>
        /// Records the requested tabs. Only the Main tab sends a match info request, whose
        /// successful reply opens UIPeakRaceMain if it is not already open; the other tabs trigger
        /// no request from here.
        /// </summary>
        public void ShowPeakRaceView(UIPeakRaceMain.ToggleType _willShowTab= UIPeakRaceMain.ToggleType.Main, PeakRaceAnchorType _willShowAnchorTab = PeakRaceAnchorType.My)
        {
            willShowTab = _willShowTab;
            willShowAnchorTab = _willShowAnchorTab;

            if(_willShowTab==UIPeakRaceMain.ToggleType.Main)
            {
                SendPeakMatchInfo();
            }
        }
    }
}
