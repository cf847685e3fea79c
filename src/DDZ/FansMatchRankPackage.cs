using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 赛事排行响应信息
    /// </summary>
    public class FansMatchRankPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Null when the reply has no result key. my_rank keeps its snake_case spelling because the
        /// property name must match the JSON key. The top-level user fields repeat what
        /// FansMatchRankInfo holds, and nothing here keeps them in sync with my_rank. Rank starts
        /// at 1, so a rank of 0 means the key was absent.
        /// </summary>
        public FansMatchRankResult result { get; set; }
    }

    /// <summary>
    /// 赛事排行数据模型
    /// </summary>
    public class FansMatchRankResult
    {
        /// <summary>
        /// 共计多少曾
        /// </summary>
        public int totalPage { get; set; }

        /// <summary>
        /// 每层个数
        /// </summary>
        public int perPageCount { get; set; }

        /// <summary>
        /// 当前层
        /// </summary>
        public int page { get; set; }

        /// <summary>
        /// 房间ID
        /// </summary>
        public int roomId { get; set; }

        /// <summary>
        /// 主持人ID
        /// </summary>
        public int anchorId { get; set; }

        /// <summary>
        /// 比赛模式
        ///  1-次数模式
        ///  2-积分模式
        /// </summary>
        public int matchMode { get; set; }

        /// <summary>
        /// 玩家Id
        /// </summary>
        public int userId { get; set; }

        /// <summary>
        /// 玩家昵称
        /// </summary>
        public string nickname { get; set; }

        /// <summary>
        /// 我的排行，从1开始
        /// </summary>
        public int rank { get; set; }

        /// <summary>
        /// 比赛积分
        /// </summary>
        public int matchScore { get; set; }

        /// <summary>
        /// 报名花费筹码数
        /// </summary>
        public long buyinScore { get; set; }

        /// <summary>
        /// 赛事奖励的筹码数
        /// </summary>
        public long rewardChip { get; set; }

        /// <summary>
        /// 赛事排行列表
        /// </summary>
        public List<FansMatchRankInfo> ranklist { get; set; }

        /// <summary>
        /// 自己的排行榜信息
        /// </summary>
        public FansMatchRankInfo my_rank { get; set; }
    }

    /// <summary>
    /// 比赛排行榜信息数据模型
    /// </summary>
    public class FansMatchRankInfo
    {
        /// <summary>
        /// 玩家Id
        /// </summary>
        public int userId { get; set; }

        /// <summary>
        /// 玩家昵称
        /// </summary>
        public string nickname { get; set; }

        /// <summary>
        /// 我的排行，从1开始
        /// </summary>
        public int rank { get; set; }

        /// <summary>
        /// 比赛积分
        /// </summary>
        public int matchScore { get; set; }

        /// <summary>
        /// 报名花费筹码数
        /// </summary>
        public long buyinScore { get; set; }

        /// <summary>
        /// 赛事奖励的筹码数
        /// </summary>
        public long rewardChip { get; set; }
    }
}
