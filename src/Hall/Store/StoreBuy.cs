/*
 * Store purchase messages: StoreBuy is the outgoing 'store' command, whose params carry action
 * 'buy' and the product id, and StoreBuyResult parses the reply.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall.Store
{
    public class StoreBuy : CmdBase
    {
        public StoreBuy(string prodId)
        {
            cmd = "store";
            @params = new StoreBuyParams()
            {
                prodId = prodId
            };
        }
    }

    public class StoreBuyParams : CmdParamBase
    {
        public string prodId;

        public StoreBuyParams()
        {
            action = "buy";
        }
    }

    public class StoreBuyResult : MsgResultBase
    {
        public static string Cmd = "store";
        public static string Action = "buy";

        public StoreBuyData Data;

        public override void ParseResult(string json)
        {
            // The base call must come first so that JsonResult is filled. StoreBuyData has no
            // members, so Data holds an empty object.
            base.ParseResult(json);

            Data = JsonResult.ToObject<StoreBuyData>();
        }
    }

    public class StoreBuyData
    {
        
    }
}
