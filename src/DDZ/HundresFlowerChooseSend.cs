/*
 * Payload extending BaseSendActionVo with a table id, a room id and one tile value.
 */
namespace DDZ
{
    public class HundresFlowerChooseSend : BaseSendActionVo
    {
        public long tableId;
        public long roomId;
        public int tile;
    }
}
