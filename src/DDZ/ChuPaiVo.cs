/*
 * Payload extending BaseSendActionVo with one tile value plus the table and room ids.
 */
namespace DDZ
{
    public class ChuPaiVo : BaseSendActionVo
    {
        public int tile;
        public long tableId;
        public long roomId;
    }
}
