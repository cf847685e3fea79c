/*
 * Plain data for a pop-up offer: product fields, display text and pictures in
 * ChargeRebatePopWindParam, a ChargeRebateReward list and two integer timestamps, all as public
 * auto-properties without logic.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 弹窗界面数据
    /// </summary>
    public class ChargeRebatePopWindData
    {
        public string productId { get; set; }
        
        public string productName { get; set; }
        
        /// <summary>
        /// Price is kept as a string, not a number.
        /// </summary>
        public string productPrice { get; set; }
        
        /// <summary>
        /// The @ prefix lets the C# keyword params serve as the property name, which reads as
        /// params under reflection.
        /// </summary>
        public ChargeRebatePopWindParam @params { get; set; }
        
        public List<ChargeRebateReward> rewards { get; set; }
        
        public string typeId { get; set; }
        
        /// <summary>
        /// Same pair of timestamps as ChargeRebateLeftTime, held here directly.
        /// </summary>
        public int endTimeStamp { get; set; }
        
        public int severTimeStamp { get; set; }
    }

    /// <summary>
    /// 弹窗参数
    /// </summary>
    public class ChargeRebatePopWindParam
    {
        public string backgroundPic { get; set; }
        
        public string desc { get; set; }
        
        public string extendDesc { get; set; }
        
        public string extraRewardDesc { get; set; }
        
        public string pic { get; set; }
        
        public string pushButton { get; set; }
        
        public string title { get; set; }
    }

    /// <summary>
    /// 奖励
    /// </summary>
    public class ChargeRebateReward
    {
        public string itemId { get; set; }
        
        public int count { get; set; }
        
        public string pic { get; set; }

        public string name { get; set; }
    }
}
