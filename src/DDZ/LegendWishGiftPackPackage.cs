/*
 * Carries a LegendWishGiftPackResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class LegendWishGiftPackPackage : BaseNetReadPackage
    {
        public LegendWishGiftPackResult result { get; set; }
    }
}
