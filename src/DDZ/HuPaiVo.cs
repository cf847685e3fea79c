/*
 * Payload with table and room ids, a source seat index, a tile and a type string.
 */
namespace DDZ
{
    public class HuPaiVo : BaseSendActionVo
    {
        public long tableId;
        public long roomId;
        public int fromSeatIndex;
        public int tile;
        public string type;
    }
}
