/*
 * Card-play request that carries roomId, a long tableId, seatId, and the played cards as a public
 * list of ints.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DDZ
{
    public class DarkCardOutCardVo : BaseSendActionVo
    {
        public int roomId { get; set; }

        public long tableId { get; set; }

        public int seatId { get; set; }

        public List<int> cards;
    }
}
