// The card-game server stand-in's xueliubabao tables (not rebuilt): xueliubabao and the modes played at its table
// (mirror, zhulu, baihua). Four seats (0 to 3 in its messages, the player on 0), two decks, thirteen cards a seat
// (kai_pai: the player's own), then each seat in turn from the dealer draws from the wall (mo_pai) and discards
// (chu_pai): the player the card it sends, the server's own seats their lowest card. The player deals its first hand
// at these tables, the next seat its next, and so on. The hand ends with the wall: the seat that drew its last card
// (the dealer) takes the base from each other seat (table/chips), and play_over settles it. A hand lost that leaves
// the player's chips under KickOutCoin makes the player bankrupt (bankrupt, with the revive's three packs, whose buys
// end unpaid): the settlement waits until the player gives up (bankrupt_process) or the revive's time is up. The
// mirror's table mirrors the player's hand after the deal (mirror_transform) and holds the first draw until its own
// clock says the table's show is over; the draw goes with the player's next heartbeat. The hundred flowers' table
// offers each seat two points after the deal (mirror_group_notify), closes the choice when its time is up
// (choose_mirror_notify, with a heartbeat), and on the player's choice (choose_mirror) tells the seats' flowers
// (mirror_res_notify) and the first draw follows. The treasure room (duobao) shows its treasure cards after the deal
// (duobao_res: the deck's three after the wall) and holds the first draw as the mirror's does.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The xueliubabao tables by play mode.</summary>
        public static readonly Dictionary<string, TableRules> XueLiuTables = new Dictionary<string, TableRules>
        {
            ["xueliubabao"] = new TableRules(4, 2, 13, XueLiuWall, 10),
            ["xueliubabao_mirror"] = new TableRules(4, 2, 13, XueLiuWall, 10),
            ["xueliubabao_zhulu"] = new TableRules(4, 2, 13, XueLiuWall, 10),
            ["xueliubabao_baihua"] = new TableRules(4, 2, 13, XueLiuWall, 10),
            // The treasure room's deck holds its treasure cards after the wall.
            ["xueliubabao_duobao"] = new TableRules(4, 2, 13, XueLiuWall + 3, 10),
        };

        /// <summary>The variants whose rooms name their kind (the lobby's subPlayMode) and that play their own turns.</summary>
        static readonly string[] XueLiuKinds = { "xueliubabao_mirror", "xueliubabao_baihua" };

        /// <summary>The cards drawn from the wall in a hand (the table's base cards): the dealer draws its first and its last.</summary>
        const int XueLiuWall = 5;

        /// <summary>Answers a request at a xueliubabao table; false when it is not one.</summary>
        private bool AnswerXueLiuTable(string cmd, string action, JsonNode parameters, int userId, Player player, List<JsonObject> replies)
        {
            if (cmd == "quick_start")
            {
                int roomId = (int?)parameters?["roomId"] ?? 0;
                string playMode = PlayModeOf(roomId);
                if (playMode == null || !XueLiuTables.TryGetValue(playMode, out TableRules rules)) return false;
                player.lastRoomId = roomId;
                Table table = player.table = Deal(rules, playMode, roomId, userId, player);
                lock (xueLiuHands)
                {
                    xueLiuHands.TryGetValue(userId, out int hands);
                    table.firstSeat = 1 + hands % rules.Seats;
                    xueLiuHands[userId] = hands + 1;
                }
                Log?.Invoke($"[game server] {player.name} sits at table {table.tableId} ({playMode}), quick start; seat {table.firstSeat} deals");
                replies.Add(Message("quick_start", null, new JsonObject
                {
                    ["roomId"] = roomId, ["mixId"] = "", ["isOK"] = true, ["resCode"] = 0, ["resMsg"] = "", ["tableType"] = "normal",
                    ["playMode"] = playMode, ["seatId"] = 0, ["tableId"] = table.tableId,
                }));
                replies.Add(Message("room", "enter_room_queue", new JsonObject
                {
                    ["roomId"] = roomId, ["mixId"] = "", ["maxSeatN"] = rules.Seats, ["enableBaseCardItem"] = 0,
                }));
                var players = new JsonArray();
                var sits = new JsonArray();
                for (int seat = 1; seat <= rules.Seats; seat++)
                {
                    players.Add(new JsonObject
                    {
                        ["seatId"] = seat - 1, ["userId"] = table.uids[seat], ["name"] = table.names[seat], ["sex"] = 0, ["purl"] = "",
                        ["online"] = true, ["userChips"] = table.chips[seat],
                    });
                    sits.Add(new JsonObject
                    {
                        ["seatId"] = seat - 1, ["userId"] = table.uids[seat], ["sex"] = 0, ["purl"] = "", ["userChips"] = table.chips[seat],
                        ["playerInfo"] = new JsonObject
                        {
                            ["uid"] = table.uids[seat], ["name"] = table.names[seat], ["sex"] = 0, ["purl"] = "", ["chip"] = table.chips[seat],
                            ["buyinChip"] = table.chips[seat], ["roleId"] = "item:17999", ["user_info"] = new JsonObject(),
                        },
                        ["decoration"] = new JsonArray(),
                    });
                }
                replies.Add(Message("table", "info", new JsonObject
                {
                    ["roomId"] = roomId, ["tableId"] = table.tableId, ["playMode"] = playMode, ["tableKindId"] = 0,
                    ["players"] = players, ["playerInfos"] = sits, ["duobaoCards"] = new JsonArray(), ["isReconnect"] = false, ["windSeatId"] = table.firstSeat - 1,
                    ["tileRemainingCount"] = XueLiuWall,
                }));
                replies.Add(Message("table", "play_start", new JsonObject { ["roomId"] = roomId, ["tableId"] = table.tableId }));
                replies.Add(Message("table_call", "kai_pai", new JsonObject
                {
                    ["roomId"] = roomId, ["tableId"] = table.tableId, ["seatId"] = 0, ["windSeatId"] = table.firstSeat - 1, ["tileRemainingCount"] = XueLiuWall,
                    ["tiles"] = Ids(table.hands[1]), ["actions"] = new JsonArray(), ["timeout"] = 15, ["huInfo"] = new JsonArray(),
                    ["recommendation"] = new JsonArray(),
                }));
                Log?.Invoke($"[game server] deals {rules.HandSize} cards to each of {rules.Seats} seats; {XueLiuWall} left in the wall");
                if (playMode == "xueliubabao_mirror")
                {
                    XueLiuMirror(table, replies);
                    // The first draw waits for the deal's flight and the mirror's show: it goes with a heartbeat once due.
                    var held = new List<JsonObject>();
                    XueLiuDraw(table, table.firstSeat, held);
                    lock (xueLiuHeld) xueLiuHeld[userId] = (System.DateTime.UtcNow.AddSeconds(XueLiuMirrorSeconds), held);
                    return true;
                }
                if (playMode == "xueliubabao_duobao")
                {
                    // The treasure cards, shown after the deal; the first draw waits for their show like the mirror's.
                    var treasure = table.baseCards.Skip(XueLiuWall).ToList();
                    Log?.Invoke($"[game server] shows the treasure cards {string.Join(", ", treasure)}");
                    replies.Add(Message("table_call", "duobao_res", new JsonObject { ["roomId"] = roomId, ["tableId"] = table.tableId, ["duobaoCards"] = Ids(treasure), ["globalTip"] = "" }));
                    var held = new List<JsonObject>();
                    XueLiuDraw(table, table.firstSeat, held);
                    lock (xueLiuHeld) xueLiuHeld[userId] = (System.DateTime.UtcNow.AddSeconds(XueLiuMirrorSeconds), held);
                    return true;
                }
                if (playMode == "xueliubabao_baihua")
                {
                    // The hundred flowers: each seat is offered two of its own points, the choice closed in the server's time.
                    var groups = Enumerable.Range(1, rules.Seats).Select(seat => table.hands[seat].Where(c => c < 52).Select(c => c % 13).Distinct().OrderBy(p => p).TakeLast(2).ToList()).ToList();
                    lock (xueLiuFlowers) xueLiuFlowers[table] = groups;
                    Log?.Invoke($"[game server] offers the player the flowers {string.Join(", ", groups[0])}");
                    replies.Add(Message("table_call", "mirror_group_notify", new JsonObject
                    {
                        ["roomId"] = roomId, ["tableId"] = table.tableId, ["mirrorGroup"] = Ids(groups[0]), ["timeout"] = XueLiuFlowerSeconds,
                    }));
                    var close = new List<JsonObject> { Message("table_call", "choose_mirror_notify", new JsonObject { ["roomId"] = roomId, ["tableId"] = table.tableId }) };
                    lock (xueLiuHeld) xueLiuHeld[userId] = (System.DateTime.UtcNow.AddSeconds(XueLiuFlowerSeconds), close);
                    return true;
                }
                XueLiuDraw(table, table.firstSeat, replies);
                return true;
            }
            Table at = player.table;
            if (cmd != "table_call" || at == null || !XueLiuTables.ContainsKey(at.playMode)) return false;
            if (action == "choose_mirror" && !at.over)
            {
                // The player's flower (none chosen: its first); the server's own seats keep their first. Then the first draw.
                List<List<int>> groups;
                lock (xueLiuFlowers) if (!xueLiuFlowers.Remove(at, out groups)) return true;
                int chosen = System.Math.Max(0, groups[0].IndexOf((int?)parameters?["tile"] ?? -1));
                var choices = groups.Select((group, seat) => seat == 0 ? chosen : 0).ToList();
                Log?.Invoke($"[game server] the seats keep the flowers {string.Join(", ", groups.Select((group, seat) => group[choices[seat]]))}");
                replies.Add(Message("table_call", "mirror_res_notify", new JsonObject
                {
                    ["roomId"] = at.roomId, ["tableId"] = at.tableId,
                    ["mirrorGroups"] = new JsonArray(groups.Select(group => (JsonNode)Ids(group)).ToArray()), ["mirrorChoices"] = Ids(choices),
                    ["existTiles"] = Ids(groups.Select((group, seat) => group[choices[seat]])),
                }));
                XueLiuDraw(at, at.firstSeat, replies);
                return true;
            }
            if (action == "bankrupt_process")
            {
                // The player gives up its bankrupt hand: the settlement held for it goes now.
                lock (xueLiuHeld) if (xueLiuHeld.Remove(userId, out var held)) replies.AddRange(held.replies);
                return true;
            }
            if (at.over || action != "chu_pai") return true;
            XueLiuDiscard(at, 1, (int?)parameters?["tile"] ?? -1, replies);
            return true;
        }

        /// <summary>The real seconds the mirror's first draw is held: the deal's flight and the mirror's show (four seconds), or the treasure cards' show.</summary>
        const int XueLiuMirrorSeconds = 8;

        /// <summary>The real seconds the hundred flowers' choice stays open.</summary>
        const int XueLiuFlowerSeconds = 10;

        /// <summary>The real seconds a bankrupt player has to revive (the revive's clock), before the settlement goes.</summary>
        public const int XueLiuReviveSeconds = 15;

        /// <summary>The hands each player has been dealt at the xueliubabao tables.</summary>
        readonly Dictionary<int, int> xueLiuHands = new Dictionary<int, int>();

        /// <summary>The hundred flowers' offers of a table whose choice is open: each seat's two points, by seat.</summary>
        readonly Dictionary<Table, List<List<int>>> xueLiuFlowers = new Dictionary<Table, List<List<int>>>();

        /// <summary>A player's held messages and when they are due.</summary>
        readonly Dictionary<int, (System.DateTime due, List<JsonObject> replies)> xueLiuHeld = new Dictionary<int, (System.DateTime, List<JsonObject>)>();

        /// <summary>The player's held messages once due (with its heartbeat), else null.</summary>
        private List<string> HeldReplies(int userId)
        {
            lock (xueLiuHeld)
            {
                if (!xueLiuHeld.TryGetValue(userId, out var held) || System.DateTime.UtcNow < held.due) return null;
                xueLiuHeld.Remove(userId);
                Log?.Invoke($"[game server] sends the held {string.Join(", ", held.replies.Select(r => (string)r["result"]["action"]))}");
                return held.replies.ConvertAll(reply => reply.ToJsonString());
            }
        }

        /// <summary>
        /// The mirror: the two lowest points of the player's hand (0 the ace to 12 the king) turn to their mirror
        /// points (12 less the point), each card keeping its suit; the hand after it is the server's.
        /// </summary>
        private void XueLiuMirror(Table table, List<JsonObject> replies)
        {
            List<int> hand = table.hands[1];
            var from = hand.Where(c => c < 52).Select(c => c % 13).Distinct().OrderBy(p => p).Take(2).ToList();
            var to = from.Select(p => 12 - p).ToList();
            for (int i = 0; i < hand.Count; i++)
                if (hand[i] < 52 && from.Contains(hand[i] % 13)) hand[i] = hand[i] / 13 * 13 + to[from.IndexOf(hand[i] % 13)];
            Log?.Invoke($"[game server] mirrors points {string.Join(", ", from)} to {string.Join(", ", to)}: the player holds {string.Join(", ", hand.OrderBy(c => c))}");
            replies.Add(Message("table_call", "mirror_transform", new JsonObject
            {
                ["from"] = Ids(from), ["to"] = Ids(to), ["cardsAfterTrans"] = Ids(hand), ["huInfo"] = new JsonArray(), ["recommendation"] = new JsonArray(),
            }));
        }

        /// <summary>The seat draws from the wall; the server's own seats discard at once.</summary>
        private void XueLiuDraw(Table table, int seat, List<JsonObject> replies)
        {
            int drawn = table.callsMade++;
            int tile = table.baseCards[drawn];
            // The hand as it stood before the draw: the table adds the drawn tile to it.
            JsonArray handPile = Ids(seat == 1 ? table.hands[seat] : new List<int>());
            table.hands[seat].Add(tile);
            Log?.Invoke($"[game server] seat {seat} draws {tile}");
            replies.Add(Message("table_call", "mo_pai", new JsonObject
            {
                ["seatId"] = seat - 1, ["tile"] = tile, ["tileRemainingCount"] = XueLiuWall - table.callsMade, ["timeout"] = 15,
                ["firstMoPai"] = drawn < table.rules.Seats, ["actions"] = new JsonArray(), ["huInfo"] = new JsonArray(),
                ["handPile"] = handPile, ["zhaPile"] = new JsonArray(),
                ["recommendation"] = new JsonArray(),
            }));
            if (seat != 1) XueLiuDiscard(table, seat, table.hands[seat].OrderBy(Order).First(), replies);
        }

        /// <summary>The seat's discard, broadcast; then the next seat draws, or the wall is done and the hand settles.</summary>
        private void XueLiuDiscard(Table table, int seat, int tile, List<JsonObject> replies)
        {
            table.hands[seat].Remove(tile);
            table.outCards[seat].Add(Ids(new[] { tile }));
            Log?.Invoke($"[game server] seat {seat} plays {tile}");
            replies.Add(Message("table_call", "chu_pai", new JsonObject
            {
                ["seatId"] = seat - 1, ["tile"] = tile, ["timeout"] = 15, ["actions"] = new JsonArray(), ["huInfo"] = new JsonArray(),
                ["recommendation"] = new JsonArray(), ["dbqjFlag"] = false,
            }));
            if (table.callsMade < XueLiuWall) { XueLiuDraw(table, table.Next(seat), replies); return; }
            table.over = true;
            var deltas = new long[table.rules.Seats + 1];
            for (int other = 1; other <= table.rules.Seats; other++)
                if (other != seat)
                {
                    deltas[other] = -table.rules.BaseChips;
                    deltas[seat] += table.rules.BaseChips;
                }
            for (int s = 1; s <= table.rules.Seats; s++) table.chips[s] += deltas[s];
            table.player.chip = table.chips[1];
            Log?.Invoke($"[game server] seat {seat} drew the wall's last card: the seats' chips move by {string.Join(", ", deltas.Skip(1))}");
            replies.Add(Message("table", "chips", new JsonObject
            {
                ["deltaChips"] = new JsonArray(deltas.Skip(1).Select(d => (JsonNode)d).ToArray()), ["userChips"] = new JsonArray(table.chips.Skip(1).Select(c => (JsonNode)c).ToArray()),
                ["deltaChipsMode"] = new JsonArray(0, 0, 0, 0), ["preActionName"] = "chu_pai",
            }));
            var playOver = Message("table", "play_over", new JsonObject
            {
                ["isLiuJu"] = false, ["roundId"] = 1, ["bigRoomId"] = table.roomId, ["tableNo"] = table.tableId.ToString(), ["huCount"] = 0,
                ["players"] = new JsonArray(Enumerable.Range(1, table.rules.Seats).Select(s => (JsonNode)new JsonObject
                {
                    ["name"] = table.names[s], ["purl"] = "", ["tableChips"] = table.chips[s], ["seatId"] = s - 1, ["userId"] = table.uids[s],
                    ["deltaChips"] = deltas[s], ["deltaChipsMode"] = 0, ["fanXing"] = new JsonArray(), ["winMode"] = "",
                    ["tiles"] = new JsonObject
                    {
                        ["nowTile"] = -1, ["handPile"] = Ids(table.hands[s]),
                        ["zhaPile"] = new JsonObject { ["tile"] = -1, ["patterns"] = new JsonArray(), ["fromSeatIndex"] = -1, ["name"] = "" },
                    },
                    ["roleId"] = "item:17999", ["roleLevel"] = 0, ["headKindId"] = 0,
                }).ToArray()),
                ["roundDetails"] = new JsonArray(), ["roundScoreFlow"] = new JsonArray(), ["allHuTiles"] = new JsonObject(),
            });
            if (deltas[1] >= 0 || table.chips[1] >= KickOutCoin)
            {
                replies.Add(playOver);
                return;
            }
            Log?.Invoke($"[game server] {table.player.name} has {table.chips[1]} chips, under {KickOutCoin}: bankrupt, the revive is offered");
            replies.Add(Message("table_call", "bankrupt", new JsonObject
            {
                ["roomId"] = table.roomId, ["tableId"] = table.tableId, ["bankruptSeatIds"] = new JsonArray(0), ["bankruptTimeOut"] = XueLiuReviveSeconds,
                ["reviveTimeOut"] = XueLiuReviveSeconds, ["reviveBundle"] = ReviveBundle(table.roomId),
            }));
            var giveUp = Message("table_call", "bankrupt_process", new JsonObject
            {
                ["player"] = new JsonObject { ["userId"] = table.uids[1], ["seatId"] = 0, ["bankruptState"] = 3, ["userChips"] = table.chips[1] },
            });
            lock (xueLiuHeld) xueLiuHeld[(int)table.uids[1]] = (System.DateTime.UtcNow.AddSeconds(XueLiuReviveSeconds), new List<JsonObject> { giveUp, playOver });
        }
    }
}
