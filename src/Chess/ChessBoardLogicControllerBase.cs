using Hall;
using UnityEngine;

namespace Chess
{
    /// <summary>
    /// 逻辑层只产生逻辑数据，交由表现层去处理
    /// </summary>
    public interface ChessBoardLogicControllerBase
    {

        /// <summary>
        /// 游戏开始
        /// </summary>
        /// <param name="msg"></param>
        void OnGameStart(TableCallOpeningData msg);

        /// <summary>
        /// 棋局结束
        /// </summary>
        void OnGameOver(TableCallOverData msg);

        /// <summary>
        /// 走棋响应
        /// </summary>
        void OnMove(TableCallMoveData msg);

        /**
         * 对方申请悔棋
         */
        void OnOpponentWantRetract();

        /**
         * 对方悔棋了
         */
        void OnRetract();

        /// <summary>
        /// 对方申请和棋
        /// </summary>
        void OnOpponentWantDraw();

        /// <summary>
        /// 自己和棋
        /// </summary>
        void OnDraw();

    }
}
