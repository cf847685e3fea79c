/*
 * Reply to an opponent's draw offer. The command sends table_call replyDraw with the seat and an
 * allow flag, and the result echoes the answer with an optional reason.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class TableCallReplyDraw : CmdBase
    {
        /// <summary>
        /// allow is sent as an int: true becomes 1 and false becomes 0.
        /// </summary>
        public TableCallReplyDraw(int roomId, long tableId, int seatId, bool allow)
        {
            cmd = "table_call";
            @params = new TableCallReplyDrawParams() {
                roomId = roomId,
                tableId = tableId,
                seatId = seatId,
                allow = allow ? 1 : 0
            };
        }
    }

    public class TableCallReplyDrawParams : CmdParamBase
    {
        public long tableId;
        public int roomId;
        public int seatId;
        public int allow;

        public TableCallReplyDrawParams()
        {
            action = "replyDraw";
            // Reads the current user id when the params are built, so user info must have arrived
            // first. Before that, the default UserData gives 0.
            userId = QFramework.Singleton<UserInfoModel>.Instance.CurrentUser.userId;
        }
    }

    public class TableCallReplyDrawResult : MsgResultBase
    {
        public static string Cmd = "table_call";
        public static string Action = "replyDraw";
        public TableCallReplyDrawResultData Data;

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            Data = JsonResult.ToObject<TableCallReplyDrawResultData>();
        }
    }

    public class TableCallReplyDrawResultData
    {
        public int gameId;
        public int userId;
        public int roomId;
        public long tableId;
        public int seatId;
        public int allow;
        public string reason;
    }
}
