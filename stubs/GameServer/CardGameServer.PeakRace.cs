// Plain stand-in for the game server's peak race (dizhu "peakMatchInfo", its tabs' "peakMatchAnchorTodayRankList",
// "peakMatchAllAnchorList", "peakMatchSupportedAnchorList", "peakMatchTaskInfo", "peakMatchChargeInfo" and its rewards'
// "peakMatchTaskRewdRecv", "peakMatchSigninRecv"), a part of CardGameServer: the race's info, PeakRaceDays days long and
// on its first day, with each day's top streamer's avatar (none yet) and the player's gift coins (none); the streamers
// are its contestants, ranked in the order they stand (no gift sent yet, so no score), none backed by the player. The
// day's one task, opening the race, is done once the race is opened; its reward (PeakRaceTaskChips) is taken once and
// counts a day signed in; a sign-in node's reward (PeakRaceSignInChips) is taken once its days are reached. The
// recharge tasks are bought through billing, which answers unpaid: there are none. A reward taken is followed by the
// record's update (update_notify).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int PeakRaceDays = 7;
        public const long PeakRaceTaskChips = 500, PeakRaceSignInChips = 2000;

        /// <summary>The sign-in nodes: the days signed in each asks for.</summary>
        private static readonly int[] PeakRaceSignInGoals = { 3, 5, 7 };

        /// <summary>Each player's peak race record: opened today, the day's task taken, the sign-in nodes taken.</summary>
        private sealed class PeakRaceRecord
        {
            public bool opened, taskTaken;
            public int daysSignedIn;
            public readonly HashSet<int> nodesTaken = new HashSet<int>();
        }

        private readonly Dictionary<int, PeakRaceRecord> peakRace = new Dictionary<int, PeakRaceRecord>();

        private static readonly string[] PeakRaceActions =
        {
            "peakMatchInfo", "peakMatchAnchorTodayRankList", "peakMatchAllAnchorList", "peakMatchSupportedAnchorList",
            "peakMatchTaskInfo", "peakMatchChargeInfo", "peakMatchTaskRewdRecv", "peakMatchSigninRecv",
        };

        private static bool IsPeakRaceRequest(string cmd, string action) => cmd == "dizhu" && PeakRaceActions.Contains(action);

        private static JsonArray PeakRaceChips(long chips) => new JsonArray(Reward("user:chip", chips));

        /// <summary>Fills the reply to a peak race request.</summary>
        private void AnswerPeakRace(string action, JsonNode parameters, JsonObject result, int userId, Player player)
        {
            PeakRaceRecord race;
            lock (peakRace)
                if (!peakRace.TryGetValue(userId, out race)) peakRace[userId] = race = new PeakRaceRecord();
            result["isOk"] = true;
            result["errMsg"] = "";
            int page = (int?)parameters?["page"] ?? 1;
            switch (action)
            {
                case "peakMatchInfo":
                    race.opened = true;
                    result["leftTime"] = PeakRaceDays * 24 * 3600;
                    result["giftCoin"] = 0;
                    result["peakAnchorAvatarList"] = new JsonArray(Enumerable.Range(0, PeakRaceDays).Select(_ => (JsonNode)"").ToArray());
                    result["currentDay"] = 1;
                    result["isAnchor"] = LiveStreamers.Any(s => s.userId == userId);
                    result["redPoint"] = new JsonObject { ["dailyTasks"] = race.taskTaken ? 0 : 1, ["dailyChargeTasks"] = 0 };
                    break;
                case "peakMatchAnchorTodayRankList":
                    result["currentDay"] = 1;
                    result["leftTime"] = 24 * 3600;
                    result["existSupportedAnchor"] = false;
                    result["rankList"] = new JsonArray(LiveStreamers.Select((s, i) => (JsonNode)new JsonObject
                    {
                        ["user_id"] = s.userId, ["rank"] = i + 1, ["name"] = "anchor" + s.userId, ["avatar"] = "", ["score"] = 0, ["fansCount"] = 0,
                    }).ToArray());
                    result["page"] = 1;
                    result["totalPage"] = 1;
                    result["perPageCount"] = (int?)parameters?["perPageCount"] ?? LiveStreamers.Length;
                    result["rank"] = 0;
                    result["score"] = 0;
                    break;
                case "peakMatchAllAnchorList":
                case "peakMatchSupportedAnchorList":
                    result["page"] = page;
                    result["totalPage"] = 1;
                    result["perPageCount"] = (int?)parameters?["perPageCount"] ?? LiveStreamers.Length;
                    lock (villageFans)
                        result["anchorList"] = new JsonArray(action == "peakMatchSupportedAnchorList" ? new JsonNode[0] : LiveStreamers.Select((s, i) => (JsonNode)new JsonObject
                    {
                        ["id"] = s.userId, ["avatar"] = "", ["rank"] = i + 1, ["name"] = "anchor" + s.userId,
                        ["pokerUnionJoined"] = villageFans.TryGetValue(s.userId, out var fans) && fans.Contains(userId),
                    }).ToArray());
                    break;
                case "peakMatchTaskInfo":
                    result["timestamp"] = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    result["signInInfo"] = new JsonObject
                    {
                        ["progress"] = race.daysSignedIn,
                        ["nodeList"] = new JsonArray(PeakRaceSignInGoals.Select(goal => (JsonNode)new JsonObject
                        {
                            ["goal"] = goal, ["rewards"] = PeakRaceChips(PeakRaceSignInChips), ["recvStat"] = race.nodesTaken.Contains(goal) ? 1 : 0,
                        }).ToArray()),
                    };
                    result["dailyTasks"] = new JsonArray(new JsonObject
                    {
                        ["taskId"] = 1, ["subTaskId"] = 1, ["taskType"] = "daily", ["desc"] = "open the peak race", ["sortId"] = 1,
                        ["state"] = race.taskTaken ? 2 : race.opened ? 1 : 0, ["rewards"] = PeakRaceChips(PeakRaceTaskChips),
                        ["progress"] = race.opened ? 1 : 0, ["todo"] = "", ["totalProgress"] = 1,
                    });
                    break;
                case "peakMatchChargeInfo":
                    result["timestamp"] = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    result["dailyChargeTasks"] = new JsonArray();
                    break;
                case "peakMatchTaskRewdRecv":
                    result["taskId"] = (int?)parameters?["taskId"] ?? 0;
                    result["subTaskId"] = (int?)parameters?["subTaskId"] ?? 0;
                    bool ours = (int?)parameters?["taskId"] == 1 && (int?)parameters?["subTaskId"] == 1;
                    if (!ours || !race.opened || race.taskTaken)
                    {
                        result["isOk"] = false;
                        result["errMsg"] = !ours ? "no such task" : race.taskTaken ? "reward already taken" : "task not done";
                        result["rewards"] = new JsonArray();
                        break;
                    }
                    race.taskTaken = true;
                    race.daysSignedIn++;
                    player.chip += PeakRaceTaskChips;
                    Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    result["rewards"] = PeakRaceChips(PeakRaceTaskChips);
                    result["signinProgress"] = race.daysSignedIn;
                    break;
                default:
                    int day = (int?)parameters?["day"] ?? 0;
                    result["day"] = day;
                    if (!PeakRaceSignInGoals.Contains(day) || race.daysSignedIn < day || !race.nodesTaken.Add(day))
                    {
                        result["isOk"] = false;
                        result["errMsg"] = race.nodesTaken.Contains(day) ? "reward already taken" : "not signed in enough days";
                        result["rewards"] = new JsonArray();
                        break;
                    }
                    player.chip += PeakRaceSignInChips;
                    Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    result["rewards"] = PeakRaceChips(PeakRaceSignInChips);
                    break;
            }
        }
    }
}
