using UnityEngine;

namespace DDZ
{
    public class TableBrightActionVo : BaseSendActionVo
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
        /// isReveal is an int flag.
        /// </summary>
        public int isReveal { get; set; }
    }
}
