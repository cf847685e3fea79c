/*
 * A BaseNetReadPackage whose result is typed as UserInfoVo, with nothing else added.
 */
using DDZ.UI;

namespace DDZ
{
	public class UserInfoVoPackage : BaseNetReadPackage
	{
		public UserInfoVo result { get; set; }
	}
	
}
