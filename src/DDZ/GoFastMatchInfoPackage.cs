/*
 * Holds the GoFast match info snapshot: user, room, match type, jackpot, round progress,
 * per-player info, revive info, four fixed seats, the round score and the minimum chip.
 * GoFastReviveInfo is declared here and reused by the round-end reply.
 */
using System.Collections.Generic;
using DDZ.Table;

namespace DDZ
{
    public class GoFastMatchInfoPackage : BaseNetReadPackage
    {
        public GoFastMatchInfoResult result;
    }

    public class GoFastMatchInfoResult
    {
        public int userId { get; set; }
        public int roomId { get; set; }
        public string matchType { get; set; }
        public long jackpot { get; set; }
        /// <summary>
        /// The total is named totalRound here but totalRounds in GoFastMatchRoundStartResult; keep
        /// each spelling where it is.
        /// </summary>
        public int currentRound { get; set; }
        public int totalRound { get; set; }
        /// <summary>
        /// GoFastPlayerInfo is also used by the match start, round end and game end replies.
        /// </summary>
        public List<GoFastPlayerInfo> playerInfos { get; set; }
        public GoFastReviveInfo reviveInfo { get; set; }
        /// <summary>
        /// Seats are four separate properties, not a list; code that handles every seat must touch
        /// seat1 through seat4 one by one, and a further seat would need a new property.
        /// </summary>
        public TableSeat seat1 { get; set; }
        public TableSeat seat2 { get; set; }
        public TableSeat seat3 { get; set; }
        public TableSeat seat4 { get; set; }
        public long roundScore { get; set; }
        public long minChip { get; set; }
    }

    /// <summary>
    /// Revive offer data, shared by the match info and round-end replies.
    /// </summary>
    public class GoFastReviveInfo
    {
        // -1 清空 大于0 复活价格
        public int price { get; set; }
        public string buyType { get; set; }
        public string productId { get; set; }
        public long count { get; set; }
        public int reviveHp { get; set; }
        public int countDown { get; set; }
        public long bonusChip { get; set; }
        /// <summary>
        /// Plain int count, separate from reviveHp.
        /// </summary>
        public int armourCount { get; set; }
    }
}
