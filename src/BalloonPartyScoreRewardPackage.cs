/*
 * Wraps a balloon party score reward reply in its result.
 */
using DDZ;
using DDZ.UI;

    public class BalloonPartyScoreRewardPackage : BaseNetReadPackage
    {
        public BalloonPartyScoreReward result { get; set; }
    }
