/*
 * Request body naming a room, a long table id, a table kind and the id of the user the background
 * comes from.
 */
namespace DDZ
{
    public class TableUseOtherBgVo : BaseSendActionVo
    {
        public int roomId { get; set; }
        public long tableId { get; set; }
        public int tableKindId { get; set; }
        public int fromUserId { get; set; }
    }
}
