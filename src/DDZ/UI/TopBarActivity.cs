/*
 * Defines response shapes for several top-bar activities: a ChunJieZhuTi picture, a mystery store
 * bonus timer, a Wish Daldalin activity with a claim step, a peak race entry, a push-message
 * reward, a lucky hunt, and a seven-day charge activity with its info and claim results. Some
 * envelopes carry only errcode and result, while others repeat the full action, user, activity,
 * game and error fields. Status values are plain ints or bools, with their meanings given in the
 * field comments.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
namespace DDZ.UI
{
    public class ActivityChunJieZhuTiResult
    {
        public int errcode { get; set; }

        public ActivityChunJieZhuTiDataResult result { get; set; }
    }

    /// <summary>
    /// The store envelope wraps a result type named as a shop; both names refer to this one
    /// payload.
    /// </summary>
    public class ActivityMysteryStoreResult
    {
        public int errcode { get; set; }
        public ActivityMysteryShopResult result { get; set; }
    }

    public class ActivityWishDaldalinResult
    {
        public int errcode { get; set; }
        public ActivityWishDaldalinFinalResult result { get; set; }
    }

    public class ActivityWishDaldalinRewardResult
    {
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public ActivityWishDaldalinFinalRewardResult result { get; set; }
    }

    public class ActivityMysteryShopResult
    {
        public float bonus { get; set; }
        public int leftSeconds { get; set; } //0已结束，间隔一半时间暴击

        /// <summary>
        /// 返回值1时代表到周年活动，可以显示红点
        /// </summary>
        public int isZhounian { get; set; }
    }

    public class ActivityWishDaldalinFinalResult
    {
        public int wished { get; set; } //0无法接爱心 1可接爱心
        public string pic { get; set; }
    }

    public class ActivityWishDaldalinFinalRewardResult
    {
        public int isOk { get; set; } //0不可领奖 1可以领取 2领取成功
        public long count { get; set; } //领到钻石的数量，前端显示用
    }

    public class ActivityChunJieZhuTiDataResult
    {
        public string pic { get; set; }
    }

    public class ActivityPeakRaceResult
    {
        public int errcode { get; set; }

        public ActivityPeakRaceDataResult result { get; set; }
    }

    public class ActivityPeakRaceDataResult
    {
        public string pic { get; set; }
        /// <summary>
        /// canJump is the only bool in this result; pic is a picture string.
        /// </summary>
        public bool canJump { get; set; }
    }

    public class ActivityPushMessageInfoResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public PushMessageInfoResult result { get; set; }
    }

    public class PushMessageInfoResult
    {
        public int isOk { get; set; }//0活动不存在 1正确
        public bool hasReward { get; set; }//是否领取 true已领取
    }

    public class ActivityPushMessageRewardResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public PushMessageRewardResult result { get; set; }
    }

    public class PushMessageRewardResult
    {
        /// <summary>
        /// Push-message rewards use Reward, while the seven-day charge results below use
        /// RewardItem.
        /// </summary>
        public List<Reward> rewards { get; set; }//奖励
        public int isOk { get; set; }//0活动不存在 1领取成功 2已领取
        public string tip { get; set; }//提示
    }

    public class ActivityLuckyHuntInfoResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public LuckyHuntInfoResult result { get; set; }
    }

    public class LuckyHuntInfoResult
    {
        public string pic { get; set; }//活动图
        public bool isUnlock { get; set; }//是否是解锁状态
    }
    public class ActivitySevenChargeInfoResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public SevenChargeInfoResult result { get; set; }
    }
    public class SevenChargeInfoResult
    {
        public int isOk { get; set; }//0活动不存在 1正确
        public string tips { get; set; }
        /// <summary>
        /// info defaults to null, so it stays null when the response omits it; check isOk before
        /// reading it.
        /// </summary>
        public SevenChargeInfo info { get; set; } = null;
    }
    public class SevenChargeInfo
    {
        public bool redPoint { get; set; }
        public int payDaysTotal { get; set; }//累计天数
        public int payDaysNow { get; set; }//当前连续天数
        public bool todayPay { get; set; }//今日是否充值过
        public string roleItemId { get; set; }//的角色aid
        public int state { get; set; }//0已领取，1未领取，2未达成
        /// <summary>
        /// boxRewards likewise stays null when the response does not include it.
        /// </summary>
        public SevenChargeBoxRewards boxRewards { get; set; } = null;//可以用来刷新钻石礼包单次充值
    }
    public class SevenChargeBoxRewards
    {
        public bool hasRewards { get; set; }
        public string desc { get; set; }
        /// <summary>
        /// These are RewardItem, the same type that UIRewardPopupsMgr takes, rather than the Reward
        /// lists used elsewhere.
        /// </summary>
        public List<RewardItem> rewards { get; set; }
    }

    public class ActivitySevenChargeRewardResult
    {
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public SevenChargeRewardResult result { get; set; }
    }
    public class SevenChargeRewardResult
    {
        public int isOk { get; set; }//0活动不存在 1领取成功 2已领取
        public string tip { get; set; }//提示
        /// <summary>
        /// Unlike PushMessageRewardResult, this claim result lists its rewards as RewardItem.
        /// </summary>
        public List<RewardItem> rewards { get; set; }
    }
}
