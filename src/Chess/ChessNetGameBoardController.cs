/*
 * Network-game board that inherits all of Chess3DBoardController's behaviour unchanged.
 */
namespace Chess
{
    public class ChessNetGameBoardController : Chess3DBoardController
    {
    }
}
