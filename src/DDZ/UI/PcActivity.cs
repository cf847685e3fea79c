/*
 * Defines response shapes for a sign-in box activity. The info result gives an activity state
 * code, the current day index and a list of SigninBoxReward entries, each with a claim status and
 * its rewards. The claim result returns a code, the claimed index and the rewards granted.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

namespace DDZ.UI
{
    public class ActivitySigninBoxResp
    {
        public string action { get; set; }

        public int userId { get; set; }

        public string actId { get; set; }

        public int gameId { get; set; }

        public int errcode { get; set; }

        /// <summary>
        /// errmsg is typed as object in both envelopes here, so it can hold any JSON value.
        /// </summary>
        public object errmsg { get; set; }

        public ActivitySigninBoxResult result { get; set; }
    }

    public class ActivitySigninBoxResult
    {
        /// <summary>
        /// 0活动未开始 1 活动正常 2活动结束
        /// </summary>
        public int code { get; set; }
        public int dayIndex { get; set; }
        public List<SigninBoxReward> rewardList { get; set; }
    }

    public class SigninBoxReward
    {
        /// <summary>
        /// 0不可领取 1可领取 2已领取
        /// </summary>
        public int status { get; set; }
        public List<Reward> rewards { get; set; }
    }

    public class ActivitySigninBoxRewardResp
    {
        public string action { get; set; }

        public int userId { get; set; }

        public string actId { get; set; }

        public int gameId { get; set; }

        public int errcode { get; set; }

        public object errmsg { get; set; }

        public ActivitySigninBoxRewardResult result { get; set; }
    }

    public class ActivitySigninBoxRewardResult
    {
        public int code { get; set; }
        /// <summary>
        /// rewardIndex is returned beside the rewards; no code here fixes whether it counts from
        /// zero or one.
        /// </summary>
        public int rewardIndex { get; set; }
        public List<Reward> rewards { get; set; }
    }
}
