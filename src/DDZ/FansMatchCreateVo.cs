namespace DDZ
{
    /// <summary>
    /// 设置赛事请求信息
    /// </summary>
    public class FansMatchCreateVo : BaseSendActionVo
    {
        /// <summary>
        /// 赛事标题
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 比赛密码
        /// 没有设置密码则默认为空串
        /// </summary>
        public string secret { get; set; }

        /// <summary>
        /// 说明文字
        /// 红中回三滚/40张/红五当王
        /// </summary>
        public string playMode { get; set; }

        /// <summary>
        /// 比赛模式
        /// 比赛模式 1-次数模式 2-积分模式 匹配后台服务端取值
        /// </summary>
        public int matchMode { get; set; }

        /// <summary>
        /// 奖励总额
        /// </summary>
        public long poolChips { get; set; }

        /// <summary>
        /// 比赛报名时间，单位分钟
        /// </summary>
        public int signinMinutes { get; set; }

        /// <summary>
        /// 比赛玩牌时间
        /// </summary>
        public int matchMinutes { get; set; }

        /// <summary>
        /// 主持人本次开播的游戏
        /// 关联比赛标题，目前维持
        /// 现无比赛标题，使用open_room接口的gameId
        /// </summary>
        public int anchorGame { get; set; }

        /// <summary>
        /// 积分模式战绩积分，比赛模式为积分模式则不能为空
        /// </summary>
        public int matchScores { get; set; }

        /// <summary>
        /// 积分模式战绩时长, 比赛模式为积分模式则不能为空
        /// </summary>
        public int matchScoreMinutes { get; set; }
    }
}
