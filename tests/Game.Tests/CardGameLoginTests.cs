// The card games' login from the start: the host runs scene "main" with the host app's enter parameters, pointed
// by DDZ_SDK_URL at loopback sign-in and game-server stand-ins. The player process runs on its own, as the player
// would: the card games keep their state for the life of the process.
using System;
using System.Diagnostics;
using System.IO;
using GameServer;
using HallServer;
using Xunit;

namespace Game.Tests
{
    public class CardGameLoginTests
    {
        [Fact]
        public void MainSceneSignsInAtTheGameServerAndOpensTheLobby()
        {
            using var server = new CardGameServer();
            var signIn = new SignInServer(new Accounts(), server.Port);
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "main", "--seconds", "8" })
                start.ArgumentList.Add(arg);
            start.Environment["DDZ_SDK_URL"] = signIn.Url;
            start.Environment["GAME_ENTER_PARAMS"] = "{\"token\":\"hall-token\",\"userId\":\"42\"}";
            using (Process player = Process.Start(start))
            {
                player.StandardError.ReadToEndAsync();
                player.StandardOutput.ReadToEndAsync();
                // The heartbeat thread keeps the process alive after the frames run out.
                if (!player.WaitForExit(60000)) player.Kill(true);
            }

            string[] requests;
            lock (server.Requests) requests = server.Requests.ToArray();
            Assert.Contains(requests, r => r.Contains("\"cmd\":\"bind_user\"") && !r.Contains("\"authorCode\":null"));
            Assert.Contains(requests, r => r.Contains("\"cmd\":\"dizhu\"") && r.Contains("\"authorCode\":\""));
            // The lobby view asks for the hall's info as it opens.
            Assert.Contains(requests, r => r.Contains("\"cmd\":\"hall\"") && r.Contains("\"isEnterHall\":1"));
        }
    }
}
