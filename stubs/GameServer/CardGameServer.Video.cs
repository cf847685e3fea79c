// Plain stand-in for the game server's video collection (hall "anchor_videos_*"), a part of CardGameServer. It holds
// the recorded game videos that Videos lists, by category; the collection lists them all, the lobby's and the game
// win's video is the first. The addresses name the video files; nothing is streamed here.
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The videos by category: (category, name, play mode, room).</summary>
        public static readonly (string category, string name, string playName, int roomId)[] Videos =
        {
            ("Highlights", "Spring in one hand", "Classic", 601), ("Highlights", "Four twos", "Classic", 601), ("Bombs", "Five jokers", "Bomb", 0),
        };

        private static bool IsVideoRequest(string cmd, string action) => cmd == "hall" && action.StartsWith("anchor_videos_");

        private static JsonObject Video(int index) => new JsonObject
        {
            ["name"] = Videos[index].name, ["playName"] = Videos[index].playName, ["roomId"] = Videos[index].roomId,
            ["videoUrl"] = "videos/" + (index + 1) + ".mp4", ["videoPic"] = "videos/" + (index + 1) + ".png", ["videoSource"] = "videos/" + (index + 1),
            ["channelIcon"] = "", ["anchorName"] = "", ["playTimes"] = "0", ["hotNumber"] = 0, ["flag"] = "",
        };

        private static void AnswerVideo(string action, JsonObject result)
        {
            if (action == "anchor_videos_show_infos")
                result["videos"] = new JsonArray(Videos.Select((v, i) => (v.category, i)).GroupBy(v => v.category).Select(g => (JsonNode)new JsonObject
                {
                    ["title"] = g.Key, ["videosInfo"] = new JsonArray(g.Select(v => (JsonNode)Video(v.i)).ToArray()),
                }).ToArray());
            else
                result["video"] = Video(0);
        }
    }
}
