/*
 * Carries a LegendWishExchangeShopResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class LegendWishExchangeShopPackage : BaseNetReadPackage
    {
        public LegendWishExchangeShopResult result { get; set; }
    }
}
