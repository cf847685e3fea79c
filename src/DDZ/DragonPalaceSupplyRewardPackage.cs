/*
 * Supply pass state, read at package.result. It holds the pass type, the level with exp and
 * levelExp, the unlock state and unlock cost, and free and cost reward lists per level. Each level
 * entry pairs a level with its reward items and a state. The unlock preview holds normal and
 * advance lists.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DragonPalaceSupplyRewardPackage : BaseNetReadPackage
    {
        public DragonPalaceSupplyRewardPackageResult result { get; set; }
    }
    public class DragonPalaceSupplyRewardPackageResult
    {
        public string battle_pass_type { get; set; }
        public int level { get; set; }
        public int exp { get; set; }
        public int levelExp { get; set; }
        public int unlockState { get; set; }
        public UnlockRewardsShowForDragonPalaceSupply unlockRewardsShow;
        public List<DragonPalaceSupplyLevelRewardInfo> freeRewards;
        public List<DragonPalaceSupplyLevelRewardInfo> costRewards;
        public string unlockCost;
    }

    public class DragonPalaceSupplyLevelRewardInfo
    {
        public int level { get; set; }
        public List<DragonPalaceSupplyPopupsInfo> rewards;
        public int state { get; set; }
    }
    public class UnlockRewardsShowForDragonPalaceSupply
    {
        public List<DragonPalaceSupplyPopupsInfo> normal;
        public List<DragonPalaceSupplyPopupsInfo> advance;
    }
}
