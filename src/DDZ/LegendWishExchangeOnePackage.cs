/*
 * Carries a LegendWishExchangeOneResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class LegendWishExchangeOnePackage : BaseNetReadPackage
    {
        public LegendWishExchangeOneResult result { get; set; }
    }
}
