// Plain stand-in for the game server's invitational (dizhu "invitational_room", room "invitational_ready",
// "invitational_unready"), a part of CardGameServer. The lobby offers its entry (yaoqingsai, LobbyEntries); the
// invitational's room (InvitationalRoom, the room the entry asks for, in the lobby's match session) names its title and
// how many of its places (InvitationalPlaces) are ready, the server's own invited players among them; any other room is
// refused with the server's word. A ready (matchType 0, the room's pre-ready) counts the player among the ready, an
// unready takes it back. The player's ready fills the places: the match starts (m_start, an invitational quick start)
// and seats the player with the invited players at its table, dealt and played as the classic table, the seats scoring
// from 0 (the player's chips stay as they are). The match is that one hand: its end (its game_win an invitational's)
// ranks the seats by score, and its results (dizhu "invitational_result") go out with the player's heartbeat once the
// hand's settlement has had InvitationalResultSeconds to show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int InvitationalRoom = 6770, InvitationalPlaces = 3, InvitationalInvited = 2, InvitationalResultSeconds = 6;
        public const string InvitationalTitle = "The streamers' invitational";

        /// <summary>The lobby's entries that open no play mode's session (the invitational's).</summary>
        public static readonly string[] LobbyEntries = { "yaoqingsai" };

        private readonly HashSet<int> invitationalReady = new HashSet<int>();

        private static bool IsInvitationalRequest(string cmd, string action)
            => (cmd == "dizhu" && action == "invitational_room") || (cmd == "room" && (action == "invitational_ready" || action == "invitational_unready"));

        private void AnswerInvitational(string action, JsonNode parameters, JsonObject result, int userId, Player player)
        {
            int roomId = (int?)parameters?["roomId"] ?? 0;
            result["roomId"] = roomId;
            result["matchId"] = "invitational";
            result["name"] = InvitationalTitle;
            result["pic"] = "";
            result["matchType"] = 0;
            result["startTs"] = 0;
            if (roomId != InvitationalRoom)
            {
                result["isOk"] = 0;
                result["tip"] = "邀请赛不存在";
                return;
            }
            lock (invitationalReady)
            {
                if (action == "invitational_ready") invitationalReady.Add(userId);
                else if (action == "invitational_unready") invitationalReady.Remove(userId);
                result["readyCount"] = InvitationalInvited + invitationalReady.Count;
            }
            result["totalCount"] = InvitationalPlaces;
            result["isOk"] = 1;
            result["tip"] = "";
            if ((int)result["readyCount"] < InvitationalPlaces) return;
            // The places are filled: the match starts, and the player sits with the invited players.
            Table at = player.table = Deal(Tables["123"], "123", InvitationalRoom, userId, player);
            Array.Clear(at.chips);
            Log?.Invoke($"[game server] the invitational starts: {player.name} sits at table {at.tableId}");
            Push("m_start", new JsonObject { ["roomId"] = InvitationalRoom });
            Push("quick_start", new JsonObject
            {
                ["roomId"] = InvitationalRoom, ["mixId"] = "", ["isOK"] = true, ["resCode"] = 0, ["resMsg"] = "", ["tableType"] = "match",
                ["playMode"] = "123", ["seatId"] = 1, ["tableId"] = at.tableId, ["isInvitational"] = true,
            });
            JsonObject info = TableInfo(at, userId);
            info["result"]["isInvitational"] = true;
            info["result"]["invitationalInfo"] = new JsonObject { ["matchType"] = 0, ["matchLogo"] = "", ["invitationalEndTime"] = 0 };
            info["result"]["mInfos"] = new JsonObject
            {
                ["scores"] = new JsonArray(0, 0, 0), ["rank"] = new JsonArray(1, 2, 3), ["all"] = InvitationalPlaces, ["basescore"] = 1, ["riseRule"] = 0,
                ["roundNum"] = 1, ["totalRound"] = 1, ["curGame"] = 1, ["totalGame"] = 1, ["riseCount"] = 1,
            };
            pushes.Add(info);
            pushes.Add(GameReady(at));
            Turn(at, pushes);
        }

        /// <summary>
        /// The invitational's hand is over (its game_win in result): the seats' coins stay as they were, the seats are
        /// ranked by score, and the results are held for the player's heartbeat once the settlement has shown.
        /// </summary>
        private void InvitationalOver(Table table, JsonObject result)
        {
            result["isInvitational"] = true;
            var ranked = Enumerable.Range(1, table.rules.Seats).OrderByDescending(seat => table.chips[seat]).ToList();
            var rise = new JsonArray();
            for (int seat = 1; seat <= table.rules.Seats; seat++)
            {
                result["seat" + seat + "Chip"] = new JsonArray(0, seat == 1 ? table.player.chip : StartingChips);
                rise.Add(ranked[0] == seat ? 1 : 0);
            }
            result["riseStatus"] = rise;
            int userId = (int)table.uids[1];
            lock (invitationalReady) invitationalReady.Remove(userId);
            Log?.Invoke($"[game server] the invitational is over: {table.names[1]} ranks {ranked.IndexOf(1) + 1} of {table.rules.Seats}");
            var ranks = new JsonArray(ranked.Select((seat, i) => (JsonNode)new JsonObject
            {
                ["rank"] = i + 1, ["userId"] = table.uids[seat], ["avatar"] = "", ["name"] = table.names[seat], ["teamName"] = "", ["score"] = table.chips[seat],
            }).ToArray());
            var held = new List<JsonObject> { Message("dizhu", "invitational_result", new JsonObject { ["rankList"] = ranks }) };
            lock (xueLiuHeld) xueLiuHeld[userId] = (DateTime.UtcNow.AddSeconds(InvitationalResultSeconds), held);
        }
    }
}
