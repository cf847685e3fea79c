/*
 * Network connection states. The values 4 to 8 are unused; maintenance is 9 and unreachable is 10.
 */
namespace DDZ
{
    public enum NetworkConnectState
    {
        /// <summary>
        /// 网关服 登录服务器连接
        /// </summary>
        LOGIN_SERVER_CONNECTED = 0,

        /// <summary>
        /// 大厅介入服务器连接
        /// </summary>
        GAME_SERVER_CONNECTED = 1,
        GAME_SERVER_DISCONNECTED = 2,
        GAME_SERVER_RECONNECTED = 3,

        SERVER_MAINTENANCE = 9,

        NETWORK_NOT_REACHABLE = 10,
    }
}
