// Plain stand-in for the game server's rules pages (dizhu "game_rule_v3"), a part of CardGameServer. The rules list a
// tab for each play mode the server seats (RulePlayModes, the rule pictures are missing art); the page opens on the
// tab of the play mode asked for, or on the first for a mode the server does not seat.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The play modes the rules show, with their tab names.</summary>
        public static readonly (string playMode, string name)[] RulePlayModes = { ("123", "Classic"), ("bomb", "Bombs"), ("combo_bomb", "Combo bombs") };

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
