/*
 * Parses the table_info reply into TableInfoData, which describes the table state and the other
 * user. The state covers game position counters, remaining undos, the propose info, and round and
 * observer counts. otherUser holds that player's profile: ranks, win rates, master score and its
 * progress, evaluation levels, sharing texts and assets.
 */
using Core;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Hall
{
    public class TableInfoResult : MsgResultBase
    {
        public static string Cmd = "table_info";
        public static string Action = "";
        public TableInfoData Data;
        
        public override void ParseResult(string json)
        {
            base.ParseResult(json);
            // Nested objects such as proposeInfo and otherUser are built from the same JSON in one
            // conversion.
            Data = JsonResult.ToObject<TableInfoData>();
        }
    }

    /// <summary>
    /// gameId, roomId and tableId identify the table, and tableId is a long, as in every table
    /// payload.
    /// </summary>
    public class TableInfoData
    {
        public int gameId;
        public int roomId;
        public long tableId;
        public int anotherChessBoard;    // 第几张棋谱
        public int anotherChessPiece;    // 第几局
        public TableInfoProposeInfo proposeInfo;  // 求饶信息
        public int leftUndoNum;          // 剩余悔棋次数
        public int roundNum;
        public int observerN;
        /// <summary>
        /// userId sits next to otherUser, so the payload names two users.
        /// </summary>
        public int userId;
        public TableInfoOtherUser otherUser;
    }
    public class TableInfoProposeInfo
    {
        public int proposeCount;      // 求饶次数
        public int proposeChip;       // 求饶消耗
        public int totalCount;        // 每日最大求饶次数
    }
    // 大师分
    public class TableInfoDashifen
    {
        public int score;
        public int level;
        public int premaxscore;
        public int curmaxscore;
        public string pic;
        public string title;
        public string name;
        public string des;
    }
    // 大师分的进度
    public class TableInfoMeasureInfo
    {
        public string title;
        public string simtitle;
        public string pic;
        public string simpic;
        public int level;
        public int star;
        public int total;
        public string nexttitle;
        public int fullstar;
    }
    // 评级
    public class TableInfoChessEvaluationInfo{
        /// <summary>
        /// Has the same fields as TableInfoJieqiEvaluationInfo but stays a separate type, one for
        /// each evaluation kind in otherUser.
        /// </summary>
        public int score;
        public int level;
        public string levelName;
        public string recordDesc;
    }
    // 棋局评级
    public class TableInfoJieqiEvaluationInfo{
        public int score;
        public int level;
        public string levelName;
        public string recordDesc;
    }
    
    /// <summary>
    /// Many yes or no values here are ints, while hideJieQi is a string.
    /// </summary>
    public class TableInfoOtherUser
    {
        public int lastlogin;   // 最后一次登录与服务器时间的天数差
        public int nslogin;     // 最后一次登录与服务器时间是否连续
        public int loginsum;    // 登录天数
        public string chessTitle;    // 称号
        public int chessWinrate;     // 胜率
        public int chessExp;         // 等级
        public TableInfoDashifen dashifen;          // 大师分
        public int chessPlayTime;    // 战绩胜负次数
        public int unlockEndGameCount;  // 解锁残局对战局数
        public int lastIsFirst;      // 上次棋局先手状态(0-后手, 1-先手)
        public string chessRecord;   // 战绩胜负次数描述
        /// <summary>
        /// Rank and rank score are ints, while the progress and record fields next to them are
        /// strings.
        /// </summary>
        public int chessRank;        // 段位
        public int chessRankScore;   // 段位分
        public string rankProgress;        // 段位上升进度
        public string rankProgressRecent;  // 段位上升进度（近20日）
        public string chessRankRecord;     // 我的对局
        public int chessRankWinrate;       // 段位胜率
        public string jieqiRecord;         // 战绩胜负次数
        public int jieqiWinrate;           // 胜率
        public string flipChessRecord;     // 翻棋战绩描述
        public int flipChessWinrate;       // 翻棋胜率
        public int flipChessMaxMultiple;   // 翻棋最高倍数
        public string downLoadUrl;    // 下载分享链接
        public string shareMessage;   // 分享文案
        public string shareTitleJieqi;    // 棋局分享标题
        public string shareDescJieqi;    // 棋局分享描述
        public string sharePieceTextUrl; // 棋局分享的图片URL
        public string shareTitle;     // 分享标题
        public string shareDesc;      // 分享描述
        public string hideJieQi;      // 关闭棋局按钮是否隐藏 1-隐藏 0-不隐藏
        public int userId;
        public int charm;      // 菜花数
        public int chip;       // 筹码数
        public string name;
        public int sex;
        public string headUrl;
        public string purl;
        public TableInfoMeasureInfo measureInfo;
        public int isNewer;
        public int firstLogin;     // 是否玩家首次登录
        public int isNewer2;       // 是否新手
        // 头像框ID集合
        public Dictionary<string, int> levelToIconIndex;
        /// <summary>
        /// proposeCount appears both here and in TableInfoProposeInfo.
        /// </summary>
        public int proposeCount;    // 求饶剩余次数
        public TableInfoChessEvaluationInfo chessEvaluationInfo; // 棋评
        public TableInfoJieqiEvaluationInfo jieqiEvaluationInfo; // 棋局评级
        /// <summary>
        /// isReady is an int flag, not a bool.
        /// </summary>
        public int isReady;    // 是否已经选中开始新局
    }
}
