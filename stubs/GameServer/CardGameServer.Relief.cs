// Plain stand-in for the game server's relief (dizhu "apply_startup_fund"), a part of CardGameServer, listed in the
// welfare list as its "startup_fund" entry. A player whose coins are below ReliefLine may take the relief,
// ReliefChips coins, ReliefTimes times a day; the entry then offers it (state 1). A claim with the coins at the line
// or above, or with no relief left today, is refused with the server's word (the entry's tips, state 0).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const long ReliefLine = 20000, ReliefChips = 15000;
        public const int ReliefTimes = 2;
        public const string ReliefRefused = "coins above the relief line";

        /// <summary>Reliefs taken by player: the day and how many that day.</summary>
        private readonly Dictionary<int, (DateTime day, int taken)> reliefs = new Dictionary<int, (DateTime, int)>();

        private int ReliefsTaken(int userId)
        {
            lock (reliefs)
                return reliefs.TryGetValue(userId, out var r) && r.day == DateTime.Today ? r.taken : 0;
        }

        private string ReliefRefusal(Player player, int userId)
            => player.chip >= ReliefLine ? ReliefRefused : ReliefsTaken(userId) >= ReliefTimes ? "no relief left today" : "";

        /// <summary>The welfare list's relief entry: offered (state 1) below the line while reliefs are left.</summary>
        private JsonObject ReliefEntry(Player player, int userId)
        {
            string refusal = ReliefRefusal(player, userId);
            return new JsonObject { ["typeId"] = "startup_fund", ["pic"] = "", ["tips"] = refusal, ["count"] = ReliefTimes - ReliefsTaken(userId), ["countDown"] = 0, ["state"] = refusal == "" ? 1 : 0 };
        }

        private void AnswerRelief(JsonObject result, Player player, int userId)
        {
            string refusal = ReliefRefusal(player, userId);
            result["errMsg"] = refusal;
            if (refusal != "") return;
            int taken = ReliefsTaken(userId) + 1;
            lock (reliefs) reliefs[userId] = (DateTime.Today, taken);
            player.chip += ReliefChips;
            result["rewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = ReliefChips, ["desc"] = "chips", ["pic"] = "" });
            result["data"] = new JsonObject { ["isExtra"] = 0, ["amount"] = ReliefChips, ["bonusMulti"] = 1, ["vipCount"] = 0, ["totalCount"] = ReliefTimes, ["currentCount"] = taken };
            Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
        }
    }
}
