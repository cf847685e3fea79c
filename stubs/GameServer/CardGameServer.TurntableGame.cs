// Plain stand-in for the game server's fortune wheel (dizhu "hyllTurntable*"), a part of CardGameServer. The wheel has
// fifteen slots, each a multiple of the base reward TurntableGameBase (the luxury wheel's own multiples), raised by the
// privilege bonus of the player's privilege level (0: no recharge). Each player holds TurntableGameTickets entry
// ticket a day of each kind (one-off and cumulative) for the plain wheel, and no bonus coupon (bought through billing,
// which answers unpaid) for the luxury wheel. A spin that the player's ticket or coupon allows picks a slot at random
// and pays its coins; without one it is refused (code -1) and nothing is picked.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int TurntableGameTickets = 1, TurntableGameSlots = 15;
        public const long TurntableGameBase = 1000;
        public const string TurntableGameCoupon = "item:1402";

        private static readonly int[] TurntableGameMultiples = { 1, 2, 3, 5, 1, 2, 8, 1, 3, 2, 10, 1, 2, 5, 20 };
        private static readonly int[] TurntableGameLuxuryMultiples = TurntableGameMultiples.Select(m => m * 5).ToArray();

        /// <summary>Each player's entry tickets by kind (1 one-off, 2 cumulative) and bonus coupons, by user id.</summary>
        private readonly Dictionary<int, FortuneWheel> fortuneWheels = new Dictionary<int, FortuneWheel>();

        private class FortuneWheel
        {
            public readonly Dictionary<int, int> tickets = new Dictionary<int, int> { [1] = TurntableGameTickets, [2] = TurntableGameTickets };
            public int coupons;
        }

        private static bool IsTurntableGameRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("hyllTurntable");

        private static JsonArray Numbers(IEnumerable<int> values) => new JsonArray(values.Select(v => (JsonNode)v).ToArray());

        private void AnswerTurntableGame(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            FortuneWheel wheel;
            lock (fortuneWheels)
                if (!fortuneWheels.TryGetValue(userId, out wheel))
                    fortuneWheels[userId] = wheel = new FortuneWheel();
            int[] bonus = Enumerable.Range(0, PrivilegeLevels).Select(l => l * 10).ToArray();
            const int level = 0;
            switch (action)
            {
                case "hyllTurntableEnter":
                    result["buffItem"] = new JsonObject { ["itemId"] = TurntableGameCoupon, ["count"] = wheel.coupons };
                    result["baseRewardValue"] = TurntableGameBase;
                    result["superMulti"] = TurntableGameLuxuryMultiples.Max();
                    result["currentLevel"] = level;
                    result["multiList"] = Numbers(TurntableGameMultiples);
                    result["superMultiList"] = Numbers(TurntableGameLuxuryMultiples);
                    result["vipBonusList"] = Numbers(bonus);
                    break;
                case "hyllTurntablePlay":
                    bool luxury = (bool?)parameters?["useBuff"] ?? false;
                    int kind = (int?)parameters?["ticketType"] ?? 0;
                    bool allowed = luxury ? wheel.coupons > 0 : wheel.tickets.TryGetValue(kind, out int left) && left > 0;
                    result["useBuff"] = luxury;
                    if (!allowed)
                    {
                        result["code"] = -1;
                    }
                    else
                    {
                        if (luxury) wheel.coupons--;
                        else wheel.tickets[kind]--;
                        int slot;
                        lock (turnplateRandom)
                            slot = turnplateRandom.Next(TurntableGameSlots);
                        long rewardBase = TurntableGameBase * (luxury ? TurntableGameLuxuryMultiples : TurntableGameMultiples)[slot];
                        long rewardVip = rewardBase * bonus[level] / 100;
                        player.chip += rewardBase + rewardVip;
                        result["code"] = 0;
                        result["turntableIndex"] = slot;
                        result["reward"] = new JsonObject { ["itemId"] = "user:chip", ["count"] = rewardBase + rewardVip };
                        result["rewardBase"] = rewardBase;
                        result["rewardVip"] = rewardVip;
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    }
                    result["buffItem"] = new JsonObject { ["itemId"] = TurntableGameCoupon, ["count"] = wheel.coupons };
                    break;
            }
        }
    }
}
