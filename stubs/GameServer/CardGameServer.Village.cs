// Plain stand-in for the game server's streamers' villages (dizhu "getPokerUnionList", "getPokerUnionInfo",
// "getPokerUnionNews", "getSheepFoldInfo", "selectPokerUnion"), a part of CardGameServer. Each streamer of the live
// streams (LiveStreamers) has a village of its id; its fans are the players who joined it. A player joins (type 1) or
// leaves (type 2) a village; a village no streamer has is refused (code 1 with the server's word). The sheepfold has no
// sheep, no feeds and no harvests yet, and there is no news, activity or lucky bag.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The players who joined each village, by its streamer's id.</summary>
        private readonly Dictionary<int, HashSet<int>> villageFans = new Dictionary<int, HashSet<int>>();

        private static readonly string[] VillageActions = { "getPokerUnionList", "getPokerUnionInfo", "getPokerUnionNews", "getSheepFoldInfo", "selectPokerUnion" };

        private static bool IsVillageRequest(string cmd, string action) => cmd == "dizhu" && VillageActions.Contains(action);

        /// <summary>Fills the reply to a village request.</summary>
        private void AnswerVillage(string action, JsonNode parameters, JsonObject result, int userId, Player player)
        {
            int id = (int?)parameters?["id"] ?? 0;
            lock (villageFans)
            {
                long Fans(int village) => villageFans.TryGetValue(village, out var fans) ? fans.Count : 0;
                bool Joined(int village) => villageFans.TryGetValue(village, out var fans) && fans.Contains(userId);
                bool known = LiveStreamers.Any(s => s.userId == id);
                switch (action)
                {
                    case "getPokerUnionList":
                        result["help"] = "";
                        result["gold"] = player.chip;
                        result["diamond"] = 0;
                        result["list"] = new JsonArray(LiveStreamers.Select(s => (JsonNode)new JsonObject
                        {
                            ["id"] = s.userId, ["icon"] = "", ["name"] = "village" + s.userId, ["anchorName"] = "anchor" + s.userId,
                            ["fans"] = Fans(s.userId), ["prosperity"] = 0, ["redPoint"] = false, ["luckyBagRedPoint"] = false,
                            ["uiConfig"] = new JsonObject { ["bgUrl"] = "", ["fontColor"] = "" },
                        }).ToArray());
                        result["joinedIds"] = new JsonArray(LiveStreamers.Where(s => Joined(s.userId)).Select(s => (JsonNode)s.userId).ToArray());
                        break;
                    case "getPokerUnionInfo":
                        result["isAnchor"] = id == userId;
                        result["luckyBag"] = 0;
                        result["basic"] = new JsonObject
                        {
                            ["id"] = id, ["icon"] = "", ["name"] = "village" + id, ["fans"] = Fans(id), ["prosperity"] = 0,
                            ["haveJoined"] = Joined(id), ["animalType"] = "chicken",
                        };
                        result["sheepfold"] = new JsonObject { ["feedCount"] = 0, ["lotteryCount"] = 0, ["remainLottery"] = 0, ["sheepCount"] = 0, ["worth"] = 0 };
                        result["activity"] = new JsonArray();
                        break;
                    case "getPokerUnionNews":
                        result["news"] = new JsonArray();
                        break;
                    case "getSheepFoldInfo":
                        result["feedCount"] = 0;
                        result["remainLottery"] = 0;
                        result["sheepCount"] = 0;
                        result["incrGoldSheepCount"] = 0;
                        result["worth"] = 0;
                        result["fans"] = Fans(id);
                        result["prosperity"] = 0;
                        result["news"] = new JsonArray();
                        result["activity"] = new JsonArray();
                        break;
                    default:
                        int type = (int?)parameters?["type"] ?? 0;
                        result["type"] = type;
                        result["code"] = known ? 0 : 1;
                        result["tips"] = !known ? $"no village {id}" : type == 1 ? "joined village" + id : "left village" + id;
                        if (!known) break;
                        if (!villageFans.TryGetValue(id, out var joined)) villageFans[id] = joined = new HashSet<int>();
                        if (type == 1) joined.Add(userId);
                        else joined.Remove(userId);
                        break;
                }
            }
        }
    }
}
