/*
 * Groups the "custom_rank" query. The command carries a rank key with action "query", and the
 * reply, matched by the same Cmd and Action, is converted as a whole into CustomRankQueryData.
 */
using Core;

namespace Hall
{
    public class CustomRankQuery
    {
        public class CustomRankQueryCmd : CmdBase
        {
            public CustomRankQueryCmd(string rankKey)
            {
                cmd = "custom_rank";
                @params = new CustomRankQueryParam { rankKey = rankKey };
            }
        }

        public class CustomRankQueryParam : CmdParamBase
        {
            public string rankKey;

            public CustomRankQueryParam()
            {
                action = "query";
            }
        }

        public class CustomRankQueryResult : MsgResultBase
        {
            public static string Cmd = "custom_rank";
            public static string Action = "query";

            public CustomRankQueryData Data;

            public override void ParseResult(string json)
            {
                base.ParseResult(json);
                // ToObject maps the whole JsonResult, so action, userId, gameId, rankKey and tabs
                // all come from its top level.
                Data = JsonResult.ToObject<CustomRankQueryData>();
            }
        }

        public class CustomRankQueryData
        {
            public string action;
            public int userId;
            public int gameId;
            public string rankKey;
            public string[] tabs;
        }
    }
}
