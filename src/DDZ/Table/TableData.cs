/*
 * Plain data classes for card-table messages, each holding values with no behaviour of its own.
 * The select-cards and discard-cards groups each follow a start, per-user and end pattern. Their
 * per-user messages carry a seatId plus the remaining hand and the moved cards as integer lists.
 * JiesuanEffectsInfo nests one coin-bonus entry and one win-streak entry, while XLBurstInfo
 * bundles a seat, a tile, a level and hint data from the UI namespace.
 */
using System.Collections.Generic;

namespace DDZ.Table
{
    #region 所有消息数据结构体定义

    // 明牌抢地主结束
    public class TableBrightIdentityEnd
    {
        /// <summary>
        /// Maps a string key to an int for each entry, while brightMultiple is a single separate
        /// multiplier.
        /// </summary>
        public Dictionary<string, int> identity { get; set; }
        public int brightMultiple { get; set; }
    }

    // 进入选牌
    public class TableSelectCardsStart
    {
        // 桌子状态
        public int tableState { get; set; }
        // 操作时间
        public int opTime { get; set; }
        // 选牌方向1顺时针，2逆时针
        public int direction { get; set; }
    }

    // 某人选牌中状态
    public class TableSelectCardsUser
    {
        public int cardsNum { get; set; }

        public List<int> outCards { get; set; }

        //剩余的手牌构造CMJT_TableMyCards
        public List<int> cards { get; set; }

        public int seatId { get; set; }
    }

    // 选牌结束
    public class TableSelectCardsEnd
    {
        // 推选后的该玩家的手牌数据表示
        public List<int> cards { get; set; }

        // 本方牌
        public List<int> myCardNote { get; set; }

        // 出牌牌型
        public List<int> outCards { get; set; }

        // 入牌牌型
        public List<int> inCards { get; set; }

        public List<int> saveCardsTip { get; set; }
    }

    // 第一轮定主-定份时间开始
    public class TableDiscardCardsStart
    {
        // 操作时间
        public int opTime { get; set; }
    }

    // 定主-定份状态下某人的状态
    public class TableDiscardCardsUser
    {
        //弃牌
        public List<int> dropCards { get; set; }
        //剩余的手牌构造CMJT_TableMyCards
        public List<int> cards { get; set; }
        //谁？
        public int seatId { get; set; }
    }

    public class TableDiscardCardsEnd
    {
        /// <summary>
        /// Nested list in which each inner list is its own group of card values, so the outer count
        /// is the number of groups.
        /// </summary>
        public List<List<int>> discardCards { get; set; }
    }

    // 金币加成
    public class EffectIncreaseCoin
    {
        /// <summary>
        /// These effect classes use public fields, unlike the message classes above, which use
        /// auto-properties.
        /// </summary>
        public string name;
        public string desc;
        public int incrPercent;
        public int second;
    }
    // 累连胜
    public class EffectContinueWin
    {
        public string name;
        public string desc;
    }
    public class JiesuanEffectsInfo
    {
        public EffectIncreaseCoin gold;
        public EffectContinueWin winStreak;
    }
    public class XLBurstInfo
    {
        public int seatId;
        public int tile;
        public int level;
        /// <summary>
        /// Jagged array, so each inner array may have its own length.
        /// </summary>
        public int[][] history;
        public List<UI.XLHintCardData> huInfo;
    }
    public class RecommendationInfo
    {
        public int tag;
        public List<int> pattern;
        public string name;
        public int multi;
    }
    public class RoleEffects
    {
        public string roleId { get; set; }
        public List<string> effects { get; set; }
    }

    #endregion
}
