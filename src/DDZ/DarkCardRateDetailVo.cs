namespace DDZ
{
    /// <summary>
    /// Asks for the multiplier detail of one table.
    /// </summary>
    public class DarkCardRateDetailVo : BaseSendActionVo
    {
        /// <summary>
        /// 房间Id
        /// </summary>
        public int roomId { get; set; }

        /// <summary>
        /// 牌桌id
        /// </summary>
        public long tableId { get; set; }
    }
}
