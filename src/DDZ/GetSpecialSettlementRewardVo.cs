/*
 * Plain data holder for the special settlement reward reply.
 */
namespace DDZ
{
    public class GetSpecialSettlementRewardVo
    {
        public int code { get; set; }
        public long chipCount { get; set; }
    }
}
