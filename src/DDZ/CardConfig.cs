namespace DDZ
{
    /// <summary>
    /// These numbers are independent of CardGroupType; e.g. AAAB is 3 here, but 3 is THREE_CARD
    /// there, so converting needs a mapping, not a cast.
    /// </summary>
    public enum CARD_TYPE
    {
        A = 0,              // 单张 9
        AA = 1,             // 对子 9 9
        AAA = 2,            // 三张 9 9 9
        AAAB = 3,           // 三带1 9 9 9 8
        AAABB = 4,          // 三带2 9 9 9 8 8
        ABCDE = 5,          // 顺子 9 10 J Q K
        AAABBB = 6,         // 飞机 9 9 9 10 10 10
        AABBCC = 7,         // 连队 9 9 10 10 J J
        AAABBBCD = 8,       // 飞机带2张 9 9 9 10 10 10 7 8
        AAABBBCCDD = 9,     // 飞机带2对 9 9 9 10 10 10 7 7 8 8
        AAAABC = 10,        // 四带2 9 9 9 9 7 8
        AAAABBCC = 11,      // 四带2对 9 9 9 9 7 7 8 8
        AAAAPureLaize = 12, // 纯癞子炸 癞子 癞子 癞子 癞子
        AAAALaizi = 13,     // 癞子炸 5 癞子 癞子 癞子（无癞子）
        AAAANormal = 14,    // 正常炸 5 5 5 5
        AAAANormalLaizi = 15, // 正常炸带癞子  5 5 5 癞子(含一个癞子) 5 5 癞子 癞子(含两个癞子) 
        ROCKET = 16         // 火箭 大王+小王
    }

    /// <summary>
    /// Bomb kinds start at 0x15 (21), leaving 0x0D to 0x14 unused.
    /// </summary>
    public enum CardGroupType : ushort
    {
        ZERO = 0x00,
        SINGLE_CARD = 0x01,
        DOUBLE_CARD = 0x02,
        THREE_CARD = 0x03,
        THREE_WITH_ONE_SINGLE = 0x04,
        THREE_WITH_ONE_PAIR = 0x05,
        FOUR_WITH_TWO_SINGLE = 0x06,
        FOUR_WITH_TWO_PAIR = 0x07,
        SHUNZI_CARD = 0x08,
        LIANDUI_CARD = 0x09,
        AIRCRAFT_CARD = 0x0A,
        AIRCRAFT_SINGLE_CARD = 0x0B,
        AIRCRAFT_DOUBLE_CARD = 0x0C,
        BOMB_CARD = 0x15,
        SOFT_BOMB = 0x16,
        HARD_BOMB = 0x17,
        WILDCARD_BOMB = 0x18,
        PURE_WILDCARD_BOMB = 0x19,
        BOMB_TWO_CARD = 0x1A,
        BOMB_THREE_CARD = 0x1B,
        BOMB_FOUR_CARD = 0x1C,
        BOMB_FIVE_CARD = 0x1D,
        /// <summary>
        /// ROCKET is 0x63 (99) and NULL is 0x64 (100), so WANG_BOMB_2 is 101 and WANG_BOMB_3 is
        /// 102.
        /// </summary>
        ROCKET = 0x63,
        WANG_BOMB_2 = 0x64 + 1,
        WANG_BOMB_3 = 0x64 + 2,
        NULL = 0x64,
    };

    /// <summary>
    /// Same names as CardGroupType, but 0x06 to 0x0C are ordered differently, e.g. SHUNZI_CARD is
    /// 0x0C here and 0x08 there; SOFT_BOMB through PURE_WILDCARD_BOMB have no counterpart here.
    /// </summary>
    public enum CardGroupTypeGo : ushort
    {
        ZERO = 0x00,
        SINGLE_CARD = 0x01,               // 单牌
        DOUBLE_CARD = 0x02,               // 对牌
        THREE_CARD = 0x03,               // 单三
        THREE_WITH_ONE_SINGLE = 0x04,               // 三带一
        THREE_WITH_ONE_PAIR = 0x05,               // 三带二
        AIRCRAFT_SINGLE_CARD = 0x06,               // 飞机带单
        AIRCRAFT_DOUBLE_CARD = 0x07,               // 飞机带双
        AIRCRAFT_CARD = 0x08,               // 飞机
        FOUR_WITH_TWO_SINGLE = 0x09,               // 四带二
        FOUR_WITH_TWO_PAIR = 0x0A,               // 四带二对子
        LIANDUI_CARD = 0x0B,               // 连对
        SHUNZI_CARD = 0x0C,               // 顺子
        BOMB_CARD = 0x15,               // 炸弹
        BOMB_TWO_CARD = 0x1A,               // 一套牌
        BOMB_THREE_CARD = 0x1B,               // 两套牌
        BOMB_FOUR_CARD = 0x1C,               // 三套牌
        BOMB_FIVE_CARD = 0x1D,               // 四套牌
        ROCKET = 0x63,               // 火箭
        WANG_BOMB_2 = 0x64 + 1,               // 王炸1+1
        WANG_BOMB_3 = 0x64 + 2,               // 王炸2+1
        NULL = 0x64,
    };
}
