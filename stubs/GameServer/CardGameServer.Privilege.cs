// Plain stand-in for the game server's privilege (dizhu "dizhu_privilege_*"), a part of CardGameServer. Its levels run
// from 0 to PrivilegeLevels - 1, each with one perk line and a reward of PrivilegeLevelCoins coins times the level plus
// one. The privilege grows with recharge, which goes through the billing stand-in (unpaid): each player stays at level
// 0 with no experience. Each player's record holds the levels whose reward was taken. A level's reward is given once,
// and only on a level reached: a locked or taken one is refused, its reply giving nothing.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const long PrivilegeLevelCoins = 500;
        public const int PrivilegeLevelExp = 600;

        /// <summary>Each player's privilege levels whose reward was taken, by user id.</summary>
        private readonly Dictionary<int, HashSet<int>> privilegeTaken = new Dictionary<int, HashSet<int>>();

        private static bool IsPrivilegeRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("dizhu_privilege_");

        private static JsonArray PrivilegeReward(int level) => new JsonArray(new JsonObject
        {
            ["itemId"] = "user:chip", ["count"] = PrivilegeLevelCoins * (level + 1), ["desc"] = "coins", ["pic"] = "", ["name"] = "coins",
        });

        private void AnswerPrivilege(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            HashSet<int> taken;
            lock (privilegeTaken)
                if (!privilegeTaken.TryGetValue(userId, out taken))
                    privilegeTaken[userId] = taken = new HashSet<int>();
            const int level = 0;
            switch (action)
            {
                case "dizhu_privilege_info":
                    result["helpText"] = "Privilege grows with recharge.";
                    result["exp"] = 0;
                    result["currentLevel"] = level;
                    result["nextLevelExp"] = PrivilegeLevelExp;
                    result["privilegeText"] = new JsonArray(Enumerable.Range(0, PrivilegeLevels).Select(l => (JsonNode)new JsonArray(new JsonObject
                    {
                        ["desc"] = "Privilege " + l, ["icon"] = "", ["showType"] = 0,
                    })).ToArray());
                    result["levelReward"] = new JsonArray(Enumerable.Range(0, PrivilegeLevels).Select(l => (JsonNode)PrivilegeReward(l)).ToArray());
                    result["receivedReward"] = new JsonArray(taken.OrderBy(l => l).Select(l => (JsonNode)l).ToArray());
                    result["extraLevel"] = 0;
                    result["extraLevelTs"] = 0;
                    break;
                case "dizhu_privilege_level_reward":
                    int asked = (int?)parameters?["level"] ?? -1;
                    bool given = asked >= 0 && asked <= level && taken.Add(asked);
                    if (given)
                    {
                        player.chip += PrivilegeLevelCoins * (asked + 1);
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    }
                    result["reward"] = given ? PrivilegeReward(asked) : new JsonArray();
                    break;
                case "dizhu_privilege_level_up":
                    result["currentLevel"] = level;
                    break;
            }
        }
    }
}
