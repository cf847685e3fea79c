/*
 * Declares the result payloads for three network replies about the shark charge feature:
 * entry-icon state, the full view, and a reward list. Each package class extends
 * BaseNetReadPackage and exposes its payload as result. The view's product holds the purchase
 * data, with separate normal and privilege reward lists. The reward reply reuses the same
 * SharkRewardsItem shape.
 */
using System;
using System.Collections.Generic;

namespace DDZ
{
    public class SharkChargeIconInfoPackage : BaseNetReadPackage
    {
        public SharkChargeIconInfo result { get; set; }
    }

    public class SharkChargeViewInfoPackage : BaseNetReadPackage
    {
        public SharkChargeViewInfo result { get; set; }
    }
    
    public class SharkChargeRewardInfoPackage : BaseNetReadPackage
    {
        public SharkChargeRewardInfo result { get; set; }
    }
    
    /// <summary>
    /// 鲨鱼入口信息
    /// </summary>
    public class SharkChargeIconInfo
    {
        public string action { get; set; }
        /// <summary>
        /// This is an Int32 flag rather than a bool, unlike showConfirmation and bestFlag in
        /// SharkChargeViewInfo, so callers compare it against 1.
        /// </summary>
        public Int32 enable { get; set; } // 是否可抽奖 1:是 0：否
        public Int32 count { get; set; } // 次数
        public string emptyTip { get; set; }
        public Int32 isPrivilege { get; set; } // 是否开通卡
        public string tip { get; set; }
    }
    
    /// <summary>
    /// 物品
    /// </summary>
    public class SharkRewardsItem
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
    
    //物品购买项
    public class SharkProductItem
    {
        public string productId { get; set; }           // 商品的唯一ID
        /// <summary>
        /// Prices and discounts arrive as strings, so any arithmetic on them must parse them first.
        /// </summary>
        public string price_org { get; set; }           // 商品原始的价格(单位: 分)
        public string price { get; set; }               // 商品现在的价格(单位: 分)
        public string discount { get; set; }            // 商品折扣信息(无值表示无折扣)"discount": "0.9", 表示0.9折
        public string buyType { get; set; }             // 购买项类型（RMB或者Coin）
        public string appInfo { get; set; }             // 弱联网 会话字符串
        public string pic { get; set; }                 // 发奖图标
        public List<SharkRewardsItem> rewards { get; set; }          // 发奖物品列表
        public string displayName { get; set; }         // 前台显示的名称   
        /// <summary>
        /// This is a second reward list beside rewards. The fields below give its extra coin
        /// amount, required card level, discount and price.
        /// </summary>
        public List<SharkRewardsItem> privilegeRewards { get; set; }          // 卡的发奖物品列表
        public Int64 privilegeExtraCoin { get; set; }   // 卡的鲨鱼币额外发放
        public Int32 privilegeLevel { get; set; }       // 特权卡等级，购买这个鲨鱼卡需要的特权鱼卡等级
        public string privilegeDiscount { get; set; }   // 鲨鱼币额外抽奖机会的折扣 0.85；0.8；0.75；0.7 ...
        public string privilegePrice { get; set; }      // 鲨鱼币额外抽奖机会的价格  *【以分为单位】*
    }
    
    /// <summary>
    /// 鲨鱼信息
    /// </summary>
    public class SharkChargeViewInfo
    {
        public string action { get; set; }
        public Int32 gameId { get; set; } 
        public Int32 userId { get; set; }
        public Int32 enable { get; set; }// 是否可抽奖 1:是 0：否
        public Int32 count { get; set; }// 次数
        public Int32 maxCount { get; set; }
        public string bannerTip { get; set; } // 底部提示
        public string surpriseTip { get; set; }// 惊喜百分比
        public string emptyTip { get; set; }
        public Int32 limitTime { get; set; }
        public bool showConfirmation { get; set; }// 是否显示弹窗
        public bool bestFlag { get; set; }
        public SharkProductItem product { get; set; }
    }
    
    /// <summary>
    /// 鲨鱼奖励信息
    /// </summary>
    public class SharkChargeRewardInfo
    {
        public string action { get; set; }
        /// <summary>
        /// This uses the same SharkRewardsItem type as the product lists, so reward entries have
        /// one shape across the view and reward replies.
        /// </summary>
        public List<SharkRewardsItem> rewards { get; set; } // 奖励列表
    }
}
