/*
 * Response shape holding a list of integer ids and a list of Reward objects.
 */
using System.Collections.Generic;
using DDZ.UI;
namespace DDZ
{
    public class PuzzleJiesuanInfoPackage : BaseNetReadPackage
    {
        public PuzzleJiesuanInfoResult result { get; set; }
    }

    public class PuzzleJiesuanInfoResult
    {
        public List<int> ids;
        public List<Reward> rewards;
    }
}
