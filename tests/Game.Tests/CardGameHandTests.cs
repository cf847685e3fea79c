// A classic hand from the start: the host runs scene "main" as a player process, pointed by DDZ_SDK_URL at loopback
// sign-in and game-server stand-ins; its player enters the classic room from the lobby, calls and plays at the table
// with the table's own buttons. The frames run unpaced: a hand's turns take minutes of frame time.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using HallServer;
using Xunit;

namespace Game.Tests
{
    public class CardGameHandTests
    {
        [Fact]
        public void ThePlayerEntersTheClassicRoomFromTheLobbyCallsAndPlaysAHandToItsEnd()
        {
            using var server = new CardGameServer();
            var signIn = new SignInServer(new Accounts(), server.Port);
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "main", "--seconds", "150", "--unpaced" })
                start.ArgumentList.Add(arg);
            start.Environment["DDZ_SDK_URL"] = signIn.Url;
            start.Environment["GAME_ENTER_PARAMS"] = "{\"token\":\"hall-token\",\"userId\":\"42\"}";
            using (Process player = Process.Start(start))
            {
                player.StandardError.ReadToEndAsync();
                player.StandardOutput.ReadToEndAsync();
                if (!player.WaitForExit(120000)) player.Kill(true);
            }

            string[] requests;
            lock (server.Requests) requests = server.Requests.ToArray();
            // The lobby's classic entry, the secondary hall's first room: the room's quick start.
            Assert.Contains(requests, r => r.Contains("\"cmd\":\"quick_start\"") && r.Contains("\"roomId\":601"));
            // The table's highest call, then its plays: every card of the landlord's twenty, as the player's hand ends the hand.
            Assert.Contains(requests, r => r.Contains("\"action\":\"call\"") && r.Contains("\"call\":3"));
            int played = requests.Where(r => r.Contains("\"action\":\"card\"")).Sum(r => JsonNode.Parse(r)["params"]["cards"].AsArray().Count);
            Assert.Equal(20, played);
        }
    }
}
