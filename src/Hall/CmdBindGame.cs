/*
 * Builds the "bind_game" command for a game id. Its parameters also carry the author code from the
 * stored SDK login, so LoginModel.currentSDKInfo must be set before construction.
 */
using Core;

namespace Hall
{
    public class BindGameCmd : CmdBase
    {
        public BindGameCmd(int gameId)
        {
            cmd = "bind_game";
            @params = new BindGameParam
            {
                gameId = gameId,
            };
        }
    }

    public class BindGameParam : CmdParamBase
    {
        public string authorCode = LoginModel.Instance.currentSDKInfo.authorCode;
        public string version = "3.978";
        public string updateVersion = "0";
    }
}
