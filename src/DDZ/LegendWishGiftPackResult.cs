/*
 * Gift pack listing with an int countdown and a list of products. Each LegendWishGiftPackProduct
 * has a name, an int price, a product id, remaining and limit counts, a buy type string, the items
 * it grants as LegendWishRewardInfo pairs, and client-side parameters.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LegendWishGiftPackResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string msg { get; set; }

        public int countdown { get; set; }
        public List<LegendWishGiftPackProduct> products { get; set; }
    }

    public class LegendWishGiftPackProduct
    {
        public string name { get; set; }
        public int price { get; set; }
        public string productId { get; set; }
        public int remain { get; set; } /* 剩余数量 */
        public int buyLimit { get; set; } /* 购买次数上限 */
        public string buyType { get; set; } /* 购买类型-付费方式: coin钱币 */
        public List<LegendWishRewardInfo> items { get; set; }
        public LegendWishGiftPackClientParams clientParams { get; set; }
    }

    /// <summary>
    /// discount is a string, so any numeric use of it needs parsing first.
    /// </summary>
    public class LegendWishGiftPackClientParams
    {
        public string discount { get; set; }
    }
}
