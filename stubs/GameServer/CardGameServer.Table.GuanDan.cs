// The card-game server stand-in's four-seat team tables (not rebuilt): guandan and bxp_guandan (two decks, 27 cards
// a seat, seats 1 and 3 against 2 and 4). There is no game_ready: each seat's hand comes in its game_start
// (seatCards), the player's seat leads, and the turns go as at the other tables. The player's card locks
// (guandan_lock_cards, guandan_unlock_cards) are kept and told back (guandan_lock_cards_info). The hand ends when a
// seat has no cards left: its team wins, each seat of the other team paying the base for each card it still holds.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The four-seat team tables by play mode.</summary>
        public static readonly Dictionary<string, TableRules> TeamTables = new Dictionary<string, TableRules>
        {
            ["guandan"] = new TableRules(4, 2, 27, 0, 10),
            ["bxp_guandan"] = new TableRules(4, 2, 27, 0, 10),
            ["super_guandan"] = new TableRules(4, 2, 27, 0, 10),
        };

        /// <summary>The level every hand is played at: the twos, named by the two of hearts (the wild card).</summary>
        const int TeamLevel = 27;

        /// <summary>The player's locked card groups by lock id.</summary>
        readonly Dictionary<int, JsonArray> teamLocks = new Dictionary<int, JsonArray>();

        /// <summary>Answers a request at a team table; false when it is not one.</summary>
        private bool AnswerTeamTable(string cmd, string action, JsonNode parameters, int userId, Player player, List<JsonObject> replies)
        {
            if (cmd == "quick_start")
            {
                int roomId = (int?)parameters?["roomId"] ?? 0;
                string playMode = PlayModeOf(roomId);
                if (playMode == null || !TeamTables.TryGetValue(playMode, out TableRules rules)) return false;
                player.lastRoomId = roomId;
                Table table = player.table = Deal(rules, playMode, roomId, userId, player);
                teamLocks.Clear();
                Log?.Invoke($"[game server] {player.name} sits at table {table.tableId} ({playMode}), quick start");
                replies.Add(Message("quick_start", null, new JsonObject
                {
                    ["roomId"] = roomId, ["mixId"] = "", ["isOK"] = true, ["resCode"] = 0, ["resMsg"] = "", ["tableType"] = "normal",
                    ["playMode"] = playMode, ["seatId"] = 1, ["tableId"] = table.tableId,
                }));
                replies.Add(Message("room", "enter_room_queue", new JsonObject
                {
                    ["roomId"] = roomId, ["mixId"] = "", ["maxSeatN"] = rules.Seats, ["enableBaseCardItem"] = 0,
                }));
                JsonObject info = TableInfo(table, userId);
                info["result"]["jipai"] = TeamLevel;
                replies.Add(info);
                table.dizhu = table.firstSeat;
                JsonObject stat = Stat(table, 20);
                stat["dizhu"] = 0;
                replies.Add(Message("table_call", "game_start", new JsonObject
                {
                    ["stat"] = stat, ["seatCards"] = Ids(table.hands[1]), ["isXianshou"] = true, ["jipai"] = TeamLevel, ["myCardNote"] = new JsonArray(),
                }));
                Log?.Invoke($"[game server] deals {rules.HandSize} cards to each of {rules.Seats} seats; seat {table.firstSeat} leads");
                Turn(table, replies);
                return true;
            }
            Table at = player.table;
            if (cmd != "table_call" || at == null || !TeamTables.ContainsKey(at.playMode)) return false;
            if (at.over) return true;
            switch (action)
            {
                case "card":
                    // A wild card played as another value comes as 54 and up: the card itself is 28 less.
                    var cards = parameters?["cards"] is JsonArray list ? list.Select(c => (int)c is > 53 and < 67 ? (int)c - 28 : (int)c).ToList() : new List<int>();
                    foreach (int id in teamLocks.Where(group => group.Value.Any(c => cards.Contains((int)c))).Select(group => group.Key).ToList())
                        teamLocks.Remove(id);
                    Play(at, 1, cards, (int?)parameters?["cardTypeId"] ?? 0, replies);
                    // The player's hand as it stands now, told in the lock message the table redraws it from.
                    if (!at.over) replies.Add(TeamLocks(at));
                    Turn(at, replies);
                    break;
                case "guandan_lock_cards":
                    foreach (JsonNode group in parameters?["lockCardsGroups"] as JsonArray ?? new JsonArray())
                        teamLocks[(int)group["lockId"]] = (JsonArray)group["lockCards"].DeepClone();
                    Log?.Invoke($"[game server] seat 1 has {teamLocks.Count} locked groups");
                    replies.Add(TeamLocks(at));
                    break;
                case "guandan_unlock_cards":
                    foreach (JsonNode id in parameters?["lockIds"] as JsonArray ?? new JsonArray()) teamLocks.Remove((int)id);
                    Log?.Invoke($"[game server] seat 1 has {teamLocks.Count} locked groups");
                    replies.Add(TeamLocks(at));
                    break;
            }
            return true;
        }

        /// <summary>The player's locked groups and the rest of its hand.</summary>
        private JsonObject TeamLocks(Table table)
        {
            var unlocked = table.hands[1].ToList();
            foreach (JsonNode card in teamLocks.Values.SelectMany(group => group)) unlocked.Remove((int)card);
            return Message("table_call", "guandan_lock_cards_info", new JsonObject
            {
                ["lockCardsGroups"] = new JsonArray(teamLocks.Select(group => (JsonNode)new JsonObject { ["lockId"] = group.Key, ["lockCards"] = group.Value.DeepClone() }).ToArray()),
                ["unlockCards"] = Ids(unlocked),
            });
        }

        /// <summary>The settlement of a team table: the winner's team takes what each seat of the other pays.</summary>
        private void WinTeam(Table table, int winner, List<JsonObject> replies)
        {
            table.over = true;
            long[] deltas = new long[5];
            var ranks = new JsonArray(winner - 1);
            var rest = new JsonArray();
            var identity = new JsonArray();
            foreach (int seat in Enumerable.Range(1, 4).Where(seat => seat % 2 != winner % 2))
            {
                deltas[seat] = -table.rules.BaseChips * table.hands[seat].Count;
                deltas[seat == winner % 4 + 1 ? winner : (winner + 1) % 4 + 1] -= deltas[seat];
            }
            foreach (int seat in Enumerable.Range(1, 4).Where(seat => seat != winner)) ranks.Add(seat - 1);
            var result = new JsonObject
            {
                ["dizhuwin"] = 1, ["winType"] = 1, ["publicmulti"] = 1, ["seatRanksIndex"] = ranks,
                ["stat"] = new JsonObject { ["state"] = 199, ["dizhu"] = 0, ["chuntian"] = 0, ["topCardTypeId"] = 0 },
                ["userTitleInfo"] = new JsonObject { ["title"] = 0 },
            };
            JsonArray roles = new JsonArray(), levels = new JsonArray(), limits = new JsonArray(), refund = new JsonArray();
            for (int seat = 1; seat <= 4; seat++)
            {
                table.chips[seat] += deltas[seat];
                result["seat" + seat] = new JsonArray(deltas[seat], table.chips[seat]);
                rest.Add(Ids(table.hands[seat]));
                identity.Add(seat % 2 == winner % 2 ? 1 : 0);
                roles.Add("item:17999");
                levels.Add(1);
                limits.Add(new JsonArray(0, 0));
                refund.Add(false);
            }
            table.player.chip = table.chips[1];
            result["cards"] = rest;
            result["identity"] = identity;
            result["roles"] = roles;
            result["rolesLevel"] = levels;
            result["limitInfo"] = limits;
            result["refundCardInfo"] = refund;
            Log?.Invoke($"[game server] seat {winner} has no cards left: the seats' chips move by {string.Join(", ", deltas.Skip(1))}");
            replies.Add(Message("table_call", "game_win", result));
        }
    }
}
