/*
 * Holds the data shapes the match screens read from the server. Each package type derives from
 * BaseNetReadPackage and wraps one payload object: the sign-in package wraps error, and every
 * other package wraps result. Its nested classes describe the sign-up details, the outcomes of
 * sign-up and sign-out, live match updates, waiting-room progress and held-item info. The classes
 * have only auto-properties and no logic, so numeric fields that are never set keep their zero
 * default. Some shapes recur across packages: roomId with mixId marks a match, and MatchFee lists
 * appear in the description, sign-out and waiting responses.
 */
using UnityEngine;
using System.Collections.Generic;
using QFramework;
using DDZ.UI;
using UnityEngine.SceneManagement;
using DDZ;
using UniFramework.Pooling;
using TMPro;
using UnityEngine.UI;


namespace DDZ
{
    public class MatchSignUpDesPackage : BaseNetReadPackage
    {
        public MatchSignUpDesRes result { get; set; }
    }
    public class MatchSignUpDesRes
    {
        public string startTime { get; set; }
        public int signState { get; set; } //0未报名 1已报名
        public MatchDesInfo info { get; set; }
        public List<MatchDesRankReward> rankRewards { get; set; }
        public List<MatchFee> feeList { get; set; }
        public List<MatchDesStage> stages { get; set; }
        public MatchDesRecord mrecord { get; set; }
    }
    public class MatchDesInfo
    {
        public int roomId { get; set; }
        public string mixId { get; set; }

        public int type { get; set; }
        public string name { get; set; }
        public int minPlayer { get; set; }

        /// <summary>
        /// The description shape uses only the three codes noted here, while MatchUpdateRes.state
        /// also uses 0 and 4. Code that reads both must handle the wider set.
        /// </summary>
        public int state { get; set; } //比赛状态 1:报名中 2:进行中 3:结束
        public int curTimeLeft { get; set; }
        public string signUpTime { get; set; }
        public string playMode { get; set; }
        public string ticketsInfo { get; set; } // 如果赛事报名可以使用门票的话  显示支持门票报名
        /// <summary>
        /// 人数说明   报名时显示
        /// </summary>
        public string minPlayerDesc { get; set; }
        /// <summary>
        /// 开启说明   报名时显示  如：满人开赛
        /// </summary>
        public string startDesc { get; set; }
    }

    /// <summary>
    /// Each entry pairs a RankRewardRange with its rewards. rewardsDesc is shown as it stands, next
    /// to rewardsList, which gives single items with name, num, unit, img and itemId.
    /// </summary>
    public class MatchDesRankReward
    {
        public RankRewardRange range { get; set; }
        public string rewardsDesc { get; set; } //直接显示
        public List<MatchDesReward> rewardsList { get; set; }
    }
    public class RankRewardRange
    {
        public int s { get; set; }
        public int e { get; set; }
    }
    public class MatchDesReward
    {
        public string name { get; set; }
        public int num { get; set; }
        public string unit { get; set; }
        public string desc { get; set; }
        public string img { get; set; }
        public string itemId { get; set; }
    }
    public class MatchDesStage
    {
        public string stationType { get; set; }
        public int n { get; set; }
        public string description { get; set; }
        public string name { get; set; }
    }
    public class MatchDesRecord
    {
        public int crownCount { get; set; }
        public int winCount { get; set; }
        public int playCount { get; set; }
        public int weedOutOther { get; set; }
    }

    public class MatchSignInPackage : BaseNetReadPackage
    {
        /// <summary>
        /// This reply is read through error, not result as in the other packages. A handler takes
        /// code, info and quickstartBundle from it, and the property stays null if the payload
        /// never sets it.
        /// </summary>
        public MatchSignInErrorRes error { get; set; }
    }
    public class MatchSignInErrorRes
    {
        public int code { get; set; }
        public string info { get; set; }
        public List<QuickStartBundle> quickstartBundle { get; set; }
    }

    public class MatchSignUpPackage : BaseNetReadPackage
    {
        public MatchSignUpRes result { get; set; }
    }
    public class MatchSignUpRes
    {
        public int roomId { get; set; }
        public string mixId { get; set; }
        public int matchType { get; set; } //比赛类型
        public int signState { get; set; }
        public int isAll { get; set; }
    }

    public class MatchEnterPackage : BaseNetReadPackage
    {
        public MatchEnterRes result { get; set; }
    }
    public class MatchEnterRes
    {
        public int roomId { get; set; }
        public bool isInvitational { get; set; }
    }

