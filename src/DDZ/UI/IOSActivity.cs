/*
 * Defines response shapes for an iOS subscription activity. The info envelope carries a
 * description, a subscription type, a daily state, privileges, daily rewards and a time range. The
 * reward envelope carries a list of claimed rewards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public class IOSSubInfoResult
    {
        public string desc { get; set; }
        public int subType { get; set; }
        public int dailyState { get; set; }
        public List<PrivilegeItem> privileges { get; set; }
        public List<Reward> dailyRewards { get; set; }
        public string startTime { get; set; }
        public string endTime { get; set; }
    }

    public class IOSSubscribeRewardResult
    {
        public List<Reward> rewards { get; set; }
    }

    public class ActivityIOSSubscribeResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        /// <summary>
        /// errmsg is an object here but a string in the reward envelope below.
        /// </summary>
        public object errmsg { get; set; }
        public IOSSubInfoResult result { get; set; }
    }

    public class ActivityIOSSubscribeRewardResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string actId { get; set; }
        public int gameId { get; set; }
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public IOSSubscribeRewardResult result { get; set; }
    }
}
