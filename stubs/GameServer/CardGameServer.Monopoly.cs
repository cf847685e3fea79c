// Plain stand-in for the game server's monopoly board, an event of the seasonal collection (dizhu "acMonopolyInfo",
// "acMonopolyMapInfo", "acMonopolyUseDice"), a part of CardGameServer. Each map ("normal", "advanced") is a ring of
// MonopolyGrids coin cells (grid type 1, the value its coins); no task, turntable or magnet is open. Each player's
// record holds the cell the player stands on in each map and MonopolyDice dice (more are bought through billing, which
// answers unpaid). A roll that the player's dice allow uses one, moves the player one to six cells (a control dice the
// player has none of) and pays the cell landed on; without a dice the roll is refused with its message.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int MonopolyDice = 1;
        public const string MonopolyNoDice = "Not enough dice.";
        public static readonly long[] MonopolyGrids = { 0, 500, 1000, 200, 2000, 300, 800, 5000, 100, 1500, 400, 3000 };

        /// <summary>Each player's dice left and cell in each map, by user id.</summary>
        private readonly Dictionary<int, (int dice, Dictionary<string, int> cells)> monopoly = new Dictionary<int, (int, Dictionary<string, int>)>();

        private static bool IsMonopolyRequest(string cmd, string action)
            => cmd == "dizhu" && (action == "acMonopolyInfo" || action == "acMonopolyMapInfo" || action == "acMonopolyUseDice");

        private static JsonObject MonopolyTask() => new JsonObject { ["show"] = false, ["needCount"] = 10, ["rewards"] = new JsonArray() };

        private void AnswerMonopoly(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            (int dice, Dictionary<string, int> cells) record;
            lock (monopoly)
                if (!monopoly.TryGetValue(userId, out record))
                    monopoly[userId] = record = (MonopolyDice, new Dictionary<string, int>());
            string map = (string)parameters?["mapType"] ?? "normal";
            record.cells.TryGetValue(map, out int cell);
            result["userId"] = userId;
            result["isOk"] = true;
            result["errMsg"] = "";
            switch (action)
            {
                case "acMonopolyInfo":
                    result["enterMap"] = "normal";
                    result["redPointState"] = new JsonObject { ["normal"] = record.dice > 0 ? 1 : 0, ["advanced"] = 0 };
                    break;
                case "acMonopolyMapInfo":
                    result["mapType"] = map;
                    result["targetMsg"] = "";
                    result["leftTime"] = 7 * 24 * 3600;
                    result["vipRewardK"] = Numbers(Enumerable.Range(0, PrivilegeLevels).Select(l => 0));
                    result["task"] = MonopolyTask();
                    result["turntableTimes"] = 0;
                    result["turntableRewards"] = new JsonArray();
                    result["diceCount"] = record.dice;
                    result["gridTypeList"] = Numbers(MonopolyGrids.Select(g => 1));
                    result["gridValueList"] = Longs(MonopolyGrids);
                    result["location"] = cell;
                    result["ctrlDiceCount"] = 0;
                    result["magnet"] = 0;
                    result["pointDouble"] = 0;
                    break;
                case "acMonopolyUseDice":
                    string kind = (string)parameters?["diceType"] ?? "dice";
                    if (kind != "dice" || record.dice <= 0)
                    {
                        result["isOk"] = false;
                        result["errMsg"] = MonopolyNoDice;
                        break;
                    }
                    int point;
                    lock (turnplateRandom)
                        point = 1 + turnplateRandom.Next(6);
                    cell = (cell + point) % MonopolyGrids.Length;
                    lock (monopoly)
                    {
                        record.cells[map] = cell;
                        monopoly[userId] = record = (record.dice - 1, record.cells);
                    }
                    player.chip += MonopolyGrids[cell];
                    result["mapType"] = map;
                    result["diceType"] = kind;
                    result["dicePoint"] = point;
                    result["location"] = cell;
                    result["diceCount"] = record.dice;
                    result["newGridList"] = Numbers(MonopolyGrids.Select(g => 1));
                    result["newValueList"] = Longs(MonopolyGrids);
                    result["rewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = MonopolyGrids[cell], ["id"] = 0, ["isBigReward"] = 0 });
                    result["events"] = new JsonArray(new JsonObject { ["gridType"] = 1, ["gridValue"] = MonopolyGrids[cell], ["location"] = cell });
                    result["task"] = MonopolyTask();
                    Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    break;
            }
        }
    }
}
