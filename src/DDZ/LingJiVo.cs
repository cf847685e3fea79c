/*
 * Payload with table and room ids, a seat index, a tile, a type string and an integer step.
 */
namespace DDZ
{
    public class LingJiVo : BaseSendActionVo
    {
        public long tableId;
        public long roomId;
        public int fromSeatIndex;
        public int tile;
        public string type;
        public int step;
    }
}
