/*
 * Three BaseNetReadPackage subclasses for daily sign-in that differ only in their result type:
 * info, sign-in or reward.
 */
using DDZ.UI;

namespace DDZ
{
	public class SignInDailyInfoPackage : BaseNetReadPackage
    {
        public SignInDailyInfoData result { get; set; }
    }

	public class SignInDailyPackage : BaseNetReadPackage
    {
        public SignInDailySignInInfo result { get; set; }
    }

	public class SignInDailyRewardPackage : BaseNetReadPackage
    {
        public SignInDailyGainRewardResult result { get; set; }
    }
	
}
