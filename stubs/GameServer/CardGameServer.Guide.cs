// Plain stand-in for the game server's new-player guide (dizhu "newPlayerGuide", "finishNewPlayerGuide"), a part of
// CardGameServer. The guide's steps name a tutorial table for each mode in GuideModes (stepTwo; no first-day guide,
// stepOne, is offered); finishing a mode's tutorial (type 1) gives its reward, GuideRewardChips, once: the mode's step
// is then taken out of the player's guide, and a second finish gets no reward.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The modes with a tutorial table.</summary>
        public static readonly string[] GuideModes = { "combo_bomb_joker", "bomb_shuangdizhu", "gandengyan", "zhahongyan", "qiwangwuersan", "dark_cards", "super_guandan", "xueliubabao" };

        public const int GuideRewardChips = 2000;

        private readonly Dictionary<int, HashSet<string>> guidesDone = new Dictionary<int, HashSet<string>>();

        private static bool IsGuideRequest(string cmd, string action) => cmd == "dizhu" && (action == "newPlayerGuide" || action == "finishNewPlayerGuide");

        private void AnswerGuide(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            HashSet<string> done;
            lock (guidesDone)
                if (!guidesDone.TryGetValue(userId, out done))
                    guidesDone[userId] = done = new HashSet<string>();
            if (action == "newPlayerGuide")
            {
                result["stepOne"] = new JsonArray();
                result["stepTwo"] = new JsonArray(GuideModes.Where(mode => !done.Contains(mode)).Select(mode => (JsonNode)new JsonObject
                {
                    ["playMode"] = mode, ["skipTo"] = "", ["pic"] = "", ["roomId"] = RoomOf(mode), ["mixId"] = "", ["buttonText"] = "",
                    ["rewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = GuideRewardChips, ["pic"] = "", ["desc"] = "" }),
                }).ToArray());
                return;
            }
            string playMode = (string)parameters?["playMode"] ?? "";
            bool rewarded = GuideModes.Contains(playMode) && done.Add(playMode);
            if (rewarded)
            {
                player.chip += GuideRewardChips;
                Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
            }
            result["playMode"] = playMode;
            result["type"] = (int?)parameters?["type"] ?? 0;
            result["rewards"] = rewarded
                ? new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["name"] = "chip", ["count"] = GuideRewardChips, ["pic"] = "", ["desc"] = "" })
                : new JsonArray();
        }
    }
}
