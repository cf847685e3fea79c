using UnityEngine;

namespace DDZ
{


    //返回上一步的方式
    public enum BackStepForwardType
    {
        /// <summary>
        /// Values are explicit, so do not renumber these when reordering members.
        /// </summary>
        SelectCancle = 0,
        Drag = 1,
    }

    //姿态改变方式
    public enum StateForwardType
    {
        Canju,
        ChangHe,
    }

    /// <summary>
    /// 家层
    /// </summary>
    public enum TableLayerType
    {
        Base,
        DragCard,
        AddCard,
    }

    /// <summary>
    /// 牌型
    /// </summary>
    public enum CardGroupType
    {
        /// <summary>
        /// NULL maps to -1 when sent to the server, and it is also what an unknown server code maps
        /// back to.
        /// </summary>
        NULL = 0,
        SINGLE_CARD = 1, //单牌
        DOUBLE_CARD = 2, //对牌
        THREE_CARD = 3,//三张
        THREE_WITH_ONE_SINGLE = 4,//三带一
        THREE_WITH_ONE_PAIR = 5,//三带二
        FOUR_WITH_TWO_SINGLE = 11,//四带二
        FOUR_WITH_TWO_PAIR = 12,//四带对
        AIRCRAFT_CARD = 8,//飞机
        AIRCRAFT_SINGLE_CARD = 9,//飞机带单牌
        AIRCRAFT_DOUBLE_CARD = 10,//飞机带对牌
        LIANDUI_CARD = 7,//连对
        SHUNZI_CARD = 6,//顺子
        BOMB_CARD = 13,//炸弹
        ROCKET = 14,//王炸
        /// <summary>
        /// Values 15 to 18 and 25 to 28 have no server code of their own;
        /// GetServerTypeFromCardGroupType sends all of them as CARD_TYPE_ZHADAN.
        /// </summary>
        SOFT_BOMB = 15,//软炸弹
        HARD_BOMB = 16, //硬炸弹      
        WILDCARD_BOMB = 17, //软变硬炸弹
        PURE_WILDCARD_BOMB = 18, //炸弹赖子

        /// <summary>
        /// Values 19 to 24 are skipped here, so these sized bombs start at 25.
        /// </summary>
        BOMB_TWO_CARD = 25, //2张炸弹
        BOMB_THREE_CARD = 26, //3张炸弹
        BOMB_FOUR_CARD = 27, //4张炸弹
        BOMB_FIVE_CARD = 28, //5张炸弹
    }

    /// <summary>
    /// 跑得快牌型
    /// </summary>
    public enum CardGroupTypePDK
    {
        NULL = 0,
        SINGLE_CARD = 1,//单牌
        DOUBLE_CARD = 2,//对牌
        SANZHANG = 3,//三条（三张）
        SANDAI1 = 4,//三带一
        SANDAI2 = 5,//三代二
        DANSHUN = 6,//单顺
        SHUANGSHUN = 7,//双顺
        SANSHUN = 8,//三顺
        FEIJIDAI1 = 9,//飞机带1
        FEIJIDAI2 = 10,//飞机带对子
        SIDAI2DAN = 11,//四带2单
        SIDAI2DUI = 12,//四带2对子
        ZHADAN = 13,//炸弹
        HUOJIAN = 14,//王炸
    }

    /// <summary>
    /// 牌型
    /// </summary>
    public enum CardGroupTypeGo
    {
        NULL = 0,
        SINGLE_CARD = 1, //单牌
        DOUBLE_CARD = 2, //对牌
        THREE_CARD = 3,//三张
        THREE_WITH_ONE_SINGLE = 4,//三带一
        THREE_WITH_ONE_PAIR = 5,//三带二
        FOUR_WITH_TWO_SINGLE = 11,//四带二
        FOUR_WITH_TWO_PAIR = 12,//四带对
        AIRCRAFT_CARD = 8,//飞机
        AIRCRAFT_SINGLE_CARD = 9,//飞机带单牌
        AIRCRAFT_DOUBLE_CARD = 10,//飞机带对牌
        LIANDUI_CARD = 7,//连对
        SHUNZI_CARD = 6,//顺子
        BOMB_CARD = 13,//炸弹
        ROCKET = 14,//王炸

        BOMB_TWO_CARD = 25, //2张炸弹
        BOMB_THREE_CARD = 26, //3张炸弹
        BOMB_FOUR_CARD = 27, //4张炸弹
        BOMB_FIVE_CARD = 28, //5张炸弹

        /// <summary>
        /// Chained bomb values 15 to 24 have no case in
        /// GetServerTypeFromCardGroupType(CardGroupTypeGo), so they map to -1. Value 21 is not used
        /// in this enum.
        /// </summary>
        BOMB_SILIANZHA = 15, //4连炸
        BOMB_BAXINGERLIANZHA =16, //81 82连炸
        BOMB_LIUXINGSANLIANZHA = 17, //63 63 63连炸
        BOMB_WULIANZHA = 18, //5连炸
        BOMB_WUXINGSILIANZHA = 19, //4 5 5 5 5连炸
        BOMB_QIXINGSANLIANZHA = 20, //3 7 7 7连炸
        BOMB_LIUXINGSILIANZHA = 22, //4 6 6 6 6连炸
        BOMB_BAXINGSANLIANZHA = 23, //3 8 8 8连炸
        BOMB_WUXINGWULIANZHA = 24, //5 5 5 5 5连炸

    }


