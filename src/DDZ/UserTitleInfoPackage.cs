/*
 * Declares seven BaseNetReadPackage subclasses for user titles, each adding only a result typed to
 * one reply. They cover title info, reward and refresh info, first-reach reward fetch and info,
 * cancelling the fresh tag, win streak keeping, and lost medals. The first-reach
 * GetFirstReachRewardInfo and FirstReachRewardInfo packages are distinct classes with distinct
 * result types.
 */
using DDZ;
using DDZ.Table;
namespace DDZ
{
	public class UserTitleInfoPackage : BaseNetReadPackage
    {
        public UserTitleInfo result { get; set; }
    }
	
	public class UserTitleRewardAndRefreshInfoPackage : BaseNetReadPackage
    {
        public UserTitleRewardAndRefreshInfo result { get; set; }
    }
	
	public class UserTitleGetFirstReachRewardInfoPackage : BaseNetReadPackage
    {
        public UserTitleGetFirstReachRewardInfo result { get; set; }
    }

	public class UserTitleCancelUserFreshTagPackage : BaseNetReadPackage
    {
        public UserTitleCancelUserFreshTag result { get; set; }
    }
	
	public class UserTitleFirstReachRewardInfoPackage : BaseNetReadPackage
    {
        public UserTitleFirstReachRewardInfo result { get; set; }
    }
	
	public class UserTitleKeepWinStreakInfoPackage : BaseNetReadPackage
    {
        public UserTitleKeepWinStreakInfo result { get; set; }
    }
	
	public class UserTitleGetLoseMedalsPackage : BaseNetReadPackage
    {
        public UserTitleGetLoseMedals result { get; set; }
    }
}
