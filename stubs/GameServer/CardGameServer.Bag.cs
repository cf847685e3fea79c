// Plain stand-in for the game server's bag and decorations (item "tabInfo", "open", decoration "oneKindItemInfo",
// "wear", "all_wear"), a part of CardGameServer. The bag has two tabs, the head frames (decoration tab 3) and the props
// (tab 100). Each player owns the head frames of OwnedHeadFrames, none worn at first, the avatars of OwnedAvatars
// (tab 8), the first worn at first (AvatarOnSale is on sale for star beans), and StartingBoxes lucky boxes. Wearing a decoration the player owns wears it alone
// in its tab (errorCode 0) and sends the tab's items again after the reply, as the bag shows them; wearing one the
// player does not own is refused (errorCode 1, the reason); the star beans' rules (decoration "starBeanRules") are
// StarBeanRules. Opening a box the player holds (item "open" of its id)
// takes one from the bag and gives its coins to the player's record: the rewards are shown (show_box_rewards), the
// props tab and the record sent again; a box the player does not hold gives nothing. The hall's red points (hall
// "query_red_point_state") report the decorations' when asked: nothing new to claim.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int HeadFrameTab = 3, AvatarTab = 8;

        /// <summary>The head frames each player owns: (item id, kind id, name).</summary>
        public static readonly (long id, int kindId, string name)[] OwnedHeadFrames = { (1, 30001, "gold frame"), (2, 30002, "jade frame") };

        /// <summary>The avatars each player owns: (item id, kind id, name).</summary>
        public static readonly (long id, int kindId, string name)[] OwnedAvatars = { (21, 80001, "sun"), (22, 80002, "moon") };

        /// <summary>The avatar on sale for star beans (the exchange coupons): (product id, kind id, name, price).</summary>
        public static readonly (string id, int kindId, string name, int stars) AvatarOnSale = ("TY9999H0080003", 80003, "star", 100);

        /// <summary>The decorations on sale in a tab (decoration "oneKindProductInfo"): the avatar on sale.</summary>
        private static JsonArray Products(int tab) => tab != AvatarTab ? new JsonArray() : new JsonArray(new JsonObject
        {
            ["productId"] = AvatarOnSale.id, ["kindId"] = AvatarOnSale.kindId, ["tabId"] = tab, ["displayName"] = AvatarOnSale.name, ["desc"] = "",
            ["pic"] = "", ["units"] = "", ["buyType"] = "exchange", ["cost"] = new JsonObject { ["itemId"] = "user:glory", ["count"] = AvatarOnSale.stars },
        });

        /// <summary>The item each player wears in a tab.</summary>
        private readonly Dictionary<(int userId, int tab), long> wornDecorations = new Dictionary<(int, int), long>();

        public const int PropTab = 100;

        public const string StarBeanRules = "Star beans are exchange coupons: the star shop's goods are bought with them.";

        /// <summary>The lucky box (item id, kind id, name), how many each player starts with, and the coins one gives.</summary>
        public static readonly (long id, int kindId, string name) LuckyBox = (11, 13652, "lucky box");
        public const int StartingBoxes = 2, BoxCoins = 500;

        private readonly Dictionary<int, int> boxesOpened = new Dictionary<int, int>();

        private static bool IsBagRequest(string cmd, string action)
            => (cmd == "item" && (action == "tabInfo" || action == "open")) || (cmd == "hall" && action == "query_red_point_state") || (cmd == "decoration" && (action == "oneKindItemInfo" || action == "wear" || action == "all_wear" || action == "starBeanRules"));

        /// <summary>The decorations a player owns in a tab.</summary>
        private static (long id, int kindId, string name)[] Owned(int tab)
            => tab == HeadFrameTab ? OwnedHeadFrames : tab == AvatarTab ? OwnedAvatars : new (long, int, string)[0];

        private long Worn(int userId, int tab)
        {
            lock (wornDecorations)
                return wornDecorations.TryGetValue((userId, tab), out long id) ? id : tab == AvatarTab ? OwnedAvatars[0].id : 0;
        }

        private static JsonObject Decoration((long id, int kindId, string name) item, int tab, long worn) => new JsonObject
        {
            ["id"] = item.id, ["kindId"] = item.kindId, ["tabId"] = tab, ["displayName"] = item.name, ["desc"] = "",
            ["pic"] = "", ["units"] = "", ["count"] = 1, ["own"] = 1, ["isWore"] = worn == item.id ? 1 : 0,
        };

        /// <summary>Answers a bag or decoration request.</summary>
        private void AnswerBag(string cmd, string action, JsonNode parameters, JsonObject result, int userId, Player player, List<JsonObject> replies)
        {
            replies.Add(new JsonObject { ["cmd"] = cmd, ["result"] = result });
            int boxes;
            lock (boxesOpened) boxes = StartingBoxes - boxesOpened.GetValueOrDefault(userId);
            switch (action)
            {
                case "query_red_point_state":
                    // The decorations' red point, and the lucky wheel's where it is asked too (CardGameServer.Turntable.cs).
                    result["states"] = new JsonArray(parameters?["redPoints"]?.AsArray().Where(k => (string)k == "decoration" || (string)k == "turnplate" || (string)k == "infiniteCoin")
                        .Select(k => (string)k == "turnplate" ? TurnplateRedPoint(userId) : (string)k == "infiniteCoin" ? InfiniteCoinRedPoint()
                            : (JsonNode)new JsonObject { ["key"] = "decoration", ["count"] = 0, ["end"] = 0, ["info"] = new JsonArray() }).ToArray() ?? new JsonNode[0]);
                    result["drawerRedPoint"] = new JsonArray();
                    break;
                case "starBeanRules":
                    // The star beans' rules, which the bag's exchange shows.
                    result["rules"] = new JsonObject { ["title"] = "Star beans", ["msg"] = StarBeanRules };
                    break;
                case "tabInfo":
                    result["tabInfo"] = new JsonArray(new JsonObject
                    {
                        ["defaultChildTabId"] = HeadFrameTab, ["tabDesc"] = "head frames", ["tipsType"] = 0, ["roleItemId"] = "", ["childTabs"] = new JsonArray(),
                    }, new JsonObject
                    {
                        ["defaultChildTabId"] = PropTab, ["tabDesc"] = "props", ["tipsType"] = 0, ["roleItemId"] = "", ["childTabs"] = new JsonArray(),
                    });
                    break;
                case "oneKindItemInfo":
                    int tabId = (int?)parameters?["tabId"] ?? 0;
                    long worn = Worn(userId, tabId);
                    result["decorationInfo"] = new JsonObject
                    {
                        ["tabId"] = tabId, ["products"] = new JsonArray(),
                        ["items"] = tabId == PropTab
                            ? new JsonArray(Enumerable.Range(0, boxes > 0 ? 1 : 0).Select(_ => (JsonNode)new JsonObject
                            {
                                ["id"] = LuckyBox.id, ["kindId"] = LuckyBox.kindId, ["tabId"] = PropTab, ["displayName"] = LuckyBox.name, ["desc"] = "",
                                ["pic"] = "", ["units"] = "", ["count"] = boxes, ["own"] = 1, ["isWore"] = 0, ["showDesButton"] = 0,
                            }).ToArray())
                            : new JsonArray(Owned(tabId).Select(f => (JsonNode)Decoration(f, tabId, worn)).ToArray()),
                    };
                    break;
                case "open":
                    if ((long?)parameters?["kindId"] != LuckyBox.id || boxes < 1) break;
                    lock (boxesOpened) boxesOpened[userId] = boxesOpened.GetValueOrDefault(userId) + 1;
                    player.chip += BoxCoins;
                    replies.Add(new JsonObject
                    {
                        ["cmd"] = "show_box_rewards",
                        ["result"] = new JsonObject { ["rewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["name"] = "coins", ["count"] = BoxCoins, ["pic"] = "" }) },
                    });
                    Then(replies, "decoration", new JsonObject { ["action"] = "oneKindItemInfo", ["tabId"] = PropTab }, userId, parameters);
                    Then(replies, "user_info", null, userId, parameters);
                    break;
                case "all_wear":
                    result["all_wear"] = new JsonArray(new[] { HeadFrameTab, AvatarTab }
                        .SelectMany(tab => Owned(tab).Where(f => f.id == Worn(userId, tab)).Select(f => (JsonNode)Decoration(f, tab, f.id))).ToArray());
                    break;
                case "wear":
                    long itemId = (long?)parameters?["itemId"] ?? 0;
                    int tab = new[] { HeadFrameTab, AvatarTab }.FirstOrDefault(t => Owned(t).Any(f => f.id == itemId));
                    result["result"] = tab != 0;
                    result["errorCode"] = tab != 0 ? 0 : 1;
                    result["errorMsg"] = tab != 0 ? "worn" : $"item {itemId} is not in the bag";
                    if (tab == 0) break;
                    lock (wornDecorations) wornDecorations[(userId, tab)] = itemId;
                    Then(replies, "decoration", new JsonObject { ["action"] = "oneKindItemInfo", ["tabId"] = tab }, userId, parameters);
                    break;
            }
        }
    }
}
