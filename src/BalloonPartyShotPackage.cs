/*
 * Wraps a balloon party shot reply in its result.
 */
using DDZ;
using DDZ.UI;

    public class BalloonPartyShotPackage : BaseNetReadPackage
    {
        public BalloonPartyShot result { get; set; }
    }
