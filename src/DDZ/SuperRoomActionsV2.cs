namespace DDZ
{
    /// <summary>
    /// 大房间列表（V2），点击【参赛】和当前弹出时调用
    /// </summary>
    public class GetComLisSendVo : BaseSendActionVo
    {
        /// <summary>
        /// Sent as a JSON true/false.
        /// </summary>
        public bool activity { get; set; }

    }

    /// <summary>
    /// 获取比赛详情
    /// </summary>
    public class SystemGetPreComDetailsSendVo : BaseSendActionVo
    {
        /// <summary>
        /// 期数Id
        /// </summary>
        public string matchId { get; set; }

    }
}
