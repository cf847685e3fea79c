/*
 * Subclass of BaseNetReadPackage whose result property carries an OnlineRewardInfoResult.
 */
using DDZ.UI;

namespace DDZ
{
    public class OnlineRewardInfoPackage : BaseNetReadPackage
    {
        public OnlineRewardInfoResult result { get; set; }
    }
}
