// Plain stand-in for the game server's bag and decorations (item "tabInfo", "open", decoration "oneKindItemInfo",
// "wear", "all_wear"), a part of CardGameServer. The bag has two tabs, the head frames (decoration tab 3) and the props
// (tab 100); each player owns the head frames of OwnedHeadFrames, none worn at first, and StartingBoxes lucky boxes.
// Opening a box the player holds (item "open" of its id) takes one from the bag and gives its coins to the player's
// record: the rewards are shown (show_box_rewards), the props tab and the record sent again; a box the player does not
// hold gives nothing. Wearing one the player owns wears it alone in its tab
// (errorCode 0) and sends the tab's items again after the reply, as the bag shows them; wearing one the player does
// not own is refused (errorCode 1, the reason). The hall's red points (hall "query_red_point_state") report the
// decorations' when asked: nothing new to claim.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int HeadFrameTab = 3;

        /// <summary>The head frames each player owns: (item id, kind id, name).</summary>
        public static readonly (long id, int kindId, string name)[] OwnedHeadFrames = { (1, 30001, "gold frame"), (2, 30002, "jade frame") };

        private readonly Dictionary<int, long> wornHeadFrames = new Dictionary<int, long>();

        public const int PropTab = 100;

        /// <summary>The lucky box (item id, kind id, name), how many each player starts with, and the coins one gives.</summary>
        public static readonly (long id, int kindId, string name) LuckyBox = (11, 13652, "lucky box");
        public const int StartingBoxes = 2, BoxCoins = 500;

        private readonly Dictionary<int, int> boxesOpened = new Dictionary<int, int>();

        private static bool IsBagRequest(string cmd, string action)
            => (cmd == "item" && (action == "tabInfo" || action == "open")) || (cmd == "hall" && action == "query_red_point_state") || (cmd == "decoration" && (action == "oneKindItemInfo" || action == "wear" || action == "all_wear"));

        private static JsonObject HeadFrame((long id, int kindId, string name) frame, long worn) => new JsonObject
        {
            ["id"] = frame.id, ["kindId"] = frame.kindId, ["tabId"] = HeadFrameTab, ["displayName"] = frame.name, ["desc"] = "",
            ["pic"] = "", ["units"] = "", ["count"] = 1, ["own"] = 1, ["isWore"] = worn == frame.id ? 1 : 0,
        };

        /// <summary>Answers a bag or decoration request.</summary>
        private void AnswerBag(string cmd, string action, JsonNode parameters, JsonObject result, int userId, Player player, List<JsonObject> replies)
        {
            replies.Add(new JsonObject { ["cmd"] = cmd, ["result"] = result });
            long worn;
            lock (wornHeadFrames) wornHeadFrames.TryGetValue(userId, out worn);
            int boxes;
            lock (boxesOpened) boxes = StartingBoxes - boxesOpened.GetValueOrDefault(userId);
            switch (action)
            {
                case "query_red_point_state":
                    // The decorations' red point, and the lucky wheel's where it is asked too (CardGameServer.Turntable.cs).
                    result["states"] = new JsonArray(parameters?["redPoints"]?.AsArray().Where(k => (string)k == "decoration" || (string)k == "turnplate")
                        .Select(k => (string)k == "turnplate" ? TurnplateRedPoint(userId)
                            : (JsonNode)new JsonObject { ["key"] = "decoration", ["count"] = 0, ["end"] = 0, ["info"] = new JsonArray() }).ToArray() ?? new JsonNode[0]);
                    result["drawerRedPoint"] = new JsonArray();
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
                    result["decorationInfo"] = new JsonObject
                    {
                        ["tabId"] = tabId, ["products"] = new JsonArray(),
                        ["items"] = tabId == PropTab
                            ? new JsonArray(Enumerable.Range(0, boxes > 0 ? 1 : 0).Select(_ => (JsonNode)new JsonObject
                            {
                                ["id"] = LuckyBox.id, ["kindId"] = LuckyBox.kindId, ["tabId"] = PropTab, ["displayName"] = LuckyBox.name, ["desc"] = "",
                                ["pic"] = "", ["units"] = "", ["count"] = boxes, ["own"] = 1, ["isWore"] = 0, ["showDesButton"] = 0,
                            }).ToArray())
                            : new JsonArray(OwnedHeadFrames.Where(f => tabId == HeadFrameTab).Select(f => (JsonNode)HeadFrame(f, worn)).ToArray()),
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
                    result["all_wear"] = new JsonArray(OwnedHeadFrames.Where(f => f.id == worn).Select(f => (JsonNode)HeadFrame(f, worn)).ToArray());
                    break;
                case "wear":
                    long itemId = (long?)parameters?["itemId"] ?? 0;
                    bool owned = OwnedHeadFrames.Any(f => f.id == itemId);
                    result["result"] = owned;
                    result["errorCode"] = owned ? 0 : 1;
                    result["errorMsg"] = owned ? "worn" : $"item {itemId} is not in the bag";
                    if (!owned) break;
                    lock (wornHeadFrames) wornHeadFrames[userId] = itemId;
                    Then(replies, "decoration", new JsonObject { ["action"] = "oneKindItemInfo", ["tabId"] = HeadFrameTab }, userId, parameters);
                    break;
            }
        }
    }
}
