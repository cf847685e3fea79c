/*
 * Random-select request that carries only roomId and anchorId as public fields.
 */
namespace DDZ
{
    public class DefendingAnchorRandomSelectVo : BaseSendActionVo
    {
        public int roomId;
        public int anchorId;
    }
}
