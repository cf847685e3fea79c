/*
 * Defines two request bodies: one names an exchange id, a count and free string-to-string
 * parameters; the other holds only a shelves name.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class ExchangeExchangeActionVo : BaseSendActionVo
    {
        public string exchangeId { get; set; }
        public int exchangeCount { get; set; }
        public Dictionary<string, string> exchangeParams { get; set; }
    }
    public class ExchangeGetproductActionVo : BaseSendActionVo
    {
        public string shelvesName { get; set; }
    }
}
