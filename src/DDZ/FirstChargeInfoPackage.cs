/*
 * Carries a FirstChargeInfoResult in its result, on top of BaseNetReadPackage.
 */
namespace DDZ
{
    public class FirstChargeInfoPackage : BaseNetReadPackage
    {
        public FirstChargeInfoResult result { get; set; }
    }
}
