/*
 * Carries a LegendWishFirstRewardResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class LegendWishFirstRewardPackage : BaseNetReadPackage
    {
        public LegendWishFirstRewardResult result { get; set; }
    }
}
