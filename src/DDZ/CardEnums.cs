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
}
