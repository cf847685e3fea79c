/*
 * Carries a LegendWishLotteryResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class LegendWishLotteryPackage : BaseNetReadPackage
    {
        public LegendWishLotteryResult result { get; set; }
    }
}
