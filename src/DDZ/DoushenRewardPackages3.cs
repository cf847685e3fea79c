/*
 * Replies for task reward requests, single and all. The single result echoes taskId and subTaskId
 * with an int isOK flag, tying the returned items to one task row, while the all result carries
 * only the combined DoushenPopupsInfo list.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DoushenGetTaskSingleRewardPackage : BaseNetReadPackage
    {
        public DoushenGetTaskSingleRewardPackageResult result { get; set; }
    }

    public class DoushenGetTaskSingleRewardPackageResult
    {
        public int isOK { get; set; }
        public int taskId { get; set; }
        public int subTaskId { get; set; }
        public List<DoushenPopupsInfo> rewards;
    }

    public class DoushenGetTaskAllRewardPackage : BaseNetReadPackage
    {
        public DoushenGetTaskAllRewardPackageResult result { get; set; }
    }

    public class DoushenGetTaskAllRewardPackageResult
    {
        public List<DoushenPopupsInfo> rewards;
    }
}
