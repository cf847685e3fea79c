/*
 * Data classes for a result that carries an end time, a status code and message, a supreme entry,
 * VIP and reward tables, gourd progress and a product record. Rewards share one class pairing an
 * item id with a long count. The reward table is a list of rows, each row a list of those pairs,
 * and each gourd reward wraps one pair together with exp and recv integers.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FeedMonkeyBasePackage : BaseNetReadPackage
    {
        public FeedMonkeyPackageResult result { get; set; }
    }

    public class FeedMonkeyPackageResult
    {
        public int newbie { get; set; }
        public long endTime { get; set; }
        public int code { get; set; }
        public int ginsengCount { get; set; }
        public string errMsg { get; set; }
        /// <summary>
        /// supreme is a plain string, while supremeChips holds a separate item-and-count pair.
        /// </summary>
        public string supreme { get; set; }
        public int supremeHasGot { get; set; }
        public FeedMonkeyRewardsInfo supremeChips { get; set; }
        public List<int> vipK { get; set; }
        public List<FeedMonkeyRewardTable> rewardTable { get; set; }
        public FeedMonkeyGourdInfo gourdInfo { get; set; }
        //活动信息静态表
        public DualDanTurntableProduct productInfo { get; set; }
    }

    public class FeedMonkeyRewardTable
    {
        public List<FeedMonkeyRewardsInfo> rewards { get; set; }
    }

    public class FeedMonkeyRewardsInfo
    {
        public string itemId { get; set; }
        public long count { get; set; }
    }
    
    public class FeedMonkeyGourdInfo
    {
        public int redPoint { get; set; }
        public string itemId { get; set; }
        /// <summary>
        /// The gourd count is an int, whereas reward pair counts are long.
        /// </summary>
        public int count { get; set; }
        public List<FeedMonkeyGourdRewardsInfo> gourdRewards { get; set; }
    }
    
    public class FeedMonkeyGourdRewardsInfo
    {
        public FeedMonkeyRewardsInfo rewards { get; set; }
        public int exp { get; set; }
        public int recv { get; set; }
    }
}
