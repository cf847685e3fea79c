/*
 * Caches the client state of the Doushen pass feature: the level-reward package, the task package,
 * three cost product records and the collection switch, all filled from server replies. ReciveMsg
 * is the one entry point for replies on the "dizhu" and "product" channels. It stores each
 * payload, adjusts cached fields such as level, claim states or box experience, then raises an
 * EventCenter event and sometimes opens a reward popup or the view. The SendReq methods only send
 * requests, so cached data changes only when the matching reply arrives. Most getters read the
 * cached results with no null check, so they expect the doushen_info reply to have arrived, and
 * for tasks the doushen_task_info reply too.
 */
using DDZ;
using DDZ.UI;
using System;
using System.Linq;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    //本文件存储：所有必要的变量//

    //当wnd数据回来后 赋值保存//
    public class DoushenMgr : Singleton<DoushenMgr>
    {
        /// <summary>
        /// Set from the resourceId of each enabled doushen_info reply. doushenInfoServerCallback
        /// appends it to "DDZ.UI.UIDoushenView_" to choose which view class to open, and a value
        /// with no matching class only logs an error.
        /// </summary>
        public string resourceId { get; set; }

        /// <summary>
        /// 注入初始化//
        /// </summary>
        protected override void Init()
        {
            // Runs the base singleton setup first, then restores today's left-days tip flag from
            // PlayerPrefs, so IsShowLeftDaysTip is already correct before any server data arrives.
            base.Init();

            LeftDaysTipInfo();
        }
        /// <summary>
        /// 清理数据//
        /// </summary>
        public override void Destroy()
        {
            // Only the base cleanup runs; the cached packages, totals and statistics dictionaries
            // are left as they are.
            base.Destroy();
        }

        /// <summary>
        /// 注册消息监听//
        /// </summary>
        protected override void RegisterMsg()
        {
            // Both channels route to the same handler, which dispatches on netpackage.Name and
            // then ActionName. Cost product details come back on the "product" channel, so that
            // channel is subscribed as well.
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);

            QMsgService.Instance.RegisterMsg("product", ReciveMsg);
        }
        /// <summary>
        /// 卸载消息监听//
        /// </summary>
        protected override void UnRegisterMsg()
        {
            // Mirrors RegisterMsg: each channel subscribed there is unsubscribed here with the
            // same delegate.
            QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
            QMsgService.Instance.UnregisterMsg("product", ReciveMsg);
        }

        /// <summary>
        /// Reads the day saved by OpenLeftDaysTip as "year,month,day" and hides the tip only when
        /// all three parts equal today's local date. When nothing is stored the comparison is
        /// skipped, and any stored string that does not split into exactly three parts leaves the
        /// tip shown.
        /// </summary>
        private void LeftDaysTipInfo()
        {
            isShowLeftDaysTip = true;
            string saveTime = PlayerPrefs.GetString("isShowLeftDaysTip");
            if (saveTime != "")
            {
                DateTime now = DateTime.Now;
                string[] times = saveTime.Split(',');
                if (times.Length == 3)
                {
                    // The parts are compared with the same int.ToString formatting that
                    // OpenLeftDaysTip writes, with no zero padding. So a saved month of 3 matches
                    // now.Month 3, while a padded "03" would not match.
                    if (times[0] == now.Year.ToString() && times[1] == now.Month.ToString() && times[2] == now.Day.ToString())
                    {
                        isShowLeftDaysTip = false;
                    }
                }
            }
        }

        /// <summary>
        /// Stays true until OpenLeftDaysTip runs or a saved entry for today is found. It is
        /// re-evaluated only in Init, not when the date changes during a session.
        /// </summary>
        private bool isShowLeftDaysTip = true;
        public bool IsShowLeftDaysTip()
        {
            return isShowLeftDaysTip;
        }

        //===============================================start===============================================
        //day 1
        private DoushenRewardPackageResult doushenRewardPackageResult;
        //day 2
        private DoushenTaskPackageResult doushenTaskPackageResult;

        /// <summary>
        /// Details of the three purchasable products. Each is filled only when a "product"/"info"
        /// reply arrives whose product id equals the matching cost id in the reward package, so
        /// each stays null until a SendReqProductInfo for it has been answered.
        /// </summary>
        private CommonProductInfo unlockCostProductInfo;
        private CommonProductInfo upgradeCostProductInfo;
        private CommonProductInfo advancedUnlockCostProductInfo;
        //day 17
        private DoushenReturnSwitchResult doushenReturnSwitchResult;

        /// <summary>
        /// Returns the cached doushen_info payload itself, which is null before the first reply.
        /// Because it is the same object, changes a caller makes to it are seen by every method
        /// here.
        /// </summary>
        public DoushenRewardPackageResult GetdoushenRewardPackageResult()
        {
            return doushenRewardPackageResult;
        }

        public bool IsShowDoushenReturnStart()
        {
            // Requires doushen_info to have arrived; any positive doushenCollectPopwnd counts as
            // true.
            return doushenRewardPackageResult.doushenCollectPopwnd > 0;
        }

        /// <summary>
        /// These three read the payload of the doushenCollectIcon reply, and each treats only the
        /// value 1 as true. They need SendReqDoushenCollectSwitch to have been answered first.
        /// </summary>
        public bool ShowDoushensCollection()
        {
            return doushenReturnSwitchResult.active == 1;
        }

        public bool ShowDoushensCollectionRedpoint()
        {
            return doushenReturnSwitchResult.redPoint == 1;
        }

        public bool DoushensCollectionIsNew()
        {
            return doushenReturnSwitchResult.isNew == 1;
        }

        public bool PlayInitAnimation()
        {
            // Only the exact value 1 in the animation field turns the opening animation on.
            return doushenRewardPackageResult.animation == 1;
        }

        public string GetDesc()
        {
            return doushenRewardPackageResult.desc;
        }

        public float GetTasksExpPlus()
        {
            // tasksExpPlus is converted to float here; the task package must already be loaded.
            return (float)doushenTaskPackageResult.tasksExpPlus;
        }

        /// <summary>
        /// Return the live lists from the task package. Their order follows the latest SortTask
        /// call, and entries change in place when task rewards are claimed.
        /// </summary>
        public List<DoushenTaskInfo> DailyTasks()
        {
            return doushenTaskPackageResult.dailyTasks;
        }

        public List<DoushenTaskInfo> WeeklyTasks()
        {
            return doushenTaskPackageResult.weeklyTasks;
        }

        /// <summary>
        /// Level is 1-based: level N reads index N-1. A null payload, a null list or a level above
        /// the list length returns null. The check covers only the upper bound, so callers must
        /// pass levels from 1 upward.
        /// </summary>
        public DoushenLevelRewardInfo GetFreeLevelReward(int level)
        {
            if (doushenRewardPackageResult != null && doushenRewardPackageResult.freeRewards != null && level <= doushenRewardPackageResult.freeRewards.Count)
            {
                return doushenRewardPackageResult.freeRewards[level - 1];
            }
            return null;
        }

        /// <summary>
        /// Same 1-based lookup on the normal paid track. An empty normal list returns null for
        /// every level, because any level of 1 or more exceeds its count of 0.
        /// </summary>
        public DoushenLevelRewardInfo GetNormalCostLevelReward(int level)
        {
            if (doushenRewardPackageResult != null && doushenRewardPackageResult.normalCostRewards != null && level <= doushenRewardPackageResult.normalCostRewards.Count)
            {
                return doushenRewardPackageResult.normalCostRewards[level - 1];
            }
            return null;
        }

        /// <summary>
        /// Same lookup on the advanced track, with the same null results for a missing payload, a
        /// missing list or an out-of-range level.
        /// </summary>
        public DoushenLevelRewardInfo GetAdvancedCostLevelReward(int level)
        {
            if (doushenRewardPackageResult != null && doushenRewardPackageResult.advancedCostRewards != null && level <= doushenRewardPackageResult.advancedCostRewards.Count)
            {
                return doushenRewardPackageResult.advancedCostRewards[level - 1];
            }
            return null;
        }

        public int GetCurrentLevel()
        {
            // The cached level is written by doushen_info and doushen_level_update.
            // HasNotGetReward and getAllRewardServerCallback treat levels 1 through this value as
            // reached.
            return doushenRewardPackageResult.level;
        }

        /// <summary>
        /// Number of free-track levels, recomputed on each enabled doushen_info reply. It is the
        /// upper bound accepted by the GetPopupsBetween methods and stays 0 until the first enabled
        /// reply.
        /// </summary>
        private int maxLevel = 0;
        public int GetMaxLevel()
        {
            return maxLevel;
        }

        /// <summary>
        /// The only getter here that tolerates a missing payload: before doushen_info arrives it
        /// reports 0, the same value as a disabled feature.
        /// </summary>
        public int GetDoushenEnabled()
        {
            if (doushenRewardPackageResult == null)
            {
                return 0;
            }
            return doushenRewardPackageResult.enabled;
        }

        public string GetSubjectName()
        {
            return doushenRewardPackageResult.subject;
        }

        public List<ShowRewardInfo> GetShowRewards()
        {
            return doushenRewardPackageResult.showRewards;
        }

        /// <summary>
        /// Whole-season totals per item id for each track, rebuilt on every enabled doushen_info
        /// reply. Each entry is a separate copy whose count is the sum over all levels of that
        /// track, so the reward objects in the payload keep their own counts.
        /// </summary>
        private Dictionary<string, DoushenPopupsInfo> statistics_rewards_free = new Dictionary<string, DoushenPopupsInfo>();
        private Dictionary<string, DoushenPopupsInfo> statistics_rewards_normal = new Dictionary<string, DoushenPopupsInfo>();
        private Dictionary<string, DoushenPopupsInfo> statistics_rewards_advanced = new Dictionary<string, DoushenPopupsInfo>();

        private string doushenSubjectId = "";
        /// <summary>
        /// Overwritten by every SendReqDoushenInfo call, so it falls back to empty whenever a
        /// caller omits that argument.
        /// </summary>
        public string previewItemId = "";

        /// <summary>
        /// Scans levels 1 through the current level in order and reports the first one with an
        /// unclaimed reward. Within each level it checks free first, then normal when unlockState
        /// is 1, or normal and advanced when it is 2. A track counts only if its entry has rewards
        /// and state 0. Example: current level 3, free level 1 claimed, normal level 2 unclaimed
        /// and unlockState 1 gives level 2 and true. If nothing is unclaimed, level is set to
        /// current level plus one (4 here) and false is returned.
        /// </summary>
        public bool HasNotGetReward(out int level)
        {
            int unlockState = GetUnlockState();
            int currentLevel = GetCurrentLevel();

            for (int i = 0; i < currentLevel; i++)
            {
                // Indexes freeRewards directly, so the free list must hold at least current-level
                // entries.
                DoushenLevelRewardInfo freeInfo = doushenRewardPackageResult.freeRewards[i];
                if (freeInfo.rewards.Count > 0 && freeInfo.state == 0)
                {
                    level = i + 1;
                    return true;
                }

                // Any unlockState other than 1 or 2 checks only the free track; the paid tracks
                // join only after a purchase has set 1 or 2.
                if (unlockState == 1)
                {
                    if (doushenRewardPackageResult.normalCostRewards != null && doushenRewardPackageResult.normalCostRewards.Count > 0)
                    {
                        DoushenLevelRewardInfo normalInfo = doushenRewardPackageResult.normalCostRewards[i];
                        if (normalInfo.rewards.Count > 0 && normalInfo.state == 0 && GetUnlockState() != 0)
                        {
                            level = i + 1;
                            return true;
                        }
                    }
                }
                else if (unlockState == 2)
                {
                    if (doushenRewardPackageResult.normalCostRewards != null && doushenRewardPackageResult.normalCostRewards.Count > 0)
                    {
                        DoushenLevelRewardInfo normalInfo = doushenRewardPackageResult.normalCostRewards[i];
                        if (normalInfo.rewards.Count > 0 && normalInfo.state == 0 && GetUnlockState() != 0)
                        {
                            level = i + 1;
                            return true;
                        }
                    }

                    // Advanced entries are read at the same index i as free entries, so a
                    // non-empty advanced list must line up level by level with the free list.
                    if (doushenRewardPackageResult.advancedCostRewards != null && doushenRewardPackageResult.advancedCostRewards.Count > 0)
                    {
                        DoushenLevelRewardInfo advancedInfo = doushenRewardPackageResult.advancedCostRewards[i];
                        if (advancedInfo.rewards.Count > 0 && advancedInfo.state == 0 && GetUnlockState() != 0)
                        {
                            level = i + 1;
                            return true;
                        }
                    }
                }
            }
            level = currentLevel + 1;
            return false;
        }

        public bool HasNotGetTask()
        {
            // Task state 1 marks a task that is finished but not yet claimed, because both claim
            // handlers turn 1 into 2. Daily tasks are checked first, and the first hit returns
            // true.
            for (int i = 0; i < doushenTaskPackageResult.dailyTasks.Count; i++)
            {
                if (doushenTaskPackageResult.dailyTasks[i].state == 1)
                {
                    return true;
                }
            }

            for (int i = 0; i < doushenTaskPackageResult.weeklyTasks.Count; i++)
            {
                if (doushenTaskPackageResult.weeklyTasks[i].state == 1)
                {
                    return true;
                }
            }

            return false;
        }

        public bool HasNotGetTaskDay()
        {
            // Daily-only half of HasNotGetTask, using the same state-1 test.
            for (int i = 0; i < doushenTaskPackageResult.dailyTasks.Count; i++)
            {
                if (doushenTaskPackageResult.dailyTasks[i].state == 1)
                {
                    return true;
                }
            }

            return false;
        }

        public bool HasNotGetTaskWeek()
        {
            // Weekly-only half of HasNotGetTask, using the same state-1 test.
            for (int i = 0; i < doushenTaskPackageResult.weeklyTasks.Count; i++)
            {
                if (doushenTaskPackageResult.weeklyTasks[i].state == 1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the season totals built in doushenInfoServerCallback. The normal variant adds the
        /// free and normal tracks, and the advanced variant adds all three. Example: free 1000 and
        /// normal 5000 coins give 6000 for normal, and 6000 plus the advanced total for advanced.
        /// </summary>
        public long GetAllLevelCoin_normal()
        {
            return totalCoin_free + totalCoin_normal;
        }

        public long GetAllLevelCoin_advanced()
        {
            return totalCoin_free + totalCoin_normal + totalCoin_advanced;
        }

        /// <summary>
        /// Diamond and XingDou totals use the same free-plus-track sums but are int, because their
        /// counts were cast from the statistics entries.
        /// </summary>
        public int GetAllLevelDiamond_normal()
        {
            return totalDiamond_free + totalDiamond_normal;
        }

        public int GetAllLevelDiamond_advanced()
        {
            return totalDiamond_free + totalDiamond_normal + totalDiamond_advanced;
        }

        public int GetAllLevelXingDou_normal()
        {
            return totalXingDou_free + totalXingDou_normal;
        }

        public int GetAllLevelXingDou_advanced()
        {
            return totalXingDou_free + totalXingDou_normal + totalXingDou_advanced;
        }

        public int GetUnlockState()
        {
            // Controls which paid tracks count in HasNotGetReward and getAllRewardServerCallback:
            // 1 adds normal, 2 adds normal and advanced. buyProductServerCallback overwrites it
            // after a purchase.
            return doushenRewardPackageResult.unlockState;
        }

        public string GetDoushenProductId_unlockCost()
        {
            // These return product ids from the payload. Passing one of them to SendReqProductInfo
            // is what fills the matching GetDoushenProductInfo_ getter.
            return doushenRewardPackageResult.unlockCost;
        }

        public string GetDoushenProductId_upgradeCost()
        {
            return doushenRewardPackageResult.upgradeCost;
        }

        public string GetDoushenProductId_advancedUnlockCost()
        {
            return doushenRewardPackageResult.advancedUnlockCost;
        }

        public CommonProductInfo GetDoushenProductInfo_unlockCost()
        {
            return unlockCostProductInfo;
        }

        public CommonProductInfo GetDoushenProductInfo_upgradeCost()
        {
            return upgradeCostProductInfo;
        }

        public CommonProductInfo GetDoushenProductInfo_advancedUnlockCost()
        {
            return advancedUnlockCostProductInfo;
        }

        public UnlockRewardsShow GetUnlockRewardsShow()
        {
            return doushenRewardPackageResult.unlockRewardsShow;
        }

        public string GetOpenTimeDesc()
        {
            return doushenRewardPackageResult.openTimeDesc;
        }

        public int GetLeftDaysDesc()
        {
            return doushenRewardPackageResult.leftDays;
        }

        public int GetBuyPerLevelCost()
        {
            return doushenRewardPackageResult.perLevelCost;
        }

        public int GetExp()
        {
            // exp and levelExp are replaced by doushen_level_update. boxExp is replaced by
            // doushen_box_exp_update and reset to 0 after doushen_box_reward.
            return doushenRewardPackageResult.exp;
        }

        public int GetLevelExp()
        {
            return doushenRewardPackageResult.levelExp;
        }

        public int GetBoxExp()
        {
            return doushenRewardPackageResult.boxExp;
        }

        public int GetBoxLevelExp()
        {
            return doushenRewardPackageResult.boxLevelExp;
        }

        public bool IsCoinOrDiamondOrXingdou(string itemId)
        {
            // Matches exactly the three ids ranked by SortDoushenPopupsInfo and summed into the
            // coin, diamond and XingDou totals. The comparison is exact and case-sensitive.
            if (itemId == "user:chip" || itemId == "item:1311" || itemId == "item:6666")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Per-track sums of "user:chip", "item:1311" and "item:6666", taken from the statistics
        /// dictionaries. Coins stay long, while the other two are cast to int when read out.
        /// </summary>
        private long totalCoin_free;
        private long totalCoin_normal;
        private long totalCoin_advanced;
        private int totalDiamond_free;
        private int totalDiamond_normal;
        private int totalDiamond_advanced;
        private int totalXingDou_free;
        private int totalXingDou_normal;
        private int totalXingDou_advanced;

        public List<DoushenPopupsInfo> GetStatisticsRewardsFree()
        {
            // Builds a new list on each call and sorts it with SortDoushenPopupsInfo. The entries
            // are the shared statistics objects, so editing their counts changes later results.
            List<DoushenPopupsInfo> rewardList = statistics_rewards_free.Values.ToList();
            SortDoushenPopupsInfo(rewardList);
            return rewardList;
        }

        public List<DoushenPopupsInfo> GetStatisticsRewardsNormal()
        {
            List<DoushenPopupsInfo> rewardList = statistics_rewards_normal.Values.ToList();
            SortDoushenPopupsInfo(rewardList);
            return rewardList;
        }

        public List<DoushenPopupsInfo> GetStatisticsRewardsAdvanced()
        {
            List<DoushenPopupsInfo> rewardList = statistics_rewards_advanced.Values.ToList();
            SortDoushenPopupsInfo(rewardList);
            return rewardList;
        }

        public List<BoxRewardInfo> GetBoxRewards()
        {
            return doushenRewardPackageResult.boxRewards;
        }

        public void SortDoushenPopupsInfo(List<DoushenPopupsInfo> list)
        {
            // Ranks "item:1311", then "user:chip", then "item:6666" by index in orderArr, so
            // [6666, 1311, chip] sorts to [1311, chip, 6666]. Any pair where either id is outside
            // the array compares as equal. List.Sort is not stable, so it does not keep the
            // original order of such pairs.
            string[] orderArr = { "item:1311", "user:chip", "item:6666" };

            Comparison<DoushenPopupsInfo> comparison = (v1, v2) =>
            {
                int v1_index = Array.IndexOf(orderArr, v1.itemId);
                int v2_index = Array.IndexOf(orderArr, v2.itemId);
                if (v1_index >= 0 && v2_index >= 0)
                {
                    return v1_index.CompareTo(v2_index);
                }
                else
                {
                    return 0;
                }
            };

            list.Sort(comparison);
        }

        /// <summary>
        /// Sums free-track rewards for levels min+1 through max, merging entries that share an item
        /// id into one copy holding the total. Example: min 2 and max 5 adds levels 3, 4 and 5
        /// (indices 2 to 4). Returns an empty array when max is not above min, min is negative, or
        /// max exceeds maxLevel.
        /// </summary>
        public DoushenPopupsInfo[] GetPopupsBetweenFree(int min, int max)
        {
            if (max <= min || min < 0 || max > maxLevel)
            {
                return new DoushenPopupsInfo[0];
            }

            Dictionary<string, DoushenPopupsInfo> rewardsDic = new Dictionary<string, DoushenPopupsInfo>();
            for (int i = min + 1; i <= max; i++)
            {
                List<DoushenPopupsInfo> list = doushenRewardPackageResult.freeRewards[i - 1].rewards;
                for (int j = 0; j < list.Count; j++)
                {
                    DoushenPopupsInfo rewardInfo = list[j];
                    // A copy is made for the first occurrence of each id, so adding later counts
                    // never changes the payload's reward objects or the season statistics.
                    if (rewardsDic.ContainsKey(rewardInfo.itemId))
                    {
                        rewardsDic[rewardInfo.itemId].count += rewardInfo.count;
                    }
                    else
                    {
                        // The copy keeps the desc, pic, isBig and type of the first occurrence of
                        // that item id.
                        DoushenPopupsInfo info = new DoushenPopupsInfo();
                        info.itemId = rewardInfo.itemId;
                        info.count = rewardInfo.count;
                        info.desc = rewardInfo.desc;
                        info.pic = rewardInfo.pic;
                        info.isBig = rewardInfo.isBig;
                        info.type = rewardInfo.type;
                        rewardsDic.Add(info.itemId, info);
                    }
                }
            }

            List<DoushenPopupsInfo> rewardList = rewardsDic.Values.ToList();
            SortDoushenPopupsInfo(rewardList);
            return rewardList.ToArray();
        }

        /// <summary>
        /// Same range rules as GetPopupsBetweenFree, but each level also adds its normal-track
        /// rewards into the same dictionary. An item present on both tracks appears once, with a
        /// combined count and the type of its earliest occurrence in scan order (free before normal
        /// within each level).
        /// </summary>
        public DoushenPopupsInfo[] GetPopupsBetweenFreeAndNormal(int min, int max)
        {
            if (max <= min || min < 0 || max > maxLevel)
            {
                return new DoushenPopupsInfo[0];
            }

            Dictionary<string, DoushenPopupsInfo> rewardsDic = new Dictionary<string, DoushenPopupsInfo>();
            for (int i = min + 1; i <= max; i++)
            {
                List<DoushenPopupsInfo> list = doushenRewardPackageResult.freeRewards[i - 1].rewards;
                for (int j = 0; j < list.Count; j++)
                {
                    DoushenPopupsInfo rewardInfo = list[j];
                    if (rewardsDic.ContainsKey(rewardInfo.itemId))
                    {
                        rewardsDic[rewardInfo.itemId].count += rewardInfo.count;
                    }
                    else
                    {
                        DoushenPopupsInfo info = new DoushenPopupsInfo();
                        info.itemId = rewardInfo.itemId;
                        info.count = rewardInfo.count;
                        info.desc = rewardInfo.desc;
                        info.pic = rewardInfo.pic;
                        info.isBig = rewardInfo.isBig;
                        info.type = rewardInfo.type;
                        rewardsDic.Add(info.itemId, info);
                    }
                }

                // The normal list is read at index i-1 only when it is non-empty. A null or empty
                // list leaves the result equal to the free-only sum.
                if (doushenRewardPackageResult.normalCostRewards != null && doushenRewardPackageResult.normalCostRewards.Count > 0)
                {
                    list = doushenRewardPackageResult.normalCostRewards[i - 1].rewards;
                    for (int j = 0; j < list.Count; j++)
                    {
                        DoushenPopupsInfo rewardInfo = list[j];
                        if (rewardsDic.ContainsKey(rewardInfo.itemId))
                        {
                            rewardsDic[rewardInfo.itemId].count += rewardInfo.count;
                        }
                        else
                        {
                            DoushenPopupsInfo info = new DoushenPopupsInfo();
                            info.itemId = rewardInfo.itemId;
                            info.count = rewardInfo.count;
                            info.desc = rewardInfo.desc;
                            info.pic = rewardInfo.pic;
                            info.isBig = rewardInfo.isBig;
                            info.type = rewardInfo.type;
                            rewardsDic.Add(info.itemId, info);
                        }
                    }
                }
            }

            List<DoushenPopupsInfo> rewardList = rewardsDic.Values.ToList();
            SortDoushenPopupsInfo(rewardList);
            return rewardList.ToArray();
        }

        /// <summary>
        /// Sums all three tracks per level over the same range. Example: min 0 and max 1 reads only
        /// level 1, from index 0 of each non-empty list.
        /// </summary>
        public DoushenPopupsInfo[] GetPopupsBetweenFreeAndNormalAdvanced(int min, int max)
        {
            if (max <= min || min < 0 || max > maxLevel)
            {
                return new DoushenPopupsInfo[0];
            }

            Dictionary<string, DoushenPopupsInfo> rewardsDic = new Dictionary<string, DoushenPopupsInfo>();
            for (int i = min + 1; i <= max; i++)
            {
                List<DoushenPopupsInfo> list = doushenRewardPackageResult.freeRewards[i - 1].rewards;
                for (int j = 0; j < list.Count; j++)
                {
                    DoushenPopupsInfo rewardInfo = list[j];
                    if (rewardsDic.ContainsKey(rewardInfo.itemId))
                    {
                        rewardsDic[rewardInfo.itemId].count += rewardInfo.count;
                    }
                    else
                    {
                        DoushenPopupsInfo info = new DoushenPopupsInfo();
                        info.itemId = rewardInfo.itemId;
                        info.count = rewardInfo.count;
                        info.desc = rewardInfo.desc;
                        info.pic = rewardInfo.pic;
                        info.isBig = rewardInfo.isBig;
                        info.type = rewardInfo.type;
                        rewardsDic.Add(info.itemId, info);
                    }
                }

                if (doushenRewardPackageResult.normalCostRewards != null && doushenRewardPackageResult.normalCostRewards.Count > 0)
                {
                    list = doushenRewardPackageResult.normalCostRewards[i - 1].rewards;
                    for (int j = 0; j < list.Count; j++)
                    {
                        DoushenPopupsInfo rewardInfo = list[j];
                        if (rewardsDic.ContainsKey(rewardInfo.itemId))
                        {
                            rewardsDic[rewardInfo.itemId].count += rewardInfo.count;
                        }
                        else
                        {
                            DoushenPopupsInfo info = new DoushenPopupsInfo();
                            info.itemId = rewardInfo.itemId;
                            info.count = rewardInfo.count;
                            info.desc = rewardInfo.desc;
                            info.pic = rewardInfo.pic;
                            info.isBig = rewardInfo.isBig;
                            info.type = rewardInfo.type;
                            rewardsDic.Add(info.itemId, info);
                        }
                    }
                }

                if (doushenRewardPackageResult.advancedCostRewards != null && doushenRewardPackageResult.advancedCostRewards.Count > 0)
                {
                    list = doushenRewardPackageResult.advancedCostRewards[i - 1].rewards;
                    for (int j = 0; j < list.Count; j++)
                    {
                        DoushenPopupsInfo rewardInfo = list[j];
                        if (rewardsDic.ContainsKey(rewardInfo.itemId))
                        {
                            rewardsDic[rewardInfo.itemId].count += rewardInfo.count;
                        }
                        else
                        {
                            DoushenPopupsInfo info = new DoushenPopupsInfo();
                            info.itemId = rewardInfo.itemId;
                            info.count = rewardInfo.count;
                            info.desc = rewardInfo.desc;
                            info.pic = rewardInfo.pic;
                            info.isBig = rewardInfo.isBig;
                            info.type = rewardInfo.type;
                            rewardsDic.Add(info.itemId, info);
                        }
                    }
                }
            }

            List<DoushenPopupsInfo> rewardList = rewardsDic.Values.ToList();
            SortDoushenPopupsInfo(rewardList);
            return rewardList.ToArray();
        }

        /// <summary>
        /// Sums only the paid tracks and leaves free rewards out. list starts null and is assigned
        /// per track, so a level whose paid lists are both empty adds nothing.
        /// </summary>
        public DoushenPopupsInfo[] GetPopupsBetweenNormalAndAdvanced(int min, int max)
        {
            if (max <= min || min < 0 || max > maxLevel)
            {
                return new DoushenPopupsInfo[0];
            }

            Dictionary<string, DoushenPopupsInfo> rewardsDic = new Dictionary<string, DoushenPopupsInfo>();
            for (int i = min + 1; i <= max; i++)
            {
                List<DoushenPopupsInfo> list = null;
                if (doushenRewardPackageResult.normalCostRewards != null && doushenRewardPackageResult.normalCostRewards.Count > 0)
                {
                    list = doushenRewardPackageResult.normalCostRewards[i - 1].rewards;
                    for (int j = 0; j < list.Count; j++)
                    {
                        DoushenPopupsInfo rewardInfo = list[j];
                        if (rewardsDic.ContainsKey(rewardInfo.itemId))
                        {
                            rewardsDic[rewardInfo.itemId].count += rewardInfo.count;
                        }
                        else
                        {
                            DoushenPopupsInfo info = new DoushenPopupsInfo();
                            info.itemId = rewardInfo.itemId;
                            info.count = rewardInfo.count;
                            info.desc = rewardInfo.desc;
                            info.pic = rewardInfo.pic;
                            info.isBig = rewardInfo.isBig;
                            info.type = rewardInfo.type;
                            rewardsDic.Add(info.itemId, info);
                        }
                    }
                }

                if (doushenRewardPackageResult.advancedCostRewards != null && doushenRewardPackageResult.advancedCostRewards.Count > 0)
                {
                    list = doushenRewardPackageResult.advancedCostRewards[i - 1].rewards;
                    for (int j = 0; j < list.Count; j++)
                    {
                        DoushenPopupsInfo rewardInfo = list[j];
                        if (rewardsDic.ContainsKey(rewardInfo.itemId))
                        {
                            rewardsDic[rewardInfo.itemId].count += rewardInfo.count;
                        }
                        else
                        {
                            DoushenPopupsInfo info = new DoushenPopupsInfo();
                            info.itemId = rewardInfo.itemId;
                            info.count = rewardInfo.count;
                            info.desc = rewardInfo.desc;
                            info.pic = rewardInfo.pic;
                            info.isBig = rewardInfo.isBig;
                            info.type = rewardInfo.type;
                            rewardsDic.Add(info.itemId, info);
                        }
                    }
                }
            }

            List<DoushenPopupsInfo> rewardList = rewardsDic.Values.ToList();
            SortDoushenPopupsInfo(rewardList);
            return rewardList.ToArray();
        }

        public bool IsLastDay()
        {
            // Only the exact value 1 counts as the last day; any other value, including 0, returns
            // false.
            if (doushenRewardPackageResult.isLastDay != 1)
            {
                return false;
            }
            return true;
        }

        public float GetUnlockExpPlus()
        {
            // Both bonus values are returned as stored in the payload, with no conversion.
            return doushenRewardPackageResult.unlockExpPlus;
        }

        public float GetAdvanceExpPlus()
        {
            return doushenRewardPackageResult.advanceExpPlus;
        }
        //===============================================end===============================================

        /// <summary>
        /// 对任务表进行排序 未领取>未完成>已领取
        /// </summary>
        public void SortTask()
        {
            // orderArr puts state 1 first, then 0, then 2, so states [2, 0, 1] become [1, 0, 2]. A
            // state outside the array gets IndexOf -1 and sorts ahead of all three.
            int[] orderArr = { 1, 0, 2 };

            Comparison<DoushenTaskInfo> comparison = (v1, v2) =>
            {
                int v1_index = Array.IndexOf(orderArr, v1.state);
                int v2_index = Array.IndexOf(orderArr, v2.state);
                return v1_index.CompareTo(v2_index);
            };

            // Both lists are sorted in place, so an index a caller held before this call may now
            // point at a different task.
            doushenTaskPackageResult.dailyTasks.Sort(comparison);
            doushenTaskPackageResult.weeklyTasks.Sort(comparison);
        }

        /// <summary>
        /// 接收处理服务器消息//
        /// </summary>
        /// <param name="netpackage"></param>
        public void ReciveMsg(TMsgBody netpackage)
        {
            // Replies without a decoded payload are dropped before dispatch, leaving all cached
            // state unchanged.
            if (netpackage.registerObj == null)
            {
                return;
            }

            if (netpackage.Name == "dizhu")
            {
                switch (netpackage.ActionName)
                {
                    //请求响应
                    case "doushen_info"://day 1
                        {
                            // The whole reward payload is replaced, which discards local changes
                            // from earlier pushes such as claim states or level. The callback then
                            // rebuilds the totals from the new payload.
                            doushenRewardPackageResult = (netpackage.registerObj as DoushenRewardPackage).result;
                            doushenInfoServerCallback();
                            break;
                        }
                    case "doushen_task_info"://day 2
                        {
                            // Replaces the task package without sorting it, so the server's order
                            // is kept until SortTask next runs.
                            doushenTaskPackageResult = (netpackage.registerObj as DoushenTaskPackage).result;
                            doushenTaskInfoServerCallback();
                            break;
                        }
                    //请求推送
                    case "doushen_level_update"://匹配中数值变化，推送
                        {
                            // doushen_level_update and doushen_buyLevel share the
                            // DoushenLevelUpPackage type. Only this push writes level and
                            // experience into the cache.
                            DoushenLevelUpPackageResult result = (netpackage.registerObj as DoushenLevelUpPackage).result;
                            levelUpdateServerCallback(result);
                            break;
                        }
                    case "doushen_getSingleReward"://领取单项
                        {
                            DoushenGetSingleRewardPackageResult result = (netpackage.registerObj as DoushenGetSingleRewardPackage).result;
                            getSingleRewardServerCallback(result);
                            break;
                        }
                    case "doushen_getAllReward"://领取所有
                        {
                            DoushenGetAllRewardPackageResult result = (netpackage.registerObj as DoushenGetAllRewardPackage).result;
                            getAllRewardServerCallback(result);
                            break;
                        }
                    case "doushen_task_getSingleReward"://day 7
                        {
                            DoushenGetTaskSingleRewardPackageResult result = (netpackage.registerObj as DoushenGetTaskSingleRewardPackage).result;
                            getTaskSingleRewardServerCallback(result);
                            break;
                        }
                    case "doushen_task_getAllReward"://day 9
                        {
                            DoushenGetTaskAllRewardPackageResult result = (netpackage.registerObj as DoushenGetTaskAllRewardPackage).result;
                            getTaskAllRewardServerCallback(result);
                            break;
                        }
                    case "doushen_buy_product": // day 12
                        {
                            DoushenBuyProductPackageResult result = (netpackage.registerObj as DoushenBuyProductPackage).result;
                            buyProductServerCallback(result);
                            break;
                        }
                    case "doushen_box_reward":
                        {
                            DoushenGetBoxRewardPackageResult result = (netpackage.registerObj as DoushenGetBoxRewardPackage).result;
                            getBoxRewardServerCallback(result);
                            break;
                        }
                    case "doushen_box_exp_update":
                        {
                            DoushenBoxExpUpdatePackageResult result = (netpackage.registerObj as DoushenBoxExpUpdatePackage).result;
                            boxExpUpdateServerCallback(result);
                            break;
                        }
                    case "doushen_buyLevel":
                        {
                            // Decoded the same way as a level update, but the handler for this
                            // reply only forwards the result as an event.
                            DoushenLevelUpPackageResult result = (netpackage.registerObj as DoushenLevelUpPackage).result;
                            buyLevelServerCallback(result);
                            break;
                        }
                    case "doushenCollectIcon": // day 17
                        {
                            // The result is stored before the callback, so the collection getters
                            // already see the new switch when any event fires.
                            doushenReturnSwitchResult = (netpackage.registerObj as DoushenReturnSwitchPackage).result;
                            doushenReturnSwitchCallback();
                            break;
                        }
                }
            }
            else if (netpackage.Name == "product")
            {
                switch (netpackage.ActionName)
                {
                    case "info": // day 12
                        {
                            // Checked against the three cost ids in a fixed order and stored under
                            // the first match only; the return skips the remaining checks. So if
                            // two cost ids are equal, only the earlier field is filled. Replies
                            // that arrive before doushen_info, or that are for any other product,
                            // are ignored.
                            CommonProductInfoPackageResult result = (netpackage.registerObj as CommonProductInfoPackage).result;
                            if (doushenRewardPackageResult != null)
                            {
                                if (result.product.id == doushenRewardPackageResult.unlockCost)
                                {
                                    unlockCostProductInfo = result.product;
                                    EventCenter.Instance.SendEvent(EventDefine.DoushenProductInfo, unlockCostProductInfo);
                                    return;
                                }
                                if (result.product.id == doushenRewardPackageResult.upgradeCost)
                                {
                                    upgradeCostProductInfo = result.product;
                                    EventCenter.Instance.SendEvent(EventDefine.DoushenProductInfo, upgradeCostProductInfo);
                                    return;
                                }
                                if (result.product.id == doushenRewardPackageResult.advancedUnlockCost)
                                {
                                    advancedUnlockCostProductInfo = result.product;
                                    EventCenter.Instance.SendEvent(EventDefine.DoushenProductInfo, advancedUnlockCostProductInfo);
                                }
                            }
                            break;
                        }
                }
            }
        }

        //day 17
        private void doushenReturnSwitchCallback()
        {
            // The top-left refresh event is sent only when isOk is set, although the result is
            // cached either way.
            if (doushenReturnSwitchResult.isOk)
            {
                EventCenter.Instance.SendEvent(EventDefine.MainViewUpdateTopLeftInfo);
            }
        }

        //day 16
        private void buyLevelServerCallback(DoushenLevelUpPackageResult result)
        {
            // No cached level changes here; the view gets the result through the event. The cached
            // level changes only with a later doushen_level_update or doushen_info.
            EventCenter.Instance.SendEvent(EventDefine.DoushenLevelUp, result);
        }

        private void boxExpUpdateServerCallback(DoushenBoxExpUpdatePackageResult result)
        {
            // The pushed value replaces box experience outright, and then listeners receive the
            // whole result.
            doushenRewardPackageResult.boxExp = result.newExp;
            EventCenter.Instance.SendEvent(EventDefine.DoushenBoxExpUpdate, result);
        }

        private void getBoxRewardServerCallback(DoushenGetBoxRewardPackageResult result)
        {
            // Box experience is reset locally to 0 before the event, so listeners reading
            // GetBoxExp see the emptied box. The granted items then go to the common reward popup.
            doushenRewardPackageResult.boxExp = 0;
            EventCenter.Instance.SendEvent(EventDefine.DoushenGetBoxReward);
            showRewardCommon(result.rewards);
        }

        /// <summary>
        /// Holds the last reward with isBig 1 found while scanning the free, then normal, then
        /// advanced tracks level by level, so a later level or track overrides an earlier one. It
        /// refers to the payload's own object.
        /// </summary>
        private DoushenPopupsInfo bigRewardInfo;
        /// <summary>
        /// Set by SendReqDoushenInfo. It decides whether the info reply opens the view and whether
        /// the disabled tip is shown, so a refresh sent with false only updates data.
        /// </summary>
        private bool isShowDoushenView = false;//day 5
        /// <summary>
        /// 获取大神模式内容回调（进入时请求）
        /// </summary>
        private void doushenInfoServerCallback()//day 1
        {
            // A missing or disabled payload returns before maxLevel or any totals are touched, so
            // values from an earlier enabled reply remain.
            if (doushenRewardPackageResult == null || doushenRewardPackageResult.enabled == 0)
            {
                if (isShowDoushenView)
                {
                    GameCommon.ShowTips("暂未开启，敬请期待！");
                }
                return;
            }

            doushenSubjectId = doushenRewardPackageResult.subjectId;
            resourceId = doushenRewardPackageResult.resourceId;//day 3
            // The free list length defines the level count. Normal and advanced lists, when
            // non-empty, are read with the same index and so need at least as many entries.
            maxLevel = doushenRewardPackageResult.freeRewards.Count;

            // Totals and statistics are cleared before the rebuild so that repeated doushen_info
            // replies do not add up.
            totalCoin_free = 0;
            totalCoin_normal = 0;
            totalCoin_advanced = 0;
            totalDiamond_free = 0;
            totalDiamond_normal = 0;
            totalDiamond_advanced = 0;
            totalXingDou_free = 0;
            totalXingDou_normal = 0;
            totalXingDou_advanced = 0;
            statistics_rewards_free.Clear();
            statistics_rewards_normal.Clear();
            statistics_rewards_advanced.Clear();

            for (int i = 0; i < doushenRewardPackageResult.freeRewards.Count; i++)
            {
                List<DoushenPopupsInfo> list = doushenRewardPackageResult.freeRewards[i].rewards;

                for (int j = 0; j < list.Count; j++)
                {
                    DoushenPopupsInfo rewardInfo = list[j];
                    // type is written onto the payload's own reward objects (1 free, 2 normal, 3
                    // advanced), so rewards returned later by the level getters and the
                    // GetPopupsBetween methods carry their track of origin.
                    rewardInfo.type = 1;
                    if (rewardInfo.isBig == 1)
                    {
                        bigRewardInfo = rewardInfo;
                    }

                    // Statistics entries are copies, so summing here leaves the per-level counts
                    // in the payload intact. Example: 500 coins at level 1 and 700 at level 4 give
                    // one "user:chip" entry of 1200.
                    if (statistics_rewards_free.ContainsKey(rewardInfo.itemId))
                    {
                        statistics_rewards_free[rewardInfo.itemId].count += rewardInfo.count;
                    }
                    else
                    {
                        DoushenPopupsInfo info = new DoushenPopupsInfo();
                        info.itemId = rewardInfo.itemId;
                        info.count = rewardInfo.count;
                        info.desc = rewardInfo.desc;
                        info.pic = rewardInfo.pic;
                        info.isBig = rewardInfo.isBig;
                        info.type = rewardInfo.type;
                        statistics_rewards_free.Add(info.itemId, info);
                    }
                }

                if (doushenRewardPackageResult.normalCostRewards != null && doushenRewardPackageResult.normalCostRewards.Count > 0)
                {
                    List<DoushenPopupsInfo> normalRewards = doushenRewardPackageResult.normalCostRewards[i].rewards;

                    for (int j = 0; j < normalRewards.Count; j++)
                    {
                        DoushenPopupsInfo rewardInfo = normalRewards[j];
                        rewardInfo.type = 2;
                        if (rewardInfo.isBig == 1)
                        {
                            bigRewardInfo = rewardInfo;
                        }

                        if (statistics_rewards_normal.ContainsKey(rewardInfo.itemId))
                        {
                            statistics_rewards_normal[rewardInfo.itemId].count += rewardInfo.count;
                        }
                        else
                        {
                            DoushenPopupsInfo info = new DoushenPopupsInfo();
                            info.itemId = rewardInfo.itemId;
                            info.count = rewardInfo.count;
                            info.desc = rewardInfo.desc;
                            info.pic = rewardInfo.pic;
                            info.isBig = rewardInfo.isBig;
                            info.type = rewardInfo.type;
                            statistics_rewards_normal.Add(info.itemId, info);
                        }
                    }
                }

                if (doushenRewardPackageResult.advancedCostRewards != null && doushenRewardPackageResult.advancedCostRewards.Count > 0)
                {
                    List<DoushenPopupsInfo> advancedRewards = doushenRewardPackageResult.advancedCostRewards[i].rewards;

                    for (int j = 0; j < advancedRewards.Count; j++)
                    {
                        DoushenPopupsInfo rewardInfo = advancedRewards[j];
                        rewardInfo.type = 3;
                        if (rewardInfo.isBig == 1)
                        {
                            bigRewardInfo = rewardInfo;
                        }

                        if (statistics_rewards_advanced.ContainsKey(rewardInfo.itemId))
                        {
                            statistics_rewards_advanced[rewardInfo.itemId].count += rewardInfo.count;
                        }
                        else
                        {
                            DoushenPopupsInfo info = new DoushenPopupsInfo();
                            info.itemId = rewardInfo.itemId;
                            info.count = rewardInfo.count;
                            info.desc = rewardInfo.desc;
                            info.pic = rewardInfo.pic;
                            info.isBig = rewardInfo.isBig;
                            info.type = rewardInfo.type;
                            statistics_rewards_advanced.Add(info.itemId, info);
                        }
                    }
                }
            }

            // Each track's coin, diamond and XingDou totals come from the finished statistics. An
            // item absent from a track leaves its total at 0 from the reset above, and the diamond
            // and XingDou sums are narrowed to int.
            if (statistics_rewards_free.TryGetValue("user:chip", out DoushenPopupsInfo statistics))
            {
                totalCoin_free = statistics.count;
            }
            if (statistics_rewards_free.TryGetValue("item:1311", out statistics))
            {
                totalDiamond_free = (int)statistics.count;
            }
            if (statistics_rewards_free.TryGetValue("item:6666", out statistics))
            {
                totalXingDou_free = (int)statistics.count;
            }

            if (statistics_rewards_normal.TryGetValue("user:chip", out statistics))
            {
                totalCoin_normal = statistics.count;
            }
            if (statistics_rewards_normal.TryGetValue("item:1311", out statistics))
            {
                totalDiamond_normal = (int)statistics.count;
            }
            if (statistics_rewards_normal.TryGetValue("item:6666", out statistics))
            {
                totalXingDou_normal = (int)statistics.count;
            }

            if (statistics_rewards_advanced.TryGetValue("user:chip", out statistics))
            {
                totalCoin_advanced = statistics.count;
            }
            if (statistics_rewards_advanced.TryGetValue("item:1311", out statistics))
            {
                totalDiamond_advanced = (int)statistics.count;
            }
            if (statistics_rewards_advanced.TryGetValue("item:6666", out statistics))
            {
                totalXingDou_advanced = (int)statistics.count;
            }

            // The view is opened only for requests made with isShowDoushenView true; other
            // refreshes stop once the data is cached.
            if (!isShowDoushenView)
            {
                return;
            }

            // The view class is found by name through reflection. Type.GetType with a
            // namespace-qualified name and no assembly searches only the calling assembly and the
            // core library, so the class must live in this assembly. Once the window is open,
            // DSViewUpdate prompts it to read the newly cached data.
            Type type = Type.GetType("DDZ.UI.UIDoushenView_" + resourceId);
            if (type != null)
            {
                DDZUIMgr.Instance.OpenWindow(type, (v) =>
                {
                    EventCenter.Instance.SendEvent(EventDefine.DSViewUpdate);
                });
            }
            else
            {
                QDebug.Log("resourceId配置错误！请检查！");
            }
        }

        /// <summary>
        /// 处理任务信息回调
        /// day 2 
        /// </summary> 
        private void doushenTaskInfoServerCallback()
        {
            // Only notifies listeners; ReciveMsg has already stored the task package before this
            // call.
            EventCenter.Instance.SendEvent(EventDefine.DoushenUpdateTaskInfo);
        }

        /// <summary>
        /// 等级信息更新处理
        /// </summary>
        /// <param name="result"></param>
        private void levelUpdateServerCallback(DoushenLevelUpPackageResult result)
        {
            //day 16
            doushenRewardPackageResult.level = result.newLevel;
            // Level, exp and levelExp are overwritten together, so the progress getters agree with
            // each other when the event fires.
            doushenRewardPackageResult.exp = result.exp;
            doushenRewardPackageResult.levelExp = result.levelExp;
            EventCenter.Instance.SendEvent(EventDefine.DoushenLevelUp, result);
        }

        /// <summary>
        /// 处理奖励领取回调//单项
        /// </summary>
        /// <param name="result">cmd返回结果数据</param>
        private void getSingleRewardServerCallback(DoushenGetSingleRewardPackageResult result)
        {
            // flag selects the track and level is 1-based. An unknown flag changes no state, but
            // the event and popup still go out. State 1 is the claimed mark that HasNotGetReward
            // skips.
            if (result.flag == "free")
            {
                doushenRewardPackageResult.freeRewards[result.level - 1].state = 1;//day 14
            }
            else if (result.flag == "normal")
            {
                doushenRewardPackageResult.normalCostRewards[result.level - 1].state = 1;
            }
            else if (result.flag == "advanced")
            {
                doushenRewardPackageResult.advancedCostRewards[result.level - 1].state = 1;
            }
            EventCenter.Instance.SendEvent(EventDefine.DoushenGetSingleReward, result);
            // Level-reward claims use the UIDoushenRewardPopups window, with the large-coin effect
            // check, instead of the common popup used for boxes and purchases.
            showRewardDoushen(result.rewards);
        }

        /// <summary>
        /// 处理奖励领取回调//全部
        /// </summary>
        /// <param name="result">cmd返回结果数据</param>
        private void getAllRewardServerCallback(DoushenGetAllRewardPackageResult result)
        {
            //day 14
            for (int i = 0; i < GetCurrentLevel(); i++)
            {
                // Marks every reached level as claimed on each track the unlock state covers,
                // matching the tracks HasNotGetReward checks, so it returns false until new levels
                // are reached. Levels without rewards are marked too, which has no effect on that
                // check.
                doushenRewardPackageResult.freeRewards[i].state = 1;
            }

            if (GetUnlockState() == 1)
            {
                for (int i = 0; i < GetCurrentLevel(); i++)
                {
                    if (doushenRewardPackageResult.normalCostRewards != null && doushenRewardPackageResult.normalCostRewards.Count > 0)
                    {
                        doushenRewardPackageResult.normalCostRewards[i].state = 1;
                    }
                }
            }
            else if (GetUnlockState() == 2)
            {
                for (int i = 0; i < GetCurrentLevel(); i++)
                {
                    if (doushenRewardPackageResult.normalCostRewards != null && doushenRewardPackageResult.normalCostRewards.Count > 0)
                    {
                        doushenRewardPackageResult.normalCostRewards[i].state = 1;
                    }
                    if (doushenRewardPackageResult.advancedCostRewards != null && doushenRewardPackageResult.advancedCostRewards.Count > 0)
                    {
                        doushenRewardPackageResult.advancedCostRewards[i].state = 1;
                    }
                }
            }

            EventCenter.Instance.SendEvent(EventDefine.DoushenGetAllReward);
            showRewardDoushen(result.rewards);
        }

        //day 7
        /// <summary>
        /// 处理任务奖励领取回调//单项
        /// </summary> 
        private void getTaskSingleRewardServerCallback(DoushenGetTaskSingleRewardPackageResult result)
        {
            // Any isOK other than 1 means the claim was not accepted. The tip is shown and the
            // task list is requested again, leaving local state for the doushen_task_info reply to
            // replace.
            if (result.isOK != 1)
            {
                // 注意任务刷新逻辑
                GameCommon.ShowTips("任务已刷新");
                SendReqTaskInfo();
                return;
            }

            // Searches daily tasks, then weekly tasks, by taskId. The first match is marked
            // claimed (state 2), both lists are re-sorted, and the id is sent with the event. If
            // no task matches, nothing changes and no event is sent.
            for (int i = 0; i < doushenTaskPackageResult.dailyTasks.Count; i++)
            {
                if (doushenTaskPackageResult.dailyTasks[i].taskId == result.taskId)
                {
                    doushenTaskPackageResult.dailyTasks[i].state = 2;
                    SortTask();
                    EventCenter.Instance.SendEvent(EventDefine.DoushenGetTaskSingleReward, result.taskId);
                    return;
                }
            }

            for (int i = 0; i < doushenTaskPackageResult.weeklyTasks.Count; i++)
            {
                if (doushenTaskPackageResult.weeklyTasks[i].taskId == result.taskId)
                {
                    doushenTaskPackageResult.weeklyTasks[i].state = 2;
                    SortTask();
                    EventCenter.Instance.SendEvent(EventDefine.DoushenGetTaskSingleReward, result.taskId);
                    return;
                }
            }
        }

        //day 9
        /// <summary>
        /// 处理任务奖励领取回调//全部
        /// </summary> 
        private void getTaskAllRewardServerCallback(DoushenGetTaskAllRewardPackageResult result)
        {
            // Only claimable tasks (state 1) become claimed; unfinished ones (state 0) are left as
            // they are. The result payload itself is not read.
            for (int i = 0; i < doushenTaskPackageResult.dailyTasks.Count; i++)
            {
                if (doushenTaskPackageResult.dailyTasks[i].state == 1)
                {
                    doushenTaskPackageResult.dailyTasks[i].state = 2;
                }
            }

            for (int i = 0; i < doushenTaskPackageResult.weeklyTasks.Count; i++)
            {
                if (doushenTaskPackageResult.weeklyTasks[i].state == 1)
                {
                    doushenTaskPackageResult.weeklyTasks[i].state = 2;
                }
            }

            SortTask();
            EventCenter.Instance.SendEvent(EventDefine.DoushenGetTaskAllReward);
        }

        //day 12
        /// <summary>
        /// 购买产品回调
        /// </summary>
        /// <param name="result"></param>
        private void buyProductServerCallback(DoushenBuyProductPackageResult result)
        {
            // The new unlock state is cached before the event, so listeners and HasNotGetReward
            // include the newly opened tracks at once.
            doushenRewardPackageResult.unlockState = result.unlockState;
            EventCenter.Instance.SendEvent(EventDefine.DoushenBuyProduct);
            showRewardCommon(result.rewards);

            // Passes the fixed "doushen" source plus the product id and price from the reply to
            // GAHelper.GAGiftChargeSuccess.
            MonoSingleton<GAHelper>.Instance.GAGiftChargeSuccess("doushen", result.productId, result.price);
        }

        private void showRewardCommon(List<DoushenPopupsInfo> rewards)
        {
            // An empty reward list opens no popup.
            if (rewards.Count <= 0)
            {
                return;
            }

            // Each reward becomes a RewardItem built from itemId, pic as the image url, desc as
            // the name, and count.
            List<RewardItem> rewardItems = new List<RewardItem>();
            foreach (var item in rewards)
            {
                string itemId = item.itemId;
                string itemUrl = item.pic;
                string itemName = item.desc;
                long itemCount = item.count;
                rewardItems.Add(new RewardItem(itemId, itemUrl, itemName, itemCount));
            }
            UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItems, null);
        }

        private void showRewardDoushen(List<DoushenPopupsInfo> rewards)
        {
            if (rewards.Count <= 0)
            {
                return;
            }
            // The coin effect is started before the popup window opens.
            JudgeShowCoinEff(rewards);//大神令单独有获得100万+金币的特效需求
            DDZUIMgr.Instance.OpenWindow<UIDoushenRewardPopups>((UIBaseView baseView) =>
            {
                (baseView as UIDoushenRewardPopups).SetData(rewards);
            });
        }

        //大神令单独有获得100万+金币的特效需求
        public void JudgeShowCoinEff(List<DoushenPopupsInfo> rewards)
        {
            // Only the first reward whose item id contains "chip" and whose count exceeds
            // 1,000,000 plays the effect. Exactly 1,000,000 does not qualify, and at most one
            // effect plays per call.
            for (int i = 0; i < rewards.Count; i++)
            {
                if (rewards[i].itemId.Contains("chip") && rewards[i].count > 1000000)
                {
                    GameCommon.ShowCoinEffect(new CoinExchangeData { totalCoinCount = rewards[i].count });
                    return;
                }
            }
        }

        #region 协议
        /// <summary>
        /// The flags are stored before sending because the doushen_info reply reads them later.
        /// Each call overwrites both, so a call with defaults opens the view and clears
        /// previewItemId.
        /// </summary>
        public void SendReqDoushenInfo(bool isShowDoushenView = true, string previewItemId = "", int enterPage = 1)
        {
            this.isShowDoushenView = isShowDoushenView;
            this.previewItemId = previewItemId;

            // enterPage is written into the request parameters; the reply handling here does not
            // use it.
            BaseNetSendPackage netbody = QMessageTools.GetBaseSendPackage<DoushenInfoVo>("dizhu", "doushen_info");
            (netbody.@params as DoushenInfoVo).enterPage = enterPage;
            QMsgService.Instance.SendMsg(netbody);
        }

        /// <summary>
        /// flag must be one of "free", "normal" or "advanced" for the reply to update a claim
        /// state, and level is 1-based to match the level-1 index used when the reply arrives.
        /// </summary>
        public void SendReqSingleReward(int level, string flag)
        {
            BaseNetSendPackage netbody = QMessageTools.GetBaseSendPackage<DoushenGetSingleRewardActionVo>("dizhu", "doushen_getSingleReward");
            var vo = netbody.@params as DoushenGetSingleRewardActionVo;
            vo.level = level;
            vo.flag = flag;
            QMsgService.Instance.SendMsg(netbody);
        }

        public void SendReqAllReward()
        {
            // Sends no parameters; the reply marks every reached level claimed locally.
            BaseNetSendPackage netbody = QMessageTools.GetBaseSendPackage("dizhu", "doushen_getAllReward");
            QMsgService.Instance.SendMsg(netbody);
        }

        public void SendReqBuyLevel(int toLevel, int scene)
        {
            // toLevel and scene are passed through as given. The reply raises DoushenLevelUp
            // without changing the cached level.
            BaseNetSendPackage netbody = QMessageTools.GetBaseSendPackage<DoushenBuyLevelActionVo>("dizhu", "doushen_buyLevel");
            var vo = netbody.@params as DoushenBuyLevelActionVo;
            vo.toLevel = toLevel;
            vo.scene = scene;
            QMsgService.Instance.SendMsg(netbody);
        }

        public void SendReqTaskInfo()
        {
            // Also sent after a task claim is not accepted, to reload the task list.
            BaseNetSendPackage netbody = QMessageTools.GetBaseSendPackage("dizhu", "doushen_task_info");
            QMsgService.Instance.SendMsg(netbody);
        }

        public void SendReqTaskSingleReward(int taskId)//day 7
        {
            // A reply with isOK 1 marks this taskId claimed; any other reply triggers a task list
            // reload.
            BaseNetSendPackage netbody = QMessageTools.GetBaseSendPackage<DoushenGetTaskSingleRewardActionVo>("dizhu", "doushen_task_getSingleReward");
            (netbody.@params as DoushenGetTaskSingleRewardActionVo).taskId = taskId;
            QMsgService.Instance.SendMsg(netbody);
        }

        public void SendReqTaskAllReward()
        {
            BaseNetSendPackage netbody = QMessageTools.GetBaseSendPackage("dizhu", "doushen_task_getAllReward");
            QMsgService.Instance.SendMsg(netbody);
        }

        //day 12
        public void SendReqProductInfo(string productId)
        {
            // Sent on the "product" channel, so the reply arrives through the product branch of
            // ReciveMsg. It is stored only if its id matches one of the cost ids.
            BaseNetSendPackage netbody = QMessageTools.GetBaseSendPackage<DoushenProductInfoVo>("product", "info");
            (netbody.@params as DoushenProductInfoVo).productId = productId;
            QMsgService.Instance.SendMsg(netbody);
        }

        public void SendReqBoxReward()
        {
            // The reply resets box experience to 0 and opens the common reward popup.
            BaseNetSendPackage netbody = QMessageTools.GetBaseSendPackage("dizhu", "doushen_box_reward");
            QMsgService.Instance.SendMsg(netbody);
        }

        //day 17
        public void SendReqDoushenCollectSwitch()
        {
            // The reply fills the collection switch that ShowDoushensCollection and the related
            // getters read.
            BaseNetSendPackage netbody = QMessageTools.GetBaseSendPackage("dizhu", "doushenCollectIcon");
            QMsgService.Instance.SendMsg(netbody);
        }
        #endregion

        public void OpenLeftDaysTip()
        {
            // Marks the tip as seen for today, both in memory and in PlayerPrefs, using the same
            // year,month,day format that LeftDaysTipInfo compares.
            isShowLeftDaysTip = false;
            DateTime now = DateTime.Now;
            string nowTime = now.Year.ToString() + "," + now.Month.ToString() + "," + now.Day.ToString();
            PlayerPrefs.SetString("isShowLeftDaysTip", nowTime);

            // Strips the leading time label from openTimeDesc before inserting it into the
            // message. This needs doushen_info to have arrived, since the payload is read with no
            // null check.
            string tipString = String.Format("斗神令将于{0}，\n请尽快完成任务并领奖！", doushenRewardPackageResult.openTimeDesc.Replace("活动时间：", ""));
            MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", tipString, "确定", null);
        }
    }
}
