/*
 * Parses the "changes" array of the "update_notify5" reply into a list of strings; without that
 * key the list stays empty.
 */
using System.Collections.Generic;
using Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class UpdateNotify5Result : MsgResultBase
    {
        public static string cmd = "update_notify5";
        public static string Action = "";

        public List<string> changes = new List<string>();

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            if (JsonResult["changes"] != null)
            {
                // Json.NET builds a new list, replacing the default one.
                changes = JsonConvert.DeserializeObject<List<string>>(
                    JsonResult["changes"].ToString());
            }
        }
    }
}
