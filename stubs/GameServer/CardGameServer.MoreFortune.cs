// Plain stand-in for the game server's good fortune hall (dizhu "hyllMain", "hyllCheckReceive*", "hyllReceive*",
// "hyllSpeedUp", "hyllDiceEnter"), a part of CardGameServer. Its fortune wheel (CardGameServer.TurntableGame.cs, its one-off tickets), its dice (a game won rolls them: none
// here) and its two coin gifts:
// the little luck and the good luck, each MoreFortuneCoins coins, ready at the start and again MoreFortuneWait seconds
// after each receipt, for a player holding no more than MoreFortuneChipLimit coins. A check or receipt before the gift
// is ready is refused (code -1), one above the limit too (code -2), and a receipt whose coin check the player failed
// (code -3); the good luck's speed-up needs an item no player holds here, sold for diamonds (SpeedUpProduct).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const long MoreFortuneCoins = 2000, MoreFortuneChipLimit = 100000;
        public const int MoreFortuneWait = 4 * 3600;

        /// <summary>When each player's little luck (4) and good luck (3) are ready again, by user id and kind.</summary>
        private readonly Dictionary<(int, int), DateTime> fortunesReady = new Dictionary<(int, int), DateTime>();

        private static bool IsMoreFortuneRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("hyll") && !action.StartsWith("hyllTurntable") && !action.StartsWith("hyllDicePlay");

        /// <summary>The speed-up item's product, bought with diamonds (which no player holds here): one item.</summary>
        private static JsonObject SpeedUpProduct() => new JsonObject
        {
            ["buyType"] = "exchange", ["productId"] = "TY9999S0000101", ["name"] = "speed-up", ["price"] = 10,
            ["rewards"] = new JsonArray(new JsonObject { ["itemId"] = "item:speedUp", ["count"] = 1, ["desc"] = "speed-up", ["pic"] = "" }),
        };

        private int FortuneWait(int userId, int kind)
        {
            lock (fortunesReady)
                return fortunesReady.TryGetValue((userId, kind), out DateTime ready) ? Math.Max(0, (int)Math.Ceiling((ready - DateTime.UtcNow).TotalSeconds)) : 0;
        }

        private static JsonObject FortuneCoins(long count) => new JsonObject { ["itemId"] = "user:chip", ["count"] = count, ["desc"] = count + " coins", ["pic"] = "" };

        private void AnswerMoreFortune(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            int kind = action.EndsWith("Ky") ? 4 : 3;
            int wait = FortuneWait(userId, kind);
            int code = wait > 0 ? -1 : player.chip > MoreFortuneChipLimit ? -2 : 0;
            switch (action)
            {
                case "hyllDiceEnter":
                    // The dice: no roll won (a game won rolls them: none here), its double-up item none held, sold for diamonds.
                    result["buffItem"] = new JsonObject { ["itemId"] = "item:speedUp", ["count"] = 0, ["desc"] = "speed-up" };
                    result["baseRewardValue"] = MoreFortuneCoins;
                    result["productInfo"] = SpeedUpProduct();
                    result["vipBonusList"] = new JsonArray(Enumerable.Range(0, PrivilegeLevels).Select(l => (JsonNode)0).ToArray());
                    result["currentLevel"] = 0;
                    return;
                case "hyllMain":
                    result["manual"] = "";
                    result["vipText"] = "";
                    result["kyReceiveLimit"] = MoreFortuneChipLimit;
                    result["hyReceiveLimit"] = MoreFortuneChipLimit;
                    int tickets;
                    lock (fortuneWheels)
                        tickets = fortuneWheels.TryGetValue(userId, out FortuneWheel wheel) ? wheel.tickets[1] : TurntableGameTickets;
                    result["gameTickets"] = new JsonArray(new JsonObject { ["itemId"] = "item:18110", ["count"] = tickets });
                    result["vipBonusList"] = new JsonArray();
                    result["moduleList"] = new JsonArray(
                        new JsonObject { ["name"] = "Fortune wheel", ["text"] = "", ["moduleType"] = 1, ["reward"] = FortuneCoins(0), ["buffItem"] = FortuneCoins(0), ["progress"] = new JsonArray(1, 1), ["countDown"] = 0 },
                        new JsonObject { ["name"] = "Dice", ["text"] = "Win a game to roll", ["moduleType"] = 2, ["reward"] = FortuneCoins(0), ["buffItem"] = FortuneCoins(0), ["progress"] = new JsonArray(0, 1), ["countDown"] = 0 },
                        new JsonObject { ["name"] = "Good luck", ["text"] = "", ["moduleType"] = 3, ["reward"] = FortuneCoins(MoreFortuneCoins), ["buffItem"] = new JsonObject { ["itemId"] = "item:speedUp", ["count"] = 0 }, ["progress"] = new JsonArray(), ["countDown"] = FortuneWait(userId, 3), ["productInfo"] = SpeedUpProduct() },
                        new JsonObject { ["name"] = "Little luck", ["text"] = "", ["moduleType"] = 4, ["reward"] = FortuneCoins(MoreFortuneCoins), ["buffItem"] = FortuneCoins(0), ["progress"] = new JsonArray(), ["countDown"] = FortuneWait(userId, 4) });
                    break;
                case "hyllCheckReceiveKy":
                case "hyllCheckReceiveHy":
                    result["code"] = code;
                    result["countdown"] = wait;
                    break;
                case "hyllReceiveKy":
                case "hyllReceiveHy":
                    if (code == 0 && !((bool?)parameters?["passCheck"] ?? false)) code = -3;
                    if (code == 0)
                        lock (fortunesReady)
                        {
                            if (FortuneWait(userId, kind) > 0) code = -1;
                            else fortunesReady[(userId, kind)] = DateTime.UtcNow.AddSeconds(MoreFortuneWait);
                        }
                    if (code == 0)
                    {
                        player.chip += MoreFortuneCoins;
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    }
                    result["code"] = code;
                    result["countdown"] = FortuneWait(userId, kind);
                    result["reward"] = FortuneCoins(code == 0 ? MoreFortuneCoins : 0);
                    break;
                case "hyllSpeedUp":
                    result["code"] = -1;
                    break;
            }
        }
    }
}
