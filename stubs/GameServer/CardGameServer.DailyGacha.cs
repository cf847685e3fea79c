// Plain stand-in for the game server's daily treasure hunt (dizhu "daily_gacha_*"), a part of CardGameServer. Its
// machine holds DailyGachaPrizes (coins); each player holds DailyGachaTickets lucky coin at the start (more come from
// its tasks or through billing, which answers unpaid). A draw of one or five that the coins cover uses them and picks
// that many prizes at random, paid at once; one they do not cover is refused. Its daily and challenge tasks count
// games (none here: not done; their rewards are the draws' coins, none shown), so their rewards are refused; its shop lists nothing.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int DailyGachaTickets = 1, DailyGachaStages = 7;
        public static readonly long[] DailyGachaPrizes = { 100, 200, 500, 1000, 2000, 3000, 5000, 10000 };

        private readonly Dictionary<int, int> dailyGachaTickets = new Dictionary<int, int>();

        private static bool IsDailyGachaRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("daily_gacha_");

        private static JsonObject DailyGachaCoins(long count) => new JsonObject { ["itemId"] = "user:chip", ["count"] = count, ["desc"] = count + " coins", ["pic"] = "" };

        private static JsonObject DailyGachaTask(int id) => new JsonObject
        {
            ["taskId"] = id, ["desc"] = "Play 3 games", ["state"] = 0, ["progress"] = 0, ["totalProgress"] = 3, ["todo"] = "", ["rewards"] = new JsonArray(),
        };

        private void AnswerDailyGacha(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            int tickets;
            lock (dailyGachaTickets)
                if (!dailyGachaTickets.TryGetValue(userId, out tickets))
                    dailyGachaTickets[userId] = tickets = DailyGachaTickets;
            result["isOk"] = 1;
            result["tip"] = "";
            switch (action)
            {
                case "daily_gacha_info":
                    result["leftSeconds"] = 24 * 3600;
                    result["endTime"] = "24:00";
                    result["helpText"] = "";
                    break;
                case "daily_gacha_gacha_info":
                    result["ticketCount"] = tickets;
                    result["gachaRewards"] = new JsonArray(DailyGachaPrizes.Select((c, i) => (JsonNode)new JsonObject
                    {
                        ["itemId"] = "user:chip", ["count"] = c, ["desc"] = c + " coins", ["pic"] = "", ["rarity"] = i == DailyGachaPrizes.Length - 1 ? 3 : 1,
                    }).ToArray());
                    result["gachaTaskInfo"] = new JsonObject { ["state"] = 0, ["progress"] = 10, ["showRewards"] = new JsonArray() };
                    break;
                case "daily_gacha_gacha_get":
                    int count = (int?)parameters?["gachaType"] ?? 1;
                    var picked = new List<int>();
                    lock (dailyGachaTickets)
                        if ((count == 1 || count == 5) && tickets >= count)
                        {
                            dailyGachaTickets[userId] = tickets -= count;
                            lock (turnplateRandom)
                                for (int i = 0; i < count; i++) picked.Add(turnplateRandom.Next(DailyGachaPrizes.Length));
                        }
                    result["isOk"] = picked.Count > 0 ? 1 : 0;
                    result["ticketCount"] = tickets;
                    result["gachaType"] = count;
                    result["rewardIndexes"] = new JsonArray(picked.Select(p => (JsonNode)p).ToArray());
                    result["rewards"] = new JsonArray(picked.Select(p => (JsonNode)DailyGachaCoins(DailyGachaPrizes[p])).ToArray());
                    if (picked.Count > 0)
                    {
                        player.chip += picked.Sum(p => DailyGachaPrizes[p]);
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    }
                    break;
                case "daily_gacha_daily_task_info":
                    result["tasks"] = new JsonArray(DailyGachaTask(1));
                    break;
                case "daily_gacha_gacha_task_info":
                    result["stagesState"] = new JsonArray(Enumerable.Range(0, DailyGachaStages).Select(s => (JsonNode)0).ToArray());
                    result["stageTasks"] = new JsonArray(Enumerable.Range(0, DailyGachaStages).Select(s => (JsonNode)new JsonArray(DailyGachaTask(10 + s))).ToArray());
                    result["stageRewards"] = new JsonArray(Enumerable.Range(0, DailyGachaStages).Select(s => (JsonNode)new JsonArray()).ToArray());
                    break;
                case "daily_gacha_daily_task_get":
                case "daily_gacha_gacha_task_get":
                    // No task is done: nothing is paid.
                    result["isOk"] = 0;
                    result["stage"] = (int?)parameters?["stage"] ?? 0;
                    result["state"] = 0;
                    result["rewards"] = new JsonArray();
                    break;
                case "daily_gacha_product_info":
                    result["productList"] = new JsonArray();
                    break;
            }
        }
    }
}
