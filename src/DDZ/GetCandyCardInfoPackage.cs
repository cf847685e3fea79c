/*
 * Holds the candy task info reply, nested three levels deep: the package's result is
 * GetCandyTaskInfoVo with errcode and errmsg, its result is CandyTaskInfoResult with code, info
 * and prompt, and that holds task_info, one CandyTask per task. Callers reach the task list
 * through package.result.result.task_info, and both the outer and inner result can be null.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class GetCandyTaskInfoPackage :BaseNetReadPackage
    {
        public GetCandyTaskInfoVo result { get; set; }
    }

    /// <summary>
    /// Carries its own error fields beside the inner result; the inner result may be absent when an
    /// error is reported.
    /// </summary>
    public class GetCandyTaskInfoVo
    {
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public CandyTaskInfoResult result { get; set; }
    }

    public class CandyTaskInfoResult
    {
        public int code { get; set; }
        public string info { get; set; }
        public string prompt { get; set; }
        /// <summary>
        /// Snake_case names match those used in CandyTask and are kept as they stand.
        /// </summary>
        public List<CandyTask> task_info { get; set; }
    }

    public class CandyTask
    {
        public string task_id { get; set; }
        public string task_name { get; set; }
        public int game_count { get; set; }
        public int max_game_count { get; set; }
        public int can_reward { get; set; }
        /// <summary>
        /// Written UI.Reward; inside namespace DDZ this is the DDZ.UI.Reward type that the exchange
        /// reply also uses.
        /// </summary>
        public List<UI.Reward> rewards { get; set; }
        public int may_star_card { get; set; }
    }
}
