// Plain stand-in for the game server's card-type collection (dizhu "fan_collect_icon", "fan_collect_info"), a part of
// CardGameServer. The combo-bomb modes have a collection (CardTypeCollections: its card types, the combo bombs of two
// to five bombs in a row), which their halls' tabs name (fanCollect, CardGameServer.Lobby.cs). The player's plays at a
// combo-bomb table collect: a play of bombs of consecutive ranks (each four or more of a rank) counts one of that
// length's card type. The icons list the modes with a collection, with a red point while a card type collected since
// the player last opened that mode's collection is not seen; the info gives the mode's card types in one theme with the
// player's counts, and opening it clears the mode's red point.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The collections by mode: the card types, a combo of i + 2 bombs at index i.</summary>
        public static readonly Dictionary<string, string[]> CardTypeCollections = new Dictionary<string, string[]>
        {
            ["combo_bomb"] = new[] { "erlianzha", "sanlianzha", "silianzha", "wulianzha" },
        };

        public const string CardTypeCollectTheme = "jingdian";

        /// <summary>Each player's collected card types by (user, mode): the counts, and whether one is unseen.</summary>
        private readonly Dictionary<(int userId, string mode), (Dictionary<string, int> counts, bool unseen)> collected = new Dictionary<(int, string), (Dictionary<string, int>, bool)>();

        /// <summary>The collection a mode's hands count for: the combo-bomb family's.</summary>
        private static string CollectionOf(string playMode) => playMode != null && playMode.StartsWith("combo_bomb") ? "combo_bomb" : playMode;

        /// <summary>A play of the player at a table: a combo bomb is collected.</summary>
        private void CollectCardType(Table table, int userId, List<int> cards)
        {
            if (!CardTypeCollections.TryGetValue(CollectionOf(table.playMode) ?? "", out string[] types)) return;
            var ranks = cards.Where(c => c < 52).GroupBy(Order).OrderBy(g => g.Key).ToList();
            if (ranks.Count < 2 || ranks.Count - 2 >= types.Length || ranks.Sum(g => g.Count()) != cards.Count || ranks.Any(g => g.Count() < 4)
                || ranks.Last().Key - ranks.First().Key != ranks.Count - 1) return;
            lock (collected)
            {
                var key = (userId, CollectionOf(table.playMode));
                var counts = collected.TryGetValue(key, out var record) ? record.counts : new Dictionary<string, int>();
                string type = types[ranks.Count - 2];
                counts[type] = counts.GetValueOrDefault(type) + 1;
                collected[key] = (counts, true);
            }
            Log?.Invoke($"[game server] the player collects {types[ranks.Count - 2]}");
        }

        private static bool IsCardTypeCollectRequest(string cmd, string action) => cmd == "dizhu" && (action == "fan_collect_icon" || action == "fan_collect_info");

        private void AnswerCardTypeCollect(string action, JsonNode parameters, JsonObject result, int userId)
        {
            lock (collected)
            {
                if (action == "fan_collect_icon")
                {
                    result["info"] = new JsonArray(CardTypeCollections.Keys.Select(mode => (JsonNode)new JsonObject
                    {
                        ["playMode"] = mode, ["redDot"] = collected.TryGetValue((userId, mode), out var record) && record.unseen ? 1 : 0,
                    }).ToArray());
                    return;
                }
                string playMode = CollectionOf((string)parameters?["playMode"]);
                if (!CardTypeCollections.TryGetValue(playMode ?? "", out string[] types))
                {
                    result["code"] = 1;
                    return;
                }
                var counts = collected.TryGetValue((userId, playMode), out var seen) ? seen.counts : new Dictionary<string, int>();
                if (collected.ContainsKey((userId, playMode))) collected[(userId, playMode)] = (counts, false);
                result["code"] = 0;
                result["playMode"] = playMode;
                result["ruleDesc"] = "Play bombs of consecutive ranks in one hand to collect their card type.";
                result["goldNeedCount"] = 0;
                result["tips"] = "";
                result["fanInfos"] = new JsonArray(new JsonObject
                {
                    ["theme"] = CardTypeCollectTheme,
                    ["data"] = new JsonArray(types.Select((type, index) => (JsonNode)new JsonObject
                    {
                        ["index"] = index, ["fan"] = type, ["pc"] = 0, ["mm"] = 0, ["wr"] = 0, ["mw"] = 0, ["c"] = counts.GetValueOrDefault(type),
                        ["cg"] = 0, ["vi"] = 0, ["lu"] = 0, ["lug"] = 0,
                    }).ToArray()),
                });
            }
        }
    }
}
