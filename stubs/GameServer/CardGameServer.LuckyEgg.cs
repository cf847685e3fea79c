// Plain stand-in for the game server's lucky eggs (dizhu "luckyEggInfo", "luckyEggRewards"), a part of CardGameServer.
// The eggs are broken with the egg pack bought (LuckyEggProduct, through billing, which answers unpaid): no player
// holds it, so the info names it unbought and a break is refused with its message.
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const string LuckyEggProduct = "lucky_egg_6";
        public const string LuckyEggUnbought = "Buy the egg pack to break an egg.";

        private static bool IsLuckyEggRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("luckyEgg");

        private static void AnswerLuckyEgg(string action, JsonNode parameters, JsonObject result)
        {
            result["isOk"] = 1;
            result["msg"] = "";
            if (action == "luckyEggInfo")
            {
                result["countdown"] = 24 * 3600;
                result["eggDesc"] = "Break one of three eggs for its coins.";
                result["haveBuy"] = false;
                result["reconnect"] = (bool?)parameters?["reconnect"] ?? false;
                result["product"] = new JsonObject
                {
                    ["name"] = "Egg pack", ["desc"] = "Coins and a hammer", ["price"] = 6, ["productId"] = LuckyEggProduct, ["remain"] = 1, ["buyLimit"] = 1,
                    ["buyType"] = "direct", ["items"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = 60000 }),
                };
                return;
            }
            result["isOk"] = 0;
            result["msg"] = LuckyEggUnbought;
            result["eggIndex"] = (int?)parameters?["eggIndex"] ?? 0;
            result["rewards"] = new JsonArray();
        }
    }
}
