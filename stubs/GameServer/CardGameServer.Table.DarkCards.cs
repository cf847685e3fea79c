// The card-game server stand-in's dark-cards table (not rebuilt): four seats of distinct players and one deck. Each
// round tops every seat's hand up to five cards from the stock (dc_round_start: the cards kept and the cards dealt)
// and opens the play (dc_start_out_card); the server's seats play their lowest single face down at once, the player
// when it sends its play (dc_out_card); then every play is shown (dc_show_card), the seat with the highest card wins
// the base from each other seat (dc_battle_result) and the round ends (dc_round_end). After the last round each
// seat's hand and plays are shown (dc_game_over_hand_cards) and the game settles (dc_player_game_win) with each
// seat's change over the rounds.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The dark-cards table: four seats, one deck, five cards a hand, the rest the stock.</summary>
        public static readonly TableRules DarkCardsRules = new TableRules(4, 1, 5, 54 - 4 * 5, 10);

        /// <summary>The rounds of a dark-cards game.</summary>
        public const int DarkCardsRounds = 3;

        int darkRound;
        readonly List<int>[] darkPlays = new List<int>[5];
        readonly long[] darkChanges = new long[5];

        /// <summary>Answers a request at the dark-cards table; false when it is not one.</summary>
        private bool AnswerDarkCards(string cmd, string action, JsonNode parameters, int userId, Player player, List<JsonObject> replies)
        {
            if (cmd == "quick_start")
            {
                int roomId = (int?)parameters?["roomId"] ?? 0;
                if (PlayModeOf(roomId) != "dark_cards") return false;
                player.lastRoomId = roomId;
                Table table = player.table = Deal(DarkCardsRules, "dark_cards", roomId, userId, player);
                darkRound = 0;
                System.Array.Clear(darkChanges);
                // The hands are dealt round by round: all cards start in the stock.
                for (int seat = 1; seat <= 4; seat++)
                {
                    table.baseCards.AddRange(table.hands[seat]);
                    table.hands[seat].Clear();
                }
                Log?.Invoke($"[game server] {player.name} sits at table {table.tableId} (dark_cards), quick start");
                replies.Add(Message("quick_start", null, new JsonObject
                {
                    ["roomId"] = roomId, ["mixId"] = "", ["isOK"] = true, ["resCode"] = 0, ["resMsg"] = "", ["tableType"] = "normal",
                    ["playMode"] = "dark_cards", ["seatId"] = 1, ["tableId"] = table.tableId,
                }));
                replies.Add(Message("room", "enter_room_queue", new JsonObject { ["roomId"] = roomId, ["mixId"] = "", ["maxSeatN"] = 4, ["enableBaseCardItem"] = 0 }));
                JsonObject info = TableInfo(table, userId);
                // The table names its room by the room's instance (the room's id times 10000 and up), as the table reads the room's level from its first four digits.
                info["result"]["roomId"] = roomId * 10000 + 1;
                info["result"]["totalRound"] = DarkCardsRounds;
                info["result"]["healthPoints"] = new JsonArray(0, 0, 0, 0);
                info["result"]["config"]["roommulti"] = 1;
                replies.Add(info);
                DarkRoundStart(table, replies);
                return true;
            }
            Table at = player.table;
            if (cmd != "table_call" || at == null || at.playMode != "dark_cards") return false;
            if (action == "dc_out_card" && !at.over && darkPlays[1] == null)
            {
                var cards = parameters?["cards"] is JsonArray list ? list.Select(c => (int)c).ToList() : new List<int>();
                DarkPlay(at, 1, cards, replies);
                DarkBattle(at, replies);
            }
            return true;
        }

        /// <summary>A round's deal: each seat keeps its cards and is topped up from the stock; then the play opens and the server's seats play.</summary>
        private void DarkRoundStart(Table table, List<JsonObject> replies)
        {
            darkRound++;
            var start = new JsonObject
            {
                ["round"] = darkRound, ["totalRound"] = DarkCardsRounds, ["baseScoreRate"] = 1, ["roommulti"] = 1, ["mingPaiCount"] = 0,
                ["healthPoints"] = new JsonArray(0, 0, 0, 0),
            };
            for (int seat = 1; seat <= 4; seat++)
            {
                var kept = table.hands[seat].ToList();
                var dealt = table.baseCards.Take(DarkCardsRules.HandSize - kept.Count).ToList();
                table.baseCards.RemoveRange(0, dealt.Count);
                table.hands[seat].AddRange(dealt);
                darkPlays[seat] = null;
                start["seat" + seat] = new JsonObject { ["bankrupt"] = 0, ["chip"] = table.chips[seat], ["lastRoundCards"] = Ids(kept), ["fillCards"] = Ids(dealt) };
            }
            Log?.Invoke($"[game server] round {darkRound} of {DarkCardsRounds}: deals each of 4 seats up to {DarkCardsRules.HandSize} cards");
            replies.Add(Message("table_call", "dc_round_start", start));
            replies.Add(Message("table_call", "dc_start_out_card", new JsonObject { ["optime"] = 15 }));
            for (int seat = 2; seat <= 4; seat++) DarkPlay(table, seat, new List<int> { table.hands[seat].OrderBy(Order).First() }, replies);
        }

        /// <summary>A seat's play, face down until every seat has played.</summary>
        private void DarkPlay(Table table, int seat, List<int> cards, List<JsonObject> replies)
        {
            foreach (int card in cards) table.hands[seat].Remove(card);
            darkPlays[seat] = cards;
            table.outCards[seat].Add(Ids(cards));
            Log?.Invoke($"[game server] seat {seat} plays {string.Join(",", cards)}");
            replies.Add(Message("table_call", "dc_out_card", new JsonObject
            {
                ["seatId"] = seat, ["outCards"] = Ids(cards), ["handCards"] = Ids(table.hands[seat]), ["isLast"] = table.hands[seat].Count == 0,
            }));
        }

        /// <summary>Every play shown; the highest card wins the base from each other seat; the next round, or the settlement after the last.</summary>
        private void DarkBattle(Table table, List<JsonObject> replies)
        {
            var show = new JsonObject { ["showSeatIds"] = new JsonArray(1, 2, 3, 4) };
            for (int seat = 1; seat <= 4; seat++)
                show["seat" + seat] = new JsonObject { ["handCards"] = Ids(table.hands[seat]), ["outCards"] = Ids(darkPlays[seat]) };
            replies.Add(Message("table_call", "dc_show_card", show));
            int winner = Enumerable.Range(1, 4).OrderByDescending(seat => darkPlays[seat].Select(Order).DefaultIfEmpty(-1).Max()).First();
            var losers = new JsonArray();
            var chips = new JsonArray();
            for (int seat = 1; seat <= 4; seat++)
            {
                long delta = seat == winner ? 3 * table.rules.BaseChips : -table.rules.BaseChips;
                table.chips[seat] += delta;
                darkChanges[seat] += delta;
                if (seat != winner)
                    losers.Add(new JsonObject
                    {
                        ["userId"] = table.uids[seat], ["chips"] = new JsonArray(table.rules.BaseChips), ["rates"] = new JsonArray(1),
                        ["suppressedCount"] = 0, ["reachLimit"] = 0, ["goldenBell"] = 0,
                    });
                chips.Add(new JsonObject { ["userId"] = table.uids[seat], ["chips"] = table.chips[seat] });
            }
            table.player.chip = table.chips[1];
            Log?.Invoke($"[game server] round {darkRound}: seat {winner} wins {3 * table.rules.BaseChips}");
            replies.Add(Message("table_call", "dc_battle_result", new JsonObject
            {
                ["roomId"] = table.roomId, ["tableId"] = table.tableId, ["playersFinalChip"] = chips, ["texiaoRates"] = new JsonArray(16, 64),
                ["winUserIds"] = new JsonArray(table.uids[winner]), ["winChips"] = new JsonArray(3 * table.rules.BaseChips), ["winRates"] = new JsonArray(1),
                ["suppressCount"] = 0, ["normalCount"] = 1, ["cardType"] = "danpai", ["loseDetails"] = losers,
                ["healthPoints"] = new JsonArray(0, 0, 0, 0), ["deltaHealthPoints"] = new JsonArray(0, 0, 0, 0),
            }));
            bool final = darkRound == DarkCardsRounds;
            replies.Add(Message("table_call", "dc_round_end", new JsonObject { ["final"] = final ? 1 : 0 }));
            if (!final)
            {
                DarkRoundStart(table, replies);
                return;
            }
            table.over = true;
            var hands = new JsonObject();
            var players = new JsonArray();
            var result = new JsonObject { ["userTitleInfo"] = new JsonObject { ["title"] = 0 }, ["killUserIds"] = new JsonArray() };
            for (int seat = 1; seat <= 4; seat++)
            {
                hands[table.uids[seat].ToString()] = new JsonObject { ["leftCards"] = Ids(table.hands[seat]), ["outCards"] = Ids(table.outCards[seat].SelectMany(group => group.Select(card => (int)card))) };
                players.Add(new JsonObject
                {
                    ["name"] = table.names[seat], ["purl"] = "", ["headKindId"] = 0, ["seatId"] = seat, ["userId"] = table.uids[seat], ["roleId"] = StartingRole,
                    ["roleLevel"] = 1, ["deltaChip"] = darkChanges[seat], ["deltaChipMode"] = 0, ["maxCardType"] = "danpai", ["suppressionTimes"] = 0, ["healthPoint"] = 0,
                });
                result["seat" + seat] = new JsonArray(darkChanges[seat], table.chips[seat]);
            }
            result["dcPlayersInfo"] = players;
            DarkCardsOffers(table, darkChanges[1], result);
            replies.Add(Message("table_call", "dc_game_over_hand_cards", new JsonObject { ["gameOverHandCards"] = hands }));
            Log?.Invoke($"[game server] the game is over: the seats' chips move by {string.Join(", ", darkChanges.Skip(1))}");
            replies.Add(Message("table_call", "dc_player_game_win", result));
        }
    }
}
