using System.Collections.Generic;
using QFramework;

namespace DDZ
{
    /// <summary>
    /// End-of-match ladder result. The int flags rankSettled, upgraded and isLastGrade are read as
    /// 0/1, and upgradeRewards may be null.
    /// </summary>
    public class GloryRoadJiesuanResult
    {
        /// <summary>
        /// 是否有 对排名进行结算
        /// </summary>
        public int rankSettled;

        /// <summary>
        /// 是否有 升级
        /// </summary>
        public int upgraded;

        /// <summary>
        /// 升级奖励  可能为null
        /// </summary>
        public List<GloryRoadRewardInfo> upgradeRewards;

        /// <summary>
        /// 本局 获得的 积分
        /// </summary>
        public long gotScore;

        /// <summary>
        /// 本局 结束前 荣耀殿的 等级
        /// </summary>
        public int prevGrade;

        /// <summary>
        /// 本局 结束前 荣耀殿的 积分
        /// </summary>
        public long prevScore;

        /// <summary>
        /// 本局 结束后 荣耀殿的 等级
        /// </summary>
        public int finalGrade;

        /// <summary>
        /// 本局 结束后 荣耀殿的 积分
        /// </summary>
        public long finalScore;

        /// <summary>
        /// 本局 结束后 荣耀殿的 排名
        /// </summary>
        public int rank;

        /// <summary>
        /// 排名差值
        /// </summary>
        public int deltaRank;

        /// <summary>
        /// 排名 结算信息
        /// </summary>
        public GloryRoadSettleInfo settleInfo;

        /// <summary>
        /// 是否是最后一个等级  (0/1)
        /// </summary>
        public int isLastGrade;

        /// <summary>
        /// 最后一个（顶级）等级
        /// </summary>
        public int lastGrade;

        /// <summary>
        /// 本局 结束后 荣耀殿的 真等级  如果在结算前 已经是顶级累积了 finalGrade 可以超过lastGrade
        /// </summary>
        public int finalUpgrade;
        /// <summary>
        /// Play mode and icons tied to the grade-up. Nothing in the shown code sets them, so they
        /// can be null when no upgrade happened.
        /// </summary>
        public string upgradeUnlockPlayMode;
        public List<string> upgradeUnlockIcon;
        
        
    }

    /// <summary>
    /// Request for one leaderboard page. page is sent as the only parameter besides the base action
    /// fields.
    /// </summary>
    public class GloryRoadRankListVo : BaseSendActionVo
    {
        public int page { get; set; }
    }

    /// <summary>
    /// Response wrapper for a leaderboard page request. The payload sits under result.
    /// </summary>
    public class GloryRoadRankPackage : BaseNetReadPackage
    {
        public GloryRoadRankResult result;
    }
    
    
    
    
    /// <summary>
    /// One leaderboard page. ranklist holds at most pageCount rows, and userRankInfo is the local
    /// player's own entry, given apart from the page.
    /// </summary>
    public class GloryRoadRankResult
    {
        /// <summary>
        /// 当前页码
        /// </summary>
        public int page;
        /// <summary>
        /// 每一页 显示多少行
        /// </summary>
        public int pageCount;
        /// <summary>
        /// 总页数
        /// </summary>
        public int totalPage;

        public List<GloryRoadRankInfo> ranklist;
        public GloryRoadRankInfo userRankInfo;
        
        /// <summary>
        /// 排名 结算的 结果
        /// </summary>
        public GloryRoadSettleInfo settleInfo;
    }

    /// <summary>
    /// One leaderboard row. winChip is a long even though its comment calls it a win count.
    /// </summary>
    public class GloryRoadRankInfo
    {
        /// <summary>
        /// 排名
        /// </summary>
        public int rank;        
        /// <summary>
        /// 昵称
        /// </summary>
        public string name;
        /// <summary>
        /// 头像
        /// </summary>
        public string avatar;
        /// <summary>
        /// 头像框
        /// </summary>
        public int headKindId;
        /// <summary>
        /// 胜利局数
        /// </summary>
        public long winChip;
        /// <summary>
        /// 等级
        /// </summary>
        public int grade;
        /// <summary>
        /// 积分
        /// </summary>
        public long score;
    }
    
    
    
    
    
    
    
    
    
    
    
    
    
    

    /// <summary>
    /// Pushed rank update for a player, keyed by userId.
    /// </summary>
    public class GloryRoadInfoUpdatePackage : BaseNetReadPackage
    {
        public GloryRoadInfoUpdateResult result;
    }

    /// <summary>
    /// finalScore is an int here, but GloryRoadJiesuanResult.finalScore is a long, so copying
    /// between them needs a cast.
    /// </summary>
    public class GloryRoadInfoUpdateResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public int finalGrade { get; set; }
        public int finalScore { get; set; }
    }
    
    
    
}
