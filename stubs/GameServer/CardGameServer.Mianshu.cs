// Plain stand-in for the game server's no-lose card (dizhu "mianshu_icon" and the no-lose offer of a lost hand's
// game_win), a part of CardGameServer. A hand lost at a coin table is answered with the offer (showType 2, "mianshu"):
// the pack (MianshuPack) gives back the coins lost and its own coins, for money through the billing service, which
// answers unpaid. The offer stands MianshuSeconds from the loss; while it stands mianshu_icon reports it (showIcon 1,
// showTimestamp its end) with the same offer, and a player who has lost nothing, or whose offer has run out, gets none
// (showIcon 0). The pack's product passes the store's product check (CardGameServer.Store.cs).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The no-lose pack: its product id, name, price in yuan and the coins it adds to those lost.</summary>
        public static readonly (string id, string name, int price, long coins) MianshuPack = ("TY9999M0000601", "no-lose pack", 6, 20000);

        /// <summary>How long an offer stands after the loss, in seconds.</summary>
        public const int MianshuSeconds = 600;

        /// <summary>The offer each player holds: the coins lost and when it ends (Unix seconds).</summary>
        private readonly Dictionary<int, (long lost, long until)> mianshuOffers = new Dictionary<int, (long, long)>();

        /// <summary>The player's offer as game_win and mianshu_icon carry it; each player stays at privilege level 0.</summary>
        private static JsonObject MianshuOffer(long lost, long until) => new JsonObject
        {
            ["params"] = new JsonObject
            {
                ["sub_action"] = new JsonObject { ["params"] = new JsonObject { ["id"] = MianshuPack.id, ["name"] = MianshuPack.name, ["price"] = MianshuPack.price.ToString() } },
            },
            ["visiable"] = true, ["packageCount"] = MianshuPack.coins, ["lostCoin"] = lost, ["totalCoin"] = lost + MianshuPack.coins,
            ["closeSeconds"] = (int)Math.Max(0, until - DateTimeOffset.UtcNow.ToUnixTimeSeconds()), ["remainReturnShowTimes"] = 1,
            ["originalPrice"] = MianshuPack.price, ["privilegeLevel"] = 0, ["privilegeExtraCoin"] = 0, ["privilegeTotalCoin"] = lost + MianshuPack.coins,
            ["isBaochang"] = 0, ["showConfirmation"] = false, ["buyType"] = "direct",
        };

        /// <summary>A hand the player lost at a coin table: its game_win offers the no-lose pack, which stands from now.</summary>
        private void OfferMianshu(int userId, long delta, JsonObject result)
        {
            if (delta >= 0) return;
            long until = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + MianshuSeconds;
            lock (mianshuOffers) mianshuOffers[userId] = (-delta, until);
            result["showType"] = 2;
            result["mianshu"] = MianshuOffer(-delta, until);
        }

        /// <summary>mianshu_icon: the offer the player holds while it stands, else none.</summary>
        private void AnswerMianshu(JsonObject result, int userId)
        {
            (long lost, long until) offer;
            bool holds;
            lock (mianshuOffers) holds = mianshuOffers.TryGetValue(userId, out offer) && offer.until > DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            result["showIcon"] = holds ? 1 : 0;
            result["showTimestamp"] = holds ? offer.until : 0;
            if (holds) result["mianshu"] = MianshuOffer(offer.lost, offer.until);
        }
    }
}
