// Plain stand-in for the game server's carnival (dizhu "carnival_*"), a part of CardGameServer. The carnival shows its
// five tabs (CarnivalTabs). Its sign-in runs CarnivalDays days, the player on the first: today's day is claimed once
// for CarnivalDayCoins coins times its number, the days ahead are not reached, and the supreme row waits for its
// activation (bought through billing, which answers unpaid); a claim with no day to take is refused (code 1, no
// rewards). Its challenges count the player's games (none here: not reached), its gift pack is bought through
// billing. Its daily box opens with the player's keys (CarnivalKeys at the start), each opening one of its prizes
// (CarnivalBoxCoins) at random; an open the keys do not cover is refused with its reason. Its exchange lists coin
// packs for keys. The tab red points name the sign-in while today's day waits.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public static readonly string[] CarnivalTabs = { "signin", "challenge_gift", "special_package", "daily_treasure", "exchange" };
        public const int CarnivalDays = 7, CarnivalKeys = 1;
        public const long CarnivalDayCoins = 1000;
        public static readonly long[] CarnivalBoxCoins = { 500, 1000, 2000, 5000 };
        public const string CarnivalNoKeys = "Not enough keys.";

        private readonly Dictionary<int, Carnival> carnivals = new Dictionary<int, Carnival>();

        private class Carnival
        {
            public bool todayTaken;
            public int keys = CarnivalKeys;
        }

        private static bool IsCarnivalRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("carnival_");

        private static JsonObject CarnivalCoins(long count) => new JsonObject { ["count"] = count, ["itemId"] = "user:chip", ["name"] = "coins", ["pic"] = "", ["desc"] = count + " coins" };

        private static JsonArray CarnivalDaysOf(bool supreme, Carnival carnival) => new JsonArray(Enumerable.Range(1, CarnivalDays).Select(day => (JsonNode)new JsonObject
        {
            ["taskId"] = (supreme ? "supreme_" : "day_") + day, ["desc"] = "Day " + day,
            ["state"] = supreme ? 0 : day > 1 ? 0 : carnival.todayTaken ? 2 : 1,
            ["rewards"] = new JsonArray(CarnivalCoins(CarnivalDayCoins * day * (supreme ? 2 : 1))),
        }).ToArray());

        private void AnswerCarnival(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            Carnival carnival;
            lock (carnivals)
                if (!carnivals.TryGetValue(userId, out carnival))
                    carnivals[userId] = carnival = new Carnival();
            result["code"] = 0;
            result["bgUrl"] = "";
            result["bannerUrl"] = "";
            result["ruleDetail"] = "";
            result["richDesc"] = "";
            var product = new JsonObject { ["id"] = "carnival_supreme", ["name"] = "Supreme sign-in", ["price"] = "30" };
            switch (action)
            {
                case "carnival_info":
                    result["showActs"] = new JsonArray(CarnivalTabs.Select(t => (JsonNode)t).ToArray());
                    result["actNames"] = new JsonArray("Sign-in", "Challenges", "Gift pack", "Daily box", "Exchange");
                    result["startTime"] = "";
                    result["endTime"] = "";
                    result["type"] = "1";
                    result["iconUrl"] = "";
                    result["richTime"] = "7 days";
                    break;
                case "carnival_red_point_state":
                    result["tabRedPointState"] = new JsonObject { ["signin"] = carnival.todayTaken ? 0 : 1, ["challenge_gift"] = 0, ["special_package"] = 0 };
                    break;
                case "carnival_signin_info":
                    foreach (string text in new[] { "freeRuleDesc", "supremeRuleDesc", "richFreeDesc", "richSupremeDesc" })
                        result[text] = "";
                    result["signinTasks"] = CarnivalDaysOf(false, carnival);
                    result["supremeTasks"] = CarnivalDaysOf(true, carnival);
                    result["isActivate"] = 0;
                    result["content"] = new JsonArray(CarnivalCoins(CarnivalDayCoins * 10));
                    result["productInfo"] = product;
                    break;
                case "carnival_signin_reward":
                    bool paid;
                    lock (carnivals)
                    {
                        paid = (string)parameters?["taskType"] == "signinTask" && !carnival.todayTaken;
                        carnival.todayTaken |= paid;
                    }
                    if (paid)
                    {
                        player.chip += CarnivalDayCoins;
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    }
                    result["code"] = paid ? 0 : 1;
                    result["rewards"] = paid ? new JsonArray(CarnivalCoins(CarnivalDayCoins)) : new JsonArray();
                    break;
                case "carnival_challenge_gift_info":
                    result["ruleDesc"] = "";
                    result["signinTaskInfos"] = new JsonArray();
                    result["activeTaskInfos"] = new JsonArray();
                    result["challengeTaskInfos"] = new JsonArray(new JsonObject
                    {
                        ["taskId"] = "games_10", ["desc"] = "Play 10 games", ["rewards"] = new JsonArray(CarnivalCoins(3000)),
                        ["totalCount"] = 10, ["progress"] = 0, ["rewardState"] = 0,
                    });
                    break;
                case "carnival_challenge_gift_reward":
                    // No challenge is reached: nothing is paid.
                    result["code"] = 1;
                    result["rewards"] = new JsonArray();
                    break;
                case "carnival_special_package_info":
                    result["ruleDesc"] = "";
                    result["products"] = new JsonArray(new JsonObject { ["dayLimit"] = 1, ["canBuy"] = 1, ["content"] = new JsonArray(CarnivalCoins(60000)), ["productInfo"] = product.DeepClone() });
                    break;
                case "carnival_daily_treasure_info":
                    result["name"] = "Daily box";
                    result["haveCount"] = carnival.keys;
                    result["rewards"] = new JsonArray(CarnivalBoxCoins.Select(c => (JsonNode)CarnivalCoins(c)).ToArray());
                    break;
                case "carnival_daily_treasure_open":
                    int count = (int?)parameters?["openCount"] ?? 1;
                    var picked = new List<int>();
                    lock (carnivals)
                        if (count > 0 && carnival.keys >= count)
                        {
                            carnival.keys -= count;
                            lock (turnplateRandom)
                                for (int i = 0; i < count; i++) picked.Add(turnplateRandom.Next(CarnivalBoxCoins.Length));
                        }
                    if (picked.Count == 0)
                    {
                        result["code"] = -1;
                        result["errInfo"] = CarnivalNoKeys;
                    }
                    else
                    {
                        player.chip += picked.Sum(p => CarnivalBoxCoins[p]);
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    }
                    result["openCount"] = picked.Count;
                    result["haveCount"] = carnival.keys;
                    result["rewardIndexes"] = new JsonArray(picked.Select(p => (JsonNode)p).ToArray());
                    result["rewards"] = new JsonArray(picked.Select(p => (JsonNode)CarnivalCoins(CarnivalBoxCoins[p])).ToArray());
                    break;
                case "carnival_exchange_info":
                    result["name"] = "Exchange";
                    result["haveCount"] = carnival.keys;
                    result["exchangeList"] = new JsonArray(new JsonObject
                    {
                        ["exchangeId"] = "coins_5", ["needCount"] = 5, ["limitType"] = "day", ["curCount"] = 0, ["maxCount"] = 1, ["rewards"] = new JsonArray(CarnivalCoins(20000)),
                    });
                    break;
                case "carnival_exchange_reward":
                    // The keys never cover the exchange's five here.
                    result["code"] = -1;
                    result["errInfo"] = CarnivalNoKeys;
                    result["exchangeId"] = (string)parameters?["exchangeId"] ?? "";
                    result["haveCount"] = carnival.keys;
                    result["curCount"] = 0;
                    result["rewards"] = new JsonArray();
                    break;
            }
        }
    }
}
