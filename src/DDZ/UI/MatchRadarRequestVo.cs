/*
 * Extends BaseSendActionVo with roomId, count and streamerId integers and adds no behaviour.
 */
namespace DDZ.UI
{
    public class MatchRadarRequestVo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public int count { get; set; }
        public int streamerId { get; set; }
    }
}
