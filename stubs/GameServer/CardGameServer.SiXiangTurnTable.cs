// Plain stand-in for the game server's four-beasts wheel, an event of the seasonal collection (dizhu "acSiXiangZP",
// "acPlaySiXiangZP"), a part of CardGameServer. Its plate has eight slots, two for each of the four beasts, each with
// the coins SiXiangSlotChips; the formulas (beast sets) are listed, none collected. Each player's pointer starts on
// slot 0. A draw uses one of the player's raffle coins (shared with the Bajie wheel, CardGameServer.BajieTurnTable.cs):
// the pointer moves one to eight slots at random and the slot's coins are paid; without a coin the draw is refused
// (code 2: the client offers the coins' pack). A stop ends a continuous run with nothing more.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public static readonly long[] SiXiangSlotChips = { 100, 200, 300, 500, 800, 1000, 2000, 5000 };
        private static readonly int[] SiXiangBeasts = { 0, 0, 1, 1, 2, 2, 3, 3 };
        private static readonly int[][] SiXiangFormulas = { new[] { 3, 3, 3 }, new[] { 2, 2, 2 }, new[] { 1, 1, 1 }, new[] { 0, 0, 0 }, new[] { 3, 2, 1, 0 } };

        /// <summary>Each player's pointer slot on the four-beasts plate, by user id.</summary>
        private readonly Dictionary<int, int> siXiangPointers = new Dictionary<int, int>();

        private static bool IsSiXiangRequest(string cmd, string action) => cmd == "dizhu" && (action == "acSiXiangZP" || action == "acPlaySiXiangZP");

        private static JsonArray Longs(IEnumerable<long> values) => new JsonArray(values.Select(v => (JsonNode)v).ToArray());

        private static JsonObject SiXiangFormulaState() => new JsonObject
        {
            ["rewardState"] = Numbers(SiXiangFormulas.Select(f => 0)), ["collectState"] = Numbers(SiXiangFormulas.Select(f => 0)),
        };

        private void AnswerSiXiang(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            int pointer, coins = RaffleCoins(userId);
            lock (raffleCoins)
                siXiangPointers.TryGetValue(userId, out pointer);
            result["code"] = 0;
            result["errMsg"] = "";
            if (action == "acSiXiangZP")
            {
                result["supremeItem"] = 18182;
                result["supremeHasGot"] = 0;
                result["vipK"] = Numbers(Enumerable.Range(0, PrivilegeLevels).Select(l => l * 10));
                result["supremeChips"] = 1000000;
                result["endTime"] = 7 * 24 * 3600;
                result["plateInfo"] = new JsonObject
                {
                    ["bottom"] = Numbers(SiXiangBeasts), ["bottomChips"] = Longs(SiXiangSlotChips),
                    ["cover"] = Numbers(SiXiangBeasts.Select(b => 0)), ["coverChips"] = Longs(SiXiangSlotChips.Select(c => 0L)), ["pointPos"] = pointer,
                };
                var formulas = SiXiangFormulaState();
                formulas["formulas"] = new JsonArray(SiXiangFormulas.Select(f => (JsonNode)Numbers(f)).ToArray());
                formulas["formulaReward"] = Longs(SiXiangFormulas.Select(f => 10000L * f.Length));
                result["formulaInfo"] = formulas;
                result["productInfo"] = new JsonObject
                {
                    ["productId"] = "raffle_coin_10", ["name"] = "10 raffle coins", ["price"] = 6, ["pic"] = "", ["buyType"] = "today",
                    ["buyLimit"] = 10, ["remain"] = 10, ["items"] = new JsonArray(new JsonObject { ["itemId"] = "item:raffleCoin", ["count"] = 10 },
                        new JsonObject { ["itemId"] = "acBattlePass:exp", ["count"] = 10 }),
                };
                return;
            }
            string method = (string)parameters?["method"] ?? "single";
            result["method"] = method;
            result["raffleCoinCount"] = coins;
            result["reward"] = new JsonArray();
            if (method == "stop")
                return;
            if (coins <= 0)
            {
                result["code"] = 2;
                result["errMsg"] = "Not enough raffle coins.";
                return;
            }
            int step;
            lock (turnplateRandom)
                step = 1 + turnplateRandom.Next(SiXiangBeasts.Length);
            pointer = (pointer + step) % SiXiangBeasts.Length;
            lock (raffleCoins)
            {
                raffleCoins[userId] = --coins;
                siXiangPointers[userId] = pointer;
            }
            player.chip += SiXiangSlotChips[pointer];
            result["raffleCoinCount"] = coins;
            result["reward"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = SiXiangSlotChips[pointer], ["desc"] = "coins", ["pic"] = "" });
            result["pointPos"] = pointer;
            result["holyBeast"] = SiXiangBeasts[pointer];
            result["formulaChips"] = 0;
            result["formulaIndexes"] = new JsonArray();
            result["supreme"] = 0;
            result["supremeHasGot"] = 0;
            result["plateInfo"] = new JsonObject { ["cover"] = Numbers(SiXiangBeasts.Select(b => 0)), ["pointPos"] = pointer };
            result["formulaInfo"] = SiXiangFormulaState();
            result["needStop"] = 0;
            result["stopReason"] = 0;
            Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
        }
    }
}
