using Hall;
using UnityEngine;

namespace Chess{
	/**
     * 棋盘初始化期间只处理棋盘的UI变化，不能执行走棋的任何动作
     */
	public interface ChessBoardControllerBase
	{
        /**
         * 初始化棋盘
         */
        void Init(Transform root);

        /**
         * 创建棋盘，地上的棋子
         */
        void InitBoard(ChessPiecePos[] pieces);
        /**
        * 游戏开始
        */
        void OnGameStart(TableCallOpeningData msg);

        /**
        * 游戏结束
        */
        void OnGameOver(TableCallOverData msg);

        /// <summary>
        /// 走棋
        /// </summary>
        /// <param name="msg"></param>
        void OnMove(TableCallMoveData msg);

    }
}
