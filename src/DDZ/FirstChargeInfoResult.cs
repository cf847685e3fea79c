/*
 * Describes a first-charge offer: purchase state, product, price and display strings, and a list
 * of per-day entries, each with a state and reward items.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FirstChargeInfoResult
    {
        public bool isBuy { get; set; }
        /// <summary>
        /// isZhouNian is an int, unlike the bool isBuy above it.
        /// </summary>
        public int isZhouNian { get; set; }
        public int rewardsValue { get; set; } 
        public int buttonTips { get; set; }
        public string productId { get; set; }
        /// <summary>
        /// price is a string, so any arithmetic on it needs parsing first.
        /// </summary>
        public string price { get; set; }
        public string displayName { get; set; }
        public string time { get; set; }
        public int availableDay { get; set; }
        public List<FirstChargeInfo> rewardsInfo { get; set; }
    }
    
    public class FirstChargeInfo
    {
        public int day { get; set; }
        public int state { get; set; }
        public List<FirstChargeReward> rewards { get; set; }
    }

    public class FirstChargeReward
    {
        /// <summary>
        /// count is long, while day and state are int.
        /// </summary>
        public long count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
    }
}