    public class MatchSignOutPackage : BaseNetReadPackage
    {
        public MatchSignOutRes result { get; set; }
    }
    public class MatchSignOutRes
    {
        public int roomId { get; set; }
        public string mixId { get; set; }
        /// <summary>
        /// feeList uses the same MatchFee type as the description and waiting responses, so the
        /// same display code can serve all three.
        /// </summary>
        public MatchSignOutInfo signoutInfo { get; set; }
        public List<MatchFee> feeList { get; set; }
    }
    public class MatchSignOutInfo
    {
        public string itemId { get; set; }  //物品id
        public int count { get; set; }      //物品数量
        public string desc { get; set; }    //退赛描述
    }
    public class MatchUpdatePackage : BaseNetReadPackage
    {
        public MatchUpdateRes result { get; set; }
    }
    public class MatchUpdateRes
    {
        public int roomId { get; set; }
        public string mixId { get; set; }
        public int state { get; set; }  //比赛状态 0:早鸟赛 1:报名中 2:进行中 3:结束 4:截止报名
        public string inst { get; set; }    //比赛说明
        public int minPlayer { get; set; }  // 最低开赛人数
        public int curPlayer { get; set; }  // 当前报名人数
        /// <summary>
        /// An int property defaults to 0, so a missing field and an explicit 0 read the same and
        /// both mean no countdown. A value of 90 means 90 seconds are left in the current phase.
        /// </summary>
        public int curTimeLeft { get; set; } // 当前阶段做剩余时间(单位s) 0/不传表示没有倒计时
        public string startTime { get; set; }//比赛开始时间
        public int onlinePlayerCount { get; set; }  // 比赛中在线人数
        public int signinPlayerCount { get; set; }  // 比赛中报名的玩家数量
        /// <summary>
        /// Each CurPlayer carries only userId, name and purl, which is enough to list the players
        /// who have signed up.
        /// </summary>
        public List<CurPlayer> curPlayerList { get; set; }
        public MatchUpdateWaitInfo waitInfo { get; set; }

    }
    public class CurPlayer
    {
        public int userId { get; set; }
        public string name { get; set; }
        public string purl { get; set; }
    }
    public class MatchUpdateWaitInfo
    {
        public int uncompleted { get; set; }
        /// <summary>
        /// Both ranks arrive as strings, not numbers. They can be shown directly but must be parsed
        /// before they can be compared.
        /// </summary>
        public string tableRunk { get; set; }
        public string runk { get; set; } //当前排名
        public long chip { get; set; } //筹码数量
        public string info { get; set; }
    }

    public class MatchStartPackage : BaseNetReadPackage
    {
        public MatchStartRes result { get; set; }
    }
    public class MatchStartRes
    {
        public int roomId { get; set; }
    }

    public class MatchHFsInfoPackage : BaseNetReadPackage
    {
        public MatchHFsInfoRes result { get; set; }
    }
    public class MatchHFsInfoRes
    {
        public List<HFInfo> hfInfo { get; set; }
    }
    public class HFInfo
    {
        public string itemId { get; set; }  //道具ID
        public string title { get; set; }   //道具名称
        public string desc { get; set; }    //道具描述
        public string pic { get; set; }     //图标
        /// <summary>
        /// The numeric id is kept apart from the string itemId. The two are separate keys and are
        /// not interchangeable.
        /// </summary>
        public int id { get; set; }
    }

    public class MatchWaitPackage : BaseNetReadPackage
    {
        public MatchWaitRes result { get; set; }
    }
    public class MatchWaitRes
    {
        public int roomId { get; set; }
        public string mixId { get; set; }
        /// <summary>
        /// tableId is a long while roomId is an int, so storing a table id in an int variable could
        /// truncate it.
        /// </summary>
        public long tableId { get; set; }
        public string mname { get; set; }
        public int riseCount { get; set; }
        /// <summary>
        /// To find the current stage, scan steps for the entry whose isCurrent is 1. If the payload
        /// marks none, every entry stays at 0.
        /// </summary>
        public List<MatchWaitStep> steps { get; set; } //根据steps来判断当前是哪个阶段
        public bool rise { get; set; } //true=淘汰阶段 false=晋升阶段 

        /// <summary>
        /// matchType is a string here but an int in MatchSignUpRes, so the two cannot be compared
        /// without conversion.
        /// </summary>
        public string matchType { get; set; }
        public List<MatchFee> feeList { get; set; }

    }
    public class MatchWaitStep
    {
        public string des { get; set; }  //展示用，如：“1轮”
        public string name { get; set; } //展示用，对应des，如：“淘汰赛”
        public int isCurrent { get; set; } //1=当前进度

        /// <summary>
        /// Sets isCurrent to 0, the same as the int default, so a step the payload leaves unmarked
        /// reads as not current.
        /// </summary>
        public MatchWaitStep()
        {
            isCurrent = 0; //默认
        }
    }

    public class MatchOverPackage : BaseNetReadPackage
    {
        public MatchOverRes result { get; set; }
    }
}
