// Plain stand-in for the game server's feed-the-monkey house, the FeedMonkey event of the collection's period 20240715
// (dizhu "acFeedMonkeyInfo", "acFeedMonkey", "acFeedMonkeyRecvRwd"), a part of CardGameServer. A draw uses one of the
// player's raffle coins (shared with the wheels, CardGameServer.BajieTurnTable.cs; more are bought through billing,
// which answers unpaid): it feeds a coin prize of FeedMonkeyPrizes at random, paid at once, and a gourd. A single
// draw shows its prize; a continuous run draws until the player stops it or the coins run out, and its stop shows the
// run's prizes. Without a coin a draw is refused (code 2: the client offers the coins' pack) and nothing is fed. The
// gourds count towards the gourd's rewards (FeedMonkeyGourdRewards, coins at a count of gourds): a claim takes those
// reached and not yet taken, each once; a claim with none is refused with FeedMonkeyNoGourdReward. The house's ginseng
// and fish table, and its top prize, the role FeedMonkeyRole, are not won here.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public static readonly long[] FeedMonkeyPrizes = { 500, 1000, 2000, 5000 };
        public static readonly (int gourds, long coins)[] FeedMonkeyGourdRewards = { (1, 2000), (5, 10000), (10, 30000) };
        public const string FeedMonkeyGourd = "feedMonkey:gourd", FeedMonkeyRole = "item:17101";
        public const string FeedMonkeyNoGourdReward = "No gourd reward is reached.";

        private readonly Dictionary<int, MonkeyHouse> monkeyHouses = new Dictionary<int, MonkeyHouse>();

        private class MonkeyHouse
        {
            public int gourds;
            public readonly HashSet<int> taken = new HashSet<int>();
            /// <summary>The coins of the continuous run going on, shown at its stop.</summary>
            public long runCoins;
        }

        private static bool IsFeedMonkeyRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("acFeedMonkey");

        private static int[] ReachedGourdRewards(MonkeyHouse house) => Enumerable.Range(0, FeedMonkeyGourdRewards.Length)
            .Where(i => house.gourds >= FeedMonkeyGourdRewards[i].gourds && !house.taken.Contains(i)).ToArray();

        private static JsonObject GourdInfo(MonkeyHouse house) => new JsonObject
        {
            ["redPoint"] = ReachedGourdRewards(house).Length > 0 ? 1 : 0, ["itemId"] = FeedMonkeyGourd, ["count"] = house.gourds,
            ["gourdRewards"] = new JsonArray(FeedMonkeyGourdRewards.Select((r, i) => (JsonNode)new JsonObject
            {
                ["rewards"] = Reward("user:chip", r.coins), ["exp"] = r.gourds, ["recv"] = house.taken.Contains(i) ? 1 : 0,
            }).ToArray()),
        };

        private void AnswerFeedMonkey(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            int coins = RaffleCoins(userId);
            result["code"] = 0;
            result["errMsg"] = "";
            lock (monkeyHouses)
            {
                if (!monkeyHouses.TryGetValue(userId, out MonkeyHouse house))
                    monkeyHouses[userId] = house = new MonkeyHouse();
                switch (action)
                {
                    case "acFeedMonkeyInfo":
                        result["newbie"] = 0;
                        result["endTime"] = 7 * 24 * 3600;
                        result["ginsengCount"] = 0;
                        result["supreme"] = FeedMonkeyRole;
                        result["supremeHasGot"] = 0;
                        result["supremeChips"] = Reward("user:chip", 100000);
                        result["vipK"] = new JsonArray(Enumerable.Range(0, PrivilegeLevels).Select(l => (JsonNode)0).ToArray());
                        result["rewardTable"] = new JsonArray();
                        result["productInfo"] = new JsonObject
                        {
                            ["productId"] = "feed_monkey_10", ["name"] = "10 raffle coins and gourds", ["price"] = 6, ["pic"] = "", ["buyType"] = "today",
                            ["buyLimit"] = 10, ["remain"] = 10, ["items"] = new JsonArray(Reward("item:18222", 10), Reward(FeedMonkeyGourd, 10)),
                        };
                        break;
                    case "acFeedMonkey":
                        string method = (string)parameters?["method"] ?? "single";
                        result["method"] = method;
                        result["raffleCoinCount"] = coins;
                        result["needStop"] = 0;
                        result["stopReason"] = 0;
                        result["detail"] = new JsonArray();
                        result["formulaState"] = new JsonArray();
                        result["reward"] = new JsonArray();
                        if (method == "stop")
                        {
                            if (house.runCoins > 0) result["reward"] = new JsonArray(Reward("user:chip", house.runCoins));
                            house.runCoins = 0;
                            break;
                        }
                        if (coins <= 0)
                        {
                            result["code"] = 2;
                            result["errMsg"] = "Not enough raffle coins.";
                            break;
                        }
                        long prize;
                        lock (turnplateRandom)
                            prize = FeedMonkeyPrizes[turnplateRandom.Next(FeedMonkeyPrizes.Length)];
                        lock (raffleCoins)
                            raffleCoins[userId] = --coins;
                        house.gourds++;
                        player.chip += prize;
                        result["raffleCoinCount"] = coins;
                        result["detail"] = new JsonArray(Reward("user:chip", prize), new JsonObject { ["itemId"] = FeedMonkeyGourd, ["count"] = 1 });
                        if (method == "continuous")
                        {
                            house.runCoins += prize;
                            result["needStop"] = coins == 0 ? 1 : 0;
                        }
                        else
                            result["reward"] = new JsonArray(Reward("user:chip", prize));
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                        break;
                    case "acFeedMonkeyRecvRwd":
                        int[] reached = ReachedGourdRewards(house);
                        result["rewards"] = new JsonArray(reached.Select(i => (JsonNode)Reward("user:chip", FeedMonkeyGourdRewards[i].coins)).ToArray());
                        if (reached.Length == 0)
                        {
                            result["code"] = 1;
                            result["errMsg"] = FeedMonkeyNoGourdReward;
                            break;
                        }
                        foreach (int i in reached)
                        {
                            house.taken.Add(i);
                            player.chip += FeedMonkeyGourdRewards[i].coins;
                        }
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                        break;
                }
                result["gourdInfo"] = GourdInfo(house);
            }
        }
    }
}
