/*
 * Declares fourteen BaseNetReadPackage subclasses for the user back feature, each adding nothing
 * but a result property typed to one reply. They cover icon, homepage, page update, login reward,
 * four sign-in variants, task info and task reward, Changwanka, and three privilege replies. None
 * holds logic, so a new reply needs only one more such class with its own result type.
 */
using DDZ.UI;

namespace DDZ
{
	public class UserBackIconPackage : BaseNetReadPackage
    {
        public UserBackIconResult result { get; set; }
    }
	public class UserBackHomepagePackage : BaseNetReadPackage
    {
        public UserBackHomepageResult result { get; set; }
    }

	public class UserBackUpdatePagePackage : BaseNetReadPackage
    {
        public UserBackUpdatePageResult result { get; set; }
    }

	public class UserBackLoginRewardPackage : BaseNetReadPackage
    {
        public UserBackLoginRewardResult result { get; set; }
    }

	public class UserBackSignInPackage : BaseNetReadPackage
    {
        public UserBackSignInResult result { get; set; }
    }
	
	/// <summary>
	/// Separate from UserBackSignInPackage; the two differ only in result type,
	/// UserBackSignInNewResult versus UserBackSignInResult.
	/// </summary>
	public class UserBackSignInNewPackage : BaseNetReadPackage
    {
        public UserBackSignInNewResult result { get; set; }
    }

	public class UserBackSignInGetRewardPackage : BaseNetReadPackage
    {
        public UserBackSignInGetRewardResult result { get; set; }
    }

	public class UserBackSignInBuyProductPackage : BaseNetReadPackage
    {
        public UserBackSignInBuyProductResult result { get; set; }
    }

	/// <summary>
	/// Its result type, UserBackTaskInfo, lacks the Result suffix that the others carry.
	/// </summary>
	public class UserBackTaskInfoPackage : BaseNetReadPackage
    {
        public UserBackTaskInfo result { get; set; }
    }

	public class UserBackTaskRewardPackage : BaseNetReadPackage
    {
        public UserBackTaskRewardResult result { get; set; }
    }

	public class UserBackChangwankaPackage : BaseNetReadPackage
    {
        public UserBackChangwankaResult result { get; set; }
    }

	public class UserBackPrivilegePackage : BaseNetReadPackage
    {
        public UserBackPrivilegeResult result { get; set; }
    }
    
    public class UserBackNewPrivilegePackage : BaseNetReadPackage {
        public UserBackNewPrivilegeResult result { get; set; }
    }
    
    public class UserBackPrivilegeGetCumulativePackage : BaseNetReadPackage {
        public UserBackPrivilegeGetCumulativeResult result { get; set; }
    }
    
}
