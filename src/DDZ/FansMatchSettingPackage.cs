using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 设置粉丝赛响应信息
    /// </summary>
    public class FansMatchSettingPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Null when the reply has no result key. Each FansMatchSettingInfo field is a list of
        /// allowed choices. The same-named LastSettingInfo field holds the single chosen value, for
        /// example matchModes as List&lt;int&gt; against int. A null lastSetting means nothing was
        /// ever submitted, and the flow then fills in defaults and submits them.
        /// </summary>
        public FansMatchSettingResult result { get; set; }
    }

    /// <summary>
    /// 设置粉丝赛数据模型
    /// </summary>
    public class FansMatchSettingResult
    {
        /// <summary>
        /// 所有允许的设置
        /// </summary>
        public List<FansMatchSettingInfo> settings { get; set; }

        /// <summary>
        /// 主持人上次成功提交的个性化设置，请主持人客户端除枚举类字段外，全部自动填充
        /// lastSetting为null表示完全没有设置过，设置流程中将选项赋于默认值后提交即可
        /// </summary>
        public LastSettingInfo lastSetting { get; set; }
    }

    /// <summary>
    /// 粉丝赛设置数据模型
    /// </summary>
    public class FansMatchSettingInfo
    {
        /// <summary>
        /// 报名时间，单位秒
        /// </summary>
        public List<int> matchMinutes { get; set; }

        /// <summary>
        /// 比赛模式 积分赛：2
        /// </summary>
        public List<int> matchModes { get; set; }

        /// <summary>
        /// 积分赛比赛时间 分钟
        /// </summary>
        public List<int> matchScoreMinutes { get; set; }

        /// <summary>
        /// 每轮分数
        /// </summary>
        public List<int> matchScores { get; set; }

        /// <summary>
        /// 奖池筹码数量
        /// </summary>
        public List<long> poolChips { get; set; }

        /// <summary>
        /// 报名时间，单位中
        /// </summary>
        public List<int> signinMinutes { get; set; }

        /// <summary>
        /// 比赛模式展示描述
        /// </summary>
        public string playMode { get; set; }
    }

    /// <summary>
    /// 个性化设置数据模型
    /// </summary>
    public class LastSettingInfo
    {
        /// <summary>
        /// 比赛模式
        /// </summary>
        public string playMode { get; set; }

        /// <summary>
        /// 主持人主播房Id
        /// 这个现在是一对一的，也就是一个牌局只有一个主持人
        /// 当前设计为上一个房间或者直接使用后台分配的房间
        /// </summary>
        public int roomId { get; set; }

        /// <summary>
        /// 比赛时长  5，10，15分钟
        /// </summary>
        public int matchMinutes { get; set; }

        /// <summary>
        /// 奖励池D+金币
        /// </summary>
        public long poolChips { get; set; }

        /// <summary>
        /// 报名时间
        /// </summary>
        public int signinMinutes { get; set; }

        /// <summary>
        /// 比赛模式
        /// 积分赛：2
        /// </summary>
        public int matchModes { get; set; }

        /// <summary>
        /// 主持人本次开播的游戏
        /// </summary>
        public int anchorGame { get; set; }

        /// <summary>
        /// 主持人输入的赛事标题
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 赛事密码
        /// </summary>
        public string secret { get; set; }

        /// <summary>
        /// 每隔几分钟打分
        /// </summary>
        public int matchScoreMinutes { get; set; }

        /// <summary>
        /// 每轮分数
        /// </summary>
        public int matchScores { get; set; }
    }
}
