/*
 * Product description reply: the result wraps a single CommonProductInfo holding display strings,
 * a text price, a list of DDZ.UI.RewardItem entries, a buy_type string, a separate diamond price,
 * and nested ClientParams and StoreCost objects. Prices are kept as strings throughout, and
 * ClientParams.gemCount is the only numeric count.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class CommonProductInfoPackage : BaseNetReadPackage
    {
        public CommonProductInfoPackageResult result { get; set; }
    }

    public class CommonProductInfoPackageResult
    {
        public CommonProductInfo product { get; set; }
    }

    public class CommonProductInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        public string nameurl { get; set; }
        public string price { get; set; }
        public string priceurl { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        /// <summary>
        /// 应用到ui上的角标字段，如前后端协赔定义 1可看视频领取
        /// </summary>
        public string tag { get; set; }

        public string appInfo { get; set; }

        /// <summary>
        /// items uses DDZ.UI.RewardItem, not the DoushenPopupsInfo type used by the other packages.
        /// </summary>
        public List<DDZ.UI.RewardItem> items { get; set; }

        /// <summary>
        /// 购买类型 gold>金币 券rmb 钻gem 等价于gemCount
        /// </summary>
        public string buy_type { get; set; }

        public string price_diamond { get; set; }

        public ClientParams clientParams { get; set; }

        public StoreCost cost { get; set; }
    }

    public class ClientParams
    {
        public string originPrice { get; set; }
        public string tips { get; set; }

        public int gemCount { get; set; }
    }
}
