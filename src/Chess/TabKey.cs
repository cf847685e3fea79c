/*
 * Integer keys for tabs and views, numbered 0 to 11, with None as 0.
 */
namespace Chess
{
    public enum TabKey
    {
        None = 0,
        Main = 1,
        ChessMain = 2,
        ChessGame = 3,
        ChessMatch = 4,
        JieQiMain = 5,
        JieQiGame = 6,
        JieQiMatch = 7,
        FanQiGame = 8,
        SingleMain = 9,
        SingleGame = 10,
        SingleEndGame = 11,
    }
}
