/*
 * Data holders for feedback messages. The confirmation repeats action, gameId and userId, and adds
 * clientId and an ok flag that is an int rather than a bool.
 */
namespace DDZ.UI
{
    /// <summary>
    /// 反馈
    /// </summary>
    public class FeedbackVo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
    }
    /// <summary>
    /// 反馈确认
    /// </summary>
    public class FeedbackConfirmVo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }
        public string clientId { get; set; }
        public int ok { get; set; }
    }
}
