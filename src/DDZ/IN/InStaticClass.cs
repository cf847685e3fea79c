/*
 * Groups public static entry points for a message box, a login event, positioning, a four-step
 * exit sequence and URL setup. The bodies shown do no work, and FishUserIdKey returns a fixed
 * string.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace DDZ.IN
{
    public static class InStaticClass
    {
        static void DestoryFishUIManager()
        {
        }

        public static void FishMessageBox(string parStr)
        {
        }

        public static void Event_LOGIN_SUCCESS(JObject jObject)
        {
        }

        public static string FishUserIdKey()
        {
            return "";
        }

        public static void PostionInit()
        {
        }

        public static void ExitBuyuStep1()
        {
        }

        public static void ExitBuyuStep2()
        {
        }

        public static void ExitBuyuStep3()
        {
        }

        public static void ExitBuyuStep4()
        {
        }

        public static void SetGlobalUrl(string srvUrl, string sdkUrl)
        {
        }
    }
}
