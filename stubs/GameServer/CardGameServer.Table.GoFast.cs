// The card-game server stand-in's racing tables (not rebuilt): bdk (its match, roomType juesheng) and chip_bdk (its
// chip room, roomType feichi), both offered by the racing hall (bdk_subhall) and entered by bdk_room, whose answer
// opens the table with the sign-in choice. The choice (bdk_start) seats the player with three seats of the server's
// own at a four-seat table and starts the match (bdk_match_start, each seat's heart), then its round
// (bdk_match_round_start), dealt and played as the tables without bidding (13 cards a seat, one deck); a seat that
// follows is told it cannot catch (the table passes by itself). When a seat has no cards left each other seat pays the
// base for each card it holds and loses its heart: the round ends (bdk_match_round_end) and with it the match
// (bdk_match_end with the player's change; the chip room's chip_bdk_match_end as its game_win, each seat's change).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The racing tables by play mode.</summary>
        public static readonly Dictionary<string, TableRules> GoFastTables = new Dictionary<string, TableRules>
        {
            ["bdk"] = new TableRules(4, 1, 13, 0, 10),
            ["chip_bdk"] = new TableRules(4, 1, 13, 0, 10),
        };

        /// <summary>Each mode's room type in the racing hall.</summary>
        static readonly Dictionary<string, string> GoFastRoomTypes = new Dictionary<string, string> { ["bdk"] = "juesheng", ["chip_bdk"] = "feichi" };

        /// <summary>The hearts a seat starts the match with; a lost round takes one, so the match is one round.</summary>
        const int GoFastHearts = 1;

        /// <summary>Answers a racing hall or racing table request; false when it is not one.</summary>
        private bool AnswerGoFast(string cmd, string action, JsonNode parameters, int userId, Player player, List<JsonObject> replies)
        {
            int roomId = (int?)parameters?["roomId"] ?? 0;
            string playMode = PlayModeOf(roomId);
            switch (cmd + "/" + action)
            {
                case "dizhu/bdk_subhall":
                    var modes = new JsonArray();
                    foreach (var mode in GoFastRoomTypes)
                        modes.Add(new JsonObject
                        {
                            ["roomId"] = RoomOf(mode.Key), ["roomType"] = mode.Value, ["roomTips"] = mode.Key, ["howToPlayResList"] = new JsonArray(),
                            ["enterCondition"] = "", ["minChip"] = 0, ["bubble"] = "",
                        });
                    replies.Add(Message("dizhu", action, new JsonObject { ["modeList"] = modes }));
                    return true;
                case "dizhu/bdk_room":
                    if (playMode == null || !GoFastTables.ContainsKey(playMode))
                    {
                        replies.Add(Message("dizhu", action, new JsonObject { ["isOk"] = 0, ["roomId"] = roomId, ["roomType"] = "", ["bundleType"] = -1, ["tips"] = "no room" }));
                        return true;
                    }
                    replies.Add(Message("dizhu", action, new JsonObject
                    {
                        ["isOk"] = 1, ["roomId"] = roomId, ["roomType"] = GoFastRoomTypes[playMode], ["roomLimit"] = "", ["tips"] = "",
                        ["baseScore"] = GoFastTables[playMode].BaseChips,
                        ["signInChoices"] = new JsonArray(new JsonObject { ["signInType"] = 1, ["signInTips"] = "start", ["signInTag"] = "", ["reachLimit"] = 0, ["allIn"] = 0 }),
                    }));
                    return true;
                case "dizhu/bdk_start":
                    if (playMode == null || !GoFastTables.TryGetValue(playMode, out TableRules rules))
                    {
                        replies.Add(Message("dizhu", action, new JsonObject { ["isOk"] = 0, ["tips"] = "no room" }));
                        return true;
                    }
                    player.lastRoomId = roomId;
                    Table table = player.table = Deal(rules, playMode, roomId, userId, player);
                    table.hearts = Enumerable.Repeat(GoFastHearts, rules.Seats + 1).ToArray();
                    Log?.Invoke($"[game server] {player.name} sits at table {table.tableId} ({playMode}), the match starts");
                    replies.Add(Message("dizhu", action, new JsonObject { ["isOk"] = 1, ["roomId"] = roomId, ["matchType"] = GoFastRoomTypes[playMode], ["maxSeatN"] = rules.Seats }));
                    replies.Add(Message("room", "enter_room_queue", new JsonObject { ["roomId"] = roomId, ["mixId"] = "", ["maxSeatN"] = rules.Seats, ["enableBaseCardItem"] = 0 }));
                    JsonObject info = TableInfo(table, userId);
                    JsonObject start = GoFastMatch(table, new JsonObject { ["jackpot"] = rules.BaseChips * rules.HandSize * (rules.Seats - 1), ["signInChip"] = table.chips[1], ["multiList"] = new JsonArray(), ["playerMultiIndex"] = 0 });
                    for (int seat = 1; seat <= rules.Seats; seat++) start["seat" + seat] = info["result"]["seat" + seat].DeepClone();
                    replies.Add(Message("room", "bdk_match_start", start));
                    replies.Add(info);
                    GoFastRound(table, replies);
                    return true;
            }
            Table at = player.table;
            if (cmd != "table_call" || action != "card" || at == null || !GoFastTables.ContainsKey(at.playMode)) return false;
            if (at.over) return true;
            var cards = parameters?["cards"] is JsonArray list ? list.Select(c => (int)c).ToList() : new List<int>();
            Play(at, 1, cards, (int?)parameters?["cardTypeId"] ?? 0, replies);
            Turn(at, replies);
            GoFastFields(at, replies);
            return true;
        }

        /// <summary>A round: its start, the deal (the first seat leads) and the turns up to the player's.</summary>
        private void GoFastRound(Table table, List<JsonObject> replies)
        {
            table.round++;
            replies.Add(Message("room", "bdk_match_round_start", GoFastMatch(table, new JsonObject { ["currentRound"] = table.round, ["totalRounds"] = 0, ["tips"] = "", ["roundScore"] = table.rules.BaseChips })));
            JsonObject ready = GameReady(table);
            for (int seat = 1; seat <= table.rules.Seats; seat++) ready["result"]["sendCards" + (seat - 1)] = Ids(table.hands[seat]);
            replies.Add(ready);
            StartPlay(table, replies);
            Turn(table, replies);
            GoFastFields(table, replies);
        }

        /// <summary>The match's fields: its room and type, and each seat's hearts.</summary>
        private static JsonObject GoFastMatch(Table table, JsonObject result)
        {
            result["userId"] = (int)table.uids[1];
            result["roomId"] = table.roomId;
            result["matchType"] = GoFastRoomTypes[table.playMode];
            var infos = new JsonArray();
            for (int seat = 1; seat <= table.rules.Seats; seat++)
                infos.Add(new JsonObject
                {
                    ["seatId"] = seat, ["userId"] = (int)table.uids[seat], ["name"] = table.names[seat], ["purl"] = "", ["hp"] = table.hearts[seat],
                    ["hpDelta"] = 0, ["eliminated"] = table.hearts[seat] > 0 ? 0 : 1, ["cardCount"] = table.hands[seat].Count, ["reviving"] = 0,
                    ["roleId"] = "item:17999", ["roleLevel"] = 1, ["chip"] = table.chips[seat], ["rewardPercentage"] = "",
                });
            result["playerInfos"] = infos;
            return result;
        }

        /// <summary>Gives the table's replies the fields the racing table reads; after the round's game_win, the round's
        /// end and, when one seat has hearts left, the match's.</summary>
        private void GoFastFields(Table table, List<JsonObject> replies)
        {
            foreach (JsonObject reply in replies.ToList())
            {
                if (reply["result"] is not JsonObject result || (string)reply["cmd"] != "table_call") continue;
                switch ((string)result["action"])
                {
                    case "next":
                        bool lead = (int)result["stat"]["topseat"] == 0;
                        result["canCatchCards"] = lead ? 1 : 0;
                        break;
                    case "game_win":
                        result["closeDoor"] = new JsonArray();
                        int winner = (int)result["firstWinSeatId"];
                        for (int seat = 1; seat <= table.rules.Seats; seat++)
                            if (seat != winner) table.hearts[seat]--;
                        replies.Add(Message("room", "bdk_match_round_end", GoFastMatch(table, new JsonObject())));
                        long change = (long)result["seat1"][0];
                        JsonObject end = GoFastMatch(table, new JsonObject
                        {
                            ["endType"] = 0, ["jackpot"] = 0, ["winlose"] = change, ["currentChip"] = table.chips[1], ["jackpotChip"] = change > 0 ? change : 0,
                            ["signInChip"] = table.chips[1] - change, ["hpMax"] = GoFastHearts, ["hp"] = table.hearts[1], ["settleText"] = "",
                            ["rewards"] = new JsonArray(), ["cards"] = result["cards"].DeepClone(), ["showReportIcon"] = false,
                        });
                        foreach (var (info, seat) in end["playerInfos"].AsArray().Select((info, i) => (info, i + 1)))
                        {
                            info["settleDelt"] = result["seat" + seat][0].DeepClone();
                            info["rank"] = seat == winner ? 1 : 2;
                        }
                        Log?.Invoke($"[game server] the match ends: seat 1 {(change > 0 ? "wins" : "loses")} {System.Math.Abs(change)}");
                        if (table.playMode == "chip_bdk") end = GoFastChipEnd(table, winner, result);
                        replies.Add(Message("room", table.playMode == "chip_bdk" ? "chip_bdk_match_end" : "bdk_match_end", end));
                        break;
                }
            }
        }
    
        /// <summary>The chip room's end, as its round's game_win: each seat's [change, chips, 0, final change, text], the
        /// winner and the seats' users.</summary>
        private static JsonObject GoFastChipEnd(Table table, int winner, JsonObject gameWin)
        {
            var end = (JsonObject)gameWin.DeepClone();
            end.Remove("action");
            for (int seat = 1; seat <= table.rules.Seats; seat++)
            {
                JsonArray change = gameWin["seat" + seat].AsArray();
                end["seat" + seat] = new JsonArray(change[0].DeepClone(), change[1].DeepClone(), 0, change[0].DeepClone(), "");
            }
            end["winSeatId"] = winner;
            end["winSeqDict"] = new JsonObject { [winner.ToString()] = 1 };
            end["playUserIds"] = new JsonArray(table.uids.Skip(1).Select(uid => (JsonNode)uid).ToArray());
            return end;
        }
    }
}
