/*
 * Holds the client ids and the account-service and CDN base addresses for the hall and the
 * plugged-in games. Each SDK URL property picks a test or live host from
 * NativeInterface.isDebugMode at the moment it is read, and the hall and card-game properties let
 * an environment variable override both. Because they are read on each access,
 * NativeInterface.SetServerUrl reads them again after the debug flag changes, so the copies held
 * by other modules follow it.
 */
using Fish;

namespace GamePlugin
{
    public class GamePluginInfo
    {
        /// <summary>
        /// These strings are sent as given as clientId values: PluginLogin seeds its enter
        /// parameters with ClientId, and DoNativeBuy uses the Fish and DDZ ids.
        /// </summary>
        public static string ClientId = "Android_5.550_tyGuest,weixinPay,tyAccount.alipay.0-hall3.talnotia.tu";
        public static string FishClientId = "Android_5.510_tyAccount.alipay.0-hall20509.ddz2by3d.fish3d";
        public static string DDZClientId = "Android_5.1_tyGuest,tyAccount.alipay.0-hall20533.3dddz.chess2d";
        public static string MJClientId = "Android_5.1_tyGuest,tyAccount.alipay.0-hall20533.fhmj.chess2d";
        public static int DDZIntClientId = 32992;

        public static string HallSdkUrl {
            get { 
                // The HALL_SDK_URL setting, when given, points the hall at another account service.
                if (System.Environment.GetEnvironmentVariable("HALL_SDK_URL") is string url)
                    return url;
                // The flag is checked on every read, so the result follows later SetDebugMode
                // calls.
                if (NativeInterface.isDebugMode)
                    return "https://platform-sim.example/";
                else
                    return "https://platform.example/";
            }
        }

        // 阿克鱼，3dfish，欢乐大厅
        public static string FishSdkUrl {
            get { 
                if (NativeInterface.isDebugMode)
                    return "https://fish-sim.example/";
                else
                    return "https://fish.example/";
            }
        }

        // 阿克鱼，3dfish，欢乐大厅 CDN地址
        public static string platform = "android";
        /// <summary>
        /// Built once during static initialisation from the Fish.Global values of that moment, so
        /// later changes to cdnUrl1 or cdnVer do not reach it, unlike the live branch of
        /// GetFishHostServerURL.
        /// </summary>
        public static string debugCDNUrl = Fish.Global.cdnUrl1 + Fish.Global.cdnVer + "/" + platform;


        /// <summary>
        /// Both branches build cdnUrl1 + cdnVer + "/" + platform, so with a cdnVer of "12" the
        /// result ends in "12/android".
        /// </summary>
        public static string GetFishHostServerURL()
        {
            if (NativeInterface.isDebugMode) {
                UnityEngine.Debug.Log("[Warning]Using Debug CDN URL: " + debugCDNUrl);
                return debugCDNUrl;
            } else
                return Fish.Global.cdnUrl1 + Fish.Global.cdnVer + "/" + platform;
        }




        // 叉三国，斗地主
        public static string DDZSdkUrl {
            get { 
                // The DDZ_SDK_URL setting, when given, points the card games at another account service.
                if (System.Environment.GetEnvironmentVariable("DDZ_SDK_URL") is string url)
                    return url;
                if (NativeInterface.isDebugMode)
                    return "https://ddz-sim.example/";
                else
                    return "https://ddz.example/";
            }
        }

        // 麻将
        public static string MJSdkUrl {
            get { 
                if (NativeInterface.isDebugMode)
                    return "https://mj-sim.example/";
                else
                    return "https://mj.example/";
            }
        }

        // 斗地主插件CDN地址
        public static string DDZCDNUrl = "https://cdn.example/chess/ddz_plugin_assets";
        public static string DDZCDNResourceVersion = "630803";
    }
}
