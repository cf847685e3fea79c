/*
 * Reply package whose result carries the settlement reward code and chips.
 */
namespace DDZ
{
    public class SpecialSettlementRewardPackage : BaseNetReadPackage
    {
        public GetSpecialSettlementRewardVo result
        {
            get;
            set;
        }
    }
}
