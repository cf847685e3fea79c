/*
 * Models two sign-in replies. SigninInfoPackage carries the user's sign-in state: accumulated
 * days, help and lottery text, the daily series, the lottery prizes and the accumulation
 * milestones. Days and milestones each pair a RewardInfo list with a state code.
 * SigninGetRewardsPackage carries the daily sign-in result: a big-reward flag, the rewards granted
 * and a lottery index.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DDZ
{
    #region 获取签到信息
    public class SigninInfoPackage : BaseNetReadPackage
    {
        public SigninInfoResult result { get; set; }
    }

    public class SigninInfoResult
    {
        public string action { get; set; }

        public int userId { get; set; }

        /// <summary>
        /// 已累计天数
        /// </summary>
        public int addUpDays { get; set; }
        public string help { get; set; }
        public string lotteryMsg { get; set; }

        public List<CheckDayInfo> series;
        public List<RewardInfo> lottery;
        public List<AddUpInfo> addUp { get; set; }
    }

    public class CheckDayInfo
    {
        public List<RewardInfo> rewards;
        /// <summary>
        /// 0表示未签到，1表示未签到可补签，2表示已签到，3表示领取大奖
        /// </summary>
        public int state { get; set; }
    }

    /// <summary>
    /// Has the same shape as CheckDayInfo, and its state uses the same codes.
    /// </summary>
    public class AddUpInfo
    {
        public List<RewardInfo> rewards;
        /// <summary>
        /// 0表示未签到，1表示未签到可补签，2表示已签到，3表示领取大奖
        /// </summary>
        public int state { get; set; }
    }

    public class RewardInfo
    {
        public int count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
    }
    #endregion

    #region 每日签到获得奖励
    /// <summary>
    /// 每日签到返回包
    /// </summary>
    public class SigninGetRewardsPackage : BaseNetReadPackage
    {
        public SigninGetRewardsResult result { get; set; }
    }

    /// <summary>
    /// lotteryIndex is initialized to -1, so a new instance holds -1 until it is set. Code reading
    /// it must handle -1 before using it as an index into the lottery list.
    /// </summary>
    public class SigninGetRewardsResult
    {
        /// <summary>
        /// 0 可以大奖 1 不可以大奖
        /// </summary>
        public bool bigRewards;
        public List<RewardInfo> rewards;
        /// <summary>
        /// -1,0...
        /// </summary>
        public int lotteryIndex = -1;
    }
    #endregion
}
