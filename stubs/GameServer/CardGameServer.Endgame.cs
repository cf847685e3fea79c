// Plain stand-in for the game server's endgame puzzles (dizhu "endgame_v2_*"), a part of CardGameServer. It keeps each
// player's puzzle record (the level reached, hearts, diamonds) and the hands of the level under way. The levels are
// the puzzle layouts the client ships (Config/canju_default.json beside the program: playerCards for the player, the
// farmer, robotCards for the landlord). A start costs the level's hearts unless the level is cleared already, and is
// refused without them; each play of the player is answered with the landlord's play, which EndgameAnswer works out
// (the host hands it the client's own solver); a reported win of the level reached opens the next one. The endgame
// match (room EndgameMatchRoom) shows its rules and fee (EndgameMatchFee hearts); its quick start takes the fee and
// seats the player at the match's waiting table (its stage: CardGameServer.EndgameMatch.cs), or is refused (code 2)
// without the hearts to pay it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The landlord's answer: (the player's hand after the play, the landlord's hand, the play) to the cards it plays, none to pass.</summary>
        public Func<List<int>, List<int>, List<int>, List<int>> EndgameAnswer;

        /// <summary>The puzzle layouts, by level id.</summary>
        public string EndgameLevelsFile = Path.Combine(AppContext.BaseDirectory, "Resources", "Assets", "AssetsDDZ", "Res", "Config", "canju_default.json");

        public const int EndgameHeartLimit = 5, EndgameHeartCost = 1, EndgameMatchRoom = 901;

        /// <summary>The hearts the endgame match costs.</summary>
        public int EndgameMatchFee = 1;

        private readonly Dictionary<int, Endgame> endgames = new Dictionary<int, Endgame>();

        private class Endgame
        {
            public int level = 1, hearts = EndgameHeartLimit, diamonds, challenges;
            public List<int> farmer = new List<int>(), landlord = new List<int>();
        }

        private JsonObject EndgameLevels() => (JsonObject)JsonNode.Parse(File.ReadAllText(EndgameLevelsFile))["levelConfigs"];

        /// <summary>The endgame puzzles' and the endgame match's requests, the match room's quick start among them.</summary>
        private static bool IsEndgameRequest(string cmd, string action, JsonNode parameters)
            => action.StartsWith("endgame_v2_") || action.StartsWith("egm_")
               || ((cmd == "quick_start" || cmd == "table") && (int?)parameters?["roomId"] == EndgameMatchRoom)
               || (action == "entry_ticket_animation" && (int?)parameters?["quickStartParams"]?["roomId"] == EndgameMatchRoom);

        /// <summary>Fills the reply to an endgame request and gives the reply's cmd.</summary>
        private string AnswerEndgame(string cmd, string action, JsonNode parameters, JsonObject result, int userId)
        {
            Endgame game;
            lock (endgames)
                if (!endgames.TryGetValue(userId, out game))
                    endgames[userId] = game = new Endgame();
            pushes = new List<JsonObject>();
            if (cmd == "table")
                return AnswerEndgameMatchTable(action, parameters, result, game, userId);
            int levelId = (int?)parameters?["levelId"] ?? 0;
            switch (action)
            {
                case "endgame_v2_hall_info":
                    result["endgameV2Switch"] = 1;
                    result["oldEndgameSwitch"] = 0;
                    break;
                case "endgame_v2_info":
                    JsonObject levels = EndgameLevels();
                    result["currentLevel"] = game.level.ToString();
                    result["totalLevel"] = levels.Count;
                    result["bigRound"] = new JsonArray();
                    result["diamond"] = game.diamonds;
                    result["hp"] = game.hearts;
                    result["hpLimit"] = EndgameHeartLimit;
                    result["cdRemain"] = 0;
                    break;
                case "endgame_v2_level_info":
                    result["goal"] = "";
                    result["rewards"] = new JsonArray();
                    result["hpCost"] = EndgameHeartCost;
                    break;
                case "endgame_v2_game_start":
                    levels = EndgameLevels();
                    JsonNode layout = levels[levelId.ToString()];
                    bool paid = levelId < game.level || game.hearts >= EndgameHeartCost;
                    if (paid && levelId >= game.level) game.hearts -= EndgameHeartCost;
                    result["levelId"] = levelId;
                    result["hpCost"] = paid && layout != null ? "success" : "fail";
                    result["hp"] = game.hearts;
                    result["levelCount"] = levels.Count;
                    if (paid && layout != null)
                    {
                        game.farmer = layout["playerCards"].AsArray().Select(c => (int)c).ToList();
                        game.landlord = layout["robotCards"].AsArray().Select(c => (int)c).ToList();
                        game.challenges++;
                        result["farmerHand"] = new JsonArray(game.farmer.Select(c => (JsonNode)c).ToArray());
                        result["landlordHand"] = new JsonArray(game.landlord.Select(c => (JsonNode)c).ToArray());
                        result["challengeCount"] = game.challenges;
                        result["clearGamerCount"] = 0;
                        result["predata"] = "";
                    }
                    break;
                case "endgame_v2_play_card":
                    List<int> play = parameters?["cards"]?.AsArray().Select(c => (int)c).ToList() ?? new List<int>();
                    game.farmer.RemoveAll(play.Contains);
                    List<int> answer = new List<int>();
                    if (game.farmer.Count > 0 && game.landlord.Count > 0 && EndgameAnswer != null)
                        answer = EndgameAnswer(new List<int>(game.farmer), new List<int>(game.landlord), play) ?? answer;
                    game.landlord.RemoveAll(answer.Contains);
                    result["aiOutCard"] = new JsonArray(answer.Select(c => (JsonNode)c).ToArray());
                    break;
                case "endgame_v2_win_lose":
                    int status = (int?)parameters?["status"] ?? 0;
                    if (status == 2 && levelId == game.level) game.level++;
                    result["levelId"] = levelId.ToString();
                    result["valid"] = true;
                    result["playerStatus"] = status;
                    result["playTime"] = (int?)parameters?["time"] ?? 0;
                    result["rank"] = 0;
                    break;
                case "endgame_v2_hp_restore_ui":
                    result["adEnable"] = false;
                    result["diamondEnable"] = false;
                    result["purchaseEnable"] = false;
                    foreach (string way in new[] { "diamond", "purchase", "standardGame" })
                        result[way] = new JsonObject { ["switch"] = 0 };
                    break;
                case "endgame_v2_hp_restore":
                    result["hp"] = game.hearts;
                    result["diamond"] = game.diamonds;
                    break;
                case "egm_info":
                    result["roomId"] = EndgameMatchRoom;
                    result["rewards"] = new JsonArray();
                    result["rules"] = new JsonArray();
                    result["feeData"] = new JsonArray(new JsonObject { ["count"] = EndgameMatchFee, ["itemId"] = "item:14302" });
                    result["curHp"] = game.hearts;
                    result["maxHp"] = EndgameHeartLimit;
                    break;
                case "egm_fee":
                    result["roomId"] = EndgameMatchRoom;
                    result["can_enter"] = game.hearts >= EndgameMatchFee;
                    result["msg"] = game.hearts >= EndgameMatchFee ? $"fee: {EndgameMatchFee} hearts" : $"fee: {EndgameMatchFee} hearts, {game.hearts} left";
                    break;
                case "entry_ticket_animation":
                    result["showAnimation"] = false;
                    result["roomId"] = EndgameMatchRoom;
                    result["quickStartParams"] = parameters["quickStartParams"].DeepClone();
                    break;
                case "":
                    bool canPay = game.hearts >= EndgameMatchFee;
                    if (canPay) game.hearts -= EndgameMatchFee;
                    result["action"] = "enter_wait_table";
                    result["code"] = canPay ? 0 : 2;
                    result["roomId"] = EndgameMatchRoom;
                    result["displayTime"] = 0;
                    if (canPay) PushEndgameMatchStart(game, userId);
                    return "room";
            }
            return cmd;
        }
    }
}
