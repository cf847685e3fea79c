using System.Collections.Generic;
using DDZ.UI;
namespace DDZ
{
    /// <summary>
    /// 兑换道具信息
    /// </summary>
    public class StoreProductExchangeItem
    {
        /// <summary>
        /// 商品购买方式
        /// </summary>
        public string buyType { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// 奖励物品
        /// </summary>
        public List<Reward> rewards { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public long price { get; set; }
    }
}
