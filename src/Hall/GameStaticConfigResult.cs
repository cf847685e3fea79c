/*
 * Copies underAgeText from the "game_static_config" reply as text, keeping the default when the
 * key is absent.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class GameStaticConfigResult : MsgResultBase
    {
        public static string Cmd = "game_static_config";
        public static string Action = "";
        public string underAgeText = "";

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            if (JsonResult["underAgeText"] != null)
            {
                underAgeText = JsonResult["underAgeText"].ToString();
            }
        }
    }
}
