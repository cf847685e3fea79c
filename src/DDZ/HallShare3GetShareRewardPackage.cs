/*
 * Carries a GetShareRewardPackage, a point id with rewards and multiple, as the result.
 */
namespace DDZ
{
    public class HallShare3GetShareRewardPackage : BaseNetReadPackage
    {
        public GetShareRewardPackage result { get; set; }
    }

}
