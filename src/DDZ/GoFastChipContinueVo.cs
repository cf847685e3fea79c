/*
 * Continue request for a room; isContinue is an int flag, not a bool.
 */
namespace DDZ
{
    public class GoFastChipContinueVo : BaseSendActionVo
    {
        public int roomId { get; set; }
        /// <summary>
        /// 是否续费 1-续费；0-不续费
        /// </summary>
        public int isContinue { get; set; }
    }
}
