/*
 * Defines the main result classes and the shared LuckyIceFishRewardsInfo entry: an item id with a
 * long count, a type string and an index. That entry is used by the gacha, shell, store and
 * free-store results too. The result nests fee costs, a reward table whose rows have normal and
 * high reward lists, shellfish info whose reward wrapper adds exp and recv, and a wordStat list.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LuckyIceFishRewardPackage : BaseNetReadPackage
    {
        public LuckyIceFishRewardPackageResult result { get; set; }
    }

    public class LuckyIceFishRewardPackageResult
    {
        public int newbie { get; set; }
        public int freeNetRedP { get; set; }
        public LuckyIceFishRewardFeeCost feeInfo { get; set; }
        public List<LuckyIceFishRewardTable> rewardTable { get; set; }
        public LuckyIceFishShellFishInfo shellfishInfo { get; set; }
        public List<int> wordStat { get; set; }
    }

    public class LuckyIceFishRewardFeeCost
    {
        public int count { get; set; }
        public string itemId { get; set;}
        public int cost { get;  set;}
        /// <summary>
        /// cost and highCost sit side by side, just as rewards and highRewards do in each table
        /// row.
        /// </summary>
        public int highCost { get; set; } 
    }
    
    public class LuckyIceFishRewardTable
    {
        public string itemId { get; set; }
        /// <summary>
        /// A row count is an int, while each reward entry count is a long.
        /// </summary>
        public int count { get; set;}
        public List<LuckyIceFishRewardsInfo> rewards { get; set; }
        public List<LuckyIceFishRewardsInfo> highRewards { get; set; }
    }

    public class LuckyIceFishRewardsInfo
    {
        public string itemId { get; set; }
        public long count { get; set; }
        public string type { get; set; }
        public int index { get; set; }
    }

    public class LuckyIceFishShellFishInfo
    {
        public int redPoint { get; set; }
        public string itemId { get; set; }
        public int count { get; set;}
        public List<LuckyIceFishShellRewardsInfo> shellfishRewards { get; set; }
    }
    
    public class LuckyIceFishShellRewardsInfo
    {
        public LuckyIceFishRewardsInfo rewards { get; set; }
        public int exp { get; set; }
        public int recv { get; set; }
    }
}
