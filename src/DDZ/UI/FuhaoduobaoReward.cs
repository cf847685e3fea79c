/*
 * Plain data classes with public get/set properties, shaped as the payloads for the reward, task,
 * turntable, video-task and ticket actions. The top-level replies carry gameId, userId and action.
 * Nested objects hold task lists, reward items, refresh costs and used-count reward tiers.
 * TasksItem is shared by the full state, the task refresh reply and the task reward reply, and
 * UsedSnatchRewardsItem by both used-count shapes, so changing either one changes every message
 * that uses it. None of these classes holds logic or validation.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    /// <summary>
    /// Full state reply. It bundles the turntable, the task list and the used-count reward tiers,
    /// plus an int exmallRedPoint and a details string.
    /// </summary>
    public class FuhaoduobaoReward
    {
        public int gameId { get; set; }
        public int userId { get; set; }
        public string action { get; set; }
        public TuranTableInfo turntableInfo { get; set; }
        public TasksInfo tasksInfo { get; set; }
        public string details { get; set; }
        public int exmallRedPoint { get; set; }
        public UsedSnatchRewardInfo usedSnatchRewardInfo { get; set; }
    }

    /// <summary>
    /// Turntable contents. isFirstSnatch, startTime and endTime are plain ints, like the other
    /// state fields in these classes.
    /// </summary>
    public class TuranTableInfo
    {
        public List<FuhaoduobaoRewardItem> rewards { get; set; }
        public int snatchCount { get; set; }
        public int isFirstSnatch { get; set; }
        public int startTime { get; set; }
        public int endTime { get; set; }
    }

    public class FuhaoduobaoRewardItem
    {
        public int count { get; set; }
        public string desc { get; set; }
        public int exchangeCount { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
        public int currentCount { get; set; }
    }

    /// <summary>
    /// Task list together with its refresh state: time left, the item and count a paid refresh
    /// costs, and the free refreshes left.
    /// </summary>
    public class TasksInfo
    {
        public List<TasksItem> tasks { get; set; }
        public int refreshTimeLeft { get; set; }
        public RefreshCost refreshCost { get; set; }
        public int freeRefreshLeft { get; set; }
    }

    /// <summary>
    /// Shared by TasksInfo, FuhaoduobaoRefreshTaskReward and FuhaoduobaoRefreshTasklist. progress
    /// and totalProgress are doubles, and state is an int code.
    /// </summary>
    public class TasksItem
    {
        public int taskId { get; set; }
        public string desc { get; set; }
        public double totalProgress { get; set; }
        public int snatchCount { get; set; }
        public int state { get; set; }
        public double progress { get; set; }
        public string todo { get; set; }
    }

    public class RefreshCost
    {
        public int count { get; set; }
        public string itemId { get; set; }
    }

    /// <summary>
    /// Carries snatchCount, totalSnatchCount and isFirstSnatch along with a fresh task list in one
    /// reply.
    /// </summary>
    public class FuhaoduobaoRefreshTaskReward
    {
        public int gameId { get; set; }
        public int userId { get; set; }
        public string action { get; set; }
        public int snatchCount { get; set; }
        public int totalSnatchCount { get; set; }
        public int isFirstSnatch { get; set; }
        public List<TasksItem> tasks { get; set; }
    }

    /// <summary>
    /// The only reply type here with an errMsg field. It also repeats RefreshCost and
    /// freeRefreshLeft from TasksInfo.
    /// </summary>
    public class FuhaoduobaoRefreshTasklist
    {
        public int gameId { get; set; }
        public int userId { get; set; }
        public string action { get; set; }
        public List<TasksItem> tasks { get; set; }
        public string errMsg { get; set; }
        public RefreshCost refreshCost { get; set; }
        public int freeRefreshLeft { get; set; }
    }

    /// <summary>
    /// Turntable reply that reuses FuhaoduobaoRewardItem and UsedSnatchRewardInfo from the full
    /// state.
    /// </summary>
    public class FuhaoduobaoTurntableReward
    {
        public int gameId { get; set; }
        public int userId { get; set; }
        public string action { get; set; }
        public int snatchCount { get; set; }
        public List<FuhaoduobaoRewardItem> rewards { get; set; }
        public int exmallRedPoint { get; set; }
        public UsedSnatchRewardInfo usedSnatchRewardInfo { get; set; }
    }

    /// <summary>
    /// Its rewards use FuhaoduobaoVideoTaskRewardItem, which lacks the exchangeCount and
    /// currentCount fields of FuhaoduobaoRewardItem.
    /// </summary>
    public class FuhaoduobaoVideoTaskReward
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
        public List<FuhaoduobaoVideoTaskRewardItem> rewards { get; set; }
    }

    public class FuhaoduobaoVideoTaskRewardItem
    {
        public string itemId { get; set; }
        public int count { get; set; }
        public string pic { get; set; }
        public string desc { get; set; }
    }

    /// <summary>
    /// Used-count tiers. Each UsedSnatchRewardsItem names a needSnatchCount threshold and an int
    /// rewardState.
    /// </summary>
    public class UsedSnatchRewardInfo
    {
        public int usedSnatchTotal { get; set; }
        public int usedSnatchShow { get; set; }
        public List<UsedSnatchRewardsItem> usedSnatchRewards { get; set; }
        public int snatchCount { get; set; }
    }

    public class UsedSnatchRewardsItem
    {
        public int count { get; set; }
        public string itemId { get; set; }
        public int needSnatchCount { get; set; }
        public int rewardState { get; set; }
        public string desc { get; set; }
    }

    /// <summary>
    /// Lifts the fields of UsedSnatchRewardInfo to the top level and adds a separate
    /// TicketRewardItem list.
    /// </summary>
    public class FuhaoduobaoTicketRewardInfo
    {
        public int gameId { get; set; }
        public int userId { get; set; }
        public string action { get; set; }
        public int usedSnatchTotal { get; set; }
        public int usedSnatchShow { get; set; }
        public List<UsedSnatchRewardsItem> usedSnatchRewards { get; set; }
        public int snatchCount { get; set; }
        public List<TicketRewardItem> rewards { get; set; }
    }

    public class TicketRewardItem
    {
        public int count { get; set; }
        public string itemId { get; set; }
        public int needSnatchCount { get; set; }
    }
}
