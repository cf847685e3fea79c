// Plain stand-in for the game server's fans matches (dizhu "friendly_match_list", room "friendly_match_signin",
// "friendly_match_update", "friendly_match_signout"), a part of CardGameServer. It keeps one streamer's match (room
// FansMatchRoom, entry code FansMatchSecret) open for sign-up and the players signed up for it. The list shows the match
// with its player count and whether the asking player is signed up; a sign-up with the match's code signs the player up,
// one with another code is refused (errCode 1); a sign-out takes the player off.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int FansMatchRoom = 7501, FansMatchAnchor = 9001;
        public const string FansMatchSecret = "2468", FansMatchTitle = "fans match";

        private readonly HashSet<int> fansMatchPlayers = new HashSet<int>();

        private static bool IsFansMatchRequest(string cmd, string action)
            => (cmd == "dizhu" && action == "friendly_match_list")
               || (cmd == "room" && (action == "friendly_match_signin" || action == "friendly_match_update" || action == "friendly_match_signout"));

        private JsonObject FansMatchInfo(int userId)
        {
            lock (fansMatchPlayers)
                return new JsonObject
                {
                    ["state"] = 1, ["hasSignin"] = fansMatchPlayers.Contains(userId), ["playMode"] = "friendly_match_combo_bomb",
                    ["poolChips"] = 0, ["title"] = FansMatchTitle, ["playerCount"] = fansMatchPlayers.Count, ["anchorId"] = FansMatchAnchor,
                    ["roomId"] = FansMatchRoom, ["secret"] = "", ["matchMode"] = 0, ["leftSeconds"] = 600,
                };
        }

        /// <summary>Fills the reply to a fans match request.</summary>
        private JsonObject AnswerFansMatch(string action, JsonNode parameters, JsonObject result, int userId)
        {
            if (action == "friendly_match_list")
            {
                result["anchorSetting"] = false;
                result["matchList"] = new JsonArray(new JsonObject
                {
                    ["anchorId"] = FansMatchAnchor, ["name"] = "anchor" + FansMatchAnchor, ["avatar"] = "", ["matchInfo"] = FansMatchInfo(userId),
                });
                return result;
            }
            bool known = (int?)parameters?["roomId"] == FansMatchRoom;
            bool refused = !known || (action == "friendly_match_signin" && (string)parameters?["secret"] != FansMatchSecret);
            if (!refused)
                lock (fansMatchPlayers)
                {
                    if (action == "friendly_match_signin") fansMatchPlayers.Add(userId);
                    if (action == "friendly_match_signout") fansMatchPlayers.Remove(userId);
                }
            result["errCode"] = refused ? 1 : 0;
            result["errMsg"] = !known ? "no such match" : refused ? "wrong entry code" : "";
            result["matchInfo"] = FansMatchInfo(userId);
            return result;
        }
    }
}
