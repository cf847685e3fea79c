/*
 * Sends the "user_info" command with an empty action and maps the reply onto UserInfoData, whose
 * static currentUser gives a shared instance.
 */
using Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Hall
{
    public class UserInfoCmd : CmdBase
    {
        public UserInfoCmd()
        {
            cmd = "user_info";
            @params = new UserInfoParams();
        }
    }

    public class UserInfoParams : CmdParamBase
    {
        public UserInfoParams()
        {
            action = "";
        }
    }

    public class UserInfoResult : MsgResultBase
    {
        public static string Cmd = "user_info";
        public static string Action = "";

        public UserInfoData userInfoData;

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            // Deserializes the whole message text, not JsonResult, so userId, udata and loc are
            // read from the top level of the reply.
            userInfoData = JsonConvert.DeserializeObject<UserInfoData>(json);
        }
    }

    public class UserInfoData
    {
        public static UserInfoData currentUser = new UserInfoData();
        public int userId;
        public UserInfo udata = new UserInfo();
        public string loc = "0.0.0.0";
    }
}
