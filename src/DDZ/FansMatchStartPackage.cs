namespace DDZ
{
    /// <summary>
    /// 赛事开始响应信息
    /// </summary>
    public class FansMatchStartPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Null when the result key is missing. The int fields default to 0, so a partial reply
        /// shows a state of 0, outside the documented 1 and 2.
        /// </summary>
        public FansMatchStartResult result { get; set; }
    }

    /// <summary>
    /// 赛事开始数据模型
    /// </summary>
    public class FansMatchStartResult
    {
        /// <summary>
        /// 房间id
        /// </summary>
        public int roomId { get; set; }

        /// <summary>
        /// 赛制和房间的二维码访问链接
        /// </summary>
        public string mixId { get; set; }

        /// <summary>
        /// 主持人id
        /// </summary>
        public int anchorId { get; set; }

        /// <summary>
        /// 是否已被抽中为参赛玩家
        /// </summary>
        public bool lucky { get; set; }

        /// <summary>
        /// 指引提示信息
        /// </summary>
        public string tips { get; set; }

        /// <summary>
        /// 剩余参赛人数
        /// </summary>
        public int remainPlayer { get; set; }

        /// <summary>
        /// 参赛总人数
        /// </summary>
        public int totalPlayer { get; set; }

        /// <summary>
        /// 比赛剩余时间
        /// </summary>
        public int leftSeconds { get; set; }

        /// <summary>
        /// 1等待开始 2比赛中
        /// </summary>
        public int state { get; set; }
    }
}
