/*
 * Response shape holding a message and a puzzle id.
 */
namespace DDZ
{
    public class PuzzleExchangeInfoPackage : BaseNetReadPackage
    {
        public PuzzleExchangeInfoResult result { get; set; }
    }

    public class PuzzleExchangeInfoResult
    {
        public string msg;
        public int puzzleId;
    }
}
