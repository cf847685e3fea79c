// Plain stand-in for the game server's rename (changeName), a part of CardGameServer. A check tells whether this is the
// player's first rename (the first is free); a change takes the new name unless another player bears it (status 2,
// with the reason) and then sends the player's record again (user_info), as the server does when a record changes.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        private readonly HashSet<int> renamed = new HashSet<int>();

        /// <summary>Messages the server sends after the reply to the request in hand, on the same connection.</summary>
        [System.ThreadStatic] private static List<string> pushes;

        private static List<string> TakePushes()
        {
            List<string> taken = pushes ?? new List<string>();
            pushes = null;
            return taken;
        }

        /// <summary>Fills the reply to a rename request.</summary>
        private void AnswerRename(string action, JsonNode parameters, JsonObject result, int userId)
        {
            bool first;
            lock (renamed) first = !renamed.Contains(userId);
            if (action == "check")
            {
                result["isFirst"] = first;
                result["desc"] = first ? "The first rename is free." : "Rename";
                return;
            }
            string name = (string)parameters?["newName"] ?? "";
            bool taken;
            lock (players) taken = players.Any(p => p.Key != userId && p.Value.name == name);
            result["status"] = taken ? 2 : 0;
            result["desc"] = taken ? $"{name} is taken" : "";
            if (taken) return;
            lock (players) players[userId].name = name;
            lock (renamed) renamed.Add(userId);
            PushRecord(userId, parameters);
        }

        /// <summary>Sends the player's record (user_info) after the reply to the request in hand.</summary>
        private void PushRecord(int userId, JsonNode parameters)
            => (pushes ??= new List<string>()).Add(Answer(new JsonObject { ["cmd"] = "user_info", ["params"] = new JsonObject { ["userId"] = userId, ["gameId"] = parameters?["gameId"]?.DeepClone() } }.ToJsonString()));
    }
}
