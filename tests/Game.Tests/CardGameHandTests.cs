// A classic hand from the start: the host runs scene "main" as a player process, pointed by DDZ_SDK_URL at loopback
// sign-in and game-server stand-ins; its player enters the classic room from the lobby, calls and plays at the table
// with the table's own buttons, continues at the settlement to a second hand, then leaves for the lobby's exit. The frames run unpaced: a hand's turns take minutes of frame time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using GameServer;
using HallServer;
using Xunit;

namespace Game.Tests
{
    public class CardGameHandTests
    {
        [Fact]
        public void ThePlayerEntersTheClassicRoomFromTheLobbyPlaysAHandAndContinuesToASecond()
        {
            var (requests, table, log) = CardGameTablesTests.Play(null, 200);
            // The lobby's classic entry, the secondary hall's first room: the room's quick start.
            Assert.Contains(requests, r => r.Contains("\"cmd\":\"quick_start\"") && r.Contains("\"roomId\":601"));
            // The table's highest call, then its plays: every card of the landlord's twenty ends the hand; the settlement's
            // continue button brings the second hand's quick start.
            Assert.Contains(requests, r => r.Contains("\"action\":\"call\"") && r.Contains("\"call\":3"));
            int second = Array.FindLastIndex(requests, r => r.Contains("\"cmd\":\"quick_start\""));
            Assert.Equal(2, requests.Count(r => r.Contains("\"cmd\":\"quick_start\"")));
            int played = requests.Take(second).Where(r => r.Contains("\"action\":\"card\"")).Sum(r => JsonNode.Parse(r)["params"]["cards"].AsArray().Count);
            Assert.Equal(20, played);
            // The chips the table shows at the player's seat (logged at each call and at the settlement) changed by the player's
            // amount in the settlement when the second hand starts.
            long[] chips = Regex.Matches(log, @"\[player\] has (-?\d+) chips").Select(m => long.Parse(m.Groups[1].Value)).ToArray();
            string settled;
            lock (table) settled = table.First(line => line.Contains("chips move by"));
            long amount = long.Parse(Regex.Match(settled, @"move by (-?\d+)").Groups[1].Value);
            Assert.NotEqual(0, amount);
            Assert.Equal(chips[0] + amount, chips[2]);
            // After the second settlement the player leaves the table and the secondary hall, and presses the lobby's exit.
            Assert.Matches(@"presses BtnReturn\s+\[player\] presses _backBtn\s+(?s:.*)\[player\] presses btn_exit", log);
        }
    }
}
