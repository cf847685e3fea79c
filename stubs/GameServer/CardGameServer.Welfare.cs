// Plain stand-in for the game server's welfare (dizhu "welfare_list", "active_tasks_*"), a part of CardGameServer.
// The welfare list names the daily sign-in and the welfare tasks. The tasks are worked out from the player's record:
// "sign in today" is done once today's sign-in is claimed, "take a mail's attachment" once a mail's attachment is
// taken. A task shows in progress (0), its reward to take (1) or taken (2); each gives WelfareTaskChips. A claim of
// a done task adds its chips to the player's record; a task not done or taken already is refused with a message.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int WelfareTaskChips = 300;

        /// <summary>Welfare tasks taken, by player.</summary>
        private readonly Dictionary<int, HashSet<int>> welfareTaken = new Dictionary<int, HashSet<int>>();

        private static readonly string[] WelfareTasks = { "Sign in today", "Take a mail's attachment" };

        private static bool IsWelfareRequest(string cmd, string action)
            => cmd == "dizhu" && (action == "welfare_list" || action.StartsWith("active_tasks_"));

        private void AnswerWelfare(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            HashSet<int> taken;
            lock (welfareTaken)
                if (!welfareTaken.TryGetValue(userId, out taken))
                    welfareTaken[userId] = taken = new HashSet<int>();
            int[] states = Enumerable.Range(1, WelfareTasks.Length).Select(task => taken.Contains(task) ? 2 : WelfareTaskDone(task, userId) ? 1 : 0).ToArray();
            switch (action)
            {
                case "welfare_list":
                    lock (signIns)
                        result["welfareList"] = new JsonArray(
                            new JsonObject { ["typeId"] = "signIn", ["pic"] = "", ["tips"] = "", ["count"] = 0, ["countDown"] = 0, ["state"] = signIns.TryGetValue(userId, out SignIn signIn) && signIn.last == DateTime.Today ? 0 : 1 },
                            new JsonObject { ["typeId"] = "activeTask", ["pic"] = "", ["tips"] = "", ["count"] = 0, ["countDown"] = 0, ["state"] = states.Contains(1) ? 1 : 0 },
                            ReliefEntry(player, userId));
                    break;
                case "active_tasks_list":
                    result["isOk"] = 1;
                    result["errMsg"] = "";
                    result["taskList"] = new JsonArray(WelfareTasks.Select((desc, i) => (JsonNode)new JsonObject
                    {
                        ["taskId"] = i + 1, ["subTaskId"] = 0, ["sortId"] = i, ["taskType"] = "daily", ["desc"] = desc, ["todo"] = "",
                        ["state"] = states[i], ["progress"] = states[i] == 0 ? 0 : 1, ["totalProgress"] = 1,
                        ["rewards"] = WelfareReward(1),
                    }).ToArray());
                    break;
                case "active_tasks_reward":
                case "active_tasks_all_reward":
                    int asked = (int?)parameters?["taskId"] ?? 0;
                    List<int> claims = Enumerable.Range(1, WelfareTasks.Length).Where(task => states[task - 1] == 1 && (action == "active_tasks_all_reward" || task == asked)).ToList();
                    claims.ForEach(task => taken.Add(task));
                    player.chip += claims.Count * WelfareTaskChips;
                    result["isOk"] = claims.Count > 0 ? 1 : 0;
                    result["errMsg"] = claims.Count > 0 ? "" : asked >= 1 && asked <= WelfareTasks.Length && states[asked - 1] == 2 ? "reward taken already" : "task not done yet";
                    result["rewards"] = WelfareReward(claims.Count);
                    if (claims.Count > 0)
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    break;
            }
        }

        private bool WelfareTaskDone(int task, int userId)
        {
            if (task == 1)
                lock (signIns)
                    return signIns.TryGetValue(userId, out SignIn signIn) && signIn.last == DateTime.Today;
            lock (mailboxes)
                return mailboxes.TryGetValue(userId, out List<Mail> mails) && mails.Any(m => m.received && m.chips > 0);
        }

        private static JsonArray WelfareReward(int tasks)
            => tasks == 0 ? new JsonArray() : new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = tasks * WelfareTaskChips, ["desc"] = "chips", ["pic"] = "" });
    }
}
