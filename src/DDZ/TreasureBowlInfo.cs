namespace DDZ
{
    public class TreasureBowlPackage : BaseNetReadPackage
    {
        public TreasureBowlInfoResult result { get; set; }
    }

    /// <summary>
    /// Wrapper so the bowl data sits under the "info" key.
    /// </summary>
    public class TreasureBowlInfoResult
    {
        /// <summary>
        /// 聚宝盆信息
        /// </summary>
        public TreasureBowlInfo info { get; set; }
    }

    public class TreasureBowlInfo
    {
        /// <summary>
        /// 参数控制id
        /// </summary>
        public string ruleId { get; set; }

        /// <summary>
        ///  本次积攒红利 
        /// </summary>
        public long rewardChip { get; set; }

        /// <summary>
        ///  总积攒，小于0会显示特殊文案
        /// </summary>
        public long totalRewardChip { get; set; }

        /// <summary>
        ///  聚宝盆红利来源描述 
        /// </summary>
        public string desc { get; set; }

        /// <summary>
        ///  vip说明，非vip免费用户会显示特殊文案，且升级后显示特殊样式 
        /// </summary>
        public string vipMsg { get; set; }

        /// <summary>
        /// 能否领取
        /// </summary>
        public bool canReceive { get; set; }

        /// <summary>
        /// 距离下次更新时长，单位分钟, -1时表示未开始
        /// </summary>
        public int nextUpdateTime { get; set; }
    }
}
