// Plain stand-in for the game server's rename (changeName), a part of CardGameServer. A check tells whether this is the
// player's first rename (the first is free); a change takes the new name unless another player bears it (status 2,
// with the reason) and then sends the player's record again (user_info), as the server does when a record changes.
// Then adds such a message of the server's own after a reply.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        private readonly HashSet<int> renamed = new HashSet<int>();

        /// <summary>Answers a rename request.</summary>
        private void AnswerRename(string cmd, string action, JsonNode parameters, JsonObject result, int userId, Player player, List<JsonObject> replies)
        {
            replies.Add(new JsonObject { ["cmd"] = cmd, ["result"] = result });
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
            player.name = name;
            lock (renamed) renamed.Add(userId);
            Then(replies, "user_info", null, userId, parameters);
        }

        /// <summary>Adds, after the replies so far, the server's answer to a request of its own (cmd, action) for the player.</summary>
        private void Then(List<JsonObject> replies, string cmd, JsonObject request, int userId, JsonNode parameters)
        {
            request ??= new JsonObject();
            request["userId"] = userId;
            request["gameId"] = parameters?["gameId"]?.DeepClone();
            replies.AddRange(Answer(new JsonObject { ["cmd"] = cmd, ["params"] = request }.ToJsonString()).Select(r => JsonNode.Parse(r).AsObject()));
        }
    }
}
