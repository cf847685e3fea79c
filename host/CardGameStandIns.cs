// Starts the loopback stand-ins of the card games' account service (stubs/HallServer's SignInServer, its
// processSnsId sign-in) and game server (stubs/GameServer) once per process, and points the card games at them
// through their DDZ_SDK_URL setting; a DDZ_SDK_URL already set is kept. The game server's endgame puzzles answer
// the player with the client's own solver (EndGameAI.CalCulateCanJu, as the live endgame table calls it). The
// recorded tables' stand-in (ReplayServer) starts beside them, its address in DDZ_REPLAY_URL unless that is set.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDZ.EndGame;
using GameServer;
using HallServer;

namespace Host
{
    public static class CardGameStandIns
    {
        /// <summary>The game server stand-in that the card games sign in to, once started here.</summary>
        public static CardGameServer Server { get; private set; }

        /// <summary>The accounts the account service signs in, once started here.</summary>
        public static Accounts Accounts { get; private set; }

        public static void Start()
        {
            if (Environment.GetEnvironmentVariable("DDZ_SDK_URL") != null) return;
            Server = new CardGameServer { EndgameAnswer = EndgameAnswer, Log = Console.WriteLine };
            if (Environment.GetEnvironmentVariable("DDZ_ACTIVITY_PERIOD") is string period) Server.ActivityPeriod = period;
            Environment.SetEnvironmentVariable("DDZ_SDK_URL", new SignInServer(Accounts = new Accounts(), Server.Port).Url);
            if (Environment.GetEnvironmentVariable("DDZ_REPLAY_URL") == null)
                Environment.SetEnvironmentVariable("DDZ_REPLAY_URL", new ReplayServer().Url);
        }

        /// <summary>The landlord's play against the player's, searched without precomputed data.</summary>
        public static List<int> EndgameAnswer(List<int> playerCards, List<int> landlordCards, List<int> outCards)
        {
            var answer = new TaskCompletionSource<EndGameAI.AIResult>();
            EndGameAI.CalCulateCanJu(playerCards, landlordCards, outCards, result => answer.TrySetResult(result), false);
            return answer.Task.Wait(TimeSpan.FromSeconds(30)) ? answer.Task.Result?.outcards : null;
        }
    }
}
