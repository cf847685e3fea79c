using UnityEngine;

namespace Chess
{
    /// <summary>
    /// 用于云战场等竞技场景的棋牌棋局数据
    /// </summary>
    public struct ChessPiecePos
    {
        public ChessConst.ChessPiece type; //类型(棋子类型，只记录type)
        public ChessConst.ChessSide side;
        /// <summary>
        /// A default-constructed value has type, side, row and col all zero.
        /// </summary>
        public int row;//行号
        public int col;// 列号
    }
}
