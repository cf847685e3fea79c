/*
 * Defines the "hall_info" command, which sends only a game id, and its reply class, which keeps
 * nothing beyond what the base parsing stores.
 */
using System;
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class HallInfoCmd : CmdBase
    {
        public HallInfoCmd(int gameId)
        {
            cmd = "hall_info";
            @params = new HallInfoParam { gameId = gameId };
        }
    }

    public class HallInfoParam : CmdParamBase
    {
    }

    public class HallInfoResult : MsgResultBase
    {
        public static string Cmd = "hall_info";
        public static string Action = "";

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
        }
    }
}
