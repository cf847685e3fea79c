/*
 * Declares nine BaseNetReadPackage subclasses for store replies, each adding only a typed result.
 * They cover store update data, charge return lists, pay method queries, free rewards, the Sfrd2
 * info, random and reward steps, opened box rewards and first purchase results.
 */
using DDZ.UI;

namespace DDZ
{
	public class StoreUpdatePackage : BaseNetReadPackage
	{
		public StoreUpdateData result { get; set; }
	}
	
	public class StoreChargeReturnListPackage : BaseNetReadPackage
	{
		public StoreChargeReturnListData result { get; set; }
	}
	
	public class StoreQueryPayMethodPackage : BaseNetReadPackage
	{
		public StoreQueryPayMethodData result { get; set; }
	}
	
	public class StoreFreeRewardPackage : BaseNetReadPackage
	{
		public StoreFreeRewardRewardResult result { get; set; }
	}
	
	/// <summary>
	/// This package's result type is StoreFreeReward2InfoResult, while the Sfrd2 random and reward
	/// packages use Store2-prefixed types.
	/// </summary>
	public class StoreSfrd2InfoPackage : BaseNetReadPackage
	{
		public StoreFreeReward2InfoResult result { get; set; }
	}
	
	public class StoreSfrd2RandomPackage : BaseNetReadPackage
	{
		public Store2RandomResult result { get; set; }
	}
	
	public class StoreSfrd2RewardPackage : BaseNetReadPackage
	{
		public Store2RewardResult result { get; set; }
	}
	
	public class OpenBoxRewardsPackage : BaseNetReadPackage
	{
		public OpenBoxRewardsResult result { get; set; }
	}
	
	public class FirstPurchasePackage : BaseNetReadPackage
	{
		public FirstPurchaseResult result { get; set; }
	}
}
