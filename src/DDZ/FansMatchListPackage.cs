using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 赛事列表响应信息
    /// </summary>
    public class FansMatchListPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Null when the result key is missing.
        /// </summary>
        public FansMatchListResult result { get; set; }
    }

    /// <summary>
    /// 赛事列表数据模型
    /// </summary>
    public class FansMatchListResult
    {
        /// <summary>
        /// true： 直播间设置赛事
        ///  false： 大厅设置赛事
        /// </summary>
        public bool anchorSetting { get; set; }

        /// <summary>
        /// Null rather than empty when the key is absent. anchorId appears both on each entry and
        /// inside its matchInfo, and nothing here keeps the two equal. A missing matchInfo leaves
        /// the entry with no state.
        /// </summary>
        public List<FansMatchListInfo> matchList { get; set; }
    }

    /// <summary>
    /// 赛事明细数据模型
    /// </summary>
    public class FansMatchListInfo
    {
        /// <summary>
        /// 主持人Id
        /// </summary>
        public int anchorId { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        public string avatar { get; set; }

        /// <summary>
        /// 比赛信息
        /// </summary>
        public FansMatchMatchInfo matchInfo { get; set; }
    }

    /// <summary>
    /// 比赛信息数据模型
    /// </summary>
    public class FansMatchMatchInfo
    {
        /// <summary>
        /// 比赛状态，1 报名中，2 比赛中
        /// </summary>
        public int state { get; set; }

        /// <summary>
        /// true： 已报名
        /// false：未报名
        /// </summary>
        public bool hasSignin { get; set; }

        /// <summary>
        /// 比赛模式描述
        /// </summary>
        public string playMode { get; set; }

        /// <summary>
        /// 奖励池D+金币,筹码
        /// </summary>
        public long poolChips { get; set; }

        /// <summary>
        /// 比赛标题
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 报名人数
        /// </summary>
        public int playerCount { get; set; }

        /// <summary>
        /// 主持人Id
        /// </summary>
        public int anchorId { get; set; }

        /// <summary>
        /// 房间号
        /// </summary>
        public int roomId { get; set; }

        /// <summary>
        /// 为空表示无需密码
        /// </summary>
        public string secret { get; set; }

        /// <summary>
        /// 比赛模式 1-次数模式 2-积分模式
        /// </summary>
        public int matchMode { get; set; }

        /// <summary>
        /// 剩余秒数
        /// </summary>
        public int leftSeconds { get; set; }
    }
}
