/*
 * Request body that carries a bundleIndex and a playMode beside the base fields.
 */
using Newtonsoft.Json;

namespace DDZ
{
    public class BhdfGiftRvSendPackage : BaseSendActionVo
    {
        public int bundleIndex { get; set; }
        public string playMode { get; set; }
    }
}
