// Plain stand-in for the game server's live streams (dizhu "getLiveInfo", "changeLiveStatus", "startLive"), a part
// of CardGameServer. It keeps the streamers (LiveStreamers: one live, one not) and each player who has gone live
// (changeLiveStatus state 1, startLive; state 0 ends it). The live info lists every streamer with their live state,
// the players live among them, and whether anyone is live. The snipers' streamer list (sniping_info) lists the same
// streamers, those live online to be sniped; a streamer's snipes (sniping_rank, sniping_weekly_rank, sniping_record) count
// none, as the server keeps no snipe's result. A snipe (a quick start naming the streamer) seats a live streamer at the
// player's table, on its second seat, and reports the match after the table (sniping_queue_result: 2 matched, 0 when the
// streamer is not live).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The streamers: user id, and whether each is live.</summary>
        public static readonly (int userId, bool live)[] LiveStreamers = { (FansMatchAnchor, true), (FansMatchAnchor + 1, false) };

        private readonly HashSet<int> livePlayers = new HashSet<int>();

        private static bool IsLiveRequest(string cmd, string action)
            => cmd == "dizhu" && (action == "getLiveInfo" || action == "changeLiveStatus" || action == "startLive" || action == "sniping_info"
                || action == "sniping_rank" || action == "sniping_weekly_rank" || action == "sniping_record");

        /// <summary>Fills the reply to a live-stream request.</summary>
        private JsonObject AnswerLive(string action, JsonNode parameters, JsonObject result, int userId)
        {
            if (action == "sniping_info")
            {
                result["isStreamer"] = LiveStreamers.Any(s => s.userId == userId);
                result["streamerList"] = new JsonArray(LiveStreamers.Select((s, i) => (JsonNode)new JsonObject
                {
                    ["sortId"] = i, ["streamerId"] = s.userId, ["name"] = "anchor" + s.userId, ["avatar"] = "", ["streamerImage"] = "",
                    ["lostChip"] = 0, ["lastRoom"] = "", ["snipingFlag"] = s.live, ["isOnline"] = s.live, ["isInPeriod"] = true,
                    ["minCoin"] = 0, ["maxCoin"] = 0, ["startTime"] = 0, ["endTime"] = 0, ["playMode"] = "123",
                }).ToArray());
                return result;
            }
            if (action == "sniping_rank" || action == "sniping_weekly_rank")
            {
                // A streamer's snipes, the day's or the week's: the server keeps no snipe's result, so none are counted.
                int streamerId = (int?)parameters?["streamerId"] ?? 0;
                result["total"] = 0;
                result["failed"] = 0;
                result["name"] = "anchor" + streamerId;
                result["avatar"] = "";
                result["rankList"] = new JsonArray();
                result["playerData"] = new JsonObject { ["userId"] = userId, ["snipingCount"] = 0, ["winChip"] = 0, ["name"] = "player" + userId, ["avatar"] = "", ["rank"] = 0 };
                return result;
            }
            if (action == "sniping_record")
            {
                result["record"] = new JsonArray();
                return result;
            }
            lock (livePlayers)
            {
                if (action == "startLive" || (action == "changeLiveStatus" && (int?)parameters?["state"] == 1)) livePlayers.Add(userId);
                else if (action == "changeLiveStatus") livePlayers.Remove(userId);
                var live = LiveStreamers.Concat(livePlayers.Select(id => (userId: id, live: true))).ToList();
                result["isLiving"] = live.Any(s => s.live);
                result["liveInfo"] = new JsonArray(live.Select(s => (JsonNode)new JsonObject
                {
                    ["userId"] = s.userId, ["name"] = "anchor" + s.userId, ["purl"] = "", ["state"] = s.live ? 1 : 0, ["cover"] = "", ["liveUrl"] = "",
                }).ToArray());
            }
            return result;
        }

        /// <summary>A snipe at a quick start's table: the streamer named takes the second seat when live; null for no snipe.</summary>
        private static JsonObject Snipe(Table table, JsonNode parameters)
        {
            int streamerId = (int?)parameters?["streamerId"] ?? 0;
            if (streamerId == 0) return null;
            bool live = LiveStreamers.Any(s => s.userId == streamerId && s.live);
            if (live)
            {
                table.uids[2] = streamerId;
                table.names[2] = "anchor" + streamerId;
            }
            return Message("dizhu", "sniping_queue_result", new JsonObject
            {
                ["result"] = live ? 2 : 0, ["streamerId"] = streamerId, ["name"] = "anchor" + streamerId, ["avatar"] = "",
            });
        }
    }
}
