// Plain stand-in for the game server's monthly cards (dizhu "monthlyCardIcon", "monthlyCardInfo",
// "monthlyCardTodayRewards"), a part of CardGameServer. Two cards, the normal and the advanced (MonthlyCards), each
// bought for money through the billing service, which answers unpaid, so no player holds one: the info offers each for
// its price with its rewards (its immediate diamonds, its daily coins); today's reward is paid once a day to a player
// whose card is active, and refused otherwise with the server's word (MonthlyCardNone, MonthlyCardTaken).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The monthly cards: (product id, price in yuan, immediate diamonds, daily coins), the normal then the advanced.</summary>
        public static readonly (string id, int price, long diamonds, long dailyCoins)[] MonthlyCards =
            { ("TY9999K0003001", 30, 300, 20000), ("TY9999K0009801", 98, 980, 80000) };
        public const string MonthlyCardNone = "No monthly card active.";
        public const string MonthlyCardTaken = "Today's monthly card reward is taken.";

        /// <summary>The cards each player holds (none: billing answers unpaid) and the cards whose reward is taken today.</summary>
        private readonly Dictionary<int, HashSet<int>> monthlyCardsHeld = new Dictionary<int, HashSet<int>>(), monthlyCardsTaken = new Dictionary<int, HashSet<int>>();

        private static bool IsMonthlyCardRequest(string cmd, string action)
            => cmd == "dizhu" && (action == "monthlyCardIcon" || action == "monthlyCardInfo" || action == "monthlyCardTodayRewards");

        private static HashSet<int> CardsOf(Dictionary<int, HashSet<int>> cards, int userId)
        {
            lock (cards)
                return cards.TryGetValue(userId, out HashSet<int> set) ? set : cards[userId] = new HashSet<int>();
        }

        private JsonObject MonthlyCardInfo(int card, int userId)
        {
            var (id, price, diamonds, dailyCoins) = MonthlyCards[card];
            bool active = CardsOf(monthlyCardsHeld, userId).Contains(card);
            return new JsonObject
            {
                ["productId"] = id, ["price"] = price.ToString(), ["duration"] = 30, ["active"] = active ? 1 : 0, ["leftTime"] = 0,
                ["todayReceived"] = !active ? 2 : CardsOf(monthlyCardsTaken, userId).Contains(card) ? 1 : 0,
                ["tips"] = "", ["originTips"] = "", ["originPrice"] = "", ["discountPriceTips"] = "", ["discountItemLeftTime"] = 0,
                ["immediateRewards"] = new JsonArray(new JsonObject { ["itemId"] = "user:diamond", ["count"] = diamonds, ["desc"] = $"{diamonds} diamonds", ["pic"] = "" }),
                ["everydayRewards"] = Coins(dailyCoins),
                ["otherRewards"] = new JsonArray(), ["specialPrivileges"] = new JsonArray(),
            };
        }

        private void AnswerMonthlyCard(string action, JsonNode parameters, JsonObject result, Player player, int userId)
        {
            result["isOk"] = true;
            result["errMsg"] = "";
            switch (action)
            {
                case "monthlyCardIcon":
                    result["enabled"] = 1;
                    result["active"] = CardsOf(monthlyCardsHeld, userId).Count;
                    result["redPoint"] = 0;
                    result["discountTips"] = "";
                    break;
                case "monthlyCardInfo":
                    result["todayLeftTime"] = 24 * 3600;
                    result["normal"] = MonthlyCardInfo(0, userId);
                    result["advanced"] = MonthlyCardInfo(1, userId);
                    break;
                case "monthlyCardTodayRewards":
                    int card = (int?)parameters?["cardType"] ?? -1;
                    bool held = card >= 0 && card < MonthlyCards.Length && CardsOf(monthlyCardsHeld, userId).Contains(card);
                    bool given = held && CardsOf(monthlyCardsTaken, userId).Add(card);
                    if (given)
                        player.chip += MonthlyCards[card].dailyCoins;
                    result["isOk"] = given;
                    result["errMsg"] = given ? "" : held ? MonthlyCardTaken : MonthlyCardNone;
                    result["rewards"] = given ? Coins(MonthlyCards[card].dailyCoins) : new JsonArray();
                    break;
            }
        }
    }
}
