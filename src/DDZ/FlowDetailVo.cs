/*
 * Payload extending BaseSendActionVo with a table id, a room id and an integer flowId.
 */
namespace DDZ
{
    public class FlowDetailVo : BaseSendActionVo
    {
        public long tableId;
        public long roomId;
        public int flowId;
    }
}
