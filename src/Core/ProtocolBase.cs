/*
 * Outgoing command shapes: a command name plus a parameter object that takes in the current user,
 * game and client ids when built. It also holds a context record that pairs a command and action
 * with a reply callback and a result type.
 */
using QFramework;
using UnityEngine.Scripting;

namespace Core
{
    
    /// <summary>
    /// cmd指明协议指令，params为具体参数
    /// </summary>
    public abstract class CmdBase
    {
        public string cmd = "";

        /// <summary>
        /// The @ lets the keyword params serve as the member name.
        /// </summary>
        public CmdParamBase @params;
    }

    /// <summary>
    /// action指明协议内具体任务类型
    /// </summary>
    public abstract class CmdParamBase
    {
        public string action = "";
        /// <summary>
        /// Field initializers run at construction, so CurrentUser must be set before any params
        /// object is created.
        /// </summary>
        public int userId = Singleton<Hall.UserInfoModel>.Instance.CurrentUser.userId;
        public int gameId = SystemInfo.GameId;
        public string clientId = SystemInfo.ClientId;
    }
    
    public class MsgResultContext
    {
        public string cmd;

        public string action;

        public System.Action<MsgResultBase> callback;

        public System.Type type;
    }
}
