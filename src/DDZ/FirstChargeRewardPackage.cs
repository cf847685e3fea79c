/*
 * Carries a FirstChargeRewardResult in its result, on top of BaseNetReadPackage.
 */
namespace DDZ
{
    public class FirstChargeRewardPackage : BaseNetReadPackage
    {
        public FirstChargeRewardResult result { get; set; }
    }
}
