// Plain stand-in for the game server's store (store_config, store, product and the payment's real-name check), a part
// of CardGameServer. Its catalogue has three tabs: diamond packs bought with money ("diamond", buy_type direct), coin
// packs bought with diamonds ("diamond2coin", buy_type exchange) and diamond packs bought with gems ("gem2diamond").
// A query for the ways to pay a diamond shortfall names the smallest diamond pack that covers it, with the request's
// exchange info; a product check lets a catalogue product (or the first-charge gift, CardGameServer.GiftPack.cs) be
// bought and refuses any other; a product's info names the dragon palace supply's unlock (CardGameServer.
// DragonPalaceSupply.cs), which the check lets be bought too, as the no-lose pack (CardGameServer.Mianshu.cs); the real-name check lets the payment go on. The payment
// itself is the billing service's, which answers unpaid.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The diamond packs: (product id, diamonds, price in yuan).</summary>
        public static readonly (string id, int diamonds, int price)[] DiamondPacks = { ("TY9999D0000601", 60, 6), ("TY9999D0003001", 300, 30), ("TY9999D0010001", 1000, 98) };

        /// <summary>The coin packs: (product id, coins, price in diamonds).</summary>
        public static readonly (string id, int coins, int price)[] CoinPacks = { ("TY9999C0010001", 10000, 10), ("TY9999C0100001", 100000, 98) };

        /// <summary>The gem packs: (product id, diamonds, price in gems, bonus in percent).</summary>
        public static readonly (string id, int diamonds, int price, int bonus)[] GemPacks = { ("TY9999R0000601", 60, 50, 20), ("TY9999R0003001", 300, 200, 50) };

        private static bool IsStoreRequest(string cmd, string action)
            => cmd == "store_config" || cmd == "store" || cmd == "product" || (cmd == "dizhu" && action == "verifySystem_info");

        private static JsonObject DiamondPack((string id, int diamonds, int price) pack) => new JsonObject
        {
            ["id"] = pack.id, ["name"] = $"{pack.diamonds} diamonds", ["price"] = pack.price.ToString(), ["price_diamond"] = pack.diamonds.ToString(),
            ["desc"] = "", ["pic"] = "", ["buy_type"] = "direct", ["count"] = pack.diamonds, ["firstDouble"] = 0,
        };

        private static JsonObject CoinPack((string id, int coins, int price) pack) => new JsonObject
        {
            ["id"] = pack.id, ["name"] = $"{pack.coins} coins", ["price"] = pack.price.ToString(), ["price_diamond"] = pack.price.ToString(),
            ["desc"] = "", ["pic"] = "", ["buy_type"] = "exchange", ["count"] = pack.coins, ["firstDouble"] = 0,
            ["cost"] = new JsonObject { ["itemId"] = "user:diamond", ["count"] = pack.price, ["name"] = "diamond" },
        };

        /// <summary>Answers a store request.</summary>
        private void AnswerStore(string cmd, string action, JsonNode parameters, JsonObject result, List<JsonObject> replies)
        {
            replies.Add(new JsonObject { ["cmd"] = cmd, ["result"] = result });
            switch (action)
            {
                case "update":
                    result["tabs"] = new JsonArray(
                        new JsonObject { ["name"] = "diamond", ["subStore"] = "diamond", ["items"] = new JsonArray(DiamondPacks.Select(p => (JsonNode)DiamondPack(p)).ToArray()) },
                        new JsonObject { ["name"] = "coin", ["subStore"] = "diamond2coin", ["items"] = new JsonArray(CoinPacks.Select(p => (JsonNode)CoinPack(p)).ToArray()) },
                        new JsonObject { ["name"] = "gem", ["subStore"] = "gem2diamond", ["items"] = new JsonArray(GemPacks.Select(p => (JsonNode)new JsonObject
                        {
                            ["id"] = p.id, ["name"] = $"{p.diamonds} diamonds", ["price"] = p.price.ToString(), ["desc"] = "", ["pic"] = "", ["buy_type"] = "exchange",
                            ["count"] = p.diamonds, ["cost"] = new JsonObject { ["itemId"] = "user:gem", ["count"] = p.price, ["name"] = "gem" },
                            ["clientParams"] = new JsonObject { ["bonus"] = p.bonus },
                        }).ToArray()) });
                    break;
                case "query_pay_method":
                    long shortfall = (long?)parameters?["diamonds"] ?? 0;
                    var covering = DiamondPacks.Where(p => p.diamonds >= shortfall).ToList();
                    if (covering.Count > 0)
                        result["product"] = DiamondPack(covering[0]);
                    result["exchangeInfo"] = (string)parameters?["exchangeInfo"] ?? "";
                    break;
                case "check":
                    string productId = (string)parameters?["productId"];
                    bool onSale = DiamondPacks.Any(p => p.id == productId) || CoinPacks.Any(p => p.id == productId) || productId == FirstChargeGift.id || GiftPackOnSale(productId)
                        || productId == SupplyUnlock.id || productId == MianshuPack.id || RevivePacks.Any(p => p.id == productId);
                    result["canBuy"] = onSale;
                    result["info"] = onSale ? "" : $"{productId} is not on sale";
                    break;
                case "info":
                    // The dragon palace supply's unlock, the product the client asks about by id.
                    if ((string)parameters?["productId"] == SupplyUnlock.id)
                        result["product"] = new JsonObject
                        {
                            ["id"] = SupplyUnlock.id, ["name"] = SupplyUnlock.name, ["price"] = SupplyUnlock.price.ToString(), ["desc"] = "", ["pic"] = "", ["buy_type"] = "direct",
                        };
                    break;
                case "verifySystem_info":
                    result["code"] = 0;
                    break;
            }
        }
    }
}
