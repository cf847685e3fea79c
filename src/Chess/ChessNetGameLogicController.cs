/*
 * Network-game logic controller with handlers for opening, moves, game over, and retract and draw
 * requests. Every handler body is empty, so these calls have no effect.
 */
using Hall;
using UnityEngine;

namespace Chess
{
    public class ChessNetGameLogicController : ChessBoardLogicControllerBase
    {
        public void OnGameStart(TableCallOpeningData msg)
        {
        }

        public void OnGameOver(TableCallOverData msg)
        {
        }

        public void OnMove(TableCallMoveData msg)
        {
        }

        public void OnOpponentWantRetract()
        {
        }

        public void OnRetract()
        {
        }

        public void OnOpponentWantDraw()
        {
        }

        public void OnDraw()
        {
        }
    }
}
