/*
 * Holds the state of a match table on a MonoSingleton and handles four server message channels for
 * it. RegisterMsg subscribes the handlers once, guarded by isregmsg, and opens the match table
 * window if it is not already shown; UNRegisterMsg undoes the subscription. table_info and
 * table_call packets are only queued in actionList. table and dizhu packets are handled at once,
 * storing results and raising EventCenter events. Seat ids map to position codes 1001, 1002 and
 * 1003 for my, left and right seats. PlayGameWinGoldFly uses these codes with gameWinData and
 * dizhuSeatId to mark the winning positions and look up each seat's chip change.
 */
using DDZ.Table;
using DDZ.UI;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class MatchTableManager : MonoSingleton<MatchTableManager>
    {
        #region 牌桌声明状态常量
        public int curTopState;
        public const int TABLE_STATE_IDLE = 10;
        public const int TABLE_STATE_USER_DIZHU = 15;
        public const int TABLE_STATE_USER_JIABEI = 18;
        public const int TABLE_STATE_PLAYING = 20;
        public const int TABLE_STATE_WAITING_START = 99;
        public const int TABLE_STATE_FINAL = 199;
        #endregion
        #region 牌局内部状态常量
        public const int ST_NULL = -1;
        public const int ST_IDLE = 0;
        public const int ST_CALL = 15;
        public const int ST_JIABEI = 18;
        public const int ST_READY = 20;
        public const int ST_PLAYING = 30;
        public const int ST_FINAL = 199;
        public bool callModeGrab;
        public bool calledGrab;
        #endregion
        #region 明牌
        public List<int> topcards = new List<int>();
        public bool canShowDesignationAni = true;
        #endregion

        #region 发牌请求消息队列
        /// <summary>
        /// Filled in arrival order by the table_info and table_call handlers. This class only adds
        /// to it, so whatever drains it receives packets first in, first out.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();

        #endregion
        #region 性别相关
        public int leftGender = 0;
        public int rightGender = 0;
        public int myGender = 0;
        #endregion
        #region  加倍相关
        /// <summary>
        /// The multipliers start at 1, so a seat that never doubles leaves a product unchanged.
        /// </summary>
        public int jiabeiMulti = 1;

        public int mySeatJiabei = 1;

        public int leftSeatJiabei = 1;

        public int rightSeatJiabei = 1;
        #endregion
        #region 玩家操作相关
        public int called;
        public bool isMyOutTurn;
        public bool isNewRound;
        public int canCatchCardsServer = 0;
        #endregion
        #region 玩家牌桌位置
        public TableInfo tableInfo;
        public TableSeat showSeatInfo;
        public Dictionary<int, TableSeat> tableseatDict;
        #endregion
        #region 玩家加倍牌桌信息
        public JiabeiInfo myJiabeiInfo;
        #endregion
        #region 游戏结算界面信息
        public TableCallGameWin gameWinData;
        public GameFinishGaSendInfo gameFinishGaInfo;
        #endregion
        #region 记录牌型
        public int topCardTypeId = 0;
        public int topBombTypeId = 0;//炸弹打出去才会有记录
        #endregion
        #region  是否注册消息  
        /// <summary>
        /// Set while the four handlers are registered; it keeps RegisterMsg and UNRegisterMsg from
        /// acting twice in a row.
        /// </summary>
        private bool isregmsg;
        #endregion
        #region  玩家是否在游戏中
        public bool inGame;//是否在游戏中
        public bool inTable;//是否在牌桌中
        public int innerTable;
        #endregion
        #region 是否购买超级加倍
        public bool hasSuperJiabei;
        #endregion
        #region 玩家准备状态
        public bool isGameReady;
        #endregion
        #region 第一个牌桌到起座位
        /// <summary>
        /// ClearDatas sets these seat ids to 0 but sets dizhuSeatId to -1, so after a reset the
        /// dizhu id matches none of the seats.
        /// </summary>
        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;
        public int dizhuSeatId;
        #endregion
        #region 
        public int ccrc;
        #endregion
        #region  跑提示集合
        public List<List<int>> tips;
        #endregion
        #region 是否加倍
        public bool canJiabei;//是否加倍
        #endregion
        
        #region 牌局结算数据
        public long multi;//倍率
        public string myRank;//我的段位
        public long myChip;//我的金钱
        public string roundNum;//当前局数
        public string roomName;//城市场次
        #endregion
        #region 购买金币信息
        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;
        #endregion
        #region 购买金币信息
        public TableBuyCoin tableBuyCoinInfo;
        #endregion
        #region 是否是自己赢
        public bool selfIsWin;
        #endregion
        #region 是否是播放提示动画
        public bool matchTipAniStart;
        #endregion

        public void RegisterMsg()
        {
            QDebug.LogError("============RegisterMsg   " + isregmsg.ToString());
            // Repeated calls do nothing until UNRegisterMsg clears the flag, so handlers are not
            // subscribed twice.
            if (isregmsg)
            {
                return;
            }
            GameCommon.ColorDebug("协议注册");
            isregmsg = true;

            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);

            // The window is opened, and MatchMgr asked for update info, only when the window is
            // not already active. A second open is skipped.
            if (!DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                QDebug.LogError("============  Open  UITableMatchJD ");
                DDZUIMgr.Instance.OpenWindow<UITableMatchJD>();
                MatchMgr.Instance.GetDesSuccessToGetUpdateInfo();

            }
            else
            {
                QDebug.LogError("============   UITableMatchJD   已打开");
            }
        }

        public void UNRegisterMsg()
        {
            QDebug.LogError("============UNRegisterMsg   " + isregmsg.ToString());
            if (!isregmsg)
            {
                return;
            }
            isregmsg = false;
            // Passes the same method groups used in RegisterMsg, so the same four subscriptions
            // are removed.
            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }

        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            // Packets are queued instead of handled here, so they can be processed in order
            // elsewhere.
            actionList.Enqueue(netpackage);
        }

        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            // registerObj must be a TableCmdPackage; with any other object the as cast yields null
            // and reading result throws.
            TableCmdResult pkg = (netpackage.registerObj as TableCmdPackage).result;
            string msg = null;
            switch (pkg.action)
            {
                case "buySuperJiabei":
                    if (pkg.errCode == 0)
                    {
                        msg = "已自动使用超级加倍";
                    }
                    else
                    {
                        msg = pkg.errMsg;
                    }
                    // On success msg holds the fixed text. On failure it is the server's errMsg,
                    // and no tip is shown if that is null.
                    if (msg != null)
                    {
                        GameCommon.ShowTips(msg);
                    }
                    break;
                case "buyBaseCardItem":
                    if (pkg.errCode == 0)
                    {
                        msg = "已自动使用看底牌";
                        // Passes the server's base card description and multiplier to the UI
                        // through the event, and only when errCode is 0.
                        ShowBaseCardParam param = new ShowBaseCardParam();
                        param.bcdesc = pkg.bcdesc;
                        param.bcmulti = pkg.bcmulti;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, param);
                    }
                    else
                    {
                        msg = pkg.errMsg;
                    }
                    if (msg != null)
                    {
                        GameCommon.ShowTips(msg);
                    }
                    break;
                // Other table actions are ignored here.
                default:

                    break;
            }

        }
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            string strName = netpackage.ActionName;
            // NewYearCompetitionMgr also listens on the dizhu channel. This handler reacts only to
            // these two action names and ignores the rest.
            switch (strName)
            {
                case "getScoreboardTablePluginInfo":
                    tableGetScoreboardTablePluginInfo = (netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO);
                    break;
                case "table_pay_notify":
                    tableBuyCoinInfo = (netpackage.registerObj as TableGetScorePackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY);
                    break;
            }

        }
        /// <summary>
        /// 自己的牌桌id转换为int类型的牌桌id选择牌桌位置
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        public int SeatIdToIntSeatPosition(int seatId)
        {
            // Checks the left seat, then the right, then mine, and returns -1 when none match.
            // After ClearDatas all three ids are 0, so seatId 0 returns 1002 because the left seat
            // is checked first.
            if (seatId == leftSeatId)
            {
                return 1002;
            }
            if (seatId == rightSeatId)
            {
                return 1003;
            }
            if (seatId == mySeatId)
            {
                return 1001;
            }
            return -1;
        }

        /// <summary>
        /// 清理牌桌数据
        /// </summary>
        public void ClearDatas()
        {
            // Resets only the seat, call and multiplier fields. Settlement data, tips and the
            // message queue keep their values.
            multi = 0;
            mySeatId = 0;
            leftSeatId = 0;
            rightSeatId = 0;
            dizhuSeatId = -1;
            calledGrab = false;
            called = 0;
            canShowDesignationAni = true;
        }
        /// <summary>
        /// 播放结算界面金币飞的特效
        /// </summary>
        public void PlayGameWinGoldFly()
        {
            // Marks each position code as true when that seat's side won. The table then goes to
            // the gold fly effect together with the chip changes.
            Dictionary<int, bool> dictGoldFly = new Dictionary<int, bool>();
            // When dizhuwin is 1, only the dizhu position is true. Otherwise the two other
            // positions are true. For example, if the left seat is dizhu and dizhuwin is 0, then
            // 1001 and 1003 are true and selfIsWin becomes true.
            if (gameWinData.dizhuwin == 1)
            {
                if (mySeatId == dizhuSeatId)
                {
                    dictGoldFly[1001] = true;
                    dictGoldFly[1002] = false;
                    dictGoldFly[1003] = false;
                    selfIsWin = true;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    dictGoldFly[1001] = false;
                    dictGoldFly[1002] = true;
                    dictGoldFly[1003] = false;
                    selfIsWin = false;
                }
                else if (rightSeatId == dizhuSeatId)
                {
                    dictGoldFly[1001] = false;
                    dictGoldFly[1002] = false;
                    dictGoldFly[1003] = true;
                    selfIsWin = false;
                }
            }
            else
            {
                if (mySeatId == dizhuSeatId)
                {
                    dictGoldFly[1001] = false;
                    dictGoldFly[1002] = true;
                    dictGoldFly[1003] = true;
                    selfIsWin = false;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    dictGoldFly[1001] = true;
                    dictGoldFly[1002] = false;
                    dictGoldFly[1003] = true;
                    selfIsWin = true;
                }
                else if (rightSeatId == dizhuSeatId)
                {
                    dictGoldFly[1001] = true;
                    dictGoldFly[1002] = true;
                    dictGoldFly[1003] = false;
                    selfIsWin = true;
                }

            }
            // Chip changes are looked up by seat id and stored under the same position codes as
            // the win flags.
            Dictionary<int, long> dictGoldFly2 = new Dictionary<int, long>();
            dictGoldFly2[1001] = GetChangeChipBySeatId(mySeatId);
            dictGoldFly2[1002] = GetChangeChipBySeatId(leftSeatId);
            dictGoldFly2[1003] = GetChangeChipBySeatId(rightSeatId);
            JDTableFxCtrl.Instance.PlayFxGoldFly(dictGoldFly, dictGoldFly2);
        }
        /// <summary>
        /// 获取牌局结算改变的金额
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        public long GetChangeChipBySeatId(int seatId)
        {
            long changeChip = 0;
            // Seat ids 1 to 4 read the first element of the matching seatN array in gameWinData.
            // Any other id, such as 0 after ClearDatas, gives 0.
            switch (seatId)
            {
                case 1:
                    changeChip = System.Convert.ToInt64(gameWinData.seat1[0]);
                    break;
                case 2:
                    changeChip = System.Convert.ToInt64(gameWinData.seat2[0]);
                    break;
                case 3:
                    changeChip = System.Convert.ToInt64(gameWinData.seat3[0]);
                    break;
                case 4:
                    changeChip = System.Convert.ToInt64(gameWinData.seat4[0]);
                    break;
                default:
                    break;
            }
            return changeChip;
        }


    }
}
