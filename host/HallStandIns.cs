// Starts the loopback stand-ins of the hall's account service and game server (stubs/HallServer) once per
// process, and points the hall at them through its HALL_SDK_URL setting; a HALL_SDK_URL already set is kept.
using System;
using HallServer;

namespace Host
{
    public static class HallStandIns
    {
        public static void Start()
        {
            if (Environment.GetEnvironmentVariable("HALL_SDK_URL") != null) return;
            var accounts = new Accounts();
            var game = new HallServer.GameServer(accounts);
            Environment.SetEnvironmentVariable("HALL_SDK_URL", new SignInServer(accounts, game.Port).Url);
        }
    }
}
