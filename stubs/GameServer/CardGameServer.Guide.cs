// Plain stand-in for the game server's new-player guide (dizhu "newPlayerGuide", "finishNewPlayerGuide"), a part of
// CardGameServer. The guide's steps name a tutorial table for each mode in GuideModes (stepTwo; no first-day guide,
// stepOne, is offered); finishing a mode's tutorial (type 1) gives its reward, GuideRewardChips, once: the mode's step
// is then taken out of the player's guide, and a second finish gets no reward. A new player (its account made at its
// sign-in: bind_user's isCreate) is sent its guide before each login's reply. The room chosen after a tutorial, skipped
// or played (choose_room), is the mode's room.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The modes with a tutorial table.</summary>
        public static readonly string[] GuideModes = { "combo_bomb_joker", "bomb_shuangdizhu", "gandengyan", "zhahongyan", "qiwangwuersan", "dark_cards", "super_guandan", "xueliubabao", "xueliubabao_mirror", "xueliubabao_baihua" };

        public const int GuideRewardChips = 2000;

        private readonly Dictionary<int, HashSet<string>> guidesDone = new Dictionary<int, HashSet<string>>();

        private readonly HashSet<int> newPlayers = new HashSet<int>();

        /// <summary>
        /// What comes before a login's reply, as the login reads it: a new player's guide (its account made at a sign-in,
        /// bind_user's isCreate), the tutorials it has not finished.
        /// </summary>
        private IEnumerable<JsonObject> GuideAtLogin(int userId, Player player)
        {
            lock (guidesDone)
                if (!newPlayers.Contains(userId)) return new JsonObject[0];
            var result = new JsonObject { ["action"] = "newPlayerGuide", ["userId"] = userId };
            AnswerGuide("newPlayerGuide", null, result, player, userId);
            return new[] { new JsonObject { ["cmd"] = "dizhu", ["result"] = result } };
        }

        private static bool IsGuideRequest(string cmd, string action) => cmd == "dizhu" && (action == "newPlayerGuide" || action == "finishNewPlayerGuide" || action == "choose_room");

        private void AnswerGuide(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            HashSet<string> done;
            lock (guidesDone)
                if (!guidesDone.TryGetValue(userId, out done))
                    guidesDone[userId] = done = new HashSet<string>();
            if (action == "choose_room")
            {
                string mode = (string)parameters?["playMode"] ?? "";
                result["playMode"] = mode;
                result["roomId"] = RoomOf(mode);
                result["mixId"] = "";
                result["innerTable"] = (int?)parameters?["innerTable"] ?? 0;
                return;
            }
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
