/*
 * Parses the hall "surveyGameForceSwitch" reply into three switches and a view count. Each is read
 * only when its key exists, so missing keys keep false or 0.
 */
using System;
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class SurveyGameForceSwitchResult : MsgResultBase
    {
        public static string Cmd = "hall";
        public static string Action = "surveyGameForceSwitch";

        public bool open = false;
        public bool payOpen = false;
        public int MaxShowViewCount = 0;
        public bool changeThirdView = false;

        /// <summary>
        /// Writes the same static Cmd and Action values that their initializers hold, each time an
        /// instance is created.
        /// </summary>
        public SurveyGameForceSwitchResult()
        {
            Cmd = "hall";
            Action = "surveyGameForceSwitch";
        }

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            if (JsonResult["open"] != null)
            {
                // The text "true" in any letter case is read as set, so a Json.NET boolean (which
                // prints "True") counts as well.
                open = string.Equals(JsonResult["open"].ToString(), "true", StringComparison.OrdinalIgnoreCase);
            }

            if (JsonResult["payOpen"] != null)
            {
                // Follows the same rule as open: "TRUE" gives true, while 1 or "yes" gives false.
                payOpen = string.Equals(JsonResult["payOpen"].ToString(), "true", StringComparison.OrdinalIgnoreCase);
            }

            if (JsonResult["MaxShowViewCount"] != null)
            {
                // int.Parse on the string form, so 4 or "4" gives 4.
                MaxShowViewCount = int.Parse(JsonResult["MaxShowViewCount"].ToString());
            }

            if (JsonResult["changeThirdView"] != null)
            {
                changeThirdView = string.Equals(JsonResult["changeThirdView"].ToString(), "true", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
