/*
 * Plain data types for a task reward feature. FanjiangTaskInfoData holds a RewardTaskInfo, which
 * holds a list of FanjiangTableReward. Each of those holds a list of FanjiangRewardInfo, and each
 * of those holds a list of FanjiangReward. The last three classes reuse FanjiangReward lists for
 * delayed reward display and claiming.
 */
using System.Collections.Generic;
using QFramework;

namespace DDZ
{
    public class FanjiangTaskInfoData
    {
        public RewardTaskInfo rewardTaskInfo;
    }

    public class RewardTaskInfo
    {
        /// <summary>
        /// Nullable, so a missing template id stays distinct from 0.
        /// </summary>
        public int? currentTemplateId;
        public List<FanjiangTableReward> tableRewards;
    }

    public class FanjiangTableReward
    {
        public int templateId { get; set; }
        public string title { get; set; }
        public int progress { get; set; }
        public List<FanjiangRewardInfo> rewardList { get; set; }
    }

    public class FanjiangRewardInfo
    {
        public int playCount { get; set; }
        public string pic { get; set; }
        public List<FanjiangReward> rewards { get; set; }
        public string desc { get; set; }
        public int state { get; set; }
    }

    public class FanjiangReward
    {
        public string itemId { get; set; }
        public int count { get; set; }
        public string pic { get; set; }
    }

    public class FanjiangRewardControl
    {
        public string rewardId;
        public int sendRewardDirectly;
    }

    public class DelayRewardShowPackage
    {
        public List<FanjiangReward> rewards;
        /// <summary>
        /// Pairs the reward list with its FanjiangRewardControl record.
        /// </summary>
        public FanjiangRewardControl rewardsControl;
    }

    public class GetDelayRewardPackage
    {
        public List<FanjiangReward> rewards;
    }
}
