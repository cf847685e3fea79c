// The card-game server stand-in's landlord modes beside the classic (not rebuilt): the combo-bomb table's bawang call.
// When the bidding ends the player's seat is offered the call (bawang_call_start); a seat that makes it doubles the
// hand's multiple (bawang_call), and the seat to move is asked again (the call hides its buttons). The server's own
// seats never call it.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The modes whose tables offer the bawang call.</summary>
        static readonly HashSet<string> BawangModes = new HashSet<string> { "combo_bomb" };

        /// <summary>Offers the player's seat the bawang call once the landlord is known.</summary>
        private static void BawangStart(Table table, List<JsonObject> replies)
        {
            if (!BawangModes.Contains(table.playMode)) return;
            replies.Add(Message("table_call", "bawang_call_start", new JsonObject { ["seatId"] = 1, ["timerSeconds"] = 10 }));
        }

        /// <summary>A seat's bawang call: the hand's multiple doubles.</summary>
        private void Bawang(Table table, int seat, List<JsonObject> replies)
        {
            if (!BawangModes.Contains(table.playMode) || table.dizhu == 0) return;
            table.call *= 2;
            Log?.Invoke($"[game server] seat {seat} makes the bawang call");
            replies.Add(Message("table_call", "bawang_call", new JsonObject { ["seatId"] = seat, ["callMulti"] = table.call }));
        }
    }
}
