/*
 * Two BaseNetReadPackage subclasses: one types its result as PerTargetTaskData, the other as
 * TargetTaskReceive. TargetTaskReceive nests another PerTargetTaskData under smallTarget, next to
 * a CommonReward list. The data classes use public fields rather than properties, and their lists
 * start null.
 */
using DDZ.UI;
using System.Collections.Generic;

namespace DDZ
{
	public class SmallTargetRewardPackage : BaseNetReadPackage
    {
        public PerTargetTaskData result { get; set; }
    }

	public class PerTargetTaskData
    {
        public int flyToBoxCount;
        public List<PerTargetTaskRewards> rewards;
        public int gameId;
        public int roomId;
        public string playDesc;
    }
    
	public class PerTargetTaskRewards
    {
        public string itemId;
        public int count;
        public string level;
    }
    
	public class TargetTaskReceivePackage : BaseNetReadPackage
    {
        public TargetTaskReceive result { get; set; }
    }

	public class TargetTaskReceive
    {
        public int userId;
        public List<CommonReward> rewards;
        public PerTargetTaskData smallTarget;
    }
}
