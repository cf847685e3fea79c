/*
 * Sign-in request that names the room and anchor through two public ints.
 */
namespace DDZ
{
    public class DefendingAnchorSiginSend : BaseSendActionVo
    {
        public int roomId;
        public int anchorId;
    }
}
