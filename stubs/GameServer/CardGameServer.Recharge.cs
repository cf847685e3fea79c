// Plain stand-in for the game server's recharge rewards (dizhu "accumulatePayInfo", "accumulatePayRewards",
// "infiniteSurpriseBundleInfo", "infiniteSurpriseBundleReward", "cumulative_recharge_list_info",
// "cumulative_recharge_gift_box_info", "cumulative_recharge_get_free", "cumulative_recharge_draw_reward"), a part of CardGameServer. The accumulated-pay event's
// tiers (AccumulatePayTiers) are reached by the yuan a player has paid, none as the billing service answers unpaid: a
// tier's reward is paid once on a tier reached, a tier not reached or taken is refused with the server's word. The
// surprise bundle is a row of rewards taken in turn, the first free and each later one for SurpriseDiamonds diamonds,
// each giving its coins (SurpriseCoins) and a step of the bundle's progress, its stage reward at SurpriseStage steps:
// the free one is paid once, a later one is refused (SurpriseNoDiamonds) as the player holds no diamonds. The cumulative
// recharge's gift boxes (RechargeBoxes) each show a pool of RechargePoolCoins prizes, drawn on draws that recharges give
// (none: nothing is paid), so a draw is refused (RechargeNoDraw); each box's free reward (its RechargeBoxFreeCoins) is
// paid once a day, a second claim refused.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The accumulated-pay tiers: (yuan to pay, coins).</summary>
        public static readonly (int pay, long coins)[] AccumulatePayTiers = { (6, 10000), (30, 60000), (98, 200000) };
        public const string AccumulatePayNotReached = "This tier is not reached yet.", AccumulatePayTaken = "This tier's reward is taken.";

        public const int SurpriseDiamonds = 60, SurpriseStage = 5;
        public const long SurpriseCoins = 5000, SurpriseStageCoins = 50000;
        public const string SurpriseNoDiamonds = "Not enough diamonds.";

        /// <summary>The cumulative recharge's gift boxes: (id, free coins a day), and the coins of a box's pool prizes.</summary>
        public static readonly (string id, long freeCoins)[] RechargeBoxes = { ("low", 1000), ("high", 2000), ("very_high", 5000) };
        public static readonly long[] RechargePoolCoins = { 10000, 20000, 50000, 100000 };
        public const string RechargeNoDraw = "No draw left: recharge for more.";

        private readonly Dictionary<int, HashSet<string>> rechargeFreeTaken = new Dictionary<int, HashSet<string>>();

        private readonly Dictionary<int, HashSet<int>> accumulatePayTaken = new Dictionary<int, HashSet<int>>();
        private readonly Dictionary<int, int> surpriseTaken = new Dictionary<int, int>();

        private static bool IsRechargeRequest(string cmd, string action)
            => cmd == "dizhu" && (action.StartsWith("accumulatePay") || action.StartsWith("infiniteSurpriseBundle") || action.StartsWith("cumulative_recharge_"));

        private static JsonObject SurpriseReward(int index) => new JsonObject
        {
            ["diamondPrice"] = index == 0 ? 0 : SurpriseDiamonds, ["progressTarget"] = SurpriseStage,
            ["contents"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = SurpriseCoins }, new JsonObject { ["itemId"] = "isb:progress", ["count"] = 1 }),
        };

        private static void SurpriseRow(JsonObject result, int taken)
        {
            result["progress"] = taken % SurpriseStage;
            result["normalRewards"] = new JsonArray(Enumerable.Range(taken, 4).Select(i => (JsonNode)SurpriseReward(i)).ToArray());
            result["stageRewards"] = new JsonObject
            {
                ["diamondPrice"] = 0, ["progressTarget"] = SurpriseStage,
                ["contents"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = SurpriseStageCoins }),
            };
        }

        private static JsonArray RechargeFreeReward(int box) => new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = RechargeBoxes[box].freeCoins });

        private void AnswerRecharge(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            HashSet<int> tiersTaken = CardsOf(accumulatePayTaken, userId);
            int taken;
            lock (surpriseTaken) taken = surpriseTaken.GetValueOrDefault(userId);
            const int paid = 0;
            result["errMsg"] = "";
            HashSet<string> freeTaken;
            lock (rechargeFreeTaken)
                if (!rechargeFreeTaken.TryGetValue(userId, out freeTaken))
                    rechargeFreeTaken[userId] = freeTaken = new HashSet<string>();
            string box = (string)parameters?["giftBoxId"] ?? "";
            int boxIndex = System.Array.FindIndex(RechargeBoxes, b => b.id == box);
            switch (action)
            {
                case "cumulative_recharge_list_info":
                    result["isOk"] = 1;
                    result["tip"] = "";
                    result["showGiftBox"] = RechargeBoxes[0].id;
                    result["giftBoxes"] = new JsonArray(RechargeBoxes.Select(b => (JsonNode)new JsonObject { ["id"] = b.id, ["desc"] = b.id, ["redPoint"] = !freeTaken.Contains(b.id) }).ToArray());
                    break;
                case "cumulative_recharge_gift_box_info":
                    result["isOk"] = boxIndex >= 0 ? 1 : 0;
                    result["tip"] = "";
                    result["giftBoxId"] = box;
                    result["poolRewards"] = new JsonArray(RechargePoolCoins.Select((c, i) => (JsonNode)new JsonObject
                    {
                        ["itemId"] = "user:chip", ["count"] = c, ["bigReward"] = i == RechargePoolCoins.Length - 1 ? 1 : 0, ["desc"] = $"{c} coins", ["name"] = "coins",
                    }).ToArray());
                    result["bigReward"] = new JsonObject { ["itemId"] = "user:chip", ["count"] = RechargePoolCoins[^1], ["name"] = "coins", ["desc"] = "", ["owned"] = false, ["previewType"] = 0 };
                    result["drawCount"] = 0;
                    result["drawChanceCanGet"] = false;
                    result["tipText"] = "";
                    result["resetState"] = 0;
                    result["exchangeShopRedPoint"] = false;
                    result["freeRewardsRedPoint"] = !freeTaken.Contains(box);
                    result["freeRewards"] = boxIndex >= 0 ? RechargeFreeReward(boxIndex) : new JsonArray();
                    break;
                case "cumulative_recharge_get_free":
                    bool free = boxIndex >= 0 && freeTaken.Add(box);
                    if (free)
                        player.chip += RechargeBoxes[boxIndex].freeCoins;
                    result["isOk"] = free ? 1 : 0;
                    result["tip"] = "";
                    result["giftBoxId"] = box;
                    result["freeRewards"] = free ? RechargeFreeReward(boxIndex) : new JsonArray();
                    if (free)
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    break;
                case "cumulative_recharge_draw_reward":
                    result["isOk"] = 0;
                    result["tip"] = RechargeNoDraw;
                    result["giftBoxId"] = box;
                    break;
                case "accumulatePayInfo":
                    result["nowPay"] = paid;
                    result["totalValue"] = AccumulatePayTiers.Sum(t => t.coins);
                    result["rewardDesc1"] = "";
                    result["rewardDesc2"] = "";
                    result["rewardsInfo"] = new JsonArray(AccumulatePayTiers.Select((t, i) => (JsonNode)new JsonObject
                    {
                        ["id"] = i + 1, ["needPay"] = t.pay, ["state"] = tiersTaken.Contains(i + 1) ? 2 : paid >= t.pay ? 1 : 0, ["rewards"] = Coins(t.coins),
                    }).ToArray());
                    break;
                case "accumulatePayRewards":
                    int tier = (int?)parameters?["rewardId"] ?? 0;
                    bool reached = tier >= 1 && tier <= AccumulatePayTiers.Length && paid >= AccumulatePayTiers[tier - 1].pay;
                    bool given = reached && tiersTaken.Add(tier);
                    if (given)
                        player.chip += AccumulatePayTiers[tier - 1].coins;
                    result["rewardId"] = tier;
                    result["nextId"] = tier + 1;
                    result["rewards"] = given ? Coins(AccumulatePayTiers[tier - 1].coins) : new JsonArray();
                    result["errMsg"] = given ? "" : reached ? AccumulatePayTaken : AccumulatePayNotReached;
                    break;
                case "infiniteSurpriseBundleInfo":
                    result["leftTime"] = GiftPackSeconds;
                    result["showType"] = 0;
                    SurpriseRow(result, taken);
                    break;
                case "infiniteSurpriseBundleReward":
                    if (taken > 0)
                    {
                        result["errMsg"] = SurpriseNoDiamonds;
                        break;
                    }
                    lock (surpriseTaken) surpriseTaken[userId] = ++taken;
                    player.chip += SurpriseCoins;
                    result["receiveNormalRewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = SurpriseCoins });
                    result["receiveStageRewards"] = new JsonArray();
                    SurpriseRow(result, taken);
                    Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    break;
            }
        }
    }
}
