// Plain stand-in for the game server's guide books, the newcomer's, the advanced and the excellent (dizhu
// "newcomerGuideAct*", "advancedGuideAct*", "excellentGuideAct*"), a part of CardGameServer. Each book's first day
// (GuideActDays days, the first unlocked) holds its tasks (GuideActTasks): signing in, done, and playing games (none
// here: not done). A done task's points (GuideActTaskPoints) are given once; the book's point rewards
// (GuideActRewards) each pay their coins once when the player's points reach them. A task not done or taken, and a
// point reward not reached or taken, are refused with their message. Each player's record keeps each book apart.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int GuideActDays = 7, GuideActTaskPoints = 20;
        public static readonly (string desc, bool done)[] GuideActTasks = { ("Sign in", true), ("Play 3 games", false) };
        public static readonly (long target, long coins)[] GuideActRewards = { (20, 3000), (60, 8000), (120, 20000), (200, 50000), (300, 100000) };
        public const string GuideActTaskRefused = "This task is not done or is taken.";
        public const string GuideActRewardRefused = "These points are not reached or are taken.";

        private readonly Dictionary<(int, string), GuideBook> guideBooks = new Dictionary<(int, string), GuideBook>();

        private class GuideBook
        {
            public long points;
            public readonly HashSet<int> tasksTaken = new HashSet<int>(), rewardsTaken = new HashSet<int>();
        }

        private static readonly string[] GuideActBooks = { "newcomerGuideAct", "advancedGuideAct", "excellentGuideAct" };

        private static bool IsGuideActRequest(string cmd, string action) => cmd == "dizhu" && GuideActBooks.Any(action.StartsWith);

        private static JsonObject GuideActItem(string itemId, long count) => new JsonObject { ["itemId"] = itemId, ["count"] = count, ["desc"] = "", ["pic"] = "" };

        private void AnswerGuideAct(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            string book = GuideActBooks.First(action.StartsWith);
            GuideBook record;
            lock (guideBooks)
                if (!guideBooks.TryGetValue((userId, book), out record))
                    guideBooks[(userId, book)] = record = new GuideBook();
            result["isOk"] = true;
            result["errMsg"] = "";
            var redDays = new JsonArray(Enumerable.Range(0, GuideActTasks.Length).Any(t => GuideActTasks[t].done && !record.tasksTaken.Contains(t + 1)) ? new JsonNode[] { 1 } : new JsonNode[0]);
            lock (record)
                switch (action.Substring(book.Length))
                {
                    case "Info":
                        result["points"] = record.points;
                        result["leftTime"] = 7 * 24 * 3600;
                        result["unlockedDay"] = 1;
                        result["redPointDays"] = redDays;
                        result["showType"] = "";
                        result["rewards"] = new JsonArray(GuideActRewards.Select((r, i) => (JsonNode)new JsonObject
                        {
                            ["display"] = r.coins + " coins", ["id"] = i, ["target"] = r.target, ["state"] = record.rewardsTaken.Contains(i) ? 1 : 0,
                            ["reward"] = new JsonObject { ["itemId"] = "user:chip", ["count"] = r.coins, ["kindId"] = 0, ["tabId"] = 0, ["pic"] = "", ["displayName"] = "coins", ["desc"] = "", ["textColor"] = "" },
                        }).ToArray());
                        break;
                    case "TaskInfo":
                        result["redPointDays"] = redDays;
                        result["tasks"] = new JsonArray(GuideActTasks.Select((t, i) => (JsonNode)new JsonObject
                        {
                            ["taskId"] = i + 1, ["subTaskId"] = 0, ["taskType"] = "daily", ["desc"] = t.desc, ["sortId"] = i, ["pinned"] = 0, ["todo"] = "",
                            ["state"] = record.tasksTaken.Contains(i + 1) ? 2 : t.done ? 1 : 0, ["progress"] = t.done ? 1 : 0, ["totalProgress"] = t.done ? 1 : 3,
                            ["rewards"] = new JsonArray(GuideActItem("newcomerGuide:exp", GuideActTaskPoints)),
                        }).ToArray());
                        break;
                    case "TaskSingleReward":
                        int task = (int?)parameters?["taskId"] ?? 0;
                        bool given = task >= 1 && task <= GuideActTasks.Length && GuideActTasks[task - 1].done && record.tasksTaken.Add(task);
                        if (given) record.points += GuideActTaskPoints;
                        result["isOk"] = given;
                        result["errMsg"] = given ? "" : GuideActTaskRefused;
                        result["taskId"] = task;
                        result["subTaskId"] = (int?)parameters?["subTaskId"] ?? 0;
                        result["rewards"] = given ? new JsonArray(GuideActItem("newcomerGuide:exp", GuideActTaskPoints)) : new JsonArray();
                        break;
                    case "PointReward":
                        int reward = (int?)parameters?["rewardId"] ?? -1;
                        bool paid = reward >= 0 && reward < GuideActRewards.Length && record.points >= GuideActRewards[reward].target && record.rewardsTaken.Add(reward);
                        result["isOk"] = paid;
                        result["errMsg"] = paid ? "" : GuideActRewardRefused;
                        result["rewardId"] = reward;
                        result["rewards"] = paid ? new JsonArray(GuideActItem("user:chip", GuideActRewards[reward].coins)) : new JsonArray();
                        if (paid)
                        {
                            player.chip += GuideActRewards[reward].coins;
                            Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                        }
                        break;
                }
        }
    }
}
