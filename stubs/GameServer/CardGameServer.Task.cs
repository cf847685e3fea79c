// Plain stand-in for the game server's tasks and achievements (dizhu "task_list", "achieve_info", "achieve_reward",
// "one_key_receive"), a part of CardGameServer. The task list names the achievements, with a red dot while one's
// reward waits. The achievements are worked out from the player's record: "sign in" is reached once a sign-in is
// claimed, "take a mail's attachment" once a mail's attachment is taken. An achievement shows in progress (0), its
// reward to take (1) or taken (2); each gives AchievementChips. A claim adds the chips of the achievements it takes
// to the player's record; one not reached or taken already is refused (code 1).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int AchievementChips = 500;

        /// <summary>Achievements taken, by player: the time each was taken (seconds since 1970).</summary>
        private readonly Dictionary<int, Dictionary<int, long>> achievementsTaken = new Dictionary<int, Dictionary<int, long>>();

        private static readonly string[] Achievements = { "Sign in", "Take a mail's attachment" };

        private static bool IsTaskRequest(string cmd, string action)
            => cmd == "dizhu" && (action == "task_list" || action == "achieve_info" || action == "achieve_reward" || action == "one_key_receive");

        private void AnswerTask(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            Dictionary<int, long> taken;
            lock (achievementsTaken)
                if (!achievementsTaken.TryGetValue(userId, out taken))
                    achievementsTaken[userId] = taken = new Dictionary<int, long>();
            int[] states = Enumerable.Range(1, Achievements.Length).Select(task => taken.ContainsKey(task) ? 2 : AchievementReached(task, userId) ? 1 : 0).ToArray();
            switch (action)
            {
                case "task_list":
                    result["errcode"] = 0;
                    result["errmsg"] = "";
                    result["taskList"] = new JsonArray(new JsonObject { ["typeId"] = "achievementSystem", ["desc"] = "Achievements", ["redDot"] = states.Contains(1) ? 1 : 0, ["roomId"] = 0, ["mixId"] = "" });
                    break;
                case "achieve_info":
                    result["code"] = 0;
                    result["info"] = "";
                    result["achieveCount"] = taken.Count;
                    result["achieveTaskInfo"] = new JsonArray(new JsonObject
                    {
                        ["supertaskId"] = 1,
                        ["taskInfoList"] = new JsonArray(Achievements.Select((name, i) => (JsonNode)new JsonObject
                        {
                            ["taskId"] = i + 1, ["taskType"] = "achieve", ["taskName"] = name, ["taskDesc"] = name, ["taskJump"] = "nojump", ["roomType"] = "",
                            ["state"] = states[i], ["completeTime"] = taken.TryGetValue(i + 1, out long time) ? time : 0,
                            ["progress"] = states[i] == 0 ? 0 : 1, ["taskParam"] = 1, ["reward"] = AchievementReward(1),
                        }).ToArray()),
                    });
                    result["achieveTreasureInfo"] = new JsonArray(new JsonObject { ["treasureId"] = 1, ["needCount"] = Achievements.Length, ["state"] = 0, ["reward"] = new JsonArray() });
                    break;
                default:
                    int asked = (int?)parameters?["taskId"] ?? 0;
                    List<int> claims = Enumerable.Range(1, Achievements.Length).Where(task => states[task - 1] == 1 && (action == "one_key_receive" || task == asked)).ToList();
                    claims.ForEach(task => taken[task] = DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                    player.chip += claims.Count * AchievementChips;
                    result["code"] = claims.Count > 0 ? 0 : 1;
                    result["info"] = claims.Count > 0 ? "" : asked >= 1 && asked <= Achievements.Length && states[asked - 1] == 2 ? "reward taken already" : "achievement not reached yet";
                    result["superTaskId"] = 1;
                    result["taskIdList"] = new JsonArray(claims.Select(task => (JsonNode)task).ToArray());
                    result["reward"] = claims.Count == 0 ? new JsonArray() : AchievementReward(claims.Count);
                    if (claims.Count > 0)
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    break;
            }
        }

        private bool AchievementReached(int task, int userId)
        {
            if (task == 1)
                lock (signIns)
                    return signIns.TryGetValue(userId, out SignIn signIn) && signIn.last != default;
            return WelfareTaskDone(task, userId);
        }

        /// <summary>An achievement's rewards: its score first, then its chips.</summary>
        private static JsonArray AchievementReward(int tasks)
            => new JsonArray(new JsonObject { ["itemId"] = "achieve:score", ["count"] = tasks, ["desc"] = "score", ["pic"] = "" },
                new JsonObject { ["itemId"] = "user:chip", ["count"] = tasks * AchievementChips, ["desc"] = "chips", ["pic"] = "" });
    }
}
