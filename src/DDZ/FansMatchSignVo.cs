namespace DDZ
{
    /// <summary>
    /// 赛事报名请求信息
    /// </summary>
    public class FansMatchSignVo : BaseSendActionVo
    {
        /// <summary>
        /// 赛事密码
        /// </summary>
        public string secret { get; set; }

        /// <summary>
        /// 房间Id
        /// </summary>
        public int roomId { get; set; }

        /// <summary>
        /// 主持人Id
        /// </summary>
        public int anchorId { get; set; }
    }
}
