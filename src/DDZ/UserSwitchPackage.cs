/*
 * Types two replies. UserSwitchRes wraps a UserSwitchVo of three int switches under the snake_case
 * name user_switch, and UserInvitation1Res holds a single doubleCheck int. Unset ints read as 0.
 */
namespace DDZ
{
	public class UserSwitchPackage : BaseNetReadPackage
    {
        public UserSwitchRes result { get; set; }
    }
	public class UserSwitchRes
    {
        public UserSwitchVo user_switch { get; set; }
    }

	public class UserSwitchVo
    {
        public int title { get; set; }
        public int friendInvisible { get; set; }
        public int friendInvitation1 { get; set; }
    }

	public class UserInvitation1Package : BaseNetReadPackage
    {
        public UserInvitation1Res result { get; set; }
    }
	public class UserInvitation1Res
    {
        public int doubleCheck { get; set; }
    }
}
