// Plain stand-in for the game server's gift packs behind the lobby's icons (dizhu "infinite_coin_info", "dyd_info",
// "dyd_ui", "mondayGiftInfo", "mystery_shop_v2_info", "alipay_1fengou", "topOnceMoreInfo", "zeroDiamondBundleInfo",
// "gemWorkshopInfo", "checkCanBuyGem", "baihua_bundle_info", "baihua_bundle_get_return_chip"), a part of CardGameServer. Each pack is bought for money through the billing service,
// which answers unpaid, so no player has bought one: the infinite-coin offer shows its three packs (InfiniteCoinPacks)
// until its end (the red point's InfiniteCoinSeconds from the server's start); the shake gift gives each player
// DydShakes shake a day, a shake uses one and offers its pack (DydPack), none left is refused with the server's word
// (DydEmptyTip); the Monday gift shows its three packs (MondayGifts), each of four slots, the first given and the
// others the player's choice among MondayChoices rewards, none chosen yet; the mystery shop shows its diamond packs
// (MysteryPacks) at the first of its bonus steps (MysteryBonuses) for MysteryShopSeconds; the one-fen purchase offers
// its pack (OneFenPack); the comeback pack (TopOnceMorePack) and the zero-diamond pack (ZeroDiamondPack, its price
// returned as diamonds) are offered for GiftPackSeconds; the gem workshop books its gem packs (GemBookings), up to
// GemWeekLimit gems a week (none booked yet), a booking past it refused with the server's word (GemOverLimit); the
// hundred flowers' bundles (BaihuaBundles) are bought with diamonds, none bought (no player holds diamonds), so no chips
// are due back and a claim of them is refused (BaihuaNothingDue). The store's product check lets each be bought.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The infinite-coin packs: (product id, price in yuan, coins, uses).</summary>
        public static readonly (string id, int price, long coins, int uses)[] InfiniteCoinPacks =
            { ("TY9999W0000601", 6, 60000, 3), ("TY9999W0003001", 30, 300000, 5), ("TY9999W0009801", 98, 1000000, 10) };
        public const int InfiniteCoinSeconds = 7 * 24 * 3600;

        /// <summary>The shake gift's pack: (product id, price in yuan, original price, coins).</summary>
        public static readonly (string id, int price, int original, long coins) DydPack = ("TY9999Y0000601", 6, 12, 120000);
        public const int DydShakes = 1;
        public const string DydEmptyTip = "No shake left today: come back tomorrow.";

        /// <summary>The Monday gift's packs: (product id, price in yuan, name), each bought once a day.</summary>
        public static readonly (string id, int price, string name)[] MondayGifts =
            { ("TY9999Z0000601", 6, "deluxe"), ("TY9999Z0003001", 30, "noble"), ("TY9999Z0009801", 98, "supreme") };
        public static readonly long[] MondayChoices = { 1000, 2000 };

        /// <summary>The mystery shop's diamond packs: (product id, price in yuan, diamonds), and its bonus steps.</summary>
        public static readonly (string id, int price, long diamonds)[] MysteryPacks =
            { ("TY9999M0000601", 6, 60), ("TY9999M0003001", 30, 300), ("TY9999M0009801", 98, 980) };
        public static readonly string[] MysteryBonuses = { "0%", "10%", "20%" };
        public const int MysteryShopSeconds = 3 * 24 * 3600;

        /// <summary>The one-fen purchase's pack: (product id, price in yuan, coins).</summary>
        public static readonly (string id, string price, long coins) OneFenPack = ("TY9999F0000001", "0.01", 20000);

        /// <summary>The comeback pack: (product id, price in yuan, coins, entry tickets), and the zero-diamond pack: (product id, price in yuan, coins, diamonds returned).</summary>
        public static readonly (string id, int price, long coins, int tickets) TopOnceMorePack = ("TY9999T0000601", 6, 100000, 2);
        public static readonly (string id, int price, long coins, long diamonds) ZeroDiamondPack = ("TY9999L0000601", 6, 60000, 60);
        public const int GiftPackSeconds = 24 * 3600;

        /// <summary>The gem workshop's bookings: (product id, price in yuan, gems), and the gems a player may book a week.</summary>
        public static readonly (string id, int price, int gems)[] GemBookings = { ("TY9999G0000602", 6, 60), ("TY9999G0003002", 30, 300) };
        public const int GemWeekLimit = 100;
        public const string GemOverLimit = "This booking passes the week's gem limit.";

        /// <summary>The hundred flowers' bundles: (product id, diamonds, coins, most coins returned).</summary>
        public static readonly (string id, long diamonds, long coins, long returned)[] BaihuaBundles =
            { ("TY9999H0000601", 60, 60000, 30000), ("TY9999H0003001", 300, 300000, 150000), ("TY9999H0009801", 980, 1000000, 500000) };
        public const string BaihuaNothingDue = "No chips are due back from this bundle.";

        private readonly int giftPacksStart = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        private readonly Dictionary<int, int> dydShakesUsed = new Dictionary<int, int>();

        /// <summary>The products the gift packs sell, which the store's product check lets be bought.</summary>
        private static bool GiftPackOnSale(string productId)
            => InfiniteCoinPacks.Any(p => p.id == productId) || productId == DydPack.id || MondayGifts.Any(p => p.id == productId)
                || MysteryPacks.Any(p => p.id == productId) || productId == OneFenPack.id || MonthlyCards.Any(c => c.id == productId)
                || productId == TopOnceMorePack.id || productId == ZeroDiamondPack.id || GemBookings.Any(g => g.id == productId)
                || productId == GoBackUnlock.id;

        private static bool IsGiftPacksRequest(string cmd, string action)
            => cmd == "dizhu" && (action == "infinite_coin_info" || action == "dyd_info" || action == "dyd_ui" || action == "mondayGiftInfo"
                || action == "mystery_shop_v2_info" || action == "alipay_1fengou" || action == "topOnceMoreInfo" || action == "zeroDiamondBundleInfo"
                || action == "gemWorkshopInfo" || action == "checkCanBuyGem" || action.StartsWith("baihua_bundle_"));

        /// <summary>The infinite-coin offer's red point: its end, at which its window closes.</summary>
        private JsonObject InfiniteCoinRedPoint() =>
            new JsonObject { ["key"] = "infiniteCoin", ["switch"] = 1, ["count"] = 0, ["end"] = giftPacksStart + InfiniteCoinSeconds };

        private static JsonArray Coins(long coins) => new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = coins, ["desc"] = $"{coins} coins", ["pic"] = "" });

        private void AnswerGiftPacks(string action, JsonNode parameters, JsonObject result, int userId)
        {
            int shakesLeft;
            lock (dydShakesUsed) shakesLeft = DydShakes - dydShakesUsed.GetValueOrDefault(userId);
            switch (action)
            {
                case "infinite_coin_info":
                    result["code"] = 0;
                    result["info"] = "";
                    result["desc"] = "";
                    result["rules"] = "";
                    result["showConfirmation"] = false;
                    result["rewardList"] = new JsonArray(InfiniteCoinPacks.Select(p => (JsonNode)new JsonObject
                    {
                        ["buyType"] = "direct", ["giftName"] = $"{p.coins} coins", ["productId"] = p.id, ["contantCoin"] = p.coins,
                        ["price"] = p.price.ToString(), ["desc"] = "", ["useCount"] = p.uses, ["discount"] = 0,
                        ["buyReward"] = new JsonArray(new JsonObject { ["itemId"] = "user:chip", ["count"] = p.coins, ["desc"] = $"{p.coins} coins", ["pic"] = "", ["detail"] = 0 }),
                    }).ToArray());
                    break;
                case "dyd_info":
                    result["enable"] = 1;
                    result["count"] = shakesLeft;
                    result["tip"] = $"{shakesLeft} shake left";
                    result["emptyTip"] = DydEmptyTip;
                    result["isPrivilege"] = 0;
                    break;
                case "dyd_ui":
                    if (shakesLeft > 0)
                        lock (dydShakesUsed) dydShakesUsed[userId] = DydShakes - --shakesLeft;
                    result["enable"] = 1;
                    result["count"] = shakesLeft;
                    result["maxCount"] = DydShakes;
                    result["bannerTip"] = DydEmptyTip;
                    result["emptyTip"] = DydEmptyTip;
                    result["limitTime"] = 300;
                    result["showConfirmation"] = false;
                    result["bestFlag"] = false;
                    result["product"] = new JsonObject
                    {
                        ["productId"] = DydPack.id, ["price"] = DydPack.price.ToString(), ["price_org"] = DydPack.original.ToString(), ["discount"] = "5",
                        ["buyType"] = "direct", ["appInfo"] = "", ["pic"] = "", ["displayName"] = "shake gift", ["rewards"] = Coins(DydPack.coins),
                        ["privilegeRewards"] = new JsonArray(), ["privilegeLevel"] = 0, ["privilegeDiscount"] = "", ["privilegePrice"] = "",
                    };
                    break;
                case "mondayGiftInfo":
                    int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    result["rule"] = "";
                    result["now"] = now;
                    result["startTimeStamp"] = now - 3600;
                    result["endTimeStamp"] = now + 24 * 3600;
                    result["gifts"] = new JsonArray(MondayGifts.Select((g, tier) => (JsonNode)new JsonObject
                    {
                        ["productId"] = g.id, ["name"] = g.name, ["price"] = g.price.ToString(), ["dailyLimitCount"] = 1, ["haveBuyCount"] = 0,
                        ["rewardsInfo"] = new JsonArray(Enumerable.Range(0, 4).Select(slot => (JsonNode)new JsonObject
                        {
                            ["selectIndex"] = slot == 0 ? 0 : -1,
                            ["rewards"] = new JsonArray((slot == 0 ? new[] { g.price * 10000L } : MondayChoices.Select(c => c * (tier + 1))).Select(c => (JsonNode)Coins(c)[0].DeepClone()).ToArray()),
                        }).ToArray()),
                    }).ToArray());
                    break;
                case "mystery_shop_v2_info":
                    result["errCode"] = 0;
                    result["errMsg"] = "";
                    result["leftSeconds"] = giftPacksStart + MysteryShopSeconds - (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    result["refreshCD"] = 0;
                    result["isZhounian"] = 0;
                    result["zhounianTime"] = "";
                    result["zhounianTip"] = "";
                    result["currentBonus"] = 0;
                    result["bonusList"] = new JsonArray(MysteryBonuses.Select(b => (JsonNode)b).ToArray());
                    result["products"] = new JsonArray(MysteryPacks.Select(p => (JsonNode)new JsonObject
                    {
                        ["id"] = p.id, ["name"] = $"{p.diamonds} diamonds", ["price"] = p.price.ToString(), ["priceurl"] = "", ["bonus"] = 0,
                        ["content"] = new JsonArray(new JsonObject { ["itemId"] = "user:diamond", ["count"] = p.diamonds, ["levelType"] = 0, ["displayName"] = "diamonds" }),
                    }).ToArray());
                    break;
                case "alipay_1fengou":
                    result["info"] = new JsonObject
                    {
                        ["startTime"] = "", ["endTime"] = "", ["desc"] = "", ["title"] = "one-fen purchase", ["icon"] = "",
                        ["productInfo"] = new JsonObject { ["id"] = OneFenPack.id, ["name"] = "one-fen pack", ["nameurl"] = "", ["price"] = OneFenPack.price, ["buy_type"] = "direct" },
                        ["rewards"] = Coins(OneFenPack.coins),
                    };
                    break;
                case "topOnceMoreInfo":
                    result["code"] = 200;
                    result["errMsg"] = "";
                    result["productId"] = TopOnceMorePack.id;
                    result["leftSeconds"] = GiftPackSeconds;
                    result["extraValue"] = 10;
                    result["chipCount"] = TopOnceMorePack.coins;
                    result["entryTicketType"] = "item:1311";
                    result["entryTicketCount"] = TopOnceMorePack.tickets;
                    result["priceType"] = 1;
                    result["price"] = TopOnceMorePack.price;
                    break;
                case "zeroDiamondBundleInfo":
                    result["isOk"] = true;
                    result["errMsg"] = "";
                    result["giftState"] = 0;
                    result["buyTimes"] = "0";
                    result["productId"] = ZeroDiamondPack.id;
                    result["price"] = ZeroDiamondPack.price;
                    result["rebateDiamond"] = ZeroDiamondPack.diamonds;
                    result["leftTime"] = GiftPackSeconds;
                    result["chipCount"] = ZeroDiamondPack.coins;
                    result["optionalRewards"] = new JsonArray();
                    result["roleId"] = "";
                    break;
                case "gemWorkshopInfo":
                    result["code"] = 0;
                    result["errMsg"] = "";
                    result["gemHasBuyCount"] = 0;
                    result["gemLimitPerWeek"] = GemWeekLimit;
                    result["productList"] = new JsonArray(GemBookings.Select(g => (JsonNode)new JsonObject
                    {
                        ["id"] = g.id, ["name"] = $"{g.gems} gems", ["price"] = g.price.ToString(), ["desc"] = $"{g.gems} gems", ["buy_type"] = "direct",
                        ["clientParams"] = new JsonObject { ["gemCount"] = g.gems, ["originPrice"] = "", ["tips"] = "" },
                    }).ToArray());
                    break;
                case "checkCanBuyGem":
                    bool allowed = ((int?)parameters?["count"] ?? 0) <= GemWeekLimit;
                    result["code"] = allowed ? 0 : 1;
                    result["errMsg"] = allowed ? "" : GemOverLimit;
                    break;
                case "baihua_bundle_info":
                    result["code"] = 0;
                    result["tips"] = "";
                    result["endTime"] = GiftPackSeconds;
                    result["bundlePlayMode"] = (string)parameters?["playMode"] ?? "baihua";
                    result["jumpToPlayMode"] = "xueliubabao_baihua";
                    result["deltaChip"] = 0;
                    result["pinnedBundleIndex"] = 0;
                    result["bundleList"] = new JsonArray(BaihuaBundles.Select(b => (JsonNode)new JsonObject
                    {
                        ["productId"] = b.id, ["diamondPrice"] = b.diamonds, ["chipCount"] = b.coins, ["maxReturnChip"] = b.returned, ["currentReturnChip"] = 0, ["status"] = 0,
                    }).ToArray());
                    break;
                case "baihua_bundle_get_return_chip":
                    result["code"] = -1;
                    result["tips"] = BaihuaNothingDue;
                    result["bundleIndex"] = (int?)parameters?["bundleIndex"] ?? 0;
                    result["rewards"] = new JsonArray();
                    break;
            }
        }
    }
}
