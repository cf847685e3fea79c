// The four-seat team tables from the start: one player process a mode, side by side (CardGameTablesTests' way); each
// player enters its mode's room from the lobby, plays its hand of 27 cards with the table's own buttons and reaches the
// mode's settlement window, which shows the chips the server moved. The dark-cards table and the xueliubabao tables
// play beside them.
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GameServer;
using HallServer;
using Xunit;

namespace Game.Tests
{
    public class CardGameGuanDanTests
    {
        [Fact]
        public void EachTeamTableDealsPlaysAndSettlesAHand()
        {
            string[] modes = CardGameServer.TeamTables.Keys.ToArray();
            var runs = modes.Select(mode => Task.Run(() => CardGameTablesTests.Play(mode))).ToArray();
            var darkCards = Task.Run(() => CardGameTablesTests.Play("dark_cards", 90));
            string[] xueLiu = CardGameServer.XueLiuTables.Keys.Where(mode => !CardGameServer.RoomVariants.ContainsKey(mode)).ToArray();
            var accounts = new Accounts();
            // Their own threads: a run waiting for its turn holds no pool thread that the stand-ins' answers need.
            // The mirror's first draw waits for the mirror's show, the hundred flowers' for their choice: some seconds of the
            // server's own time; a new player's sign-in and skipped guide take more frames on a loaded machine.
            var xueLiuRuns = xueLiu.Select(mode => Task.Factory.StartNew(() => CardGameTablesTests.Play(mode, 70, mode == "xueliubabao" ? accounts : null), TaskCreationOptions.LongRunning)).ToArray();
            // The treasure room: the player back after its first xueliubabao hand (its guide is offered to new players) picks
            // it from xueliubabao's room list.
            var duoBao = xueLiuRuns[System.Array.IndexOf(xueLiu, "xueliubabao")].ContinueWith(_ => CardGameTablesTests.Play("xueliubabao_duobao", 70, accounts), TaskContinuationOptions.LongRunning);
            foreach (var (mode, run) in modes.Zip(runs))
            {
                var (requests, table, log) = run.Result;
                Assert.True(requests.Any(r => r.Contains("\"cmd\":\"quick_start\"") && r.Contains($"\"roomId\":{CardGameServer.RoomOf(mode)}")), mode);
                // The other three seats move, and the player's 27 cards all go, one at a time.
                for (int seat = 2; seat <= 4; seat++) Assert.Contains(table, line => line.Contains($"seat {seat} passes"));
                int played = requests.Where(r => r.Contains("\"action\":\"card\"")).Sum(r => JsonNode.Parse(r)["params"]["cards"].AsArray().Count);
                Assert.Equal(CardGameServer.TeamTables[mode].HandSize, played);
                // The settlement window shows each seat's chips as the server moved them (its rows by finishing order).
                string moved = Regex.Match(table.First(line => line.Contains("chips move by")), @"move by (.*)$").Groups[1].Value;
                string shown = Regex.Match(log, @"\[player\] sees the settlement: (.*)").Groups[1].Value.Trim();
                Assert.Equal(moved.Split(", ").Select(long.Parse).OrderBy(c => c), shown.Split(", ").Select(long.Parse).OrderBy(c => c));
                Assert.True(long.Parse(moved.Split(", ")[0]) > 0, mode);
            }

            // The dark-cards table beside them: four distinct seats play a card each round, the player's with the table's
            // play button, and its settlement shows the seats' changes over the rounds.
            {
                var (requests, table, log) = darkCards.Result;
                Assert.True(requests.Any(r => r.Contains("\"cmd\":\"quick_start\"") && r.Contains($"\"roomId\":{CardGameServer.RoomOf("dark_cards")}")));
                Assert.Equal(CardGameServer.DarkCardsRounds, requests.Count(r => r.Contains("\"action\":\"dc_out_card\"")));
                for (int seat = 1; seat <= 4; seat++)
                    Assert.Equal(CardGameServer.DarkCardsRounds, table.Count(line => line.Contains($"seat {seat} plays")));
                string moved = Regex.Match(table.First(line => line.Contains("chips move by")), @"move by (.*)$").Groups[1].Value;
                string shown = Regex.Match(log, @"\[player\] sees the settlement: (.*)").Groups[1].Value.Trim();
                Assert.Equal(moved.Split(", ").Select(long.Parse).OrderBy(c => c), shown.Split(", ").Select(long.Parse).OrderBy(c => c));
                Assert.Contains(moved.Split(", "), change => long.Parse(change) != 0);
            }

            // The xueliubabao tables: each seat draws and discards, the player each time it draws (chu_pai, the card it
            // touched twice), until the wall is drawn; the settlement shows the seats' changes, the player's a win.
            foreach (var (mode, run) in xueLiu.Zip(xueLiuRuns).Append(("xueliubabao_duobao", duoBao)))
            {
                var (requests, table, log) = run.Result;
                Assert.True(requests.Any(r => r.Contains("\"cmd\":\"quick_start\"") && r.Contains($"\"roomId\":{CardGameServer.RoomOf(mode)}")), mode);
                for (int seat = 2; seat <= 4; seat++) Assert.Contains(table, line => line.Contains($"seat {seat} plays"));
                Assert.Equal(table.Count(line => line.Contains("seat 1 draws")), requests.Count(r => r.Contains("\"action\":\"chu_pai\"")));
                string moved = Regex.Match(table.First(line => line.Contains("chips move by")), @"move by (.*)$").Groups[1].Value;
                string shown = Regex.Match(log, @"\[player\] sees the settlement: (.*)").Groups[1].Value.Trim();
                Assert.Equal(moved.Split(", ").Select(long.Parse), shown.Split(", ").Select(long.Parse));
                Assert.True(long.Parse(moved.Split(", ")[0]) > 0, mode);
                if (mode == "xueliubabao_mirror")
                {
                    // The mirror's window shows; when it closes the table turns the hand's cards to the server's hand after
                    // the mirror and shows the mirror's points beside the hand.
                    Assert.Contains("[player] sees the mirror\n", log.Replace("\r", ""));
                    var mirror = Regex.Match(table.First(line => line.Contains("mirrors points")), @"to (.*): the player holds (.*)$");
                    var held = Regex.Match(log, @"\[player\] holds (.*)");
                    var cardsShown = Regex.Match(log, @"\[player\] sees the mirror's cards: (.*)");
                    int drawn = int.Parse(Regex.Match(table.First(line => line.Contains("seat 1 draws")), @"draws (\d+)").Groups[1].Value);
                    Assert.Equal(mirror.Groups[2].Value.Split(", ").Select(int.Parse).Append(drawn).OrderBy(c => c), held.Groups[1].Value.Trim().Split(", ").Select(int.Parse));
                    string[] faces = { "A", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K" };
                    Assert.Equal(string.Join(", ", mirror.Groups[1].Value.Split(", ").Select(p => faces[int.Parse(p)])), cardsShown.Groups[1].Value.Trim());
                }
                if (mode == "xueliubabao_duobao")
                {
                    // The treasure cards the server shows after the deal stand at the table's top before the first draw.
                    string treasure = Regex.Match(table.First(line => line.Contains("shows the treasure cards")), @"cards (.*)$").Groups[1].Value;
                    Assert.Contains($"[player] sees 3 treasure cards at the top: {treasure}\n", log.Replace("\r", ""));
                    Assert.True(log.IndexOf("treasure cards at the top") < log.IndexOf("[player] holds"), log);
                }
                if (mode == "xueliubabao_baihua")
                {
                    // The hundred flowers: the player picks the second offered; the server's close of the choice sends it,
                    // and the seats' flowers are told before the first draw.
                    string offered = Regex.Match(table.First(line => line.Contains("offers the player the flowers")), @"flowers (.*)$").Groups[1].Value;
                    var choice = JsonNode.Parse(requests.Single(r => r.Contains("\"action\":\"choose_mirror\"")))["params"]["tile"];
                    Assert.Equal(offered.Split(", ")[1], choice.ToString());
                    int told = table.FindIndex(line => line.Contains("the seats keep the flowers " + offered.Split(", ")[1] + ","));
                    Assert.True(told >= 0 && told < table.FindIndex(line => line.Contains("seat 1 draws")), string.Join("\n", table));
                }
            }
        }
    }
}
