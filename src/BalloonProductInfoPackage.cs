/*
 * Wraps a balloon product info reply in its result.
 */
using DDZ;
using DDZ.UI;

    public class BalloonProductInfoPackage : BaseNetReadPackage
    {
        public BalloonProductInfo result { get; set; }
    }
