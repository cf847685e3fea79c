// The landlord modes' hands from the start, side by side: for each mode a player process (DDZ_PLAY_MODE) against its
// own sign-in and game-server stand-ins enters the mode's room from the lobby, is dealt, plays with the table's own
// buttons beside the server's seats, and reaches the mode's settlement window with the chips changed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GameServer;
using HallServer;
using Xunit;

namespace Game.Tests
{
    public class CardGameModeTests
    {
        /// <summary>Each mode, the settlement window's continue button its player presses, and the frame time it is given (past its second hand's call).</summary>
        static readonly (string Mode, string Continue, int Seconds)[] Modes =
        {
            ("bomb", "btn_jiesuan_continueGame", 150),
            ("combo_bomb", "btn_jiesuan_continueGame", 150),
            ("fkzd", "btn_jiesuan_continueGame", 150),
            ("combo_bomb_laizi", "btn_jiesuan_continueGame", 150),
            ("combo_bomb_joker", "btn_jiesuan_continueGame", 150),
            ("bomb_shuangdizhu", "btn_jiesuan_continueGame", 200),
            ("tiandi_laizi", "btn_jiesuan_continueGame", 300),
            ("dragon_king", "btn_jiesuan_continueGame", 200),
            ("normal4", "btn_jiesuan_continueGame", 120),
            ("erdou", "btn_jiesuan_continueGame", 100),
            ("BigBang", "btn_jiesuan_continueGame", 250),
        };

        [Fact]
        public void ThePlayerPlaysAHandOfEachLandlordModeToItsSettlement()
        {
            var runs = Modes.Select(mode => Task.Run(() => CardGameTablesTests.Play(mode.Mode, mode.Seconds))).ToArray();
            Task.WaitAll(runs);
            for (int i = 0; i < Modes.Length; i++)
            {
                var (mode, continueButton, _) = Modes[i];
                var (_, table, log) = runs[i].Result;
                // The deal at the mode's room, every seat's plays, the settlement's chips.
                Assert.Contains(table, line => line.Contains($"({mode}), quick start"));
                Assert.Contains(table, line => line.StartsWith("[game server] seat 1 plays"));
                Assert.Contains(table, line => Regex.IsMatch(line, @"seat [2-4] (plays|passes)"));
                string settled = table.FirstOrDefault(line => line.Contains("chips move by"));
                Assert.True(settled != null, mode);
                long amount = long.Parse(Regex.Match(settled, @"move by (-?\d+)").Groups[1].Value);
                Assert.NotEqual(0, amount);
                // The player's settlement window: its continue button, and the chips its seat shows moved by the amount.
                Assert.True(log.Contains($"[player] presses {continueButton}"), mode);
                long[] chips = Regex.Matches(log, @"\[player\] has (-?\d+) chips").Select(m => long.Parse(m.Groups[1].Value)).ToArray();
                Assert.True(chips.Length >= 3, mode);
                Assert.Equal(chips[0] + amount, chips[2]);
            }
        }
    }
}
