/*
 * Response to claiming a single supply pass reward. It echoes the requested level and flag
 * alongside the pass type and the granted rewards.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DragonPalaceSupplyGetSingleRewardPackage : BaseNetReadPackage
    {
        public DragonPalaceSupplyGetSingleRewardPackageResult result { get; set; }
    }

    public class DragonPalaceSupplyGetSingleRewardPackageResult
    {
        public string battle_pass_type { get; set; }
        public string flag { get; set; }
        public int level { get; set; }
        public List<DragonPalaceSupplyPopupsInfo> rewards;
    }
}
