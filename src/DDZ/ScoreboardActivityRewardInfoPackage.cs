/*
 * Subclass of BaseNetReadPackage whose result carries a ScoreboardActivityRewardInfoResult.
 */
namespace DDZ
{
    public class ScoreboardActivityRewardInfoPackage : BaseNetReadPackage
    {
        public ScoreboardActivityRewardInfoResult result { get; set; }
    }
}
