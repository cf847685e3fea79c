/*
 * Message types for taking back a move on a table, all under the table_call command and told apart
 * by action. A retract request carries room, table and seat. The answer goes out as replyRetract,
 * with allow turned from a bool into 1 or 0, and the replyRetract result reports that answer with
 * a reason. The perpetual_check command uses the same room, table and seat fields.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class TableCallRetractCmd : CmdBase
    {
        public TableCallRetractCmd(int roomId, long tableId, int seatId)
        {
            cmd = "table_call";
            @params = new TableCallRetractParams() {
                roomId = roomId,
                tableId = tableId,
                seatId = seatId
            };
        }
    }

    public class TableCallRetractParams : CmdParamBase
    {
        public long tableId;
        public int roomId;
        public int seatId;

        /// <summary>
        /// The action string selects retract handling within table_call.
        /// </summary>
        public TableCallRetractParams()
        {
            action = "retract";
        }
    }

    /// <summary>
    /// Parsed under the same table_call and retract pair that the request uses.
    /// </summary>
    public class TableCallRetractResult : MsgResultBase
    {
        public static string Cmd = "table_call";
        public static string Action = "retract";
        public TableCallRetractData Data;

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            Data = JsonResult.ToObject<TableCallRetractData>();
        }
    }

    /// <summary>
    /// Names the asker by userId but carries no seat.
    /// </summary>
    public class TableCallRetractData
    {
        public int gameId;
        public int userId;
        public long tableId;
        public int roomId;
    }
    
    public class TableCallReplyRetractCmd : CmdBase
    {
        /// <summary>
        /// allow becomes 1 when true and 0 when false before it is sent.
        /// </summary>
        public TableCallReplyRetractCmd(int roomId, long tableId, int seatId, bool allow)
        {
            cmd = "table_call";
            @params = new TableCallReplyRetractParam() {
                roomId = roomId,
                tableId = tableId,
                seatId = seatId,
                allow = allow ? 1 : 0
            };
        }
    }

    public class TableCallReplyRetractParam : CmdParamBase 
    {
        public long tableId;
        public int roomId;
        public int seatId;
        public int allow;

        public TableCallReplyRetractParam()
        {
            action = "replyRetract";
        }
    }

    public class TableCallReplyRetractResult : MsgResultBase
    {
        public static string Cmd = "table_call";
        public static string Action = "replyRetract";
        public TableCallReplyRetractData Data;

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            Data = JsonResult.ToObject<TableCallReplyRetractData>();
        }
    }

    public class TableCallReplyRetractData
    {
        public int gameId;
        public int userId;
        public long tableId;
        public int roomId;
        public int allow;
        /// <summary>
        /// reason starts as an empty string, so it stays non-null when the reply omits it.
        /// </summary>
        public string reason = "";
    }
    
    /// <summary>
    /// Sends the perpetual_check action for the given room, table and seat.
    /// </summary>
    public class TableCallPerpetualCheckCmd : CmdBase
    {
        public TableCallPerpetualCheckCmd(int roomId, long tableId, int seatId)
        {
            cmd = "table_call";
            @params = new TableCallPerpetualCheckParam() {
                roomId = roomId,
                tableId = tableId,
                seatId = seatId
            };
        }
    }

    public class TableCallPerpetualCheckParam : CmdParamBase
    {
        public int roomId;
        public long tableId;
        public int seatId;

        public TableCallPerpetualCheckParam()
        {
            action = "perpetual_check";
        }
    }
}
