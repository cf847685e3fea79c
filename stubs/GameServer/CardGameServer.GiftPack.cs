// Plain stand-in for the game server's first-charge gift pack (dizhu "first_charge_info_v2"), a part of CardGameServer.
// The pack (FirstChargeGift) is bought for money through the billing service, which answers unpaid, so no player has
// bought it: the info offers it for its price (button state 1, buy) with its three days' rewards. The store's product
// check lets it be bought.
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The first-charge gift pack: (product id, price in yuan, name), and the coins each of its three days gives.</summary>
        public static readonly (string id, int price, string name) FirstChargeGift = ("TY9999G0000601", 6, "first charge gift");
        public static readonly long[] FirstChargeDayCoins = { 20000, 30000, 50000 };

        private static bool IsGiftPackRequest(string cmd, string action)
            => cmd == "dizhu" && action == "first_charge_info_v2";

        private void AnswerGiftPack(JsonObject result)
        {
            result["isBuy"] = false;
            result["isZhouNian"] = 0;
            result["buttonTips"] = 1;
            result["availableDay"] = 0;
            result["productId"] = FirstChargeGift.id;
            result["price"] = FirstChargeGift.price.ToString();
            result["displayName"] = FirstChargeGift.name;
            result["rewardsValue"] = FirstChargeGift.price * 10;
            result["time"] = "";
            result["rewardsInfo"] = new JsonArray(FirstChargeDayCoins.Select((coins, day) => (JsonNode)new JsonObject
            {
                ["day"] = day + 1, ["state"] = 0,
                ["rewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = coins, ["desc"] = $"{coins} coins" }),
            }).ToArray());
        }
    }
}
