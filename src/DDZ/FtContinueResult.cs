/*
 * Reply holding action, room, table and seat ids, and an int code; tableId is long.
 */
namespace DDZ
{
    public class FtContinueResult
    {
        public string action { get; set; }
        public int roomId { get; set; }
        public long tableId { get; set; }
        public int seatId { get; set; }
        public int code { get; set; }
    }
}
