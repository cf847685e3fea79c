// Plain stand-in for the game server's role draws in the decoration store (dizhu "rolePieceInfo", "rolePieceLottery",
// "legendWishInfo", "legendWishLottery"), a part of CardGameServer. The store's role-piece draw (decoration tab
// RolePieceTab) draws role pieces for RolePieceRole on draw coins, and the legend wish (tab LegendWishTab) draws on wish
// cards; both are bought with diamonds, which come through billing, which answers unpaid, so no player holds any: a draw
// without them is answered with the coins' pack for sale (code -1, RolePiecePack, RolePieceDayLimit a day) or refused with the server's word
// (LegendWishNoCards).
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int RolePieceTab = 22, LegendWishTab = 23;
        public const string RolePieceRole = "item:17065";
        /// <summary>The draw coins' pack: (product id, price in diamonds, coins).</summary>
        public static readonly (string id, int diamonds, int coins) RolePiecePack = ("TY9999J0000601", 60, 10);
        public const int RolePieceDayLimit = 10;
        public const string LegendWishNoCards = "No wish card left.";

        private static bool IsRoleDrawRequest(string cmd, string action)
            => cmd == "dizhu" && (action == "rolePieceInfo" || action == "rolePieceLottery" || action == "legendWishInfo" || action == "legendWishLottery");

        /// <summary>The decoration store's tabs of the role draws, after the blind box's.</summary>
        private static JsonObject RoleDrawTab(int tab, string name) => new JsonObject
        {
            ["defaultChildTabId"] = tab, ["tabDesc"] = name, ["tipsType"] = 0, ["roleItemId"] = RolePieceRole, ["childTabs"] = new JsonArray(),
        };

        private void AnswerRoleDraw(string action, JsonNode parameters, JsonObject result)
        {
            switch (action)
            {
                case "rolePieceInfo":
                    result["msg"] = "";
                    result["coinItemId"] = "item:1381";
                    result["coinItemCount"] = 0;
                    result["pieceCount"] = 0;
                    result["roleItemId"] = (string)parameters?["roleItemId"] is { Length: > 0 } role ? role : RolePieceRole;
                    result["cg"] = false;
                    result["detailRedPoint"] = false;
                    result["rewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = 10000 });
                    result["lottery"] = new JsonObject { ["low"] = 1, ["middle"] = 10, ["high"] = 50, ["lotteryCount"] = 0, ["lowFreeCountdown"] = -1, ["highTips"] = "" };
                    result["process"] = new JsonArray();
                    result["product"] = new JsonObject
                    {
                        ["productId"] = RolePiecePack.id, ["name"] = $"{RolePiecePack.coins} draw coins", ["price"] = RolePiecePack.diamonds, ["pic"] = "", ["buyType"] = "exchange",
                        ["buyLimit"] = RolePieceDayLimit, ["remain"] = RolePieceDayLimit,
                        ["items"] = new JsonArray(new JsonObject { ["itemId"] = "item:1381", ["count"] = RolePiecePack.coins }, new JsonObject { ["itemId"] = RolePieceRole, ["count"] = 1 }),
                    };
                    break;
                case "rolePieceLottery":
                    result["msg"] = "";
                    result["code"] = -1;
                    result["count"] = (int?)parameters?["count"] ?? 1;
                    result["rewards"] = new JsonArray();
                    break;
                case "legendWishInfo":
                    result["msg"] = "";
                    result["coinItemId"] = "item:1382";
                    result["coinItemCount"] = 0;
                    result["lucky"] = 0;
                    result["leftCount"] = 0;
                    result["rightCount"] = 0;
                    result["firstRewardState"] = 2;
                    result["countdown"] = 0;
                    result["wishRole"] = RolePieceRole;
                    result["wishRedPoint"] = false;
                    result["rewards"] = new JsonArray(new JsonObject { ["itemId"] = RolePieceRole, ["count"] = 1 });
                    result["product"] = new JsonObject
                    {
                        ["name"] = "wish cards", ["productId"] = "", ["remain"] = 0, ["buyType"] = "coin", ["buyLimit"] = 0, ["perBuyLimit"] = 0, ["price"] = 0, ["pic"] = "",
                        ["items"] = new JsonArray(), ["cost"] = new JsonObject { ["itemId"] = "user:chip", ["count"] = 0 },
                    };
                    break;
                case "legendWishLottery":
                    result["msg"] = LegendWishNoCards;
                    result["rewards"] = new JsonArray();
                    break;
            }
        }
    }
}
