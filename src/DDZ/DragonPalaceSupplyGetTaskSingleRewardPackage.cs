/*
 * Response to claiming one supply pass task reward, holding the pass type and the granted reward
 * items at package.result.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DragonPalaceSupplyGetTaskSingleRewardPackage : BaseNetReadPackage
    {
        public DragonPalaceSupplyGetTaskSingleRewardPackageResult result { get; set; }
    }

    public class DragonPalaceSupplyGetTaskSingleRewardPackageResult
    {
        public string battle_pass_type { get; set; }
        public List<DragonPalaceSupplyPopupsInfo> rewards;
    }
}
