/*
 * Wraps the 618 exchange notice response, carrying Festival618ExchangeNoticeResp in result.
 */
using DDZ.UI;

namespace DDZ
{
    public class Festival618ExchangeNoticePackage : BaseNetReadPackage
    {
        public Festival618ExchangeNoticeResp result { get; set; }
    }
}
