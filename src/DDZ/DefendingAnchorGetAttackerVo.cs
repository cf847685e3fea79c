/*
 * Attacker-list request for a room and anchor, with an int count.
 */
namespace DDZ
{
    public class DefendingAnchorGetAttackerVo : BaseSendActionVo
    {
        public int roomId;
        public int anchorId;
        public int count;
    }
}
