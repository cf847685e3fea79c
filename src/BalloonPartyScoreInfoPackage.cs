/*
 * Wraps a balloon party score info reply in its result.
 */
using DDZ;
using DDZ.UI;

    public class BalloonPartyScoreInfoPackage : BaseNetReadPackage
    {
        public BalloonPartyScoreInfo result {  get; set; }
    }
