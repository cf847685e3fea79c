/*
 * Outgoing action payload adding an int state and an isQuickStart flag to BaseSendActionVo.
 */
namespace DDZ
{
    public class StartLiveVo : BaseSendActionVo
    {
        public int state { get; set; }
        public bool isQuickStart { get; set; }
    }
}
