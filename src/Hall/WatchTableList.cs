/*
 * Watch table list request and reply, nested in WatchTableList and referenced through it, as in
 * WatchTableList.WatchTableListCmd. The command sends no parameters. The result lists tables with
 * both players' ids, names, titles and picture urls, plus an observer count.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class WatchTableList
    {
        public class WatchTableListCmd : CmdBase
        {
            public WatchTableListCmd()
            {
                cmd = "watch_table_list";
                @params = new WatchTableListParam();
            }
        }

        public class WatchTableListParam : CmdParamBase
        {
            public WatchTableListParam()
            {
                action = "";
            }
        }

        public class WatchTableListResult : MsgResultBase
        {
            public static string Cmd = "watch_table_list";
            public static string Action = "";
            public WatchTableListData Data;

            public override void ParseResult(string json)
            {
                base.ParseResult(json);
                // Converts JsonResult after base parsing, as the other results do.
                Data = JsonResult.ToObject<WatchTableListData>();
            }
        }

        public class WatchTableListData
        {
            public int userId;
            public int gameId;
            public WatchTableListTables[] tables;
        }

        public class WatchTableListTables
        {
            /// <summary>
            /// Each entry pairs a red and a black player at one room and table.
            /// </summary>
            public int roomId;
            public long tableId;
            public int redId;
            public int blackId;
            public string redName;
            public string blackName;
            public string redTitle;
            public string blackTitle;
            public string redPurl;
            public string blackPurl;
            public int observerNum;
        }
    }
}
