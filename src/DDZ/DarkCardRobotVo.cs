namespace DDZ
{
    public class DarkCardRobotVo : BaseSendActionVo
    {
        /// <summary>
        /// 牌桌id
        /// </summary>
        public long tableId { get; set; }

        /// <summary>
        /// 房间id
        /// </summary>
        public long roomId { get; set; }

        /// <summary>
        /// 座位id
        /// </summary>
        public int seatId { get; set; }

        /// <summary>
        /// true turns auto-play on for the seat, and false turns it off.
        /// </summary>
        public bool tuoGuan { get; set; }
    }
}
