/*
 * Reads hallQuickStartWaitSeconds from the "game_config" reply with int.Parse on its string form,
 * so 5 or "5" gives 5; a missing key leaves 0.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class GameHallCommonConfigResult : MsgResultBase
    {
        public static string Cmd = "game_config";
        public static string Action = "";
        public int hallQuickStartWaitSeconds = 0;

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            if (JsonResult["hallQuickStartWaitSeconds"] != null)
            {
                hallQuickStartWaitSeconds = int.Parse(JsonResult["hallQuickStartWaitSeconds"].ToString());
            }
        }
    }
}
