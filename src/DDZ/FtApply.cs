/*
 * Holds one incoming Ft apply message: FtApplyPackage wraps a single FtApplyResult with the
 * sender's id, name, picture, type, gender and avatar frame.
 */
using System.Linq;


namespace DDZ
{
    public class FtApplyPackage : BaseNetReadPackage
    {
        public FtApplyResult result { get; set; }
    }
    public class FtApplyResult
    {
        public string action { get; set; }
        public int from { get; set; }
        public string name { get; set; }
        public string purl { get; set; }
        public int type { get; set; }
        public int gender { get; set; }
        /// <summary>
        /// Uses the AvatarFrame class from GetNewbiePhoneBillInfoPackage.cs, so a change to that
        /// class also changes this message.
        /// </summary>
        public AvatarFrame avatarFrame { get; set; }
    }
}
