
/*
 * Delivers one friend's data as a single FriendList, the same shape as an entry in
 * FtFriendListResult.friendList.
 */
namespace DDZ
{
    public class FtUpdateFriendInfoPackage : BaseNetReadPackage
    {
        public FriendList result { get; set; }
    }
}
