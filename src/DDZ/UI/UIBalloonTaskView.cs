/*
 * Declares an empty balloon task view and the data classes for balloon task messages.
 * BalloonPartyTaskInfo wraps a BalloonTaskInfo with the action, game, client and user fields, a
 * code and info pair and two int time values. BalloonTaskReward reports the rewards for a stage
 * and task id. BalloonProductInfo wraps one BalloonProduct.
 */
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;

namespace DDZ.UI
{
    public class UIBalloonTaskView : UIBaseView
    {
    }

    public class BalloonPartyTaskInfo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int code { get; set; }
        public string info { get; set; }
        public int userId { get; set; }
        public int curTime { get; set; }
        public int expireTime { get; set; }

        public BalloonTaskInfo taskInfo { get; set; }
    }

    public class BalloonTaskInfo
    {
        /// <summary> 规则页跳转URL </summary>
        public string ruleUrl { get; set; }

        /// <summary>
        /// stage and taskId name the current task; BalloonTaskReward carries the same pair with its
        /// rewards.
        /// </summary>
        public int stage { get; set; }
        public int taskId { get; set; }

        /// <summary> 任务进度 </summary>
        public int progress { get; set; }

        /// <summary> 任务总值 </summary>
        public int total { get; set; }

        /// <summary> 任务奖励 </summary>
        public List<BalloonReward> reward { get; set; }

        /// <summary> 限时总量 </summary>
        public int limit { get; set; }

        /// <summary> 限时阈值 </summary>
        public int limitThreshold { get; set; }

        /// <summary> 限时剩余时间 </summary>
        public int limitExpire { get; set; }

        /// <summary> 限时奖励 </summary>
        public List<BalloonReward> limitReward { get; set; }

        /// <summary> 玩法室id </summary>
        public int roomId { get; set; }

        /// <summary> 模式id </summary>
        public string mixId { get; set; }
    }

    public class BalloonTaskReward
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public int stage { get; set; }
        public int taskId { get; set; }
        public List<BalloonReward> rewards { get; set; }
    }

    public class BalloonProductInfo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }

        /// <summary>
        /// Holds one product, not a list.
        /// </summary>
        public BalloonProduct productInfo { get; set; }
    }

    public class BalloonProduct
    {
        public string productId { get; set; }
        public string name { get; set; }
        public List<BalloonReward> rewards { get; set; }
        /// <summary>
        /// The price is kept as a string, as in the store reward result.
        /// </summary>
        public string price { get; set; }
    }
}
