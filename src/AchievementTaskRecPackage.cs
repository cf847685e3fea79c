/*
 * Carries the reply to claiming achievement task rewards: a status code and text, the claimed task
 * ids as a list, the super-task id and the rewards granted.
 */
using DDZ;
using DDZ.UI;
using System.Collections.Generic;



    public class AchievementTaskRecPackage : BaseNetReadPackage
    {
        public AchievementTaskRecResp result { get; set;}
    }

    public class AchievementTaskRecResp
    {
        public int code { get; set; }
        public string info { get; set; }
        public List<int> taskIdList { get; set; }
        public int superTaskId { get; set; }
        public List<Reward> reward { get; set; }
    }
