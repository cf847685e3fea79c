// Plain stand-in for the game server's redeem codes (act "exchange" of the code activity), a part of CardGameServer.
// Its codes are RedeemCodes, each worth coins; a player redeems each code once: the coins go to the player's record
// (status 1, the reward listed), which is sent again (user_info) after the reply; an unknown code, or one the player has redeemed already, is refused (status 0, the
// reason).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const string RedeemActivity = "activity_code_duihuanma_0201";

        /// <summary>The redeem codes and the coins each is worth.</summary>
        public readonly Dictionary<string, int> RedeemCodes = new Dictionary<string, int> { ["WELCOME"] = 1000 };

        private readonly HashSet<(int, string)> redeemed = new HashSet<(int, string)>();

        private static bool IsRedeemRequest(string cmd, string action, JsonNode parameters)
            => cmd == "act" && action == "exchange" && (string)parameters?["activityId"] == RedeemActivity;

        /// <summary>Answers a redeem code.</summary>
        private void AnswerRedeem(string cmd, JsonNode parameters, JsonObject result, int userId, Player player, List<JsonObject> replies)
        {
            replies.Add(new JsonObject { ["cmd"] = cmd, ["result"] = result });
            string code = (string)parameters?["actionParams"]?["exchangeCode"] ?? "";
            result["activityId"] = RedeemActivity;
            bool known = RedeemCodes.TryGetValue(code, out int coins);
            bool fresh;
            lock (redeemed) fresh = known && redeemed.Add((userId, code));
            result["status"] = fresh ? 1 : 0;
            result["errMsg"] = !known ? $"{code} is no redeem code" : fresh ? "" : $"{code} is redeemed already";
            result["exchangeInfo"] = new JsonArray();
            if (!fresh) return;
            player.chip += coins;
            result["exchangeInfo"].AsArray().Add(new JsonObject { ["itemId"] = "user:chip", ["count"] = coins, ["desc"] = "coins", ["pic"] = "" });
            Then(replies, "user_info", null, userId, parameters);
        }
    }
}
