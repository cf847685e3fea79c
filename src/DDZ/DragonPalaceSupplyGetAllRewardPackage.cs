/*
 * Response to claiming all supply pass rewards: the pass type and the granted items, read directly
 * from package.result.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DragonPalaceSupplyGetAllRewardPackage : BaseNetReadPackage
    {
        public DragonPalaceSupplyGetAllRewardPackageResult result { get; set; }
    }
    public class DragonPalaceSupplyGetAllRewardPackageResult
    {
        public string battle_pass_type { get; set; }
        public List<DragonPalaceSupplyPopupsInfo> rewards;
    }
}
