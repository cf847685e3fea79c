// Plain stand-in for the game server's play-mode challenge (dizhu "play_mode_challenge_*"), a part of CardGameServer.
// Its free gift (PlayModeChallengeGiftCoins coins) is given once a day; its games' nodes count the day's games of its
// mode (none here: not reached), so their rewards are refused, as are its quiz's (its answers are not marked here) and tasks' (it lists none). A second
// gift claim the same day is refused with its message.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const long PlayModeChallengeGiftCoins = 3000;
        public const string PlayModeChallengeGiftTaken = "Today's gift is taken: come back tomorrow.";

        private readonly HashSet<int> playModeGiftsTaken = new HashSet<int>();

        private static bool IsPlayModeChallengeRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("play_mode_challenge_");

        private static JsonArray PlayModeCoins(long count) => new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = count });

        private void AnswerPlayModeChallenge(string action, JsonObject result, Player player, int userId)
        {
            bool taken;
            lock (playModeGiftsTaken) taken = playModeGiftsTaken.Contains(userId);
            result["isOk"] = 1;
            result["tips"] = "";
            switch (action)
            {
                case "play_mode_challenge_info":
                    result["currentPlayMode"] = "123";
                    result["dailyRewards"] = taken ? 1 : 0;
                    result["dailyPlayCount"] = 0;
                    result["leftTime"] = 7 * 24 * 3600;
                    result["pinnedTab"] = 0;
                    result["period"] = 1;
                    result["endTimeStr"] = "";
                    result["redPoints"] = new JsonArray(taken ? 0 : 1, 0, 0);
                    result["dailyPlayNode"] = new JsonArray(new[] { 1, 3, 5 }.Select(n => (JsonNode)new JsonObject { ["status"] = 0, ["playCount"] = n, ["rewards"] = PlayModeCoins(1000 * n) }).ToArray());
                    break;
                case "play_mode_challenge_get_daily_rewards":
                    bool paid;
                    lock (playModeGiftsTaken) paid = playModeGiftsTaken.Add(userId);
                    result["isOk"] = paid ? 1 : 0;
                    result["tips"] = paid ? "" : PlayModeChallengeGiftTaken;
                    result["rewards"] = paid ? PlayModeCoins(PlayModeChallengeGiftCoins) : new JsonArray();
                    if (paid)
                    {
                        player.chip += PlayModeChallengeGiftCoins;
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    }
                    break;
                case "play_mode_challenge_quiz":
                    result["correctChipCount"] = 0;
                    result["quizFinished"] = 0;
                    result["quizNode"] = new JsonArray(new JsonObject { ["status"] = 0, ["correctCount"] = 3, ["rewards"] = PlayModeCoins(2000) });
                    result["quizList"] = new JsonArray(Enumerable.Range(1, 3).Select(q => (JsonNode)new JsonObject
                    {
                        ["quizId"] = q, ["status"] = 0, ["playerChoice"] = -1, ["rightChoice"] = -1, ["description"] = "Question " + q,
                        ["choices"] = new JsonArray("A", "B", "C"),
                    }).ToArray());
                    break;
                case "play_mode_challenge_task":
                    result["taskList"] = new JsonArray();
                    break;
                default:
                    // The day's games, the quiz and the tasks are not reached here: nothing is paid.
                    result["isOk"] = 0;
                    result["tips"] = "Not reached yet.";
                    result["rewards"] = new JsonArray();
                    break;
            }
        }
    }
}
