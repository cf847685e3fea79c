/*
 * Response for claiming all dragon palace task rewards at once. The data sits at
 * package.result.result and holds isOK, the updated ticket count and the rewards.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DragonPalaceGetTaskAllRewardPackage : BaseNetReadPackage
    {
        public DragonPalaceGetTaskAllRewardPackageResult result { get; set; }
    }

    public class DragonPalaceGetTaskAllRewardPackageResult : BaseNetReadPackage
    {
        public DragonPalaceGetTaskAllRewardResult result { get; set; }
    }

    public class DragonPalaceGetTaskAllRewardResult
    {
        public int isOK { get; set; }
        public int ticketCount { get; set; }
        public List<DragonPalacePopupsInfo> rewards { get; set; }
    }
}
