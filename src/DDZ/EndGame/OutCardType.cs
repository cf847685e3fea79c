using UnityEngine;

namespace DDZ.EndGame
{
    public enum OutCardType
    {
        /*已处理，和客户端一致*/
        CARD_TYPE_NULL = 0, //无牌
        /// <summary>
        /// Values are set by hand because they must agree with the client's card-type numbers, so
        /// none can be renumbered.
        /// </summary>
        CARD_TYPE_DANPAI = 1, //单牌
        CARD_TYPE_DUIZI = 2, //对子
        CARD_TYPE_SANZHANG = 3, //三张牌
        CARD_TYPE_SANDAI1 = 4, //三带一
        CARD_TYPE_SANDAI2 = 5,  //三带二
        CARD_TYPE_DANSHUN = 6,  //顺子
        CARD_TYPE_SHUANGSHUN = 7, //连对:两张以上的牌，牌值相连，且点数至少为二
        CARD_TYPE_SANSHUN = 8, //飞机(不带):三张以上牌值相连的牌，且点数至少为三
        CARD_TYPE_FEIJIDAI1 = 9, //飞机带两张单牌
        CARD_TYPE_FEIJIDAI2 = 10,//飞机带两张对子
        CARD_TYPE_SIDAI2DAN = 11, //四带二(算不带，炸弹同四代二，特殊处理)
        CARD_TYPE_SIDAI2DUI = 12, //四带两对
        CARD_TYPE_ZHADAN = 13, //炸弹
        CARD_TYPE_HUOJIAN = 14, //火箭

        /// <summary>
        /// ALL sits after every real type, so it stands for no single card type.
        /// </summary>
        CARD_TYPE_ALL = 15, //所有牌    
    };
}
