/*
 * Holds the candy task exchange reply with the same three-level nesting as the task info reply:
 * package.result gives errcode and errmsg, and package.result.result gives code, info, the granted
 * rewards, the task id and a prompt.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class GetCandyTaskExchangePackage :BaseNetReadPackage
    {
        public GetCandyTaskExchangeVo result { get; set; }
    }

    public class GetCandyTaskExchangeVo
    {
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public CandyTaskExchangeResult result { get; set; }
    }

    public class CandyTaskExchangeResult
    {
        public int code { get; set; }
        public string info { get; set; }
        /// <summary>
        /// Fully qualified as DDZ.UI.Reward, the same type CandyTask.rewards uses.
        /// </summary>
        public List<DDZ.UI.Reward> rewards { get; set; }
        public string taskId { get; set; }
        public string prompt { get; set; }
    }
}
