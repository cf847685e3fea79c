// Plain stand-in for the game server's fans matches (dizhu "friendly_match_list", room "friendly_match_signin",
// "friendly_match_update", "friendly_match_signout"), a part of CardGameServer. It keeps one streamer's match (room
// FansMatchRoom, entry code FansMatchSecret) open for sign-up and the players signed up for it. The list shows the match
// with its player count and whether the asking player is signed up; a sign-up with the match's code signs the player up,
// one with another code is refused (errCode 1); a sign-out takes the player off. Signed up, the player fills the match
// with the server's own players: it starts (friendly_match_start) and seats the player at its table, dealt and played as
// the combo-bomb table (CardGameServer.Table.cs) without the bawang call, the seats scoring from 0. The match is that
// hand: its end (friendly_match_end, after the game_win) ranks the seats by score and takes the player off the match;
// the rank list (friendly_match_rank_list) shows that ranking with the asking player's own row.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int FansMatchRoom = 7501, FansMatchAnchor = 9001;
        public const string FansMatchSecret = "2468", FansMatchTitle = "fans match", FansMatchMode = "friendly_match_combo_bomb";

        private readonly HashSet<int> fansMatchPlayers = new HashSet<int>();

        private static bool IsFansMatchRequest(string cmd, string action)
            => (cmd == "dizhu" && action == "friendly_match_list")
               || (cmd == "room" && (action == "friendly_match_signin" || action == "friendly_match_update" || action == "friendly_match_signout" || action == "friendly_match_rank_list"));

        /// <summary>The last fans match's seats, ranked by score: user, name, score.</summary>
        private List<(long userId, string name, long score)> fansMatchRanks = new List<(long, string, long)>();

        /// <summary>The fans match's hand is over: the seats are ranked by score and the match ends.</summary>
        private void FansMatchOver(Table table, List<JsonObject> replies)
        {
            lock (fansMatchPlayers)
            {
                fansMatchRanks = Enumerable.Range(1, table.rules.Seats).Select(seat => (table.uids[seat], table.names[seat], table.chips[seat]))
                    .OrderByDescending(row => row.Item3).ToList();
                fansMatchPlayers.Remove((int)table.uids[1]);
            }
            Log?.Invoke($"[game server] the fans match is over");
            replies.Add(Message("room", "friendly_match_end", new JsonObject
            {
                ["roomId"] = FansMatchRoom, ["mixId"] = "", ["anchorId"] = FansMatchAnchor, ["lucky"] = false, ["tips"] = "the fans match is over",
                ["remainPlayer"] = 0, ["totalPlayer"] = table.rules.Seats, ["leftSeconds"] = 0, ["state"] = 0,
            }));
        }

        private JsonObject FansMatchInfo(int userId)
        {
            lock (fansMatchPlayers)
                return new JsonObject
                {
                    ["state"] = 1, ["hasSignin"] = fansMatchPlayers.Contains(userId), ["playMode"] = FansMatchMode,
                    ["poolChips"] = 0, ["title"] = FansMatchTitle, ["playerCount"] = fansMatchPlayers.Count, ["anchorId"] = FansMatchAnchor,
                    ["roomId"] = FansMatchRoom, ["secret"] = "", ["matchMode"] = 0, ["leftSeconds"] = 600,
                };
        }

        /// <summary>Answers a fans match request.</summary>
        private void AnswerFansMatch(string cmd, string action, JsonNode parameters, JsonObject result, int userId, Player player, List<JsonObject> replies)
        {
            replies.Add(new JsonObject { ["cmd"] = cmd, ["result"] = FansMatchReply(action, parameters, result, userId) });
            if (action != "friendly_match_signin" || (int)result["errCode"] != 0) return;
            Table at = player.table = Deal(Tables["combo_bomb"], FansMatchMode, FansMatchRoom, userId, player);
            Array.Clear(at.chips);
            Log?.Invoke($"[game server] the fans match starts: {player.name} sits at table {at.tableId}");
            replies.Add(Message("room", "friendly_match_start", new JsonObject
            {
                ["roomId"] = FansMatchRoom, ["mixId"] = "", ["anchorId"] = FansMatchAnchor, ["lucky"] = false, ["tips"] = "",
                ["remainPlayer"] = at.rules.Seats, ["totalPlayer"] = at.rules.Seats, ["leftSeconds"] = 0,
            }));
            replies.Add(TableInfo(at, userId));
            replies.Add(GameReady(at));
            Turn(at, replies);
        }

        /// <summary>Fills the reply to a fans match request.</summary>
        private JsonObject FansMatchReply(string action, JsonNode parameters, JsonObject result, int userId)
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
            if (action == "friendly_match_rank_list")
            {
                lock (fansMatchPlayers)
                {
                    var rows = known ? fansMatchRanks.Select((row, i) => new JsonObject
                    {
                        ["userId"] = row.userId, ["nickname"] = row.name, ["rank"] = i + 1, ["matchScore"] = 1, ["buyinScore"] = row.score, ["rewardChip"] = 0,
                    }).ToList() : new List<JsonObject>();
                    JsonObject mine = rows.FirstOrDefault(row => (long)row["userId"] == userId)
                        ?? new JsonObject { ["userId"] = userId, ["nickname"] = "", ["rank"] = 0, ["matchScore"] = 0, ["buyinScore"] = 0, ["rewardChip"] = 0 };
                    result["totalPage"] = 1;
                    result["perPageCount"] = Math.Max(1, rows.Count);
                    result["page"] = (int?)parameters?["page"] ?? 1;
                    result["roomId"] = FansMatchRoom;
                    result["anchorId"] = FansMatchAnchor;
                    result["matchMode"] = 0;
                    foreach (var field in mine) result[field.Key] = field.Value?.DeepClone();
                    result["my_rank"] = mine.DeepClone();
                    result["ranklist"] = new JsonArray(rows.Select(row => (JsonNode)row.DeepClone()).ToArray());
                }
                return result;
            }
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
