/*
 * Holds the newbie phone bill reward reply: a kind id, the bill balance after the exchange, an
 * isFirst int and a list of AssetRewards, each with an item id and a count.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class GetNewbiePhoneBillRewardPackage :BaseNetReadPackage
    {
        public GetNewbiePhoneBillRewardVo result { get; set; }
    }

    public class GetNewbiePhoneBillRewardVo
    {
        public int kindId { get; set; }
        public long billCount { get; set; } //兑换后话费余额，刷新用
        public int isFirst { get; set; }
        /// <summary>
        /// May be null or empty; iterate only after a check.
        /// </summary>
        public List<AssetRewards> assetRewards { get; set; }
    }

    /// <summary>
    /// count is an int here, while GoFastReward.count is a long for the same pair of item id and
    /// count.
    /// </summary>
    public class AssetRewards
    {
        public int count { get; set; }
        public string itemId { get; set; }
    }
}
