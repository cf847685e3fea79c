/*
 * Gives the result of a BaseNetReadPackage a reward record type. Its rewards list holds an item
 * id, description, picture and count for each entry. The classes only hold data and run no logic.
 */
using System.Collections.Generic;

namespace DDZ
{
	public class RewardLeadToWatchVideoPackage : BaseNetReadPackage
    {
        public RewardLeadToWatchVideoResult result { get; set; }
    }

    public class RewardLeadToWatchVideoResult
    {
        public string action { get; set; }
        public int errCode { get; set; }
        public string tip { get; set; }
        public int userId { get; set; }
        /// <summary>
        /// Has no initializer or constructor, so it stays null until assigned and readers must
        /// check it before iterating.
        /// </summary>
        public List<RewardLeadToWatchVideoItem> rewards { get; set; }
    }

    public class RewardLeadToWatchVideoItem
    {
        public string itemId { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public int count { get; set; }
    }
}
