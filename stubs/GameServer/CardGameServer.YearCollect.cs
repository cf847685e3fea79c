// Plain stand-in for the game server's year collection, a picture puzzle (dizhu "yearCollectInfo", "yearCollectExchange",
// "yearCollectRewards"), a part of CardGameServer. Its YearCollectCells cells are each exchanged for one puzzle piece;
// each player holds YearCollectPieces piece at the start (more come from games, none here). The milestones
// (YearCollectMilestones) each pay their coins once when that many cells are held; a milestone not reached or taken,
// and an exchange with no piece or of a cell held, are refused with their message.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int YearCollectCells = 10, YearCollectPieces = 1;
        public static readonly (int needCount, long coins)[] YearCollectMilestones = { (1, 2000), (5, 10000), (10, 50000) };
        public const string YearCollectNotReached = "This milestone is not reached or is taken.";

        private readonly Dictionary<int, YearCollect> yearCollects = new Dictionary<int, YearCollect>();

        private class YearCollect
        {
            public readonly HashSet<int> cells = new HashSet<int>(), taken = new HashSet<int>();
            public int pieces = YearCollectPieces;
        }

        private static bool IsYearCollectRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("yearCollect");

        private static JsonArray YearCollectProcess(YearCollect puzzle) => new JsonArray(YearCollectMilestones.Select(m => (JsonNode)new JsonObject
        {
            ["needCount"] = m.needCount, ["state"] = puzzle.taken.Contains(m.needCount) ? 2 : puzzle.cells.Count >= m.needCount ? 1 : 0,
            ["rewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = m.coins, ["desc"] = m.coins + " coins", ["pic"] = "" }),
        }).ToArray());

        private void AnswerYearCollect(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            YearCollect puzzle;
            lock (yearCollects)
                if (!yearCollects.TryGetValue(userId, out puzzle))
                    yearCollects[userId] = puzzle = new YearCollect();
            result["msg"] = "";
            lock (puzzle)
                switch (action)
                {
                    case "yearCollectInfo":
                        result["puzzle"] = new JsonArray(Enumerable.Range(1, YearCollectCells).Select(id => (JsonNode)new JsonObject
                        {
                            ["id"] = id, ["type"] = "normal", ["isHave"] = puzzle.cells.Contains(id), ["isNew"] = false, ["desc"] = "Cell " + id, ["exchange"] = 1,
                        }).ToArray());
                        result["pieceCount"] = puzzle.pieces;
                        result["pieceItemId"] = "item:puzzlePiece";
                        result["leftTime"] = 7 * 24 * 3600;
                        result["process"] = YearCollectProcess(puzzle);
                        break;
                    case "yearCollectExchange":
                        int cell = (int?)parameters?["puzzleId"] ?? 0;
                        bool exchanged = puzzle.pieces > 0 && cell >= 1 && cell <= YearCollectCells && puzzle.cells.Add(cell);
                        if (exchanged) puzzle.pieces--;
                        result["msg"] = exchanged ? "" : "No piece for this cell.";
                        result["puzzleId"] = cell;
                        break;
                    case "yearCollectRewards":
                        int need = (int?)parameters?["needCount"] ?? 0;
                        var milestone = YearCollectMilestones.FirstOrDefault(m => m.needCount == need);
                        bool paid = milestone.needCount > 0 && puzzle.cells.Count >= need && puzzle.taken.Add(need);
                        result["msg"] = paid ? "" : YearCollectNotReached;
                        result["rewards"] = paid ? new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = milestone.coins }) : new JsonArray();
                        result["process"] = YearCollectProcess(puzzle);
                        if (paid)
                        {
                            player.chip += milestone.coins;
                            Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                        }
                        break;
                }
        }
    }
}
