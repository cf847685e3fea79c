/*
 * Read package that gives, for each entry, the hand cards left and the cards played at game over
 * for one table.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class TableCallDarkCardGameOverCardsPackage : BaseNetReadPackage
    {
        public DarkCardGameOverCardsInfo result { get; set; }
    }

    public class DarkCardGameOverCardsInfo
    {
        public long roomId { get; set; }

        public long tableId { get; set; }

        /// <summary>
        /// Keyed by string; each value holds two int card lists.
        /// </summary>
        public Dictionary<string, DarkCardGameOverHandCards> gameOverHandCards { get; set; }
    }

    public class DarkCardGameOverHandCards
    {
        //玩家剩余手牌
        public List<int> leftCards { get; set; }

        //真实离桌玩家打出来的牌
        public List<int> outCards { get; set; }
    }
}
