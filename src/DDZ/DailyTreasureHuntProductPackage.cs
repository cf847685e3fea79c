using System.Collections.Generic;

namespace DDZ
{
    public class DailyTreasureHuntProductPackage : BaseNetReadPackage
    {
        public DailyTreasureHuntProductPackageResult result { get; set; }
    }
    
    public class DailyTreasureHuntProductPackageResult : BaseNetReadPackageResult
    {
        /// <summary>
        /// 商品列表
        /// </summary>
        public List<DailyTreasureHuntProductInfo> productList { get; set; }
    }
    
    /// <summary>
    /// price and buyType are strings, so the client shows them as sent rather than doing arithmetic
    /// on them.
    /// </summary>
    public class DailyTreasureHuntProductInfo
    {
        /// <summary>
        /// 商品id
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// 商品名字
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 商品价格
        /// </summary>
        public string price { get; set; }

        /// <summary>
        /// 该商品是携带钥匙购买还是单独购买
        /// </summary>
        public string buyType { get; set; }

        /// <summary>
        /// 商品剩余购买数量
        /// </summary>
        public int remain { get; set; }

        /// <summary>
        /// 商品总购买数量
        /// </summary>
        public int buyLimit { get; set; }

        /// <summary>
        /// 商品中的道具信息
        /// </summary>
        public List<DailyTreasureHuntProductItemInfo> items { get; set; }
    }
    
    public class DailyTreasureHuntProductItemInfo
    {
        /// <summary>
        /// 道具id
        /// </summary>
        public string itemId { get; set; }

        /// <summary>
        /// 道具数量
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// 道具类型 0:金币，1:钻石，2:钥匙
        /// </summary>
        public int itemType { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        /// 图片url
        /// </summary>
        public string pic { get; set; }

        /// <summary>
        /// 原图片url
        /// </summary>
        public string pic_yuan { get; set; }
    }
}
