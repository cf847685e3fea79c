/*
 * Draw result for the cumulative-recharge gift box, extending the common result with draw count,
 * reward index, big-reward flag and reward item.
 */
using UnityEngine;

namespace DDZ
{
    public class CumulativeRechargeGachaResult : BaseNetReadPackageResult
    {
        public string giftBoxId { get; set; }
        public int drawChanceCount { get; set; }
        public int rewardIndex { get; set; }
        public bool isBigReward { get; set; }
        
        public CumulativeRechargeBigRewardItem reward { get; set; }
    }
}
