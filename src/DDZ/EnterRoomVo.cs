namespace DDZ
{
    /// <summary>
    /// inRoom is an int flag. Sending 1 also returns the table info.
    /// </summary>
    public class EnterRoomVo : BaseSendActionVo
    {
        /// <summary>
        /// 房间id
        /// </summary>
        public int roomId { get; set; }

        /// <summary>
        /// 是否需要返回在房间中的牌桌信息，0,不需要，1需要
        /// </summary>
        public int inRoom { get; set; }
    }
}
