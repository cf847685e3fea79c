namespace DDZ
{
    /// <summary>
    /// 提交获取排行榜参数对象 action:COINGO_RANK 
    /// </summary>
    public class CoinGoRankVo : BaseSendActionVo
    {
        /// <summary>
        /// 第几期比赛的下标ID
        /// </summary>
        public int matchIndex { get; set; }
        
        /// <summary>
        /// 第几页
        /// </summary>
        public int page { get; set; }
    }
    
    /// <summary>
    /// Request for a CoinGo target reward; target picks which milestone to claim.
    /// </summary>
    public class CoinGoRewardVo : BaseSendActionVo
    {
        public int target { get; set; }
    }
}
