/*
 * Payload extending BaseSendActionVo with a list of tile values plus the table and room ids.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class ExchangeTilesVo : BaseSendActionVo
    {
        public List<int> tiles;
        public long tableId;
        public long roomId;
    }
}
