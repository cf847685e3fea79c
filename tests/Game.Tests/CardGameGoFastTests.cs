// The racing tables from the start: one player process a mode, side by side (CardGameTablesTests' way); each player
// enters the racing hall from the lobby, its mode's room and sign-in choice, plays the match's hand of 13 cards with the
// table's own buttons and reaches the mode's settlement window, which shows the change the server made to its chips (the
// chip room's shows each seat's, the winner's first).
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GameServer;
using Xunit;

namespace Game.Tests
{
    public class CardGameGoFastTests
    {
        [Fact]
        public void EachRacingTableDealsPlaysAndSettlesAMatch()
        {
            string[] modes = CardGameServer.GoFastTables.Keys.ToArray();
            var runs = modes.Select(mode => Task.Run(() => CardGameTablesTests.Play(mode, 100))).ToArray();
            foreach (var (mode, run) in modes.Zip(runs))
            {
                var (requests, table, log) = run.Result;
                // The sign-in choice of the mode's room starts the match.
                Assert.True(requests.Any(r => r.Contains("\"action\":\"bdk_start\"") && r.Contains($"\"roomId\":{CardGameServer.RoomOf(mode)}")), mode);
                // The other three seats move, and the player's cards all go, which ends the round and the match.
                for (int seat = 2; seat <= 4; seat++) Assert.Contains(table, line => line.Contains($"seat {seat} passes") || line.Contains($"seat {seat} plays"));
                int played = requests.Where(r => r.Contains("\"action\":\"card\"")).Sum(r => JsonNode.Parse(r)["params"]["cards"].AsArray().Count);
                Assert.Equal(CardGameServer.GoFastTables[mode].HandSize, played);
                // The settlement window shows the player's change as the server made it.
                string moved = Regex.Match(table.First(line => line.Contains("chips move by")), @"move by (-?\d+)").Groups[1].Value;
                string shown = Regex.Match(log, @"\[player\] sees the settlement: \+?(-?\d+)").Groups[1].Value;
                Assert.Equal(moved, shown);
                Assert.NotEqual("0", moved);
            }
        }
    }
}
