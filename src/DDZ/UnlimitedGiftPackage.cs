/*
 * Types two replies. The info result holds the current stage's remaining time, a show type,
 * progress, a list of NormalRewardInfo nodes and one stage node. The receive result holds
 * progress, the items granted from normal and stage nodes, and the updated nodes. Each
 * NormalRewardInfo pairs its contents with a diamond price and a progress target.
 */
using System.Collections.Generic;

namespace DDZ
{
	public class UnlimitedGiftInfoPackage : BaseNetReadPackage
    {
        public UnlimitedGiftInfoResult result { get; set; }
    }
	
	public class UnlimitedGiftInfoResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string errMsg { get; set; }
        // 当前阶段剩余时间（单位秒）
        public int leftTime { get; set; }
        public int showType { get; set; }
        public List<NormalRewardInfo> normalRewards { get; set; }
        public int progress { get; set; }
        public NormalRewardInfo stageRewards { get; set; }
    }
	
	public class NormalRewardInfo
    {
        // 奖励信息
        public List<OneRewardInfo> contents { get; set; }
        // 所需钻石购买价格（和双倍任意球商品价格一致）
        public int diamondPrice { get; set; }
        // 领取的目标进度
        public int progressTarget { get; set; }
    }
	
	public class OneRewardInfo
    {
        // 道具数量
        public long count { get; set; }
        // 道具id
        public string itemId { get; set; }
    }
	
	public class UnlimitedGiftRecvPackage : BaseNetReadPackage
    {
        public UnlimitedGiftRecvResult result { get; set; }
    }
	
	public class UnlimitedGiftRecvResult
    {
        public string action { get; set; }
        public int userId { get; set; }
        public string errMsg { get; set; }
        public int progress { get; set; }
        // 领取的道具数量
        public List<OneRewardInfo> receiveNormalRewards { get; set; }
        // 阶段领取的道具数量
        public List<OneRewardInfo> receiveStageRewards { get; set; }
        // 话费登最后真正暴露更新的节点数据列表
        public List<NormalRewardInfo> normalRewards { get; set; }
        // 更新之后最新的stage节点，前端追加
        public NormalRewardInfo stageRewards { get; set; }
    }
}
