/*
 * Reply listing results for an ft table: a flat WinLosesResult list, a list of lists of the same
 * type, and player info entries, beside action, gameId, userId and a long tableId.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FtGetRoundsInfoPackage : BaseNetReadPackage
    {
        public FtGetRoundsInfoResult result { get; set; }
    }
    public class FtGetRoundsInfoResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
        public long tableId { get; set; }
        public List<WinLosesResult> results { get; set; }
        public List<List<WinLosesResult>> roundResults { get; set; }
        public List<RoundsPlayerInfo> playersInfo { get; set; }
    }
}
