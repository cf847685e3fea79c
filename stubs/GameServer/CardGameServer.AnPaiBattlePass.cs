// Plain stand-in for the game server's dark-cards game manual, a battle pass (dizhu "gameManual*"), a part of
// CardGameServer. Its period AnPaiPeriod has three passes (low, middle, high), each with AnPaiTiers tiers: a tier is
// reached at AnPaiTierGames dark-cards hands times its index (the first at none), its free reward is AnPaiTierCoins
// coins times the tier plus one; the paid rewards need the pass bought through billing, which answers unpaid: they
// stay locked. The player's level is the dark-cards hands played (none: the server deals no dark-cards table yet).
// Each player's record holds the free tiers taken, by pass; a tier's free reward is given once and only on a tier
// reached, a locked or taken one is refused (isOk 0) and gives nothing.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const string AnPaiPeriod = "240701";
        public const int AnPaiTiers = 10, AnPaiTierGames = 5;
        public const long AnPaiTierCoins = 1000;
        private static readonly string[] AnPaiPasses = { "low", "middle", "high" };

        /// <summary>Each player's free tiers taken, as "pass:tier", by user id.</summary>
        private readonly Dictionary<int, HashSet<string>> anPaiTaken = new Dictionary<int, HashSet<string>>();

        private static bool IsAnPaiRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("gameManual");

        private static JsonObject AnPaiReward(long count) => new JsonObject { ["itemId"] = "user:chip", ["count"] = count, ["desc"] = "coins", ["pic"] = "" };

        private void AnswerAnPai(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            HashSet<string> taken;
            lock (anPaiTaken)
                if (!anPaiTaken.TryGetValue(userId, out taken))
                    anPaiTaken[userId] = taken = new HashSet<string>();
            const int level = 0;
            string pass = (string)parameters?["battlePassId"] ?? "low";
            bool Reached(int tier) => tier >= 0 && tier < AnPaiTiers && tier * AnPaiTierGames <= level;
            result["isOk"] = 1;
            switch (action)
            {
                case "gameManualInfo":
                    result["periodId"] = AnPaiPeriod;
                    result["leftTime"] = 7 * 24 * 3600;
                    result["level"] = level;
                    result["showBattlePassId"] = AnPaiPasses[0];
                    result["battlePassList"] = new JsonArray(AnPaiPasses.Select((id, p) => (JsonNode)new JsonObject
                    {
                        ["name"] = id, ["battlePassId"] = id, ["paid"] = false, ["redPoint"] = 0,
                        ["product"] = new JsonObject
                        {
                            ["id"] = "game_manual_" + id, ["name"] = id, ["price"] = (6 * (p + 1)).ToString(), ["desc"] = "",
                            ["items"] = new JsonArray(AnPaiReward(10000 * (p + 1))), ["buy_type"] = "direct",
                        },
                        ["rewards"] = new JsonArray(Enumerable.Range(0, AnPaiTiers).Select(t => (JsonNode)new JsonObject
                        {
                            ["level"] = t * AnPaiTierGames,
                            ["free"] = new JsonArray(AnPaiReward(AnPaiTierCoins * (t + 1))),
                            ["pay"] = new JsonArray(AnPaiReward(AnPaiTierCoins * (t + 1) * 2), AnPaiReward(AnPaiTierCoins * (t + 1) * 3)),
                            ["recvStat"] = new JsonArray(taken.Contains(id + ":" + t) ? 1 : 0, 0),
                        }).ToArray()),
                    }).ToArray());
                    break;
                case "gameManualGetSingleReward":
                    int tier = (int?)parameters?["index"] ?? -1, column = (int?)parameters?["colIndex"] ?? -1;
                    bool given = column == 0 && AnPaiPasses.Contains(pass) && Reached(tier) && taken.Add(pass + ":" + tier);
                    if (given) player.chip += AnPaiTierCoins * (tier + 1);
                    result["isOk"] = given ? 1 : 0;
                    result["index"] = tier;
                    result["colIndex"] = column;
                    result["rewards"] = given ? new JsonArray(AnPaiReward(AnPaiTierCoins * (tier + 1))) : new JsonArray();
                    break;
                case "gameManualGetAllReward":
                    var tiers = Enumerable.Range(0, AnPaiTiers).Where(t => Reached(t) && AnPaiPasses.Contains(pass) && taken.Add(pass + ":" + t)).ToList();
                    player.chip += tiers.Sum(t => AnPaiTierCoins * (t + 1));
                    result["isOk"] = tiers.Count > 0 ? 1 : 0;
                    result["rewards"] = new JsonArray(tiers.Select(t => (JsonNode)AnPaiReward(AnPaiTierCoins * (t + 1))).ToArray());
                    break;
                case "gameManualIcon":
                    result["icon"] = 1;
                    result["redPoint"] = Enumerable.Range(0, AnPaiTiers).Any(t => Reached(t) && !taken.Contains(pass + ":" + t)) ? 1 : 0;
                    break;
            }
        }
    }
}
