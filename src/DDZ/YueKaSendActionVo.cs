/*
 * Request body that adds a single int cardType to the base fields.
 */
using Newtonsoft.Json;

namespace DDZ
{
    public class YueKaSendActionVo : BaseSendActionVo
    {
        public int cardType { get; set; }
    }
}
