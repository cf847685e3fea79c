/*
 * Info request that names the room and anchor through two public int fields.
 */
namespace DDZ
{
    public class DefendingAnchorInfoSend : BaseSendActionVo
    {
        public int roomId;
        public int anchorId;
    }
}
