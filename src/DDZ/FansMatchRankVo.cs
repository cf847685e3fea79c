namespace DDZ
{
    /// <summary>
    /// 赛事排行请求信息
    /// </summary>
    public class FansMatchRankVo : BaseSendActionVo
    {
        /// <summary>
        /// 房间Id
        /// </summary>
        public int roomId { get; set; }

        /// <summary>
        /// 主持人Id
        /// </summary>
        public int anchorId { get; set; }

        /// <summary>
        /// 具体页码
        /// </summary>
        public int page { get; set; }
    }
}
