/*
 * Round request that carries public roomId and anchorId int fields.
 */
using Newtonsoft.Json;

namespace DDZ
{
    public class DefendingAnchorRoundVo : BaseSendActionVo
    {
        public int roomId;
        public int anchorId;
    }
}
