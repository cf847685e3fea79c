/*
 * Exchange shop listing: the user's lucky item id and int count, plus one
 * LegendWishExchangeShopProduct per entry. Each product pairs a needCount price with a purchase
 * limit, a remaining count and the isHave and canExchange flags that decide how it is shown.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LegendWishExchangeShopResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string msg { get; set; }
        
        public string luckyItemId { get; set; }
        public int luckyItemCount { get; set; }
        
        public List<LegendWishExchangeShopProduct> products { get; set; }
    }

    public class LegendWishExchangeShopProduct
    {
        public int id { get; set; }
        public string name { get; set; }
        public int needCount { get; set; } /*消耗的四叶草数量*/
        public int buyLimit { get; set; } /* 购买次数上限：默认3次*/
        public int remain { get; set; } /*剩余数量：在上限内：用户点击兑换再刷新，如果是上限外：剩余数量统一为0*/
        /// <summary>
        /// Each product grants rewardsCount of the single item rewardsItemId; the granted count is
        /// long while needCount is int.
        /// </summary>
        public string rewardsItemId { get; set; }
        public long rewardsCount { get; set; }
        public bool isHave { get; set; } /*是否已拥有：如果是true，不展示档位与价格，不解锁*/
        public bool canExchange { get; set; } /*是否可兑换：购买次数未满时才展示档位与价格，并支持解锁。*/
    }
}
