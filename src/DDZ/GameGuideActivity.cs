/*
 * Holds the game guide activity message. GameGuideActivityPackage wraps GameGuideActivityInfo,
 * which carries one ActivityInfo: the room, mix and play mode to enter, a target number, a list of
 * TaskInfo steps and extra rewards. Each TaskInfo holds an ActivityReward from GameGuideReward.cs,
 * and extraRewards uses ActivityExtraRewards from GameGuideTaskIcon.cs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class GameGuideActivityPackage :  BaseNetReadPackage
    {
        public GameGuideActivityInfo result { get; set; }
      
    }

    public class GameGuideActivityInfo
    {
        public string action { get; set; }
        public int userId { get; set; }
        public ActivityInfo activityInfo { get; set; }
    }


    public class ActivityInfo
    {
        public int roomId { get; set; }
        public string mixId { get; set; }
        public string playMode { get; set; }
        public string playName { get; set; }
        /// <summary>
        /// A separate int from targetInfo; nothing here ties it to targetInfo.Count, so don't
        /// assume the two match.
        /// </summary>
        public int targetNumber { get; set; }
        public List<TaskInfo> targetInfo { get; set; }
        /// <summary>
        /// Type declared in GameGuideTaskIcon.cs.
        /// </summary>
        public ActivityExtraRewards extraRewards { get; set; }
    }

    public class TaskInfo
    {
        /// <summary>
        /// now and total are independent ints with no clamping here, so a progress ratio such as
        /// now / total must guard against total being 0.
        /// </summary>
        public int total { get; set; }
        public int now { get; set; }
        public int state { get; set; }
        /// <summary>
        /// A single ActivityReward. GameGuideRewardInfo uses the same type as a list.
        /// </summary>
        public ActivityReward rewards { get; set; }
    }
}
