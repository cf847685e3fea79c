namespace DDZ
{
    /// <summary>
    /// 赛事排行响应信息
    /// </summary>
    public class FansMatchTableShowPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Null when the result key is missing. friendlyMatchWinMode and friendlyMatchScoreMode are
        /// public fields; Newtonsoft.Json fills public fields too, so the names must still match
        /// the JSON keys. Either one is null when its key is absent.
        /// </summary>
        public FansMatchTableShowResult result { get; set; }
    }

    /// <summary>
    /// 赛事排行数据模型
    /// </summary>
    public class FansMatchTableShowResult
    {
        /// <summary>
        /// 房间ID
        /// </summary>
        public int roomId { get; set; }

        /// <summary>
        /// 主持人ID
        /// </summary>
        public int anchorId { get; set; }

        /// <summary>
        /// 赢N把晋级模式信息
        /// </summary>
        public FansMatchTableWinMode friendlyMatchWinMode;

        /// <summary>
        /// 非赢N把晋级模式(积分模式)信息
        /// </summary>
        public FansMatchTableScoreMode friendlyMatchScoreMode;

        /// <summary>
        /// 指引提示信息
        /// </summary>
        public string tips { get; set; }
    }

    /// <summary>
    /// 赢N把晋级模式信息数据模型
    /// </summary>
    public class FansMatchTableWinMode
    {
        /// <summary>
        /// 赢牌数
        /// </summary>
        public int winCount { get; set; }

        /// <summary>
        /// 名次
        /// </summary>
        public int rank { get; set; }

        /// <summary>
        /// 总积分
        /// </summary>
        public int totalCount { get; set; }

        /// <summary>
        /// 赛事剩余秒数
        /// </summary>
        public int leftSeconds { get; set; }
    }

    /// <summary>
    /// 非赢N把晋级模式(积分模式)数据模型
    /// </summary>
    public class FansMatchTableScoreMode
    {
        /// <summary>
        /// 赢牌数
        /// </summary>
        public int winCount { get; set; }

        /// <summary>
        /// 当前比赛积分
        /// </summary>
        public int score { get; set; }

        /// <summary>
        /// 输牌数
        /// </summary>
        public int loseCount { get; set; }

        /// <summary>
        /// 是否晋级
        /// 0：不晋级
        /// 1：晋级
        /// </summary>
        public int promoteCount { get; set; }

        /// <summary>
        /// 比赛剩余秒数
        /// </summary>
        public int leftSeconds { get; set; }
    }
}
