// Plain stand-in for the game server's lucky hunt (dizhu "lucky_hunt_info", "lucky_hunt_guide", "lucky_hunt_open_box",
// "lucky_hunt_optional_reward"), a part of CardGameServer. Its three chests (wood, silver, gold) each open with their
// own keys (LuckyHuntKeys each at the start: the wood key comes from the day's games, none here); the guide is done.
// A key opens the box pressed, behind which the chest's treasure is found; the player then picks one of its prizes
// (LuckyHuntPrizes, coins), paid once. A chest whose treasure is found refuses another box, a box without a key is
// refused (the client then asks the key shop, through billing, which is not answered).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public static readonly int[] LuckyHuntKeys = { 0, 1, 1 };
        public static readonly string[] LuckyHuntChests = { "box_wood", "box_silver", "box_golden" };
        public static readonly long[] LuckyHuntPrizes = { 1000, 2000, 5000 };

        /// <summary>Each player's hunt: per chest, its keys, its opened boxes, its treasure found and its prize picked.</summary>
        private sealed class LuckyHuntRecord
        {
            public readonly int[] keys = (int[])LuckyHuntKeys.Clone();
            public readonly List<int>[] opened = LuckyHuntChests.Select(_ => new List<int>()).ToArray();
            public readonly bool[] found = new bool[3], picked = new bool[3];
        }

        private readonly Dictionary<int, LuckyHuntRecord> luckyHunts = new Dictionary<int, LuckyHuntRecord>();

        private static bool IsLuckyHuntRequest(string cmd, string action) => cmd == "dizhu"
            && (action == "lucky_hunt_info" || action == "lucky_hunt_guide" || action == "lucky_hunt_open_box" || action == "lucky_hunt_optional_reward");

        private static JsonArray LuckyHuntCoins(params long[] counts) => new JsonArray(counts.Select(c => (JsonNode)new JsonObject
        {
            ["itemId"] = "user:chip", ["count"] = c, ["opt"] = 1, ["add"] = 0, ["type"] = 0,
        }).ToArray());

        private void AnswerLuckyHunt(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            if (action == "lucky_hunt_guide")
            {
                // The guide is done: nothing to show.
                result["code"] = 1;
                return;
            }
            LuckyHuntRecord hunt;
            lock (luckyHunts)
                if (!luckyHunts.TryGetValue(userId, out hunt))
                    luckyHunts[userId] = hunt = new LuckyHuntRecord();
            string boxName = (string)parameters?["boxName"];
            int chest = System.Array.IndexOf(LuckyHuntChests, boxName);
            result["boxName"] = boxName;
            lock (hunt)
                switch (action)
                {
                    case "lucky_hunt_open_box":
                        int box = (int?)parameters?["boxIndex"] ?? 0;
                        result["boxIndex"] = box;
                        result["reward"] = new JsonArray();
                        result["additionalPoint"] = new JsonArray();
                        result["optionalReward"] = LuckyHuntCoins(LuckyHuntPrizes);
                        // 0: the treasure found; 2: no key (the key shop); 3: the box already open; 5: the treasure already found.
                        if (chest < 0 || box < 1 || box > 7 || hunt.opened[chest].Contains(box))
                            result["code"] = 3;
                        else if (hunt.found[chest])
                            result["code"] = 5;
                        else if (hunt.keys[chest] == 0)
                            result["code"] = 2;
                        else
                        {
                            hunt.keys[chest]--;
                            hunt.opened[chest].Add(box);
                            hunt.found[chest] = true;
                            result["code"] = 0;
                        }
                        break;
                    case "lucky_hunt_optional_reward":
                        int index = (int?)parameters?["index"] ?? 0;
                        bool paid = chest >= 0 && hunt.found[chest] && !hunt.picked[chest] && index >= 1 && index <= LuckyHuntPrizes.Length;
                        if (paid)
                        {
                            hunt.picked[chest] = true;
                            player.chip += LuckyHuntPrizes[index - 1];
                            Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                        }
                        result["code"] = paid ? 0 : 1;
                        result["reward"] = paid ? LuckyHuntCoins(LuckyHuntPrizes[index - 1]) : new JsonArray();
                        break;
                    default:
                        var info = new JsonObject
                        {
                            ["openWaitSeconds"] = 0, ["vipLevel"] = 0, ["vipAdditionalPoint"] = 0, ["canOpen"] = 1,
                            ["keyNumChanged"] = new JsonObject(LuckyHuntChests.Select(c => KeyValuePair.Create(c, (JsonNode)0))),
                            ["vipAdditionalPointInfo"] = new JsonObject(),
                        };
                        for (int i = 0; i < LuckyHuntChests.Length; i++)
                            info[LuckyHuntChests[i]] = new JsonObject
                            {
                                ["keyItemId"] = "item:" + LuckyHuntChests[i] + "_key", ["rewarded"] = hunt.found[i] ? 1 : 0,
                                ["openedBox"] = new JsonArray(hunt.opened[i].Select(b => (JsonNode)b).ToArray()), ["additionalPoint"] = 0,
                                ["keyNum"] = hunt.keys[i], ["keyObtain"] = new JsonArray(), ["todayStatus"] = 1, ["keyObtainWay"] = "Win games",
                                ["nextWeekAdditionalPoint"] = new JsonArray(), ["boxReward"] = new JsonArray(),
                                ["optionalReward"] = LuckyHuntCoins(LuckyHuntPrizes), ["recycleUsedkeyChipNum"] = 0,
                            };
                        result["info"] = info;
                        break;
                }
        }
    }
}
