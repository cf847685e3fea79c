/*
 * Payload extending BaseSendActionVo with table and room ids and a boolean status flag.
 */
namespace DDZ
{
    public class TuoGuanVo : BaseSendActionVo
    {
        public long tableId;
        public long roomId;
        public bool status;
    }
}
