// Plain stand-in for the game server's dragon palace treasure hunt (act_wx "info", "store_list", "lottery_draw" with
// actId treasure), a part of CardGameServer. Its pool holds TreasurePool coins, the last its big reward, given on the
// TreasureMustHit-th draw; each player holds TreasureTickets tickets at the start (more from its supply's levels, or
// bought through billing, which answers unpaid: its store lists nothing and no free ticket). A draw the tickets cover uses
// them for that many of the pool's prizes at random, paid at once; one they do not cover is refused. Its supply and
// tasks (act_wx "battle_pass_*") are CardGameServer.DragonPalaceSupply.cs, whose levels add tickets here.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int TreasureTickets = 1, TreasureMustHit = 10;
        public static readonly long[] TreasurePool = { 500, 1000, 2000, 3000, 5000, 10000, 50000 };

        private readonly Dictionary<int, (int tickets, int hits)> treasureHunts = new Dictionary<int, (int, int)>();

        private static bool IsTreasureRequest(string cmd, string action, JsonNode parameters) => cmd == "act_wx"
            && (string)parameters?["actId"] == "treasure" && (action == "info" || action == "store_list" || action == "lottery_draw");

        private static JsonObject TreasurePrize(int index) => new JsonObject
        {
            ["itemId"] = "user:chip", ["count"] = TreasurePool[index], ["desc"] = TreasurePool[index] + " coins", ["detail"] = "", ["pic"] = "",
            ["effect"] = "", ["bigReward"] = index == TreasurePool.Length - 1 ? 1 : 0, ["special"] = 0, ["received"] = 0,
        };

        private void AnswerTreasure(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            (int tickets, int hits) hunt;
            var answer = new JsonObject { ["isOK"] = 1 };
            lock (treasureHunts)
            {
                if (!treasureHunts.TryGetValue(userId, out hunt))
                    treasureHunts[userId] = hunt = (TreasureTickets, 0);
                switch (action)
                {
                    case "info":
                        answer["leftSeconds"] = 7 * 24 * 3600;
                        answer["poolRewards"] = new JsonArray(TreasurePool.Select((_, i) => (JsonNode)TreasurePrize(i)).ToArray());
                        answer["mustHitCount"] = TreasureMustHit;
                        answer["hitCount"] = hunt.hits;
                        answer["hasBigReward"] = hunt.hits >= TreasureMustHit;
                        answer["ticketCount"] = hunt.tickets;
                        answer["openTimeDesc"] = "";
                        answer["rule"] = "";
                        break;
                    case "store_list":
                        answer["hasFree"] = false;
                        answer["storeList"] = new JsonArray();
                        break;
                    default:
                        int count = (int?)parameters?["drawCount"] ?? 1;
                        var picked = new List<int>();
                        if (count >= 1 && hunt.tickets >= count)
                        {
                            lock (turnplateRandom)
                                for (int i = 0; i < count; i++)
                                    picked.Add(++hunt.hits == TreasureMustHit ? TreasurePool.Length - 1 : turnplateRandom.Next(TreasurePool.Length - 1));
                            treasureHunts[userId] = hunt = (hunt.tickets - count, hunt.hits);
                            player.chip += picked.Sum(p => TreasurePool[p]);
                            Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                        }
                        answer["isOK"] = picked.Count > 0 ? 1 : 0;
                        answer["rewards"] = new JsonArray(picked.Select(p => (JsonNode)TreasurePrize(p)).ToArray());
                        answer["ticketCount"] = hunt.tickets;
                        answer["specialRewards"] = new JsonArray();
                        answer["hitCount"] = hunt.hits;
                        answer["mustHitCount"] = TreasureMustHit;
                        answer["isHit"] = picked.Contains(TreasurePool.Length - 1);
                        break;
                }
            }
            result["result"] = answer;
        }
    }
}
