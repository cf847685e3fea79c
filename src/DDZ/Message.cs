/*
 * Plain data classes for the program's messages, grouped by feature: gift bundles, phone binding,
 * blind boxes, bulletins and activities, candy cards, levels, card markers, feedback, card-type
 * tables and carnival. Each class whose name ends in Package extends BaseNetReadPackage and adds a
 * result member beside the inherited cmd string; the result classes hold only properties and no
 * logic. Some replies nest, so the payload can sit two or three result levels deep. Status travels
 * under different names per type (code, ok, errcode, errMsg, msg, tips), so success has to be read
 * from the field that type actually declares. Reference-typed members start null until assigned,
 * and none of the classes enforce ranges, lengths or relations between fields.
 */
using System;
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// Base of every package class in this file. cmd is virtual, so a subclass could override its
    /// accessors, though none here does; a package otherwise carries only what its subclass adds,
    /// usually a single result member.
    /// </summary>
    public class BaseNetReadPackage
    {
        public virtual string cmd{get;set;}
    }

    #region 礼包国王

    public class BhdfGiftInfoPackage : BaseNetReadPackage
    {
        public BhdfGiftInfoResult result { get; set; }
    }
    
    /// <summary>
    /// Shares the action, userId, code and tips header with BhdfGiftRecvResult and
    /// BhdfGiftJSInfoResult, but the three classes have no common base, so code that reads the
    /// header has to be written once per type or duplicated.
    /// </summary>
    public class BhdfGiftInfoResult
    {
        public string action {
            get;
            set;
        }
        
        public int userId
        {
            get;
            set;
        }
        
        public int code
        {
            get;
            set;
        }
        
        public string tips {
            get;
            set;
        }
        
        /// <summary>
        /// Held as an int, whereas CarnivalInfoResult keeps startTime and endTime as strings, so
        /// the two kinds of time cannot be compared without converting one of them first.
        /// </summary>
        public int endTime
        {
            get;
            set;
        }

        // 打开礼包时使用的游戏模式 suchen-default代表默认模式
        public string bundlePlayMode { get; set; }
        
        // 跳转游戏时使用的游戏模式 suchen-default代表默认模式
        public string jumpToPlayMode { get; set; }
        
        /// <summary>
        /// A signed long, so it can hold a negative change as well as amounts above the int limit
        /// of 2,147,483,647.
        /// </summary>
        public long deltaChip { get; set; }
        
        public int pinnedBundleIndex { get; set; }
        /// <summary>
        /// A reference that stays null until assigned; nothing in this class creates it, so readers
        /// have to cope with both a null list and an empty one.
        /// </summary>
        public List<BundleRewardInfo> bundleList { get; set; }
    }

    /// <summary>
    /// Prices and chip amounts are long, status is int. Nothing here keeps currentReturnChip at or
    /// below maxReturnChip: a value of 1500 against a cap of 1000 is stored as is, and a status
    /// other than the two documented values is not rejected.
    /// </summary>
    public class BundleRewardInfo
    {
        // 礼包ID
        public string productId
        {
            get;
            set;
        }
        
        // 钻石价
        public long diamondPrice { get; set; }

        // 筹码数
        public long chipCount { get; set; }
        
        // 返筹码上限
        public long maxReturnChip { get; set; }
        
        // 当前返筹码数
        public long currentReturnChip { get; set; }

        // 状态 0-未领取 1-已领取
        public int status { get; set; }
    }
    
    public class BhdfGiftRecvPackage : BaseNetReadPackage
    {
        public BhdfGiftRecvResult result { get; set; }
    }
    
    public class BhdfGiftRecvResult
    {
        public string action {
            get;
            set;
        }
        
        public int userId
        {
            get;
            set;
        }
        
        public int code
        {
            get;
            set;
        }
        
        public string tips {
            get;
            set;
        }
        
        public int bundleIndex
        {
            get;
            set;
        }
        
        /// <summary>
        /// Uses the shared UI.Reward type, as do ActCandyCollectionReward, CandyExchangeResult and
        /// CandyTurntableResult, while phone binding, blind boxes and carnival each declare their
        /// own reward class with a different field set, so reward-display code cannot take all of
        /// them as one type.
        /// </summary>
        public List<UI.Reward> rewards { get; set; }
    }
    
    public class BhdfGiftJSInfoPackage : BaseNetReadPackage
    {
        public BhdfGiftJSInfoResult result { get; set; }
    }
    
    /// <summary>
    /// showIcon and targetType are plain ints with no values named in this file. bundlePlayMode
    /// repeats the field of the same name in BhdfGiftInfoResult, where the value standing for the
    /// default mode is documented.
    /// </summary>
    public class BhdfGiftJSInfoResult
    {
        public string action {
            get;
            set;
        }
        
        public int userId
        {
            get;
            set;
        }
        
        public int code
        {
            get;
            set;
        }
        
        public string tips {
            get;
            set;
        }
        
        public int showIcon
        {
            get;
            set;
        }
        
        public int targetType
        {
            get;
            set;
        }
        
        /// <summary>
        /// A long like the other chip amounts in this region, so values past the int range survive.
        /// </summary>
        public long nowChipCount { get; set; }
        
        public string bundlePlayMode { get; set; }
    }
    
