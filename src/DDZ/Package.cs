/*
 * Declares the reply shapes for the EGM match mode: entry switch, match list and details, rules,
 * fees, the waiting table, the game table, stages, scores, rewards, time sync and win notices.
 * Each package class derives from BaseNetReadPackage and exposes one typed `result`.
 * DDZEgmTableBaseInfo is the central table snapshot, holding stage, state, player, hand, per-round
 * scores and final rankings, and two separate packages read into it. Timestamps are ints and card
 * values are ints, except DDZEgmStage.cards, which holds strings. The types only hold values; all
 * logic lives in the code that reads them.
 */
using System.Collections.Generic;

namespace DDZ
{
    #region EGM比赛场数据
    /// <summary>
    /// EGM开关信息返回值
    /// </summary>
    public class DDZEgmSwitchInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Same single-property pattern as every package in this file; a new message needs a
        /// package and a payload class declared together.
        /// </summary>
        public DDZEgmSwitchInfo result { get; set; }

    }

    /// <summary>
    /// EGM比赛场列表信息返回值
    /// </summary>
    public class DDZEgmRoomListInfoPackage : BaseNetReadPackage
    {
        public DDZEgmRoomListInfo result { get; set; }
    }
    /// <summary>
    /// EGM比赛场列表详细信息返回值
    /// </summary>
    public class DDZEgmRoomListDetailInfoPackage : BaseNetReadPackage
    {
        public DDZEgmRoomListDetailInfo result { get; set; }
    }
    /// <summary>
    /// EGM玩法说明返回值
    /// </summary>
    public class DDZEgmRuleInfoPackage : BaseNetReadPackage
    {
        public DDZEgmRuleInfo result { get; set; }
    }
    /// <summary>
    /// EGM进入比赛场等待桌返回值
    /// </summary>
    public class DDZEgmEnterWaitTableInfoPackage : BaseNetReadPackage
    {
        public DDZEgmEnterWaitTableInfo result { get; set; }
    }

    /// <summary>
    /// EGM比赛场等待桌返回值
    /// </summary>
    public class DDZEgmWaitTableInfoPackage : BaseNetReadPackage
    {
        public DDZEgmWaitTableInfo result { get; set; }
    }
    /// <summary>
    /// 延迟的等待桌返回值
    /// </summary>
    public class DDZEgmDelayWaitTableInfoPackage : BaseNetReadPackage
    {
        public DDZEgmDelayWaitTableInfo result { get; set; }
    }
    /// <summary>
    /// EGM比赛场游戏桌主信息返回值
    /// </summary>
    public class DDZEgmTableBaseInfoPackage : BaseNetReadPackage
    {
        public DDZEgmTableBaseInfo result { get; set; }
    }
    /// <summary>
    /// EGM比赛场积分信息返回值
    /// </summary>
    public class DDZEgmRankInfoPackage : BaseNetReadPackage
    {
        public DDZEgmRankInfo result { get; set; }
    }
    /// <summary>
    /// EGM比赛场奖励信息
    /// </summary>
    public class DDZEgmRewardsInfoPackage : BaseNetReadPackage
    {
        public DDZEgmRewardsInfo result { get; set; }
    }
    /// <summary>
    /// EGM比赛场同步时间
    /// </summary>
    public class DDZEgmSyncTimePackage : BaseNetReadPackage
    {
        public DDZEgmSyncTimeInfo result { get; set; }
    }

    public class DDZEgmSyncTimeInfo
    {
        /// <summary>
        /// Held as an int, like serverTs, tsStageEnd, stateTimeoutTs and delayToTs, so these values
        /// can be compared without conversion.
        /// </summary>
        public int ts { get; set; }
    }

    /// <summary>
    /// EGM游戏桌状态消息返回值
    /// </summary>
    public class DDZEgmStatusInfoPackage : BaseNetReadPackage
    {
        public DDZEgmStatusInfo result { get; set; }
    }
    /// <summary>
    /// EGM玩家游戏action消息返回值
    /// </summary>
    public class DDZEgmActionInfoPackage : BaseNetReadPackage
    {
        public DDZEgmActionInfo result { get; set; }
    }
    /// <summary>
    /// EGM游戏阶段信息
    /// </summary>
    public class DDZEgmStageInfoPackage : BaseNetReadPackage
    {
        public DDZEgmStageInfo result { get; set; }
    }
    /// <summary>
    /// EGM游戏单局结算信息
    /// </summary>
    public class DDZEgmTableStatusInfoPackage : BaseNetReadPackage
    {
        /// <summary>
        /// Reuses DDZEgmTableBaseInfo, so the per-game settlement and the main table info are read
        /// into one shape and can be handled by the same code.
        /// </summary>
        public DDZEgmTableBaseInfo result { get; set; }
    }
    /// <summary>
    /// Egm游戏牌桌赢牌通知
    /// </summary>
    public class DDZEgmTableWinInfoPackage : BaseNetReadPackage
    {
        public DDZEgmTableWinInfo result { get; set; }
    }
    public class DDZEgmFeeInfoPackage : BaseNetReadPackage
    {
        public DDZEgmFeeInfo result { get; set; }
    }
    /// <summary>
    /// EGM进入开关信息返回值
    /// </summary>
    public class DDZEgmSwitchInfo
    {
        public string action { get; set; }
        //1为开启 0为关闭
        public int enabled { get; set; }
        public int gameId { get; set; }
        public string name { get; set; }
        public string pic { get; set; }
        public int roomId { get; set; }
        public int userId { get; set; }
    }
    /// <summary>
    /// EGM比赛场列表信息返回值
    /// </summary>
    public class DDZEgmRoomListInfo
    {
        public string action { get; set; }
        /// <summary>
        /// An int switch like the one in DDZEgmSwitchInfo, where 1 means on and 0 means off.
        /// </summary>
        public int enabled { get; set; }
        public int gameId { get; set; }
        public int userId { get; set; }

        /// <summary>
        /// One entry per match in the list, each with its own isOpen flag.
        /// </summary>
        public List<DDZEgmRoomMatchInfo> matchList { get; set; }
    }
    /// <summary>
    /// EGM比赛场列表详细信息返回值
    /// </summary>
    public class DDZEgmRoomListDetailInfo
    {
        public int gameId { get; set; }
        public int roomId { get; set; }
        public int userId { get; set; }

        /// <summary>
        /// A list of EgmRewardItem, each wrapping its own list of EgmReward, so rewards here are
        /// nested two levels deep.
        /// </summary>
        public List<EgmRewardItem> rewards { get; set; }

        public List<DDZEgmDetailRuleInfo> rules { get; set; }

        /// <summary>
        /// Each fee entry gives a ticket id and count, the same fields that DDZEgmDetailFeeInfo
        /// declares.
        /// </summary>
        public List<DDZEgmDetailFeeInfo> feeData { get; set; }
        /// <summary>
        /// curHp and maxHp are sent with the match details, next to the entry fees.
        /// </summary>
        public int curHp { get; set; }
        public int maxHp { get; set; }
    }
    public class DDZEgmDetailRuleInfo
    {
        public string title { get; set; }
        public string des { get; set; }
    }

    public class DDZEgmDetailFeeInfo
    {
        public int count { get; set; }//门票数量
        public string itemId { get; set; }//门票ID

    }
    /// <summary>
    /// EGM玩法说明返回值
    /// </summary>
    public class DDZEgmRuleInfo
    {
        public string des { get; set; }
    }
    /// <summary>
    /// EGM玩法游戏场信息
    /// </summary>
    public class DDZEgmRoomMatchInfo
    {
        public string matchType { get; set; }
        public string period { get; set; }
        public string name { get; set; }
        public bool isOpen { get; set; }
        public string pic { get; set; }
        public string desc { get; set; }
    }
    //本场比赛参赛费
    public class DDZEgmFeeInfo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int roomId { get; set; }
        public int userId { get; set; }
        /// <summary>
        /// The snake_case name matches the payload key as written; msg carries the text shown with
        /// the answer.
        /// </summary>
        public bool can_enter { get; set; }
        public string msg { get; set; }
    }
    /// <summary>
    /// EGM进入比赛场等待桌信息返回值
    /// </summary>
    public class DDZEgmEnterWaitTableInfo
    {
        /// <summary>
        /// code reports the result of entering, and displayTime travels with it.
        /// </summary>
        public int code { get; set; }
        public int roomId { get; set; }
        public int userId { get; set; }
        public int displayTime { get; set; }
    }
    /// <summary>
    /// EGM比赛场等待桌信息返回值
    /// </summary>
    public class DDZEgmWaitTableInfo
    {
        public string action { get; set; }
        public int roomId { get; set; }
        public int userId { get; set; }
        public List<DDZEgmEnterUserInfo> seats { get; set; }
    }
    /// <summary>
    /// EGM比赛场等待桌玩家信息
    /// </summary>
    public class DDZEgmEnterUserInfo
    {
        public string avatar { get; set; }
        public int headKindId { get; set; }
        public string name { get; set; }
        public int userId { get; set; }
        /// <summary>
        /// Snake_case like can_enter; marks seats filled by robots.
        /// </summary>
        public bool is_robot { get; set; }
    }
    public class DDZEgmDelayWaitTableInfo
    {
        public long tableId { get; set; }
        public int gameId { get; set; }
        public int roomId { get; set; }
        public int userId { get; set; }
        /// <summary>
        /// An int timestamp for the delay, read with the optional rule text that follows.
        /// </summary>
        public int delayToTs { get; set; }
        //文案，默认为空
        public DDZEgmRuleText ruleText { get; set; }
    }
    public class DDZEgmRuleText
    {
        /// <summary>
        /// choose, normal and final are text variants; the ruleText field that carries them is
        /// empty by default.
        /// </summary>
        public string choose { get; set; }
        public string normal { get; set; }
        public string final { get; set; }
    }
    public class DDZEgmTableBaseInfo
    {
        /// <summary>
        /// A long table id here, while DDZEgmTableWinInfo.table is an int, so values from the two
        /// classes cannot be assigned to each other without a cast.
        /// </summary>
        public long tableId { get; set; }
        public int roomId { get; set; }
        public int userId { get; set; }
        //游戏阶段信息
        public DDZEgmTableStageInfo stageInfo { get; set; }
        //游戏状态信息
        public DDZEgmTableStateInfo stateInfo { get; set; }
        //玩家游戏信息
        public DDZEgmTablePlayerInfo playerInfo { get; set; }
        //玩家牌桌信息
        public DDZEgmTablePlayerPokerInfo playerPokerInfo { get; set; }
        //玩家本阶段的积分（每局结束发一次）
        public List<DDZEgmTableMiniScoreInfo> miniScoreBoard { get; set; }
        //添加重新洗牌的字段
        public bool canReset { get; set; }
        /// <summary>
        /// msg is free text; success and isMatchOver below are separate flags and can differ.
        /// </summary>
        public string msg { get; set; }
        //是否走完了全部的场次
        public bool success { get; set; }
        public bool isMatchOver { get; set; }
        //所有玩家本场的积分排名（结算）
        public List<ScoreBoardItem> scoreBoard { get; set; }
        //文案
        public DDZEgmRuleText ruleText { get; set; }
    }
    public class DDZEgmTableStageInfo
    {
        /// <summary>
        /// Stage time left can be taken as tsStageEnd minus serverTs from the same message, so the
        /// device clock does not enter: 1000 - 940 gives 60.
        /// </summary>
        public int curStage { get; set; }
        public int tsStageEnd { get; set; }
        public int serverTs { get; set; }
        public int stageId { get; set; }
    }
    public class DDZEgmTableStateInfo
    {
        /// <summary>
        /// Used with serverTs in the same way as the stage end: the difference is the time left in
        /// the current state.
        /// </summary>
        public int stateTimeoutTs { get; set; }
        public int stateId { get; set; }
        /// <summary>
        /// Tells the view whether to show the give-up button; giving up costs points through
        /// giveUpScore.
        /// </summary>
        public bool showGiveUpBtn { get; set; }
        public int serverTs { get; set; }
    }

    //注意：玩家信息分为游戏开始前的和开始后的
    //游戏开始前，玩家状态为badge的表示徽章状态；
    //游戏开始后，玩家状态为compete的表示接牌状态
    //玩家手牌的key没有变

    public class DDZEgmTablePlayerInfo
    {
        public string avatar { get; set; }
        public int headKindId { get; set; }
        public string name { get; set; }
        //道具数量：2
        public int multiItemCount { get; set; }
        //道具使用条件是否满足
        public bool canUseMulti { get; set; }
        // 0：未知阶段，1：徽章阶段 2：斗地主阶段 3：回合结束，4：比赛结束
        public int status { get; set; }
        /// <summary>
        /// Filled with a code and an optional custom wait message while the player is held waiting.
        /// </summary>
        public WaitStatus waitStatus { get; set; }
    }

    public class WaitStatus
    {
        /// <summary>
        /// waitTip overrides the default wait text when set.
        /// </summary>
        public int code { get; set; }
        //自定义的等待提示语
        public string waitTip { get; set; }
    }
    //玩家牌桌信息
    //10种牌面值，服务器用数字表示
    //point: 小王idx=16， 大王idx=17.
    //cards: [3,4,5,7,7,11,11,11,12,15,16,17],
    //3=Poker.A 15=Poker.2
    public class DDZEgmTablePlayerPokerInfo
    {
        //玩家手牌
        public List<int> handCards { get; set; }
        //本家的AI手牌，程序跑出来的 - 暂时还没用到
        public List<int> aiHandCards { get; set; }
        /// <summary>
        /// The last play as int cards, with lastFrom and nextTo as ints naming who played it and
        /// who acts next.
        /// </summary>
        public List<int> lastCard { get; set; }
        public int lastFrom { get; set; }
        public int nextTo { get; set; }
        //重新洗牌需要秒数（从什么时候开始请求可洗牌）
        public int resetCdUntil { get; set; }
    }
    public class DDZEgmTableMiniScoreInfo
    {
        /// <summary>
        /// One row per player for the current round, including whether that player quit.
        /// </summary>
        public int userId { get; set; }
        public string name { get; set; }
        //本回合的积分
        public int score { get; set; }
        public string avatar { get; set; }
        //是否强退
        public bool isQuit { get; set; }
    }
    /// <summary>
    /// 阶段战绩的玩家数据类
    /// </summary>
    public class DDZEgmMiniScoreItem
    {
        /// <summary>
        /// A trimmed row with only name, score and quit flag, holding less than
        /// DDZEgmTableMiniScoreInfo.
        /// </summary>
        public string name { get; set; }
        public int score { get; set; }
        public bool isQuit { get; set; }
    }

    /// <summary>
    /// EGM积分信息
    /// </summary>
    public class DDZEgmRankInfo
    {
        public bool isMatchOver { get; set; }
        public DDZEgmTableStateInfo stateInfo { get; set; }
        public List<ScoreBoardItem> scoreBoard { get; set; }
    }

    /// <summary>
    /// 积分信息
    /// </summary>
    public class ScoreBoardItem
    {
        public int userId { get; set; }
        /// <summary>
        /// Snake_case here, while DDZEgmTableMiniScoreInfo spells the same idea as isQuit, so
        /// mapping between the two needs an explicit assignment.
        /// </summary>
        public bool is_quit { get; set; }
        public int totalScore { get; set; }
        /// <summary>
        /// totalScore and totalRank cover the whole match, the round fields cover one game:
        /// roundRankScore 10 + winStreakScore 3 - chooseWrongScore 2 - giveUpScore 0 gives
        /// roundScore 11.
        /// </summary>
        public int totalRank { get; set; }

        //连胜次数
        public int winStreakCount { get; set; }
        //倍数
        public int multi { get; set; }
        //本局总分=本局排名积分+连胜积分-选错积分-投降积分
        public int roundScore { get; set; }
        //本局排名
        public int roundRank { get; set; }
        //本局排名积分
        public int roundRankScore { get; set; }
        //连胜积分
        public int winStreakScore { get; set; }
        //选错扣除积分
        public int chooseWrongScore { get; set; }
        //投降扣除积分
        public int giveUpScore { get; set; }
        //返回对应数据信息
        public string avatar { get; set; }

        /// <summary>
        /// headKindId, name and the avatar above let the scoreboard draw each player without
        /// another lookup.
        /// </summary>
        public int headKindId { get; set; }

        public string name { get; set; }

    }

    /// <summary>
    /// EGM比赛场奖励信息返回值
    /// </summary>
    public class DDZEgmRewardsInfo
    {
        /// <summary>
        /// A flat reward list, unlike the nested EgmRewardItem lists in the match details.
        /// </summary>
        public List<EgmReward> rewards { get; set; }
    }

    public class EgmReward
    {
        public int count { get; set; }
        public string desc { get; set; }
        public string itemId { get; set; }
        public string pic { get; set; }
    }

    public class EgmRewardItem
    {
        /// <summary>
        /// Wraps a list of rewards so that each detail entry can hold several items.
        /// </summary>
        public List<EgmReward> item { get; set; }
    }
    /// <summary>
    /// EGM比赛场游戏桌状态消息返回值
    /// </summary>
    public class DDZEgmStatusInfo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int kind { get; set; }
        public int roomId { get; set; }
        public int status { get; set; }
        public int userId { get; set; }
        /// <summary>
        /// Keyed by string, so int user ids have to be turned into strings to look up their status.
        /// </summary>
        public Dictionary<string, int> users { get; set; }
    }
    /// <summary>
    /// EGM比赛场玩家游戏action消息返回值
    /// </summary>
    public class DDZEgmActionInfo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int kind { get; set; }
        public int roomId { get; set; }
        public int userId { get; set; }
    }
    /// <summary>
    /// EGM游戏阶段信息返回值
    /// </summary>
    public class DDZEgmStageInfo
    {
        public string action { get; set; }
        public int gameId { get; set; }
        public int kind { get; set; }
        public int roomId { get; set; }
        public int userId { get; set; }
        public int score { get; set; }
        /// <summary>
        /// record is keyed by string like users in the status message; stage lists the stages in
        /// order.
        /// </summary>
        public Dictionary<string, int> record { get; set; }
        public List<DDZEgmStage> stage { get; set; }
    }
    /// <summary>
    /// EGM游戏阶段信息数据
    /// </summary>
    public class DDZEgmStage
    {
        /// <summary>
        /// Cards come as strings here, unlike the int card lists in the table messages.
        /// </summary>
        public List<string> cards { get; set; }
        public int firstWinScore { get; set; }
        public string title { get; set; }
        public int winScore { get; set; }
    }
    /// <summary>
    /// EGM比赛场游戏结束玩家积分信息
    /// </summary>
    public class DdzEgmRanksItem
    {
        /// <summary>
        /// score, scoreTime and scoreCards are kept apart, with status set per player.
        /// </summary>
        public int userId { get; set; }
        public int score { get; set; }
        public int scoreTime { get; set; }
        public int scoreCards { get; set; }
        public int status { get; set; }
    }
    /// <summary>
    /// EGM比赛场游戏赢牌通知信息
    /// </summary>
    public class DDZEgmTableWinInfo
    {
        /// <summary>
        /// An int flag, not a bool; winner and userId are both sent, so the notice can name another
        /// player's win.
        /// </summary>
        public int isOb { get; set; }
        public string action { get; set; }
        public int gameId { get; set; }
        public int roomId { get; set; }
        public int table { get; set; }
        public int kind { get; set; }
        public int winner { get; set; }
        public int userId { get; set; }
        public int firstWinScore { get; set; }
        /// <summary>
        /// progress, progressWin and stageCount track advancement through the stages, next to the
        /// two score values.
        /// </summary>
        public int progress { get; set; }
        public int progressWin { get; set; }
        public int stageCount { get; set; }
        public int winScore { get; set; }
    }
    #endregion
}
