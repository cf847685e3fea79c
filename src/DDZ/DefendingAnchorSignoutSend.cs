/*
 * Sign-out request that names the room and anchor through two public ints.
 */
namespace DDZ
{
    public class DefendingAnchorSignoutSend : BaseSendActionVo
    {
        public int roomId;
        public int anchorId;
    }
}
