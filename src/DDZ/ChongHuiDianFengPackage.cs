using System.Collections.Generic;
using DDZ.UI;
using Newtonsoft.Json;

namespace DDZ
{
    /// <summary>
    /// 累计会员福赠送基金
    /// </summary>
    public class ChongHuiDianFengPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Payload of the fund reply; code 200 means success here, not 0 as in the other replies.
        /// </summary>
        public ChongHuiDianFengFundResult result { get; set; }
    }

    /// <summary>
    /// 累计惠点赠送基金结果
    /// </summary>
    public class ChongHuiDianFengFundResult
    {
        /// <summary>
        /// 状态码（200表示成功，其他表示失败）
        /// </summary>
        public int code { get; set; }
        
        /// <summary>
        /// 错误信息
        /// </summary>
        public string errMsg { get; set; }
        
        /// <summary>
        /// 产品ID
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// 剩余活动时间
        /// </summary>
        public long leftSeconds { get; set; }
        
        /// <summary>
        /// 额外奖励值
        /// </summary>
        public int extraValue { get; set; }
        
        /// <summary>
        /// 筹码数量
        /// </summary>
        public long chipCount { get; set; }
        
        /// <summary>
        /// 入场券类型
        /// </summary>
        public string entryTicketType { get; set; }
        
        /// <summary>
        /// 入场券数量
        /// </summary>
        public int entryTicketCount { get; set; }
        
        /// <summary>
        /// 价格类型
        /// </summary>
        public int priceType { get; set; }
        
        /// <summary>
        /// 价格
        /// </summary>
        public long price { get; set; }
    }
    
    /// <summary>
    /// 通用包（CoinGo活动）
    /// </summary>
    public class CoinGoPackage : BaseNetReadPackage
    {
    }
    
    /// <summary>
    /// coingo获取挑战赛信息包
    /// </summary>
    public class CoinGoChallengeInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Reply wrapper for the CoinGo challenge info.
        /// </summary>
        public CoinGoChallengeInfoResult result { get; set; }
    }
    
    /// <summary>
    /// CoinGo挑战赛信息结果
    /// </summary>
    public class CoinGoChallengeInfoResult
    {
        /// <summary>
        /// 报名状态
        /// </summary>
        public int signState { get; set; }
        
        /// <summary>
        /// 比赛场次
        /// </summary>
        public int matchIndex { get; set; }
        
        /// <summary>
        /// 排名
        /// </summary>
        public int rank { get; set; }
        
        /// <summary>
        /// 今日赢得的筹码
        /// </summary>
        public long dailyWinChip { get; set; }
        
        /// <summary>
        /// 目标胜利次数
        /// </summary>
        public int targetWinCount { get; set; }
        
        /// <summary>
        /// 当日剩余秒数
        /// </summary>
        public int dayLeftSeconds { get; set; }
        
        /// <summary>
        /// 时间显示字符串
        /// </summary>
        public string timeStr { get; set; }
        
        /// <summary>
        /// 挑战赛标题
        /// </summary>
        public string title { get; set; }
        
        /// <summary>
        /// 规则图片URL
        /// </summary>
        public string rulePic { get; set; }
        
        /// <summary>
        /// 规则描述
        /// </summary>
        public string ruleDesc { get; set; }
        
        /// <summary>
        /// 额外物品数量
        /// </summary>
        public int exItemCount { get; set; }
        
        /// <summary>
        /// 目标胜利次数奖励列表
        /// </summary>
        public List<CoinGoProgressReward> targetWinCountRewards { get; set; }
        
        /// <summary>
        /// 挑战赛列表
        /// </summary>
        public List<CoinGoMatch> challengeMatches { get; set; }
        
        /// <summary>
        /// State of the win-count target; no values are defined here.
        /// </summary>
        public int targetWinState { get; set; }
    }
    
    /// <summary>
    /// CoinGo进度奖励
    /// </summary>
    public class CoinGoProgressReward
    {
        /// <summary>
        /// 达到目标需要的胜利次数
        /// </summary>
        public int count { get; set; }
        
        /// <summary>
        /// 状态
        /// </summary>
        public int state { get; set; }
        
        /// <summary>
        /// 奖励列表
        /// </summary>
        public List<CoinGoReward> rewards { get; set; }
    }

    /// <summary>
    /// CoinGo比赛信息
    /// </summary>
    public class CoinGoMatch
    {
        /// <summary>
        /// 比赛名称
        /// </summary>
        public string name { get; set; }
        
        /// <summary>
        /// 开始筹码阈值
        /// </summary>
        public long startChip { get; set; }
        
        /// <summary>
        /// 结束筹码阈值
        /// </summary>
        public long endChip { get; set; }
        
        /// <summary>
        /// 游戏模式 
        /// </summary>
        public string playMode { get; set; }
        
        /// <summary>
        /// 目标胜利筹码
        /// </summary>
        public long targetWinChip { get; set; }
        
        /// <summary>
        /// 目标奖励列表
        /// </summary>
        public List<CoinGoReward> targetRewards { get; set; }
    }
    
    /// <summary>
    /// CoinGo奖励
    /// </summary>
    public class CoinGoReward
    {
        /// <summary>
        /// 奖励数量
        /// </summary>
        public long count { get; set; }
        
        /// <summary>
        /// 描述
        /// </summary>
        public string desc { get; set; }
        
        /// <summary>
        /// 物品ID
        /// </summary>
        public string itemId { get; set; }
        
        /// <summary>
        /// 图标URL
        /// </summary>
        public string pic { get; set; }
        /// <summary>
        /// This is a public field rather than a property, and it is the round-icon variant of pic.
        /// </summary>
        public string pic_yuan;
        
        /// <summary>
        /// 提示信息
        /// </summary>
        public string tip { get; set; }
        
        /// <summary>
        /// 图片URL（备用字段）
        /// </summary>
        public string picUrl { get; set; }
        public string name { get; set; }
        public int decorationTabId { get; set; }
        public int itemType { get; set; }
    }
    
    /// <summary>
    /// coingo 获取兑换信息包（领奖页）
    /// </summary>
    public class CoinGoStorePackage : BaseNetReadPackage
    {
        public CoinGoStoreResult result { get; set; }
    }
    
    /// <summary>
    /// Store page reply; it carries only the player's exchange item count.
    /// </summary>
    public class CoinGoStoreResult
    {
        public int exItemCount { get; set; }
    }
    
    /// <summary>
    /// CoinGo排行榜相关协议包
    /// </summary>
    public class CoinGoRankPackage : BaseNetReadPackage
    {
        public CoinGoRankResult result { get; set; }
    }
    
    /// <summary>
    /// CoinGo排行榜结果
    /// </summary>
    public class CoinGoRankResult
    {
        /// <summary>
        /// 当前用户排名
        /// </summary>
        public int rank { get; set; }
        
        /// <summary>
        /// 显示排名
        /// </summary>
        public int rankShow { get; set; }
        
        /// <summary>
        /// 房间名称
        /// </summary>
        public string roomName { get; set; }
        
        /// <summary>
        /// 赢得的筹码数量
        /// </summary>
        public long winChip { get; set; }
        
        /// <summary>
        /// 总页数
        /// </summary>
        public int totalPage { get; set; }
        
        /// <summary>
        /// 每页显示数量
        /// </summary>
        public int perPageCount { get; set; }
        
        /// <summary>
        /// 当前页码
        /// </summary>
        public int page { get; set; }
        
        /// <summary>
        /// 匹配场次索引
        /// </summary>
        public int matchIndex { get; set; }
        
        /// <summary>
        /// 第一名奖励列表
        /// </summary>
        public List<CoinGoReward> rewards { get; set; }
        
        /// <summary>
        /// 排行榜列表
        /// </summary>
        public List<CoinGoRankInfo> rankList { get; set; }
    }
    
    /// <summary>
    /// CoinGo排名信息
    /// </summary>
    public class CoinGoRankInfo
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public int userId { get; set; }
        
        /// <summary>
        /// 排名
        /// </summary>
        public int rank { get; set; }
        
        /// <summary>
        /// 赢得的筹码数量
        /// </summary>
        public long winChip { get; set; }
        
        /// <summary>
        /// 用户名
        /// </summary>
        public string name { get; set; }
        
        /// <summary>
        /// 头像URL
        /// </summary>
        public string avatar { get; set; }
        
        /// <summary>
        /// 房间名称
        /// </summary>
        public string roomName { get; set; }
        
        /// <summary>
        /// 奖励列表
        /// </summary>
        public List<CoinGoReward> rewards { get; set; }
    }

    /// <summary>
    /// CoinGo报名活动
    /// </summary>
    public class CoinGoSignUpPackage : BaseNetReadPackage
    {
        public CoinGoSignUpResult result { get; set; }
    }

    /// <summary>
    /// CoinGo报名结果
    /// </summary>
    public class CoinGoSignUpResult
    {
        /// <summary>
        /// 匹配场次索引
        /// </summary>
        public int matchIndex { get; set; }
        
        /// <summary>
        /// 错误码 0-成功 1-失败
        /// </summary>
        public int errCode { get; set; }
        
        /// <summary>
        /// 错误信息
        /// </summary>
        public string errMsg { get; set; }
    }

    /// <summary>
    /// coingo报名领奖响应包
    /// </summary>
    public class CoinGoRewardsPackage : BaseNetReadPackage
    {
        public CoinGoRewardsResult result { get; set; }
    }
    
    /// <summary>
    /// CoinGo奖励结果
    /// </summary>
    public class CoinGoRewardsResult
    {
        /// <summary>
        /// 奖励列表
        /// </summary>
        public List<Reward> rewards;
        
        /// <summary>
        /// 目标奖励列表
        /// </summary>
        public List<Reward> targetRewards;
        
        /// <summary>
        /// 错误码（0-成功，1-失败）
        /// </summary>
        public int errCode { get; set; }
        
        /// <summary>
        /// 错误信息
        /// </summary>
        public string errMsg { get; set; }
        
        /// <summary>
        /// 目标进度
        /// </summary>
        public int target { get; set; }
    }
}
