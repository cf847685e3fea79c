/*
 * Keeps the client state of the year monster activity and exchanges it with the server over the
 * "dizhu" channel. The Request and Send methods build a package tagged with one of the action-name
 * constants, and ServerMsgHandler receives every reply, dispatches on the same names, caches
 * results in fields and sends EventCenter events so views refresh. Views then read the cached data
 * through the getters, so most of them need the matching reply first. Rank lists arrive page by
 * page, and firecracker count, blood and task states are patched locally from attack, reward and
 * gift replies.
 */
using System;
using System.Collections.Generic;
using QFramework;
using UnityEngine;

namespace DDZ.UI
{
    public class YearMonsterMgr : MonoSingleton<YearMonsterMgr>
    {
        /// <summary>
        /// Each action name is used twice: as the tag on the outgoing package and as the case label
        /// that routes the matching reply in ServerMsgHandler.
        /// </summary>
        private const string SERVER_INFO = "year_monster_monster_info";
        private const string RANK_INFO = "year_monster_rank_info";
        private const string TASK_INFO = "year_monster_task_info";
        private const string ATTACK_INFO = "year_monster_attack";
        private const string TASK_REWARD = "year_monster_task_reward";
        private const string RECORD_INFO = "year_monster_reward_history";
        private const string DAILY_GIFT = "year_monster_daily_gift";
        private const string RED_POINT = "year_monster_task_red_point";

        /// <summary>
        /// Rank type 1 cache, keyed first by issue number and then by page number, so pages of
        /// several issues can be held at once.
        /// </summary>
        private Dictionary<long, Dictionary<int, YearMonsterRankResult>> _rankType1Dic =
            new Dictionary<long, Dictionary<int, YearMonsterRankResult>>();

        /// <summary>
        /// Rank type 2 cache, keyed only by page number because its requests always send issue
        /// number 0.
        /// </summary>
        private Dictionary<int, YearMonsterRankResult> _rankType2Dic = new Dictionary<int, YearMonsterRankResult>();

        /// <summary>
        /// These three flags are only cleared here, by ResetViewInitOverData; the code that sets
        /// them reads and writes them directly as public fields.
        /// </summary>
        public bool IsViewAttackInitOver;
        public bool IsViewRankInitOver;
        public bool IsViewBaozhuInitOver;

        /// <summary>
        /// Last SERVER_INFO result. IsEnable and GetLeftHitCount check it for null, but most other
        /// info getters read it directly and need a SERVER_INFO reply first.
        /// </summary>
        private YearMonsterInfoResult _infoResult;
        /// <summary>
        /// Issue whose rank type 1 pages the count and item getters read; callers must set it to a
        /// key that RequestRankInfo1 has filled, otherwise those getters return 0 or null.
        /// </summary>
        public long RankType1CurSelectIssueNum = 0;
        private YearMonsterRankItemInfo _rankType1MyInfo;
        private YearMonsterRankItemInfo _rankType2MyInfo;
        public List<YearMonsterTaskItem> _taskList;
        public YearMonsterRewardResult _rewardResult;
        public long BaozhuCount;
        public List<YearMonsterProductItem> _productList;

        /// <summary>
        /// TotalBlood and AttackBlood come from the info reply, then from each successful attack
        /// reply or from ResetBloodByReviveInfo; remaining blood is TotalBlood minus AttackBlood.
        /// </summary>
        public long TotalBlood;
        public long AttackBlood;
        public long OldLeftBlood;
        private YearMonsterAttackResult _attackInfo;
        private List<YearMonsterRecordItem> _recordList;
        /// <summary>
        /// Raised by a RED_POINT push, and recomputed from the task list after a reward is claimed.
        /// </summary>
        private bool _showTaskRedPoint = false;

        /// <summary>
        /// Runs once when the singleton is created, so the handler is registered before any request
        /// method can send a package.
        /// </summary>
        protected override void Init()
        {
            RegisterMsgHandler();
        }

        private void RegisterMsgHandler()
        {
            QMsgService.Instance.RegisterMsg("dizhu", ServerMsgHandler);
        }

        private void Destroy()
        {
            UnRegisterMsg();
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ServerMsgHandler);
        }

