// Starts the loopback stand-ins of the card games' account service (stubs/HallServer's SignInServer, its
// processSnsId sign-in) and game server (stubs/GameServer) once per process, and points the card games at them
// through their DDZ_SDK_URL setting; a DDZ_SDK_URL already set is kept.
using System;
using GameServer;
using HallServer;

namespace Host
{
    public static class CardGameStandIns
    {
        /// <summary>The game server stand-in that the card games sign in to, once started here.</summary>
        public static CardGameServer Server { get; private set; }

        public static void Start()
        {
            if (Environment.GetEnvironmentVariable("DDZ_SDK_URL") != null) return;
            Server = new CardGameServer { Log = Console.WriteLine };
            Environment.SetEnvironmentVariable("DDZ_SDK_URL", new SignInServer(new Accounts(), Server.Port).Url);
        }
    }
}
