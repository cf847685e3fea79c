// Plain stand-in for the game server's glory road ranking (dizhu "rich_road_v2_*"), a part of CardGameServer. Its config
// is on, with the grades RankGrades names; each player's record holds the grade and points reached (none until a game is
// won). The rank list ranks every player the server has a record of by points, then by user id, RankPageSize a page,
// and gives the asking player's own row beside the page.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The grades of the glory road, lowest first, with the points that complete each.</summary>
        public static readonly (string name, long score)[] RankGrades = { ("Bronze", 1000), ("Silver", 3000), ("Gold", 6000), ("King", 10000) };

        public const int RankPageSize = 20;

        /// <summary>Each player's glory road grade and points, by user id.</summary>
        private readonly Dictionary<int, (int grade, long score)> glory = new Dictionary<int, (int grade, long score)>();

        private static bool IsRankRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("rich_road_v2_");

        private void AnswerRank(string action, JsonNode parameters, JsonObject result, int userId)
        {
            List<JsonObject> rows;
            lock (players)
                lock (glory)
                    rows = players.Where(p => p.Key > 0)
                        .Select(p => (id: p.Key, p.Value.name, record: glory.TryGetValue(p.Key, out var g) ? g : (0, 0L)))
                        .OrderByDescending(p => p.record.Item2).ThenBy(p => p.id)
                        .Select((p, i) => new JsonObject
                        {
                            ["userId"] = p.id, ["rank"] = i + 1, ["name"] = p.name, ["avatar"] = "", ["headKindId"] = 0,
                            ["winChip"] = 0, ["grade"] = p.record.Item1, ["score"] = p.record.Item2,
                        }).ToList();
            JsonObject own = rows.FirstOrDefault(r => (int)r["userId"] == userId);
            if (action == "rich_road_v2_config")
            {
                result["enabled"] = 1;
                result["userInfo"] = own?.DeepClone();
                result["rule"] = new JsonObject
                {
                    ["basicRule"] = new JsonArray("Win games to earn points.", "Points complete a grade and open the next."),
                    ["gradesPicBaseUrl"] = "", ["gradesFloorPicBaseUrl"] = "", ["bundleBaseUrl"] = "",
                    ["grades"] = new JsonArray(RankGrades.Select(g => (JsonNode)new JsonObject
                    {
                        ["name"] = g.name, ["score"] = g.score, ["pic"] = "", ["floorPic"] = "", ["rewards"] = new JsonArray(), ["bundle"] = "",
                    }).ToArray()),
                    ["vipScore"] = new JsonArray(), ["vipScoreLimit"] = new JsonArray(),
                };
                result["rankRewardsBaseUrl"] = "";
                result["rankRewards"] = new JsonArray();
                result["tips"] = new JsonArray();
            }
            else if (action == "rich_road_v2_ranklist")
            {
                int page = System.Math.Max(1, (int?)parameters?["page"] ?? 1);
                result["page"] = page;
                result["pageCount"] = RankPageSize;
                result["totalPage"] = (rows.Count + RankPageSize - 1) / RankPageSize;
                result["ranklist"] = new JsonArray(rows.Skip((page - 1) * RankPageSize).Take(RankPageSize).Select(r => (JsonNode)r.DeepClone()).ToArray());
                result["userRankInfo"] = own?.DeepClone();
            }
        }
    }
}
