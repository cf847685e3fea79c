// The card-game server stand-in's tables without the landlord bidding (not rebuilt): the deal goes straight to play
// (game_ready, game_start, then the turns), the first seat leads; the hand ends when a seat has no cards left, each
// other seat paying the base for each card it still holds, in the mode's own settlement message.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The tables without bidding by play mode.</summary>
        public static readonly Dictionary<string, TableRules> PlayTables = new Dictionary<string, TableRules>
        {
            ["pdk"] = new TableRules(3, 1, 16, 0, 10),
            ["gandengyan"] = new TableRules(4, 1, 5, 0, 10),
            ["zhahongyan"] = new TableRules(4, 1, 5, 0, 10),
            ["qiwangwuersan"] = new TableRules(4, 1, 7, 0, 10),
        };

        /// <summary>Each mode's own fields, given to its table's messages (cmd, action, result) as they go out.</summary>
        static readonly Dictionary<string, System.Action<Table, string, string, JsonObject>> PlayMessages = new Dictionary<string, System.Action<Table, string, string, JsonObject>>
        {
            ["gandengyan"] = GanDengYanMessage,
            ["zhahongyan"] = ZhaHongYanMessage,
            ["erdou"] = ErDouMessage,
            ["qiwangwuersan"] = QiWangMessage,
            ["BigBang"] = BigBangMessage,
        };

        /// <summary>Gives the replies to a table's request their mode's own fields.</summary>
        private static void ModeFields(Table table, List<JsonObject> replies)
        {
            if (table == null || !PlayMessages.TryGetValue(table.playMode, out var fields)) return;
            foreach (JsonObject reply in replies)
                if (reply["result"] is JsonObject result)
                    fields(table, (string)reply["cmd"], (string)result["action"], result);
        }

        /// <summary>The play starts at once: the first seat is the one that leads.</summary>
        private void StartPlay(Table table, List<JsonObject> replies)
        {
            table.dizhu = table.firstSeat;
            JsonObject stat = Stat(table, 30);
            stat["dizhu"] = 0;
            replies.Add(Message("table_call", "game_start", new JsonObject { ["stat"] = stat, ["canJiabei"] = false, ["myCardNote"] = new JsonArray() }));
            Log?.Invoke($"[game server] seat {table.firstSeat} leads");
        }

        /// <summary>The settlement of a table without bidding: each loser pays the winner the base for each card left.</summary>
        private void WinPlay(Table table, int winner, List<JsonObject> replies)
        {
            table.over = true;
            var result = new JsonObject { ["firstWinSeatId"] = winner, ["userTitleInfo"] = new JsonObject { ["title"] = 0 } };
            var rest = new JsonArray();
            var seatInfo = new JsonArray();
            var baseScore = new JsonArray();
            JsonArray bombDelta = new JsonArray(), limits = new JsonArray(), refund = new JsonArray(), roles = new JsonArray(), levels = new JsonArray();
            long[] deltas = new long[table.rules.Seats + 1];
            for (int seat = 1; seat <= table.rules.Seats; seat++)
                if (seat != winner)
                {
                    deltas[seat] = -table.rules.BaseChips * table.hands[seat].Count;
                    deltas[winner] -= deltas[seat];
                }
            for (int seat = 1; seat <= table.rules.Seats; seat++)
            {
                table.chips[seat] += deltas[seat];
                result["seat" + seat] = new JsonArray(deltas[seat], table.chips[seat]);
                rest.Add(Ids(table.hands[seat]));
                bool shutOut = seat != winner && table.hands[seat].Count == table.rules.HandSize;
                seatInfo.Add(new JsonObject { ["pdkChuntian"] = shutOut ? 1 : 0, ["pdkPunish"] = 0, ["bankrupt"] = 0 });
                baseScore.Add(table.rules.BaseChips);
                bombDelta.Add(0);
                limits.Add(new JsonArray(0, 0));
                refund.Add(false);
                roles.Add("item:17999");
                levels.Add(1);
            }
            table.player.chip = table.chips[1];
            result["cards"] = rest;
            result["seatInfo"] = seatInfo;
            result["baseScore"] = baseScore;
            result["bombDelta"] = bombDelta;
            result["limitInfo"] = limits;
            result["refundCardInfo"] = refund;
            result["roles"] = roles;
            result["rolesLevel"] = levels;
            Log?.Invoke($"[game server] seat {winner} has no cards left: the seats' chips move by {string.Join(", ", deltas.Skip(1))}");
            replies.Add(Message("table_call", "game_win", result));
        }
    }
}
