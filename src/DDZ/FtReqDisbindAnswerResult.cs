/*
 * Reply to a disbind answer: game, room, table and seat ids, ftId, userId and a disbinds list of
 * ints.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class FtReqDisbindAnswerResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int roomId { get; set; }
        public long tableId { get; set; }
        public string ftId { get; set; }
        public int seatId { get; set; }
        public int userId { get; set; }
        public List<int> disbinds { get; set; }
    }
    
}
