// The card-game server stand-in's landlord modes beyond the classic (not rebuilt). A mode without a lobby entry of its
// own is a tab of another mode's secondary hall, after that mode's own tab. The wild-card table (tiandi_laizi): a wild
// rank dealt with the hands (game_ready's tianWildCard), a second after the bidding (wild_card). The double-landlord table (bomb_shuangdizhu):
// the seat after the landlord is its partner (game_start's doubleDizhuSeat), the landlord leads (first_out), the two
// win or lose together, and the player's own win as a landlord ends its hand with game_win_single_dizhu. The two-seat
// table (erdou): the farmer wins once it holds no more cards than the landlord concedes (rangpai, the highest call).
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The modes played from another mode's secondary hall, and that hall's mode.</summary>
        public static readonly Dictionary<string, string> HallOf = new Dictionary<string, string>
        {
            ["fkzd"] = "bomb", ["combo_bomb_laizi"] = "combo_bomb", ["combo_bomb_joker"] = "combo_bomb",
            ["tiandi_laizi"] = "123", ["normal4"] = "123", ["erdou"] = "123",
            ["chip_bdk"] = "bdk",
        };

        /// <summary>The tabs of a mode's secondary hall: the mode, then the modes played from it.</summary>
        static IEnumerable<string> HallTabs(string playMode) =>
            new[] { playMode }.Concat(HallOf.Where(mode => mode.Value == playMode).Select(mode => mode.Key));

        /// <summary>Whether the seat is on the landlord's side.</summary>
        static bool Landlord(Table table, int seat) => seat == table.dizhu || seat == table.partner;

        /// <summary>game_start as the mode sends it, with what follows it: the double-landlord table names the partner,
        /// then who leads (first_out); the wild-card table's second wild rank comes after it (wild_card).</summary>
        static JsonObject ModeStart(Table table, JsonObject gameStart, List<JsonObject> replies)
        {
            if (table.playMode == "tiandi_laizi")
            {
                lock (Shuffler) table.diWild = (table.tianWild + 1 + Shuffler.Next(12)) % 13;
                replies.Add(gameStart);
                return Message("table_call", "wild_card", new JsonObject { ["wildcard"] = table.diWild, ["wildCardBig"] = 0 });
            }
            if (table.playMode != "bomb_shuangdizhu") return gameStart;
            table.partner = table.Next(table.dizhu);
            gameStart["result"]["isDoubleDizhu"] = 0;
            gameStart["result"]["stat"]["doubleDizhuSeat"] = table.partner;
            replies.Add(gameStart);
            return Message("table_call", "first_out", new JsonObject { ["seatId"] = table.dizhu, ["firstOutSeat"] = table.dizhu });
        }

        /// <summary>A played card the hand does not hold stands for a wild card (the client shows wild cards under ids
        /// of their own): one of the hand's cards of a wild rank goes.</summary>
        static void RemoveWild(Table table, int seat)
        {
            int wild = table.hands[seat].FindIndex(card => card < 52 && (card % 13 == table.tianWild || card % 13 == table.diWild));
            if (wild >= 0) table.hands[seat].RemoveAt(wild);
        }

        /// <summary>The two-seat table's concession (rangpai): the landlord gives the farmer as many cards as the highest
        /// call, carried by the bidding's turns and by game_start.</summary>
        static void ErDouMessage(Table table, string cmd, string action, JsonObject result)
        {
            if (result["stat"] is JsonObject stat && stat["call"] != null) stat["rangpai"] = stat["call"].DeepClone();
        }

        /// <summary>The cards a seat may still hold as it wins: the farmer's concession at the two-seat table.</summary>
        static int Conceded(Table table, int seat) => table.playMode == "erdou" && seat != table.dizhu ? table.call : 0;

        /// <summary>The settlement's action: the double-landlord player's own win as a landlord is its own.</summary>
        static string WinAction(Table table, int winner) =>
            table.playMode == "bomb_shuangdizhu" && winner == 1 && Landlord(table, 1) ? "game_win_single_dizhu" : "game_win";
    }
}
