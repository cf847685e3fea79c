// The card-game server stand-in's qiwangwuersan table (not rebuilt): four seats of seven cards from one deck, played as
// the gandengyan table plays (CardGameServer.Table.GanDengYan.cs), the seat that follows told it cannot catch (it
// passes) and the seat that catches given its hint cards (qwwesTipCard: none), no wild cards; game_win's seats as gandengyan's, with
// each seat's table score (the cards it played).
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>Gives a qiwangwuersan table's messages gandengyan's fields, and the hint cards of its turns.</summary>
        private static void QiWangMessage(Table table, string cmd, string action, JsonObject result)
        {
            GanDengYanMessage(table, cmd, action, result);
            // No wild cards: each card, the jokers too, leads as a single.
            if (result.ContainsKey("allWildSet")) result["allWildSet"] = new JsonArray();
            if (result["stat"] is JsonObject stat)
            {
                stat["allWildSet"] = new JsonArray();
                stat["qwwesTipCard"] = new JsonArray();
                stat["topBombTypeId"] = 0;
                stat["seatMultiList"] = new JsonArray(0, 0, 0, 0);
            }
            // The settlement's table score of each seat: the cards it played.
            if (action == "game_win")
                result["scores"] = new JsonArray(Enumerable.Range(1, table.rules.Seats).Select(seat => (JsonNode)(table.rules.HandSize - table.hands[seat].Count)).ToArray());
        }
    }
}
