using UnityEngine;

namespace Chess
{
    /// <summary>
    /// Declaration order sets None to 0 through GameEndButSitting at 3; inserting a member shifts
    /// later values.
    /// </summary>
    public enum ChessTableState
    {
        /// <summary>
        /// 空状态，表示没有进行任何匹配或者拉取房间请求
        /// </summary>
        None,
        /// <summary>
        /// 发送匹配请求后等待服务器响应状态
        /// </summary>
        Matching,
        /// <summary>
        /// 匹配成功之后，客户端等待服务器向双方通知BeginMsg，进入“准备阶段”
        /// </summary>
        Gaming,
        /// <summary>
        /// 棋局结束后等待服务器向双方通知ReadyMsg，进入“准备阶段”
        /// </summary>
        GameEndButSitting,
    }
}
