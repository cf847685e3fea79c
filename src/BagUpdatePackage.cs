/*
 * Wraps a bag update reply in a BagUpdateResult result.
 */
using DDZ;
using DDZ.UI;



    public class BagUpdatePackage : BaseNetReadPackage
    {
        public BagUpdateResult result { get; set; }
    }
