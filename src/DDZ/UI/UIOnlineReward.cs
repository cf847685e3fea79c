/*
 * Declares the data shapes for online-reward messages. They are a send body carrying rewardTimes,
 * an info reply with a countdown, state, counters and a reward list, and a claim reply with an
 * error code, granted items and rewardTimes. UIOnlineRewardMgr is a singleton that declares no
 * members of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// Extends the base send action with the single rewardTimes field this request carries.
    /// </summary>
    public class OnlineRewardsGetRewardMsgVo : BaseSendActionVo
    {
        public int rewardTimes { get; set; }
    }

    public class OnlineRewardItem
    {
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
        public int count { get; set; }
    }

    public class OnlineRewardInfo
    {
        public int countDown { get; set; }
        public List<OnlineRewardItem> reward { get; set; }
        public int state { get; set; }
        public int rewardTimes { get; set; }
        public int remainTimes { get; set; }
        public int special { get; set; }
    }

    public class OnlineRewardInfoResult
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public string clientId { get; set; }
        public int userId { get; set; }
        public OnlineRewardInfo info { get; set; }
    }

    public class OnlineRewardGetRewardItem
    {
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
        public int count { get; set; }
    }

    public class OnlineRewardGetRewardResult
    {
        public int errCode { get; set; }
        /// <summary>
        /// Typed as object, so the shape of the error message is not fixed.
        /// </summary>
        public object errMsg { get; set; }
        public List<OnlineRewardGetRewardItem> reward { get; set; }
        public int rewardTimes { get; set; }
    }

    public class UIOnlineRewardMgr : MonoSingleton<UIOnlineRewardMgr>
    {

    }
}
