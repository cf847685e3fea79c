/*
 * Parses the server's standup message into StandUpData. It names the game, room, table, seat and
 * user that stood up, plus a reason string.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class StandUpResult : MsgResultBase
    {
        public static string Cmd = "standup";
        public static string Action = "";
        
        public StandUpData Data;

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            Data = JsonResult.ToObject<StandUpData>();
        }
    }

    public class StandUpData
    {
        public int gameId;
        public int roomId;
        public long tableId;
        public int seatId;
        public int userId;
        public string reason;
    }
}
