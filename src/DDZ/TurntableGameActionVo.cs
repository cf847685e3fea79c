/*
 * Request object that adds a ticket type and a useBuff flag to BaseSendActionVo.
 */
namespace DDZ {
    /// 注：此对象为继承父类对象
    public class TurntableGameActionVo : BaseSendActionVo
    {
        public int ticketType { get; set; }
        public bool useBuff { get; set; }
    }

}
