// Plain stand-in for the game server's base-card item (table "buyBaseCardItem", table_call "showBaseCard"), a part of
// CardGameServer. The landlord tables of the coin rooms (Tables, the wild-card table's aside) enable it: the room's queue and the table info say so
// (enableBaseCardItem), with its price in diamonds (baseCardItemDiamondPrice); the deal tells the player the items it
// holds (baseCardItem) and carries the base cards that the item shows (basecardShow). Each player holds
// StartingBaseCardItems at first. With an item held, its use takes one and shows the base cards with their kind and
// multiple (bcdesc, bcmulti: both jokers 4; three of a rank, a flush or a straight 3; one joker 2; else none, 1); once
// the landlord is known the base cards are out, and a use is refused. Without one, the buy takes the price in diamonds,
// which no player holds here (diamonds come only through billing, which answers unpaid): it is refused with the
// server's word (BaseCardItemRefused).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const int StartingBaseCardItems = 1, BaseCardItemPrice = 10;
        public const string BaseCardItemRefused = "Not enough diamonds for the base-card item.";

        /// <summary>The base-card items each player holds, by user id.</summary>
        private readonly Dictionary<int, int> baseCardItems = new Dictionary<int, int>();

        private int BaseCardItems(int userId)
        {
            lock (baseCardItems) return baseCardItems.TryGetValue(userId, out int held) ? held : StartingBaseCardItems;
        }

        /// <summary>
        /// Whether the table's room offers the item: the landlord tables of the coin rooms but the wild-card table's, whose
        /// top bar takes the base cards only when their show ends while each play is counted against them (README).
        /// </summary>
        private static bool BaseCardItemEnabled(Table table) => Tables.ContainsKey(table.playMode) && table.playMode != "tiandi_laizi" && table.roomId != ArenaRoom && table.roomId != FriendRoom
            && table.roomId != FansMatchRoom && table.roomId != FansMatch310Room && table.roomId != InvitationalRoom;

        /// <summary>The table info's item fields: enabled, and its price.</summary>
        private static void BaseCardItemInfo(Table table, JsonObject info)
        {
            if (!BaseCardItemEnabled(table)) return;
            info["result"]["enableBaseCardItem"] = 1;
            info["result"]["baseCardItemDiamondPrice"] = BaseCardItemPrice;
        }

        /// <summary>The deal's item fields: the items the player holds and the base cards that one shows.</summary>
        private void BaseCardItemReady(Table table, int userId, JsonObject ready)
        {
            if (!BaseCardItemEnabled(table)) return;
            ready["result"]["baseCardItem"] = BaseCardItems(userId);
            ready["result"]["basecardShow"] = Ids(table.baseCards);
        }

        /// <summary>The base cards' kind and multiple.</summary>
        private static (string desc, int multi) BaseCardKind(List<int> cards)
        {
            if (cards.Contains(52) && cards.Contains(53)) return ("双王", 4);
            if (cards.Count == 3 && cards.All(c => c < 52))
            {
                var ranks = cards.Select(Order).OrderBy(r => r).ToList();
                if (ranks.Distinct().Count() == 1) return ("豹子", 3);
                if (cards.All(c => c / 13 == cards[0] / 13)) return ("同花", 3);
                if (ranks[2] <= 11 && ranks[1] == ranks[0] + 1 && ranks[2] == ranks[1] + 1) return ("顺子", 3);
            }
            if (cards.Contains(53)) return ("大王", 2);
            if (cards.Contains(52)) return ("小王", 2);
            return ("", 1);
        }

        /// <summary>The item's use (showBaseCard) or buy (buyBaseCardItem) at the player's table.</summary>
        private void AnswerBaseCardItem(string cmd, Table table, int userId, List<JsonObject> replies)
        {
            var (desc, multi) = BaseCardKind(table.baseCards);
            var result = new JsonObject { ["roomId"] = table.roomId, ["tableId"] = table.tableId };
            if (cmd == "table")
            {
                result["errCode"] = 1;
                result["errMsg"] = BaseCardItemRefused;
                Log?.Invoke($"[game server] the base-card item's buy is refused: {BaseCardItemRefused}");
                replies.Add(Message("table", "buyBaseCardItem", result));
                return;
            }
            int held = BaseCardItems(userId);
            bool shown = held > 0 && table.dizhu == 0 && BaseCardItemEnabled(table);
            if (shown) lock (baseCardItems) baseCardItems[userId] = held - 1;
            result["code"] = shown ? 0 : 1;
            result["info"] = shown ? "" : "no base-card item to use now";
            result["showBaseCardState"] = shown;
            result["baseCardItem"] = shown ? held - 1 : held;
            result["bcdesc"] = desc;
            result["bcmulti"] = multi;
            Log?.Invoke(shown ? $"[game server] the base-card item shows the base cards: {desc} x{multi}" : "[game server] the base-card item's use is refused");
            replies.Add(Message("table_call", "showBaseCard", result));
        }
    }
}
