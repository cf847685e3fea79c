// Plain stand-in for the game server's dragon palace supply and tasks (act_wx "battle_pass_*" with actId treasure,
// answered as the dizhu "battle_pass_*" replies of the treasure_battle_pass that the client reads), a part of
// CardGameServer. The supply has SupplyLevels levels of SupplyLevelExp tally pieces each: its free rewards are palace
// tickets (SupplyLevelTickets a level, added to the player's tickets of CardGameServer.Treasure.cs), its paid ones
// coins behind the unlock product SupplyUnlock, bought through billing, which answers unpaid. The tasks are the day's
// sign-in, done by the signed-in player, and the player's palace draws; a done task gives its tally pieces to the
// supply. A level's free reward is given once, on a level reached, and a task's once, when done: a taken, unreached or
// undone one is refused, its reply giving nothing.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int SupplyLevels = 5, SupplyLevelExp = 100, SupplyLevelTickets = 1;
        public const long SupplyLevelCoins = 10000;
        public static readonly (string id, string name, int price) SupplyUnlock = ("TY9999T0006801", "golden tally", 68);

        /// <summary>The tasks: (task id, description, palace draws to make: none for the day's sign-in, tally pieces given).</summary>
        public static readonly (int id, string desc, int draws, int pieces)[] SupplyTasks =
            { (1, "Sign in today", 0, SupplyLevelExp), (2, "Draw 10 times in the palace", 10, 2 * SupplyLevelExp) };

        private readonly Dictionary<int, (int exp, HashSet<int> levels, HashSet<int> tasks)> supplies = new Dictionary<int, (int, HashSet<int>, HashSet<int>)>();

        private static bool IsPalaceSupplyRequest(string cmd, string action, JsonNode parameters)
            => cmd == "act_wx" && (string)parameters?["actId"] == "treasure" && action.StartsWith("battle_pass_");

        private static JsonObject SupplyItem(string itemId, long count, string desc) => new JsonObject
        {
            ["itemId"] = itemId, ["count"] = count, ["desc"] = desc, ["pic"] = "", ["pic_dynamic"] = "", ["isBig"] = 0, ["effect"] = "", ["type"] = 0,
        };

        private static JsonObject SupplyTicket() => SupplyItem("item:treasure_ticket", SupplyLevelTickets, "treasure tickets");

        /// <summary>Answers a supply or task request under the reply the client reads it by; returns the reply's cmd.</summary>
        private string AnswerPalaceSupply(string action, JsonNode parameters, JsonObject result, int userId)
        {
            (int exp, HashSet<int> levels, HashSet<int> tasks) supply;
            lock (supplies)
                if (!supplies.TryGetValue(userId, out supply))
                    supplies[userId] = supply = (0, new HashSet<int>(), new HashSet<int>());
            int draws;
            lock (treasureHunts)
                draws = treasureHunts.TryGetValue(userId, out var hunt) ? hunt.hits : 0;
            int level = System.Math.Min(supply.exp / SupplyLevelExp, SupplyLevels);
            int Progress((int id, string desc, int draws, int pieces) task) => task.draws == 0 ? 1 : System.Math.Min(draws, task.draws);
            int State((int id, string desc, int draws, int pieces) task)
                => supply.tasks.Contains(task.id) ? 2 : Progress(task) >= System.Math.Max(task.draws, 1) ? 1 : 0;
            result["battle_pass_type"] = "treasure_battle_pass";
            var rewards = new JsonArray();
            switch (action)
            {
                case "battle_pass_info":
                    result["level"] = level;
                    result["exp"] = supply.exp - level * SupplyLevelExp;
                    result["levelExp"] = SupplyLevelExp;
                    result["unlockState"] = 0;
                    result["unlockCost"] = SupplyUnlock.id;
                    result["unlockRewardsShow"] = new JsonObject { ["normal"] = new JsonArray(), ["advance"] = new JsonArray() };
                    result["freeRewards"] = new JsonArray(Enumerable.Range(1, SupplyLevels).Select(l => (JsonNode)new JsonObject
                    {
                        ["level"] = l, ["state"] = supply.levels.Contains(l) ? 1 : 0, ["rewards"] = new JsonArray(SupplyTicket()),
                    }).ToArray());
                    result["costRewards"] = new JsonArray(Enumerable.Range(1, SupplyLevels).Select(l => (JsonNode)new JsonObject
                    {
                        ["level"] = l, ["state"] = 0, ["rewards"] = new JsonArray(SupplyItem("user:chip", SupplyLevelCoins * l, "coins")),
                    }).ToArray());
                    return "dizhu";
                case "battle_pass_task":
                    result["action"] = "battle_pass_task_info";
                    result["dailyTasks"] = new JsonArray(SupplyTasks.Select(t => (JsonNode)new JsonObject
                    {
                        ["taskId"] = t.id, ["subTaskId"] = 0, ["desc"] = t.desc, ["state"] = State(t), ["progress"] = Progress(t),
                        ["totalProgress"] = System.Math.Max(t.draws, 1), ["todo"] = "",
                        ["rewards"] = new JsonArray(SupplyItem("item:treasure_tally", t.pieces, "tally pieces")),
                    }).ToArray());
                    return "dizhu";
                case "battle_pass_reward":
                case "battle_pass_reward_all":
                    bool all = action == "battle_pass_reward_all";
                    int asked = (int?)parameters?["level"] ?? 0;
                    // Only the free rewards can be had: the paid ones stay locked.
                    var given = Enumerable.Range(1, level)
                        .Where(l => (all || l == asked && (string)parameters?["flag"] == "free") && supply.levels.Add(l)).ToList();
                    lock (treasureHunts)
                        if (given.Count > 0)
                            treasureHunts[userId] = treasureHunts.TryGetValue(userId, out var hunt)
                                ? (hunt.tickets + given.Count * SupplyLevelTickets, hunt.hits) : (TreasureTickets + given.Count * SupplyLevelTickets, 0);
                    rewards = new JsonArray(given.Select(_ => (JsonNode)SupplyTicket()).ToArray());
                    result["action"] = all ? "battle_pass_get_all_reward" : "battle_pass_get_single_reward";
                    result["level"] = asked;
                    result["flag"] = given.Count > 0 ? "free" : "";
                    break;
                default:
                    all = action == "battle_pass_task_reward_all";
                    int taskId = (int?)parameters?["taskId"] ?? 0;
                    foreach (var task in SupplyTasks.Where(t => (all || t.id == taskId) && State(t) == 1 && supply.tasks.Add(t.id)))
                    {
                        rewards.Add(SupplyItem("item:treasure_tally", task.pieces, "tally pieces"));
                        supply.exp += task.pieces;
                    }
                    lock (supplies)
                        supplies[userId] = supply;
                    result["action"] = all ? "battle_pass_task_get_all_reward" : "battle_pass_task_get_single_reward";
                    break;
            }
            result["rewards"] = rewards;
            return "dizhu";
        }
    }
}
