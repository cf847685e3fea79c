/*
 * Time-setting request with a long timestamp, a playmodeId and a uniqueId string.
 */
namespace DDZ
{
    public class DefendingAnchorSetTimeSend : BaseSendActionVo
    {
        public long timestamp { get; set; }
        public int playmodeId { get; set; }
        public string uniqueId { get; set; }
    }
}
