/*
 * Result shape shared by every GuanEgg team package in this set except the chat package. It holds
 * an error code and message, a tips string, the team info, a list of QuickStartBundle and a
 * GuideRoom. GuanEggTeamInfo nests a list of GuanEggTeammateInfo, one entry per teammate, so a
 * change to a field here affects all of those packages at once.
 */
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class GuanEggTeamupResult
    {
        public int errCode { get; set; }
        public string errMsg { get; set; }
        public string tips { get; set; }
        public GuanEggTeamInfo teamInfo { get; set; }
        public List<QuickStartBundle> quickstartBundle { get; set; }
        public GuideRoom guideRoom { get; set; }
    }

    public class GuanEggTeamInfo
    {
        public int teamType { get; set; }
        public string teamId { get; set; }
        public int roomId { get; set; }
        public List<GuanEggTeammateInfo> teamList { get; set; }
    }

    public class GuanEggTeammateInfo
    {
        public int userId { get; set; }
        public string nickname { get; set; }
        public string head { get; set; }
        public int playCount { get; set; }
        /// <summary>
        /// winRate is a float, while every other teammate statistic is an int.
        /// </summary>
        public float winRate { get; set; }
        public int state { get; set; }
        public int chargeState { get; set; }
        /// <summary>
        /// leftReadySeconds is a countdown in whole seconds, held as an int.
        /// </summary>
        public int leftReadySeconds { get; set; }
    }
}
