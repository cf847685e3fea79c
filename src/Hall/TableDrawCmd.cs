/*
 * Offers a draw. The command sends table_call draw with the table and room only, and TableCallDraw
 * parses the offer into game, user, room and table ids.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class TableDrawCmd : CmdBase
    {
        /// <summary>
        /// No seat is sent, unlike the other table_call commands.
        /// </summary>
        public TableDrawCmd(int roomId, long tableId)
        {
            cmd = "table_call";
            @params = new TableDrawParams() {
                tableId = tableId,
                roomId = roomId
            };
        }
    }

    public class TableDrawParams : CmdParamBase
    {
        public long tableId;
        public int roomId;

        public TableDrawParams()
        {
            action = "draw";
        }
    }

    public class TableCallDraw : MsgResultBase
    {
        public TableCallDrawData Data;

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            Data = JsonResult.ToObject<TableCallDrawData>();
        }
        
        /// <summary>
        /// Declared after ParseResult, but paired the same way as in the other results.
        /// </summary>
        public static string Cmd = "table_call";
        public static string Action = "draw";
    }

    public class TableCallDrawData
    {
        public int gameId;
        public int userId;
        public int roomId;
        public long tableId;
    }
}
