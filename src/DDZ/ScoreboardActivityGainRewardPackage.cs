/*
 * Subclass of BaseNetReadPackage whose result carries a ScoreboardActivityGainRewardResult.
 */
namespace DDZ
{
    public class ScoreboardActivityGainRewardPackage : BaseNetReadPackage
    {
        public ScoreboardActivityGainRewardResult result { get; set; }
    }
}
