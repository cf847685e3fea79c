/*
 * Builds the heart_beat command, whose parameters add nothing beyond the base fields.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class HeartBeatCmd : CmdBase
    {
        public HeartBeatCmd()
        {
            cmd = "heart_beat";
            @params = new HeartBeatParam();
        }
    }

    public class HeartBeatParam : CmdParamBase
    {
        
    }
}
