// The tables without the landlord bidding from the start: one player process a mode, side by side, each with its own
// sign-in and game-server stand-ins; each player enters its mode's room from the lobby, plays the hand with the
// table's own buttons and reaches the mode's settlement window, which shows the chips the server moved.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GameServer;
using HallServer;
using Xunit;

namespace Game.Tests
{
    public class CardGameTablesTests
    {
        [Fact]
        public void EachTableWithoutBiddingDealsPlaysAndSettlesAHand()
        {
            string[] modes = CardGameServer.PlayTables.Keys.ToArray();
            var runs = modes.Select(mode => Task.Run(() => Play(mode))).ToArray();
            foreach (var (mode, run) in modes.Zip(runs))
            {
                var (requests, table, log) = run.Result;
                // The deal: the mode's room's quick start seats the player, who then plays from its hand.
                Assert.True(requests.Any(r => r.Contains("\"cmd\":\"quick_start\"") && r.Contains($"\"roomId\":{CardGameServer.RoomOf(mode)}")), mode);
                int rules = CardGameServer.PlayTables[mode].HandSize;
                int played = requests.Where(r => r.Contains("\"action\":\"card\"")).Sum(r => JsonNode.Parse(r)["params"]["cards"].AsArray().Count);
                // Every seat moves; the player's cards all go, which ends the hand.
                for (int seat = 2; seat <= CardGameServer.PlayTables[mode].Seats; seat++)
                    Assert.True(table.Any(line => line.Contains($"seat {seat} passes") || line.Contains($"seat {seat} plays")), mode);
                Assert.Equal(rules, played);
                // The settlement window shows each seat's chips as the server moved them.
                string moved = Regex.Match(table.First(line => line.Contains("chips move by")), @"move by (.*)$").Groups[1].Value;
                string shown = Regex.Match(log, @"\[player\] sees the settlement: (.*)").Groups[1].Value.Trim();
                Assert.Equal(moved.Split(", ").Select(long.Parse), shown.Split(", ").Select(long.Parse));
                Assert.NotEqual(0, long.Parse(moved.Split(", ")[0]));
            }
        }

        /// <summary>Runs a player process at the mode's table (the classic with none) against its own sign-in and game-server
        /// stand-ins for the frame seconds given; gives the game server's requests, its table log and the player's log.</summary>
        internal static (string[] requests, List<string> table, string log) Play(string mode, int seconds = 100, Accounts accounts = null)
        {
            // The player runs its frames as fast as a core takes them: no more players at once than half the cores, the rest left to the engine's tests.
            Players.Wait();
            try { return PlayAlone(mode, seconds, accounts); }
            finally { Players.Release(); }
        }

        /// <summary>The modes whose game server holds a message for real seconds: the mirror's and the treasure cards' show,
        /// the hundred flowers' choice, the BigBang identity round.</summary>
        static readonly string[] HeldInRealTime = { "xueliubabao_mirror", "xueliubabao_duobao", "xueliubabao_baihua", "BigBang" };

        static readonly System.Threading.SemaphoreSlim Players = new(Math.Max(1, Environment.ProcessorCount / 2));

        /// <summary>Each run holds a pool thread while it waits for its turn and its player: the pool starts with a thread
        /// for each, so that the engine's tests' web requests and the sign-in stand-in's answers are not queued behind them.</summary>
        static CardGameTablesTests()
        {
            System.Threading.ThreadPool.GetMinThreads(out _, out int completion);
            System.Threading.ThreadPool.SetMinThreads(64, completion);
        }

        static (string[] requests, List<string> table, string log) PlayAlone(string mode, int seconds, Accounts accounts)
        {
            var table = new List<string>();
            using var server = new CardGameServer { Log = line => { lock (table) table.Add(line); } };
            var signIn = new SignInServer(accounts ?? new Accounts(), server.Port);
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "main", "--seconds", seconds.ToString() })
                start.ArgumentList.Add(arg);
            // Paced where the game server holds a message for real seconds: the frame time then never runs ahead of them.
            if (!HeldInRealTime.Contains(mode)) start.ArgumentList.Add("--unpaced");
            start.Environment["DDZ_SDK_URL"] = signIn.Url;
            if (mode != null) start.Environment["DDZ_PLAY_MODE"] = mode;
            start.Environment["GAME_ENTER_PARAMS"] = "{\"token\":\"hall-token\",\"userId\":\"42\"}";
            string log;
            using (Process player = Process.Start(start))
            {
                player.StandardError.ReadToEndAsync();
                var output = player.StandardOutput.ReadToEndAsync();
                // The player quits when its frame time runs out; on a loaded machine that takes longer than the frame time.
                if (!player.WaitForExit((seconds * 3 + 60) * 1000)) player.Kill(true);
                log = output.Result;
            }
            lock (server.Requests) lock (table) return (server.Requests.ToArray(), table.ToList(), log);
        }
    }
}
