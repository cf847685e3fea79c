/*
 * Holds the GoFast round-start reply: user, room, match type, current and total rounds, tips and
 * the round score.
 */
namespace DDZ
{
    public class GoFastMatchRoundStartPackage : BaseNetReadPackage
    {
        public GoFastMatchRoundStartResult result;
    }

    public class GoFastMatchRoundStartResult
    {
        public int userId { get; set; }
        public int roomId { get; set; }
        public string matchType { get; set; }
        public int currentRound { get; set; }
        /// <summary>
        /// Spelled totalRounds here, unlike totalRound in GoFastMatchInfoResult.
        /// </summary>
        public int totalRounds { get; set; }
        public string tips { get; set; }
        public long roundScore { get; set; }
    }
}
