/*
 * Turntable reward request with two int values, keep and stop.
 */
namespace DDZ
{
    public class DualDanTurntableRewardSendVo : BaseSendActionVo
    {
        public int keep { get; set; }
        public int stop { get; set; }
    }
}
