/*
 * Payload with table and room ids, a method string and an auto flag.
 */
namespace DDZ
{
    public class LingjiAutoVo : BaseSendActionVo
    {
        public long tableId;
        public long roomId;
        public string method;
        public bool auto;
    }
}
