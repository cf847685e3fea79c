/*
 * Four BaseNetReadPackage subclasses for the turn plate, each adding only a typed result: times,
 * reward list, reward and send reward.
 */
using DDZ.UI;

namespace DDZ
{
	public class TurnPlateTimesPackage : BaseNetReadPackage
	{
		public TpTimesResult result { get; set; }
	}
	
	public class TurnPlateRewardListPackage : BaseNetReadPackage
	{
		public TpRewardsListResult result { get; set; }
	}
	
	public class TurnPlateRewardPackage : BaseNetReadPackage
	{
		public TpRewardResult result { get; set; }
	}
	
	public class TurnPlateSendRewardPackage : BaseNetReadPackage
	{
		public TpSendRewardResult result { get; set; }
	}
}
