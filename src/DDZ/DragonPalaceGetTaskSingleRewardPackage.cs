/*
 * Response for claiming one dragon palace task reward, read at package.result.result. It echoes
 * taskId and subTaskId, which match DragonPalaceTaskInfo, and adds the ticket count and rewards.
 */
using System.Collections.Generic;
namespace DDZ
{
    public class DragonPalaceGetTaskSingleRewardPackage : BaseNetReadPackage
    {
        public DragonPalaceGetTaskSingleRewardPackageResult result { get; set; }
    }

    public class DragonPalaceGetTaskSingleRewardPackageResult : BaseNetReadPackage
    {
        public DragonPalaceGetTaskSingleRewardResult result { get; set; }
    }

    public class DragonPalaceGetTaskSingleRewardResult
    {
        public int isOK { get; set; }
        public int taskId { get; set; }
        public int subTaskId { get; set; }
        public int ticketCount { get; set; }
        public List<DragonPalacePopupsInfo> rewards { get; set; }
    }
}
