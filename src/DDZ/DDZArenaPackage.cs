using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;
using Newtonsoft.Json;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 斗地主包
    /// </summary>
    public class DDZArenaPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Arena reply that reuses the table base info shape.
        /// </summary>
        public DDZEgmTableBaseInfo result { get; set; }
    }

    public class DDZArenaLobbyPackage : BaseNetReadPackage
    {
        public DDZArenaLobbyInfo result { set; get; }
    }

    /// <summary>
    /// Lobby list, grouped into nodes, each holding its rooms.
    /// </summary>
    public class DDZArenaLobbyInfo
    {
        public List<DDZArenaLobbyNodeInfo> roomList;
    }

    public class DDZArenaLobbyNodeInfo
    {
        public string name { get; set; } // 标题 咚咚斗地主、比赛场
        public List<DDZArenaRoomInfo> room; // 子玩法，比赛场只有斗地主
    }

    /// <summary>
    /// One lobby room. minCoin is a string here but an int in the detail reply.
    /// </summary>
    public class DDZArenaRoomInfo
    {
        public int roomId { set; get; }
        public string mixId { set; get; }
        public string bgUrl { set; get; }
        public string rewardUrl { set; get; }
        public string reward { set; get; }
        public int playerCount { set; get; }
        public string minCoin { set; get; }
        /// <summary>
        /// isSave is an int flag for whether a saved run exists.
        /// </summary>
        public int isSave { set; get; }
    }

    /// <summary>
    /// 比赛场 - 大厅详情
    /// </summary>
    public class DDZArenaLobbyDetailPackage : BaseNetReadPackage
    {
        public DDZArenaLobbyDetailInfo result { set; get; }
    }

    /// <summary>
    /// Room detail. roomId is a long here but an int in the lobby and revival replies.
    /// </summary>
    public class DDZArenaLobbyDetailInfo
    {
        /// <summary>
        /// 奖励预览
        /// </summary>
        public List<DDZArenaRoomReward> rewardList;

        /// <summary>
        /// 入场券列表
        /// </summary>
        public List<EnterRoomTickets> enterRoomTickets;

        /// <summary>
        /// 房间id
        /// </summary>
        public long roomId { set; get; }

        /// <summary>
        /// An int success flag; compare it against 1.
        /// </summary>
        public int isOk { set; get; }

        /// <summary>
        /// 赛事id
        /// </summary>
        public string mixId { set; get; }

        /// <summary>
        /// 图标url
        /// </summary>
        public string iconUrl { set; get; }

        /// <summary>
        /// 图标描述 20w主持人解说，第1场机会，每晋级一步增加一个机会
        /// </summary>
        public string iconDesc { set; get; }

        /// <summary>
        /// 背景图片
        /// </summary>
        public string bgUrl { set; get; }

        /// <summary>
        /// 帮助文本 玩法介绍
        /// </summary>
        public string helpText { set; get; }

        /// <summary>
        /// 是否能报名 false 表示已报名
        /// </summary>
        public bool canSignIn { set; get; }

        /// <summary>
        /// 选择入场券时显示的名称
        /// </summary>
        public string signInTip { set; get; }

        /// <summary>
        /// 报名条件 群英赛，参与人数7人上限制，最低消耗5w闪电券，最低消耗1000比赛分入场，赛制设置3轮题海战，20w主持人解说
        /// </summary>
        public string tip { set; get; }

        /// <summary>
        /// 比赛名称
        /// </summary>
        public string name { set; get; }

        /// <summary>
        ///  最小报名金币要求
        /// </summary>
        public int minCoin { set; get; }

        /// <summary>
        ///  最大报名金币要求
        /// </summary>
        public int maxCoin { set; get; }

        /// <summary>
        ///  最大参赛人数
        /// </summary>
        public int maxPlayer { set; get; }

        /// <summary>
        /// 开赛时间
        /// </summary>
        public List<int> recentRank { set; get; }

        /// <summary>
        /// 存锦标赛时间 毫秒 为0的时候表示没设置 客户端不展示此参数
        /// </summary>
        public long saveTime { set; get; }

        /// <summary>
        /// 存锦标赛时间剩余时间 包括 分秒 -1 没有结束 只有大于0才才显示到大厅
        /// </summary>
        public long saveTimeLeftSeconds { set; get; }

        /// <summary>
        /// 存锦标赛几场 这个是已经存过的场次 0标识可以存  -1表示可存但需要先报名 -2表示不能存
        /// </summary>
        public int stageIndex { set; get; }

        /// <summary>
        /// 排名
        /// </summary>
        public int rank { set; get; }

        /// <summary>
        /// 分数
        /// </summary>
        public int score { set; get; }

        /// <summary>
        /// 比赛规则 Docs/斗地主竞技场（待改名）.xlsx 比赛规则
        /// </summary>
        public string matchRule { set; get; }

        /// <summary>
        /// 比赛名称 例如群英赛
        /// </summary>
        public string matchName { set; get; }

        /// <summary>
        /// 参赛门票数 为0就表示用默认规则
        /// </summary>
        public int signinTicket { set; get; }

        /// <summary>
        /// 免费参赛门票数 为0时就表示 没有免费参赛机会
        /// </summary>
        public int freeSigninTicket { set; get; }

        /// <summary>
        /// 本场满分后 复活需要的门票数 如果为0就表示不能复活
        /// </summary>
        public int reviveTicket { set; get; }
    }

    // rewardList 奖励预览
    public class DDZArenaRoomReward
    {
        /// <summary>
        /// Reward preview for one round.
        /// </summary>
        public int round { set; get; } // 轮次
        public List<DDZArenaRoomRewardItem> reward; // 奖励道具
    }

    public class DDZArenaRoomRewardItem
    {
        public string itemId { set; get; } // 道具id
        public int count { set; get; } // 道具数量
        public string pic { set; get; } // 灰色，放在预览列表左边
        public string pic_yuan { set; get; } // 彩色，放在右边
        public string desc { set; get; } // 描述文本
    }

    // 复活通道结果包
    public class DDZArenaRevivalPackage : BaseNetReadPackage
    {
        public DDZArenaRevivalInfo result { set; get; }
    }

    /// <summary>
    /// Revival offer; this shows the rank and score before and after reviving.
    /// </summary>
    public class DDZArenaRevivalInfo
    {
        public int roomId { set; get; } // 房间id
        public int rank { set; get; } // 排名
        public int afterRank { set; get; } // 复活后名次
        public int score { set; get; } // 积分
        public int afterScore { set; get; } // 复活后积分
        public int timeLeft { set; get; } // 复活剩余时间 秒
        public DDZArenaRevivalFee fee { set; get; } // 费用
    }

    public class DDZArenaRevivalFee
    {
        public string itemId { get; set; }
        public int count { get; set; }
        public string desc { set; get; }
        public string pic { set; get; }
    }

    public class DDZArenaRevivalResultPackage : BaseNetReadPackage
    {
        public DDZArenaRevivalResultInfo result { set; get; }
    }

    /// <summary>
    /// Result of a revival attempt; isOk is 1 on success.
    /// </summary>
    public class DDZArenaRevivalResultInfo
    {
        public string tip { get; set; } // 反馈文本
        public int isOk { get; set; } // 是否领取成功 0否 1是
        public string costItem { get; set; } // 消耗的道具
    }

    // 兑换复活次数结果包
    public class DDZArenaChargePackage : BaseNetReadPackage
    {
        public DDZArenaChargeInfo result { set; get; }
    }

    /// <summary>
    /// Offer to buy more revivals, with a time-limited bundle attached.
    /// </summary>
    public class DDZArenaChargeInfo
    {
        public int roomId { set; get; }
        public string productId { set; get; } // 商品id
        public int priceDiamond { set; get; } // 钻石价格
        public int timeLeft { set; get; } // 复活剩余时间 秒
        public List<DDZArenaChargeRewards> rewards { set; get; } // 奖励
        public ResurgenceGiftData reviveBundle { set; get; } // 限时便宜满兑礼包
    }

    public class DDZArenaChargeRewards
    {
        public string itemId { get; set; }
        public int count { get; set; }
        public string desc { set; get; }
        public string pic { set; get; }
    }

    public class DDZArenaChargeResultPackage : BaseNetReadPackage
    {
        public DDZArenaChargeResultInfo result { set; get; }
    }

    public class DDZArenaChargeResultInfo
    {
        public string tip { get; set; } // 反馈文本
        public int isOk { get; set; } // 是否领取成功 0否 1是
    }

    public class DDZArenaSaveResultPackage : BaseNetReadPackage
    {
        public DDZArenaSaveResultInfo result { set; get; }
    }

    /// <summary>
    /// Result of saving a run; it records stage, score and rank at the moment of saving.
    /// </summary>
    public class DDZArenaSaveResultInfo
    {
        public string tip { get; set; } // 反馈文本
        public int isOk { get; set; } // 是否领取成功 0 否 1是
        public int saveStage { get; set; } // 保存的场次
        public int totalStage { get; set; } // 本赛事总共场次
        public int score { get; set; } // 保存时的积分
        public int saveDays { get; set; } // 保存了几天
        public int rank { get; set; } // 保存时的排名
    }
    
    // 微信解绑结果包
    public class DDZArenaWXJBPackage : BaseNetReadPackage
    {
        public DDZArenaWXJBInfo result { set; get; }
    }
    
    /// <summary>
    /// Payload of the unbind reply; it carries only the updated infinite-coin info.
    /// </summary>
    public class DDZArenaWXJBInfo
    {
        public UserInfiniteCoinInfo userInfiniteCoinInfo { get; set; }
    }
    
    /// <summary>
    /// 比赛场 - OB大厅详情
    /// </summary>
    public class DDZArenaOBLobbyDetailPackage : BaseNetReadPackage
    {
        public DDZArenaOBLobbyyDetailInfo result { set; get; }
    }

    /// <summary>
    /// Detail for a spectator-mode lobby. matchType is 1 for a normal match, 2 for a spectator
    /// match and 3 for a defense trial.
    /// </summary>
    public class DDZArenaOBLobbyyDetailInfo
    {
        /// <summary>
        /// 比赛Id
        /// </summary>
        public string matchId { set; get; }

        /// <summary>
        /// rootID
        /// </summary>
        public int roomId { set; get; }

        /// <summary>
        /// 名称
        /// </summary>
        public string name { set; get; }
        
        /// <summary>
        /// 是否可以参加这个ob
        /// </summary>
        public int isOk { set; get; }
        
        /// <summary>
        /// 图标
        /// </summary>
        public string pic { set; get; }
        
        /// <summary>
        /// 比赛类型 1代表普通场  2代表 OB场 3代表守擂考验场
        /// </summary>
        public  int matchType { set; get; }
        
        /// <summary>
        /// 已经准备的人数
        /// </summary>
        public int readyCount { set; get; }
        
        /// <summary>
        /// 比赛总人数
        /// </summary>
        public  int totalCount { set; get; }
        
        /// <summary>
        /// 显示文本
        /// </summary>
        public string tip { set; get; }
    }
    
    
    /// <summary>
    /// 比赛场 - 协议OB数据返回
    /// </summary>
    public class DDZArenaOBReadyPackage : BaseNetReadPackage
    {
        public DDZArenaOBReadyInfo result { set; get; }
    }
    /// <summary>
    /// Spectator ready state. It adds a start time in seconds and the signed-up players on top of
    /// the lobby detail.
    /// </summary>
    public class DDZArenaOBReadyInfo
    {
        /// <summary>
        /// 比赛Id
        /// </summary>
        public string matchId { set; get; }

        /// <summary>
        /// rootID
        /// </summary>
        public int roomId { set; get; }

        /// <summary>
        /// 名称
        /// </summary>
        public string name { set; get; }
        
        /// <summary>
        /// 是否可以参加这个ob
        /// </summary>
        public int isOk { set; get; }
        
        /// <summary>
        /// 比赛类型 1代表普通场  2代表 OB场 3代表守擂考验场
        /// </summary>
        public  int matchType { set; get; }
        
        /// <summary>
        /// 已经准备的人数
        /// </summary>
        public int readyCount { set; get; }
        
        /// <summary>
        /// 比赛总人数
        /// </summary>
        public  int totalCount { set; get; }
        
        /// <summary>
        /// 显示文本
        /// </summary>
        public string tip { set; get; }
        
        /// <summary>
        /// 比赛开始时间 时间戳秒
        /// </summary>
        public int startTs { set; get; }

        /// <summary>
        /// 准备报名列表
        /// </summary>
        public List<SignInUserInfo> signInList { set; get; }
    }

    /// <summary>
    /// One signed-up player shown in the ready list.
    /// </summary>
    public class SignInUserInfo
    {
        /// <summary>
        /// 头像
        /// </summary>
        public string avatar { set; get; }
        public int userId { set; get; }
        public string name { set; get; }
        public string teamName { set; get; }
    }
    
    /// <summary>
    /// OB 排行 包
    /// </summary>
    public class DDZArenaOBRankPackage : BaseNetReadPackage
    {
        public DDZArenaOBRankInfo result { set; get; }
    }
}
