/*
 * Room list data for the lobby: each Sessions entry names a session and a play mode and lists its
 * RoomInfo rooms. RoomInfo carries fees, multipliers, limits, player counts, match fees and
 * rewards. Its checkRoom method matches a room by id together with its mixId. RuleModule,
 * RoomRewardInfo and MatchFee are nested records used by RoomInfo.
 */
using System.Collections.Generic;

namespace DDZ.UI
{
    public class Sessions
    {
        //session场次号
        public string session { get; set; }
        public string playMode { get; set; }

        public List<RoomInfo> rooms { get; set; }
        public int matchSwitch { get; set; }
    }

    public class RoomInfo
    {
        //解锁条件
        public string condition { get; set; }
        //房间id
        public int id { get; set; }
        //房间名称
        public string name { get; set; }
        //当前在线人数
        public int userCount { get; set; }
        //房间条件开关
        public int basecardShow { get; set; }
        //入场费
        public string entry { get; set; }
        //倍数值
        public int roomMutil { get; set; }
        //房间倍数上线
        public int multiplelimit { get; set; }
        public long maxLoseEqualWinnerChip { get; set; }
        //台费
        public long roomFee { get; set; }
        //封顶
        public long winCoinLimit { get; set; }
        //最大起叫倍数
        public int basemulti { get; set; }
        //踢出的桌上额度
        public long kickOutCoin { get; set; }
        //房间最大值
        public int peopleNumber { get; set; }

        public int notSupportQuickstart { get; set; }

        /// <summary>
        /// 是否可手动输入积分场的筹码
        /// </summary>
        public int is_score_table { get; set; }

        public string entryTicketType { get; set; }

        public string specialRules { get; set; }

        //是否明星赛
        public int isMingXing { get; set; }

        /// <summary>
        /// A field rather than a property, initialised to an empty string; checkRoom treats null
        /// the same as empty.
        /// </summary>
        public string mixId = "";
        /// <summary>
        /// Matches only when both id and mixId agree. It first turns null on either side into an
        /// empty string, which also overwrites this.mixId. For a room with id 1001 and mixId null,
        /// checkRoom(1001) returns true and checkRoom(1001, "x") returns false.
        /// </summary>
        public bool checkRoom(int roomId,string mixId = "")
        {
            if (null == mixId) mixId = "";
            
            if (null == this.mixId) this.mixId = "";
                
            return this.id == roomId && this.mixId == mixId;
        }

        public string pic { get; set; }
        public RoomRewardInfo rewardInfo { get; set; }
        /// <summary>
        /// Each feeList item carries its own description, image and count.
        /// </summary>
        public List<MatchFee> feeList { get; set; }
        public string matchType { get; set; }

        public string subPlayMode { get; set; }
        /// <summary>
        /// ruleModule groups two int rule values, lingji and doubleDizhu.
        /// </summary>
        public RuleModule ruleModule { get; set; }
        //最小输入值
        public long minCoin { get; set; }
        //最大输入值
        public long maxCoin { get; set; }

        /// <summary>
        /// 开赛时间
        /// </summary>
        public string startTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public string endTime { get; set; }

        /// <summary>
        /// 胜率限制
        /// </summary>
        public long winRatesLimit { get; set; }
    }

    public class RuleModule
    {
        public int lingji { get; set; }
        public int doubleDizhu { get; set; }
    }

    public class RoomRewardInfo
    {
        public string desc { get; set; }
        public string img { get; set; }
        public string newImg { get; set; }
        public int topRank { get; set; }
    }

    public class MatchFee
    {
        public string desc { get; set; }
        public string img { get; set; }
        public int count { get; set; }
        public int possess { get; set; }
        public int fulfilled { get; set; }
    }
}
