/*
 * Typed results for the server's table_call messages during a game. Every class shares the Cmd
 * table_call and is told apart by its static Action: watch_num, opening, move or over. Each
 * ParseResult runs base parsing and then converts JsonResult into its data class. The over payload
 * nests per-player items, evaluation details and a share block with reward items.
 */
using Core;
using Newtonsoft.Json.Linq;

namespace Hall
{
    /// <summary>
    /// Watcher count update for one table.
    /// </summary>
    public class TableCallWatch : MsgResultBase
    {
        public static string Cmd = "table_call";
        public static string Action = "watch_num";
        public TableCallWatchData Data;
        
        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            Data = JsonResult.ToObject<TableCallWatchData>();
        }
    }

    /// <summary>
    /// Identifies the table by game, room and table id, and adds the current watcher count.
    /// </summary>
    public class TableCallWatchData
    {
        public int gameId;
        public int roomId;
        public long tableId;
        public int watchnum;
    }

    /// <summary>
    /// Sent when a game opens; it carries the red side's user id and the step time.
    /// </summary>
    public class TableCallOpening : MsgResultBase
    {
        public static string Cmd = "table_call";
        public static string Action = "opening";
        public TableCallOpeningData Data;
        
        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            Data = JsonResult.ToObject<TableCallOpeningData>();
        }
    }

    public class TableCallOpeningData
    {
        public int gameId;
        public int roomId;
        public long tableId;
        public int redUserId;
        public int userId;
        public int seatId;
        public int stepTime;
    }

    /// <summary>
    /// One move, which also carries both sides' remaining time and the observer count.
    /// </summary>
    public class TableCallMove : MsgResultBase
    {
        public static string Cmd = "table_call";
        public static string Action = "move";
        public TableCallMoveData Data;
        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            Data = JsonResult.ToObject<TableCallMoveData>();
        }
    }

    /// <summary>
    /// Shares the game, room, table, seat and user header used by the other table_call data
    /// classes.
    /// </summary>
    public class TableCallMoveData
    {
        public int gameId;
        public int roomId;
        public long tableId;
        public int seatId;
        public int userId;
        public int stepTime;
        public int mv;
        public int redTime;
        public int blackTime;
        public int observerN;
        public int moved;
        /// <summary>
        /// The @ prefix lets these fields use C# keywords as names, so they still bind to the JSON
        /// keys checked and if.
        /// </summary>
        public int @checked;
        public int roundNum;
        public int @if;
    }

    /// <summary>
    /// Game-over result, the largest payload in this group.
    /// </summary>
    public class TableCallOver : MsgResultBase
    {
        public static string Cmd = "table_call";
        public static string Action = "over";
        public TableCallOverData Data;

        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            Data = JsonResult.ToObject<TableCallOverData>();
        }
    }

    /// <summary>
    /// action repeats inside the payload, and the match type flags such as isMatch and isJieQi are
    /// ints rather than bools.
    /// </summary>
    public class TableCallOverData
    {
        public string action;
        public int gameId;
        public int roomId;
        public long tableId;
        public int isMatch;
        public int isLeiTai;
        public int isJieQi;
        public int isEvaluation;
        public int isAIEvaluation;
        /// <summary>
        /// One item per player, told apart by userId.
        /// </summary>
        public TableCallOverDataItem[] data;
        public int winMulti;   // 胜利翻倍
        public int loseMulti;  // 失败翻倍
        public TableCallOverShare share;   // 结算分享数据
        public int roomBet;
        public string playModeDesc;
        public int roundNum;
    }

    /// <summary>
    /// Same fields as TableInfoChessEvaluationInfo, plus winLoseScore for this game.
    /// </summary>
    public class TableCallOverEvaluationInfo
    {
        public int winLoseScore;
        public int score;
        public int level;
        public string levelName;
        public string recordDesc;
    }
    
    public class TableCallOverDataItem
    {
        public string[] mateType; // mate类型
        public int userId;
        public TableCallOverEvaluationInfo evaluationInfo;    // 评估评级
        public int isUp;   // 棋评等级是否提升
        public string overPercentage;   // 超越对面的玩家百分比
        public int success;
        public int getExp;
        public int getChip;
        public string chessTitle;    // 称号
        public int chessWinrate;     // 胜率
        public int chessExp;         // 等级
        public int dashifen;         // 大师分
        public int chessPlayTime;    // 战绩胜负次数
        public string chessRecord;   // 战绩胜负次数描述
        public string desc;          // 大师分描述
        public string info;          // 大师分按钮提示
        public string desc2;          // 大师分按钮提示
        public int chip;         // 筹码数
    }
    
    // 结算奖励item
    public class TableCallOverRewardsItem
    {
        public string itemId;
        public int count;
        public string name;
        public string url;
    }
    
    // 结算分享数据
    public class TableCallOverShare
    {
        /// <summary>
        /// Reward counts and the rewards array sit next to the share fields, so one object carries
        /// both the sharing data and its reward.
        /// </summary>
        public int pointId;
        public string videoId;
        public string whereToReward;   // 结算奖励来源
        public int isShareFailTip;   // 游戏结算 分享(或录像)失败提示
        public int isShareLimiting;   // 游戏结算 今日分享(或录像)已达上限提示(为1时调用)
        public string shareGroupAll;
        public int shareId;
        public string title;
        public string pic;
        public int flagId;

        public int remRewardCount; // 剩余奖励
        public int totalRewardCount; // 总奖励
        public TableCallOverRewardsItem[] rewards; // 发放奖励量
        public string isVideo; // 游戏结算 分享(或录像)成功提示，为字符串0或者1
    }
}
