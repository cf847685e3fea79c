/*
 * Subclass of BaseNetReadPackage whose result carries a ScoreboardActivityRankInfoResult.
 */
namespace DDZ
{
    public class ScoreboardActivityRankInfoPackage : BaseNetReadPackage
    {
        public ScoreboardActivityRankInfoResult result { get; set; }
    }
}