/// <summary>
    /// 绑定手机号 发送验证码
    /// </summary>
    public class BindPhoneSendCodePackage : BaseNetReadPackage
    {
        /// <summary>
        /// The send-code step returns only a countdown in BindPhoneResultVo; that class has no code
        /// or message field, so a failure cannot be told apart by looking at it alone.
        /// </summary>
        public BindPhoneResultVo result { get; set; }
    }
    
    /// <summary>
    /// 绑定手机号
    /// </summary>
    public class BindPhonePackage : BaseNetReadPackage
    {
        public BindPhoneVo result { get; set; }
    }
    
    /// <summary>
    /// 手机号界面
    /// </summary>
    public class BindPhoneInfoResultPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Reaching the phone fields takes two hops: package.result is a BindPhoneInfoResultVo
        /// whose own result holds the BindPhoneInfoVo, for example pkg.result.result.is_bind.
        /// Either level can be null.
        /// </summary>
        public BindPhoneInfoResultVo result { get; set; }
    }

    public class BindPhoneInfoResultVo
    {
        public BindPhoneInfoVo result { get; set; }
    }

    public class BindPhoneInfoVo
    {
        /// <summary>
        /// The @ prefix lets the C# keyword switch serve as the identifier; the member's actual
        /// name is still switch, which is what reflection and name-based serializers see.
        /// </summary>
        public int @switch { get; set; } //绑定手机号的开关
        /// <summary>
        /// An int rather than a bool, so callers compare it with a number instead of testing it for
        /// truth.
        /// </summary>
        public int is_bind { get; set; } //是否已绑定
        public string bind_phone { get; set; } //已绑定的手机号
        public string bind_reward_url { get; set; } //绑定成功后展示的魔尊图片
        public string bind_bg_url { get; set; } //绑定弹窗的背景板
    }


    public class BindPhoneResultVo
    {
        public int countdown { get; set; }
    }
    
    public class BindPhoneVo
    {
        /// <summary>
        /// 错误码 200 为成功 其他为错误
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 文字提示
        /// </summary>
        public string msg { get; set; }
        /// <summary>
        /// 物品
        /// </summary>
        public List<BindPhoneReward> rewards { get; set; }
    }

    /// <summary>
    /// Separate from UI.Reward and from the blind-box reward classes; count is int here, while
    /// CarnivalReward uses long.
    /// </summary>
    public class BindPhoneReward
    {
        // 道具个数
        public int count { get; set; }
        // 描述
        public string desc { get; set; }
        // 道具id
        public string itemId { get; set; }
        // 道具icon
        public string pic { get; set; }
    }

    #endregion


    #region 盲盒

    public class BlindBoxInfoPackage : BaseNetReadPackage
    {
        public BlindBoxInfoResult result { get; set; }
    }


    /// <summary>
    /// Carries the whole state of one box in a single reply: positions already flipped, draws left
    /// before the big reward, a refresh flag and the preview pool. openIndex and rewardsPreview are
    /// references and start null until assigned.
    /// </summary>
    public class BlindBoxInfoResult
    {
        // 错误code (200)
        public string action { get; set; }
        
        // 玩家userId
        public int userId { get; set; }

        // 游戏游戏Id
        public int gameId { get; set; }

        // 错误提示
        public string errMsg { get; set; }
        
        // 礼包id
        public string productId { get; set; }
        
        // 盲盒道具
        public string blindBoxItemId { get; set; }
        
        // 盲戏道具数量
        public int blindBoxItemCount { get; set; }
        
        // 盲盒类型（roleWiteh-角色限时）
        public string blindBoxType { get; set; }
        
        // 规则Id
        public string ruleId { get; set; }
        
        // 盲盒角色
        public string showRoleItemId { get; set; }

        // 当前盲盒角色文本
        public string showRoleTips { get; set; }
        
        // 已翻开物品的下标
        public List<int> openIndex { get; set; }
        
        // 再抽取几次大奖
        public int getBigRewardsNeed { get; set; }
        
        // 下一次是否刷新 false（翻牌过程中，奖励尚未发生变化） true（奖励可能会发生变化）
        public bool refresh { get; set; }
        
        // 奖池
        public BlindBoxRewardPreviewInfo rewardsPreview { get; set; }

    }

    /// <summary>
    /// The pool is split into two independent lists, role and other; either can be null or empty
    /// without the other being affected.
    /// </summary>
    public class BlindBoxRewardPreviewInfo
    {
        public List<BlindBoxRewardInfo> role { get; set; }
        public List<BlindBoxRewardInfo> other { get; set; }
    }

    /// <summary>
    /// The same int isHide appears on BlindBoxOpenResult, where it sits on the reply to one flip
    /// rather than on each pool item.
    /// </summary>
    public class BlindBoxRewardInfo
    {
        public string itemId { get; set; }
        public int count { get; set; }

        public int isHide { get; set; } // 0 显示 1 隐藏
    }
    
    public class BlindBoxOpenPackage : BaseNetReadPackage
    {
        public BlindBoxOpenResult result { get; set; }
    }


    /// <summary>
    /// Reports a single index, whereas BlindBoxInfoResult reports a list of them in openIndex; both
    /// carry getBigRewardsNeed. The exchanged items come back as a list, so one flip can yield
    /// several BlindBoxExchangeReward entries.
    /// </summary>
    public class BlindBoxOpenResult
    {
        // 错误code (200)
        public string action { get; set; }
        
        // 玩家userId
        public int userId { get; set; }

        // 游戏游戏Id
        public int gameId { get; set; }

        // 错误提示
        public string errMsg { get; set; }
        
        public int isHide { get; set; }
        
        // 兑换物品
        public List<BlindBoxExchangeReward> rewards { get; set; }
        
        // 兑换物品的下标
        public int index { get; set; }
        
        // 再抽取几次大奖
        public int getBigRewardsNeed { get; set; }
    }

    /// <summary>
    /// fromItem is an OriginProductInfo with its own item id and count, separate from this reward's
    /// itemId and count; removed is an int whose values are not named in this file.
    /// </summary>
    public class BlindBoxExchangeReward
    {
        // 道具id
        public string itemId { get; set; }

        // 数量
        public int count { get; set; }

        // 名称
        public string desc { get; set; }

        // 提示
        public string tips { get; set; }

        public OriginProductInfo fromItem { get; set; }

        public int removed { get; set; }
    }

    /// <summary>
    /// The same itemId and count pair as BlindBoxRewardInfo without isHide, kept as a class of its
    /// own.
    /// </summary>
    public class OriginProductInfo
    {
        // 道具id
        public string itemId { get; set; }
        // 数量
        public int count { get; set; }
    }

    #endregion
    
    #region 公告

    /// <summary>
    /// 冠名赛事列表
    /// </summary>
    public class BulletinListPackage : BaseNetReadPackage
    {
        /// <summary>
        /// BulletinListPackage and BulletinBenefitListPackage both wrap UI.ActWxResult and declare
        /// nothing else, so the two classes differ only in name and one handler can read either
        /// payload.
        /// </summary>
        public UI.ActWxResult result { get; set; }
    }
    
    /// <summary>
    /// 冠名赛事奖款
    /// </summary>
    public class BulletinBenefitListPackage : BaseNetReadPackage
    {
        public UI.ActWxResult result { get; set; }
    }
    
    /// <summary>
    /// 活动通知
    /// </summary>
    public class BulletinProclaimPackage : BaseNetReadPackage
    {
        public UI.ProclaimResult result { get; set; }
    }
    
    /// <summary>
    /// 活动 要闻 信息
    /// </summary>
    public class BulletinActivityPackage : BaseNetReadPackage
    {
        public UI.ActWxActivityInfoOutResult result { get; set; }
    }

    /// <summary>
    /// 赛季充值
    /// </summary>
    public class BulletinSeasonChargePackage : BaseNetReadPackage
    {
        public UI.ActivitySeasonInfoResult result { get; set; }
    }
    
    /// <summary>
    /// 赛季充值大礼包弹窗
    /// </summary>
    public class BulletinSeasonChargeBoxPopwndPackage : BaseNetReadPackage
    {
        public UI.SeasonChargeBoxPopwndResult result { get; set; }
        /// <summary>
        /// The only package in this file with a second payload member beside result; the @ prefix
        /// lets the keyword params be used as its name.
        /// </summary>
        public UI.SeasonChargeBoxPopwndParams @params { get; set; }
    }
    
    /// <summary>
    /// 签到视频领钻石 - 页面数据
    /// </summary>
    public class BulletinVideoRewardInfoPackage : BaseNetReadPackage
    {
        public UI.ActivityVideoRewardInfoResult result { get; set; }
    }
    
    /// <summary>
    /// 签到视频领钻石 - 选择数额
    /// </summary>
    public class BulletinVideoRewardSelectPackage : BaseNetReadPackage
    {
        public UI.ActivityVideoRewardSelectResult result { get; set; }
    }
    
    /// <summary>
    /// 签到视频领钻石 - 领取
    /// </summary>
    public class BulletinVideoRewardGetPackage : BaseNetReadPackage
    {
        public UI.ActivityVideoRewardGetResult result { get; set; }
    }
    
    /// <summary>
    /// CDKEY兑换
    /// </summary>
    public class BulletinActCDKEYRewardPackage : BaseNetReadPackage
    {
        public UI.ACTCDKEYExchangeRewardGetResult result { get; set; }
    }
    
    /// <summary>
    /// 粉丝福利
    /// </summary>
    public class BulletinActFunsWelfareRewardPackage : BaseNetReadPackage
    {
        public UI.FunsWelfareRewardGetResult result { get; set; }
    }
    
    /// <summary>
    /// The Buyu feature splits into an info package and a get package, each with its own result
    /// type, so a reply has to be read into the class that matches its step.
    /// </summary>
    public class BulletinBuyuRewardsInfoPackage : BaseNetReadPackage
    {
        public UI.ActivityBuyuRewardsInfoResult result { get; set; }
    }
    
    public class BulletinBuyuRewardsGetPackage : BaseNetReadPackage
    {
        public UI.ActivityBuyuRewardsGetResult result { get; set; }
    }
    
    /// <summary>
    /// Four packages cover the tomorrow-gift feature (gift, rule, reward, tip), each wrapping a
    /// different UI result type.
    /// </summary>
    public class BulletinTomorrowGiftPackage : BaseNetReadPackage
    {
        public UI.ActivityTomorrowGiftResult result { get; set; }
    }
    
    public class BulletinTomorrowGiftRulePackage : BaseNetReadPackage
    {
        public UI.ActivityTomorrowGiftRuleResult result { get; set; }
    }
    
    public class BulletinTomorrowGiftRewardPackage : BaseNetReadPackage
    {
        public UI.ActivityTomorrowGiftRewardResult result { get; set; }
    }
    
    public class BulletinTomorrowGiftTipPackage : BaseNetReadPackage
    {
        public UI.ActivityTomorrowGiftTipResult result { get; set; }
    }
    
    
    /// <summary>
    /// 麻将奖励进度
    /// </summary>
    public class BulletinMajiangRewardsInfoPackage : BaseNetReadPackage
    {
        public UI.ActivityMajiangRewardsInfoResult result { get; set; }
    }
    
    /// <summary>
    /// 领取麻将奖励
    /// </summary>
    public class BulletinMajiangRewardsGetPackage : BaseNetReadPackage
    {
        public UI.ActivityMajiangRewardsGetResult result { get; set; }
    }
    
    /// <summary>
    /// 每日宝箱
    /// </summary>
    public class BulletinBaoxiangPackage : BaseNetReadPackage
    {
        public UI.ActivityBaoxiangResult result { get; set; }
    }
    
    
    /// <summary>
    /// 超级兑换
    /// </summary>
    public class BulletinDuiHuanPackage : BaseNetReadPackage
    {
        public UI.ActivityDuiHuanResult result { get; set; }
    }
    
    /// <summary>
    /// 赛元宵大赛
    /// </summary>
    public class BulletinEndGameMatchPackage : BaseNetReadPackage
    {
        public UI.ActivityEndGameMatchResult result { get; set; }
    }

    /// <summary>
    /// 赛元宵大赛 - 狂欢活动
    /// </summary>
    public class BulletinCarnivalPackage : BaseNetReadPackage
    {
        public UI.ActivityCarnivalResult result { get; set; }
    }
    
     public class ExchangeReturnPackage : BaseNetReadPackage
    {
        public UI.ExchangeReturnResult result { get; set; }
    }
    
    /// <summary>
    /// 赛元宵大赛 - 狂欢活动 - 兑换
    /// </summary>
    public class BulletinCarnivalDyPackage : BaseNetReadPackage
    {
        public UI.ActivityCarnivalDyResult result { get; set; }
    }
    
    public class ShowRewardsPackage : BaseNetReadPackage
    {
        public UI.ShowRewardsResult result { get; set; }
    }
    
    /// <summary>
    /// 悬赏榜活动
    /// </summary>
    public class ScoreboardActivityPreviewPackage : BaseNetReadPackage
    {
        public UI.ScoreboardActivityPreviewResult result { get; set; }
    }
    
    
    /// <summary>
    /// 曜舞人生招募大赛
    /// </summary>
    public class RecruitmentActivityPreviewPackage : BaseNetReadPackage
    {
        public UI.RecruitmentActivityPreviewResult result { get; set; }
    }

    /// <summary>
    /// 曜舞人生招募大赛 报名
    /// </summary>
    public class RecruitmentActivityApplyPackage : BaseNetReadPackage
    {
        public UI.RecruitmentActivityApplyResult result { get; set; }
    }

    /// <summary>
    /// 契约者的日常-对局
    /// </summary>
    public class ActDailyGamePackage : BaseNetReadPackage
    {
        public UI.ActivityDailyGameResp result { get; set; }
    }
    
    /// <summary>
    /// 契约者的日常-星币对局
    /// </summary>
    public class ActDailyGameStarCoinPackage : BaseNetReadPackage
    {
        public UI.ActivityDailyStarCoinGameResp result { get; set; }
    }
    
    /// <summary>
    /// 競技場
    /// </summary>
    public class ActArenaOBPackage : BaseNetReadPackage
    {
        public UI.ActivityArenaOBResp result { get; set; }
    }
    
    /// <summary>
    /// 契约者的日常-领取礼包
    /// </summary>
    public class ActDailyGameRewardPackage : BaseNetReadPackage
    {
        public UI.ActDailyGameRewardReceiveResp result { get; set; }
    }
    /// <summary>
    /// 活动手机CDK
    /// </summary>
    public class ActCDKPackage : BaseNetReadPackage
    {
        public UI.ActivityCDKResp result{ get; set; }
    }


    /// <summary>
    /// 粉丝福利用户信息
    /// </summary>
    public class ActFunsWelfareInfoPackage : BaseNetReadPackage
    {
        public UI.ActivityFunsWelfareInfoResult result { get; set; }
    }
    /// <summary>
    /// 盲盒 活动 信息
    /// </summary>
    public class ActSigninBoxPackage : BaseNetReadPackage
    {
        public UI.ActivitySigninBoxResp result { get; set; }
    }
    /// <summary>
    /// 盲盒 领取匣子阶段奖励
    /// </summary>
    public class ActSigninBoxRewardsPackage : BaseNetReadPackage
    {
        public UI.ActivitySigninBoxRewardResp result { get; set; }
    }
    
    /// <summary>
    /// The Desc and Rank packages belong to the same feature but wrap different result types, so a
    /// reply cannot be read into the other class.
    /// </summary>
    public class ActDefending_Anchor_DescPackage : BaseNetReadPackage
    {
        public UI.Defending_Anchor_DescResp result { get; set; }
    }
    
    public class ActDefending_Anchor_RankPackage : BaseNetReadPackage
    {
        public UI.Defending_Anchor_RankResp result { get; set; }
    }
    
    /// <summary>
    /// IOS - 预约游戏活动
    /// </summary>
    public class BulletinIOSSubscribePackage : BaseNetReadPackage
    {
        public UI.ActivityIOSSubscribeResult result { get; set; }
    }
    
    /// <summary>
    /// IOS - 预约游戏活动奖励
    /// </summary>
    public class BulletinIOSSubscribeRewardPackage : BaseNetReadPackage
    {
        public UI.ActivityIOSSubscribeRewardResult result { get; set; }
    }
    
    /// <summary>
    /// 投票活动
    /// </summary>
    public class ActivityVotingPackage : BaseNetReadPackage
    {
        public UI.ActivityVotingResult result { get; set; }
    }
    
    /// <summary>
    /// 春节主题活动 - 资料库数据
    /// </summary>
    public class ActivityChunJieZhuTiPackage : BaseNetReadPackage
    {
        public UI.ActivityChunJieZhuTiResult result { get; set; }
    }
    
    /// <summary>
    /// 热销款
    /// </summary>
    public class ActivityMysteryStorePackage : BaseNetReadPackage
    {
        public UI.ActivityMysteryStoreResult result { get; set; }
    }
    
    /// <summary>
    /// 彩蛋-成泽带你赚大钱
    /// </summary>
    public class ActivityWishDaldalinPackage : BaseNetReadPackage
    {
        public UI.ActivityWishDaldalinResult result { get; set; }
    }
    
    public class ActivityWishDaldalinRewardPackage : BaseNetReadPackage
    {
        public UI.ActivityWishDaldalinRewardResult result { get; set; }
    }
    
    /// <summary>
    /// 推送活动 - 推送内容
    /// </summary>
    public class ActivityPushMessageInfoPackage : BaseNetReadPackage
    {
        public UI.ActivityPushMessageInfoResult result { get; set; }
    }
    
    /// <summary>
    /// 推送活动 - 领取
    /// </summary>
    public class ActivityPushMessageRewardPackage : BaseNetReadPackage
    {
        public UI.ActivityPushMessageRewardResult result { get; set; }
    }
    
    /// <summary>
    /// 抓棉花糖 - 活动信息
    /// </summary>
    public class ActivityLuckyHuntInfoPackage : BaseNetReadPackage
    {
        public UI.ActivityLuckyHuntInfoResult result { get; set; }
    }
    
    public class ActivityPeakRacePackage : BaseNetReadPackage
    {
        public UI.ActivityPeakRaceResult result { get; set; }
    }
    
    /// <summary>
    /// SevenCharge follows the same info-then-reward split as the other activities, with a separate
    /// result type for each step.
    /// </summary>
    public class ActivitySevenChargeInfoPackage : BaseNetReadPackage
    {
        public UI.ActivitySevenChargeInfoResult result { get; set; }
    }
    
    public class ActivitySevenChargeRewardPackage : BaseNetReadPackage
    {
        public UI.ActivitySevenChargeRewardResult result { get; set; }
    }
    #endregion
    
    #region 糖果缤纷活动
    /// <summary>
    /// Three levels deep: package.result is an ActCandyCollectionResp holding errcode and errmsg,
    /// and resp.result is an ActCandyCollectionInfo with its own code and info, so one reply can
    /// carry two separate statuses.
    /// </summary>
    public class ActCandyCollectionPackage : BaseNetReadPackage
    {
        public  ActCandyCollectionResp result { get; set; }
    }
    

    public class ActCandyCollectionResp
    {
        public string action { get; set; }
        
        /// <summary>
        /// errcode and errmsg sit on the outer response while code and info sit on the inner one;
        /// both levels have to be checked before the card data is used.
        /// </summary>
        public int errcode{ get; set; }
        
        public string errmsg { get; set; }
        
        public ActCandyCollectionInfo result { get; set; }
    }

    /// <summary>
    /// cards lists what is held by kindId with a count, and card_pool lists slots that also carry a
    /// kindId, so the two lists can be matched on that key. turnplateCount against
    /// turnplateMaxCount gives free lights used or left, for example 2 of 3; nothing here keeps the
    /// first at or below the second.
    /// </summary>
    public class ActCandyCollectionInfo
    {
        public int code { get; set; }
        
        public string info { get; set; }
        
        // 已经持有的卡牌id列表
        public List<ActCandyCollectionHoldCard> cards { get; set; }
        
        // 卡池
        public List<ActCandyCollectionCardPoolItem> card_pool { get; set; }
        
        /// <summary>
        /// Each ActCandyCollectionReward groups card ids in cardIdList and tracks progress as
        /// rewardCount out of maxRewardCount, for example 3 of 5.
        /// </summary>
        public List<ActCandyCollectionReward> cardClass { get; set; }
        
        // 当前免费点亮次数
        public int turnplateCount { get; set; }
        
        // 最大免费点亮次数
        public int turnplateMaxCount { get; set; }
    }
    
    /// <summary>
    /// One entry pairs a kindId with a count; nothing here stops the same kindId from appearing
    /// twice in the list.
    /// </summary>
    public class ActCandyCollectionHoldCard
    {
        // 卡牌id
        public string kindId { get; set; }
        
        // 卡牌数量
        public int count { get; set; }
    }
    
    // 卡池内卡牌数据
    public class ActCandyCollectionCardPoolItem
    {
        /// <summary>
        /// id is a string separate from kindId, and index is the slot position, so two slots can
        /// share a kindId while keeping different ids. bright and isPrecious are int flags, and
        /// brightCount is not bounded by maxBrightCount in this class.
        /// </summary>
        public string id { get; set; }
        
        // 卡池内位置下标
        public int index { get; set; }
        
        // 是否高亮
        public int bright { get; set; }
        
        // 卡牌id
        public string kindId { get; set; }
        
        // 高亮进度
        public int brightCount { get; set; }
        
        // 最大高亮进度
        public int maxBrightCount { get; set; }
        
        // 是否稀有物品
        public int isPrecious { get; set; }
    }
    
    /// <summary>
    /// isReward is an int flag, not a bool. rewardCount is not capped at maxRewardCount here, so a
    /// display computing the fraction should not assume it stays at or below 1.
    /// </summary>
    public class ActCandyCollectionReward
    {
        public string id { get; set; }
        
        // 索引
        public int index { get; set; }
        
        public string name { get; set; }
        
        // 收集到的卡牌个数
        public int rewardCount { get; set; }
        
        // 最大卡牌数量
        public int maxRewardCount { get; set; }
        
        // 奖励内容
        public List<UI.Reward> rewards { get; set; }
        
        // 卡牌id列表
        public List<string> cardIdList { get; set; }
        
        // 是否领取奖励
        public int isReward { get; set; }
    }

    /// <summary>
    /// Same three-level shape as the collection reply: outer errcode and errmsg, then an inner code
    /// and info plus a single cardId string.
    /// </summary>
    public class CandyBrightPackage:BaseNetReadPackage
    {
        public CandyBrightResp result{ get; set; }
    }

    public class CandyBrightResp
    {
        public int errcode { get; set; }
        
        public string errmsg { get; set; }
        
        public BrightResult result { get; set; }
    }
    

    public class BrightResult
    {
        public int code { get; set; }
        
        public string info { get; set; }
        
        public string cardId { get; set; }
    }
    
    /// <summary>
    /// The inner CandyExchangeResult carries code but no info string, unlike the bright and
    /// turntable results, so only the numeric code can report an inner failure.
    /// </summary>
    public class CandyRewardExchangePackage : BaseNetReadPackage
    {
        public CandyRewardExchangeResp result{ get; set; }
    }
    
    public class CandyRewardExchangeResp
    {
        public int errcode { get; set; }
        
        public string errmsg { get; set; }
        
        public CandyExchangeResult result { get; set; }
    }
    
    public class CandyExchangeResult
    {
        public int code { get; set; }
        
        // 兑换的卡牌类型
        public string cardClassId { get; set; }

        public List<UI.Reward> rewards { get; set; }
    }

    public class CandyTurntablePackage:BaseNetReadPackage
    {
        public CandyTurntableResp result;
    }
    
    public class CandyTurntableResp
    {
        public int errcode { get; set; }
        
        public string errmsg { get; set; }
        
        public CandyTurntableResult result { get; set; }
    }
    
    /// <summary>
    /// index is a single int and reward a single UI.Reward rather than a list, unlike
    /// CandyExchangeResult, which returns a list of rewards.
    /// </summary>
    public class CandyTurntableResult
    {
        public int code { get; set; }
        
        public string info { get; set; }
        
        public int index { get; set; }
        
        public UI.Reward reward { get; set; }   
    }
    
    public class CandyTurntableBarragePackage:BaseNetReadPackage
    {
        public CandyTurntableBarrageResp result { get; set; }
    }
    
    /// <summary>
    /// Unlike the other candy responses it has no errcode or errmsg, so only the inner code and
    /// info report status.
    /// </summary>
    public class CandyTurntableBarrageResp
    {
        public CandyTurntableBarrageResult result { get; set; }
    }
    
    public class CandyTurntableBarrageResult
    {
        public int code { get; set; }
        
        public string info { get; set; }
        
        public List<string> barrageList { get; set; }
    }
    
    #endregion
    
    #region 蚕局活动

    /// <summary>
    /// 获取蚕局关卡信息
    /// </summary>
    public class CanjuLevelsInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// The Canju packages wrap their info classes directly with no extra response layer, and
        /// status is the int ok instead of code.
        /// </summary>
        public CanjuLevelsInfo result { get; set; }
    }
    
    /// <summary>
    /// 进入蚕局牌桌
    /// </summary>
    public class CanjuEnterTablePackage : BaseNetReadPackage
    {
        public CanjuTableInfo result { get; set; }
    }

    /// <summary>
    /// roundNum counts passed levels against maxRoundNum, for example 4 of 10; nothing ties the two
    /// together, and bigRound is a list of strings that starts null.
    /// </summary>
    public class CanjuLevelsInfo
    {
        // 指令
        public string action { get; set; }

        // 状态
        public int ok { get; set; }
        
        // 已通过的关卡
        public int roundNum { get; set; }

        // 最大关卡数
        public int maxRoundNum { get; set; }

        // 本大轮规则
        public List<string> bigRound { get; set; }
    }

    /// <summary>
    /// Three independent counters; no relation between clearGamerCount, challengeCount and
    /// totalRoundCount is enforced here.
    /// </summary>
    public class CanjuTableInfo
    {
        // 指令
        public string action { get; set; }

        // 状态
        public int ok { get; set; }

        // 击败敌人数
        public int clearGamerCount { get; set; }
        
        // 已挑战的对手数
        public int challengeCount { get; set; }
        
        // 总牌局数
        public int totalRoundCount { get; set; }
    }
    #endregion

    #region 卡牌素材
    /// <summary>
    /// Each of the four card-marker packages wraps the UI type whose name is its own name without
    /// the Package suffix, for example GetCardMarkerCountVoPackage holds a UI.GetCardMarkerCountVo.
    /// </summary>
    public class GetCardMarkerCountVoPackage : BaseNetReadPackage
    {
        public UI.GetCardMarkerCountVo result { get; set; }
    }
    public class ShowCardMarkerVoPackage : BaseNetReadPackage
    {
        public UI.ShowCardMarkerVo result { get; set; }
    }
    public class BuyCardMarkerVoPackage : BaseNetReadPackage
    {
        public UI.BuyCardMarkerVo result { get; set; }
    }
    public class ExchangeCardMarkerVoPackage : BaseNetReadPackage
    {
        public UI.ExchangeCardMarkerVo result { get; set; }
    }
    #endregion

    #region 反馈
    /// <summary>
    /// Same naming pattern as the card-marker packages: dropping Package from the class name gives
    /// the wrapped UI result type.
    /// </summary>
    public class FeedbackVoPackage : BaseNetReadPackage
    {
        public UI.FeedbackVo result { get; set; }
    }
    public class FeedbackConfirmVoPackage : BaseNetReadPackage
    {
        public UI.FeedbackConfirmVo result { get; set; }
    }

    #endregion

    #region 牌型合成表

    /// <summary>
    /// info is a list of CardTypeCollectIconItem, each pairing a playMode string with an int redDot
    /// flag.
    /// </summary>
    public class CardTypeCollectIconPackage : BaseNetReadPackage
    {
        public CardTypeCollectIconInfo result { get; set; }
    }
    
    public class CardTypeCollectIconInfo
    {
        // 牌型合成表图标集合
        public List<CardTypeCollectIconItem> info { get; set; }
    }

    public class CardTypeCollectIconItem
    {
        public string playMode { get; set; } //游戏模式
        public int redDot { get; set; } //是否需要小红点
    }

    public class CardTypeCollectPackage : BaseNetReadPackage
    {
        public CardTypeCollectInfo result { get; set; }
    }
    
    /// <summary>
    /// Rows are grouped by theme in fanInfos, each CardTypeCollectThemeInfo holding its rows in
    /// data; playMode uses the same field name as the icon items, so icon and table can be matched
    /// on it.
    /// </summary>
    public class CardTypeCollectInfo
    {
        // 错误码
        public int code { get; set; }
        
        // 游戏规则文案
        public string ruleDesc { get; set; }
        
        // 0折获取线，不传默认获取金币99w以上的福牌
        public int goldNeedCount { get; set; }
        public string tips { get; set; }

        public string playMode { get; set; } //游戏模式

        public List<CardTypeCollectThemeInfo> fanInfos { get; set; }
        
    }

    public class CardTypeCollectThemeInfo
    {
        public string theme { get; set; }  //卡牌主体 ，null时为废牌主体
        public List<CardTypeCollectItem> data { get; set;}
    }

    // 牌品
    [Serializable]
    public class CardTypeCollectItem
    {
        /// <summary>
        /// The Serializable attribute, the only one in this file, marks the class for .NET runtime
        /// serialization. Among its fields wr is the only double and mw the only long; the rest are
        /// int apart from the string fan.
        /// </summary>
        public int index { get; set; }
        public string fan { get; set; }
        public int pc { get; set; }
        public int mm { get; set; }
        public double wr { get; set; } //数据带小数点显示
        public long mw { get; set; } //数据带小数点显示
        public int c { get; set; }
        public int cg { get; set; }
        public int vi { get; set; }
        public int lu { get; set; }
        public int lug { get; set; }
    }

    #endregion
    
    #region 狂欢

    /// <summary>
    /// show is an int following the 0 and 1 values in its comment rather than a bool.
    /// </summary>
    public class CarnivalDyIconPackage : BaseNetReadPackage
    {
        public CarnivalDyIconPackageResult result { get; set; }
    }
    
    public class CarnivalDyIconPackageResult
    {
        // 0不显示 1显示
        public int show { get; set; }
    }
    
    /// <summary>
    /// count is long here, while BindPhoneReward and the blind-box reward classes use int; pic and
    /// pic_yuan are two separate image strings.
    /// </summary>
    public class CarnivalReward
    {
        public long count { get; set; }
        public string itemId { get; set; }
        public string name { get; set; }
        public string pic { get; set; }
        public string pic_yuan { get; set; }
        public string desc { get; set; }
        public string tip { get; set; }
    }
    
    /// <summary>
    /// price is a string, not a number, so any arithmetic or comparison on it needs parsing first.
    /// </summary>
    public class  CarnivalProduct
    {
        public string id { get; set; }
        public string name { get; set; }
        public string price { get; set; }
    }
    
    
    public class CarnivalRedInfoPackage : BaseNetReadPackage
    {
        public CarnivalRedInfo result { get; set; }
    }

    public class CarnivalRedInfo
    {
        public CarnivalRedState tabRedPointState { get; set; }
    }
    
    /// <summary>
    /// The flags do not share one meaning: for signin a 1 means claimed, while for challenge_gift
    /// and special_package a 1 means unclaimed, so a single test applied to all three would light
    /// the wrong red dots.
    /// </summary>
    public class CarnivalRedState
    {
        // Tab
        // 签到领取逻辑1-已领取 0-奖励未领取
        public int signin { get; set; }
        // 挑战礼包逻辑0-已领取 1-奖励未领取
        public int challenge_gift { get; set; }
        // 华丽礼包逻辑0-已领取 1-奖励未领取
        public int special_package { get; set; }
    }

    public class CarnivalInfoPackage : BaseNetReadPackage
    {
        public CarnivalInfoResult result { get; set; }
    }

    /// <summary>
    /// startTime, endTime and type are strings; type's documented values are digits, so it is
    /// compared with "1" rather than 1. showActs and actNames are two separate lists, and nothing
    /// here keeps them the same length.
    /// </summary>
    public class CarnivalInfoResult
    {
        public int code { get; set; }
        
        public string startTime { get; set; }
        
        public string endTime { get; set; }
        
        // 相关活动
        public List<string> showActs { get; set; }
        
        // 活动名称
        public List<string> actNames { get; set; }
        
        // 图标类型 1缤纷糖果 2蚕局活动 3签到视频
        public string type { get; set; }
        
        //活动Icon地址
        public string iconUrl { get; set; }
        public string richTime { get; set; }
    }
    
    public class CarnivalSignInInfoPackage : BaseNetReadPackage
    {
        public CarnivalSignInInfo result { get; set; }
    }
    
    public class CarnivalSignInClaimPackage : BaseNetReadPackage
    {
        public CarnivalSignInClaimResult result { get; set; }
    }

    /// <summary>
    /// rewards is a reference that starts null until assigned, so callers check for null as well as
    /// for an empty list before showing claimed items.
    /// </summary>
    public class CarnivalSignInClaimResult
    {
        public int code { get; set; }
        
        // 物品信息
        public List<CarnivalReward> rewards { get; set; }
    }

    #endregion
}
