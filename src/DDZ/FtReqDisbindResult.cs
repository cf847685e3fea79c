/*
 * Disbind request notice: room, table and seat ids, an int optime and a disbinds list of ints.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FtReqDisbindResult
    {
        public string action { get; set; }
        public int roomId { get; set; }
        public long tableId { get; set; }
        public int seatId { get; set; }
        public int optime { get; set; }
        public List<int> disbinds { get; set; }
        
    }
}
