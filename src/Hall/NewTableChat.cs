/*
 * Defines the table chat exchange. The command packs room, table, seat, message type and text. The
 * result parses the server's new_table_chat message into NewTableChatData, which also carries the
 * game id and the sender's id and name.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class NewTableChatCmd : CmdBase
    {
        public NewTableChatCmd(int roomId, long tableId, int seatId, int type, string msg)
        {
            cmd = "new_table_chat";
            @params = new NewTableChatParam() {
                roomId = roomId,
                tableId = tableId,
                seatId = seatId,
                type = type,
                msg = msg
            };
        }
    }

    public class NewTableChatParam : CmdParamBase
    {
        public int roomId;
        public long tableId;
        public int seatId;
        public int type;
        public string msg;

        public NewTableChatParam()
        {
            // Action stays empty, so only the cmd name identifies this message.
            action = "";
        }
    }

    public class NewTableChatResult : MsgResultBase
    {
        public static string Cmd = "new_table_chat";
        public static string Action = "";
        public NewTableChatData Data;
        
        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            // Runs base parsing first, then converts JsonResult into the typed payload.
            Data = JsonResult.ToObject<NewTableChatData>();
        }
    }

    public class NewTableChatData
    {
        public int gameId;
        public int roomId;
        public long tableId;
        public int userId;
        public int type;
        public string msg;
        public string userName;
    }
}
