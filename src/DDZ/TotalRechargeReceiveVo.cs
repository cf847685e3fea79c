/*
 * Request body with one int rewardId, held as a public field rather than a property.
 */
namespace DDZ{

    public class TotalRechargeReceiveVo:BaseSendActionVo{
        public int rewardId;
    }
}
