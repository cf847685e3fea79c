/*
 * Holds the GoFast round-end reply: user, room, match type, player info, the GoFastReviveInfo from
 * the match info file and the role effects.
 */
using System.Collections.Generic;
using DDZ.Table;

namespace DDZ
{
    public class GoFastMatchRoundEndPackage : BaseNetReadPackage
    {
        public GoFastMatchRoundEndResult result;
    }

    public class GoFastMatchRoundEndResult
    {
        public int userId { get; set; }
        public int roomId { get; set; }
        public string matchType { get; set; }
        public List<GoFastPlayerInfo> playerInfos { get; set; }
        /// <summary>
        /// Same GoFastReviveInfo type as in match info; may be null when no revive is offered.
        /// </summary>
        public GoFastReviveInfo reviveInfo { get; set; }
        public RoleEffects roleEffects { get; set; }
    }
}
