/*
 * Payload extending BaseSendActionVo with table and room ids and a freeReviveEpt string.
 */
namespace DDZ
{
    public class IOSSubscribeReviceVo : BaseSendActionVo
    {
        public long tableId;
        public long roomId;
        public string freeReviveEpt;
    }
}
