using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// userTitle_rewardAndRefresh result: code 1 is success, inherit 1 means the title was carried over.
    /// </summary>
    public class UserTitleRewardAndRefreshInfo
    {
        public int code;
        public int inherit;
    }

    /// <summary>
    /// userTitle_getFirstReachReward result.
    /// </summary>
    public class UserTitleGetFirstReachRewardInfo
    {
        public int code;
    }

    /// <summary>
    /// userTitle_cancelUserFreshTag result: success 1 clears the fresh tag.
    /// </summary>
    public class UserTitleCancelUserFreshTag
    {
        public int success;
    }

    /// <summary>
    /// titleFirstReachReward push: the title first reached and its rewards.
    /// </summary>
    public class UserTitleFirstReachRewardInfo
    {
        public int title;
        public List<RewardInfo> rewards;
    }

    /// <summary>
    /// keep_win_streak push: whether a protection kept the win streak, and how many are left.
    /// </summary>
    public class UserTitleKeepWinStreakInfo
    {
        public UserTitleKeepResult keepResult;
    }

    public class UserTitleKeepResult
    {
        public bool success;
        public int leftTimes;
    }

    /// <summary>
    /// userTitle_getLostMedals result: the title and medals after the lost medals came back.
    /// </summary>
    public class UserTitleGetLoseMedals
    {
        public int title;
        public int totalMedals;
        public int medals;
    }
}
