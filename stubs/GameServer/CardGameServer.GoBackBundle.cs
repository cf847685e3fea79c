// Plain stand-in for the game server's comeback events (dizhu "go_back_bundle_v2_info", "go_back_bundle_v2_login_reward",
// "go_back_bundle_v2_login_reward_get", "go_back_bundle_v2_login_reward_get_all", and the new event's "go_back_bundle_v3_info",
// "go_back_bundle_v3_login_reward", "go_back_bundle_v3_login_reward_get"), a part of CardGameServer. The event
// opens on its sign-in (GoBackDays days, a player at its first day), each day with two free rewards of
// GoBackDayCoins coins times the day and two extra rewards unlocked for money (GoBackUnlock, through the billing
// service, which answers unpaid, so they stay locked). A free reward of a day reached is paid once; one not reached,
// taken, or locked is refused with the server's word (GoBackNotReached, GoBackTaken, GoBackLocked). The new event opens
// on its own sign-in of GoBackDays days, a day's reward (GoBackDayCoins coins times the day) paid once on a day reached.
// The home page (go_back_bundle_v2_homepage) shows the comeback gift and the tasks' final reward, neither reached; the
// tasks (go_back_bundle_v2_task_info, and the new event's) a hand a day for GoBackTaskExp experience, none counted here,
// and their chests; the new event's news (go_back_bundle_v3_recent_update) three pages, its privileges
// (go_back_bundle_v3_privilege_info) none reached and the monthly card not held.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int GoBackDays = 7;
        public const long GoBackDayCoins = 1000;
        public const int GoBackTaskExp = 10;
        /// <summary>The extra rewards' unlock: (product id, price in yuan).</summary>
        public static readonly (string id, int price) GoBackUnlock = ("TY9999B0000601", 6);
        public const string GoBackNotReached = "This day is not reached yet.", GoBackTaken = "This day's reward is taken.", GoBackLocked = "The extra rewards are locked.";

        /// <summary>The days whose free rewards each player has taken (the player is at the first day).</summary>
        private readonly Dictionary<int, HashSet<int>> goBackTaken = new Dictionary<int, HashSet<int>>(), goBackNewTaken = new Dictionary<int, HashSet<int>>();
        private const int GoBackCurrentDay = 1;

        private static bool IsGoBackRequest(string cmd, string action) => cmd == "dizhu" && (action.StartsWith("go_back_bundle_v2_") || action.StartsWith("go_back_bundle_v3_"));

        private static JsonObject GoBackReward(string itemId, long count) => new JsonObject { ["itemId"] = itemId, ["count"] = count, ["pic"] = "", ["desc"] = $"{count} coins", ["tips"] = "" };

        private void AnswerGoBack(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            HashSet<int> taken = CardsOf(action.StartsWith("go_back_bundle_v3_") ? goBackNewTaken : goBackTaken, userId);
            result["isOk"] = 1;
            result["tip"] = "";
            switch (action)
            {
                case "go_back_bundle_v2_info":
                case "go_back_bundle_v3_info":
                    result["endTime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + GoBackDays * 24 * 3600;
                    result["showModule"] = "loginReward";
                    result["redPointState"] = new JsonObject
                    {
                        ["homepage"] = 0, ["loginReward"] = taken.Contains(GoBackCurrentDay) ? 0 : 1, ["dailyTask"] = 0, ["privilege"] = 0,
                    };
                    break;
                case "go_back_bundle_v2_homepage":
                    // The home page: its comeback gift (coins, diamonds and a table card, as the page shows three), given
                    // with the week's tasks done (none here), and the tasks' final reward, not reached.
                    result["helpText"] = "";
                    result["remainTime"] = GoBackDays * 24 * 3600;
                    result["goBackReward"] = new JsonArray(GoBackReward("user:chip", GoBackDayCoins * GoBackDays), GoBackReward("user:diamond", 0), GoBackReward("item:tableCard", 0));
                    result["goBackRewardGot"] = 0;
                    result["dailyTaskFinalReward"] = new JsonArray(GoBackReward("user:chip", GoBackDayCoins * GoBackDays));
                    result["dailyTaskFinalRewardGot"] = 0;
                    break;
                case "go_back_bundle_v3_recent_update":
                    // The event's news: the three pages it shows, each with its jump and a reward not given here.
                    result["updateList"] = new JsonArray(new[] { "Classic", "Bombs", "Combo bombs" }.Select((name, i) => (JsonNode)new JsonObject
                    {
                        ["updateId"] = "update" + i, ["bgUrl"] = "", ["buttonText"] = name, ["jumpTo"] = "", ["reward"] = GoBackReward("user:chip", 0),
                    }).ToArray());
                    break;
                case "go_back_bundle_v3_privilege_info":
                    // The privileges: the diamonds' exchange rate, the cumulative reward not reached, the monthly card not held.
                    result["privilegeMulti"] = "1";
                    result["cumulativeRewardState"] = 0;
                    result["doushenOpen"] = 0;
                    result["monthlyCardButtonState"] = 0;
                    result["monthlyCardTrailLeftTime"] = 0;
                    // The page shows the card's daily coins and diamonds beside its privilege, the card recorder.
                    JsonObject card = MonthlyCardInfo(0, userId);
                    card["otherRewards"] = new JsonArray(card["everydayRewards"][0].DeepClone(), card["immediateRewards"][0].DeepClone());
                    card["specialPrivileges"] = new JsonArray(new JsonObject { ["itemId"] = "item:cardRecorder", ["count"] = 30, ["desc"] = "card recorder", ["pic"] = "" });
                    result["monthlyCardInfo"] = card;
                    break;
                case "go_back_bundle_v2_task_info":
                case "go_back_bundle_v3_task_info":
                    // The week's daily tasks, a hand a day (its experience GoBackTaskExp), and the experience's chests;
                    // the hands are not counted here, so none is done and no chest reached.
                    result["currentExp"] = 0;
                    result["dailyTasks"] = new JsonArray(Enumerable.Range(1, GoBackDays).Select(day => (JsonNode)new JsonArray(new JsonObject
                    {
                        ["taskId"] = day, ["subTaskId"] = 1, ["desc"] = "Play a hand", ["state"] = 2, ["expCount"] = GoBackTaskExp, ["progress"] = 0,
                        ["totalProgress"] = 1, ["todo"] = "eventA",
                    })).ToArray());
                    result["expRewards"] = new JsonArray(new[] { 1, 3, GoBackDays }.Select(days => (JsonNode)new JsonObject
                    {
                        ["exp"] = days * GoBackTaskExp, ["rewards"] = new JsonArray(GoBackReward("user:chip", GoBackDayCoins * days)),
                    }).ToArray());
                    result["expRewardsState"] = new JsonArray(0, 0, 0);
                    break;
                case "go_back_bundle_v2_login_reward":
                    result["currentDays"] = GoBackCurrentDay;
                    result["extraUnlocked"] = 0;
                    result["extraUnlockProduct"] = GoBackUnlock.id;
                    result["extraUnlockPrice"] = GoBackUnlock.price;
                    result["extraUnlockProductName"] = "extra rewards";
                    result["extraUnlockDiscount"] = 100;
                    result["loginRewards"] = new JsonArray(Enumerable.Range(1, GoBackDays).Select(day => (JsonNode)new JsonObject
                    {
                        ["freeRewards"] = new JsonArray(GoBackReward("user:chip", GoBackDayCoins * day), GoBackReward("user:chip", GoBackDayCoins * day)),
                        ["extraRewards"] = new JsonArray(GoBackReward("user:chip", 2 * GoBackDayCoins * day), GoBackReward("user:chip", 2 * GoBackDayCoins * day)),
                    }).ToArray());
                    result["rewardsGot"] = new JsonArray(Enumerable.Range(1, GoBackDays).Select(day => (JsonNode)new JsonArray(taken.Contains(day) ? 1 : 0, 0)).ToArray());
                    break;
                case "go_back_bundle_v3_login_reward":
                    result["currentDays"] = GoBackCurrentDay;
                    result["extraUnlocked"] = 0;
                    result["loginRewards"] = new JsonArray(Enumerable.Range(1, GoBackDays).Select(day => (JsonNode)new JsonObject
                    {
                        ["itemId"] = "user:chip", ["count"] = GoBackDayCoins * day, ["desc"] = $"{GoBackDayCoins * day} coins", ["pic"] = "", ["isSpecial"] = day == GoBackDays ? 1 : 0,
                        ["status"] = taken.Contains(day) ? 2 : day <= GoBackCurrentDay ? 1 : 0,
                    }).ToArray());
                    result["rewardsGot"] = new JsonArray();
                    break;
                case "go_back_bundle_v3_login_reward_get":
                    int newDay = (int?)parameters?["day"] ?? 0;
                    bool paid = newDay >= 1 && newDay <= GoBackCurrentDay && taken.Add(newDay);
                    if (paid)
                        player.chip += GoBackDayCoins * newDay;
                    result["isOk"] = paid ? 1 : 0;
                    result["tip"] = paid ? "" : newDay > GoBackCurrentDay ? GoBackNotReached : GoBackTaken;
                    result["rewards"] = new JsonArray(paid ? new JsonNode[] { GoBackReward("user:chip", GoBackDayCoins * newDay) } : new JsonNode[0]);
                    if (paid)
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    break;
                case "go_back_bundle_v2_login_reward_get":
                case "go_back_bundle_v2_login_reward_get_all":
                    bool all = action.EndsWith("_all");
                    int asked = (int?)parameters?["day"] ?? 0;
                    bool locked = !all && (int?)parameters?["rewardType"] == 1;
                    var days = Enumerable.Range(1, GoBackCurrentDay).Where(day => (all || day == asked + 1) && !locked && !taken.Contains(day)).ToList();
                    long coins = days.Sum(day => 2 * GoBackDayCoins * day);
                    taken.UnionWith(days);
                    player.chip += coins;
                    result["isOk"] = days.Count > 0 ? 1 : 0;
                    result["tip"] = days.Count > 0 ? "" : locked ? GoBackLocked : asked + 1 > GoBackCurrentDay ? GoBackNotReached : GoBackTaken;
                    result["rewards"] = new JsonArray(days.Select(day => (JsonNode)GoBackReward("user:chip", 2 * GoBackDayCoins * day)).ToArray());
                    if (days.Count > 0)
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    break;
            }
        }
    }
}
