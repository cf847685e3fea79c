using System.Collections.Generic;

namespace Chess
{
    public static class ChessBoardUtils
    {
        const string Pieces = "kabnrcp";

        /// <summary>
        /// The pieces of a FEN position (ChessConst.EndGameFenStr): row 0 is the first rank written, col 0 its
        /// first point; B/E are both Xiang and N/H both Ma. Anything after the board part is ignored.
        /// </summary>
        public static ChessPiecePos[] parseFenStr(string fen)
        {
            var result = new List<ChessPiecePos>();
            string[] ranks = fen.Split(' ')[0].Split('/');
            for (int row = 0; row < ranks.Length; row++)
            {
                int col = 0;
                foreach (char c in ranks[row])
                {
                    if (char.IsDigit(c))
                    {
                        col += c - '0';
                        continue;
                    }
                    char lower = char.ToLowerInvariant(c == 'E' || c == 'e' ? 'b' : c == 'H' || c == 'h' ? 'n' : c);
                    result.Add(new ChessPiecePos
                    {
                        type = (ChessConst.ChessPiece)Pieces.IndexOf(lower),
                        side = char.IsUpper(c) ? ChessConst.ChessSide.Red : ChessConst.ChessSide.Black,
                        row = row,
                        col = col++,
                    });
                }
            }
            return result.ToArray();
        }
    }
}
