/*
 * Task receive request that names the room and a string mixId.
 */
using Newtonsoft.Json;

namespace DDZ
{
    public class UITargetTaskReceiveVo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public string mixId { get; set; }
    }
}
