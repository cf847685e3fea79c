/*
 * Builds the "bind_user" command, filling the author code and user id from the stored SDK login,
 * which must exist when the command is created.
 */
using Core;

namespace Hall
{
    public class BindUserCmd : CmdBase
    {
        public BindUserCmd()
        {
            cmd = "bind_user";
            @params = new BindUserParam();
        }
    }

    public class BindUserParam : CmdParamBase
    {
        public string authorCode = LoginModel.Instance.currentSDKInfo.authorCode;

        public BindUserParam()
        {
            userId = LoginModel.Instance.currentSDKInfo.userId;
        }
    }
}
