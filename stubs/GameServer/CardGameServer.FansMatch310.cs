// Plain stand-in for the game server's new fans matches (dizhu "fans_match_list", "fans_match_signin",
// "fans_match_signout", "fans_match_enter", "fans_match_leave", "fans_match_update", "fans_match_simple_rules"), a part
// of CardGameServer. The live streamer holds one match (room FansMatch310Room, pass code FansMatch310Secret, which the
// list hands the client as its sign-up window checks it), open for sign-up and starting in FansMatch310StartSeconds; the
// list shows it with its players and the asking player's state (0 not signed up, 1 signed up). A sign-up with the
// match's code signs the player up (another is refused, errCode -4, as the sign-up window reads it); entering the match
// before its start gives its state (1, the ready window's); a sign-out or leave takes the player off.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int FansMatch310Room = 7601, FansMatch310StartSeconds = 300;
        public const string FansMatch310Secret = "1357", FansMatch310Title = "The streamer's fans match", FansMatch310Mode = "fans_match_combo_bomb";

        private readonly HashSet<int> fansMatch310Players = new HashSet<int>();

        private static readonly string[] FansMatch310Actions =
        {
            "fans_match_list", "fans_match_signin", "fans_match_signout", "fans_match_enter", "fans_match_leave", "fans_match_update", "fans_match_simple_rules",
        };

        private static bool IsFansMatch310Request(string cmd, string action)
            => cmd == "dizhu" && System.Array.IndexOf(FansMatch310Actions, action) >= 0;

        private void AnswerFansMatch310(string action, JsonNode parameters, JsonObject result, int userId)
        {
            result["errCode"] = 0;
            result["errMsg"] = "";
            bool signedUp;
            lock (fansMatch310Players)
            {
                switch (action)
                {
                    case "fans_match_signin":
                        if ((string)parameters?["secret"] != FansMatch310Secret)
                        {
                            result["errCode"] = -4;
                            result["errMsg"] = "口令错误";
                        }
                        else fansMatch310Players.Add(userId);
                        break;
                    case "fans_match_signout":
                    case "fans_match_leave":
                        fansMatch310Players.Remove(userId);
                        break;
                }
                signedUp = fansMatch310Players.Contains(userId);
            }
            JsonObject match = FansMatch310Info(signedUp);
            result["anchorId"] = FansMatchAnchor;
            result["roomId"] = FansMatch310Room;
            result["matchId"] = match["matchId"]?.DeepClone();
            result["playerState"] = signedUp ? 1 : 0;
            result["state"] = 1;
            result["leftSeconds"] = FansMatch310StartSeconds;
            switch (action)
            {
                case "fans_match_list":
                    result["isAnchor"] = false;
                    result["matchList"] = new JsonArray(match);
                    break;
                case "fans_match_update":
                    result["matchInfo"] = match;
                    break;
                case "fans_match_simple_rules":
                    result["ruleDatas"] = new JsonArray("The highest score when the match ends wins the pool.");
                    result["rankDatas"] = new JsonArray("1: the pool");
                    break;
            }
        }

        private JsonObject FansMatch310Info(bool signedUp)
        {
            int players;
            lock (fansMatch310Players) players = fansMatch310Players.Count;
            return new JsonObject
            {
                ["anchorId"] = FansMatchAnchor, ["avatar"] = "", ["name"] = "anchor" + FansMatchAnchor, ["isOnline"] = true,
                ["playerState"] = signedUp ? 1 : 0, ["state"] = 1, ["playMode"] = FansMatch310Mode, ["poolChip"] = 0,
                ["playerCount"] = players, ["maxSigninCount"] = 100, ["roomId"] = FansMatch310Room, ["secret"] = FansMatch310Secret,
                ["title"] = FansMatch310Title, ["matchMode"] = 0, ["startMode"] = 0, ["leftSeconds"] = FansMatch310StartSeconds,
                ["signinDeadlineSeconds"] = FansMatch310StartSeconds, ["matchSeconds"] = 600, ["startTime"] = "", ["fees"] = new JsonArray(),
                ["matchId"] = "fans310", ["anchorGame"] = 0,
            };
        }
    }
}
