/*
 * Subclass of BaseNetReadPackage whose result carries a ScoreboardActivityScoreUpStoreResult.
 */
namespace DDZ
{
    public class ScoreboardActivityScoreUpStorePackage : BaseNetReadPackage
    {
        public ScoreboardActivityScoreUpStoreResult result { get; set; }
    }
}
