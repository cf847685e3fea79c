// Plain stand-in for the game server's marbles (dizhu "marbles_info", "marbles_draw", "marbles_hit_block", "marbles_turn",
// "marbles_battle_rws_info", "receive_marbles_battle_rws", "marbles_rank_info"), a part of CardGameServer. Its nine holes
// hold MarblesHoles coins; each player holds MarblesBalls colourful marbles at the start (more bought through billing,
// which answers unpaid). A fire from a launcher uses one marble for a hole at random, whose coins are paid at once; one
// with no marble left is refused. A ball of that fire that hits a milestone target (left, mid, right) moves its
// MarblesMilestones progress one on; a full one pays its reward (the mid one a turn of the turntable) and starts again;
// a hit with no ball of a fire left to make it is refused (no target named). A turn uses a turn for one of the
// MarblesTurnPrizes not won yet (all won, they come back), paid at once; one without a turn is refused. The pass's
// tiers (MarblesPassTiers, by the marbles used) pay their free rewards once, on a tier reached; a claim with none is
// refused with an empty reward; its paid track stays locked (its product bought through billing). The rank ranks every
// player the server has a marbles record of by the coins won from the holes, then by user id.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int MarblesBalls = 1;
        public static readonly long[] MarblesHoles = { 100, 200, 500, 1000, 5000, 1000, 500, 200, 100 };

        /// <summary>The milestone targets: the hits each takes to be full and the coins it then pays (the mid one gives a turn).</summary>
        public static readonly (string side, int hits, long coins)[] MarblesMilestones = { ("left", 3, 2000), ("mid", 1, 0), ("right", 3, 2000) };

        /// <summary>The turntable's eight prizes, in coins.</summary>
        public static readonly long[] MarblesTurnPrizes = { 300, 500, 800, 1000, 1500, 2000, 3000, 8000 };

        /// <summary>The pass's tiers: the marbles used to reach each and its free reward in coins.</summary>
        public static readonly (int marbles, long coins)[] MarblesPassTiers = { (1, 1000), (3, 2000), (5, 3000), (10, 5000), (20, 10000) };

        /// <summary>The coins of the rank's first three places, shown beside the rank.</summary>
        public static readonly long[] MarblesRankRewards = { 50000, 20000, 10000 };

        private sealed class MarblesRecord
        {
            public int balls = MarblesBalls, used, flying, turn;
            public long won;
            public readonly int[] progress = new int[3];
            public readonly List<int> turnsWon = new List<int>();
            public readonly HashSet<int> tiersTaken = new HashSet<int>();
        }

        private readonly Dictionary<int, MarblesRecord> marbles = new Dictionary<int, MarblesRecord>();

        private static bool IsMarblesRequest(string cmd, string action) => cmd == "dizhu" && (action.StartsWith("marbles_") || action == "receive_marbles_battle_rws");

        private void AnswerMarbles(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            lock (marbles)
            {
                if (!marbles.TryGetValue(userId, out MarblesRecord record))
                    marbles[userId] = record = new MarblesRecord();
                switch (action)
                {
                    case "marbles_info":
                        result["status"] = 1;
                        result["remainTimes"] = 7 * 24 * 3600;
                        // The shop's pack: the alarm clock, with a colourful marble (item:19463, the board's count) given with
                        // each, as the pack's window reads its two items.
                        result["probInfoH"] = MarblesProduct("marbles", "6");
                        result["probInfoH"]["items"] = new JsonArray(new JsonObject { ["itemId"] = "item:alarmClock", ["count"] = 1 }, new JsonObject { ["itemId"] = "item:19463", ["count"] = 1 });
                        result["turn_reward_list"] = new JsonArray(record.turnsWon.Select(i => (JsonNode)i).ToArray());
                        result["turn"] = record.turn;
                        result["turn_rewards"] = new JsonArray(MarblesTurnPrizes.Select((coins, i) => (JsonNode)new JsonObject
                        {
                            ["id"] = i + 1, ["rewards"] = new JsonArray(Reward("user:chip", coins)), ["weight"] = 1,
                        }).ToArray());
                        result["pay"] = new JsonObject(MarblesMilestones.Select((m, i) => KeyValuePair.Create(m.side, (JsonNode)MarblesMilestone(record, i))));
                        result["pHoleData"] = new JsonArray(MarblesHoles.Select(coins => (JsonNode)coins).ToArray());
                        break;
                    case "marbles_draw":
                        int launcher = (int?)parameters?["drawIndex"] ?? 0;
                        var rewards = new JsonArray();
                        string drawRet = "";
                        if (record.balls > 0 && launcher >= 1 && launcher <= 5)
                        {
                            int hole;
                            lock (turnplateRandom)
                                hole = turnplateRandom.Next(MarblesHoles.Length);
                            record.balls--;
                            record.used++;
                            record.flying = 1;
                            record.won += MarblesHoles[hole];
                            PayMarbles(player, userId, MarblesHoles[hole]);
                            rewards.Add(Reward("user:chip", MarblesHoles[hole]));
                            drawRet = launcher + ":" + (hole + 1);
                        }
                        result["rewards"] = rewards;
                        result["drawRet"] = drawRet;
                        result["ballCount"] = rewards.Count;
                        break;
                    case "marbles_hit_block":
                        int side = System.Array.FindIndex(new[] { "leftHit", "midHit", "rightHit" }, key => ((int?)parameters?[key] ?? 0) == 1);
                        result["rewards"] = new JsonArray();
                        if (side < 0 || record.flying == 0)
                            break;
                        record.flying--;
                        var milestone = MarblesMilestones[side];
                        record.progress[side]++;
                        result[milestone.side] = MarblesMilestone(record, side);
                        if (record.progress[side] < milestone.hits)
                            break;
                        record.progress[side] = 0;
                        result["refresh"] = MarblesMilestone(record, side)["rewards"].DeepClone();
                        if (milestone.coins > 0)
                        {
                            PayMarbles(player, userId, milestone.coins);
                            result["rewards"] = new JsonArray(Reward("user:chip", milestone.coins));
                        }
                        else
                            result["turn"] = ++record.turn;
                        break;
                    case "marbles_turn":
                        var prize = new JsonArray();
                        if (record.turn > 0)
                        {
                            if (record.turnsWon.Count == MarblesTurnPrizes.Length)
                                record.turnsWon.Clear();
                            int[] left = Enumerable.Range(0, MarblesTurnPrizes.Length).Except(record.turnsWon).ToArray();
                            int sector;
                            lock (turnplateRandom)
                                sector = left[turnplateRandom.Next(left.Length)];
                            record.turn--;
                            record.turnsWon.Add(sector);
                            PayMarbles(player, userId, MarblesTurnPrizes[sector]);
                            prize.Add(Reward("user:chip", MarblesTurnPrizes[sector]));
                        }
                        result["rewards"] = prize;
                        result["turn"] = record.turn;
                        result["turn_reward_list"] = new JsonArray(record.turnsWon.Select(i => (JsonNode)i).ToArray());
                        break;
                    case "marbles_battle_rws_info":
                        result["product"] = MarblesProduct("marbles_pass", "30");
                        result["normalRewards"] = new JsonArray(MarblesPassTiers.Select((tier, i) => (JsonNode)MarblesPassTier(record, i, record.tiersTaken.Contains(i))).ToArray());
                        result["payRewards"] = new JsonArray(MarblesPassTiers.Select((tier, i) => (JsonNode)MarblesPassTier(record, i, false)).ToArray());
                        result["isPay"] = 0;
                        result["level"] = MarblesPassTiers.Count(tier => record.used >= tier.marbles);
                        result["marblesNum"] = record.used;
                        break;
                    case "receive_marbles_battle_rws":
                        var paid = new JsonArray();
                        for (int i = 0; i < MarblesPassTiers.Length; i++)
                            if (record.used >= MarblesPassTiers[i].marbles && record.tiersTaken.Add(i))
                            {
                                PayMarbles(player, userId, MarblesPassTiers[i].coins);
                                paid.Add(Reward("user:chip", MarblesPassTiers[i].coins));
                            }
                        result["rewards"] = paid;
                        break;
                    case "marbles_rank_info":
                        List<JsonObject> rows;
                        lock (players)
                            rows = marbles.Where(r => players.ContainsKey(r.Key)).OrderByDescending(r => r.Value.won).ThenBy(r => r.Key)
                                .Select((r, i) => new JsonObject { ["userId"] = r.Key, ["rank"] = i + 1, ["luckyScore"] = r.Value.won, ["name"] = players[r.Key].name, ["purl"] = "" })
                                .ToList();
                        JsonObject own = rows.First(r => (int)r["userId"] == userId);
                        result["rankinfo"] = new JsonObject
                        {
                            ["ranks"] = new JsonArray(rows.Select(r => (JsonNode)r).ToArray()),
                            ["myRank"] = new JsonObject { ["rank"] = own.DeepClone() },
                        };
                        result["rewardsinfo"] = new JsonArray(MarblesRankRewards.Select((coins, i) => (JsonNode)new JsonObject
                        {
                            ["rank"] = i + 1, ["rewards"] = new JsonArray(Reward("user:chip", coins)),
                        }).ToArray());
                        return;
                }
                if (action != "marbles_info" && action != "marbles_draw")
                    return;
                result["colorfulBallCount"] = record.balls;
                // The pass's state on the board: 0 a tier to claim, else the marbles to the next tier (-1: none left).
                int next = System.Array.FindIndex(MarblesPassTiers, tier => record.used < tier.marbles);
                result["battleState"] = Enumerable.Range(0, MarblesPassTiers.Length).Any(i => record.used >= MarblesPassTiers[i].marbles && !record.tiersTaken.Contains(i))
                    ? 0 : next < 0 ? -1 : MarblesPassTiers[next].marbles - record.used;
            }
        }

        private static JsonObject MarblesProduct(string id, string price) =>
            new JsonObject { ["id"] = id, ["name"] = "", ["price"] = price, ["buy_type"] = "", ["items"] = new JsonArray() };

        /// <summary>A milestone target as the board shows it: its reward, the hits it takes and those made.</summary>
        private static JsonObject MarblesMilestone(MarblesRecord record, int side) => new JsonObject
        {
            ["rewards"] = MarblesMilestones[side].coins > 0 ? new JsonArray(Reward("user:chip", MarblesMilestones[side].coins)) : new JsonArray(),
            ["max_p"] = MarblesMilestones[side].hits, ["process"] = record.progress[side],
        };

        /// <summary>A pass tier of one track: its reward and state (0 taken, 1 to claim, 2 not reached).</summary>
        private static JsonObject MarblesPassTier(MarblesRecord record, int tier, bool taken) => new JsonObject
        {
            ["rewards"] = new JsonArray(Reward("user:chip", MarblesPassTiers[tier].coins)),
            ["state"] = taken ? 0 : record.used >= MarblesPassTiers[tier].marbles ? 1 : 2,
            ["grade"] = tier + 1, ["num"] = MarblesPassTiers[tier].marbles,
        };

        private void PayMarbles(Player player, int userId, long coins)
        {
            player.chip += coins;
            Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
        }
    }
}
