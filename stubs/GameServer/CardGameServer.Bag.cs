// Plain stand-in for the game server's bag and decorations (item "tabInfo", decoration "oneKindItemInfo", "wear",
// "all_wear"), a part of CardGameServer. The bag has one tab, the head frames (decoration tab 3); each player owns the
// head frames of OwnedHeadFrames, none worn at first. Wearing one the player owns wears it alone in its tab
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

        private static bool IsBagRequest(string cmd, string action)
            => (cmd == "item" && action == "tabInfo") || (cmd == "hall" && action == "query_red_point_state") || (cmd == "decoration" && (action == "oneKindItemInfo" || action == "wear" || action == "all_wear"));

        private static JsonObject HeadFrame((long id, int kindId, string name) frame, long worn) => new JsonObject
        {
            ["id"] = frame.id, ["kindId"] = frame.kindId, ["tabId"] = HeadFrameTab, ["displayName"] = frame.name, ["desc"] = "",
            ["pic"] = "", ["units"] = "", ["count"] = 1, ["own"] = 1, ["isWore"] = worn == frame.id ? 1 : 0,
        };

        /// <summary>Answers a bag or decoration request.</summary>
        private void AnswerBag(string cmd, string action, JsonNode parameters, JsonObject result, int userId, List<JsonObject> replies)
        {
            replies.Add(new JsonObject { ["cmd"] = cmd, ["result"] = result });
            long worn;
            lock (wornHeadFrames) wornHeadFrames.TryGetValue(userId, out worn);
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
                    });
                    break;
                case "oneKindItemInfo":
                    int tabId = (int?)parameters?["tabId"] ?? 0;
                    result["decorationInfo"] = new JsonObject
                    {
                        ["tabId"] = tabId, ["products"] = new JsonArray(),
                        ["items"] = new JsonArray(OwnedHeadFrames.Where(f => tabId == HeadFrameTab).Select(f => (JsonNode)HeadFrame(f, worn)).ToArray()),
                    };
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
