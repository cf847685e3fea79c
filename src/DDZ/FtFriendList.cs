/*
 * Holds an Ft friend list reply: FtFriendListPackage wraps one FtFriendListResult, whose
 * friendList holds one FriendList entry per friend. FtUpdateFriendInfoPackage also uses FriendList
 * to deliver a single friend.
 */
using System;
using System.Collections.Generic;

namespace DDZ
{
    public class FtFriendListPackage : BaseNetReadPackage
    {
        public FtFriendListResult result { get; set; }
    }

    public class FtFriendListResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
        public int friendType { get; set; }
        /// <summary>
        /// May be null or empty when nothing fills it; nothing here defaults it to an empty list,
        /// so check before iterating.
        /// </summary>
        public List<FriendList> friendList { get; set; }
    }

    /// <summary>
    /// One friend entry. Any field added here also appears in FtUpdateFriendInfoPackage.result,
    /// which uses the same type.
    /// </summary>
    public class FriendList
    {
        public int userId { get; set; }
        public string name { get; set; }
        public string purl { get; set; }
        public int onlineState { get; set; }
        /// <summary>
        /// Stored as a list of 64-bit integers rather than fixed fields; nothing here sets how many
        /// entries it holds.
        /// </summary>
        public List<Int64> locInfo { get; set; }
        public string wxOpenId { get; set; }
        public int sex { get; set; }
        /// <summary>
        /// Typed avatarFrameinfo, not the AvatarFrame class that FtApplyResult and FtInviteResult
        /// use.
        /// </summary>
        public avatarFrameinfo avatarFrame { get; set; }
        public int isUp { get; set; }
        public string playDesc { get; set; }
        public int alreadyOrder { get; set; }

    }
}
