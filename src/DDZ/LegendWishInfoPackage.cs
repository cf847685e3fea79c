/*
 * Carries a LegendWishInfoResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class LegendWishInfoPackage : BaseNetReadPackage
    {
        public LegendWishInfoResult result { get; set; }
    }
}
