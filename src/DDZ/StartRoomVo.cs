namespace DDZ
{
    /// <summary>
    /// signInType switches between start and sign-in, with either action reversed as listed below.
    /// </summary>
    public class StartRoomVo : BaseSendActionVo
    {
        /// <summary>
        /// 游戏房间Id
        /// </summary>
        public int roomId { get; set; }

        /// <summary>
        /// 报名类型    0:开始比赛/撤消比赛 1:报名/取消报名
        /// </summary>
        public int signInType { get; set; }
    }
}
