
/*
 * Holds one incoming Ft invite: FtInvitePackage wraps a single FtInviteResult with the inviter's
 * id, name, picture, gender, avatar frame, an ftId string and a description.
 */
namespace DDZ
{
    public class FtInvitePackage : BaseNetReadPackage
    {
        public FtInviteResult result { get; set; }
    }

    public class FtInviteResult
    {
        public string action { get; set; }
        public int inviterUserId { get; set; }
        public string inviterName { get; set; }
        public string inviterPurl { get; set; }
        public int inviterGender { get; set; }
        /// <summary>
        /// Uses the shared AvatarFrame class, the same type FtApplyResult.avatarFrame uses.
        /// </summary>
        public AvatarFrame inviterAvatarFrame { get; set; }
        public string ftId { get; set; }
        public string desc { get; set; }
    }
}