    /// <summary>
    /// 跑得快牌型
    /// </summary>
    public enum CardGroupTypePDKGo
    {
        NULL = 0,
        SINGLE_CARD = 1,//单牌
        DOUBLE_CARD = 2,//对牌
        SANZHANG = 3,//三条（三张）
        SANDAI1 = 4,//三带一
        SANDAI2 = 5,//三代二
        DANSHUN = 6,//单顺
        SHUANGSHUN = 7,//双顺
        SANSHUN = 8,//三顺
        FEIJIDAI1 = 9,//飞机带1
        FEIJIDAI2 = 10,//飞机带对子
        SIDAI2DAN = 11,//四带2单
        SIDAI2DUI = 12,//四带2对子
        ZHADAN = 13,//炸弹
        HUOJIAN = 14,//王炸
    }

    /// <summary>
    /// 经典斗地主出牌类型（服务端牌型编号）
    /// </summary>
    public enum poker_type
    {
        REQ_TYPE_DAN = 1,//单张
        REQ_TYPE_DUI = 2,//对子
        REQ_TYPE_SANZHANG = 3,//三张
        REQ_TYPE_SANDAI_1 = 4,//三带一
        REQ_TYPE_SANDAI_2 = 5,//三带二
        REQ_TYPE_DANSHUNZI = 6,//单顺
        REQ_TYPE_SHUANGSHUNZI = 7,//双顺
        REQ_TYPE_SANSHUNZI = 8,//三顺
        REQ_TYPE_FEIJIDAI_D = 9,//飞机带单
        REQ_TYPE_FEIJIDAI_DUI = 10,//飞机带对
        REQ_TYPE_SIDAI_2DAN = 11,//四带二单
        REQ_TYPE_SIDAI_2DUI = 12,//四带二对
        REQ_TYPE_ZHADAN = 13,//炸弹
        REQ_TYPE_HUOJIAN = 14,//火箭
    }

    /// <summary>
    /// 干瞪眼出牌类型，编号同 poker_type
    /// </summary>
    public enum UORuleType
    {
        S1 = 1,//单张
        S2 = 2,//对子
        S3 = 3,//三张
        S3D1 = 4,//三带一
        S3D2 = 5,//三带二
        SD = 6,//单顺
        SD2 = 7,//双顺
        S33 = 8,//三顺
        S34 = 9,//飞机带单
        S334 = 10,//飞机带对
        S411 = 11,//四带二单
        S422 = 12,//四带二对
        S4 = 13,//炸弹
        B = 14,//王炸
    }

    /// <summary>
    /// 掼蛋出牌类型
    /// </summary>
    public enum EDdzCardType
    {
        DAN = 1,//单张
        DUIZI = 2,//对子
        SANZHANG = 3,//三张
        SANDAI2 = 5,//三带一对
        DANSHUN = 6,//单顺
        SHUANGSHUN = 7,//双顺
        SANSHUN = 8,//三顺
    }

    /// <summary>
    /// 牌型编号，与服务端牌型一致
    /// </summary>
    public enum CardPatternType
    {
        Single = 1,//单张
        SandaiOne = 4,//三带一
        SandaiTwo = 5,//三带二
        Streak = 6,//顺子
        FeijiSan = 9,//飞机带单
        FeijiTwo = 10,//飞机带对
        SidaiTwo = 11,//四带二
        SidaiTwoPair = 12,//四带两对
        Bomb = 13,//炸弹
        Rocket = 14,//王炸
        AllWild = 15,//全癞子
    }

    /// <summary>
    /// 掼蛋牌的排序值：小王 15，大王 16
    /// </summary>
    public enum CardAttribute
    {
        BIG_JOKER_15 = 15,
        LITTLE_JOKER_16 = 16,
    }

    /// <summary>
    /// 干瞪眼牌型常量，编号同 poker_type
    /// </summary>
    public static class CardDefine
    {
        public const int CardTypeSingle = 1;//单张
        public const int CardTypeDouble = 2;//对子
        public const int CardTypeThree = 3;//三张
        public const int CardTypeThree1 = 4;//三带一
        public const int CardTypeThree1Dui = 5;//三带一对
        public const int CardTypeDanShun5 = 6;//单顺
        public const int CardTypeShuangShun6 = 7;//双顺
        public const int CardTypeSanShun = 8;//三顺
        public const int CardTypeFeijiWithTwoCards = 9;//飞机带单
        public const int CardTypeFeijiWithTwoDui = 10;//飞机带对
        public const int CardTypeFourWithTow = 11;//四带二
        public const int CardTypeFourWithDui = 12;//四带两对
        public const int CardTypeBomb = 13;//炸弹
        public const int CardTypeThree2 = 16;//三张2
    }

    /// <summary>
    /// 炸弹类型编号，同各玩法 GetBombType 的返回值
    /// </summary>
    public static class BombType
    {
        public const int BADAO = 1;//四张炸弹
        public const int WANZHA = 2;//王炸
        public const int SAN_WANG = 3;//五张炸弹
        public const int Combo_BOMB_2 = 4;//2连炸
        public const int Combo_BOMB_3 = 9;//3连炸
        public const int Combo_BOMB_4 = 15;//4连炸
        public const int Combo_BOMB_5 = 18;//5连炸
    }

    /// <summary>
    /// 出牌类型编号（服务端牌型）
    /// </summary>
    public enum DDZCardType
    {
        ShunZi = 6,//顺子
        Liandui = 7,//连对（掼蛋木板）
        PlaneZero = 8,//飞机不带
        Wangzha = 8,//掼蛋钢板
        PlaneOne = 9,//飞机带单
        PlaneTwo = 10,//飞机带对
        Zhadan = 13,//炸弹
        TianWang = 14,//天王炸
        TonghuaShun = 15,//同花顺
    }
}
