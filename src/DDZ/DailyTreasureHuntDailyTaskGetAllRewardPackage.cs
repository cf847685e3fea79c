/*
 * Package and result for claiming all daily-task rewards at once; the result adds the list of
 * returned rewards to the common status fields.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 每日任务列表全部领取协议
    /// </summary>
    public class DailyTreasureHuntDailyTaskGetAllRewardPackage : BaseNetReadPackage
    {
        public DailyTreasureHuntDailyTaskGetAllRewardPackageResult result { get; set; }
    }
    
    /// <summary>
    /// 每日任务列表全部领取结果
    /// </summary>
    public class DailyTreasureHuntDailyTaskGetAllRewardPackageResult : BaseNetReadPackageResult
    {
        public List<DailyTreasureHuntRewards> rewards { get; set; }
    }
}
