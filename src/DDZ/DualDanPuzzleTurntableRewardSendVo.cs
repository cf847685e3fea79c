/*
 * Turntable reward request that adds a single int pieceId field.
 */
namespace DDZ
{
    public class DualDanPuzzleTurntableRewardSendVo : BaseSendActionVo
    {
        public int pieceId { get; set; }
    }
}
