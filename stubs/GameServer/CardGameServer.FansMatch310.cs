// Plain stand-in for the game server's new fans matches (dizhu "fans_match_list", "fans_match_signin",
// "fans_match_signout", "fans_match_enter", "fans_match_leave", "fans_match_update", "fans_match_simple_rules"), a part
// of CardGameServer. The live streamer holds one match (room FansMatch310Room, pass code FansMatch310Secret, which the
// list hands the client as its sign-up window checks it), open for sign-up and starting in FansMatch310StartSeconds; the
// list shows it with its players and the asking player's state (0 not signed up, 1 signed up). A sign-up with the
// match's code signs the player up (another is refused, errCode -4, as the sign-up window reads it); entering the match
// before its start gives its state (1, the ready window's); a sign-out or leave takes the player off. Entered, the
// player fills the match with the server's own players: it starts (fans_match_start) and seats the player at its table
// (the session fans_match_combo_bomb, room FansMatch310Room, a score table), dealt and played as the combo-bomb table
// (CardGameServer.Table.cs), the seats scoring from 0. The match is that hand: its end (fans_match_end, after the
// hand's result) ranks the seats by score and takes the player off the match.
using System.Collections.Generic;
using System.Linq;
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

        private void AnswerFansMatch310(string action, JsonNode parameters, JsonObject result, int userId, Player player)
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
                case "fans_match_enter" when signedUp:
                    Table at = player.table = Deal(Tables["combo_bomb"], FansMatch310Mode, FansMatch310Room, userId, player);
                    System.Array.Clear(at.chips);
                    Log?.Invoke($"[game server] the new fans match starts: {player.name} sits at table {at.tableId}");
                    Push("dizhu", new JsonObject { ["action"] = "fans_match_start", ["roomId"] = FansMatch310Room, ["playMode"] = FansMatch310Mode, ["anchorId"] = FansMatchAnchor });
                    JsonObject info = TableInfo(at, userId);
                    info["result"]["fansMatchInfo"] = new JsonObject { ["anchorId"] = FansMatchAnchor, ["roomId"] = FansMatch310Room, ["baseScore"] = 1, ["outScore"] = 0 };
                    pushes.Add(info);
                    pushes.Add(GameReady(at));
                    Turn(at, pushes);
                    break;
                case "fans_match_simple_rules":
                    result["ruleDatas"] = new JsonArray("The highest score when the match ends wins the pool.");
                    result["rankDatas"] = new JsonArray("1: the pool");
                    break;
            }
        }

        /// <summary>The new fans match's hand is over: the seats are ranked by score and the match ends.</summary>
        private void FansMatch310Over(Table table, List<JsonObject> replies)
        {
            var ranks = Enumerable.Range(1, table.rules.Seats).OrderByDescending(seat => table.chips[seat]).ToList();
            lock (fansMatch310Players) fansMatch310Players.Remove((int)table.uids[1]);
            Log?.Invoke($"[game server] the new fans match is over");
            replies.Add(Message("dizhu", "fans_match_end", new JsonObject
            {
                ["roomId"] = FansMatch310Room, ["matchId"] = "fans310", ["playMode"] = FansMatch310Mode, ["anchorId"] = FansMatchAnchor,
                ["anchorName"] = "anchor" + FansMatchAnchor, ["tips"] = "", ["reason"] = 0, ["score"] = table.chips[1], ["rank"] = ranks.IndexOf(1) + 1,
                ["nickname"] = table.names[1], ["pt"] = 1, ["wt"] = table.chips[1] > 0 ? 1 : 0, ["pst"] = 0, ["mst"] = 0,
                ["topPlayers"] = new JsonArray(ranks.Select(seat => (JsonNode)new JsonObject
                {
                    ["userId"] = table.uids[seat], ["rank"] = ranks.IndexOf(seat) + 1, ["rewardChip"] = 0, ["score"] = table.chips[seat],
                    ["nickname"] = table.names[seat], ["avatar"] = "", ["roleId"] = StartingRole, ["wt"] = table.chips[seat] > 0 ? 1 : 0, ["pt"] = 1,
                }).ToArray()),
            }));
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
