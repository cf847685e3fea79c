/*
 * Holds the client-side state of one table in this card game: seat ids, identities, multipliers,
 * top cards, wild cards and settlement data. RegisterMsg subscribes five message channels and
 * opens the table window, and UNRegisterMsg removes the same handlers. The isregmsg flag keeps
 * both calls idempotent. Table info and table call packages, and room queue-entry packages, are
 * pushed onto actionList rather than handled at once, while table and dizhu actions act
 * immediately. StartGame settles on a valid room id and sends a quick start request. The
 * settlement helpers translate server seat ids into fixed view positions and read each seat's chip
 * change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QFramework;

using DDZ;
using DDZ.Table;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// 斗地主管理类
    /// 负责处理游戏流程、游戏状态维护、玩家信息、开始游戏逻辑、斗地主广播消息处理等功能
    /// </summary>
    public class GDYManager_XL : MonoSingleton<GDYManager_XL>
    {
        public Vector3 OUT_CARD_SCALE = new Vector3(0.9f, 0.9f, 0.9f);
        public float OUT_CARD_WIDTH = 166;
        public float OUT_CARD_HIGHT = 228;
        public float BAG_POSITION_ADD = 1.0f;
        public int curTopState = 0;

        public const int TABLE_STATE_IDLE = 10;

        public const int TABLE_STATE_WAITING_START = 11;

        /// <summary>
        /// 准备状态
        /// </summary>
        public const int TABLE_STATE_READY = 12;

        public const int TABLE_STATE_USER_SELECT_CARDS = 13;

        public const int TABLE_STATE_USER_DISCARD_CARDS = 14;

        public const int TABLE_STATE_USER_DIZHU = 15;

        public const int TABLE_STATE_USER_JIABEI = 18;

        public const int TABLE_STATE_PLAYING = 20;

        public const int TABLE_STATE_RENSHU = 198;

        public const int TABLE_STATE_FINAL = 199;

        /// <summary>
        /// 玩家胜利状态
        /// </summary>
        public const int TABLE_STATE_PLAYGAMEWIN = 200;

        /// <summary>
        /// The ST_ codes reuse the TABLE_STATE numbers for idle, ready, call, jiabei, playing and
        /// final, but ST_RENSHU is 21 while TABLE_STATE_RENSHU is 198, so the two sets are not
        /// interchangeable for that state.
        /// </summary>
        public const int ST_NULL = -1;

        public const int ST_IDLE = 10;

        public const int ST_CALL = 15;

        public const int ST_JIABEI = 18;

        public const int ST_READY = 12;

        public const int ST_PLAYING = 20;

        public const int ST_RENSHU = 21;

        public const int ST_FINAL = 199;

        /// <summary>
        /// 是否抢地主
        /// </summary>
        public bool callModeGrab = false;

        public bool calledGrab = false;

        public int leftGender;

        public int rightGender;

        public int oppositeGender;

        public int myGender;

        public int called = 0;

        public bool isMyOutTurn = true;

        /// <summary>
        /// 桌面顶牌列表
        /// </summary>
        public List<int> topcards = new List<int>();

        public bool isNewRound = false;

        /// <summary>
        /// 自己的身份
        /// </summary>
        public int myIdentity;

        /// <summary>
        /// 身份列表
        /// </summary>
        public List<string> identityList = new List<string>() { "", "明地主", "暗地主", "农民" };

        /// <summary>
        /// 亮身份的时间
        /// </summary>
        public int brightIdentutyTime = 0;

        /// <summary>
        /// 服务器下发的选中牌数组
        /// </summary>
        public List<int> selectCards = new List<int>();


        public List<int> selectGetCards = new List<int>();

        /// <summary>
        /// 桌子准备服务器数据
        /// </summary>
        public TableCallGameReady gameReady;

        /// <summary>
        /// 打过的牌的数组
        /// </summary>
        public List<List<int>> discardCard = new List<List<int>>();

        /// <summary>
        /// 服务器下发的能抓牌数量
        /// </summary>
        public int canCatchCardsServer;

        /// <summary>
        /// 不出是否隐用 1隐用 0不隐用
        /// </summary>
        public int autoPass;

        /// <summary>
        /// 最近的炸弹倍率
        /// </summary>
        public int upStairsMulti;

        /// <summary>
        /// 炸弹提示
        /// </summary>
        public string upStairsTip;

        public bool canShowDesignationAni = true;

        /// <summary>
        /// 房间信息
        /// </summary>
        public TableInfo tableInfo;

        /// <summary>
        /// 一个临时的桌位对象
        /// </summary>
        public TableSeat showSeatInfo;

        /// <summary>
        /// 桌位信息词典
        /// </summary>
        public Dictionary<int, TableSeat> tableseatDict;

        /// <summary>
        /// 出牌等消息回调队列
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();

        /// <summary>
        /// 自己的加倍信息
        /// </summary>
        public JiabeiInfo myJiabeiInfo;

        /// <summary>
        /// 结算数据
        /// </summary>
        public TableCallGameWin gameWinData;

        /// <summary>
        /// 桌面顶牌的牌型
        /// </summary>
        public int topCardTypeId;

        /// <summary>
        /// 桌面顶牌的牌点
        /// </summary>
        public int topCardPoint;

        /// <summary>
        /// 桌面顶牌的炸弹类型
        /// </summary>
        public int topBombTypeId;

        /// <summary>
        /// 破产信息
        /// </summary>
        public XLBankruptInfo bankruptInfo;

        public TableCallTrickSettle tableTrickSettle;

        public TableCallBombSettle tableBombSettle;

        /// <summary>
        /// 是否已注册消息
        /// </summary>
        bool isregmsg;

        /// <summary>
        /// 进桌成功
        /// </summary>
        public bool inGame;

        public bool inTable;

        public bool inQuene;
        public int innerTable = 0;

        /// <summary>
        /// 加倍卡
        /// </summary>
        public bool hasSuperJiabei;

        /// <summary>
        /// 玩家游戏胜利
        /// </summary>
        public bool isPlayrGameWin;

        /// <summary>
        /// 玩家是否是托管 
        /// </summary>
        public bool isTuoGuan;

        /// <summary>
        /// 座位id
        /// </summary>

        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;
        public int oppositeSeatId;

        public int dizhuSeatId;

        public int anDizhuSeatId;

        public int dizhuCardNum;

        public int ccrc;
        public List<List<int>> tips;
        public bool canJiabei = false;


        /// <summary>
        /// 王癞牌
        /// </summary>
        public int wildCard = -1;

        /// <summary>
        /// 所有的王癞牌，包括两张癞子牌之外，所有点数为癞子Rank的牌
        /// </summary>
        public HashSet<int> allWildSet = new HashSet<int>();

        /// <summary>
        /// The first entry is the ST_RENSHU constant, so the list holds 21, 22 and 23, and changing
        /// ST_RENSHU changes this list too.
        /// </summary>
        public List<int> duobaoCards = new List<int>() { ST_RENSHU, 22, 23 };

        ///<summary>
        ///最终的玩家输赢的筹码数据下发 表示扣除的税
        ///</summary>
        public List<long> finalWinLoseChip = new List<long>();

        /// <summary>
        /// The multiplier fields below all start at 1, the neutral value for multiplication.
        /// </summary>
        public long multi = 1;

        public int jiabeiMulti = 1;

        public int mySeatJiabei = 1;

        public int leftSeatJiabei = 1;

        public int rightSeatJiabei = 1;

        public int oppositeSeatJiabei = 1;

        public bool selfIsWin = false;

        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;

        public TableBuyCoin tableBuyCoinInfo;

        public bool isBankrupt = false;

        public bool isBankruptNewRound = false;
        public int curRoomId = 0;
        public string curMixId = "";
        public const string GDY_XL_GUIDE = "gdy_xl_guide";

        public List<string[]> scoreString = new List<string[]>();
        public string currentCoin = "0";
        /// <summary>
        /// Replaces the record list instead of clearing it, so a reference taken earlier keeps the
        /// old rows. The event then lets listeners redraw the now empty record.
        /// </summary>
        public void ResetInfo()
        {
            scoreString = new List<string[]>();
            currentCoin = "0";
            EventCenter.Instance.SendEvent(UIEventType.GDY_UPDATE_RECORD);
        }

        /// <summary>
        /// Drops both stored sniper results so a previous match's outcome is not shown after
        /// entering a new queue.
        /// </summary>
        public void ClearSniperResult(){
            SniperAnchorMgr.Instance.matchResult = null;
            SniperAnchorMgr.Instance.sniperTableResult = null;
        }

        public void RegisterMsg(Action openCallback = null)
        {
            // Without this guard a second call would register every handler again.
            if (isregmsg)
                return;
            isregmsg = true;
            QMsgService.Instance.RegisterMsg("table_info",RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call",RecvMsg_TableCall_Handler);
            QMsgService.Instance.RegisterMsg("room",ProcessMsg_Room);
            QMsgService.Instance.RegisterMsg("table",ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu",ProcessMsg_DiZhu);
            // In guide mode the guide window opens and the method returns early, so the normal
            // table window is not opened and openCallback is never invoked.
            if (GuideManager.Instance.isGuide && !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY_XL>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUITableGDY_XL>(null, null); //新手引导打开正式牌桌的UI
                return;
            }
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>())
            {
                // The window's open callback argument is ignored; a null openCallback is tolerated
                // through the null-conditional call.
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGDY_XL>(_ => openCallback?.Invoke(), null); //一般情况下打开普通AI和正常对战逻辑的UI
            }
        }

        public void UNRegisterMsg()
        {
            if (!isregmsg)
                return;
            isregmsg = false;
            // Unregistering passes the same method groups used for registration, so the delegates
            // compare equal and the matching handlers are removed.
            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }
        #region Respond
        /// <summary>
        /// Both table handlers only queue the package, which keeps the arrival order of table
        /// messages for later processing.
        /// </summary>
        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }


        void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        #endregion

        /// <summary>
        /// Returns 0 when the record list is null instead of throwing.
        /// </summary>
        public int scoreRecordsLength => scoreString == null ? 0 : scoreString.Count;

        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            // registerObj must be a RoomCmdPackage; otherwise the cast yields null and reading
            // result throws.
            RoomCmdResult res = (netpackage.registerObj as RoomCmdPackage).result;
            // The room ids are recorded for every room message, whatever its action or game type,
            // before the filter below.
            curRoomId = res.roomId;
            curMixId = res.mixId;
            RoomMgr.Instance.SetCurRoomInfo(res.roomId, res.mixId);
            // Only queue entry into a room of this game type is acted on. The package is also
            // queued, the queue flag is set, and both anchor managers receive the same result.
            if (res.action.Equals("enter_room_queue")&&RoomMgr.Instance.isGanDengYan_XLRoom(res.roomId))
            {
                ClearSniperResult();
                actionList.Enqueue(netpackage);
                inQuene = true;
                DefendingAnchorMgr.Instance._supeiResult = res;
                SniperAnchorMgr.Instance.supeiResult     = res;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_IN_SUPEI, res.enableBaseCardItem);
            }
        }


        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            TableCmdResult res = (netpackage.registerObj as TableCmdPackage).result;
            string tip = null;
            switch (res.action)
            {
                case "buySuperJiabei":
                    // A zero errCode gives the fixed success text. Otherwise the server's message
                    // is used, and the null check skips the tip when errMsg is null.
                    if (res.errCode == 0)
                    {
                        tip = "已自动使用超级加倍";
                    }
                    else
                    {
                        tip = res.errMsg;
                    }
                    if (tip != null)
                    {
                        GameCommon.ShowTips(tip);
                    }
                    break;
                case "check_user_online":
                    // Relies on tableInfo having been set earlier, since its room and table ids
                    // are read directly.
                    RoomMgr.Instance.SendReviveCheckMsg(tableInfo.roomId, tableInfo.tableId);
                    break;
                default:
                    break;
            }
        }

        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "getScoreboardTablePluginInfo":
                    // Each case stores the typed result, then raises an event so the UI reads the
                    // stored field.
                    tableGetScoreboardTablePluginInfo = (netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO);
                    break;
                case "table_pay_notify":
                    tableBuyCoinInfo = (netpackage.registerObj as TableGetScorePackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY);
                    break;
                default:
                    break;
            }
        }

        private static string GenderToString(int playerGender)
        {
            // Only the value 1 maps to female; 0 and every other value map to male.
            return playerGender == 1 ? "female" : "male";
        }

        /// <summary>
        /// Builds a voice clip name from the count and gender. For example, nXing 7 with gender 1
        /// gives "table_voice_female_dbz_6". Counts outside 5 to 10 return an empty string.
        /// </summary>
        public string GetXingZhaVoiceName(int nXing, int playerGender)
        {
            switch (nXing)
            {
                case 5: return "table_voice_" + GenderToString(playerGender) + "_dbz_3";
                case 6: return "table_voice_" + GenderToString(playerGender) + "_dbz_5";
                case 7: return "table_voice_" + GenderToString(playerGender) + "_dbz_6";
                case 8: return "table_voice_" + GenderToString(playerGender) + "_dbz_10";
                case 9: return "table_voice_" + GenderToString(playerGender) + "_gd_bomb9";
                case 10: return "table_voice_" + GenderToString(playerGender) + "_gd_bomb10";
                default:
                    return "";
            }
        }

        public void StartNewGame()
        {
            EventCenter.Instance.SendEvent(1311);
        }

        public void StartGame(bool mingpai = false)
        {
            // Uses the room and mix ids currently held by RoomMgr rather than this class's own
            // curRoomId and curMixId.
            StartGame(RoomMgr.Instance.curRoomId, RoomMgr.Instance.curMixId, mingpai);
        }

        public void StartGame(int roomId, string mixId, bool mingpai = false)
        {
            // Large ids are shortened by integer division, for example 12345678 becomes 1234.
            if (roomId > 10000000)
            {
                roomId = roomId / 10000;
            }
            // An id that is zero or not of this game falls back to the ids saved from the last
            // room message. The mix id is replaced too, and the same shortening is applied.
            if (roomId == 0 || !RoomMgr.Instance.isGanDengYan_XLRoom(roomId))
            {
                roomId = curRoomId;
                mixId = curMixId;
                if (roomId > 10000000)
                {
                    roomId = roomId / 10000;
                }
            }

            // The second check catches a fallback that is still invalid, logging the error and
            // sending nothing.
            if (roomId == 0 || !RoomMgr.Instance.isGanDengYan_XLRoom(roomId))
            {
                QDebug.LogError("炸红眼 房间信息不正确！roomId ： " + roomId);
                return;
            }
            // The short id is stored as the current room before it is converted with ToBigRoomId,
            // which is then used for the session lookup and the request.
            RoomMgr.Instance.SetCurRoomInfo(roomId, mixId);
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            Sessions session = RoomMgr.Instance.GetSessionsFromRoomId(roomId);
            // The request body is taken from a base package for the quick start action and filled
            // in place, with the play mode coming from the session of the big room id.
            var vo = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo;
            vo.playMode = session.playMode;
            vo.segment = 10;//斗地主segment = 10
            vo.roomId = roomId;
            vo.mixId = mixId;
            vo.mingpaistart = mingpai;
            // innerTable is sent unchanged, so its value at call time goes into the request.
            vo.innerTable = innerTable;
            RoomMgr.Instance.SendReqCheckPOSAni(vo, "normal");
            CardPlayerMgr.Instance.cardPlayerRecorderAutoShow = true;
            UserTitleMgr.Instance.SendReqUserTitle();

            // The table window is opened only if it is not already active, so repeated starts
            // reuse the open window.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGDY_XL>(null, null);
            }
        }

        /// <summary>
        /// Maps seat ids to view positions: self 1001, left 1002, right 1003, opposite 1004, and -1
        /// for no match. Left is tested first, so while the seat fields still share their default
        /// 0, seatId 0 returns 1002.
        /// </summary>
        public int SeatIdToIntSeatPosition(int seatId)
        {
            if (seatId == leftSeatId)
            {
                return 1002;
            }
            else if (seatId == rightSeatId)
            {
                return 1003;
            }
            else if (seatId == oppositeSeatId)
            {
                return 1004;
            }
            else if (seatId == mySeatId)
            {
                return 1001;
            }
            return -1;
        }

        public bool CheckIsWin(int seatId)
        {
            // Seat ids are 1-based, so seat 3 reads identity[2]; a value of 1 counts as a win.
            return gameWinData.identity[seatId - 1] == 1;
        }

        public bool CheckSettleIsWin(int seatId, List<List<object>> listSeat)
        {
            // Reads column 3 of row seatId-1 as a long; only a positive value is a win, so 0
            // counts as a loss.
            return Convert.ToInt64(listSeat[seatId - 1][3]) > 0;
        }

        public void PlayGameWinGoldFly()
        {
            // Both dictionaries are keyed by view position, 1001 to 1004, matching
            // SeatIdToIntSeatPosition.
            Dictionary<int, bool> wins = new Dictionary<int, bool>();
            Dictionary<int, long> chips = new Dictionary<int, long>();

            // Settled seats that match none of the four seat ids are skipped. A seat is marked as
            // winning only when it equals winSeatId, so at most one position gets true.
            for (int i = 0; i < gameWinData.settleSeatIds.Count; i++)
            {
                if (gameWinData.settleSeatIds[i] == mySeatId)
                {
                    wins[1001] = gameWinData.settleSeatIds[i]== gameWinData.winSeatId;
                    chips[1001] = GetChangeChipBySeatId(mySeatId);
                }
                else if (gameWinData.settleSeatIds[i] == leftSeatId)
                {
                    wins[1002] = gameWinData.settleSeatIds[i] == gameWinData.winSeatId;
                    chips[1002] = GetChangeChipBySeatId(leftSeatId);
                }
                else if (gameWinData.settleSeatIds[i] == rightSeatId)
                {
                    wins[1003] = gameWinData.settleSeatIds[i] == gameWinData.winSeatId;
                    chips[1003] = GetChangeChipBySeatId(rightSeatId);
                }
                else if (gameWinData.settleSeatIds[i] == oppositeSeatId)
                {
                    wins[1004] = gameWinData.settleSeatIds[i] == gameWinData.winSeatId;
                    chips[1004] = GetChangeChipBySeatId(oppositeSeatId);
                }
        
            }
            GDYTableFxCtrl_XL.Instance.PlayFxGoldFly(wins, chips);
        }

        /// <summary>
        /// Seats 1 to 4 read element 0 of their own seat list; any other id returns 0.
        /// </summary>
        public long GetChangeChipBySeatId(int seatId)
        {
            long changeChip = 0;
            switch (seatId)
            {
                case 1:
                    changeChip = Convert.ToInt64(gameWinData.seat1[0]);
                    break;
                case 2:
                    changeChip = Convert.ToInt64(gameWinData.seat2[0]);
                    break;
                case 3:
                    changeChip = Convert.ToInt64(gameWinData.seat3[0]);
                    break;
                case 4:
                    changeChip = Convert.ToInt64(gameWinData.seat4[0]);
                    break;
            }
            return changeChip;
        }
    }
}
