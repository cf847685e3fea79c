/*
 * Box reward reply: the result returns the boxExp and boxLevelExp counters alongside the reward
 * items.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DoushenGetBoxRewardPackage : BaseNetReadPackage
    {
        public DoushenGetBoxRewardPackageResult result { get; set; }
    }

    public class DoushenGetBoxRewardPackageResult
    {
        public int boxExp { get; set; }
        public int boxLevelExp { get; set; }
        public List<DoushenPopupsInfo> rewards;
    }
}
