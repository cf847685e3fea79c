/*
 * Turntable info request; refresh is an int here, not a bool.
 */
namespace DDZ
{
    public class DualDanTurntableInfoSendVo : BaseSendActionVo
    {
        public int refresh { get; set; }
    }
}
