/*
 * Types the result as StartupFundResult, which bundles a reward list, fund details and an error
 * message.
 */
using DDZ.UI;
using System.Collections.Generic;

namespace DDZ
{
	public class StartupPackage : BaseNetReadPackage
    {
        public StartupFundResult result { get; set; }
    }

	public class StartupFundResult
    {
        public List<RewardItem> rewards { get; set; }
        public StartupFundInfo data { get; set; }
        public string errMsg { get; set; }
    }

	public class StartupFundInfo
    {
        public int isExtra { get; set; }
        /// <summary>
        /// amount is a long and bonusMulti a double, while the counts are ints. isExtra is an int
        /// flag that reads as 0 when unset.
        /// </summary>
        public long amount { get; set; }
        public double bonusMulti { get; set; }
        public int vipCount { get; set; }
        public int totalCount { get; set; }
        public int currentCount { get; set; }
    }
}
