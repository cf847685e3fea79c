/*
 * Carries a NewPlayerGuideRewardsResult as the result property of a BaseNetReadPackage.
 */
namespace DDZ
{
    public class NewPlayerGuideRewardsPackage : BaseNetReadPackage
    {
        public NewPlayerGuideRewardsResult result { get; set; }
    }
}
