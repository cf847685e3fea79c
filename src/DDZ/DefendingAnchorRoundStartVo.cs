/*
 * Round-start request that carries roomId and anchorId as public int fields.
 */
namespace DDZ
{
    public class DefendingAnchorRoundStartVo : BaseSendActionVo
    {
        public int roomId;
        public int anchorId;
    }
}
