/*
 * Payload with table and room ids, a seat index, a patterns list, a type string and a tile.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class ZhaPaiVo : BaseSendActionVo
    {
        public long tableId;
        public long roomId;
        public int fromSeatIndex;
        public List<int> patterns;
        public string type;
        public int tile;
    }
}
