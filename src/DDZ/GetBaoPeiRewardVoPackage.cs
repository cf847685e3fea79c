/*
 * Response wrapper pairing the inherited cmd string with a GetBaoPeiRewardVo result.
 */
using DDZ.UI;

namespace DDZ
{
    public class GetBaoPeiRewardVoPackage : BaseNetReadPackage
    {
        public GetBaoPeiRewardVo result { get; set; }
    }
}
