//过牌

namespace DDZ
{
    /// <summary>
    /// Payload with table and room ids, a source seat index and one tile value.
    /// </summary>
    public class GuoPaiVo : BaseSendActionVo
    {
        public long tableId;
        public long roomId;
        public int fromSeatIndex;
        public int tile;
    }
}
