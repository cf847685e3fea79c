/*
 * Holds the client-side state of a WuWangZha card table as one MonoSingleton and connects it to
 * the message service. RegisterMsg subscribes handlers for the table_info, table_call, room, table
 * and dizhu channels and opens the table window, and UNRegisterMsg removes them. table_info and
 * table_call packets, and room queue-entry packets, are only queued in actionList in arrival
 * order. table and dizhu packets are acted on at once, by showing tips, storing results and firing
 * EventCenter events. StartGame checks a room id and sends quick_start, and the end-of-game
 * helpers map server seat ids and gameWinData onto the 1001/1002/1003 positions used by the
 * gold-fly effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
    public class WuWangZhaManager : MonoSingleton<WuWangZhaManager>
    {
        #region  状态机参数
        public int curTopState;
        /// <summary>
        /// TABLE_STATE_IDLE is the segment value that StartGame puts in the quick_start request.
        /// </summary>
        public const int TABLE_STATE_IDLE = 10;
        public const int TABLE_STATE_USER_DIZHU = 15;
        public const int TABLE_STATE_USER_JIABEI = 18;
        public const int TABLE_STATE_PLAYING = 20;
        public const int TABLE_STATE_WAITING_START = 99;
        public const int TABLE_STATE_FINAL = 199;

        public const int ST_NULL = -1;
        public const int ST_IDLE = 0;
        public const int ST_CALL = 15;
        public const int ST_JIABEI = 18;
        public const int ST_READY = 20;
        public const int ST_PLAYING = 30;
        public const int ST_FINAL = 199;
        #endregion

        public List<int> topcards = new List<int>(); //当前local玩家手牌

        #region 表格信息
        public bool callModeGrab = false;
        public bool calledGrab = false;

        public int leftGender;
        public int rightGender;
        public int myGender;

        public int called;

        public bool isMyOutTurn = false;

        public bool isNewRound = false;

        public int canCatchCardsServer = 0;

        public TableInfo tableInfo = null;
        public TableCallGameReady gameReady = null;

        public TableSeat showSeatInfo = null; //桌子上自己的信息
        public Dictionary<int, TableSeat> tableseatDict = null; //麻将桌所有人key用的是sign

        public bool canShowDesignationAni = true;  // 表情

        #endregion

        public JiabeiInfo myJiabeiInfo = null;
        public TableCallGameWin gameWinData = null;

        public GameFinishGaSendInfo gameFinishGaInfo = null;

        /// <summary>
        /// Filled by the two table handlers and by ProcessMsg_Room; this class only enqueues, so
        /// entries stay until they are dequeued elsewhere.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();

        public int jiabeiMulti = 1;
        public int mySeatJiabei = 1;
        public int leftSeatJiabei = 1;
        public int rightSeatJiabei = 1;

        public int topCardTypeId;
        public int topBombTypeId;

        public int showSpecialBgMusicThreshold = 2;

        /// <summary>
        /// These guards let RegisterMsg and RegisterRoomMsg be called repeatedly without adding
        /// duplicate handlers; UNRegisterMsg clears both so a later RegisterMsg subscribes again.
        /// </summary>
        bool isregmsg = false;
        bool isRegistRoom = false;

        public bool inGame = false;
        public bool inTable = false;
        public bool inQuene = false;
        public int innerTable;
        public bool hasSuperJiabei = false;
        /// <summary>
        /// 是否为哈利波特玩法
        /// </summary>
        public bool isGoLaiziPlayMode { get; set; }
        /// <summary>
        /// Server seat ids for the three players and the dizhu seat; SeatIdToIntSeatPosition and
        /// PlayGameWinGoldFly compare against them, so they must be set before either runs.
        /// </summary>
        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;
        public int dizhuSeatId;

        public int ccrc = 0;

        #region 提示icon相关

        public List<List<int>> tips = null;

        #endregion

        public bool canJiabei = false; // 是否可以加倍
        public int multi; // 已经加倍的倍数

        public bool selfIsWin = false;

        /// <summary>
        /// 服务器推送的金流数据
        /// </summary>
        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;
        public TableBuyCoin tableBuyCoinInfo;

        public VideoRankData videoRankData;//捕鱼赛 争霸赛等排名

        public DDZ.UI.Sessions session;
        public string GaPlayMode = null;

        public void RegisterMsg(Action openCallback = null)
        {
            if (isregmsg) return;
            isregmsg = true;

            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            // The room handler is added through its own guard, so it stays single even if
            // RegisterRoomMsg already ran on its own.
            RegisterRoomMsg();
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);

            // In guide mode the guide window is opened and openCallback is never invoked;
            // otherwise the callback runs only when UITableWuWangZha is newly opened, not when it
            // is already active.
            if (MonoSingleton<GuideManager>.Instance.isGuide)
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableWuWangZha>())
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUITableWuWangZha>();
            }
            else
            {
                if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableWuWangZha>(_ =>
                    {
                        openCallback?.Invoke();
                    });
                }
            }
        }

        public void RegisterRoomMsg()
        {
            if (isRegistRoom) return;
            isRegistRoom = true;
            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
        }

        public void UNRegisterMsg()
        {
            // Does nothing unless RegisterMsg has run; both guards are cleared before all five
            // handlers are removed.
            if (!isregmsg) return;
            isregmsg = false;
            isRegistRoom = false;

            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }

        /// <summary>
        /// 麻将桌子信息回调
        /// </summary>
        /// <param name="netpackage"></param>
        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            // Packets are not processed here; queuing keeps them in arrival order alongside
            // table_call and room queue packets.
            actionList.Enqueue(netpackage);
        }

        /// <summary>
        /// 玩家操作返回：呼叫操作，吃、碰、杠、胡、听等等
        /// </summary>
        /// <param name="netpackage"></param>
        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        /// <summary>
        /// room信息回调
        /// </summary>
        /// <param name="netpackage"></param>
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            // Null packets, packets without registerObj, and a registerObj that is not a
            // RoomCmdPackage are ignored.
            if (netpackage == null || netpackage.registerObj == null) return;
            RoomCmdPackage p = netpackage.registerObj as RoomCmdPackage;
            if (p == null) return;
            RoomCmdResult result = p.result;

            // 在收到消息的时候直接设置好房间信息
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(result.roomId, result.mixId);

            // Only enter_room_queue for a room that isWWZRoom accepts is acted on; the room info
            // above is set for every valid room packet, whatever its action.
            if (result.action.Equals("enter_room_queue"))
            {
                if (MonoSingleton<RoomMgr>.Instance.isWWZRoom(result.roomId))
                {
                    actionList.Enqueue(netpackage);
                    inQuene = true;
                    // The same result goes to both anchor managers, and the event carries
                    // enableBaseCardItem for the UI.
                    Singleton<SniperAnchorMgr>.Instance.supeiResult = result;
                    Singleton<DefendingAnchorMgr>.Instance._supeiResult = result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_IN_SUPEI, result.enableBaseCardItem);
                }
            }
        }

        /// <summary>
        /// table信息回调
        /// </summary>
        /// <param name="netpackage"></param>
        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            TableCmdResult result = (netpackage.registerObj as TableCmdPackage).result;

            string showText = null;
            // Actions other than buySuperJiabei and buyBaseCardItem are ignored. On success a
            // fixed tip is shown, on failure errMsg is shown, and the null check skips the tip
            // when errMsg is null.
            switch (result.action)
            {
                case "buySuperJiabei":
                    if (result.errCode == 0) //购买成功
                    {
                        showText = "已自动使用超级加倍";
                    }
                    else //出错
                    {
                        showText = result.errMsg;
                    }
                    if (showText != null)
                    {
                        GameCommon.ShowTips(showText);
                    }
                    break;
                case "buyBaseCardItem":
                    if (result.errCode == 0) //购买成功
                    {
                        showText = "已自动使用看底牌";

                        // The base card event is raised only on success, carrying bcdesc and
                        // bcmulti from the result.
                        ShowBaseCardParam p = new ShowBaseCardParam();
                        p.bcdesc = result.bcdesc;
                        p.bcmulti = result.bcmulti;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, p);
                    }
                    else //出错
                    {
                        showText = result.errMsg;
                    }
                    if (showText != null)
                    {
                        GameCommon.ShowTips(showText);
                    }
                    break;
            }
        }

        /// <summary>
        /// dizhu信息回调
        /// </summary>
        /// <param name="netpackage"></param>
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            // Each case casts registerObj to the package type for its action and stores the result
            // in a field before firing the matching refresh event.
            switch (netpackage.ActionName)
            {
                case "getScoreboardTablePluginInfo":
                    tableGetScoreboardTablePluginInfo = (netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO);
                    break;
                case "table_pay_notify":
                    tableBuyCoinInfo = (netpackage.registerObj as TableGetScorePackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY);
                    break;
                case "bonusMatchRanks":
                    videoRankData = (netpackage.registerObj as VideoRankInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SYSTEM_REFRASH_TABLERANK);
                    break;
                case "systemCupMatchRanks":
                    // Cup ranks are stored only while no rank data exists, so they never replace
                    // data from bonusMatchRanks, while bonusMatchRanks always overwrites.
                    if (videoRankData == null)
                    {
                        videoRankData = (netpackage.registerObj as VideoRankInfoPackage).result;
                        EventCenter.Instance.SendEvent(UIEventType.UI_SYSTEM_REFRASH_TABLERANK);
                    }
                    break;
            }
        }

        public void StartGame(bool mingpai = false)
        {
            // Reuses the room id and mix id last stored in RoomMgr, for example by ProcessMsg_Room
            // or an earlier StartGame.
            StartGame(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId, mingpai);
        }

        /// <summary>
        /// 开始匹配，发送quickstart
        /// </summary>
        public void StartGame(int roomId, string mixId, bool mingpai = false)
        {
            // Ids above 10000000 are reduced by integer division, so 12345678 becomes 1234. A zero
            // id or one that isWWZRoom rejects only logs and returns, sending nothing.
            if (roomId > 10000000) roomId = roomId / 10000;
            if (roomId == 0 || !MonoSingleton<RoomMgr>.Instance.isWWZRoom(roomId))
            {
                Debug.Log("<color=red>五王炸 房间信息不正确！roomId ： </color>" + roomId.ToString());
                return;
            }

            // RoomMgr keeps the reduced id, while the session lookup and the request use the id
            // returned by ToBigRoomId.
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId, mixId);

            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);

            session = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(roomId);
            // GaPlayMode keeps the session's playMode after the call and is also sent as the
            // request's playMode.
            GaPlayMode = session.playMode;

            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "");

            // The params object is filled after the package is created; innerTable is whatever the
            // field holds at this moment.
            QuickStartVo qvo = package.@params as QuickStartVo;
            qvo.playMode = GaPlayMode;
            qvo.segment = TABLE_STATE_IDLE;
            qvo.roomId = roomId;
            qvo.mixId = mixId;
            qvo.mingpaistart = mingpai;
            qvo.innerTable = innerTable;

            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(qvo, "normal");
            Singleton<UserTitleMgr>.Instance.SendReqUserTitle();

            // Opened only when not already active, so calling StartGame again at an open table
            // does not reopen the window.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableWuWangZha>();
            }
        }

        // 服务器pos, 转换成前端的intSeatPos
        public int SeatIdToIntSeatPosition(int seatId)
        {
            // Checks left first, then right, then self, so when ids coincide the earlier match
            // wins: with all three ids still 0, seat 0 maps to 1002. Any unmatched id returns -1.
            if (seatId == this.leftSeatId) //上家
            {
                return 1002;
            }
            else if (seatId == this.rightSeatId) //下家
            {
                return 1003;
            }
            else if (seatId == this.mySeatId) //自己
            {
                return 1001;
            }

            return -1;
        }

        public void PlayGameWinGoldFly()
        {
            Dictionary<int, bool> dicTargetIsWinnerDict = new Dictionary<int, bool>();
            // Requires gameWinData. With dizhuwin == 1 only the position holding dizhuSeatId wins;
            // otherwise the other two positions win. Example: dizhuwin 0 and dizhuSeatId equal to
            // leftSeatId marks 1001 and 1003 as winners and sets selfIsWin true. If dizhuSeatId
            // matches none of the three ids, the winner dictionary stays empty and selfIsWin keeps
            // its earlier value.
            if (gameWinData.dizhuwin == 1)
            {
                if (this.mySeatId == this.dizhuSeatId)
                {
                    dicTargetIsWinnerDict[1001] = true;
                    dicTargetIsWinnerDict[1002] = false;
                    dicTargetIsWinnerDict[1003] = false;

                    selfIsWin = true;
                }
                else if (this.leftSeatId == this.dizhuSeatId)
                {
                    dicTargetIsWinnerDict[1001] = false;
                    dicTargetIsWinnerDict[1002] = true;
                    dicTargetIsWinnerDict[1003] = false;

                    selfIsWin = false;
                }
                else if (this.rightSeatId == this.dizhuSeatId)
                {
                    dicTargetIsWinnerDict[1001] = false;
                    dicTargetIsWinnerDict[1002] = false;
                    dicTargetIsWinnerDict[1003] = true;

                    selfIsWin = false;
                }
            }
            else
            {
                if (this.mySeatId == this.dizhuSeatId)
                {
                    dicTargetIsWinnerDict[1001] = false;
                    dicTargetIsWinnerDict[1002] = true;
                    dicTargetIsWinnerDict[1003] = true;

                    selfIsWin = false;
                }
                else if (this.leftSeatId == this.dizhuSeatId)
                {
                    dicTargetIsWinnerDict[1001] = true;
                    dicTargetIsWinnerDict[1002] = false;
                    dicTargetIsWinnerDict[1003] = true;

                    selfIsWin = true;
                }
                else if (this.rightSeatId == this.dizhuSeatId)
                {
                    dicTargetIsWinnerDict[1001] = true;
                    dicTargetIsWinnerDict[1002] = true;
                    dicTargetIsWinnerDict[1003] = false;

                    selfIsWin = true;
                }
            }

            // Each position's gold change is looked up by that position's server seat id; seat ids
            // outside 1 to 4 give 0.
            Dictionary<int, long> dicTargetChangedGoldDict = new Dictionary<int, long>();
            dicTargetChangedGoldDict[1001] = GetChangeChipBySeatId(this.mySeatId);
            dicTargetChangedGoldDict[1002] = GetChangeChipBySeatId(this.leftSeatId);
            dicTargetChangedGoldDict[1003] = GetChangeChipBySeatId(this.rightSeatId);

            WuWangZhaTableFxCtrl.Instance.PlayFxGoldFly(dicTargetIsWinnerDict, dicTargetChangedGoldDict);
        }

        public long GetChangeChipBySeatId(int seatId)
        {
            long curInfoChips = 0;
            // Seat ids 1 to 4 read element 0 of the matching seatN collection of gameWinData and
            // convert it to long; any other id returns 0 without reading gameWinData.
            switch (seatId)
            {
                case 1:
                    curInfoChips = Convert.ToInt64(gameWinData.seat1[0]);
                    break;
                case 2:
                    curInfoChips = Convert.ToInt64(gameWinData.seat2[0]);
                    break;
                case 3:
                    curInfoChips = Convert.ToInt64(gameWinData.seat3[0]);
                    break;
                case 4:
                    curInfoChips = Convert.ToInt64(gameWinData.seat4[0]);
                    break;
                default:
                    break;
            }
            return curInfoChips;
        }
    }
}
