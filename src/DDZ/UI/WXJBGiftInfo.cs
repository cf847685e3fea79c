/*
 * Data holders for the infinite-coin gift (无限金币). WXJBGiftInfo carries the response header fields,
 * a rules text, a confirmation flag and a list of packages, and each RewardList holds its own
 * BuyReward items. WXJBUsingInfo wraps the player's current usage state in a UserInfiniteCoinInfo.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    /// <summary>
    /// 无限金币礼包
    /// </summary>
    public class WXJBGiftInfo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public int code { get; set; }
        public string info { get; set; }
        public string desc { get; set; }
        /// <summary>
        /// UIWXJBRuleView shows a rules field of the same name, read from
        /// UIWXJBGiftMgr.Instance.wxjbGiftInfo.
        /// </summary>
        public string rules { get; set; }
        public List<RewardList> rewardList { get; set; }
        public bool showConfirmation { get; set; }
    }
    public class RewardList
    {
        public string buyType { get; set; }
        public string giftName { get; set; }
        public string productId { get; set; }
        /// <summary>
        /// contantCoin is a long, so coin amounts beyond the int range fit. price stays a string.
        /// </summary>
        public long contantCoin { get; set; }
        public string price { get; set; }
        public string desc { get; set; }
        public int useCount { get; set; }
        public int discount { get; set; }
        public List<BuyReward> buyReward { get; set; }
    }
    public class BuyReward
    {
        public string itemId { get; set; }
        public int count { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public string pic_yuan { get; set; }
        public string tip { get; set; }
        public int detail { get; set; }
        public string unit { get; set; }
    }
    /// <summary>
    /// 无限金币使用状态
    /// </summary>
    public class WXJBUsingInfo
    {
        /// <summary>
        /// code and info give the status of the usage response; the state itself is in
        /// userInfiniteCoinInfo.
        /// </summary>
        public string action { get; set; }
        public int code { get; set; }
        public string info { get; set; }
        public UserInfiniteCoinInfo userInfiniteCoinInfo { get; set; }
    }
}
