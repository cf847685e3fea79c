/*
 * Holds an int exchangeId and an int notice, with no behaviour.
 */
namespace DDZ
{
    public class Festival618ExchangeNoticeResp
    {
        public int exchangeId { get; set; }
        public int notice { get; set; }
    }
}
