// Plain stand-in for the game server's peak race (dizhu "peakMatchInfo"), a part of CardGameServer: the race's info,
// PeakRaceDays days long and on its first day, with each day's top streamer's avatar (none yet) and the player's gift
// coins (none); the streamers are its contestants; no task is done.
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int PeakRaceDays = 7;

        private static bool IsPeakRaceRequest(string cmd, string action) => cmd == "dizhu" && action == "peakMatchInfo";

        /// <summary>Fills the reply to a peak race request.</summary>
        private static void AnswerPeakRace(JsonObject result, int userId)
        {
            result["isOk"] = true;
            result["errMsg"] = "";
            result["leftTime"] = PeakRaceDays * 24 * 3600;
            result["giftCoin"] = 0;
            result["peakAnchorAvatarList"] = new JsonArray(Enumerable.Range(0, PeakRaceDays).Select(_ => (JsonNode)"").ToArray());
            result["currentDay"] = 1;
            result["isAnchor"] = LiveStreamers.Any(s => s.userId == userId);
            result["redPoint"] = new JsonObject { ["dailyTasks"] = 0, ["dailyChargeTasks"] = 0 };
        }
    }
}
