/*
 * Subclass of BaseNetReadPackage whose result property carries an OnlineRewardGetRewardResult.
 */
using DDZ.UI;

namespace DDZ
{
    public class OnlineRewardGetRewardPackage : BaseNetReadPackage
    {
        public OnlineRewardGetRewardResult result { get; set; }
    }
}
