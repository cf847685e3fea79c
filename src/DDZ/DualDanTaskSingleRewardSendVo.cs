/*
 * Task reward request that names one taskId and its subTaskId.
 */
namespace DDZ
{
    public class DualDanTaskSingleRewardSendVo : BaseSendActionVo
    {
        public int taskId { get; set; }
        public int subTaskId { get; set; }
    }
}
