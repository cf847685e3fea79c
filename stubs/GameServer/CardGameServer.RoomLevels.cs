// Plain stand-in for the game server's room levels and the offers a hand's settlement makes by them, a part of
// CardGameServer. Each coin session's first room keeps a player whose chips stay at KickOutCoin or more (kickOutCoin);
// the classic mode's room holds players up to LevelUpCoin (maxCoin), above which its upper room, the elite room, takes
// them; the dark-cards mode's upper room is its star room (isMingXing). An upper room's base is UpperMulti times its
// mode's.
// A hand lost at a coin table that leaves the player's chips under KickOutCoin offers the bankrupt revive
// (reviveBundle) in place of the no-lose card: in the classic room its two packs, in an upper room its one, in the
// other rooms its three (RevivePacks); their buys end unpaid through billing. While the infinite-coin offer stands
// (InfiniteCoinSeconds), that loss also asks for it (icPop); and it names the relief (bankruptChipState) where the
// player may take it (CardGameServer.Relief.cs), which the first of those offers to close applies. An arena match's
// end offers its revive (three packs) to a player whose chips are under KickOutCoin. A hand won in the classic room that
// takes the chips past LevelUpCoin prompts the elite room (roomLevelUpPrompt): the player's first hand there, if it
// is the player's next, doubles a win and offers a loss's compensation (showType 1, baopeiDic) for BaopeiSeconds.
// The elite room takes the master's entry ticket (entryTicketType): a hand lost there, past that first, that leaves
// the chips under its least offers the entry-ticket revive (entryTicketReviveBundle): a coin pack bought with money
// and a pack of its tickets bought with diamonds (TicketRevivePacks). Another hand lost that takes the chips from
// LevelUpCoin or more to under it offers the repeat bundle (topOnceMoreBundle), the lobby's topOnceMore pack, back
// to the peak.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The chips under which a coin room's player is bankrupt (its rooms' kickOutCoin).</summary>
        public long KickOutCoin = StartingChips / 10;

        /// <summary>The classic room's most chips (its maxCoin), the upper rooms' least (their minCoin).</summary>
        public long LevelUpCoin = StartingChips * 10;

        /// <summary>The upper room of a mode: its id and name.</summary>
        public static readonly Dictionary<string, (int id, string name)> UpperRooms = new Dictionary<string, (int, string)>
        {
            ["123"] = (651, "elite room"), ["dark_cards"] = (652, "star room"),
        };

        /// <summary>The entry ticket of the elite room (its entryTicketType): the master's.</summary>
        public const string EliteTicket = "dashi";

        /// <summary>How long the compensation's offer stands, in seconds.</summary>
        public const int BaopeiSeconds = 30;

        /// <summary>How many times its mode's base an upper room's base is.</summary>
        public const int UpperMulti = 10;

        /// <summary>The revive's packs: (product id, price in yuan, coins).</summary>
        public static readonly (string id, int price, long coins)[] RevivePacks =
            { ("TY9999R0000601", 6, 60000), ("TY9999R0001201", 12, 130000), ("TY9999R0003001", 30, 350000) };

        /// <summary>The entry-ticket revive's packs: (product id, buy type, price, bundle type, count); its coins are the revive's first pack.</summary>
        public static readonly (string id, string buyType, int price, string type, long count)[] TicketRevivePacks =
            { (RevivePacks[0].id, "direct", RevivePacks[0].price, "chip", RevivePacks[0].coins), ("TY9999E0000301", "exchange", 60, EliteTicket, 3) };

        /// <summary>The rules of a table in the room: an upper room's base is UpperMulti times the mode's.</summary>
        private static TableRules RoomRules(TableRules rules, int roomId)
            => UpperRooms.Values.Any(room => room.id == roomId) ? rules with { BaseChips = rules.BaseChips * UpperMulti } : rules;

        /// <summary>Gives a coin session's rooms their bounds, and the mode's upper room after them.</summary>
        private void RoomBounds(string playMode, JsonArray rooms)
        {
            rooms[0]["kickOutCoin"] = KickOutCoin;
            if (playMode == "123") rooms[0]["maxCoin"] = LevelUpCoin;
            if (UpperRooms.TryGetValue(playMode, out var upper))
                rooms.Add(new JsonObject
                {
                    ["id"] = upper.id, ["name"] = upper.name, ["mixId"] = "", ["minCoin"] = LevelUpCoin, ["maxCoin"] = -1,
                    ["roomFee"] = 0, ["basemulti"] = UpperMulti, ["specialRules"] = "", ["kickOutCoin"] = KickOutCoin, ["isMingXing"] = playMode == "dark_cards" ? 1 : 0,
                    ["entryTicketType"] = playMode == "123" ? EliteTicket : null,
                });
        }

        /// <summary>A pack of the revive as its windows read it.</summary>
        private static JsonObject RevivePack((string id, int price, long coins) pack) => new JsonObject
        {
            ["buyType"] = "direct", ["productId"] = pack.id, ["price"] = pack.price, ["originalPrice"] = pack.price * 2, ["discount"] = 50,
            ["des"] = $"{pack.coins} coins", ["chipCount"] = pack.coins, ["privilegeChipCount"] = pack.coins, ["rate"] = 1, ["tag"] = "",
        };

        /// <summary>The revive of a room: two packs in the classic room, one in an upper room, three (product1 to 3) elsewhere.</summary>
        private static JsonObject ReviveBundle(int roomId)
        {
            var packs = roomId == RoomOf("123") ? RevivePacks.Take(2) : UpperRooms.Values.Any(room => room.id == roomId) ? RevivePacks.Take(1) : null;
            var bundle = new JsonObject { ["showConfirmation"] = false };
            if (packs != null) bundle["newProducts"] = new JsonArray(packs.Select(pack => (JsonNode)RevivePack(pack)).ToArray());
            else for (int i = 0; i < RevivePacks.Length; i++) bundle["product" + (i + 1)] = RevivePack(RevivePacks[i]);
            return bundle;
        }

        /// <summary>The entry-ticket revive as its window reads it: a pack each side, its price doubled as the first.</summary>
        private static JsonArray TicketReviveBundle() => new JsonArray(TicketRevivePacks.Select(pack => (JsonNode)new JsonObject
        {
            ["id"] = pack.id, ["name"] = $"{pack.count} {pack.type}", ["price"] = pack.price.ToString(), ["desc"] = "", ["pic"] = "", ["buy_type"] = pack.buyType,
            ["clientParams"] = new JsonObject
            {
                ["entryBundleType"] = pack.type, ["entryBundleTitle"] = pack.type, ["originPrice"] = (pack.price * 2).ToString(), ["entryBundlePicName"] = "",
                ["entryBundleCount"] = pack.count,
            },
        }).ToArray());

        /// <summary>The players prompted to the elite room whose first hand there is still to come.</summary>
        private readonly HashSet<int> levelUps = new HashSet<int>();

        /// <summary>
        /// The offers of a hand the player played at a coin table, its change delta: the revive where it leaves the chips
        /// under KickOutCoin, with the infinite-coin offer while it stands and the relief if it may be taken; at the first
        /// hand in the elite room after its prompt, a win doubled or a loss's compensation (roomLevelUpPromptReward,
        /// baopeiDic); else the entry-ticket revive where a loss leaves the chips under the elite
        /// room's least, the repeat bundle where a loss takes the chips from LevelUpCoin to under it, or a loss's no-lose
        /// card; the elite room's prompt where a win in the classic room takes the chips past LevelUpCoin.
        /// </summary>
        private void SettlementOffers(Table table, long delta, JsonObject result)
        {
            int userId = (int)table.uids[1];
            bool promoted;
            lock (levelUps) promoted = levelUps.Remove(userId) && table.roomId == UpperRooms["123"].id;
            if (promoted && delta > 0)
            {
                table.player.chip = table.chips[1] += delta;
                result["seat1"] = new JsonArray(delta *= 2, table.chips[1]);
            }
            long chips = table.player.chip;
            if (delta < 0 && chips < KickOutCoin)
            {
                result["reviveBundle"] = ReviveBundle(table.roomId);
                result["icPop"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() < giftPacksStart + InfiniteCoinSeconds;
                result["bankruptChipState"] = new JsonObject { ["haveStartupFund"] = ReliefRefusal(table.player, userId) == "", ["bankruptWindow"] = false };
                Log?.Invoke($"[game server] {table.player.name} has {chips} chips, under {KickOutCoin}: the revive is offered");
            }
            else if (promoted)
            {
                result["roomLevelUpPromptReward"] = true;
                if (delta < 0)
                {
                    result["showType"] = 1;
                    result["baopeiDic"] = new JsonObject { ["lostCoin"] = -delta, ["visiable"] = true, ["remainBaopeiTimes"] = 0, ["closeSeconds"] = BaopeiSeconds };
                }
            }
            else if (delta < 0 && chips < LevelUpCoin && table.roomId == UpperRooms["123"].id)
            {
                result["entryTicketReviveBundle"] = TicketReviveBundle();
                Log?.Invoke($"[game server] {table.player.name} has {chips} chips, under the elite room's {LevelUpCoin}: the entry-ticket revive is offered");
            }
            else if (delta < 0 && chips < LevelUpCoin && chips - delta >= LevelUpCoin)
            {
                result["topOnceMoreBundle"] = true;
                Log?.Invoke($"[game server] {table.player.name} fell from {LevelUpCoin} chips: the repeat bundle is offered");
            }
            else
                OfferMianshu(userId, delta, result);
            if (delta > 0 && table.roomId == RoomOf("123") && chips > LevelUpCoin)
            {
                lock (levelUps) levelUps.Add(userId);
                result["roomLevelUpPrompt"] = new JsonObject
                {
                    ["desc"] = "You may move up", ["roomName"] = UpperRooms["123"].name, ["targetRoomId"] = UpperRooms["123"].id, ["mixId"] = "",
                    ["winMulti"] = 2, ["loseMulti"] = 1,
                };
            }
        }
    }
}
