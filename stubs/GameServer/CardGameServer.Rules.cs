// Plain stand-in for the game server's rules pages (dizhu "game_rule_v3" and "game_rule_v4"), a part of CardGameServer.
// The v3 rules list a tab for each play mode the server seats (RulePlayModes, the rule pictures are missing art); the
// page opens on the tab of the play mode asked for, or on the first for a mode the server does not seat. The v4 rules
// (a secondary hall's) are the asked mode's own, under its name: a tab of each kind (RuleTabs: play, card, picture,
// target, video), with no pictures (missing art), no video and no guide.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The play modes the rules show, with their tab names.</summary>
        public static readonly (string playMode, string name)[] RulePlayModes = { ("123", "Classic"), ("bomb", "Bombs"), ("combo_bomb", "Combo bombs") };

        /// <summary>The v4 rules' tabs: (kind, name).</summary>
        public static readonly (string type, string name)[] RuleTabs = { ("play", "Play"), ("card", "Cards"), ("picture", "Pictures"), ("target", "Targets"), ("video", "Video") };

        private static void AnswerRulesV4(JsonNode parameters, JsonObject result)
        {
            string playMode = (string)parameters?["playMode"] ?? "123";
            result["playMode"] = playMode;
            result["groupName"] = RulePlayModes.FirstOrDefault(mode => mode.playMode == playMode).name ?? playMode;
            result["pictureGuide"] = false;
            result["gameGuide"] = false;
            result["tabList"] = new JsonArray(RuleTabs.Select(tab => (JsonNode)new JsonObject
            {
                ["tabName"] = tab.name, ["tabType"] = tab.type, ["isShow"] = true, ["rulePic"] = new JsonArray(), ["basic"] = "", ["advanced"] = "",
            }).ToArray());
        }

        private static void AnswerRules(JsonNode parameters, JsonObject result)
        {
            string playMode = (string)parameters?["playMode"];
            result["playMode"] = playMode;
            result["playModeIndex"] = Math.Max(0, Array.FindIndex(RulePlayModes, mode => mode.playMode == playMode));
            result["tabList"] = new JsonArray(RulePlayModes.Select(mode => (JsonNode)new JsonObject
            {
                ["tabName"] = mode.name, ["guidePlayMode"] = "", ["videoPath"] = "", ["videoPic"] = "", ["rulePic"] = new JsonArray(),
            }).ToArray());
        }
    }
}
