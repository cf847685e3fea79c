/*
 * Response to claiming all supply pass task rewards: the pass type and the granted reward items,
 * read from package.result.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DragonPalaceSupplyGetTaskAllRewardPackage : BaseNetReadPackage
    {
        public DragonPalaceSupplyGetTaskAllRewardPackageResult result { get; set; }
    }
    public class DragonPalaceSupplyGetTaskAllRewardPackageResult 
    {
        public string battle_pass_type { get; set; }
        public List<DragonPalaceSupplyPopupsInfo> rewards;
    }
}
