/*
 * Subclass of BaseNetReadPackage whose result carries a ScoreboardActivityEnterResult.
 */
namespace DDZ
{
    public class ScoreboardActivityEnterPackage : BaseNetReadPackage
    {
        public ScoreboardActivityEnterResult result { get; set; }
    }
}
