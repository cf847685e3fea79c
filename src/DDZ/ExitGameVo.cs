/*
 * Payload extending BaseSendActionVo that carries only the table and room ids.
 */
namespace DDZ
{
    public class ExitGameVo : BaseSendActionVo
    {
        public long tableId;
        public long roomId;
    }
}
