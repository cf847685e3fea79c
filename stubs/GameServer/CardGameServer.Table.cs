// The card-game server stand-in's tables (not rebuilt): a quick start seats the player with the server's own seats,
// shuffles and deals (game_ready), asks each seat in turn (next), broadcasts every call and play (call, card) and the
// landlord's base cards (game_start), and ends the hand with game_win when a seat has no cards left, the chips moved by
// the base and the multiples counted (the highest call, two for each bomb or rocket). Its own seats call 1 when no seat
// has called before them and 0 otherwise, pass
// whenever passing is allowed and play their lowest single when they must lead. It checks no rules: the client's own
// table does. A mode's table is its rules (seats, decks, hand size, base cards); modes without rules here get no table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>A mode's table: its seats, decks of 54 cards, cards dealt to each seat, base cards and base chips.</summary>
        public sealed record TableRules(int Seats, int Decks, int HandSize, int BaseCards, long BaseChips);

        /// <summary>The tables by play mode.</summary>
        public static readonly Dictionary<string, TableRules> Tables = new Dictionary<string, TableRules>
        {
            ["123"] = new TableRules(3, 1, 17, 3, 100),
            ["bomb"] = new TableRules(3, 1, 17, 3, 100),
            ["combo_bomb"] = new TableRules(3, 1, 17, 3, 100),
            ["fkzd"] = new TableRules(3, 1, 17, 3, 100),
            ["combo_bomb_laizi"] = new TableRules(3, 1, 17, 3, 100),
            ["combo_bomb_joker"] = new TableRules(3, 1, 17, 3, 100),
            ["bomb_shuangdizhu"] = new TableRules(3, 1, 17, 3, 100),
            ["erdou"] = new TableRules(2, 1, 17, 3, 100),
            ["tiandi_laizi"] = new TableRules(3, 1, 17, 3, 100),
            ["normal4"] = new TableRules(4, 2, 25, 8, 100),
            ["dragon_king"] = new TableRules(3, 1, 17, 3, 100),
        };

        /// <summary>One hand at a table: seat 1 is the player, the others the server's own.</summary>
        private sealed class Table
        {
            public Player player;
            public TableRules rules;
            public string playMode;
            public int roomId, tableId;
            public long[] uids, chips;
            public string[] names;
            public List<int>[] hands;
            public List<JsonArray>[] outCards;
            public List<int> baseCards;
            public int tianWild = -1, diWild = -1;
            public int firstSeat, dizhu, partner, call, callsMade, nowop, topseat, topCardTypeId, ccrc, bombs;
            public List<int> topcard = new List<int>();
            public bool[] played;
            public bool over;
            public int[] hearts;
            public int round;

            public int Next(int seat) => seat % rules.Seats + 1;
        }

        static readonly Random Shuffler = new Random();

        /// <summary>Answers a table request with the messages the table sends; false when it is not a table request.</summary>
        private bool AnswerTable(string cmd, string action, JsonNode parameters, int userId, Player player, List<JsonObject> replies)
        {
            if (AnswerSuperTeamTable(cmd, action, parameters, userId, player, replies)) return true;
            if (AnswerDarkCards(cmd, action, parameters, userId, player, replies)) return true;
            if (AnswerTeamTable(cmd, action, parameters, userId, player, replies)) return true;
            if (AnswerGoFast(cmd, action, parameters, userId, player, replies)) return true;
            if (AnswerBigBang(cmd, action, parameters, userId, player, replies)) return true;
            if (AnswerXueLiuTable(cmd, action, parameters, userId, player, replies)) return true;
            if (cmd == "quick_start")
            {
                int roomId = (int?)parameters?["roomId"] ?? 0;
                string playMode = PlayModeOf(roomId);
                if (playMode == null || !Tables.TryGetValue(playMode, out TableRules rules) && !PlayTables.TryGetValue(playMode, out rules))
                {
                    replies.Add(Message("quick_start", null, new JsonObject { ["roomId"] = roomId, ["isOK"] = false, ["resCode"] = 1, ["resMsg"] = "no table" }));
                    return true;
                }
                player.lastRoomId = roomId;
                Table table = player.table = Deal(rules, playMode, roomId, userId, player);
                JsonObject snipe = Snipe(table, parameters);
                Log?.Invoke($"[game server] {player.name} sits at table {table.tableId} ({playMode}), quick start");
                replies.Add(Message("quick_start", null, new JsonObject
                {
                    ["roomId"] = roomId, ["mixId"] = "", ["isOK"] = true, ["resCode"] = 0, ["resMsg"] = "", ["tableType"] = "normal",
                    ["playMode"] = playMode, ["seatId"] = 1, ["tableId"] = table.tableId,
                }));
                replies.Add(Message("room", "enter_room_queue", new JsonObject
                {
                    ["roomId"] = roomId, ["mixId"] = "", ["maxSeatN"] = rules.Seats, ["enableBaseCardItem"] = BaseCardItemEnabled(table) ? 1 : 0,
                }));
                JsonObject info = TableInfo(table, userId), ready = GameReady(table);
                BaseCardItemInfo(table, info);
                BaseCardItemReady(table, userId, ready);
                replies.Add(info);
                replies.Add(ready);
                if (PlayTables.ContainsKey(playMode)) StartPlay(table, replies);
                Turn(table, replies);
                ModeFields(table, replies);
                if (snipe != null) replies.Add(snipe);
                return true;
            }
            if (cmd == "room_leave")
            {
                player.table = null;
                replies.Add(Message("room_leave", null, new JsonObject { ["reason"] = 0, ["roomId"] = parameters?["roomId"]?.DeepClone(), ["mixId"] = "" }));
                return true;
            }
            if (cmd != "table_call" && (cmd != "table" || action != "buyBaseCardItem")) return false;
            Table at = player.table;
            if (at == null || at.over) return true;
            if (action == "showBaseCard" || action == "buyBaseCardItem")
            {
                AnswerBaseCardItem(cmd, at, userId, replies);
                return true;
            }
            if (action == "call")
                Call(at, 1, (int?)parameters?["call"] ?? 0, replies);
            else if (action == "card")
            {
                var cards = parameters?["cards"] is JsonArray list ? list.Select(c => (int)c).ToList() : new List<int>();
                Play(at, 1, cards, (int?)parameters?["cardTypeId"] ?? 0, replies);
            }
            else if (action == "bawang_call")
                Bawang(at, 1, replies);
            else
                return true;
            Turn(at, replies);
            ModeFields(at, replies);
            return true;
        }

        /// <summary>A new hand: the player on seat 1, the server's seats beside; the decks shuffled and dealt.</summary>
        private static Table Deal(TableRules rules, string playMode, int roomId, int userId, Player player)
        {
            var table = new Table
            {
                player = player, rules = RoomRules(rules, roomId), playMode = playMode, roomId = roomId, tableId = roomId * 10000 + 1,
                uids = new long[rules.Seats + 1], chips = new long[rules.Seats + 1], names = new string[rules.Seats + 1],
                hands = new List<int>[rules.Seats + 1], outCards = new List<JsonArray>[rules.Seats + 1], played = new bool[rules.Seats + 1],
            };
            var deck = new List<int>();
            for (int d = 0; d < rules.Decks; d++) deck.AddRange(Enumerable.Range(0, 54));
            lock (Shuffler) deck = deck.OrderBy(_ => Shuffler.Next()).ToList();
            for (int seat = 1; seat <= rules.Seats; seat++)
            {
                table.uids[seat] = seat == 1 ? userId : 900000 + seat;
                table.names[seat] = seat == 1 ? player.name : "seat" + seat;
                table.chips[seat] = seat == 1 ? player.chip : StartingChips;
                table.hands[seat] = deck.GetRange((seat - 1) * rules.HandSize, rules.HandSize);
                table.outCards[seat] = new List<JsonArray>();
            }
            table.baseCards = deck.GetRange(rules.Seats * rules.HandSize, rules.BaseCards);
            table.firstSeat = table.nowop = 1;
            if (playMode == "tiandi_laizi") lock (Shuffler) table.tianWild = Shuffler.Next(13);
            return table;
        }

        /// <summary>Sends the seat to move its turn; the server's own seats move at once, until it is the player's turn or the hand ends.</summary>
        private void Turn(Table table, List<JsonObject> replies)
        {
            while (!table.over)
            {
                int seat = table.nowop;
                bool bidding = table.dizhu == 0;
                if (!bidding && table.topseat == seat) table.topseat = 0;
                replies.Add(Message("table_call", "next", new JsonObject
                {
                    ["seatId"] = seat, ["opTime"] = 15, ["seenTime"] = 15, ["canCatchCards"] = 1,
                    ["stat"] = bidding
                        ? new JsonObject { ["state"] = 15, ["call"] = table.call, ["ccrc"] = table.ccrc, ["topcard"] = new JsonArray(), ["topseat"] = 0, ["nowop"] = seat }
                        : Stat(table, 20),
                }));
                if (seat == 1) return;
                if (bidding)
                    Call(table, seat, table.call == 0 ? 1 : 0, replies);
                else if (table.topseat != 0)
                    Play(table, seat, new List<int>(), 0, replies);
                else
                    Play(table, seat, new List<int> { table.hands[seat].OrderBy(Order).First() }, 1, replies);
            }
        }

        /// <summary>A seat's call; the bidding ends at the highest call or when every seat has called, then the landlord takes the base cards.</summary>
        private void Call(Table table, int seat, int call, List<JsonObject> replies)
        {
            if (call > table.call)
            {
                table.call = Math.Max(call, table.call);
                table.topseat = seat;
            }
            table.callsMade++;
            Log?.Invoke($"[game server] seat {seat} calls {call}");
            replies.Add(Message("table_call", "call", new JsonObject { ["seatId"] = seat, ["call"] = call, ["callMulti"] = Math.Max(1, table.call) }));
            table.nowop = table.Next(seat);
            if (call < 3 && table.callsMade < table.rules.Seats) return;
            table.dizhu = table.topseat == 0 ? table.firstSeat : table.topseat;
            table.call = Math.Max(1, table.call);
            table.hands[table.dizhu].AddRange(table.baseCards);
            table.nowop = table.dizhu;
            table.topseat = 0;
            JsonObject stat = Stat(table, 20);
            stat["basecard"] = Ids(table.baseCards);
            stat["call"] = table.call;
            stat["bcdesc"] = "";
            stat["bcmulti"] = 1;
            replies.Add(ModeStart(table, Message("table_call", "game_start", new JsonObject { ["stat"] = stat, ["myCardNote"] = new JsonArray() }), replies));
            Log?.Invoke($"[game server] seat {table.dizhu} is the landlord");
            BawangStart(table, replies);
        }

        /// <summary>A seat's play (no cards: a pass), broadcast to the table; the hand ends when the seat has no cards left.</summary>
        private void Play(Table table, int seat, List<int> cards, int cardTypeId, List<JsonObject> replies)
        {
            foreach (int card in cards)
                if (!table.hands[seat].Remove(card)) RemoveWild(table, seat);
            if (cards.Count > 0)
            {
                if (seat == 1) CollectCardType(table, (int)table.uids[1], cards);
                table.topcard = cards;
                table.topseat = seat;
                table.topCardTypeId = cardTypeId;
                table.played[seat] = true;
                if (cardTypeId >= 13) table.bombs++;
                table.outCards[seat].Add(Ids(cards));
            }
            table.ccrc++;
            table.nowop = seat;
            Log?.Invoke(cards.Count > 0 ? $"[game server] seat {seat} plays {string.Join(",", cards)}" : $"[game server] seat {seat} passes");
            replies.Add(Message("table_call", "card", new JsonObject
            {
                ["seatId"] = seat, ["cards"] = Ids(cards), ["handCards"] = Ids(table.hands[seat]),
                ["outCards"] = new JsonArray(table.outCards[seat].Select(group => (JsonNode)group.DeepClone()).ToArray()),
                ["topCardTypeId"] = table.topCardTypeId, ["topBombTypeId"] = 0, ["cardMulti"] = 1, ["issvr"] = 0,
                ["myCardNote"] = new JsonArray(), ["stat"] = Stat(table, 20),
            }));
            table.nowop = table.Next(seat);
            if (table.hands[seat].Count <= Conceded(table, seat)) Win(table, seat, replies);
        }

        /// <summary>The settlement: each farmer pays the landlord base × multiples (or is paid by him), a spring doubling it.</summary>
        private void Win(Table table, int winner, List<JsonObject> replies)
        {
            if (PlayTables.ContainsKey(table.playMode)) { WinPlay(table, winner, replies); return; }
            if (TeamTables.ContainsKey(table.playMode)) { WinTeam(table, winner, replies); return; }
            if (GoFastTables.ContainsKey(table.playMode)) { WinPlay(table, winner, replies); return; }
            table.over = true;
            bool dizhuWins = Landlord(table, winner);
            int landlords = table.partner == 0 ? 1 : 2;
            bool spring = Enumerable.Range(1, table.rules.Seats).All(s => s == winner || !table.played[s]);
            long multi = table.call << table.bombs;
            if (spring) multi *= 2;
            var result = new JsonObject
            {
                ["dizhuwin"] = dizhuWins ? 1 : 0, ["basemulti"] = 1, ["publicmulti"] = multi,
                ["stat"] = new JsonObject { ["state"] = 199, ["dizhu"] = table.dizhu, ["chuntian"] = spring ? 1 : 0, ["topCardTypeId"] = 0, ["basecard"] = Ids(table.baseCards) },
                ["userTitleInfo"] = new JsonObject { ["title"] = 0 },
            };
            var seatMulti = new JsonArray();
            var rest = new JsonArray();
            var refund = new JsonArray();
            var limits = new JsonArray();
            var roles = new JsonArray();
            var levels = new JsonArray();
            for (int seat = 1; seat <= table.rules.Seats; seat++)
            {
                bool isDizhu = Landlord(table, seat);
                long delta = table.rules.BaseChips * multi * (isDizhu ? table.rules.Seats - landlords : landlords) * (isDizhu == dizhuWins ? 1 : -1);
                table.chips[seat] += delta;
                result["seat" + seat] = new JsonArray(delta, table.chips[seat]);
                seatMulti.Add(multi * (isDizhu ? table.rules.Seats - landlords : landlords));
                rest.Add(Ids(table.hands[seat]));
                refund.Add(false);
                limits.Add(new JsonArray(0, 0));
                roles.Add("item:17999");
                levels.Add(1);
            }
            bool chipsMoved = table.roomId != ArenaRoom && table.roomId != FriendRoom && table.roomId != FansMatchRoom && table.roomId != InvitationalRoom;
            if (chipsMoved)
            {
                table.player.chip = table.chips[1];
                SettlementOffers(table, (long)result["seat1"][0], result);
            }
            result["seatmulti"] = seatMulti;
            result["cards"] = rest;
            result["refundCardInfo"] = refund;
            result["limitInfo"] = limits;
            result["roles"] = roles;
            result["rolesLevel"] = levels;
            Log?.Invoke($"[game server] seat {winner} has no cards left: the seats' chips move by {string.Join(", ", Enumerable.Range(1, table.rules.Seats).Select(s => result["seat" + s][0].ToString()))}");
            result["winSeat"] = winner;
            replies.Add(Message("table_call", WinAction(table, winner), result));
            // The player's chips moved: an update_notify of udata, on which the client asks for its user_info.
            if (chipsMoved) replies.Add(new JsonObject { ["cmd"] = "update_notify", ["result"] = new JsonObject { ["userId"] = table.uids[1], ["changes"] = new JsonArray("udata") } });
            if (table.roomId == ArenaRoom) MatchOver(table, result, replies);
            if (table.roomId == FriendRoom) FriendRoundOver(table, result, replies);
            if (table.roomId == FansMatchRoom) FansMatchOver(table, replies);
            if (table.roomId == FansMatch310Room) FansMatch310Over(table, replies);
            if (table.roomId == InvitationalRoom) InvitationalOver(table, result);
        }

        /// <summary>The table's state as its messages carry it.</summary>
        private static JsonObject Stat(Table table, int state) => new JsonObject
        {
            ["state"] = state, ["dizhu"] = table.dizhu, ["nowop"] = table.nowop, ["topseat"] = table.topseat,
            ["topcard"] = Ids(table.topcard), ["ccrc"] = table.ccrc, ["basecard"] = Ids(table.dizhu == 0 ? new List<int>() : table.baseCards),
        };

        /// <summary>The table as a player sitting down sees it: the table's settings, its state, the seats.</summary>
        private static JsonObject TableInfo(Table table, int userId)
        {
            var info = new JsonObject
            {
                ["roomId"] = table.roomId, ["tableId"] = table.tableId, ["playMode"] = table.playMode, ["roomName"] = table.playMode,
                ["tableKindId"] = 0, ["enableBaseCardItem"] = 0, ["myCardNote"] = new JsonArray(),
                ["config"] = new JsonObject
                {
                    ["maxseat"] = table.rules.Seats, ["basemulti"] = 1, ["grab"] = 0, ["optime"] = 15, ["warningCount"] = 2,
                    ["isAntiCheating"] = 0, ["comboBombAdvancedEffect"] = 0,
                },
                ["stat"] = new JsonObject
                {
                    ["state"] = 99, ["ccrc"] = 0, ["dizhu"] = 0, ["basecard"] = new JsonArray(), ["topcard"] = new JsonArray(),
                    ["topseat"] = 0, ["nowop"] = 0, ["bcmulti"] = 1,
                },
                ["jiabeiInfo"] = new JsonArray(new JsonObject { ["userId"] = userId, ["sjb"] = false, ["canBuy"] = 0 }),
            };
            // The dragon king table's two fire tiers of the multiple.
            if (table.playMode == "dragon_king") info["texiaoRates"] = new JsonArray(16, 64);
            for (int seat = 1; seat <= table.rules.Seats; seat++)
                info["seat" + seat] = new JsonObject
                {
                    ["uid"] = table.uids[seat], ["name"] = table.names[seat], ["sex"] = 0, ["purl"] = "", ["headKindId"] = 0,
                    ["buyinChip"] = table.chips[seat], ["card"] = new JsonArray(), ["outCards"] = new JsonArray(), ["robot"] = 0,
                    ["double"] = 1, ["titleGrade"] = 0, ["roleId"] = "item:17999", ["roleInfo"] = new JsonObject { ["level"] = 0, ["effects"] = new JsonArray() },
                    ["user_info"] = new JsonObject(), ["decoration"] = new JsonArray(),
                };
            return Message("table_info", null, info);
        }

        /// <summary>The deal: each seat's hand (cardsN is seat N+1's) and the seats' chips.</summary>
        private static JsonObject GameReady(Table table)
        {
            var ready = new JsonObject { ["firstSeat"] = table.firstSeat };
            var tchip = new JsonArray();
            var shown = new JsonArray();
            for (int seat = 1; seat <= table.rules.Seats; seat++)
            {
                ready["cards" + (seat - 1)] = Ids(table.hands[seat]);
                tchip.Add(table.chips[seat]);
                shown.Add(false);
            }
            ready["tchip"] = tchip;
            if (table.tianWild >= 0) ready["tianWildCard"] = table.tianWild;
            ready["myCardNote"] = new JsonArray();
            ready["basecardShow"] = new JsonArray();
            ready["showBaseCardStates"] = shown;
            ready["bcdesc"] = "";
            ready["bcmulti"] = 1;
            return Message("table_call", "game_ready", ready);
        }

        /// <summary>A card's strength for a single: 3 lowest, then up to K, A, 2, the small and the big joker.</summary>
        private static int Order(int card) => card >= 52 ? card - 39 : (card % 13 + 11) % 13;

        private static JsonArray Ids(IEnumerable<int> cards) => new JsonArray(cards.Select(c => (JsonNode)c).ToArray());

        private static JsonObject Message(string cmd, string action, JsonObject result)
        {
            if (action != null) result["action"] = action;
            return new JsonObject { ["cmd"] = cmd, ["result"] = result };
        }
    }
}
