namespace Chess
{
    /// <summary>
    /// Chess pieces and sides, and the endgame positions that ChessBoardScene picks from, in FEN: ranks from
    /// black's back rank down, upper case for red (K A B N R C P), digits for empty points.
    /// </summary>
    public static class ChessConst
    {
        public enum ChessPiece
        {
            Jiang,
            Shi,
            Xiang,
            Ma,
            Ju,
            Pao,
            Bing,
        }

        public enum ChessSide
        {
            Red,
            Black,
        }

        public static readonly string[] EndGameFenStr =
        {
            "3k5/4P4/9/9/9/9/9/9/9/4K4",
            "3ak4/4a4/9/9/9/9/9/9/4R4/3K5",
            "4k4/9/4b4/9/9/9/9/2C6/9/3AK4",
        };
    }
}
