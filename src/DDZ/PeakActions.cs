namespace DDZ
{
    /// <summary>
    /// 主播日榜
    /// </summary>
    public class PeakMatchAnchorRankListVo : BaseSendActionVo
    {
        /// <summary>
        /// 第几页玩家数据
        /// </summary>
        public int page { get; set; }
    }

    /// <summary>
    /// 主播某天的排行
    /// </summary>
    public class PeakMatchAnchorDailyRankListVo : BaseSendActionVo
    {
        /// <summary>
        /// 第几页玩家数据
        /// </summary>
        public int page { get; set; }
        /// <summary>
        /// 1-5天，对应哪天的排行榜，实时更新。
        /// </summary>
        public int day { get; set; }

    }

    /// <summary>
    /// 玩家日榜
    /// </summary>
    public class PeakMatchFanRankListVo : BaseSendActionVo
    {
        /// <summary>
        /// 第几页玩家数据
        /// </summary>
        public int page { get; set; }
    }

    /// <summary>
    /// Pages the fan ranking of one anchor, chosen by anchorId.
    /// </summary>
    public class PeakMatchFanOfAnchorRankListVo : BaseSendActionVo
    {
        /// <summary>
        /// 第几页玩家数据
        /// </summary>
        public int page { get; set; }
        /// <summary>
        /// 对应主播ID
        /// </summary>
        public int anchorId { get; set; }
    }

    /// <summary>
    /// The server receives both the page number and the page size.
    /// </summary>
    public class PeakMatchAnchorTodayRankListVo : BaseSendActionVo
    {
        /// <summary>
        /// 第几页玩家数据
        /// </summary>
        public int page { get; set; }
        /// <summary>
        /// 每页玩家条数
        /// </summary>
        public int perPageCount { get; set; }
    }

    /// <summary>
    /// 主播基础数据
    /// </summary>
    public class PeakMatchAnchorInfoVo : BaseSendActionVo
    {
        public int anchorId { get; set; }
    }

    public class PeakMatchSendGiftVo : BaseSendActionVo
    {
        public int anchorId { get; set; }
        /// <summary>
        /// The gift to send to the anchor given by anchorId.
        /// </summary>
        public int giftId { get; set; }
    }

    public class PeakMatchAnchorInfoListVo : BaseSendActionVo
    {
        /// <summary>
        /// 第几页玩家数据
        /// </summary>
        public int page { get; set; }
        /// <summary>
        /// 每页玩家条数
        /// </summary>
        public int perPageCount { get; set; }
    }

    /// <summary>
    /// 巅峰领取赛季任务奖励
    /// </summary>
    public class PeakMatchTaskRewardsVo : BaseSendActionVo
    {
        /// <summary>
        /// 第n期活动
        /// </summary>
        public int taskId { get; set; }

        /// <summary>
        /// 第几天领奖
        /// </summary>
        public int subTaskId { get; set; }
        /// <summary>
        /// A long, so millisecond-scale epoch values fit.
        /// </summary>
        public long timestamp { get; set; }
    }

    /// <summary>
    /// 巅峰领取签到奖励,签到第几天第几档
    /// </summary>
    public class PeakMatchSignInRewardsVo : BaseSendActionVo
    {
        /// <summary>
        /// The day of sign-in whose reward is claimed.
        /// </summary>
        public int day { get; set; }
    }
}
