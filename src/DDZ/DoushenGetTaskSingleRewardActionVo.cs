namespace DDZ
{
    public class DoushenGetTaskSingleRewardActionVo : BaseSendActionVo
    {
        public int taskId { get; set; } //任务组 新手1, 终身2, 日常3
        /// <summary>
        /// Steps count from 1, so the default 0 names no step.
        /// </summary>
        public int subTaskId { get; set; } //任务等级序列 从1开始 1.2.3.
    }
}
