/*
 * Two BaseNetReadPackage subclasses whose result is typed as NewSignInListResult or
 * SignInForFreshReward0.
 */
using DDZ.UI;

namespace DDZ
{
	public class NewSignInListPackage : BaseNetReadPackage
    {
        public NewSignInListResult result { get; set; }
    }
	
	public class NewSignInRewardPackage : BaseNetReadPackage
    {
        public SignInForFreshReward0 result { get; set; }
    }
}
