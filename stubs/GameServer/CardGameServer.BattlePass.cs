// Plain stand-in for the game server's battle pass (dizhu "doushen_*"), a part of CardGameServer. Its season has
// PassLevels levels, a reward of PassLevelCoins coins times the level on the free tier, twice and three times that on
// the paid tiers (bought through the billing stand-in: locked here). Each player's record holds the pass level reached
// (1 at the start, with no experience yet) and the levels whose free reward was taken. A level's reward is given once,
// and only on a level reached: a locked or taken one is refused, its reply names no tier and gives nothing. No tasks
// are open.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int PassLevels = 10, PassLevelExp = 100;
        public const long PassLevelCoins = 1000;

        private readonly Dictionary<int, Pass> passes = new Dictionary<int, Pass>();

        private class Pass
        {
            public int level = 1, exp;
            public readonly HashSet<int> taken = new HashSet<int>();
        }

        private static bool IsBattlePassRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("doushen");

        private static JsonObject PassReward(int level, int tier = 1) => new JsonObject
        {
            ["itemId"] = "user:chip", ["count"] = PassLevelCoins * level * tier, ["desc"] = "coins", ["pic"] = "", ["isBig"] = 0,
        };

        /// <summary>A tier's rewards a level: the free one (tier 1, taken or not), the paid ones (tiers 2 and 3, locked).</summary>
        private static JsonArray PassTier(Pass pass, int tier) => new JsonArray(Enumerable.Range(1, PassLevels).Select(l => (JsonNode)new JsonObject
        {
            ["level"] = l, ["state"] = tier == 1 && pass.taken.Contains(l) ? 1 : 0, ["rewards"] = new JsonArray(PassReward(l, tier)),
        }).ToArray());

        private void AnswerBattlePass(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            Pass pass;
            lock (passes)
                if (!passes.TryGetValue(userId, out pass))
                    passes[userId] = pass = new Pass();
            switch (action)
            {
                case "doushen_info":
                    result["enabled"] = 1;
                    result["subject"] = "Battle pass";
                    result["title"] = "Battle pass";
                    result["subjectId"] = "1";
                    result["resourceId"] = "haiyangdamaoxian";
                    foreach (string text in new[] { "desc", "baseUrl", "advancedName", "openTimeDesc", "unlockCost", "upgradeCost", "advancedUnlockCost" })
                        result[text] = "";
                    result["level"] = pass.level;
                    result["exp"] = pass.exp;
                    result["levelExp"] = PassLevelExp;
                    result["unlockState"] = 0;
                    result["leftDays"] = 30;
                    result["boxLevelExp"] = PassLevelExp;
                    result["perLevelCost"] = 0;
                    result["unlockRewardsShow"] = new JsonObject { ["normal"] = new JsonArray(), ["advance"] = new JsonArray() };
                    result["boxRewards"] = new JsonArray();
                    result["freeRewards"] = PassTier(pass, 1);
                    result["normalCostRewards"] = PassTier(pass, 2);
                    result["advancedCostRewards"] = PassTier(pass, 3);
                    result["showRewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["tabId"] = 0 });
                    break;
                case "doushen_getSingleReward":
                    int level = (int?)parameters?["level"] ?? 0;
                    bool given = (string)parameters?["flag"] == "free" && level >= 1 && level <= pass.level && pass.taken.Add(level);
                    if (given) player.chip += PassLevelCoins * level;
                    result["flag"] = given ? "free" : "";
                    result["level"] = level;
                    result["rewards"] = given ? new JsonArray(PassReward(level)) : new JsonArray();
                    break;
                case "doushen_task_info":
                    result["tasksExpPlus"] = 1;
                    result["dailyTasks"] = new JsonArray();
                    result["weeklyTasks"] = new JsonArray();
                    break;
                case "doushenCollectIcon":
                    result["isOk"] = false;
                    result["active"] = 0;
                    break;
            }
        }
    }
}
