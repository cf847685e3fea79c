/*
 * Defines request bodies for signing up to, updating and leaving matches, grouped in regions
 * labelled with action names. Every one names a room by int roomId. Three hold sign-up parameters
 * as a typed SigninParams with a single mixId. MatchupdateVo and MsigninVo hold those parameters
 * as a string dictionary instead.
 */
namespace DDZ
{
    #region 请求报名信息(signupgamewind)

    /**
     * 请求比赛报名信息的action包体
     * ACTION: signupgamewind
     */
    public class MatchEnterOrLeaveVo : BaseSendActionVo
    {
        /** 房间的ID */
        public int roomId { get; set; }
    }

    #endregion

    #region 取消报名(signoutgamewind)

    /** 取消报名的action */
    public class MatchSignOutVo : BaseSendActionVo
    {
        /** 房间的ID */
        public int roomId { get; set; }
    }

    #endregion

    #region 捞水请求报名信息 (signupscramble)

    /**
     * 捞水请求比赛报名信息的action包体
     * ACTION: signupscramble
     */
    public class MatchSignUpDesInfoVo : BaseSendActionVo
    {
        /** 房间的ID */
        public int roomId { get; set; }
        /// <summary>
        /// Leaving this null is distinct from sending an instance whose mixId is null.
        /// </summary>
        public SigninParams signinParams { get; set; }
    }

    /// <summary>
    /// Holds only mixId, so adding a parameter here changes only the three bodies that use this
    /// type, not the two that take a dictionary.
    /// </summary>
    public class SigninParams
    {
        public string mixId { get; set; }
    }

    #endregion

    #region 报名(signinmatch)

    /**
     * 报名比赛的action包体
     * ACTION: signinmatch
     */
    public class MatchSignUpVo : BaseSendActionVo
    {
        /** 房间的ID */
        public int roomId { get; set; }
        /** 报名类型: 0为道具报名 1为现金报名 2为赞助商报名*/
        public int feeIndex { get; set; }
        public SigninParams signinParams { get; set; }
    }

    #endregion

    #region 更新报名信息(signinupdate)

    /**
     * 捞水更新报名信息的action包体
     * ACTION: signinupdate
     */
    public class MatchUpdateVo : BaseSendActionVo
    {
        /** 房间的ID */
        public int roomId { get; set; }
        public SigninParams signinParams { get; set; }
        /** 是否已经比赛，0正常显示报名API， 1显示比赛开始道具等时间 */
        public int isWaiting { get; set; }
    }

    #endregion

    #region 更新状态(signupupdate)

    /**
     * 捞水更新状态的action包体
     * ACTION: signupupdate
     */
    public class MatchupdateVo : BaseSendActionVo
    {
        /** 房间的ID */
        public int roomId { get; set; }
        /** 是否已经比赛，0正常显示报名API， 1显示比赛开始道具等时间 */
        public int isWaiting { get; set; }

        /// <summary>
        /// Differs from MatchUpdateVo in letter case, and in taking a string dictionary where that
        /// class takes SigninParams.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> signinParams { get; set; }
    }

    #endregion

    #region 捞水高倍报名(msignin)

    public class MsigninVo : BaseSendActionVo
    {
        /** 房间Id */
        public int roomId { get; set; }
        /** 报名类型: 0为道具报名 1为现金报名 2为赞助商报名*/
        public int feeIndex { get; set; }

        public System.Collections.Generic.Dictionary<string, string> signinParams { get; set; }
    }

    #endregion

    #region 捞水高倍取消报名(msignout)

    /// <summary>
    /// Carries only roomId, with no fee index or parameters.
    /// </summary>
    public class MsignoutVo : BaseSendActionVo
    {
        public int roomId { get; set; }
    }

    #endregion
}
