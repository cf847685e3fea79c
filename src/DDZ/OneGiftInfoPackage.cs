/*
 * OneGiftInfoPackage is a plain class, not a BaseNetReadPackage subclass; OneGiftRewardPackage
 * uses it as its result type. It holds a code, info and a productInfoList whose entries carry
 * string prices and a content list of GiftRewardItem.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class OneGiftInfoPackage
    {
        public string action { get; set; }
        public int code { get; set; } // 错误码，0表示成功，1:请求参数不正确，2_满足条件的礼包组列表为空
        public string info { get; set; }
        public List<ProductInfoList> productInfoList { get; set; }
    }

    public class ProductInfoList
    {
        public string id { get; set; }
        public string name { get; set; }
        public string price { get; set; }
        public string priceurl { get; set; }
        public string buy_type { get; set; }
        public List<GiftRewardItem> content { get; set; } // 兼容老逻辑
        public int showType { get; set; }  // 这个字段表示是否展示此商品，1表示展示，非1表示不展示，客户端需要做兼容处理
        /// <summary>
        /// canBuy is an int here, unlike the bool canBuy on ProductCheckResult.
        /// </summary>
        public int canBuy { get; set; }
    }

    public class GiftRewardItem
    {
        public string itemId { get; set; }
        public int count { get; set; }
        public int itemType { get; set; }
        public string displayName { get; set; }
        public string pic { get; set; }
    }
}
