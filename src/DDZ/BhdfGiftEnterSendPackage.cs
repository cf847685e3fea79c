/*
 * Request body that adds a playMode string to the shared base fields.
 */
using Newtonsoft.Json;

namespace DDZ
{
    public class BhdfGiftEnterSendPackage : BaseSendActionVo
    {
        public string playMode { get; set; }
    }
}
