// The card-game server stand-in's BigBang table (not rebuilt): four seats, two decks, 27 cards a seat, no bidding.
// The deal names a landlord card (game_ready's landlordCard): the seat dealt it is the open landlord, the seat dealt
// its twin the hidden landlord, the others farmers (identity 1, 2, 3). In the identity round a seat that reveals
// (reveal) doubles the hand's multiple; the result names the landlord and each revealed seat (reveal_identity_result).
// When the player is the landlord and has no choice, the round closes in the server's own time (with a heartbeat).
// Then each seat hands on four cards in the round's direction (exchange_cards_start, one_exchange_cards, the player's
// exchange_cards with the cards it is handed), takes the cards it keeps of them (discard_cards_start,
// one_discard_cards, discard_cards with what each seat dropped), and the landlord leads the play as at the classic
// table; the two landlords win or lose together. The server's own seats reveal nothing, hand on their four lowest
// cards and keep all they are handed.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The BigBang table's rules.</summary>
        static readonly TableRules BigBangRules = new TableRules(4, 2, 27, 0, 100);

        /// <summary>The seat each seat passes to, by the round's direction: to the opposite, the right, the left seat.</summary>
        static readonly int[] BigBangPassOffsets = { 2, 1, 3 };

        /// <summary>The hand's exchange direction, the cards each seat is passed (index: seat), the seats that revealed.</summary>
        int bigBangDirection;
        List<int>[] bigBangIn;
        bool[] bigBangRevealed;

        /// <summary>Answers a request at the BigBang table; false when it is not one (the play goes as at the other tables).</summary>
        private bool AnswerBigBang(string cmd, string action, JsonNode parameters, int userId, Player player, List<JsonObject> replies)
        {
            if (cmd == "quick_start")
            {
                int roomId = (int?)parameters?["roomId"] ?? 0;
                if (PlayModeOf(roomId) != "BigBang") return false;
                player.lastRoomId = roomId;
                Table table = player.table = Deal(BigBangRules, "BigBang", roomId, userId, player);
                Log?.Invoke($"[game server] {player.name} sits at table {table.tableId} (BigBang), quick start");
                replies.Add(Message("quick_start", null, new JsonObject
                {
                    ["roomId"] = roomId, ["mixId"] = "", ["isOK"] = true, ["resCode"] = 0, ["resMsg"] = "", ["tableType"] = "normal",
                    ["playMode"] = "BigBang", ["seatId"] = 1, ["tableId"] = table.tableId,
                }));
                replies.Add(Message("room", "enter_room_queue", new JsonObject
                {
                    ["roomId"] = roomId, ["mixId"] = "", ["maxSeatN"] = 4, ["enableBaseCardItem"] = 0,
                }));
                replies.Add(TableInfo(table, userId));
                int landlordCard = BigBangIdentities(table);
                JsonObject ready = GameReady(table);
                ready["result"]["landlordSeat"] = table.dizhu;
                ready["result"]["landlordCard"] = landlordCard;
                ready["result"]["identity"] = table.dizhu == 1 ? 1 : table.partner == 1 ? 2 : 3;
                ready["result"]["opTime"] = 15;
                replies.Add(ready);
                Log?.Invoke($"[game server] deals 27 cards to each of 4 seats; seat {table.dizhu} is the landlord, seat {table.partner} the hidden landlord");
                if (table.dizhu == 1)
                {
                    // The player is the landlord: the identity round closes in the server's time, after the table's show
                    // of the landlord card, with a heartbeat.
                    var close = new List<JsonObject>();
                    BigBangReveal(table, false, close);
                    lock (xueLiuHeld) xueLiuHeld[userId] = (System.DateTime.UtcNow.AddSeconds(BigBangIdentitySeconds), close);
                }
                return true;
            }
            Table at = player.table;
            if (cmd != "table_call" || at == null || at.playMode != "BigBang" || at.over) return false;
            if (action == "reveal")
                BigBangReveal(at, ((int?)parameters?["isReveal"] ?? 0) == 1, replies);
            else if (action == "exchange_cards")
                BigBangExchange(at, parameters?["cards"] is JsonArray cards ? cards.Select(c => (int)c).ToList() : new List<int>(), replies);
            else if (action == "discard_cards")
            {
                BigBangDiscard(at, parameters?["cards"] is JsonArray cards ? cards.Select(c => (int)c).ToList() : new List<int>(), replies);
                Turn(at, replies);
            }
            else
                return false;
            return true;
        }

        /// <summary>The landlord card: a card of a random seat's hand whose twin another seat holds. Sets the identities.</summary>
        private int BigBangIdentities(Table table)
        {
            int landlord, card, partner;
            lock (Shuffler)
                do
                {
                    landlord = 1 + Shuffler.Next(4);
                    card = table.hands[landlord][Shuffler.Next(table.hands[landlord].Count)];
                    partner = Enumerable.Range(1, 4).FirstOrDefault(seat => seat != landlord && table.hands[seat].Contains(card));
                } while (partner == 0);
            table.dizhu = table.firstSeat = landlord;
            table.partner = partner;
            table.call = 1;
            bigBangRevealed = new bool[5];
            return card;
        }

        /// <summary>The real seconds the identity round stays open when the player is the landlord: the table shows the
        /// landlord card's flight to its seat (about four seconds) before it takes the round's close.</summary>
        const int BigBangIdentitySeconds = 6;

        /// <summary>The identity round: the player's choice (when it is not the landlord), the server's seats reveal nothing;
        /// then the exchange round starts.</summary>
        private void BigBangReveal(Table table, bool reveal, List<JsonObject> replies)
        {
            for (int seat = 1; seat <= 4; seat++)
            {
                if (seat == table.dizhu) continue;
                bool revealed = seat == 1 && reveal;
                if (revealed) { table.call *= 2; bigBangRevealed[seat] = true; }
                Log?.Invoke($"[game server] seat {seat} {(revealed ? "reveals" : "does not reveal")} its identity");
                replies.Add(Message("table_call", "reveal_identity_check", new JsonObject { ["seatId"] = seat, ["isReveal"] = revealed ? 1 : 0, ["revealMultiple"] = 2 }));
            }
            var identity = new JsonObject();
            for (int seat = 1; seat <= 4; seat++)
                identity[seat.ToString()] = seat == table.dizhu || bigBangRevealed[seat] ? (seat == table.dizhu ? 1 : seat == table.partner ? 2 : 3) : 0;
            replies.Add(Message("table_call", "reveal_identity_result", new JsonObject { ["identity"] = identity, ["brightMultiple"] = table.call }));
            lock (Shuffler) bigBangDirection = Shuffler.Next(3);
            bigBangIn = Enumerable.Range(0, 5).Select(_ => new List<int>()).ToArray();
            replies.Add(Message("table_call", "exchange_cards_start", new JsonObject { ["tableState"] = 12, ["opTime"] = 15, ["direction"] = bigBangDirection }));
        }

        /// <summary>The exchange round: each seat passes its four cards (the player those it names, the others their lowest)
        /// to the seat in the round's direction; the player is told what it is passed, and the discard round starts.</summary>
        private void BigBangExchange(Table table, List<int> playerCards, List<JsonObject> replies)
        {
            var passed = new List<int>[5];
            for (int seat = 1; seat <= 4; seat++)
            {
                passed[seat] = seat == 1 ? playerCards.Where(table.hands[1].Remove).ToList() : table.hands[seat].OrderBy(Order).Take(4).ToList();
                if (seat != 1) passed[seat].ForEach(card => table.hands[seat].Remove(card));
                bigBangIn[(seat - 1 + BigBangPassOffsets[bigBangDirection]) % 4 + 1] = passed[seat];
                Log?.Invoke($"[game server] seat {seat} hands on {string.Join(",", passed[seat])}");
                replies.Add(Message("table_call", "one_exchange_cards", new JsonObject
                {
                    ["seatId"] = seat, ["cardsNum"] = table.hands[seat].Count, ["outCards"] = Ids(passed[seat]), ["cards"] = Ids(table.hands[seat]),
                }));
            }
            replies.Add(Message("table_call", "exchange_cards", new JsonObject
            {
                ["cards"] = Ids(table.hands[1]), ["myCardNote"] = new JsonArray(), ["outCards"] = Ids(passed[1]), ["inCards"] = Ids(bigBangIn[1]),
                ["saveCardsTip"] = Ids(bigBangIn[1]),
            }));
            replies.Add(Message("table_call", "discard_cards_start", new JsonObject { ["opTime"] = 15 }));
        }

        /// <summary>The discard round: the player keeps the cards it names of those it was passed, the server's seats keep
        /// all; the dropped cards are shown, and the landlord leads.</summary>
        private void BigBangDiscard(Table table, List<int> kept, List<JsonObject> replies)
        {
            var dropped = new JsonArray();
            for (int seat = 1; seat <= 4; seat++)
            {
                var keep = seat == 1 ? bigBangIn[1].Where(card => kept.Remove(card)).ToList() : bigBangIn[seat];
                var drop = bigBangIn[seat].ToList();
                keep.ForEach(card => drop.Remove(card));
                table.hands[seat].AddRange(keep);
                dropped.Add(Ids(drop));
                Log?.Invoke($"[game server] seat {seat} keeps {keep.Count} of the cards it was passed");
                replies.Add(Message("table_call", "one_discard_cards", new JsonObject
                {
                    ["seatId"] = seat, ["dropCards"] = Ids(drop), ["cards"] = Ids(table.hands[seat]),
                }));
            }
            replies.Add(Message("table_call", "discard_cards", new JsonObject { ["discardCards"] = dropped }));
            table.nowop = table.dizhu;
            JsonObject stat = Stat(table, 20);
            stat["call"] = table.call;
            replies.Add(Message("table_call", "game_start", new JsonObject { ["stat"] = stat, ["myCardNote"] = new JsonArray() }));
            Log?.Invoke($"[game server] seat {table.dizhu} leads");
        }

        /// <summary>The settlement names each seat's identity (the table judges each seat's win by it).</summary>
        static void BigBangMessage(Table table, string cmd, string action, JsonObject result)
        {
            if (action == "game_win")
                result["identity"] = new JsonArray(Enumerable.Range(1, 4).Select(seat => (JsonNode)(seat == table.dizhu ? 1 : seat == table.partner ? 2 : 3)).ToArray());
        }
    }
}
