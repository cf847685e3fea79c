/*
 * Two BaseNetReadPackage subclasses whose result is typed as StoreIOSSubInfoResult or
 * StoreIOSSubRewardsResult.
 */
using DDZ.UI;

namespace DDZ
{
	public class StoreIOSSubInfoPackage : BaseNetReadPackage
    {
        public StoreIOSSubInfoResult result { get; set; }
    }

	public class StoreIOSSubRewardsPackage : BaseNetReadPackage
    {
        public StoreIOSSubRewardsResult result { get; set; }
    }
}
