/*
 * Holds reward entries and a LuckyIceFishShellFishInfo with a red point, an item id, a count and a
 * shellfishRewards list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class LuckyIceFishRecvShellPackage : BaseNetReadPackage
    {
        public LuckyIceFishRecvShellPackageResult result { get; set; }
    }

    public class LuckyIceFishRecvShellPackageResult
    {
        public List<LuckyIceFishRewardsInfo> rewards { get; set; }
        public LuckyIceFishShellFishInfo shellfishInfo { get; set; }
    }
}
