/*
 * Round-flow request that identifies a table by an int roomId and a long tableId.
 */
namespace DDZ
{
    public class DarkCardRoundFlowVo : BaseSendActionVo
    {
        public int roomId { get; set; }

        public long tableId { get; set; }
    }
}
