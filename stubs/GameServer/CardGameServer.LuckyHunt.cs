// Plain stand-in for the game server's lucky hunt (dizhu "lucky_hunt_info", "lucky_hunt_guide"), a part of
// CardGameServer. Its three chests (wood, silver, gold) each open with their own keys (LuckyHuntKeys each at the
// start, more from games, none here); the guide is done. The chests' opening and its prize choice are not answered.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int LuckyHuntKeys = 1;
        public static readonly string[] LuckyHuntChests = { "box_wood", "box_silver", "box_golden" };

        private static bool IsLuckyHuntRequest(string cmd, string action) => cmd == "dizhu" && (action == "lucky_hunt_info" || action == "lucky_hunt_guide");

        private static void AnswerLuckyHunt(string action, JsonObject result)
        {
            if (action == "lucky_hunt_guide")
            {
                // The guide is done: nothing to show.
                result["code"] = 1;
                return;
            }
            var info = new JsonObject
            {
                ["openWaitSeconds"] = 0, ["vipLevel"] = 0, ["vipAdditionalPoint"] = 0, ["canOpen"] = 1,
                ["keyNumChanged"] = new JsonObject(LuckyHuntChests.Select(c => KeyValuePair.Create(c, (JsonNode)0))),
                ["vipAdditionalPointInfo"] = new JsonObject(),
            };
            foreach (string chest in LuckyHuntChests)
                info[chest] = new JsonObject
                {
                    ["keyItemId"] = "item:" + chest + "_key", ["rewarded"] = 0, ["openedBox"] = new JsonArray(), ["additionalPoint"] = 0, ["keyNum"] = LuckyHuntKeys,
                    ["keyObtain"] = new JsonArray(), ["todayStatus"] = 1, ["keyObtainWay"] = "Win games", ["nextWeekAdditionalPoint"] = new JsonArray(),
                    ["boxReward"] = new JsonArray(), ["optionalReward"] = new JsonArray(), ["recycleUsedkeyChipNum"] = 0,
                };
            result["info"] = info;
        }
    }
}
