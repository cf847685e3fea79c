/*
 * Reads the clientId string from the "game_clientId" reply and keeps the default when the key is
 * missing. The value is taken through ToString, so a number comes back as its text.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class GameClientIdResult : MsgResultBase
    {
        public static string Cmd = "game_clientId";
        public static string Action = "";
        public string clientId = "";

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            if (JsonResult["clientId"] != null)
            {
                clientId = JsonResult["clientId"].ToString();
            }
        }
    }
}
