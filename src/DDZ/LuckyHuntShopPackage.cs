/*
 * LuckyHuntShopPackage carries a LuckyHuntShopResult whose products list holds PropItem entries.
 * Each PropItem bundles string price data, StorePrams clientParams and a list of PropInfo items
 * with count and levelType.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LuckyHuntShopPackage : BaseNetReadPackage
    {
        public LuckyHuntShopResult result { get; set; }
    }

    public class LuckyHuntShopResult
    {
        public int userId { get; set; }
        public int gameId { get; set; }
        public string action { get; set; }
        public string boxName { get; set; }
        public int code { get; set; } // 0正常，1：获取道具商城列表数据不正常，2：解析用户兑换码中心数据出现异常
        public List<PropItem> products { get; set; }
    }

    public class PropItem
    {
        public string id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Prices are strings while count is an int, so any arithmetic on a price needs parsing
        /// first.
        /// </summary>
        public string price { get; set; }
        public string price_diamond { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        /// <summary>
        /// Snake-case names such as buy_type and price_diamond differ from the camelCase buyType
        /// used by other types here.
        /// </summary>
        public string buy_type { get; set; }
        public int count { get; set; }
        public StorePrams clientParams { get; set; }
        public string appInfo { get; set; }
        public List<PropInfo> items { get; set; }
    }

    public class PropInfo
    {
        public string itemId { get; set; }
        public int count { get; set; }
        public int levelType { get; set; }
        public string desc { get; set; } // 道具商城的数据接口包含该字段
    }
}
