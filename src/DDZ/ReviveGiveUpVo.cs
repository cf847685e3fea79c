/*
 * Carries the room and table ids as auto-properties instead of public fields.
 */
namespace DDZ
{
    public class ReviveGiveUpVo : BaseSendActionVo
    {
        public long roomId { get; set; }
        public long tableId { get; set; }
    }
}
