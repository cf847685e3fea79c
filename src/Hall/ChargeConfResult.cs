/*
 * Reads the charge configuration reply, splitting its valid_time value on commas, so "8,20"
 * becomes {"8", "20"}; when the key is missing, the empty array stays.
 */
using Core;
using Newtonsoft.Json.Linq;
using System;

namespace Hall
{
    public class ChargeConfResult : MsgResultBase
    {
        public static string Cmd = "charge_conf";
        public static string Action = "";
        public string[] valid_time = Array.Empty<string>();

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            if (JsonResult["valid_time"] != null)
            {
                valid_time =
                    JsonResult["valid_time"].ToString().Split(',');
            }
        }
    }
}
