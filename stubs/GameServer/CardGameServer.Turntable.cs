// Plain stand-in for the game server's lucky wheel (hall "get_turnplate_*", "send_turnplate_reward"), a part of
// CardGameServer. Each player has TurnplateSpins free spin a day (no spin here is bought with an ad). The wheel's eight
// prizes are coins; a spin that the player's spins allow picks one at random and keeps it until it is paid out
// (send_turnplate_reward), which uses the spin and gives the coins. Without a spin left the spin is refused: no prize
// is picked and nothing is paid. The red-point query ("query_red_point_state") reports the spins left under
// "turnplate" when it is asked for, and no red point on the lobby's drawer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int TurnplateSpins = 1;

        /// <summary>The wheel's prizes, by slot: coins.</summary>
        public static readonly int[] TurnplatePrizes = { 100, 200, 500, 1000, 2000, 5000, 10000, 50000 };

        private readonly Dictionary<int, Turnplate> turnplates = new Dictionary<int, Turnplate>();
        private readonly Random turnplateRandom = new Random();

        private class Turnplate
        {
            public int left = TurnplateSpins;
            public int? picked;
        }

        private static bool IsTurntableRequest(string cmd, string action, JsonNode parameters)
            => cmd == "hall" && (action.Contains("turnplate")
                || (action == "query_red_point_state" && (parameters?["redPoints"] as JsonArray)?.Any(k => (string)k == "turnplate") == true));

        private static JsonObject TurnplatePrize(int slot) => new JsonObject
        {
            ["rewardId"] = slot + 1, ["itemId"] = "user:chip", ["count"] = TurnplatePrizes[slot], ["desc"] = TurnplatePrizes[slot] + " coins",
            ["pic"] = "", ["picShow"] = "", ["isCashEnvelope"] = false,
        };

        private Turnplate WheelOf(int userId)
        {
            Turnplate wheel;
            lock (turnplates)
                if (!turnplates.TryGetValue(userId, out wheel))
                    turnplates[userId] = wheel = new Turnplate();
            return wheel;
        }

        /// <summary>The lucky wheel's red point: the player's spins left.</summary>
        private JsonObject TurnplateRedPoint(int userId) =>
            new JsonObject { ["key"] = "turnplate", ["count"] = WheelOf(userId).left, ["totalTimes"] = TurnplateSpins, ["totalFreeTimes"] = TurnplateSpins };

        private void AnswerTurntable(string action, JsonObject result, Player player, int userId)
        {
            Turnplate wheel = WheelOf(userId);
            switch (action)
            {
                case "query_red_point_state":
                    result["states"] = new JsonArray(TurnplateRedPoint(userId));
                    result["drawerRedPoint"] = new JsonArray();
                    break;
                case "get_turnplate_times":
                    result["totalTimes"] = TurnplateSpins;
                    result["leftTimes"] = wheel.left;
                    break;
                case "get_turnplate_rewards_list":
                    result["freeTimes"] = wheel.left;
                    result["leftTimes"] = wheel.left;
                    result["rewardIdToPoint"] = 1;
                    result["multiple"] = 1;
                    result["rewardsList"] = new JsonArray(Enumerable.Range(0, TurnplatePrizes.Length).Select(s => (JsonNode)TurnplatePrize(s)).ToArray());
                    break;
                case "get_turnplate_result_reward":
                    lock (turnplateRandom)
                        wheel.picked = wheel.left > 0 ? turnplateRandom.Next(TurnplatePrizes.Length) : null;
                    result["resultReward"] = wheel.picked is int slot ? TurnplatePrize(slot) : null;
                    break;
                case "send_turnplate_reward":
                    result["multiple"] = 1;
                    result["cdTime"] = 0;
                    if (wheel.picked is int paid && wheel.left > 0)
                    {
                        wheel.left--;
                        player.chip += TurnplatePrizes[paid];
                        result["reward"] = TurnplatePrize(paid);
                    }
                    wheel.picked = null;
                    break;
            }
        }
    }
}
