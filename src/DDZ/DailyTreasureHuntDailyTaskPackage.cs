using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 每日任务列表协议
    /// </summary>
    public class DailyTreasureHuntDailyTaskPackage : BaseNetReadPackage
    {
        public DailyTreasureHuntDailyTaskPackageResult result { get; set; }
    }

    /// <summary>
    /// 每日任务列表结果
    /// </summary>
    public class DailyTreasureHuntDailyTaskPackageResult : BaseNetReadPackageResult
    {
        /// <summary>
        /// 每日任务列表
        /// </summary>
        public List<DailyTreasureHuntTaskInfo> tasks { get; set; }
    }

    /// <summary>
    /// 每日任务信息
    /// </summary>
    public class DailyTreasureHuntTaskInfo
    {
        /// <summary>
        /// A task entry, used by both the daily task list and each challenge stage.
        /// </summary>
        public int taskId { get; set; }
        public string desc { get; set; }
        public int state { get; set; }
        /// <summary>
        /// progress and totalProgress are long, so percentages should be computed in long or
        /// double. For example, 3 of 10 gives 30%.
        /// </summary>
        public long progress { get; set; }
        public long totalProgress { get; set; }
        /// <summary>
        /// Passed through as a string. The client does not interpret it here.
        /// </summary>
        public string todo { get; set; }

        public List<DailyTreasureHuntRewards> rewards { get; set; }
    }
}
