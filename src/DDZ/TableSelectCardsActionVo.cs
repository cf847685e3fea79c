using System.Collections.Generic;

namespace DDZ
{
    public class TableSelectCardsActionVo : BaseSendActionVo
    {
        /// <summary>
        /// 房间号
        /// </summary>
        public int roomId { get; set; }
        
        /// <summary>
        /// 桌子id
        /// </summary>
        public long tableId { get; set; }
        
        /// <summary>
        /// 座位号
        /// </summary>
        public int seatId { get; set; }

        /// <summary>
        /// Card ids that were selected.
        /// </summary>
        public List<int> cards { get; set; }
    }
}
