/*
 * Wraps a balloon party store reward reply in its result.
 */
using DDZ;
using DDZ.UI;

    public class BalloonPartyStoreRewardPackage : BaseNetReadPackage
    {
        public BalloonPartyStoreReward result { get; set; }
    }
