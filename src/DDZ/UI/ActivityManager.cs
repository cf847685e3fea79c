/*
 * Plain data types shaped like server replies and request parameters for several activities: a
 * seasonal charge-box offer, video rewards, code exchange, fan welfare, login rewards in two
 * near-identical variants, a next-day gift, treasure boxes, an exchange shop and a few promotion
 * pages. None of them has logic. Each only holds public get/set properties that a JSON serializer
 * can fill by name. Most reply types wrap a nested result object in a shared envelope of action,
 * userId, actId, gameId, errcode and errmsg. Reward, StoreProductItem and ProductInfo are declared
 * elsewhere and are only referenced here.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
namespace DDZ.UI
{
    /// <summary>
    /// 内容连接
    /// </summary>
    public class ActivitySeasonRewardItem
    {
        /// <summary>
        /// One entry in ActivitySeasonChargeBox.items. It repeats name and originalPrice at item
        /// level, so a box can list several priced contents.
        /// </summary>
        public string desc { get; set; }
        public string descname { get; set; }
        public string name { get; set; }
        public int originalPrice { get; set; }
        public string pic { get; set; }
    }

    /// <summary>
    /// 十二花期活动的充值礼包数据结构
    /// </summary>
    public class ActivitySeasonChargeBox
    {
        /// <summary>
        /// Kept as a double, so fractional discounts bind without loss. Nothing here says whether
        /// it is a ratio or a percentage.
        /// </summary>
        public double discount { get; set; }
        //  最新支持多个
        public List<ActivitySeasonRewardItem> items { get; set; }
        //  为了兼容旧协议而保留, 目前客户端拿到数据之后转换为新协议的信息
        public string name { get; set; }
        /// <summary>
        /// Box-level original price, kept alongside the legacy name field. A price per item now
        /// lives in items.
        /// </summary>
        public int originalPrice { get; set; }
        //  为了兼容最新协议而使用下面字段, 不然无法构建StoreProductItem对象
        public long price { get; set; }
        public string productId { get; set; }
    }

    /// <summary>
    /// 十二花期活动信息数据交换
    /// </summary>
    public class ActivitySeasonInfoSubResult
    {
        /// <summary>
        /// startTime and endTime stay as raw strings and userStartTime stays as an int. Nothing
        /// here parses or compares them.
        /// </summary>
        public string seasonId { get; set; }
        public string startTime { get; set; }
        public string endTime { get; set; }
        public int userStartTime { get; set; }
        public List<ActivitySeasonChargeBox> chargeBoxes { get; set; }
    }

    /// <summary>
    /// Envelope for the season info reply. errmsg is typed object so any JSON token, whether
    /// string, number or null, binds without a type error. Callers read errcode before trusting
    /// result.
    /// </summary>
    public class ActivitySeasonInfoResult
    {
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public object errmsg { get; set; }
        public ActivitySeasonInfoSubResult result { get; set; }
    }

    /// <summary>
    /// Carries only the identifiers of the charge-box popup, with no payload.
    /// </summary>
    public class SeasonChargeBoxPopwndResult
    {
        public int userId { get; set; }
        public int gameId { get; set; }
        public string seasonId { get; set; }
    }

    /// <summary>
    /// Request body with just the action name.
    /// </summary>
    public class SeasonChargeBoxPopwndParams
    {
        public string action { get; set; }
    }
    
    /// <summary>
    /// 视频奖励数据交换
    /// </summary>
    public class ActivityVideoRewardInfoResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public object errmsg { get; set; }
        public ActivityVideoRewardSubResult result { get; set; }
    }

    public class ActivityVideoRewardSubResult
    {
        public string pic { get; set; }
        /// <summary>
        /// dayLimit, userCount and highMulti are plain ints. Any check of userCount against
        /// dayLimit has to be done by the reader.
        /// </summary>
        public int dayLimit { get; set; }
        public int userCount { get; set; }
        public int highMulti { get; set; }
        /// <summary>
        /// Reuses the store product type for rewards instead of a separate reward type.
        /// </summary>
        public List<StoreProductItem> rewards { get; set; }
    }
    
    public class ActivityVideoRewardSelectResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public object errmsg { get; set; }
        public ActivityVideoRewardSelectSubResult result { get; set; }
    }
    /// <summary>
    /// Has its own code and errorInfo inside result, so a reply can carry two error levels: the
    /// envelope errcode and this inner code.
    /// </summary>
    public class ActivityVideoRewardSelectSubResult
    {
        public int code { get; set; }
        public string errorInfo { get; set; }
        public List<ActivityVideoRewardItem> reward { get; set; }
    }
    /// <summary>
    /// Reward line with count, description, item id and picture. Several types below share this
    /// exact shape.
    /// </summary>
    public class ActivityVideoRewardItem
    {
        public int count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
    }
    
    public class ActivityVideoRewardGetResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public object errmsg { get; set; }
        public ActivityVideoRewardGetSubResult result { get; set; }
    }

    /// <summary>
    /// leftCount is the remaining count after a claim. isHighMulti is an int flag rather than a
    /// bool.
    /// </summary>
    public class ActivityVideoRewardGetSubResult
    {
        public List<ActivityVideoRewardItem> reward { get; set; }
        public int leftCount { get; set; }
        public int isHighMulti { get; set; }
    }
    
    /// <summary>
    /// Unlike most replies here, errmsg is a string, and there is no nested result. pic, text and
    /// inputText sit at top level.
    /// </summary>
    public class ActivityCDKResp
    {
        public string action { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public string pic { get; set; }
        public string text { get; set; }
        public string inputText { get; set; }
    }
    
    /// <summary>
    /// Uses status and errMsg (capital M) instead of errcode and errmsg, and lists rewards under
    /// exchangeInfo.
    /// </summary>
    public class ACTCDKEYExchangeRewardGetResult
    {
        public int gameId { get; set; }
        public int userId { get; set; }
        public string activityId { get; set; }
        public string action { get; set; }
        public List<ACTCDKEYExchangeRewardItem> exchangeInfo { get; set; }
        public string errMsg { get; set; }
        public int status { get; set; }
    }

    /// <summary>
    /// Same four fields as ACTCDKEYExchangeRewardItem.
    /// </summary>
    public class ACTIOSCDKEYExchangeRewardItem
    {
        public int count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
    }

    /// <summary>
    /// Flat reply: state is an int, and the reward and rule texts arrive ready to show.
    /// </summary>
    public class ActivityFunsWelfareInfoResult
    {
        public string action { get; set; }
        public string activityId { get; set; }
        public int state { get; set; }
        public string rewardText { get; set; }
        public string ruleText { get; set; }
        public int errcode { get; set; }
        public string pic { get; set; }
    }
    
    /// <summary>
    /// Same shape as ACTCDKEYExchangeRewardGetResult, with status, errMsg and an exchangeInfo list.
    /// </summary>
    public class FunsWelfareRewardGetResult
    {
        public int gameId { get; set; }
        public int userId { get; set; }
        public string activityId { get; set; }
        public string action { get; set; }
        public List<FunsWelfareRewardItem> exchangeInfo { get; set; }
        public string errMsg { get; set; }
        public int status { get; set; }
    }
  
    public class FunsWelfareRewardItem
    {
        public int count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
    }

    public class ACTCDKEYExchangeRewardItem
    {
        public int count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
    }

    /// <summary>
    /// Envelope for the login-reward info reply. Its result type adds an ad pool and a rule text to
    /// the fields the Majiang variant has.
    /// </summary>
    public class ActivityBuyuRewardsInfoResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public object errmsg { get; set; }
        public ActivityBuyuRewardInfoSubResult result { get; set; }
    }

    public class ActivityBuyuRewardInfoSubResult
    {
        public string startTime { get; set; }
        public string endTime { get; set; }
        /// <summary>
        /// One LoginRewards entry per reward slot, each with its own state and time range.
        /// </summary>
        public List<LoginRewards> loginRewards { get; set; }

        
        /// <summary>
        /// Total count as sent. Nothing here derives it from loginRewards.
        /// </summary>
        public int totalCount { get; set; }
        //  每隔几天触发高倍奖励, 如果是0则表示不奖励
        public int cycleLeft { get; set; }
        //  高倍奖励
        public Reward extraReward { get; set; }
        /// <summary>
        /// Ad entries to choose from. Each has a weight, whose use is not shown here.
        /// </summary>
        public List<ActivityBuyuAdPool> adPool { get; set; }
        public string rule { get; set; }
    }

    /// <summary>
    /// 广告相关数据
    /// </summary>
    public class ActivityBuyuAdPool
    {
        /// <summary>
        /// 广告的索引顺序
        /// </summary>
        public string adIndex { get; set; }

        /// <summary>
        /// 广告视频的URL
        /// </summary>
        public string videoUrl { get; set; }

        /// <summary>
        /// 广告海报图的URL
        /// </summary>
        public string picUrl { get; set; }

        /// <summary>
        /// 是否允许跳过, 0不允许跳过, 否则允许跳过
        /// </summary>
        public int allowSkip { get; set; }

        /// <summary>
        /// 广告的时长
        /// </summary>
        public int duration { get; set; }

        /// <summary>
        /// 权重
        /// </summary>
        public int weight { get; set; }

        /// <summary>
        /// md5
        /// </summary>
        public string md5 { get; set; }
    }
    
    /// <summary>
    /// 登录之后的奖励数据结构
    /// </summary>
    public class LoginRewards
    {
        /// <summary>
        /// state and hasExtra are int flags. timeRange is a list of strings kept unparsed, and
        /// rewards can hold several Reward entries.
        /// </summary>
        public string id { get; set; }
        public int state { get; set; }
        public List<string> timeRange { get; set; }
        public List<Reward> rewards { get; set; }
        public int hasExtra { get; set; }
    }
    
    /// <summary>
    /// 可兑换列表
    /// </summary>
    public class ActivityBuyuRewardsGetResult
    {
        /// <summary>
        /// Reply after claiming a login reward.
        /// </summary>
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public object errmsg { get; set; }
        public ActivityBuyuRewardGetSubResult result { get; set; }
    }

    public class ActivityBuyuRewardGetSubResult
    {
        /// <summary>
        /// Rewards granted by the claim. extraReward holds the high-multiple bonus when one
        /// applies.
        /// </summary>
        public List<Reward> rewards { get; set; }
        //  高倍奖励
        public Reward extraReward { get; set; }
    }
    
    
        /// <summary>
        /// Envelope for the next-day gift status. It has no actId or gameId.
        /// </summary>
        public class ActivityTomorrowGiftResult
        {
            public string action { get; set; }
            public int userId { get; set; }
            public int errcode { get; set; }
            public object errmsg { get; set; }
            public ActivityTomorrowGiftResultSub result { get; set; }
        }

        public class ActivityTomorrowGiftResultSub
        {
            /// <summary>
            /// Chip amounts are long and diamond amounts are int, so chip totals can exceed the int
            /// range.
            /// </summary>
            public long todayChip {get;set;}
            public int todayDiamond {get;set;}
            public long tomorrowChip {get;set;}
            public int tomorrowDiamond {get;set;}
            /// <summary>
            /// Both timestamps are ints as sent. Their difference gives a remaining time only if
            /// both use the same unit.
            /// </summary>
            public int nextTimestamp {get;set;}
            public int currentTimestamp {get;set;}
        }
        
        public class ActivityTomorrowGiftRuleResult
        {
            public string action { get; set; }
            public int userId { get; set; }
            public int errcode { get; set; }
            public object errmsg { get; set; }
            public  ActivityTomorrowGiftRuleSub result { get; set; }
        }
        
        public class ActivityTomorrowGiftRuleSub
        {
            /// <summary>
            /// Rows of long values kept as a nested list. Their column meaning is not defined here.
            /// </summary>
            public List<List<long>> actHistory { get; set; }
            public string actRule { get; set; }
        }
        
        public class ActivityTomorrowGiftRewardResult
        {
            public string action { get; set; }
            public int userId { get; set; }
            public int errcode { get; set; }
            public object errmsg { get; set; }
            public  ActivityTomorrowGiftRewardSub result { get; set; }
        }
        public class ActivityTomorrowGiftRewardSub
        {
            /// <summary>
            /// isOk is an int flag, and tip is the text to show.
            /// </summary>
            public int isOk {get;set;}
            public string tip {get;set;}
            public  List<TomorrowGiftRewardItem> reward { get; set; }
        }

        public class TomorrowGiftRewardItem
        {
            public long count {get;set;}
            public string itemId {get;set;}
            public string desc {get;set;}
            public string pic {get;set;}
            /// <summary>
            /// pic_yuan keeps a snake_case key, unlike the other fields.
            /// </summary>
            public string pic_yuan {get;set;}
        }
        /// <summary>
        /// Flat tip reply with maximum chip and diamond values and no error fields.
        /// </summary>
        public class ActivityTomorrowGiftTipResult
        {
            public string action { get; set; }
            public int userId { get; set; }
            public long maxChip {get;set;}
            public int maxDiamond {get;set;}
        }
        
        /// <summary>
        /// Same envelope as the Buyu variant.
        /// </summary>
        public class ActivityMajiangRewardsInfoResult
        {
            public string action { get; set; }
            public int userId { get; set; }
            public string actId { get; set; }
            public int gameId { get; set; }
            public int errcode { get; set; }
            public object errmsg { get; set; }
            public ActivityMajiangRewardInfoSubResult result { get; set; }
        }

        /// <summary>
        /// Mirrors ActivityBuyuRewardInfoSubResult without adPool and rule.
        /// </summary>
        public class ActivityMajiangRewardInfoSubResult
        {
            public string startTime { get; set; }
            public string endTime { get; set; }
            public List<LoginRewards> loginRewards { get; set; }
            public int totalCount { get; set; }
            //  每隔几天触发高倍奖励, 如果是0则表示不奖励
            public int cycleLeft { get; set; }
            //  高倍奖励
            public Reward extraReward { get; set; }
        }
        /// <summary>
        /// Claim reply for the Majiang variant.
        /// </summary>
        public class ActivityMajiangRewardsGetResult
        {
            public string action { get; set; }
            public int userId { get; set; }
            public string actId { get; set; }
            public int gameId { get; set; }
            public int errcode { get; set; }
            public object errmsg { get; set; }
            public ActivityMajiangRewardGetSubResult result { get; set; }
        }

        /// <summary>
        /// Same two fields as ActivityBuyuRewardGetSubResult.
        /// </summary>
        public class ActivityMajiangRewardGetSubResult
        {
            public List<Reward> rewards { get; set; }
            //  高倍奖励
            public Reward extraReward { get; set; }
        }
        
    /*处理一个奖励多商品数据结构*/
    public class ProductCollectionInfosItem {
        /// <summary>
        /// Expanded get/set blocks behave exactly like one-line auto-properties.
        /// </summary>
        public string backGround {
            get;
            set;
        }
        public string buttonUrl {
            get;
            set;
        }
        public string priceIcon {
            get;
            set;
        }
        public ProductInfo productInfo {
            get;
            set;
        }
        /// <summary>
        /// long count, so large bundle quantities fit.
        /// </summary>
        public long contentCount {
            get;
            set;
        }
        /// <summary>
        /// Purchase availability as a real bool, not an int flag.
        /// </summary>
        public bool canBuy {
            get;
            set;
        }
    }

    /// <summary>
    /// Title plus the list of products offered together.
    /// </summary>
    public class BaoxiangResult {
        public string title {
            get;
            set;
        }
        public List<ProductCollectionInfosItem> productCollectionInfos {
            get;
            set;
        }
    }

    /// <summary>
    /// Treasure box envelope. errmsg here is a string, not an object.
    /// </summary>
    public class ActivityBaoxiangResult {
        public string action {
            get;
            set;
        }
        public int userId {
            get;
            set;
        }
        public string actId {
            get;
            set;
        }
        public int gameId {
            get;
            set;
        }
        public int errcode {
            get;
            set;
        }
        public string errmsg {
            get;
            set;
        }
        public BaoxiangResult result {
            get;
            set;
        }
    }
    
    /// <summary>
    /// A rule line with a numeric type tag.
    /// </summary>
    public class RuleItem
    {
        public string text { get; set; }
        public int type { get; set; }
    }

    /// <summary>
    /// count is the amount one exchange costs and userCount the amount reported for the user.
    /// Nothing here compares them.
    /// </summary>
    public class CostItem
    {
        public int count { get; set; }

        public string desc { get; set; }

        public string itemId { get; set; }

        public string name { get; set; }

        public string picUrl { get; set; }

        public string typeId { get; set; }

        public int userCount { get; set; }
    }

    /// <summary>
    /// One exchange option: a list of costs, one Reward, and a limit made of countLimit, limitType
    /// as a string, and the user's own userCount.
    /// </summary>
    public class ExchangeListItem
    {
        public List<CostItem> cost { get; set; }

        public int countLimit { get; set; }

        public string des { get; set; }

        public string id { get; set; }

        public string limitType { get; set; }

        public Reward reward { get; set; }

        public int userCount { get; set; }
    }

    /// <summary>
    /// Exchange page payload with title, rule text and options.
    /// </summary>
    public class DuihuanResult
    {
        public string title { get; set; }

        public string rule { get; set; }

        public List<ExchangeListItem> exchangeList { get; set; }
    }
    
    /// <summary>
    /// Exchange shop envelope without userId or gameId. errmsg is a string.
    /// </summary>
    public class ActivityDuiHuanResult
    {
        public string action { get; set; }
        public string actId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public DuihuanResult result { get; set; }
    }
    
    
    /// <summary>
    /// Envelope for the end-game match promotion.
    /// </summary>
    public class ActivityEndGameMatchResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public object errmsg { get; set; }
        public EndGameMatchResult result { get; set; }
    }

    /// <summary>
    /// Only a picture and a live link.
    /// </summary>
    public class EndGameMatchResult
    {
        public string pic { get; set; }
        public string liveLink { get; set; }
    }
    
    public class ActivityCarnivalResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public object errmsg { get; set; }
        public CarnivalResult result { get; set; }
    }
    /// <summary>
    /// mailid is an int.
    /// </summary>
    public class CarnivalResult
    {
        public string pic { get; set; }
        public string theme { get; set; }
        public int mailid { get; set; }
    }
    
    //dy活动
    public class ActivityCarnivalDyResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public object errmsg { get; set; }
        public CarnivalDyResult result { get; set; }
    }
    
    /// <summary>
    /// Purchasable bundle: a product id, a diamond price as an int, a list of content items and a
    /// buy count. timePeriod stays a string.
    /// </summary>
    public class CarnivalDyResult
    {
        public string productId { get; set; }
        public List<RewardContent> content { get; set; }
        public int diamondCost { get; set; }
        public string timePeriod { get; set; }
        public string pic { get; set; }
        public int buyCount { get; set; }
    }
    /// <summary>
    /// Content entry with a levelType int alongside the usual item fields.
    /// </summary>
    public class RewardContent
    {
        public string itemId { get; set; }
        public int count { get; set; }
        public int levelType { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
    }
    /// <summary>
    /// Result of one exchange. failInfo carries the reason when status is not the success value.
    /// </summary>
    public class ExchangeResult
    {
        public string exchangeId { get; set; }
        public int status { get; set; }
        public Reward reward { get; set; }
        public string failInfo { get; set; }
    }
}
