// The card-game server stand-in's landlord modes without a lobby entry of their own (not rebuilt): each is a tab of
// another mode's secondary hall, after that mode's own tab.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The modes played from another mode's secondary hall, and that hall's mode.</summary>
        public static readonly Dictionary<string, string> HallOf = new Dictionary<string, string>
        {
            ["fkzd"] = "bomb", ["combo_bomb_laizi"] = "combo_bomb", ["combo_bomb_joker"] = "combo_bomb",
            ["tiandi_laizi"] = "123", ["normal4"] = "123", ["erdou"] = "123",
        };

        /// <summary>The tabs of a mode's secondary hall: the mode, then the modes played from it.</summary>
        static IEnumerable<string> HallTabs(string playMode) =>
            new[] { playMode }.Concat(HallOf.Where(mode => mode.Value == playMode).Select(mode => mode.Key));
    }
}
