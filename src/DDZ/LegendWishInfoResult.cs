/*
 * Main LegendWish state: the user's coin item and count, blessing points and pool counts, the
 * first-reward state, a countdown, the wished role, a red-point flag, the grand-prize list and one
 * targeted role product. The product nests its item list and purchase cost, and
 * LegendWishRewardInfo here is the same item id and count pair used by the exchange, first-reward,
 * gift-pack and lottery results.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class LegendWishInfoResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string msg { get; set; }
        public string coinItemId { get; set; } // 钱币类型
        public int coinItemCount { get; set; } // 持有钱币数量
        
        public int lucky { get; set; } // 当前祝福点数
        public int leftCount { get; set; } // 当前祝福池里数据：保底前
        public int rightCount { get; set; } // 当前祝福池里数据：保底后
        public int firstRewardState { get; set; } // 幸运大礼包状态 1领取 2查看
        
        public int countdown { get; set; } // 免费次数满一小时后的倒计时
        public string wishRole { get; set; } // 祝福角色ID
        public bool wishRedPoint { get; set; } // 跳转角色权限变更入口红点
        public List<LegendWishRewardInfo> rewards { get; set; } // 大奖列表
        public LegendWishProduct product { get; set; } // 定向角色礼包信息
    }

    // 商品定义
    public class LegendWishProduct
    {
        public string name { get; set; }
        public string productId { get; set; } // 商品ID
        public int remain { get; set; } // 剩余数量
        public string buyType { get; set; } // 购买类型: coin
        public int buyLimit { get; set; } // 购买次数上限
        public int perBuyLimit { get; set; } // 每次购买数量上限
        public int price { get; set; } // 商品价格（元）
        public string pic { get; set; } // 钻头icon下载地址
        public List<LegendWishRewardInfo> items { get; set; } // 奖励物品列表
        /// <summary>
        /// cost is a separate object from price: price is a plain int, while cost gives an item id
        /// with a long count.
        /// </summary>
        public LegendWishCost cost { get; set; } // 购买花费
    }

    // 单个奖品信息（items列表中的单个项对应的定义）
    public class LegendWishRewardInfo
    {
        /// <summary>
        /// Used for both items and grand-prize entries; count is long, so large amounts fit without
        /// overflow.
        /// </summary>
        public string itemId { get; set; } // 钻头类型
        public long count { get; set; } // 钻头数量
    }

    // 商品购买花费
    public class LegendWishCost
    {
        /// <summary>
        /// Same two fields as LegendWishRewardInfo but a distinct type, so the two are not
        /// interchangeable.
        /// </summary>
        public string itemId { get; set; } // 货币类型: coin
        public long count { get; set; } // 货币数量
    }
}
