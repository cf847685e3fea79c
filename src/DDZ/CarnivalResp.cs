using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// Shape of the festival sign-in reply; it has a free track and a supreme track, and each track
    /// has its own task list.
    /// </summary>
    public class CarnivalSignInInfo
    {
        /// <summary>
        /// The result code is read here without an outer package wrapper, so whatever wraps this
        /// type has to supply it.
        /// </summary>
        public int code { get; set; }
        public string bgUrl { get; set; }
        public string freeRuleDesc { get; set; }
        public string supremeRuleDesc { get; set; }
        public string ruleDetail { get; set; }
        /// <summary>
        /// 签到任务列表
        /// </summary>
        public List<SignInTask> signinTasks { get; set; }
        /// <summary>
        /// 签到任务列表
        /// </summary>
        public List<SignInTask> supremeTasks { get; set; }
        /// <summary>
        /// 至尊版是否已经激活 0-没激活 1-激活
        /// </summary>
        public int isActivate { get; set; }
        /// <summary>
        /// 可领取奖励列表
        /// </summary>
        public List<CarnivalReward> content { get; set; }
        /// <summary>
        /// 至尊版商品对象
        /// </summary>
        public CarnivalProduct productInfo { get; set; }
        /// <summary>
        /// 长条图片
        /// </summary>
        public string bannerUrl { get; set; }
        /// <summary>
        /// 奖池富文本 免费版
        /// </summary>
        public string richFreeDesc { get; set; }
        /// <summary>
        /// 奖池富文本 至尊版
        /// </summary>
        public string richSupremeDesc { get; set; }
    }

    /// <summary>
    /// One sign-in task, shared by the free track and the supreme track.
    /// </summary>
    public class SignInTask
    {
        public string taskId { get; set; }
        /// <summary>
        /// The state value is passed through as the server sends it, and no values are defined
        /// here.
        /// </summary>
        public int state { get; set; }
        public List<CarnivalReward> rewards { get; set; }
        /// 双端715活动
        public string desc { get; set; }
    }

    /// <summary>
    /// Reply wrapper for the festival gift event; the payload sits under result.
    /// </summary>
    public class CarnivalGiftInfoPackage: BaseNetReadPackage
    {
        public CarnivalGiftInfo result { get; set; }
    }

    public class CarnivalGiftInfo
    {
        public int code { get; set; }
        public string bgUrl { get; set; }
        public string ruleDesc { get; set; }
        /// <summary>
        /// 富文本描述
        /// </summary>
        public string richDesc { get; set; }
        public string ruleDetail { get; set; }
        public List<CarnivalGiftProduct> products { get; set; }
        /// <summary>
        /// 长条图片
        /// </summary>
        public string bannerUrl { get; set; }
    }

    /// <summary>
    /// One purchasable gift. dayLimit and canBuy are plain ints, so callers compare numbers and do
    /// not test a bool.
    /// </summary>
    public class CarnivalGiftProduct
    {
        /// <summary>
        /// 每日限购数量
        /// </summary>
        public int dayLimit { get; set; }
        /// <summary>
        /// 能不能买
        /// </summary>
        public int canBuy { get; set; }
        public List<CarnivalReward> content { get; set; }
        public CarnivalProduct productInfo { get; set; }
    }
    /// <summary>
    /// Reply wrapper for the festival challenge event.
    /// </summary>
    public class CarnivalChallengeInfoPackage : BaseNetReadPackage
    {
        public CarnivalChallengeInfo result { get; set; }
    }

    /// <summary>
    /// The challenge page has three separate task lists, and all three use the same task shape.
    /// </summary>
    public class CarnivalChallengeInfo
    {
        public int code { get; set; }
        public string bgUrl { get; set; }
        public string ruleDesc { get; set; }
        /// <summary>
        /// 富文本描述
        /// </summary>
        public string richDesc { get; set; }
        public string ruleDetail { get; set; }
        public List<CarnivalChallengeTask> signinTaskInfos { get; set; }
        public List<CarnivalChallengeTask> activeTaskInfos { get; set; }
        public List<CarnivalChallengeTask> challengeTaskInfos { get; set; }
        /// <summary>
        /// 长条图
        /// </summary>
        public string bannerUrl { get; set; }
    }

    /// <summary>
    /// One challenge task. progress counts up toward totalCount, and rewardState decides whether
    /// the claim button shows.
    /// </summary>
    public class CarnivalChallengeTask
    {
        public string taskId { get; set; }
        public string desc { get; set; }
        //奖励
        public List<CarnivalReward> rewards { get; set; }
        //任务总进度
        public int totalCount { get; set; }
        //当前任务进度
        public int progress { get; set; }
        // 领取状态: 1可领取 2已完成/已领取
        public int rewardState { get; set; }
        // 可跳转的任务时才返
        public CarnivalChallengeTodoTask jumpTo { get; set; }
    }

    /// <summary>
    /// The jump target for a task. It is present only when the task can send the player somewhere.
    /// </summary>
    public class CarnivalChallengeTodoTask
    {
        //跳转类型：多人大厅,咚咚私场+5种玩法
        public string jumpType { get; set; }
        // 跳转参数:为空表示：不构造类型的任务领取跳转，有内容表示:需要跳转的玩法
        public CarnivalChallengePlayMode @params { get; set; }
    }

    // 详情
    public class CarnivalChallengePlayMode
    {
        // 玩法类型 0-叫分地主模式 1-抢地主模式 2-二人斗地主 3-押分地主模式 4-立即加倍地主
        public string playMode { get; set; }
        // tab类型 仅当jumpType传入咚咚私场时需要传对应tab 新手房0 普通房1 高级房2 精英房3 共4
        public string tab { get; set; }
    }

    /// <summary>
    /// Reply to a challenge reward claim.
    /// </summary>
    public class CarnivalChallengeClaimPackage : BaseNetReadPackage
    {
        public CarnivalChallengeClaimResult result { get; set; }
    }

    public class CarnivalChallengeClaimResult
    {
        /// <summary>
        /// 返回码: 0成功 非0失败
        /// </summary>
        public int code { get; set; }
        /// <summary>
        /// 奖励列表 成功才返回
        /// </summary>
        public List<CarnivalReward> rewards { get; set; }
    }

    /// <summary>
    /// Reply with the daily box page state.
    /// </summary>
    public class CarnivalDailyBoxPackage : BaseNetReadPackage
    {
        public CarnivalDailyBoxResult result { get; set; }
    }

    public class CarnivalDailyBoxResult
    {
        public int code { get; set; }
        /// <summary>
        /// 背景图路径
        /// </summary>
        public string bgUrl { get; set; }
        /// <summary>
        /// 长条图路径
        /// </summary>
        public string bannerUrl { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 活动规则富文本
        /// </summary>
        public string richDesc { get; set; }
        /// <summary>
        /// 规则弹窗内容
        /// </summary>
        public string ruleDetail { get; set; }
        /// <summary>
        /// 剩余钥匙数量
        /// </summary>
        public int haveCount { get; set; }
        /// <summary>
        /// 宝箱列表
        /// </summary>
        public List<CarnivalReward> rewards { get; set; }
    }

    /// <summary>
    /// Reply to opening boxes. rewardIndexes and rewards are parallel lists, so the same position
    /// refers to the same box.
    /// </summary>
    public class CarnivalDailyBoxOpenPackage : BaseNetReadPackage
    {
        public CarnivalDailyBoxOpenResult result { get; set; }
    }

    /// <summary>
    /// errInfo is carried next to code, so a failure can be shown without a separate lookup.
    /// </summary>
    public class CarnivalDailyBoxOpenResult
    {
        public int code { get; set; }
        public string errInfo { get; set; }
        /// <summary>
        /// 已开启数
        /// </summary>
        public int openCount { get; set; }
        /// <summary>
        /// 剩余钥匙数
        /// </summary>
        public int haveCount { get; set; }
        /// <summary>
        /// 开启的宝箱索引列表
        /// </summary>
        public List<int> rewardIndexes { get; set; }
        /// <summary>
        /// 开启的宝箱内容列表
        /// </summary>
        public List<CarnivalReward> rewards { get; set; }
    }

    /// <summary>
    /// Reply with the exchange shop page.
    /// </summary>
    public class CarnivalExchangePackage : BaseNetReadPackage
    {
        public CarnivalExchangeResult result { get; set; }
    }

    public class CarnivalExchangeResult
    {
        public int code { get; set; }
        /// <summary>
        /// 背景图路径
        /// </summary>
        public string bgUrl { get; set; }
        /// <summary>
        /// 长条图路径
        /// </summary>
        public string bannerUrl { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 活动规则富文本
        /// </summary>
        public string richDesc { get; set; }
        /// <summary>
        /// 规则弹窗内容
        /// </summary>
        public string ruleDetail { get; set; }
        /// <summary>
        /// 玩家拥有的兑换币
        /// </summary>
        public int haveCount { get; set; }
        /// <summary>
        /// 兑换列表
        /// </summary>
        public List<CarnivalExchangeItem> exchangeList { get; set; }
    }

    /// <summary>
    /// One exchange entry. Whether it can be exchanged follows from curCount, maxCount and the
    /// player's coins in haveCount.
    /// </summary>
    public class CarnivalExchangeItem
    {
        /// <summary>
        /// 兑换品配置id
        /// </summary>
        public string exchangeId { get; set; }
        /// <summary>
        /// 所需兑换币数量 -1则不显示
        /// </summary>
        public int needCount { get; set; }
        /// <summary>
        /// 礼物限购类型： 为空则不透出
        /// </summary>
        public string limitType { get; set; }
        /// <summary>
        /// 已兑换数量
        /// </summary>
        public int curCount { get; set; }
        /// <summary>
        /// 限购最大数量
        /// </summary>
        public int maxCount { get; set; }
        /// <summary>
        /// 礼物内容
        /// </summary>
        public List<CarnivalReward> rewards { get; set; }
    }

    /// <summary>
    /// Reply to an exchange request.
    /// </summary>
    public class CarnivalExchangeRewardPackage : BaseNetReadPackage
    {
        public CarnivalExchangeRewardResult result { get; set; }
    }

    /// <summary>
    /// The remaining coin and item counts come back here, so the page can update without fetching
    /// it again.
    /// </summary>
    public class CarnivalExchangeRewardResult
    {
        public int code { get; set; }
        public string errInfo { get; set; }
        public string exchangeId { get; set; }
        /// <summary>
        /// 剩余兑换币
        /// </summary>
        public int haveCount { get; set; }
        /// <summary>
        /// 兑换的商品剩余可兑换数量
        /// </summary>
        public int curCount { get; set; }
        public List<CarnivalReward> rewards { get; set; }
    }
}
