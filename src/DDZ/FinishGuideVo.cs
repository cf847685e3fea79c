/*
 * Outgoing action payload that adds a play mode string and an integer type to the members
 * inherited from BaseSendActionVo.
 */
namespace DDZ
{
    public class FinishGuideVo : BaseSendActionVo
    {
        public string playMode { get; set; }
        public int type { get; set; }
    }
}
