// Plain stand-in for the game server's endgame match table (room EndgameMatchRoom), a part of CardGameServer. Once the
// quick start has taken the fee, the server pushes what its match sends as it fills: the waiting table with the player
// and the server's own players (wait_table_info), the match's start (match_start) and its one stage (stage_start): the
// puzzle layout of level EndgameMatchLevel, the player the farmer, in the stage's choice (state 1, the player's status 1:
// play it out, or call it a dead end). Each play of the player (table/play_card) is answered
// with the play as the table took it, then the landlord's play that EndgameAnswer works out; a hand emptied on either
// side ends the stage and the match with its scores (settle): EndgameMatchWinScore to the player who solved it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int EndgameMatchLevel = 1, EndgameMatchWinScore = 100, EndgameMatchSeats = 4;

        /// <summary>The seats at the match's waiting table, the player first, and the stage's start.</summary>
        private void PushEndgameMatchStart(Endgame game, int userId)
        {
            string name;
            lock (players) name = players.TryGetValue(userId, out Player player) ? player.name : "player" + userId;
            var seats = new JsonArray(new JsonObject { ["userId"] = userId, ["name"] = name, ["avatar"] = "", ["is_robot"] = false });
            for (int seat = 1; seat < EndgameMatchSeats; seat++)
                seats.Add(new JsonObject { ["userId"] = 90000 + seat, ["name"] = "seat" + seat, ["avatar"] = "", ["is_robot"] = true });
            Push("room", new JsonObject { ["action"] = "wait_table_info", ["roomId"] = EndgameMatchRoom, ["userId"] = userId, ["seats"] = seats });
            int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var rules = new JsonObject { ["choose"] = "", ["normal"] = "", ["final"] = "" };
            Push("table", new JsonObject { ["action"] = "match_start", ["roomId"] = EndgameMatchRoom, ["userId"] = userId, ["tableId"] = userId, ["delayToTs"] = now, ["ruleText"] = rules });

            JsonNode layout = EndgameLevels()[EndgameMatchLevel.ToString()];
            game.farmer = layout["playerCards"].AsArray().Select(c => (int)c).ToList();
            game.landlord = layout["robotCards"].AsArray().Select(c => (int)c).ToList();
            JsonObject stage = EndgameMatchTable(game, userId, new List<int>(), -1, 0);
            stage["action"] = "stage_start";
            stage["stageInfo"] = new JsonObject { ["curStage"] = 0, ["stageId"] = EndgameMatchLevel, ["tsStageEnd"] = now + 300, ["serverTs"] = now };
            stage["stateInfo"] = new JsonObject { ["stateId"] = 1, ["stateTimeoutTs"] = now + 300, ["serverTs"] = now, ["showGiveUpBtn"] = false };
            stage["playerInfo"] = new JsonObject { ["name"] = name, ["avatar"] = "", ["status"] = 1, ["multiItemCount"] = 0, ["canUseMulti"] = false, ["waitStatus"] = new JsonObject { ["code"] = 0, ["waitTip"] = "" } };
            stage["miniScoreBoard"] = new JsonArray();
            Push("table", stage);
        }

        /// <summary>The table as it stands after a play: the hands, the play, who made it and who is next.</summary>
        private static JsonObject EndgameMatchTable(Endgame game, int userId, List<int> play, int from, int next) => new JsonObject
        {
            ["tableId"] = userId, ["roomId"] = EndgameMatchRoom, ["userId"] = userId,
            ["playerPokerInfo"] = new JsonObject
            {
                ["handCards"] = new JsonArray(game.farmer.Select(c => (JsonNode)c).ToArray()),
                ["aiHandCards"] = new JsonArray(game.landlord.Select(c => (JsonNode)c).ToArray()),
                ["lastCard"] = new JsonArray(play.Select(c => (JsonNode)c).ToArray()), ["lastFrom"] = from, ["nextTo"] = next,
            },
        };

        /// <summary>The match table's requests: a play is answered as the table took it, then the landlord's play or the settlement.</summary>
        private string AnswerEndgameMatchTable(string action, JsonNode parameters, JsonObject result, Endgame game, int userId)
        {
            if (action != "play_card" || game.farmer.Count == 0 || game.landlord.Count == 0)
                return "table";
            List<int> play = parameters?["cards"]?.AsArray().Select(c => (int)c).ToList() ?? new List<int>();
            game.farmer.RemoveAll(play.Contains);
            foreach (var field in EndgameMatchTable(game, userId, play, 0, game.farmer.Count == 0 ? -1 : 1))
                result[field.Key] = field.Value.DeepClone();
            if (game.farmer.Count > 0)
            {
                List<int> answer = EndgameAnswer?.Invoke(new List<int>(game.farmer), new List<int>(game.landlord), play) ?? new List<int>();
                game.landlord.RemoveAll(answer.Contains);
                JsonObject reply = EndgameMatchTable(game, userId, answer, 1, game.landlord.Count == 0 ? -1 : 0);
                reply["action"] = "play_card";
                Push("table", reply);
            }
            if (game.farmer.Count == 0 || game.landlord.Count == 0)
            {
                bool won = game.farmer.Count == 0;
                var board = new JsonArray();
                for (int seat = 0; seat < EndgameMatchSeats; seat++)
                {
                    int score = seat == 0 && won ? EndgameMatchWinScore : 0, rank = seat == 0 ? (won ? 1 : EndgameMatchSeats) : (won ? seat + 1 : seat);
                    board.Add(new JsonObject { ["userId"] = seat == 0 ? userId : 90000 + seat, ["totalScore"] = score, ["roundScore"] = score, ["totalRank"] = rank, ["roundRank"] = rank, ["name"] = "seat" + seat, ["avatar"] = "" });
                }
                Push("table", new JsonObject { ["action"] = "settle", ["isMatchOver"] = true, ["stateInfo"] = new JsonObject { ["stateId"] = 4 }, ["scoreBoard"] = board });
            }
            return "table";
        }
    }
}
