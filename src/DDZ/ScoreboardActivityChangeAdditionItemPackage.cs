/*
 * Subclass of BaseNetReadPackage whose result carries a
 * ScoreboardActivityChangeAdditionItemResult.
 */
namespace DDZ
{
    public class ScoreboardActivityChangeAdditionItemPackage : BaseNetReadPackage
    {
        public ScoreboardActivityChangeAdditionItemResult result{ get; set; }
    }
}
