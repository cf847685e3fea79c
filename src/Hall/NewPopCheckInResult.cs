/*
 * Parses the "newpop_checkin" reply into action, npwId and context strings and an integer type,
 * copying each field only when its key is present.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class NewPopCheckInResult : MsgResultBase
    {
        public static string Cmd = "game_popwinodws";
        public static string Action = "newpop_checkin";
        public string action = "";
        public string npwId = "";
        public string context = "";
        public int type = 0;

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            if (JsonResult["action"] != null)
            {
                action = JsonResult["action"].ToString();
            }

            if (JsonResult["npwId"] != null)
            {
                npwId = JsonResult["npwId"].ToString();
            }

            if (JsonResult["context"] != null)
            {
                context = JsonResult["context"].ToString();
            }

            if (JsonResult["type"] != null)
            {
                // The type goes through int.Parse of its string form, so 3 and "3" both give 3.
                type = int.Parse(JsonResult["type"].ToString());
            }
        }
    }
}
