/*
 * Quick start request and reply. The command sends a game id and the client's apiver. The result
 * gives the room, table and seat assigned, a reason, and whether matching is still in progress.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class QuickStartCmd : CmdBase
    {
        public QuickStartCmd(int gameId)
        {
            cmd = "quick_start";
            @params = new QuickStartParam();
            // gameId is set on the params object after it is created, not through a field declared
            // in QuickStartParam.
            @params.gameId = gameId;
        }
    }

    public class QuickStartParam : CmdParamBase
    {
        /// <summary>
        /// apiver is read from SystemInfo.Version each time a params object is built.
        /// </summary>
        public string apiver = SystemInfo.Version;
    }

    public class QuickStartResult : MsgResultBase
    {
        public static string Cmd = "quick_start";
        public static string Action = "";
        public QuickStartData Data;
        
        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            Data = JsonResult.ToObject<QuickStartData>();
        }
    }

    public class QuickStartData
    {
        public int gameId;
        public int roomId;
        public long tableId;
        public int seatId;
        public string reason;
        public bool matching;
        public bool isJieQi;
        public bool isEvaluation;
    }
}
