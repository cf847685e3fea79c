using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 抽奖协议
    /// </summary>
    public class DailyTreasureHuntGachaGetPackage : BaseNetReadPackage
    {
        public DailyTreasureHuntGachaGetPackageResult result { get; set; }
    }

    /// <summary>
    /// 抽奖结果
    /// </summary>
    public class DailyTreasureHuntGachaGetPackageResult : BaseNetReadPackageResult
    {
        /// <summary>
        /// 剩余ticket数量
        /// </summary>
        public int ticketCount { get; set; }

        /// <summary>
        /// 抽奖类型0按次抽取1按钮直接满级抽取
        /// </summary>
        public int gachaType { get; set; }

        /// <summary>
        /// 抽奖奖励index
        /// </summary>
        public List<int> rewardIndexes { get; set; }

        /// <summary>
        /// 抽奖奖励
        /// </summary>
        public List<DailyTreasureHuntRewards> rewards { get; set; }
    }
}
