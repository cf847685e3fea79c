/*
 * Holds one Ft reply message: FtReplyPackage wraps a single FtReplyResult with the sender, a code,
 * the reply type, an ftId, an optional room id and a description.
 */
using System.Linq;

namespace DDZ
{
    public class FtReplyPackage : BaseNetReadPackage
    {
        public FtReplyResult result { get; set; }
    }

    public class FtReplyResult
    {
        public string action { get; set; }
        public int from { get; set; }
        public int code { get; set; }
        public int replyType { get; set; }
        public string replyFtId { get; set; }
        /// <summary>
        /// Nullable, unlike the other ids. It stays null when no room id is set, so read it through
        /// HasValue or a null check.
        /// </summary>
        public int? replyRoomId { get; set; }
        public string desc { get; set; }
    }
}
