// Plain stand-in for the game server's blind boxes (decoration "tabInfo", dizhu "blindBoxInfo", "blindBoxOpen"), a part
// of CardGameServer. The decoration store has one tab, the supreme blind box (decoration tab 15). A board holds
// BlindBoxSlots boxes with BlindBoxRole on show; each player holds BlindBoxKeys key (more through billing, which answers
// unpaid). Opening a box the player's keys allow uses one key, marks the box opened and gives the coins of one of the
// board's prizes at random; one without a key, or a box opened already, is refused with the server's word.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int BlindBoxTab = 15, BlindBoxSlots = 15, BlindBoxKeys = 1;
        public const string BlindBoxRole = "item:17101";
        public static readonly long[] BlindBoxPrizes = { 1000, 2000, 5000 };

        private class BlindBoard
        {
            public int keys = BlindBoxKeys;
            public readonly List<int> opened = new List<int>();
        }

        private readonly Dictionary<int, BlindBoard> blindBoards = new Dictionary<int, BlindBoard>();

        private static bool IsBlindBoxRequest(string cmd, string action)
            => (cmd == "decoration" && action == "tabInfo") || (cmd == "dizhu" && action.StartsWith("blindBox"));

        private void AnswerBlindBox(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            BlindBoard board;
            lock (blindBoards)
                if (!blindBoards.TryGetValue(userId, out board))
                    blindBoards[userId] = board = new BlindBoard();
            string type = (string)parameters?["blindBoxType"] ?? "supreme";
            switch (action)
            {
                case "tabInfo":
                    result["tabInfo"] = new JsonArray(new JsonObject
                    {
                        ["defaultChildTabId"] = BlindBoxTab, ["tabDesc"] = "blind box", ["tipsType"] = 0, ["roleItemId"] = BlindBoxRole, ["childTabs"] = new JsonArray(),
                    }, RoleDrawTab(RolePieceTab, "role pieces"), RoleDrawTab(LegendWishTab, "legend wish"));
                    break;
                case "blindBoxInfo":
                    result["blindBoxType"] = type;
                    result["productId"] = "";
                    result["blindBoxItemCount"] = board.keys;
                    result["showRoleItemId"] = BlindBoxRole;
                    result["showRoleTips"] = "";
                    result["openIndex"] = Numbers(board.opened);
                    result["getBigRewardsNeed"] = BlindBoxSlots - board.opened.Count;
                    result["refresh"] = (bool?)parameters?["refresh"] ?? false;
                    result["rewardsPreview"] = new JsonObject
                    {
                        ["role"] = new JsonArray(),
                        ["other"] = new JsonArray(BlindBoxPrizes.Select(c => (JsonNode)new JsonObject { ["itemId"] = "user:chip", ["count"] = c, ["isHide"] = 0 }).ToArray()),
                    };
                    break;
                case "blindBoxOpen":
                    int index = (int?)parameters?["index"] ?? -1;
                    if (board.keys <= 0 || index < 0 || index >= BlindBoxSlots || board.opened.Contains(index))
                    {
                        result["errMsg"] = board.keys <= 0 ? "盲盒钥匙不足" : "盲盒已开启";
                        break;
                    }
                    board.keys--;
                    board.opened.Add(index);
                    long coins;
                    lock (turnplateRandom)
                        coins = BlindBoxPrizes[turnplateRandom.Next(BlindBoxPrizes.Length)];
                    player.chip += coins;
                    result["index"] = index;
                    result["isHide"] = 0;
                    result["rewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = coins, ["desc"] = "" });
                    result["getBigRewardsNeed"] = BlindBoxSlots - board.opened.Count;
                    Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    break;
            }
        }
    }
}
