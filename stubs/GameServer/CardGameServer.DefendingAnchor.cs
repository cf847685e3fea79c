// Plain stand-in for the game server's streamer defence (dizhu "defending_anchor_list_v2", room "defending_anchor_info",
// "defending_anchor_sigin", "defending_anchor_signout"), a part of CardGameServer. The streamers are the live streams'
// (LiveStreamers), in one list of the combo-bomb mode: a live one holds a defence in room DefendingAnchorRoom, not begun
// yet, with its vault (DefendingAnchorPool) and no defenders picked; one not live has none (isOk 0 with the server's
// word). A player signs up to a defence once the chips cover its buy-in (DefendingAnchorBuyIn), else is refused
// (code -998, the client's word for too few coins); signed up, the info names the player so, and a sign-out undoes it.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int DefendingAnchorRoom = 7601;
        public const long DefendingAnchorPool = 500000, DefendingAnchorBuyIn = 1000;

        /// <summary>The streamer whose defence each player has signed up to.</summary>
        private readonly Dictionary<int, int> defendingSignUps = new Dictionary<int, int>();

        private static bool IsDefendingAnchorRequest(string cmd, string action)
            => (cmd == "dizhu" && action == "defending_anchor_list_v2")
            || (cmd == "room" && (action == "defending_anchor_info" || action == "defending_anchor_sigin" || action == "defending_anchor_signout"));

        /// <summary>Fills the reply to a streamer defence request.</summary>
        private void AnswerDefendingAnchor(string action, JsonNode parameters, JsonObject result, int userId, Player player)
        {
            if (action == "defending_anchor_list_v2")
            {
                result["anchorSetting"] = new JsonArray();
                result["isAnchor"] = LiveStreamers.Any(s => s.userId == userId) ? 1 : 0;
                result["anchorTime"] = 0;
                result["anchorPlaymode"] = 0;
                result["showList"] = new JsonArray(new JsonObject
                {
                    ["name"] = "combo_bomb", ["playModeDesc"] = "combo_bomb", ["helpText"] = "",
                    ["anchorList"] = new JsonArray(LiveStreamers.Select((s, i) => (JsonNode)new JsonObject
                    {
                        ["anchorId"] = s.userId, ["name"] = "anchor" + s.userId, ["avatar"] = "", ["roomId"] = DefendingAnchorRoom,
                        ["poolChip"] = s.live ? DefendingAnchorPool : 0, ["state"] = s.live ? 1 : 0, ["startTime"] = 0, ["sortId"] = i,
                        ["followed"] = 0, ["round"] = 0,
                    }).ToArray()),
                });
                return;
            }
            int anchor = (int?)parameters?["anchorId"] ?? 0;
            result["anchorId"] = anchor;
            result["tip"] = "";
            bool open = LiveStreamers.Any(s => s.userId == anchor && s.live);
            lock (defendingSignUps)
            {
                defendingSignUps.TryGetValue(userId, out int signedTo);
                result["isOk"] = open ? 1 : 0;
                if (!open)
                    result["tip"] = $"anchor{anchor} holds no defence";
                else if (action == "defending_anchor_sigin" && player.chip < DefendingAnchorBuyIn)
                {
                    result["isOk"] = 0;
                    result["code"] = -998;
                    result["tip"] = "not enough coins for the buy-in";
                }
                else if (action == "defending_anchor_sigin")
                {
                    defendingSignUps[userId] = anchor;
                    result["code"] = 1;
                    result["tip"] = "signed up";
                }
                else if (action == "defending_anchor_signout" && signedTo == anchor)
                {
                    defendingSignUps.Remove(userId);
                    result["tip"] = "signed out";
                }
                if (action != "defending_anchor_info" || !open) return;
                result["poolChip"] = DefendingAnchorPool;
                result["identity"] = anchor == userId ? 1 : signedTo == anchor ? 3 : 0;
                result["bgPic"] = "";
                result["anchorInfo"] = new JsonObject { ["userId"] = anchor, ["name"] = "anchor" + anchor, ["avatar"] = "", ["state"] = 5 };
                result["defenderList"] = new JsonArray();
                result["attackerList"] = new JsonArray();
                result["matchSetting"] = new JsonObject
                {
                    ["playmode"] = "combo_bomb", ["playmodeId"] = "", ["playModeDesc"] = "combo_bomb", ["minChip"] = DefendingAnchorBuyIn,
                    ["buyinChip"] = DefendingAnchorBuyIn, ["maxRound"] = 10, ["reviveRound"] = 1,
                    ["reviveFee"] = new JsonObject { ["anchor"] = new JsonObject { ["itemId"] = "chip", ["count"] = DefendingAnchorBuyIn }, ["defender"] = new JsonObject { ["itemId"] = "chip", ["count"] = DefendingAnchorBuyIn } },
                };
                result["matchState"] = new JsonObject { ["state"] = 6, ["round"] = 0, ["matchResult"] = 0, ["countDown"] = 0 };
            }
        }
    }
}
