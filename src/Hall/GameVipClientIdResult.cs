/*
 * Copies vip_clientId from the "game_vipclientId" reply as text, keeping the default when the key
 * is absent.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class GameVipClientIdResult : MsgResultBase
    {
        public static string Cmd = "game_vipclientId";
        public static string Action = "";
        public string vip_clientId = "";

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            if (JsonResult["vip_clientId"] != null)
            {
                vip_clientId = JsonResult["vip_clientId"].ToString();
            }
        }
    }
}
