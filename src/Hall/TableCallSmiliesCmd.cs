/*
 * Sends an emote from one player to another at a table and parses the matching result. The result
 * adds sender and receiver names, a price, both players' charm values and an info string.
 */
using Core;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Hall
{
    public class TableCallSmiliesCmd : CmdBase
    {
        /// <summary>
        /// The target player is chosen by toUserId, and seatId comes last.
        /// </summary>
        public TableCallSmiliesCmd(long roomId, long tableId, long toUserId, string action, string smilies,
            int seatId)
        {
            cmd = "table_call";
            // The object initializer runs after the constructor, so the caller's action replaces
            // the default smilies value.
            @params = new TableCallSmiliesParam() {
                roomId = roomId,
                tableId = tableId,
                toUserId = toUserId,
                action = action,
                smilies = smilies,
                seatId = seatId
            };
        }
    }

    public class TableCallSmiliesParam : CmdParamBase
    {
        /// <summary>
        /// Ids are long here, while the result data uses int for room and user ids.
        /// </summary>
        public long roomId;
        public long tableId;
        public long toUserId;
        public string action;
        public string smilies;
        public int seatId;

        public TableCallSmiliesParam()
        {
            action = "smilies";
        }
    }

    public class TableCallSmiliesResult : MsgResultBase
    {
        public static string Cmd = "table_call";
        public static string Action = "smilies";
        public TableCallSmiliesData Data;
        
        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            Data = JsonResult.ToObject<TableCallSmiliesData>();
        }
    }

    public class TableCallSmiliesData
    {
        public int gameId;
        public int roomId;
        public long tableId;
        public int fromUserId;
        public int toUserId;
        public string fromUserName;
        public string toUserName;
        public string smilies;
        public int price;
        public int fromCharm;
        public int toCharm;
        public string info;
    }
}
