// Plain stand-in for the host app's native interface class: it names the game to enter and its parameters from
// the settings GAME_ENTER_GAME and GAME_ENTER_PARAMS (environment), debug mode from GAME_DEBUG_MODE ("1"), the log from GAME_LOG_ON ("1")
// and its AI help (the customer service the lobby's service button opens) from GAME_AIHELP ("1").
// A purchase is answered unpaid, as the host app reports a payment's result to the game's NativeInterface object
// ("1#" and the reason): nothing is paid. Other calls have no effect.
using System;

namespace AndroidHost
{
    public static class UnionNativeInterface
    {
        public static object Call(string method, object[] args)
        {
            switch (method)
            {
                case "GetEnterGame": return Setting("GAME_ENTER_GAME");
                case "GetEnterParams": return Setting("GAME_ENTER_PARAMS");
                case "GetDebugMode": return Setting("GAME_DEBUG_MODE") == "1";
                case "GetLogOn": return Setting("GAME_LOG_ON") == "1";
                case "GetCopyRight": return string.Empty;
                case "GetNotchInfo": return 0;
                case "IsAIHelpValid": return Setting("GAME_AIHELP") == "1";
                case "Purchase":
                    UnityEngine.GameObject.Find("NativeInterface")?.SendMessage("OnSDKPurchaseResult", "1#unpaid");
                    return null;
                default: return null;
            }
        }

        static string Setting(string name) => Environment.GetEnvironmentVariable(name) ?? string.Empty;
    }
}
