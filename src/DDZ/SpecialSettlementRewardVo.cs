/*
 * Request parameters for the special settlement reward action.
 */
namespace DDZ
{
    public class SpecialSettlementRewardVo : BaseSendActionVo
    {
        public int roomId { get; set; }
    }
}