        /// <summary>
        /// Every reply on the "dizhu" channel comes through here. Each case casts registerObj to
        /// its own package type with "as", so a reply of an unexpected type gives null and the case
        /// does nothing.
        /// </summary>
        private void ServerMsgHandler(TMsgBody netpackage)
        {
            string actionName = netpackage.ActionName;
            switch (actionName)
            {
                case SERVER_INFO:
                    YearMonsterInfoPackage infoPackage =
                        netpackage.registerObj as YearMonsterInfoPackage;
                    // The cached result is replaced even when it comes back null, which makes
                    // IsEnable report false until a valid reply arrives.
                    _infoResult = infoPackage?.result;
                    if (_infoResult != null)
                    {
                        BaozhuCount = _infoResult.firecrackerCount;
                        TotalBlood = _infoResult.totalBlood;
                        AttackBlood = _infoResult.attackBlood;
                        EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_INFO_INIT);
                        EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_BAOZHU_COUNT_UPDATE);
                    }

                    break;
                case RANK_INFO:
                    YearMonsterRankPackage rankPackage = netpackage.registerObj as YearMonsterRankPackage;
                    YearMonsterRankResult rankResult = rankPackage?.result;
                    if (rankResult != null)
                    {
                        // Rank type 1 replies fill one issue's page table and then fetch the next
                        // page themselves. With totalPage 3, pages 1 and 2 each send the next
                        // request, and only page 3 sends the data-ready event.
                        if (rankResult.rankType == 1)
                        {
                            if (_rankType1Dic.ContainsKey(rankResult.issueNum))
                            {
                                // Page 1 starts a fresh fetch of this issue, so any pages left
                                // from an earlier fetch are dropped before the new page is stored.
                                if (rankResult.page == 1)
                                {
                                    _rankType1Dic[rankResult.issueNum].Clear();
                                }

                                _rankType1Dic[rankResult.issueNum][rankResult.page] = rankResult;
                            }
                            else
                            {
                                _rankType1Dic[rankResult.issueNum] = new Dictionary<int, YearMonsterRankResult>();
                                _rankType1Dic[rankResult.issueNum][rankResult.page] = rankResult;
                            }

                            // Only page 1 carries the player's own rank entry that is kept; later
                            // pages leave it as it is.
                            if (rankResult.page == 1)
                            {
                                _rankType1MyInfo = rankResult.userInfo;
                            }

                            // When page equals totalPage, or the reply's totalPage is 0, the event
                            // is sent at once and no further page is requested.
                            if (rankResult.page < rankResult.totalPage)
                            {
                                RequestRankInfo1(rankResult.page + 1, rankResult.issueNum);
                            }
                            else
                            {
                                EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_RANK_TYPE_1_DATA_INIT);
                            }
                        }
                        else if (rankResult.rankType == 2)
                        {
                            // Same page chain as rank type 1, but over a single table; page 1
                            // clears it and stores the player's own entry.
                            if (rankResult.page == 1)
                            {
                                _rankType2MyInfo = rankResult.userInfo;
                                _rankType2Dic.Clear();
                            }

                            _rankType2Dic[rankResult.page] = rankResult;
                            if (rankResult.page < rankResult.totalPage)
                            {
                                RequestRankInfo2(rankResult.page + 1);
                            }
                            else
                            {
                                EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_RANK_TYPE_2_DATA_INIT);
                            }
                        }
                    }

                    break;
                case TASK_INFO:
                    YearMonsterTaskPackage taskPackage = netpackage.registerObj as YearMonsterTaskPackage;
                    YearMonsterTaskResult taskResult = taskPackage?.result;
                    if (taskResult != null)
                    {
                        _taskList = taskResult.taskList;
                        _productList = taskResult.productList;
                        EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_TASK_DATA_INIT);
                        EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_TASK_RED_POINT_UPDATE);
                        EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_BAOZHU_COUNT_UPDATE);

                        // Task progress analytics are sent at most once per 3600 units of
                        // GlobalFunc.GetTimeStamp(true). With no saved value the default -1 makes
                        // the difference large, so the first reply normally sends them.
                        float lastEventTime = PlayerPrefs.GetFloat("YearMonsterTaskEventTime", -1);
                        if ((GlobalFunc.GetTimeStamp(true) - lastEventTime) > 3600)
                        {
                            for (int i = 0; i < _taskList.Count; i++)
                            {
                                var task = _taskList[i];
                                string param1 = string.Format("{0}", task.taskId);
                                string param2 = string.Format("{0}", task.subTaskId);
                                // Progress is sent as a percentage, for example progress 3 of
                                // totalProgress 4 gives "75".
                                string param3 = string.Format("{0}", (task.progress * 100f / task.totalProgress));
                                MonoSingleton<GAHelper>.Instance.GAYearMonsterTaskCellInfo(param1, param2, param3);
                            }

                            // The send time is saved only after the loop, so a reply inside the
                            // window sends no events and leaves the saved time unchanged.
                            PlayerPrefs.SetFloat("YearMonsterTaskEventTime", GlobalFunc.GetTimeStamp(true));
                        }
                    }

                    break;
                case TASK_REWARD:
                    YearMonsterRewardPackage rewardPackage = netpackage.registerObj as YearMonsterRewardPackage;
                    _rewardResult = rewardPackage?.result;
                    if (_rewardResult != null)
                    {
                        // isOK 1 means the claim succeeded; any other value shows the server's
                        // retMsg as a tip and changes no cached state.
                        if (_rewardResult.isOK == 1)
                        {
                            OpenRewardWindowNormal(_rewardResult.rewards);
                            for (int i = 0; i < _rewardResult.rewards.Count; i++)
                            {
                                YearMonsterRewardItem rewardItem = _rewardResult.rewards[i];
                                // The count of reward items with this exact itemId is added to the
                                // local firecracker count, so the display updates without a new
                                // info request.
                                if (rewardItem.itemId == "item:14264")
                                {
                                    BaozhuCount += rewardItem.count;
                                }
                            }

                            // A claimed task is set to state 2 and moved to the end of the list,
                            // which makes it sort after unclaimed tasks in the cached order.
                            for (int i = 0; i < _taskList.Count; i++)
                            {
                                var task = _taskList[i];
                                if (task.taskId == _rewardResult.taskId && task.subTaskId == _rewardResult.subTaskId)
                                {
                                    task.state = 2;
                                    _taskList.Remove(task);
                                    _taskList.Add(task);
                                }
                            }

                            // The flag is rebuilt from tasks still in state 1, which clears a red
                            // point set earlier by a RED_POINT push once nothing is left to claim.
                            _showTaskRedPoint = GetCanReceiveTaskCount() > 0;
                            EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_TASK_DATA_INIT);
                            EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_TASK_RED_POINT_UPDATE);
                            EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_BAOZHU_COUNT_UPDATE);
                        }
                        else
                        {
                            GameCommon.ShowTips(_rewardResult.retMsg);
                        }
                    }

                    break;
                case ATTACK_INFO:
                    YearMonsterAttackPackage attackPackage = netpackage.registerObj as YearMonsterAttackPackage;
                    _attackInfo = attackPackage?.result;
                    if (_attackInfo != null)
                    {
                        // isOK 0 sends the server message with the error event; any value other
                        // than 0 or 1 is ignored entirely.
                        if (_attackInfo.isOK == 0)
                        {
                            EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_ATTACK_INFO_ERROR_TIP,
                                _attackInfo.retMsg);
                        }
                        else if (_attackInfo.isOK == 1)
                        {
                            BaozhuCount = _attackInfo.firecrackerCount;
                            // The remaining blood before this attack is saved before the totals
                            // are overwritten. For example, total 1000 with 300 already dealt
                            // gives 700, which views can compare with the new remaining amount.
                            OldLeftBlood = TotalBlood - AttackBlood;
                            TotalBlood = _attackInfo.totalBlood;
                            AttackBlood = _attackInfo.attackBlood;
                            // Must run after _attackInfo is set, because it reads the special
                            // rewards of this attack and marks them as obtained in the cached
                            // info.
                            HandleAttackGetSpecialReward();
                            if (_infoResult != null)
                            {
                                // The info copy of leftHitCount is kept in step so that
                                // GetLeftHitCount(false) matches the latest attack.
                                _infoResult.leftHitCount = _attackInfo.leftHitCount;
                            }

                            EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_ATTACK_INFO_INIT);
                        }
                    }

                    break;
                case RECORD_INFO:
                    YearMonsterRecordPackage recordPackage = netpackage.registerObj as YearMonsterRecordPackage;
                    YearMonsterRecordResult recordResult = recordPackage?.result;
                    if (recordResult != null)
                    {
                        _recordList = recordResult.history;
                        // The record window is opened only after the history is cached, so that
                        // GetRecordList has data when the window reads it.
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIYearMonsterAwardRecord>();
                    }

                    break;
                case DAILY_GIFT:
                    YearMonsterDailyGiftPackage dailyGiftPackage =
                        netpackage.registerObj as YearMonsterDailyGiftPackage;
                    YearMonsterDailyGiftResult dailyGiftResult = dailyGiftPackage?.result;
                    if (dailyGiftResult != null)
                    {
                        if (dailyGiftResult.isOK == 1)
                        {
                            // On success the daily gift is marked as taken locally, which clears
                            // its part of CanShowRedPointInLobby.
                            _infoResult.hasDailyGift = 0;
                            EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_DAILY_GIFT_BTN_REFRESH);
                            EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_BAOZHU_COUNT_UPDATE);
                            OpenRewardWindowNormal(dailyGiftResult.rewards);
                        }
                        else
                        {
                            GameCommon.ShowTips(dailyGiftResult.retMsg);
                        }
                    }

                    break;
                case RED_POINT:
                    // This server push only sets the flag; it carries no task data, so the task
                    // list is not refreshed here.
                    _showTaskRedPoint = true;
                    EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_TASK_RED_POINT_UPDATE);
                    EventCenter.Instance.SendEvent(YearMonsterMessages.MSG_YEAR_MONSTER_BAOZHU_COUNT_UPDATE);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// True when the server pushed a red point, or when any cached task is in state 1, the
        /// state counted by GetCanReceiveTaskCount.
        /// </summary>
        public bool CanShowTaskRedPoint()
        {
            return _showTaskRedPoint || GetCanReceiveTaskCount() > 0;
        }

        /// <summary>
        /// The lobby red point also lights for an unclaimed daily gift; that check is skipped while
        /// no info reply has been cached.
        /// </summary>
        public bool CanShowRedPointInLobby()
        {
            if (_infoResult != null && _infoResult.hasDailyGift == 1)
            {
                return true;
            }

            return CanShowTaskRedPoint();
        }

        /// <summary>
        /// Counts tasks in state 1 and returns 0 when no task reply has arrived yet.
        /// </summary>
        public int GetCanReceiveTaskCount()
        {
            int result = 0;
            if (_taskList == null)
            {
                return result;
            }

            for (int i = 0; i < _taskList.Count; i++)
            {
                if (_taskList[i].state == 1)
                {
                    result += 1;
                }
            }

            return result;
        }

        /// <summary>
        /// Turns reward entries into RewardItem objects in the same order and opens the year
        /// monster reward popup with them. The rewards list must not be null.
        /// </summary>
        public void OpenRewardWindowNormal(List<YearMonsterRewardItem> rewards)
        {
            List<RewardItem> _rewardList = new List<RewardItem>();
            _rewardList.Clear();
            RewardItem rewardItem;
            for (int i = 0; i < rewards.Count; i++)
            {
                YearMonsterRewardItem item = rewards[i];
                rewardItem = new RewardItem(item.itemId, item.pic, item.desc, item.count);
                _rewardList.Add(rewardItem);
            }

            UIRewardPopupsMgr.Instance.OpenWindowYearMonster(_rewardList, null);
        }

        /// <summary>
        /// Comparison for sorting tasks: lower state first, then lower taskId, then subTaskId. For
        /// example, a state 1 task comes before a state 2 task, and two state 1 tasks with ids 3
        /// and 5 keep that order.
        /// </summary>
        public int CompareTaskFunc(YearMonsterTaskItem task1, YearMonsterTaskItem task2)
        {
            int result = 0;
            if (task1.state != task2.state)
            {
                result = task1.state > task2.state ? 1 : -1;
            }
            else
            {
                if (task1.taskId != task2.taskId)
                {
                    result = task1.taskId > task2.taskId ? 1 : -1;
                }
                else
                {
                    result = task1.subTaskId.CompareTo(task2.subTaskId);
                }
            }

            return result;
        }

        public void RequestServerInfo()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", SERVER_INFO);
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Starts or continues the rank type 1 page chain for one issue. Issue numbers of 0 or less
        /// send nothing, which matches GetCurrentIssueNum and GetIssueNumByIndex returning 0 when
        /// no issue is available.
        /// </summary>
        public void RequestRankInfo1(int page, long issueNum)
        {
            if (issueNum > 0)
            {
                // Page 1 clears the issue's cached pages before the request, so views do not show
                // stale rows while the new pages arrive.
                if (page == 1 && _rankType1Dic.ContainsKey(issueNum))
                {
                    _rankType1Dic[issueNum].Clear();
                }

                BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<YearMonsterRankVo>("dizhu", RANK_INFO);
                YearMonsterRankVo rankVo = package.@params as YearMonsterRankVo;
                rankVo.page = page;
                rankVo.rankType = 1;
                rankVo.issueNum = issueNum;
                QMsgService.Instance.SendMsg(package);
            }
        }

        /// <summary>
        /// hitType is sent as multiHit; the reply is handled in the ATTACK_INFO case.
        /// </summary>
        public void SendAttackToServer(int hitType)
        {
            BaseNetSendPackage package =
                QMessageTools.GetBaseSendPackage<YearMonsterAttackVo>("dizhu", ATTACK_INFO);
            YearMonsterAttackVo attackVo = package.@params as YearMonsterAttackVo;
            attackVo.multiHit = hitType;
            QMsgService.Instance.SendMsg(package);
        }

        /// <summary>
        /// Page 1 clears the cache before sending, as RequestRankInfo1 does; issueNum is always 0
        /// for this rank type.
        /// </summary>
        public void RequestRankInfo2(int page)
        {
            if (page == 1)
            {
                _rankType2Dic.Clear();
            }

            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<YearMonsterRankVo>("dizhu", RANK_INFO);
            YearMonsterRankVo rankVo = package.@params as YearMonsterRankVo;
            rankVo.page = page;
            rankVo.rankType = 2;
            rankVo.issueNum = 0;
            QMsgService.Instance.SendMsg(package);
        }

        public void RequestDailyGift()
        {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("dizhu", DAILY_GIFT);
            QMsgService.Instance.SendMsg(package);
        }

        public void ResetViewInitOverData()
        {
            IsViewAttackInitOver = false;
            IsViewRankInitOver = false;
            IsViewBaozhuInitOver = false;
        }

        /// <summary>
        /// The only info check that tolerates a missing reply; it returns false both before any
        /// info arrives and when the server reports enabled as 0.
        /// </summary>
        public bool IsEnable()
        {
            if (_infoResult == null || _infoResult.enabled == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads _infoResult without a null check, so call it only when IsEnable is true.
        /// </summary>
        public bool IsExpire()
        {
            return _infoResult.state == 2;
        }

        public string GetInfoTitle()
        {
            return _infoResult.title;
        }

        public bool IsHasDailyGift()
        {
            return _infoResult.hasDailyGift == 1;
        }

        public List<YearMonsterRewardItemInfo> GetSpecialRewards()
        {
            return _infoResult.specialRewards;
        }

        public List<YearMonsterRewardItemInfo> GetNormalRewards()
        {
            return _infoResult.normalRewards;
        }

        /// <summary>
        /// An issue number of 0 or below is reported as 0, which RequestRankInfo1 ignores.
        /// </summary>
        public long GetCurrentIssueNum()
        {
            if (_infoResult.issueNum > 0)
            {
                return _infoResult.issueNum;
            }

            return 0;
        }

        public int GetIssueHistoryCount()
        {
            if (_infoResult.issueHistory != null)
            {
                return _infoResult.issueHistory.Count;
            }

            return 0;
        }

        /// <summary>
        /// Indexes outside 0 to historyCount-1, or an empty or missing history, return 0 instead of
        /// throwing.
        /// </summary>
        public long GetIssueNumByIndex(int index)
        {
            int historyCount = GetIssueHistoryCount();
            if (index > -1 && historyCount > 0 && index < historyCount)
            {
                return _infoResult.issueHistory[index];
            }

            return 0;
        }

        /// <summary>
        /// Adds up the rows of every cached page of the selected issue, so the total grows as the
        /// page chain fills in.
        /// </summary>
        public int GetRankType1DataCount()
        {
            int result = 0;
            if (_rankType1Dic.ContainsKey(RankType1CurSelectIssueNum))
            {
                foreach (var kv in _rankType1Dic[RankType1CurSelectIssueNum])
                {
                    if (kv.Value.rankList != null)
                    {
                        result += kv.Value.rankList.Count;
                    }
                }
            }

            return result;
        }

        public int GetRankType2DataCount()
        {
            int result = 0;
            foreach (var kv in _rankType2Dic)
            {
                if (kv.Value.rankList != null)
                {
                    result += kv.Value.rankList.Count;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads pageCount from whichever page the dictionary yields first, so it relies on every
        /// cached page of the issue having the same value.
        /// </summary>
        private int GetRankType1PageCount()
        {
            if (_rankType1Dic.ContainsKey(RankType1CurSelectIssueNum))
            {
                foreach (var kv in _rankType1Dic[RankType1CurSelectIssueNum])
                {
                    return kv.Value.pageCount;
                }
            }

            return 0;
        }

        /// <summary>
        /// pageCount is used as rows per page to map a flat index to a page and an offset. With
        /// pageCount 20 and index 45, the page is 45/20+1 = 3 and the offset is 45-40 = 5. An index
        /// on a page that has not arrived returns null.
        /// </summary>
        public YearMonsterRankItemInfo GetRankType1ItemData(int index)
        {
            int pageCount = GetRankType1PageCount();
            if (pageCount > 0)
            {
                int useIndex = (index / pageCount) + 1;
                if (_rankType1Dic[RankType1CurSelectIssueNum].ContainsKey(useIndex))
                {
                    YearMonsterRankResult rankResult = _rankType1Dic[RankType1CurSelectIssueNum][useIndex];
                    int finalIndex = index - ((useIndex - 1) * pageCount);
                    if (finalIndex < rankResult.rankList.Count)
                    {
                        return rankResult.rankList[finalIndex];
                    }
                }
            }

            return null;
        }

        public void RequestTaskInfo()
        {
            BaseNetSendPackage package =
                QMessageTools.GetBaseSendPackage("dizhu", TASK_INFO);
            QMsgService.Instance.SendMsg(package);
        }

        public void RequestTaskReward(int taskId, int subTaskId)
        {
            BaseNetSendPackage package =
                QMessageTools.GetBaseSendPackage<YearMonsterTaskRewardVo>("dizhu", TASK_REWARD);
            YearMonsterTaskRewardVo rewardVo = package.@params as YearMonsterTaskRewardVo;
            rewardVo.taskId = taskId;
            rewardVo.subTaskId = subTaskId;
            QMsgService.Instance.SendMsg(package);
        }

        public List<YearMonsterTaskItem> GetTaskList()
        {
            if (_taskList != null)
            {
                return _taskList;
            }

            return null;
        }

        public List<YearMonsterProductItem> GetProductList()
        {
            if (_productList != null)
            {
                return _productList;
            }

            return null;
        }

        /// <summary>
        /// Same first-entry read as GetRankType1PageCount, over the rank type 2 table.
        /// </summary>
        private int GetRankType2PageCount()
        {
            foreach (var kv in _rankType2Dic)
            {
                return kv.Value.pageCount;
            }

            return 0;
        }

        /// <summary>
        /// Same index-to-page mapping as GetRankType1ItemData, using the single rank type 2 table.
        /// </summary>
        public YearMonsterRankItemInfo GetRankType2ItemData(int index)
        {
            int pageCount = GetRankType2PageCount();
            if (pageCount > 0)
            {
                int useIndex = (index / pageCount) + 1;
                if (_rankType2Dic.ContainsKey(useIndex))
                {
                    YearMonsterRankResult rankResult = _rankType2Dic[useIndex];
                    int finalIndex = index - ((useIndex - 1) * pageCount);
                    if (finalIndex < rankResult.rankList.Count)
                    {
                        return rankResult.rankList[finalIndex];
                    }
                }
            }

            return null;
        }

        public YearMonsterRankItemInfo GetRankType1MyInfo()
        {
            return _rankType1MyInfo;
        }

        public YearMonsterRankItemInfo GetRankType2MyInfo()
        {
            return _rankType2MyInfo;
        }

        /// <summary>
        /// This and the other attack getters read _attackInfo without a null check, so they need an
        /// attack reply first.
        /// </summary>
        public string GetAttackTip()
        {
            return _attackInfo.tip;
        }

        public int GetAttackListCount()
        {
            if (_attackInfo.attackList != null)
            {
                return _attackInfo.attackList.Count;
            }

            return 0;
        }

        /// <summary>
        /// A negative index is not checked here and must not be passed in.
        /// </summary>
        public YearMonsterOneAttack GetOneAttack(int index)
        {
            if (_attackInfo.attackList != null && _attackInfo.attackList.Count > 0)
            {
                if (index < _attackInfo.attackList.Count)
                {
                    return _attackInfo.attackList[index];
                }
            }

            return null;
        }

        public YearMonsterReviveInfo GetReviveInfo()
        {
            return _attackInfo.reviveInfo;
        }

        public void RequestRecordInfo()
        {
            BaseNetSendPackage package =
                QMessageTools.GetBaseSendPackage("dizhu", RECORD_INFO);
            QMsgService.Instance.SendMsg(package);
        }

        public List<YearMonsterRecordItem> GetRecordList()
        {
            if (_recordList != null)
            {
                return _recordList;
            }

            return null;
        }

        /// <summary>
        /// Restores the blood totals from a revive entry; a null entry leaves them unchanged.
        /// </summary>
        public void ResetBloodByReviveInfo(YearMonsterReviveInfo reviveInfo)
        {
            if (reviveInfo != null)
            {
                TotalBlood = reviveInfo.totalBlood;
                AttackBlood = reviveInfo.attackBlood;
            }
        }

        /// <summary>
        /// Joins the attack's special, normal, kill and falling rewards, in that order, into one
        /// list for display; missing or empty groups are skipped.
        /// </summary>
        public List<RewardItem> GetAttackRewards()
        {
            List<RewardItem> result = new List<RewardItem>();
            if (_attackInfo.specialRewards != null && _attackInfo.specialRewards.Count > 0)
            {
                int count = _attackInfo.specialRewards.Count;
                for (int i = 0; i < count; i++)
                {
                    YearMonsterRewardItemInfo itemInfo = _attackInfo.specialRewards[i];
                    RewardItem item = new RewardItem(itemInfo.itemId, itemInfo.pic, itemInfo.desc, itemInfo.count);
                    result.Add(item);
                }
            }

            if (_attackInfo.normalRewards != null && _attackInfo.normalRewards.Count > 0)
            {
                int count = _attackInfo.normalRewards.Count;
                for (int i = 0; i < count; i++)
                {
                    YearMonsterRewardItemInfo itemInfo = _attackInfo.normalRewards[i];
                    RewardItem item = new RewardItem(itemInfo.itemId, itemInfo.pic, itemInfo.desc, itemInfo.count);
                    result.Add(item);
                }
            }

            if (_attackInfo.killRewards != null && _attackInfo.killRewards.Count > 0)
            {
                int count = _attackInfo.killRewards.Count;
                for (int i = 0; i < count; i++)
                {
                    YearMonsterRewardItemInfo itemInfo = _attackInfo.killRewards[i];
                    RewardItem item = new RewardItem(itemInfo.itemId, itemInfo.pic, itemInfo.desc, itemInfo.count);
                    result.Add(item);
                }
            }

            if (_attackInfo.fallingRewards != null && _attackInfo.fallingRewards.Count > 0)
            {
                int count = _attackInfo.fallingRewards.Count;
                for (int i = 0; i < count; i++)
                {
                    YearMonsterRewardItemInfo itemInfo = _attackInfo.fallingRewards[i];
                    RewardItem item = new RewardItem(itemInfo.itemId, itemInfo.pic, itemInfo.desc, itemInfo.count);
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Revive version of GetAttackRewards: special, normal and falling revive rewards, in that
        /// order.
        /// </summary>
        public List<RewardItem> GetAttackReviveRewards()
        {
            List<RewardItem> result = new List<RewardItem>();
            if (_attackInfo.reviveSpecialRewards != null && _attackInfo.reviveSpecialRewards.Count > 0)
            {
                int count = _attackInfo.reviveSpecialRewards.Count;
                for (int i = 0; i < count; i++)
                {
                    YearMonsterRewardItemInfo itemInfo = _attackInfo.reviveSpecialRewards[i];
                    RewardItem item = new RewardItem(itemInfo.itemId, itemInfo.pic, itemInfo.desc, itemInfo.count);
                    result.Add(item);
                }
            }

            if (_attackInfo.reviveNormalRewards != null && _attackInfo.reviveNormalRewards.Count > 0)
            {
                int count = _attackInfo.reviveNormalRewards.Count;
                for (int i = 0; i < count; i++)
                {
                    YearMonsterRewardItemInfo itemInfo = _attackInfo.reviveNormalRewards[i];
                    RewardItem item = new RewardItem(itemInfo.itemId, itemInfo.pic, itemInfo.desc, itemInfo.count);
                    result.Add(item);
                }
            }

            if (_attackInfo.reviveFallingRewards != null && _attackInfo.reviveFallingRewards.Count > 0)
            {
                int count = _attackInfo.reviveFallingRewards.Count;
                for (int i = 0; i < count; i++)
                {
                    YearMonsterRewardItemInfo itemInfo = _attackInfo.reviveFallingRewards[i];
                    RewardItem item = new RewardItem(itemInfo.itemId, itemInfo.pic, itemInfo.desc, itemInfo.count);
                    result.Add(item);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the 1-based position of the first attack that reports isDie 1. For example, with
        /// three attacks and the second one killing, it returns 2. When no attack kills, or there
        /// is no list, it also returns 1.
        /// </summary>
        public int GetWhichAttactDie()
        {
            if (_attackInfo.attackList != null && _attackInfo.attackList.Count > 0)
            {
                int count = _attackInfo.attackList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (_attackInfo.attackList[i].isDie == 1)
                    {
                        return i + 1;
                    }
                }
            }

            return 1;
        }

        /// <summary>
        /// Marks every special reward from this attack and its revive as obtained in the cached
        /// info, so the info reward list shows them as taken without a new SERVER_INFO request.
        /// </summary>
        private void HandleAttackGetSpecialReward()
        {
            if (_attackInfo.specialRewards != null && _attackInfo.specialRewards.Count > 0)
            {
                int count = _attackInfo.specialRewards.Count;
                for (int i = 0; i < count; i++)
                {
                    SetSpecialRewardHasGot(_attackInfo.specialRewards[i].itemId);
                }
            }

            if (_attackInfo.reviveSpecialRewards != null && _attackInfo.reviveSpecialRewards.Count > 0)
            {
                int count = _attackInfo.reviveSpecialRewards.Count;
                for (int i = 0; i < count; i++)
                {
                    SetSpecialRewardHasGot(_attackInfo.reviveSpecialRewards[i].itemId);
                }
            }
        }

        /// <summary>
        /// Matches by exact ordinal itemId and sets hasGot on every matching entry; it does nothing
        /// before an info reply exists.
        /// </summary>
        private void SetSpecialRewardHasGot(string itemId)
        {
            if (_infoResult != null)
            {
                if (_infoResult.specialRewards != null && _infoResult.specialRewards.Count > 0)
                {
                    int count = _infoResult.specialRewards.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (string.Equals(_infoResult.specialRewards[i].itemId, itemId, StringComparison.Ordinal))
                        {
                            _infoResult.specialRewards[i].hasGot = 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// isAttack selects the count from the last attack reply, which must exist; otherwise the
        /// info count is used, and -1 means no info has been cached.
        /// </summary>
        public int GetLeftHitCount(bool isAttack)
        {
            if (isAttack)
            {
                return _attackInfo.leftHitCount;
            }

            if (_infoResult != null)
            {
                return _infoResult.leftHitCount;
            }

            return -1;
        }
    }
}
