// The card-game server stand-in's gandengyan and zhahongyan tables (not rebuilt): four seats of five cards from one deck, played as the
// tables without bidding play (CardGameServer.Table.Play.cs), in the fields its table reads: the dealer and the wild
// cards (the jokers) of game_ready, the trick of next and card (a seat that follows is told it cannot catch: it passes), the
// cards left in the deck, and game_win's seats as [change, chips, 0, final change, text] with each seat's identity.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The wild cards: the two jokers.</summary>
        static readonly int[] Jokers = { 52, 53 };

        /// <summary>Gives a zhahongyan table's messages gandengyan's fields, and its game_win the table it settles, the seats
        /// out in order and each seat's [change, chips].</summary>
        private static void ZhaHongYanMessage(Table table, string cmd, string action, JsonObject result)
        {
            GanDengYanMessage(table, cmd, action, result);
            if (action != "game_win") return;
            int winner = (int)result["firstWinSeatId"];
            result["tableId"] = table.tableId;
            result["winSeatId"] = winner;
            result["winSeqDict"] = new JsonObject { [winner.ToString()] = 1 };
            result["isShowWindow"] = true;
            var settled = new JsonArray();
            var chips = new JsonObject();
            for (int seat = 1; seat <= table.rules.Seats; seat++)
            {
                settled.Add(seat);
                chips[seat.ToString()] = new JsonArray(result["seat" + seat][0].DeepClone(), result["seat" + seat][1].DeepClone());
            }
            result["settleSeatIds"] = settled;
            result["winLoseChips"] = chips;
        }

        /// <summary>Gives a gandengyan table's messages the fields its table reads.</summary>
        private static void GanDengYanMessage(Table table, string cmd, string action, JsonObject result)
        {
            JsonObject stat = result["stat"] as JsonObject;
            bool newTrick = (int?)stat?["topseat"] == 0;
            if (stat != null)
            {
                stat["allWildSet"] = Ids(Jokers);
                stat["revivingSeat"] = new JsonArray(0, 0, 0, 0);
                stat["isNewTrick"] = newTrick;
                stat["gdyTipCard"] = new JsonArray();
                stat["topCardPoint"] = 0;
                stat["call"] = 0;
            }
            int deck = 54 * table.rules.Decks - table.rules.Seats * table.rules.HandSize;
            switch (cmd == "table_call" ? action : cmd)
            {
                case "game_ready":
                    result["landlordSeat"] = table.firstSeat;
                    result["wildCard"] = 53;
                    result["allWildSet"] = Ids(Jokers);
                    result["shouChuRoulette"] = false;
                    result["tileRemainingCount"] = deck;
                    break;
                case "next":
                    result["autoPass"] = 0;
                    result["canCatchCards"] = newTrick ? 1 : 0;
                    break;
                case "card":
                    int cards = result["cards"].AsArray().Count;
                    result["playCardTypeId"] = cards > 0 ? 1 : 0;
                    result["isTrickEnd"] = false;
                    result["tableMultiTotal"] = 1;
                    result["upStairsMulti"] = 1;
                    // Each card as [card, the card it shows as]: no wild card stands in for another.
                    result["sortCards"] = new JsonArray(result["cards"].AsArray().Select(card => (JsonNode)new JsonArray((int)card, (int)card)).ToArray());
                    break;
                case "game_win":
                    var identity = new JsonArray();
                    for (int seat = 1; seat <= table.rules.Seats; seat++)
                    {
                        JsonArray change = result["seat" + seat].AsArray();
                        long delta = (long)change[0];
                        result["seat" + seat] = new JsonArray(delta, change[1].DeepClone(), 0, delta, "");
                        identity.Add(delta > 0 ? 1 : 0);
                    }
                    result["identity"] = identity;
                    result["dizhuwin"] = 1;
                    result["publicmulti"] = 1;
                    result["basemulti"] = 1;
                    result["closeDoor"] = new JsonArray();
                    result["resultTag"] = new JsonArray(Enumerable.Repeat<JsonNode>(null, table.rules.Seats).Select(_ => (JsonNode)"").ToArray());
                    result["settleText"] = "";
                    result["stat"] = new JsonObject { ["state"] = 199, ["chuntian"] = 0, ["topCardTypeId"] = 0, ["dizhu"] = table.firstSeat };
                    break;
            }
        }
    }
}
