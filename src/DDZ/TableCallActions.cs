/*
 * Defines request bodies for quick start, choosing and refreshing rooms, leaving rooms and tables,
 * sign-in rewards and a turntable reward. It also defines one reply package that reads back a room
 * id and reason. CheckPOSAniVo nests a whole QuickStartVo, so the full set of quick-start fields
 * travels inside it alongside a scene string.
 */
namespace DDZ
{
    // --- 按键与基础操作 ---
    public class QuickStartVo : BaseSendActionVo
    {
        public string playMode { get; set; }

        public string clickLoc { get; set; }
        public int segment { get; set; }

        /// <summary>
        /// Typed object rather than int, so it can hold an int, a string or null; it defaults to
        /// null, unlike the int roomId in the other bodies.
        /// </summary>
        public object roomId {get;set;}
        public string mixId { get; set; }
        public int innerTable { get; set; }
        public bool mingpaistart { get; set; }
        public int streamerId { get; set; }
        public string enterRoomTicket { get; set; }

    }
    public class ChooseRoomVo : BaseSendActionVo
    {
        public string playMode { get; set; }
        public int descend { get; set; }
        public int innerTable { get; set; }
    }
    public class QuickStartQueryVo : BaseSendActionVo
    {
        public string playMode { get; set; }
        public string levelType { get; set; }
    }
    public class RefrashTableQueryVo : BaseSendActionVo
    {
        public long tableId { get; set; }
        public int roomId { get; set; }
    }
    public class CheckPOSAniVo : BaseSendActionVo
    {
        public QuickStartVo quickStartParams { get; set; }
        public string scene { get; set; }
    }
    public class RoomLeaveVo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public string mixId { get; set; }
    }
    public class TableLeaveVo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public long tableId { get; set; }
        /// <summary>
        /// An int reason, matching the reason field that FromTableToHallRectResult reads back.
        /// </summary>
        public int reason { get; set; }
    }

    public class SignindailygainRewardActionVo : BaseSendActionVo
    {
        public int isHigh { get; set; }           // 是否为高倍奖励（1=普通，2=高倍）
        public int rewardIndex { get; set; }      // 第几天领取
        public string rewardType { get; set; }    // 奖励类型
    }

    /// <summary>
    /// Reply wrapper deriving from BaseNetReadPackage; its result holds roomId and reason as ints.
    /// </summary>
    public class FromTableToHallRectResultPackage : BaseNetReadPackage
    {
        public FromTableToHallRectResult result { get; set; }
    }

    public class FromTableToHallRectResult
    {
        public int roomId { get; set; }
        public int reason { get; set; }
    }

    //转盘
    public class TurnplateresultrewardVo : BaseSendActionVo
    {
        public int rewardId { get; set; }
        public int multiple { get; set; }
    }
}
