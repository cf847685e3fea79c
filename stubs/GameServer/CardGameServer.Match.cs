// Plain stand-in for the game server's matches, a part of CardGameServer: the match list (dizhu "match_list": one
// arena), the arena's room list and room (dizhu "arena_list", "arena_room": room ArenaRoom, its rewards, the player's
// sign-up tickets) and the sign-up (m_signin). A sign-up costs ArenaFee of the player's tickets (ArenaTickets to start):
// paid, the player is signed up (m_signs, signState 1) and the room can no longer be signed up for; without the
// tickets it is refused (m_signin's error, code 0). m_enter and m_update answer the room the player signed up for; the
// server's own players fill the match as the player enters it: the match starts (m_start) and the player is seated at
// its table, which deals and plays a hand as the classic table does (CardGameServer.Table.cs), the seats scoring from 0
// (the player's chips stay as they are). The match is that one hand: its end ranks the seats by score (m_rank) and ends
// the match (m_over) with the player's rank and, for the first, ArenaRewardChips, paid into the player's record; the
// room can then be signed up for again.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int ArenaRoom = 801, ArenaTickets = 1, ArenaPlayers = 3, ArenaRewardChips = 1000, ArenaResultSeconds = 3;
        public const string ArenaMixId = "801_1";

        /// <summary>The sign-up tickets an arena sign-up costs.</summary>
        public int ArenaFee = 1;

        private readonly Dictionary<int, MatchEntry> matches = new Dictionary<int, MatchEntry>();

        private class MatchEntry
        {
            public int tickets = ArenaTickets;
            public bool signedUp;
        }

        private static bool IsMatchRequest(string cmd, string action)
            => cmd == "m_signin" || cmd == "m_enter" || cmd == "m_update"
               || (cmd == "dizhu" && (action == "match_list" || action == "arena_list" || action == "arena_room"));

        /// <summary>Answers a match request.</summary>
        private void AnswerMatch(string cmd, string action, JsonNode parameters, JsonObject result, int userId, Player player, List<JsonObject> replies)
        {
            var reply = new JsonObject { ["cmd"] = cmd, ["result"] = result };
            replies.Add(reply);
            MatchEntry entry;
            lock (matches)
                if (!matches.TryGetValue(userId, out entry))
                    matches[userId] = entry = new MatchEntry();
            switch (cmd == "dizhu" ? action : cmd)
            {
                case "match_list":
                    result["enabled"] = 1;
                    result["matchList"] = new JsonArray(new JsonObject
                    {
                        ["matchType"] = "arena", ["name"] = "arena", ["desc"] = "arena", ["period"] = "", ["isOpen"] = true, ["pic"] = "",
                    });
                    break;
                case "arena_list":
                    result["roomList"] = new JsonArray(new JsonObject
                    {
                        ["name"] = "arena",
                        ["room"] = new JsonArray(new JsonObject
                        {
                            ["roomId"] = ArenaRoom, ["mixId"] = ArenaMixId, ["bgUrl"] = "", ["rewardUrl"] = "", ["reward"] = "",
                            ["playerCount"] = entry.signedUp ? 1 : 0, ["minCoin"] = "0", ["isSave"] = 0,
                        }),
                    });
                    break;
                case "arena_room":
                    result["roomId"] = ArenaRoom;
                    result["mixId"] = ArenaMixId;
                    result["isOk"] = 1;
                    result["tip"] = "";
                    result["name"] = "arena";
                    result["matchName"] = "arena";
                    result["helpText"] = "";
                    result["matchRule"] = "";
                    result["canSignIn"] = !entry.signedUp;
                    result["signInTip"] = $"{ArenaFee} ticket";
                    result["maxPlayer"] = ArenaPlayers;
                    result["recentRank"] = new JsonArray();
                    result["stageIndex"] = 0;
                    result["signinTicket"] = entry.tickets;
                    result["freeSigninTicket"] = 0;
                    result["reviveTicket"] = 0;
                    result["enterRoomTickets"] = new JsonArray(
                        new JsonObject { ["name"] = "ticket", ["itemId"] = "item:ticket", ["leftCount"] = entry.tickets },
                        new JsonObject { ["name"] = "revive", ["itemId"] = "item:revive", ["leftCount"] = 0 });
                    result["rewardList"] = new JsonArray(new JsonObject
                    {
                        ["round"] = 1,
                        ["reward"] = new JsonArray(ArenaReward()),
                    });
                    break;
                case "m_signin":
                    if (entry.signedUp || entry.tickets < ArenaFee)
                    {
                        reply["error"] = new JsonObject { ["code"] = 0, ["info"] = entry.signedUp ? "signed up already" : $"{ArenaFee} ticket needed, {entry.tickets} left" };
                        break;
                    }
                    entry.tickets -= ArenaFee;
                    entry.signedUp = true;
                    result["roomId"] = (int?)parameters?["roomId"] ?? ArenaRoom;
                    result["mixId"] = ArenaMixId;
                    result["matchType"] = 0;
                    result["signState"] = 1;
                    result["isAll"] = 0;
                    reply["cmd"] = "m_signs";
                    break;
                case "m_enter":
                    result["roomId"] = (int?)parameters?["roomId"] ?? ArenaRoom;
                    result["isInvitational"] = false;
                    if (!entry.signedUp) break;
                    // The server's own players fill the match: it starts, and the player is seated at its first table.
                    Table at = player.table = Deal(Tables["123"], "123", ArenaRoom, userId, player);
                    Array.Clear(at.chips);
                    replies.Add(Message("m_start", null, new JsonObject { ["roomId"] = ArenaRoom }));
                    replies.Add(Message("quick_start", null, new JsonObject
                    {
                        ["roomId"] = ArenaRoom, ["mixId"] = ArenaMixId, ["isOK"] = true, ["resCode"] = 0, ["resMsg"] = "", ["tableType"] = "match",
                        ["playMode"] = "123", ["seatId"] = 1, ["tableId"] = at.tableId,
                    }));
                    JsonObject info = TableInfo(at, userId);
                    info["result"]["isInvitational"] = false;
                    info["result"]["mInfos"] = new JsonObject
                    {
                        ["scores"] = new JsonArray(0, 0, 0), ["rank"] = new JsonArray(1, 2, 3), ["all"] = ArenaPlayers, ["basescore"] = 1, ["riseRule"] = 0,
                        ["roundNum"] = 1, ["totalRound"] = 1, ["curGame"] = 1, ["totalGame"] = 1, ["riseCount"] = 1,
                    };
                    replies.Add(info);
                    replies.Add(GameReady(at));
                    Turn(at, replies);
                    break;
                case "m_update":
                    result["roomId"] = (int?)parameters?["roomId"] ?? ArenaRoom;
                    result["mixId"] = ArenaMixId;
                    result["state"] = 1;
                    result["minPlayer"] = ArenaPlayers;
                    result["curPlayer"] = entry.signedUp ? 1 : 0;
                    break;
            }
        }

        private static JsonObject ArenaReward() => new JsonObject { ["itemId"] = "chip", ["count"] = ArenaRewardChips, ["pic"] = "", ["pic_yuan"] = "", ["desc"] = "chip" };

        /// <summary>
        /// The match's hand is over (its game_win in result): the seats' coins stay as they were (seatNChip), the seats
        /// are ranked by score (m_rank, riseStatus: the first rises) and the match ends (m_over, ArenaResultSeconds later,
        /// as the table takes up its hand's settlement first) with the player's rank; the first takes the reward, and a
        /// player whose chips are under KickOutCoin is offered the revive.
        /// </summary>
        private void MatchOver(Table table, JsonObject result, List<JsonObject> replies)
        {
            var ranked = Enumerable.Range(1, table.rules.Seats).OrderByDescending(seat => table.chips[seat]).ToList();
            var rise = new JsonArray();
            for (int seat = 1; seat <= table.rules.Seats; seat++)
            {
                result["seat" + seat + "Chip"] = new JsonArray(0, seat == 1 ? table.player.chip : StartingChips);
                rise.Add(ranked[0] == seat ? 1 : 0);
            }
            result["riseStatus"] = rise;
            int rank = ranked.IndexOf(1) + 1;
            replies.Add(Message("m_rank", null, new JsonObject
            {
                ["roomId"] = ArenaRoom, ["mixId"] = ArenaMixId, ["totalCount"] = table.rules.Seats,
                ["mranks"] = new JsonArray(ranked.Select((seat, i) => (JsonNode)new JsonObject
                {
                    ["userId"] = table.uids[seat], ["name"] = table.names[seat], ["score"] = table.chips[seat], ["rank"] = i + 1,
                }).ToArray()),
            }));
            if (rank == 1) table.player.chip += ArenaRewardChips;
            lock (matches) matches[(int)table.uids[1]].signedUp = false;
            Log?.Invoke($"[game server] the match is over: {table.names[1]} ranks {rank} of {table.rules.Seats}");
            DateTime now = DateTime.Now;
            var over = Message("m_over", null, new JsonObject
            {
                ["roomId"] = ArenaRoom, ["mixId"] = ArenaMixId, ["rank"] = rank, ["score"] = table.chips[1], ["mucount"] = table.rules.Seats,
                ["mname"] = "arena", ["info"] = "", ["date"] = now.ToString("yyyy-MM-dd"), ["time"] = now.ToString("HH:mm"),
                ["reward"] = rank == 1 ? new JsonArray(ArenaReward()) : null, ["rewardDesc"] = "", ["feeList"] = new JsonArray(),
                ["reviveBundle"] = table.player.chip < KickOutCoin ? ReviveBundle(ArenaRoom) : null,
            });
            lock (xueLiuHeld) xueLiuHeld[(int)table.uids[1]] = (DateTime.UtcNow.AddSeconds(ArenaResultSeconds), new List<JsonObject> { over });
        }
    }
}
