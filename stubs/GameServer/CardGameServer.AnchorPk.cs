// Plain stand-in for the game server's streamer PKs as the fans see them (dizhu "fansAssistMain", "pkSetAssist",
// "pkCancelAssist"), a part of CardGameServer. The streamers are the live streams' (LiveStreamers): a live one is in a
// PK. Each player backs at most one streamer: a streamer in a PK can be backed (and the backing taken back), one who is
// not is refused with the server's word (code 1). The fans' list shows each streamer with whether the player backs them;
// the PK rank (anchorPkRank) ranks the streamers by the players backing them.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The streamer each player backs.</summary>
        private readonly Dictionary<int, int> pkBacking = new Dictionary<int, int>();

        private static bool IsAnchorPkRequest(string cmd, string action)
            => cmd == "dizhu" && (action == "fansAssistMain" || action == "pkSetAssist" || action == "pkCancelAssist" || action == "anchorPkRank");

        /// <summary>Fills the reply to a streamer PK request.</summary>
        private void AnswerAnchorPk(string action, JsonNode parameters, JsonObject result, int userId)
        {
            int anchor = (int?)parameters?["anchorUid"] ?? 0;
            lock (pkBacking)
            {
                result["code"] = 0;
                result["errMsg"] = "";
                if (action == "pkSetAssist" && !LiveStreamers.Any(s => s.userId == anchor && s.live))
                {
                    result["code"] = 1;
                    result["errMsg"] = $"anchor{anchor} is not in a PK";
                }
                else if (action == "pkSetAssist")
                    pkBacking[userId] = anchor;
                else if (action == "pkCancelAssist" && pkBacking.TryGetValue(userId, out int backed) && backed == anchor)
                    pkBacking.Remove(userId);
                if (action == "anchorPkRank")
                {
                    // The streamers ranked by the players backing them.
                    result["leftTime"] = 7 * 24 * 3600;
                    result["rankList"] = new JsonArray(LiveStreamers.OrderByDescending(s => pkBacking.Values.Count(b => b == s.userId)).Select((s, i) => (JsonNode)new JsonObject
                    {
                        ["rank"] = i + 1, ["curRank"] = i + 1, ["userId"] = s.userId, ["name"] = "anchor" + s.userId, ["avatar"] = "", ["playCount"] = 0,
                        ["winCount"] = 0, ["winrate"] = 0, ["roleId"] = StartingRole, ["pkKing"] = "",
                    }).ToArray());
                    return;
                }
                if (action != "fansAssistMain") return;
                pkBacking.TryGetValue(userId, out int backs);
                result["anchorList"] = new JsonArray(LiveStreamers.Select(s => (JsonNode)new JsonObject
                {
                    ["userId"] = s.userId, ["name"] = "anchor" + s.userId, ["avatar"] = "", ["state"] = s.live ? 1 : 0, ["playCount"] = 0,
                    ["winrate"] = 0, ["inPk"] = s.live ? 1 : 0, ["inLive"] = s.live ? 1 : 0, ["inAssist"] = backs == s.userId ? 1 : 0,
                }).ToArray());
            }
        }
    }
}
