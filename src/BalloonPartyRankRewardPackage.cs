/*
 * Wraps a balloon party rank reward reply in its result.
 */
using DDZ;
using DDZ.UI;

    public class BalloonPartyRankRewardPackage : BaseNetReadPackage
    {
        public BalloonPartyRankReward result { get; set; }    
    }
