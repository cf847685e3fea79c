/*
 * Holds the game guide reward reply: GameGuideRewardPackage wraps GameGuideRewardInfo with an isOk
 * flag and a list of ActivityReward items. The same ActivityReward type is reused by TaskInfo in
 * GameGuideActivity.cs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class GameGuideRewardPackage : BaseNetReadPackage
    {
        public GameGuideRewardInfo result { get; set; }
      
    }

    public class GameGuideRewardInfo
    {
        public string action { get; set; }
        public int userId { get; set; }
        public bool isOk { get; set; }
        /// <summary>
        /// May be null or empty, for example when isOk is false; nothing here initialises it.
        /// </summary>
        public List<ActivityReward> rewards { get; set; }
    }

    /// <summary>
    /// Shared with TaskInfo.rewards, so a field change here affects both the guide reward and the
    /// guide activity messages.
    /// </summary>
    public class ActivityReward
    {
        public int count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
        public string pic_yuan { get; set; }
    }
}
