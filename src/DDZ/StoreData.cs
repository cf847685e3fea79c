/*
 * Data shapes for a group of store replies and requests: free-reward info, random and chosen
 * rewards, box-opening results with an open-again offer, first purchase, and the returning-user
 * icon. Several of the reply classes share a header of action, gameId, code, clientId and info.
 * The two MsgVo classes derive from BaseSendActionVo and carry outgoing request fields.
 * Store2RandomItem is the reward entry shape used both in replies and in the rewardReturn list of
 * a reward request.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// rewardInfo and bannerInfo are separate lists; typeId is an int in the reward entries but a
    /// string in the banner entries, so matching the two needs a conversion.
    /// </summary>
    public class StoreFreeReward2InfoResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int code { get; set; }
        public string clientId { get; set; }
        public string info { get; set; }
        public List<StoreFreeReward2InfoItem> rewardInfo { get; set; }
        public List<StoreFreeBannerInfoItem> bannerInfo { get; set; }
    }
    
    public class StoreFreeReward2InfoItem
    {
        public int typeId { get; set; }
        public int limit { get; set; }
        public int multi { get; set; }
        public string desc { get; set; }
        public int userCount { get; set; }
    }
    
    
    public class StoreFreeBannerInfoItem
    {
        public string picUrl { get; set; }
        public string typeId { get; set; }
    }
    
    /// <summary>
    /// Shares typeId with Store2RandomMsgVo and returns index and multi along with the rewards
    /// list.
    /// </summary>
    public class Store2RandomResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int code { get; set; }
        public string clientId { get; set; }
        public string info { get; set; }
        public int typeId { get; set; }
        public int index { get; set; }
        public int multi { get; set; }
        public List<Store2RandomItem> rewards { get; set; }
    }

    /// <summary>
    /// Differs from Store2RandomResult by carrying isHighMulti instead of multi and by naming its
    /// list reward rather than rewards.
    /// </summary>
    public class Store2RewardResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int code { get; set; }
        public string clientId { get; set; }
        public string info { get; set; }
        public int typeId { get; set; }
        public int index { get; set; }
        public int isHighMulti { get; set; }
        public List<Store2RandomItem> reward { get; set; }
    }

    public class Store2RandomItem
    {
        public int count { get; set; }
        public string itemId { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
    }

    public class Store2RandomMsgVo : BaseSendActionVo
    {
        public int typeId { get; set; }
    }
    
    /// <summary>
    /// Carries the same typeId, index and isHighMulti fields that Store2RewardResult returns, plus
    /// rewardReturn, a list of the same Store2RandomItem shape.
    /// </summary>
    public class Store2RewardMsgVo : BaseSendActionVo
    {
        public int typeId { get; set; }
        public int index { get; set; }
        public int isHighMulti { get; set; }
        public List<Store2RandomItem> rewardReturn { get; set; }
    }
    
    /// <summary>
    /// count is a long here, unlike the int count in Store2RandomItem; isPremium is an int, not a
    /// bool.
    /// </summary>
    public class OpenBoxRewardsRewardsItem
    {
        public string itemId { get; set; }
        public long count { get; set; }
        public string pic { get; set; }
        public string desc { get; set; }
        public int isPremium { get; set; }
    }
    /// <summary>
    /// Price, diamond price and discounts are all strings, so any arithmetic on them needs parsing;
    /// buy_type and price_diamond keep the same snake_case names as in StoreProductItem.
    /// </summary>
    public class OpenAgainProductInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        public string nameurl { get; set; }
        public string price { get; set; }
        public string priceurl { get; set; }
        public string desc { get; set; }
        public List<string> discount { get; set; }
        public string pic { get; set; }
        public string tag { get; set; }    
        public string buy_type { get; set; }
        public string price_diamond { get; set; }
    }
    
    public class OpenBoxRewardsResult
    {
        public string action { get; set; }
        public List<OpenBoxRewardsRewardsItem> rewards { get; set; }
        public string openAgainCountPic { get; set; }
        public OpenAgainProductInfo openAgainProductInfo { get; set; }
    }

    public class FirstPurchaseResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int gameId { get; set; }
        public int chargeTimes { get; set; }
        public int rmb { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// isOk is an int rather than a bool, and endTime is a long.
    /// </summary>
    public class UserBackIconResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int isOk { get; set; }
        public string tip { get; set; }
        public long endTime { get; set; }
        public string showModule { get; set; }
        public UserBackRedPoint redPointState { get; set; }
    }
}
