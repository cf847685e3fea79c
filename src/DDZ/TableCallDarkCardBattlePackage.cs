/*
 * Read package for a settled battle at one table. It carries final chips per user, lists of winner
 * ids, win chips and win rates, suppress and normal counts, the card type, per-loser breakdowns,
 * role effects, and health points with their deltas.
 */
using System.Collections.Generic;
using DDZ.Table;

namespace DDZ
{
    public class TableCallDarkCardBattlePackage : BaseNetReadPackage
    {
        public TableCallDarkCardBattleResult result { get; set; }
    }

    /// <summary>
    /// The result type itself extends BaseNetReadPackage, so it also holds the inherited
    /// read-package members.
    /// </summary>
    public class TableCallDarkCardBattleResult : BaseNetReadPackage
    {
        public string action { get; set; }

        public int gameId { get; set; }

        public int roomId { get; set; }

        public long tableId { get; set; }

        public List<PlayerChipInfo> playersFinalChip { get; set; }

        public List<long> texiaoRates { get; set; }

        public List<int> winUserIds { get; set; }

        public List<long> winChips { get; set; }

        public List<long> winRates { get; set; }

        public int suppressCount { get; set; }

        public int normalCount { get; set; }

        public string cardType { get; set; }

        public List<LoseDetails> loseDetails { get; set; }

        public RoleEffects roleEffects { get; set; }

        public List<int> healthPoints { get; set; }

        public List<int> deltaHealthPoints { get; set; }
    }

    /// <summary>
    /// Pairs a userId with that user's final chips as a long.
    /// </summary>
    public class PlayerChipInfo
    {
        public int userId { get; set; }

        public long chips { get; set; }
    }

    /// <summary>
    /// One losing user's chip and rate lists, a suppressedCount, and two ints, reachLimit and
    /// goldenBell.
    /// </summary>
    public class LoseDetails
    {
        public int userId { get; set; }

        public List<long> chips { get; set; }

        public List<int> rates { get; set; }

        public int suppressedCount { get; set; }

        public int reachLimit { get; set; }

        public int goldenBell { get; set; }
    }
}
