// Plain stand-in for the game server's dark-cards master match (dizhu "dark_cards_king_match_*"), a part of
// CardGameServer, which the dark-cards hall's tab names (darkCardsKing, CardGameServer.Lobby.cs). The match runs
// DarkCardsKingSeconds from the server's start, in the stages DarkCardsKingStages, each of DarkCardsKingStageGames
// games; its games are those of the dark-cards star room (CardGameServer.RoomLevels.cs). A player not in it auditions
// with a star-room game, up to DarkCardsKingJoins a day: a change of DarkCardsKingHaixuanScore or more joins the first
// stage (the settlement's king pop "jinji_success"), less fails (jinji_failure). In the match each game adds its change
// to the stage's score; after the stage's games a score at its upgradeScore moves the player up a stage, or at the last
// ends its match with the stage's reward, DarkCardsKingReward (juesai_success), and a score under it ends the player's
// match (juesai_end).
// The star room's ticket (the settlement's star tip, darkCardsMingXing): a game won at the dark-cards room gives a
// player who holds none the ticket ("ticket", to the star room); a game lost at the star room takes it ("lose", back
// to the dark-cards room). Its rank lists the players with a score, best first (none here), with the player's own
// place (0: not ranked); its rules are DarkCardsKingRules.
using System;
using System.Collections.Generic;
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

        /// <summary>The least change of a star-room game that joins the match.</summary>
        public const long DarkCardsKingHaixuanScore = 100;

        /// <summary>The reward of the match's last stage.</summary>
        public static readonly (string itemId, long count) DarkCardsKingReward = ("user:chip", 100000);

        /// <summary>A player's place in the match: its state (0 not in it, 1 playing, 2 over), stage, games and score there, joins left.</summary>
        private sealed class DarkCardsKingEntry { public int state, stage = 1, games, joins = DarkCardsKingJoins; public long score; }

        private readonly Dictionary<int, DarkCardsKingEntry> darkCardsKing = new Dictionary<int, DarkCardsKingEntry>();

        /// <summary>The players who hold the star room's ticket.</summary>
        private readonly HashSet<int> darkStarTickets = new HashSet<int>();

        private DarkCardsKingEntry DarkCardsKingOf(int userId)
        {
            lock (darkCardsKing)
                return darkCardsKing.TryGetValue(userId, out var entry) ? entry : darkCardsKing[userId] = new DarkCardsKingEntry();
        }

        private JsonObject DarkCardsKingMatchData(int userId)
        {
            DarkCardsKingEntry entry = DarkCardsKingOf(userId);
            return new JsonObject
            {
                ["rank"] = 0, ["historyMaxScore"] = 0, ["state"] = entry.state, ["dayLeftJoinCount"] = entry.joins, ["stage"] = entry.stage,
                ["currStagePlayCount"] = entry.games, ["currMatchScore"] = entry.score, ["totalJoinCount"] = DarkCardsKingJoins - entry.joins,
            };
        }

        /// <summary>
        /// The settlement's offers of a dark-cards game the player played, its change delta: the star tip where the star
        /// room's ticket comes or goes, and the king pop of a star-room game that auditions or ends a stage.
        /// </summary>
        private void DarkCardsOffers(Table table, long delta, JsonObject result)
        {
            int userId = (int)table.uids[1];
            bool star = table.roomId == UpperRooms["dark_cards"].id;
            lock (darkStarTickets)
            {
                if (!star && delta > 0 && darkStarTickets.Add(userId))
                    result["darkCardsMingXing"] = new JsonObject { ["popType"] = "ticket", ["tip"] = "You won the star room's ticket", ["goToRoom"] = UpperRooms["dark_cards"].id };
                else if (star && delta < 0 && darkStarTickets.Remove(userId))
                    result["darkCardsMingXing"] = new JsonObject { ["popType"] = "lose", ["tip"] = "You lost the star room's ticket", ["goToRoom"] = RoomOf("dark_cards") };
            }
            if (!star) return;
            DarkCardsKingEntry entry = DarkCardsKingOf(userId);
            var (name, upgradeScore) = DarkCardsKingStages[entry.stage - 1];
            var pop = new JsonObject { ["rank"] = 0, ["rewards"] = new JsonArray(), ["haixuanScore"] = DarkCardsKingHaixuanScore, ["upgradeScore"] = upgradeScore };
            lock (entry)
            {
                if (entry.state == 0 && entry.joins > 0)
                {
                    entry.joins--;
                    bool joined = delta >= DarkCardsKingHaixuanScore;
                    if (joined) entry.state = 1;
                    pop["popType"] = joined ? "jinji_success" : "jinji_failure";
                    pop["desc"] = joined ? "You are in the master match" : "Your audition fell short";
                    pop["currMatchScore"] = delta;
                    pop["upgradeScore"] = DarkCardsKingHaixuanScore;
                }
                else if (entry.state == 1)
                {
                    entry.games++;
                    entry.score += delta;
                    if (entry.games < DarkCardsKingStageGames) return;
                    bool up = entry.score >= upgradeScore, last = entry.stage == DarkCardsKingStages.Length;
                    pop["currMatchScore"] = entry.score;
                    if (up && !last)
                    {
                        entry.stage++;
                        entry.games = 0;
                        entry.score = 0;
                        return;
                    }
                    entry.state = 2;
                    pop["popType"] = up ? "juesai_success" : "juesai_end";
                    pop["desc"] = up ? $"You won the {name} stage" : $"Your match ends at the {name} stage";
                    if (up)
                    {
                        pop["rewards"] = new JsonArray(new JsonObject { ["itemId"] = DarkCardsKingReward.itemId, ["count"] = DarkCardsKingReward.count });
                        table.player.chip += DarkCardsKingReward.count;
                    }
                }
                else return;
                pop["dayLeftJoinCount"] = entry.joins;
            }
            result["darkCardsKingPop"] = pop;
        }

        private void AnswerDarkCardsKing(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            result["errCode"] = 0;
            result["errMsg"] = "";
            switch (action)
            {
                case "dark_cards_king_match_info":
                    result["matchTips"] = "";
                    result["tabLoc"] = "match";
                    result["endTime"] = Math.Max(0, DarkCardsKingSeconds - (long)(DateTime.UtcNow - darkCardsKingStart).TotalSeconds);
                    result["matchData"] = DarkCardsKingMatchData(userId);
                    result["matchStages"] = new JsonArray(DarkCardsKingStages.Select((stage, index) => (JsonNode)new JsonObject
                    {
                        ["stage"] = index + 1, ["name"] = stage.name, ["upgradeScore"] = stage.upgradeScore, ["totalPlayCount"] = DarkCardsKingStageGames,
                        ["currStagePlayCount"] = 0, ["topTips"] = "", ["tips"] = "",
                    }).ToArray());
                    break;
                case "dark_cards_king_match_update":
                    result["matchData"] = DarkCardsKingMatchData(userId);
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
