/*
 * Observer enter and leave requests; both carry roomId, tableId and viewOf, and only the enter
 * request adds isAnchor.
 */
namespace DDZ
{
    public class DefendingAnchorEnterObVo : BaseSendActionVo
    {
        public int roomId;
        public long tableId;
        public int viewOf;
        public int isAnchor;
    }
    
    public class DefendingAnchorLeaveObVo : BaseSendActionVo
    {
        public int roomId;
        public long tableId;
        public int viewOf;
    }
}
