/*
 * Data for viewing the treasure hunt draw: the package's result holds the ticket count, the list
 * of draw rewards and a DailyTreasureHuntGachaTaskInfo with the draw task's state, progress and
 * reward preview. DailyTreasureHuntRewards is the reward shape shared by the other treasure hunt
 * results.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 查看数据协议
    /// </summary>
    public class DailyTreasureHuntGachaPackage : BaseNetReadPackage
    {
        public DailyTreasureHuntGachaPackageResult result { get; set; }
    }

    /// <summary>
    /// 查看数据结果
    /// </summary>
    public class DailyTreasureHuntGachaPackageResult : BaseNetReadPackageResult
    {
        /// <summary>
        /// 4倍抽奖券数量
        /// </summary>
        public int ticketCount { get; set; }

        /// <summary>
        /// 抽奖奖励列表
        /// </summary>
        public List<DailyTreasureHuntGachaRewards> gachaRewards { get; set; }

        /// <summary>
        /// Draw task block; unlike DailyTreasureHuntTaskInfo, its progress is an int and it has no
        /// total, id or description.
        /// </summary>
        public DailyTreasureHuntGachaTaskInfo gachaTaskInfo { get; set; }
    }

    public class DailyTreasureHuntGachaTaskInfo
    {
        /// <summary>
        /// 任务状态
        /// </summary>
        public int state { get; set; }

        /// <summary>
        /// 任务进度
        /// </summary>
        public int progress { get; set; }

        /// <summary>
        /// 任务奖励列表
        /// </summary>
        public List<DailyTreasureHuntRewards> showRewards { get; set; }
    }

    public class DailyTreasureHuntRewards
    {
        public string itemId { get; set; }
        public long count { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
    }

    /// <summary>
    /// Same four fields as DailyTreasureHuntRewards plus rarity, but declared separately rather
    /// than derived, so the two types share no base and can't be assigned to each other.
    /// </summary>
    public class DailyTreasureHuntGachaRewards
    {
        public string itemId { get; set; }
        public long count { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        /// <summary>
        /// 稀有度，0不是稀有，1是稀有
        /// </summary>
        public int rarity { get; set; }
    }
}
