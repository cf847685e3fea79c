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
        /// <summary>Each mode, the settlement window's continue button its player presses, and the frame time its two hands take.</summary>
        static readonly (string Mode, string Continue, int Seconds)[] Modes =
        {
            ("bomb", "btn_jiesuan_continueGame", 150),
            ("combo_bomb", "btn_jiesuan_continueGame", 150),
            ("fkzd", "btn_jiesuan_continueGame", 150),
            ("combo_bomb_laizi", "btn_jiesuan_continueGame", 150),
            ("combo_bomb_joker", "btn_jiesuan_continueGame", 150),
            ("bomb_shuangdizhu", "btn_jiesuan_continueGame", 200),
            ("tiandi_laizi", "btn_jiesuan_continueGame", 200),
            ("dragon_king", "btn_jiesuan_continueGame", 200),
        };

        [Fact]
        public void ThePlayerPlaysAHandOfEachLandlordModeToItsSettlement()
        {
            var runs = Modes.Select(mode => Task.Run(() => Play(mode.Mode, mode.Seconds))).ToArray();
            Task.WaitAll(runs);
            for (int i = 0; i < Modes.Length; i++)
            {
                var (mode, continueButton, _) = Modes[i];
                var (table, log) = runs[i].Result;
                // The deal at the mode's room, every seat's plays, the settlement's chips.
                Assert.Contains(table, line => line.Contains($"({mode}), quick start"));
                Assert.Contains(table, line => line.StartsWith("[game server] seat 1 plays"));
                Assert.Contains(table, line => Regex.IsMatch(line, @"seat [2-4] (plays|passes)"));
                string settled = table.First(line => line.Contains("chips move by"));
                long amount = long.Parse(Regex.Match(settled, @"move by (-?\d+)").Groups[1].Value);
                Assert.NotEqual(0, amount);
                // The player's settlement window: its continue button, and the chips its seat shows moved by the amount.
                Assert.True(log.Contains($"[player] presses {continueButton}"), mode);
                long[] chips = Regex.Matches(log, @"\[player\] has (-?\d+) chips").Select(m => long.Parse(m.Groups[1].Value)).ToArray();
                Assert.True(chips.Length >= 3, mode);
                Assert.Equal(chips[0] + amount, chips[2]);
            }
        }

        /// <summary>Runs a player process at the mode's table; gives the game server's log and the player's.</summary>
        static (List<string> Table, string Log) Play(string mode, int seconds)
        {
            var table = new List<string>();
            using var server = new CardGameServer { Log = line => { lock (table) table.Add(line); } };
            var signIn = new SignInServer(new Accounts(), server.Port);
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "main", "--seconds", seconds.ToString(), "--unpaced" })
                start.ArgumentList.Add(arg);
            start.Environment["DDZ_SDK_URL"] = signIn.Url;
            start.Environment["DDZ_PLAY_MODE"] = mode;
            start.Environment["GAME_ENTER_PARAMS"] = "{\"token\":\"hall-token\",\"userId\":\"42\"}";
            string log;
            using (Process player = Process.Start(start))
            {
                player.StandardError.ReadToEndAsync();
                var output = player.StandardOutput.ReadToEndAsync();
                if (!player.WaitForExit(seconds * 1000)) player.Kill(true);
                log = output.Result;
            }
            lock (table) return (table.ToList(), log);
        }
    }
}
