// Plain stand-in for the game server's dark-cards master match (dizhu "dark_cards_king_match_*"), a part of
// CardGameServer, which the dark-cards hall's tab names (darkCardsKing, CardGameServer.Lobby.cs). The match runs
// DarkCardsKingSeconds from the server's start, in the stages DarkCardsKingStages, each of DarkCardsKingStageGames
// games; a player joins it by playing its games, which the server does not deal here: each player is at the first
// stage with no game played, no score and its joins for the day left. Its rank lists the players with a score, best
// first (none here), with the player's own place (0: not ranked); its rules are DarkCardsKingRules.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int DarkCardsKingSeconds = 7 * 24 * 3600, DarkCardsKingStageGames = 5, DarkCardsKingJoins = 3;
        public static readonly (string name, long upgradeScore)[] DarkCardsKingStages = { ("Bronze", 100), ("Silver", 300), ("Gold", 600) };
        public static readonly string[] DarkCardsKingRules = { "Play the stage's games to score.", "A stage's score reached moves you up a stage.", "The best scores rank at the match's end." };

        private readonly DateTime darkCardsKingStart = DateTime.UtcNow;

        private static bool IsDarkCardsKingRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("dark_cards_king_match_");

        private static JsonObject DarkCardsKingMatchData() => new JsonObject
        {
            ["rank"] = 0, ["historyMaxScore"] = 0, ["state"] = 0, ["dayLeftJoinCount"] = DarkCardsKingJoins, ["stage"] = 1,
            ["currStagePlayCount"] = 0, ["currMatchScore"] = 0, ["totalJoinCount"] = 0,
        };

        private void AnswerDarkCardsKing(string action, JsonNode parameters, JsonObject result, Player player)
        {
            result["errCode"] = 0;
            result["errMsg"] = "";
            switch (action)
            {
                case "dark_cards_king_match_info":
                    result["matchTips"] = "";
                    result["tabLoc"] = "match";
                    result["endTime"] = Math.Max(0, DarkCardsKingSeconds - (long)(DateTime.UtcNow - darkCardsKingStart).TotalSeconds);
                    result["matchData"] = DarkCardsKingMatchData();
                    result["matchStages"] = new JsonArray(DarkCardsKingStages.Select((stage, index) => (JsonNode)new JsonObject
                    {
                        ["stage"] = index + 1, ["name"] = stage.name, ["upgradeScore"] = stage.upgradeScore, ["totalPlayCount"] = DarkCardsKingStageGames,
                        ["currStagePlayCount"] = 0, ["topTips"] = "", ["tips"] = "",
                    }).ToArray());
                    break;
                case "dark_cards_king_match_update":
                    result["matchData"] = DarkCardsKingMatchData();
                    break;
                case "dark_cards_king_match_rules":
                    result["rules"] = new JsonArray(DarkCardsKingRules.Select(rule => (JsonNode)rule).ToArray());
                    break;
                case "dark_cards_king_match_ranklist":
                    result["ranklist"] = new JsonArray();
                    result["page"] = (int?)parameters?["page"] ?? 1;
                    result["totalPage"] = 1;
                    result["perPageCount"] = 20;
                    result["rank"] = 0;
                    result["score"] = 0;
                    result["nickname"] = player.name;
                    result["avatar"] = "";
                    result["headKindId"] = 0;
                    break;
            }
        }
    }
}
