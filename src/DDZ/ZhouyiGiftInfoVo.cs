/*
 * ZhouyiGiftInfoVo lists ZhouyiGiftSingle gifts, each with a daily limit, a bought count and
 * ZhouyiGiftRewardInfo groups. Each group pairs a selectIndex with ZhouyiGiftRewardSingle rewards.
 * The fields now, startTimeStamp and endTimeStamp are all ints.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class ZhouyiGiftInfoVo
    {
        public string action { get; set; }
        public string rule { get; set; }
        public int now { get; set; }
        public int startTimeStamp { get; set; }
        public int endTimeStamp { get; set; }
        public List<ZhouyiGiftSingle> gifts { get; set; }
    }

    public class ZhouyiGiftSingle
    {
        public string productId { get; set; }
        public string name { get; set; }
        public string price { get; set; }
        public int dailyLimitCount { get; set; }
        public int haveBuyCount { get; set; }
        public List<ZhouyiGiftRewardInfo> rewardsInfo { get; set; }
    }
    
    public class ZhouyiGiftRewardInfo
    {
        public int selectIndex { get; set; }
        public List<ZhouyiGiftRewardSingle> rewards { get; set; }
    }
    
    public class ZhouyiGiftRewardSingle
    {
        /// <summary>
        /// count is a long here, and ZhouyiGiftRewardVo reuses this same type for its rewards.
        /// </summary>
        public long count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
    }
}
