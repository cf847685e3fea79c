// Plain stand-in for the game server's invitational (dizhu "invitational_room", room "invitational_ready",
// "invitational_unready"), a part of CardGameServer. The lobby offers its entry (yaoqingsai, LobbyEntries); the
// invitational's room (InvitationalRoom, the room the entry asks for) names its title and how many of its places
// (InvitationalPlaces) are ready, the server's own invited players among them; any other room is refused with the
// server's word. A ready (matchType 0, the room's pre-ready) counts the player among the ready, an unready takes it
// back.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int InvitationalRoom = 6770, InvitationalPlaces = 8, InvitationalInvited = 5;
        public const string InvitationalTitle = "The streamers' invitational";

        /// <summary>The lobby's entries that open no play mode's session (the invitational's).</summary>
        public static readonly string[] LobbyEntries = { "yaoqingsai" };

        private readonly HashSet<int> invitationalReady = new HashSet<int>();

        private static bool IsInvitationalRequest(string cmd, string action)
            => (cmd == "dizhu" && action == "invitational_room") || (cmd == "room" && (action == "invitational_ready" || action == "invitational_unready"));

        private void AnswerInvitational(string action, JsonNode parameters, JsonObject result, int userId)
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
        }
    }
}
