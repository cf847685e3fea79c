/*
 * Request fields for claiming one task reward: the activity id, the task and the subtask.
 */
namespace DDZ
{
    public class DragonPalaceGetTaskSingleRewardActionVo: BaseSendActionVo 
    {
        public string actId { get; set; }
        public int taskId { get; set; }
        public int subTaskId { get; set; }
    }
}
