/*
 * Data for one chess piece: an integer id and an integer state.
 */
using UnityEngine;

namespace Chess
{
    public struct ChessPieceData
    {
        public int id;
        public int state;
    }
}
