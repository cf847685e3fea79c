/*
 * LingZuanGou activity state: availability and gift-claim status, a product with its price and
 * diamond rebate, remaining time, a selectable chip count, optional reward choices and a role id.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LingZuanGouMainResult
    {
        public string action { get; set; }
        public string errMsg { get; set; }
        public bool isOk { get; set; } /* 是否有指定活动*/
        public int giftState { get; set; } /* 礼包是否已领取 0 未领取 1 已领取*/
        /// <summary>
        /// buyTimes is a string, unlike the numeric fields around it, so it must be parsed before
        /// being compared or counted.
        /// </summary>
        public string buyTimes { get; set; }
        public string productId { get; set; }/* 活动产品ID */
        public int price { get; set; } /* 价格 */
        public long rebateDiamond { get; set; } /* 返钻点数 */
        public long leftTime { get; set; } /* 活动剩余时间*/
        public long chipCount { get; set; } /* 可选碎片数量*/
        public List<Rewards> optionalRewards { get; set; } /* 可选奖励*/
        public string roleId { get; set; } /* 角色ID */
    }
}
