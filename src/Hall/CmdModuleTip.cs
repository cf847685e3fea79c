/*
 * Parses the "module_tip" "update" reply into an array of module tips, each with a name, type,
 * count and needReport value; a missing "modules" key keeps the empty array.
 */
using System;
using Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class ModuleTipUpdateResult : MsgResultBase
    {
        public static string Cmd = "module_tip";
        public static string Action = "update";
        public ModuleTip[] modules = Array.Empty<ModuleTip>();

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            if (JsonResult["modules"] != null)
            {
                modules = JsonConvert.DeserializeObject<ModuleTip[]>(JsonResult["modules"].ToString());
            }
        }
    }

    public class ModuleTip
    {
        public string name = "";
        public int type = 0;
        public int count = 0;
        public int needReport = 0;
    }
}
