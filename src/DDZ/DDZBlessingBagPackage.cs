using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Gift-bag state reply. Remaining claims are max_extract_count − extract_count, e.g. 3 − 1 =
    /// 2. Remaining buys work the same with max_buy_count and buy_count.
    /// </summary>
    public class DDZBlessingBagPackage : BaseNetReadPackage
    {
        public DDZBlessingBagInfo result { get; set; }
    }

    /// <summary>
    /// Reply to claiming the gift bag; result lists the items granted.
    /// </summary>
    public class DDZBlessingBagRewardPackage : BaseNetReadPackage
    {
        public DDZBlessingBagRewardInfo result { get; set; }
    }
    
    /// <summary>
    /// Same fields as SharkRewardsItem; count is 64-bit.
    /// </summary>
    public class DDZBlessingBagReward
    {
        /// <summary>
        /// 物品id
        /// </summary>
        /// <value></value>
        public string itemId { get; set; }
        /// <summary>
        /// 物品图片
        /// </summary>
        /// <value></value>
        public string pic { get; set; }
        /// <summary>
        /// 发奖数量
        /// </summary>
        /// <value></value>
        public Int64 count { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        /// <value></value>
        public string desc { get; set; }
    }

    public class DDZBlessingBagProduct
    {
        public string productId { get; set; }           // 商品的唯一ID
        /// <summary>
        /// Prices are strings of whole fen: "1800" is 18.00 yuan. Parse before comparing, because
        /// string order puts "900" after "1800".
        /// </summary>
        public string price_org { get; set; }           // 商品原始的价格(单位: 分)
        public string price { get; set; }               // 商品现在的价格(单位: 分)
        /// <summary>
        /// Kept as text. An empty or missing value means full price.
        /// </summary>
        public string discount { get; set; }            // 商品折扣信息(无值表示无折扣)"discount": "0.9", 表示0.9折
        public string buyType { get; set; }             // 购买项类型（RMB或者Coin）
        public string appInfo { get; set; }             // 弱联网 会话字符串
        public string pic { get; set; }                 // 发奖图标
        public List<DDZBlessingBagReward> rewards { get; set; }          // 发奖物品列表
        public string displayName { get; set; }         // 前台显示的名称
    }

    /// <summary>
    /// 祝福福袋信息返回
    /// </summary>
    public class DDZBlessingBagInfo
    {
        /// <summary>
        /// 协议号
        /// </summary>
        public string action { get; set; }
        /// <summary>
        /// enable is an int flag rather than a bool.
        /// </summary>
        public Int32 gameId { get; set; }
        public Int32 userId { get; set; }
        /// <summary>
        /// 活动开关
        /// </summary>
        /// <value></value>
        public Int32 enable { get; set; }
        /// <summary>
        /// 最大领取奖励的次数
        /// </summary>
        /// <value></value>
        public Int32 max_extract_count { get; set; }

        /// <summary>
        /// 最大购买早鸟礼包次数
        /// </summary>
        /// <value></value>
        public Int32 max_buy_count { get; set; }

        /// <summary>
        /// 已领取奖励的次数
        /// </summary>
        /// <value></value>
        public Int32 extract_count { get; set; }

        /// <summary>
        /// 已购买早鸟礼包次数
        /// </summary>
        /// <value></value>
        public Int32 buy_count { get; set; }

        /// <summary>
        /// 商品对象
        /// </summary>
        /// <value></value>
        public DDZBlessingBagProduct product { get; set; }

        /// <summary>
        /// 参与时间段
        /// </summary>
        /// <value></value>
        public string tip { get; set; }
    }

    /// <summary>
    /// 祝福福袋奖励信息返回
    /// </summary>
    public class DDZBlessingBagRewardInfo
    {
        /// <summary>
        /// 协议号
        /// </summary>
        public string action { get; set; }

        /// <summary>
        /// 物品列表
        /// </summary>
        public List<DDZBlessingBagReward> rewards { get; set; }
    }
}
