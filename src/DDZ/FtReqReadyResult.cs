/*
 * Ready reply: room, table and seat ids, buyinChip and mscore as ints, and a seats list of ints.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FtReqReadyResult
    {
        public string action { get; set; }
        public int roomId { get; set; }
        public long tableId { get; set; }
        public int seatId { get; set; }
        public int buyinChip { get; set; }
        public int mscore { get; set; }
        public List<int> seats { get; set; }
    }
}
