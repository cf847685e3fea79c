// Plain stand-in for the game server's friend rooms (dizhu "ft_*"), a part of CardGameServer. The friend room's page
// (ft_get_conf) shows the player's room cards and no records; the friend list (ft_get_friendList) is empty. A created
// room (ft_create) gets the next six-digit number and keeps its owner and settings; entering it (ft_enter) by its number
// seats the player at its table (quick_start of table type "friend", room FriendRoom), whose seats fill with the
// server's own and play a hand as the classic table does (CardGameServer.Table.cs), the table_info carrying the room's
// number and rounds (ftInfo); a number no room has is refused (ft_enter code -1). The seats score from 0 (the player's
// chips stay as they are); a hand's end (game_win) carries the room's rounds so far with each seat's score, and the
// room's tally of wins; it is finished once its rounds (the settings' nRound) are played. The rounds' details
// (table "get_rounds_info") list each round's scores and the seats. The player's ready (table_call "ready") after a
// round that did not finish the room readies the seats and deals the room's next round at its table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int FriendRoom = 701, FriendRoomCards = 0;

        private readonly Dictionary<string, FriendTable> friendTables = new Dictionary<string, FriendTable>();

        private class FriendTable
        {
            public int owner;
            public JsonNode conf;
            public Table table;
            public int round;
            public long startTime;
            public long[] scores = new long[4];
            public int[] wins = new int[4];
            public JsonArray results = new JsonArray();
        }

        private static bool IsFriendRoomRequest(string cmd, string action)
            => cmd == "dizhu" && action.StartsWith("ft_") || cmd == "table" && action == "get_rounds_info" || cmd == "table_call" && action == "ready";

        /// <summary>Answers a friend-room request.</summary>
        private void AnswerFriendRoom(string action, JsonNode parameters, JsonObject result, int userId, Player player, List<JsonObject> replies)
        {
            replies.Add(new JsonObject { ["cmd"] = action == "get_rounds_info" ? "table" : action == "ready" ? "table_call" : "dizhu", ["result"] = result });
            string ftId = (string)parameters?["ftId"];
            FriendTable table = null;
            lock (friendTables)
            {
                if (action == "ft_create")
                {
                    ftId = (100000 + friendTables.Count + 1).ToString();
                    friendTables[ftId] = new FriendTable { owner = userId, conf = parameters?["conf"]?.DeepClone() };
                }
                if (ftId != null) friendTables.TryGetValue(ftId, out table);
            }
            switch (action)
            {
                case "ft_get_conf":
                    result["conf"] = new JsonObject
                    {
                        ["rounds"] = new JsonArray(), ["playModes"] = new JsonArray(), ["cardPrice"] = 0, ["cardProduct"] = "", ["roomList"] = new JsonArray(),
                    };
                    result["cardCount"] = FriendRoomCards;
                    result["canCreateByVideo"] = false;
                    result["friendList"] = new JsonArray();
                    result["ftRecord"] = new JsonArray();
                    result["ftNewRecord"] = new JsonArray();
                    break;
                case "ft_get_friendList":
                    result["friendType"] = (int?)parameters?["friendType"] ?? 0;
                    result["friendList"] = new JsonArray();
                    break;
                case "ft_create":
                    result["ftId"] = ftId;
                    result["cardCount"] = FriendRoomCards;
                    result["code"] = 0;
                    break;
                case "ft_enter":
                    result["ftId"] = ftId;
                    if (table == null)
                    {
                        result["code"] = -1;
                        result["info"] = $"room {ftId} does not exist";
                        break;
                    }
                    result["code"] = 0;
                    result["playMode"] = "123";
                    FriendDeal(table, ftId, userId, player, replies, true);
                    break;
                case "ready":
                    KeyValuePair<string, FriendTable> seated;
                    lock (friendTables) seated = friendTables.FirstOrDefault(t => t.Value.table != null && t.Value.table == player.table);
                    if (seated.Value == null || seated.Value.round >= Rounds(seated.Value)) break;
                    // The player's seat is ready, then the server's own, and the room's next round is dealt.
                    for (int seat = 1; seat <= seated.Value.table.rules.Seats; seat++)
                    {
                        JsonObject ready = seat == 1 ? result : new JsonObject();
                        ready["roomId"] = FriendRoom;
                        ready["tableId"] = seated.Value.table.tableId;
                        ready["seatId"] = seat;
                        ready["buyinChip"] = seated.Value.scores[seat];
                        ready["mscore"] = 0;
                        if (seat > 1) replies.Add(Message("table_call", "ready", ready));
                    }
                    FriendDeal(seated.Value, seated.Key, userId, player, replies, false);
                    break;
                case "get_rounds_info":
                    FriendTable room;
                    lock (friendTables) room = friendTables.Values.FirstOrDefault(t => t.table != null && t.table == player.table);
                    if (room == null) break;
                    result["tableId"] = room.table.tableId;
                    result["results"] = room.results.DeepClone();
                    result["roundResults"] = new JsonArray(room.results.Select(r => (JsonNode)new JsonArray(r.DeepClone())).ToArray());
                    result["playersInfo"] = new JsonArray(Enumerable.Range(1, room.table.rules.Seats).Select(seat => (JsonNode)new JsonObject
                    {
                        ["nickname"] = room.table.names[seat], ["avatar"] = "", ["isOwner"] = room.table.uids[seat] == room.owner,
                    }).ToArray());
                    break;
            }
        }

        /// <summary>
        /// The room's next round at its table: the seats keep their scores; on entering, the quick start and the table's
        /// info come first (the room's number and rounds, also in the deal).
        /// </summary>
        private void FriendDeal(FriendTable table, string ftId, int userId, Player player, List<JsonObject> replies, bool entering)
        {
            Table at = player.table = table.table = Deal(Tables["123"], "123", FriendRoom, userId, player);
            Array.Copy(table.scores, at.chips, at.chips.Length);
            table.round++;
            if (table.startTime == 0) table.startTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var ftInfo = new JsonObject
            {
                ["ftId"] = ftId, ["creator"] = table.owner, ["curRound"] = table.round, ["totalRound"] = Rounds(table),
                ["playMode"] = new JsonObject { ["name"] = "123", ["displayName"] = "123" }, ["double"] = 0,
            };
            if (entering)
            {
                replies.Add(Message("quick_start", null, new JsonObject
                {
                    ["roomId"] = FriendRoom, ["mixId"] = "", ["isOK"] = true, ["resCode"] = 0, ["resMsg"] = "", ["tableType"] = "friend",
                    ["playMode"] = "123", ["seatId"] = 1, ["tableId"] = at.tableId,
                }));
                JsonObject info = TableInfo(at, userId);
                info["result"]["ftInfo"] = ftInfo.DeepClone();
                replies.Add(info);
            }
            JsonObject ready = GameReady(at);
            ready["result"]["ftInfo"] = ftInfo;
            replies.Add(ready);
            Turn(at, replies);
        }

        private static int Rounds(FriendTable room) => Math.Max(1, (int?)room.conf?["nRound"] ?? 1);

        /// <summary>
        /// A friend room's hand is over (its game_win in result): the round's scores join the room's rounds, the winners'
        /// tally grows, and the room is finished when its rounds are played.
        /// </summary>
        private void FriendRoundOver(Table table, JsonObject result, List<JsonObject> replies)
        {
            KeyValuePair<string, FriendTable> entry;
            lock (friendTables) entry = friendTables.FirstOrDefault(pair => pair.Value.table == table);
            FriendTable room = entry.Value;
            if (room == null) return;
            var winloses = new JsonArray();
            var seats = new JsonArray();
            for (int seat = 1; seat <= table.rules.Seats; seat++)
            {
                long delta = (long)result["seat" + seat][0];
                room.scores[seat] = table.chips[seat];
                if (delta > 0) room.wins[seat]++;
                winloses.Add(new JsonObject
                {
                    ["delta"] = delta, ["multi"] = result["seatmulti"][seat - 1].DeepClone(), ["score"] = table.chips[seat],
                    ["isDizhu"] = seat == table.dizhu, ["nickname"] = table.names[seat], ["avatar"] = "",
                });
            }
            long best = room.scores.Skip(1).Max();
            for (int seat = 1; seat <= table.rules.Seats; seat++)
                seats.Add(new JsonObject
                {
                    ["win"] = room.scores[seat] > 0 ? 1 : 0, ["bigWinner"] = room.scores[seat] == best ? 1 : 0, ["userId"] = table.uids[seat],
                    ["nickname"] = table.names[seat], ["avatar"] = "", ["winCount"] = room.wins[seat],
                });
            room.results.Add(new JsonObject
            {
                ["base"] = table.rules.BaseChips, ["baseCards"] = Ids(table.baseCards),
                ["userIds"] = new JsonArray(table.uids.Skip(1).Select(uid => (JsonNode)uid).ToArray()), ["winloses"] = winloses,
            });
            bool finish = room.round >= Rounds(room);
            Log?.Invoke($"[game server] friend room round {room.round} of {Rounds(room)} is over");
            result["ftId"] = entry.Key;
            result["curRound"] = room.round;
            result["totalRound"] = Rounds(room);
            result["finish"] = finish ? 1 : 0;
            result["results"] = room.results.DeepClone();
            result["statics"] = new JsonObject { ["seats"] = seats };
            result["skillScoreInfos"] = new JsonArray(new JsonObject { ["name"] = "123", ["score"] = 0, ["level"] = 0, ["pic"] = "", ["picbig"] = "", ["title"] = "", ["des"] = "" });
            result["startTime"] = room.startTime;
            result["finishTime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
