/*
 * Types the result as a wrapper around a single RewardItem list, which starts null.
 */
using DDZ.UI;
using System.Collections.Generic;

namespace DDZ
{
	public class SmallTargetRewardsPackage : BaseNetReadPackage
    {
        public SmallTargetRewards result { get; set; }
    }

	public class SmallTargetRewards
    {
        public List<RewardItem> rewards { get; set; }
    }
}
