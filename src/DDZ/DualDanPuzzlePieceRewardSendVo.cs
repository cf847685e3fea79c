/*
 * Piece reward request that carries one int pieceId beyond the base fields.
 */
namespace DDZ
{
    public class DualDanPuzzlePieceRewardSendVo : BaseSendActionVo
    {
        public int pieceId { get; set; }
    }
}
