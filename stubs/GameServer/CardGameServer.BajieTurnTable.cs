// Plain stand-in for the game server's Bajie wheel, an event of the seasonal collection (dizhu "acBaJieZP",
// "acPlayBaJieZP"), a part of CardGameServer. The wheel's twelve cells hold coin prizes (BajieGrids); its top prize, the
// Bajie role, is not won here. Each player holds BajieRaffleCoins raffle coin, for this wheel and the four-beasts wheel
// (more are bought through billing, which answers unpaid). A single or continuous draw that the player's coins allow
// uses one, picks a cell at random and pays its coins, with no collection event; without a coin the draw is refused
// (code 2: the client offers the coins' pack) and nothing is picked. A stop ends a continuous run with nothing more.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int BajieRaffleCoins = 1;
        public static readonly long[] BajieGrids = { 100, 200, 300, 500, 800, 1000, 1500, 2000, 3000, 5000, 8000, 10000 };

        /// <summary>Each player's raffle coins left, by user id.</summary>
        private readonly Dictionary<int, int> raffleCoins = new Dictionary<int, int>();

        /// <summary>The player's raffle coins left.</summary>
        private int RaffleCoins(int userId)
        {
            lock (raffleCoins)
            {
                if (!raffleCoins.TryGetValue(userId, out int coins))
                    raffleCoins[userId] = coins = BajieRaffleCoins;
                return coins;
            }
        }

        private static bool IsBajieRequest(string cmd, string action) => cmd == "dizhu" && (action == "acBaJieZP" || action == "acPlayBaJieZP");

        private static JsonObject BajieGrid(int cell) => new JsonObject { ["itemId"] = "user:chip", ["count"] = BajieGrids[cell], ["levelType"] = 1 };

        private void AnswerBajie(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            int coins = RaffleCoins(userId);
            result["code"] = 0;
            result["errMsg"] = "";
            result["collectState"] = new JsonArray(0, 0, 0);
            if (action == "acBaJieZP")
            {
                result["endTime"] = 7 * 24 * 3600;
                result["supreme"] = "bajie";
                result["supremeChips"] = new JsonObject { ["itemId"] = "user:chip", ["count"] = 100000, ["levelType"] = 3 };
                result["supremeHasGot"] = 0;
                result["vipK"] = new JsonArray(Enumerable.Range(0, PrivilegeLevels).Select(l => (JsonNode)(l * 10)).ToArray());
                result["productInfo"] = new JsonObject
                {
                    ["productId"] = "raffle_coin_10", ["name"] = "10 raffle coins", ["price"] = 6, ["pic"] = "", ["buyType"] = "today",
                    ["buyLimit"] = 10, ["remain"] = 10, ["items"] = new JsonArray(new JsonObject { ["itemId"] = "item:raffleCoin", ["count"] = 10 },
                        new JsonObject { ["itemId"] = "acBattlePass:exp", ["count"] = 10 }),
                };
                result["grids"] = new JsonArray(Enumerable.Range(0, BajieGrids.Length).Select(c => (JsonNode)BajieGrid(c)).ToArray());
                return;
            }
            string method = (string)parameters?["method"] ?? "single";
            result["method"] = method;
            result["newCollect"] = -1;
            result["needStop"] = 0;
            result["stopReason"] = 0;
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
            int cell;
            lock (turnplateRandom)
                cell = turnplateRandom.Next(BajieGrids.Length);
            lock (raffleCoins)
                raffleCoins[userId] = --coins;
            player.chip += BajieGrids[cell];
            result["raffleCoinCount"] = coins;
            result["rewardIndex"] = cell;
            result["needStop"] = method == "continuous" && coins == 0 ? 1 : 0;
            result["reward"] = new JsonArray(BajieGrid(cell));
            Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
        }
    }
}
