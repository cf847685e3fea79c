/*
 * Models the two replies of the lucky chip activity. CriticalCoinInfoPackage carries
 * CriticalCoinInfoVo, the activity setup. That setup holds an on/off flag, draws per opening, a
 * time window given as strings, image addresses, help text, the prize pool with tiers, probability
 * types and weights, and a list of item costs. CriticalCoinBuyPackage carries CriticalCoinBuyVo,
 * the buy reply, with its reward list, a flag and a diamond string. Both replies use
 * CriticalCoinInfoReward for prizes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DDZ
{
    /// <summary>
    /// 走运筹码信息包
    /// </summary>
    public class CriticalCoinInfoPackage : BaseNetReadPackage
    {
        public CriticalCoinInfoVo result {get; set;}
    }
    
    public class CriticalCoinInfoVo
    {
        /// <summary>
        /// 活动是否开启
        /// </summary>
        public bool enable {get; set;}
    
    /// <summary>
        /// 每次打开界面需要抽盲盒次数
        /// </summary>
        public int playCount {get; set;}
    
        /// <summary>
        /// 开始时间
        /// </summary>
        public string startTime {get; set;}
    
        /// <summary>
        /// 结束时间
        /// </summary>
        public string endTime {get; set;}
    
        /// <summary>
        /// 图标
        /// </summary>
        public string iconUrl {get; set;}
    
        /// <summary>
        /// 宝箱图片
        /// </summary>
        public string picChest {get; set;}
    
        /// <summary>
        /// 活动图标地址
        /// </summary>
        public string iconDesUrl {get; set;}
    
        /// <summary>
        /// 背景图片地址
        /// </summary>
        public string picBackground {get; set;}
    
        /// <summary>
        /// 帮助文本
        /// </summary>
        public string helpText {get; set;}
    
        /// <summary>
        /// 可中奖的物品信息集合
        /// </summary>
        public List<CriticalCoinInfoReward> rewards {get; set;}
    
        /// <summary>
        /// 相关的商城物品信息
        /// </summary>
        public List<CriticalCoinCost> diamondCost {get; set;}

        public string eventId { get; set; }
    }

    /// <summary>
    /// One cost entry: the item named by itemId and how many of it.
    /// </summary>
    public class CriticalCoinCost
    {
        public int count {get; set;}
        public string itemId {get; set;}
    }

    /// <summary>
    /// Product description for a purchase. Unlike the numeric prices and counts in the other
    /// replies, price here is a string.
    /// </summary>
    public class CriticalCoinProductInfo
    {
        /// <summary>
        ///  要购买的物品ID
        /// </summary>
        public string productId {get; set;}

        public string price {get; set;}

        /// <summary>
        ///  单位
        /// </summary>
        public string buyType {get; set;}

        public string pic {get; set;}
        public string displayName {get; set;}
        public string desc {get; set;}
    }
    
    /// <summary>
    /// Used by the info reply as the prize pool and by the buy reply as its Rewards list, so a
    /// field change here affects both replies.
    /// </summary>
    public class CriticalCoinInfoReward
    {
        public long count {get; set;}
        public string itemId {get; set;}
        public string pic {get; set;}
        public string desc {get; set;}
        
        /// <summary>
        /// 奖励档位（按等级由小到大排序）
        /// </summary>
        public int rewardNo {get; set;}
        
        /// <summary>
        /// 档位对应的概率类型
        /// </summary>
        public string rewardType {get; set;}
        
        /// <summary>
        /// 权重
        /// </summary>
        public double weight {get; set;}
    }
    
    public class CriticalCoinBuyPackage : BaseNetReadPackage
    {
        public CriticalCoinBuyVo result {get; set;}
    }

    
    /// 走运筹码
    public class CriticalCoinBuyVo
    {
        public List<CriticalCoinInfoReward>  Rewards {get; set;}
        public bool enable {get; set;}
        
        /// <summary>
        /// Held as a string rather than a number, so any arithmetic on it needs parsing first.
        /// </summary>
        public string diamond {get; set;}
    }
}
