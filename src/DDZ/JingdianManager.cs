/*
 * Keeps the shared state of a classic-style card table and moves server messages into it.
 * RegisterMsg hooks handlers for several message channels and opens the table window. Table-info
 * and call messages, plus room queue entries, are only buffered in actionList in arrival order.
 * Purchase results, scoreboard and rank data are handled at once: they are stored in fields and
 * announced through EventCenter. StartGame builds and sends the quick-start request. At game end,
 * PlayGameWinGoldFly reads gameWinData and the seat ids to play the coin animation, so those
 * fields must describe the current game first.
 */
using DDZ.Table;
using DDZ.UI;
using FMODUnity;
using QFramework;
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// One instance is shared through MonoSingleton; nearly all state is public fields that callers
    /// read and write directly.
    /// </summary>
    public class JingdianManager:MonoSingleton<JingdianManager>
    {
        public int curTopState;
        /// <summary>
        /// Table segment codes; within this class only TABLE_STATE_IDLE is used, as the segment
        /// sent with the quick-start request.
        /// </summary>
        public const int TABLE_STATE_IDLE = 10;
        public const int TABLE_STATE_USER_DIZHU = 15;
        public const int TABLE_STATE_USER_JIABEI = 18;
        public const int TABLE_STATE_PLAYING = 20;
        public const int TABLE_STATE_WAITING_START = 99;
        public const int TABLE_STATE_FINAL = 199;
        
        
        /// <summary>
        /// A second set of state codes; ST_CALL, ST_JIABEI and ST_FINAL share their values with the
        /// matching table states above.
        /// </summary>
        public const int ST_NULL = -1;
        public const int ST_IDLE = 0;
        public const int ST_CALL = 15;
        public const int ST_JIABEI = 18;
        public const int ST_READY = 20;
        public const int ST_PLAYING = 30;
        public const int ST_FINAL = 199;
        
        public bool callModeGrab;
        public bool calledGrab;
        public int leftGender;
        public int rightGender;
        public int myGender;
        public int called;
        public bool isMyOutTurn;
        public bool isNewRound;
        public int canCatchCardsServer;
        public TableInfo tableInfo;
        public TableCallGameReady gameReady;
        public TableSeat showSeatInfo;
        public Dictionary<int, TableSeat> tableseatDict;
        public JiabeiInfo myJiabeiInfo;
        public TableCallGameWin gameWinData;
        public GameFinishGaSendInfo gameFinishGaInfo;

        public int topCardTypeId;
        public int topBombTypeId;
        public List<int> topcards = new List<int>();
        public bool canShowDesignationAni = true;
        private bool isregmsg;
        private bool isRegistRoom;
        public bool inGame;
        public bool inTable;
        public bool inQuene;
        public int innerTable;
        public bool hasSuperJiabei;
        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;
        public int dizhuSeatId;
        public int ccrc;
        public List<List<int>> tips;
        public bool canJiabei;
        public int multi;
        public bool selfIsWin;
        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;
        public TableBuyCoin tableBuyCoinInfo;
        public VideoRankData videoRankData;
        /// <summary>
        /// Only the table_info and table_call handlers and accepted enter_room_queue room messages
        /// add to this queue; nothing in this class dequeues it.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();
        public void RegisterMsg() {
            // The flag makes repeat calls do nothing, so handlers are never registered twice and
            // the window check below runs only on the first call.
            if (isregmsg) {
                return;
            }

            isregmsg = true;
            
            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            // The room handler has its own flag, so it can be registered earlier on its own; in
            // that case this call adds nothing.
            RegisterRoomMsg(); 
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);

            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>()) {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableJD>();
            }
        }
        
        public void RegisterRoomMsg() {
            if (isRegistRoom) {
                return;
            }

            isRegistRoom = true;
            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
        }
        
        public void UNRegisterMsg() {
            // This returns early if only RegisterRoomMsg was called, so in that case the room
            // handler stays registered. Otherwise both flags are cleared together and all five
            // channels are removed.
            if (!isregmsg) {
                return;
            }

            isregmsg = false;
            isRegistRoom = false;
            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }
        
        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            // No parsing here; the raw message is kept for whoever drains actionList.
            actionList.Enqueue(netpackage);
        }
        
        void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }
        
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            // Every room result with a RoomCmdPackage updates the current room and mix id,
            // whatever its action; only a queue entry for a classic room does more.
            if (netpackage != null && netpackage.registerObj != null) {
                RoomCmdPackage pack = netpackage.registerObj as RoomCmdPackage;
                if (pack != null) {
                    RoomCmdResult res = pack.result;
                    MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(res.roomId, res.mixId);
                    // 入桌队列
                    if (res.action.Equals("enter_room_queue") && MonoSingleton<RoomMgr>.Instance.isJDRoom(res.roomId)) {
                        // Entering the queue queues the message and sets inQuene. It also hands
                        // the same result to both anchor managers and tells the UI whether the
                        // base-card item is enabled.
                        actionList.Enqueue(netpackage);
                        inQuene = true;
                        Singleton<SniperAnchorMgr>.Instance.supeiResult = res;
                        Singleton<DefendingAnchorMgr>.Instance._supeiResult = res;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_IN_SUPEI, res.enableBaseCardItem);
                    }
                }
            }
        }

        public void ProcessMsg_Table(TMsgBody netpackage) {
            // This assumes registerObj is a TableCmdPackage; actions other than the two cases
            // below are ignored.
            TableCmdResult res = (netpackage.registerObj as TableCmdPackage).result;
            string strErr = null;
            switch (res.action) {
            case "buySuperJiabei":
                // On success a fixed tip is shown, otherwise the server's errMsg; a failure whose
                // errMsg is null shows nothing.
                if (res.errCode == 0) {
                    strErr = "已自动使用超级加倍"; 
                }
                else {
                    strErr = res.errMsg;
                }
                if (strErr != null) {
                    DDZ.GameCommon.ShowTips(strErr);
                }

                break;
            case "buyBaseCardItem":
                if (res.errCode == 0) {
                    strErr =  "已自动使用看底牌";
                    // A successful base-card purchase also passes the base-card description and
                    // multiplier to the UI before the tip appears.
                    ShowBaseCardParam showBaseCardParam = new ShowBaseCardParam();
                    showBaseCardParam.bcdesc = res.bcdesc;
                    showBaseCardParam.bcmulti = res.bcmulti;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, showBaseCardParam);
                }
                else {
                    strErr = res.errMsg;
                }
                if (strErr != null) {
                    DDZ.GameCommon.ShowTips(strErr);
                }

                break;
            }
        }

        public void ProcessMsg_DiZhu(TMsgBody netpackage) {
            // This dispatches on ActionName. Each case stores its result in a field and raises a
            // UI event; unknown actions are ignored.
            switch (netpackage.ActionName) {
                // 0.8.2 新增返回俱乐部实时战绩玩家得分
                case "getScoreboardTablePluginInfo":
                    this.tableGetScoreboardTablePluginInfo = (netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO);
                    break;
                case "table_pay_notify":
                    this.tableBuyCoinInfo = (netpackage.registerObj as TableGetScorePackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY); 
                    break;
                // 冒险赛排名信息
                case "bonusMatchRanks":
                    this.videoRankData = (netpackage.registerObj as VideoRankInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SYSTEM_REFRASH_TABLERANK);
                    break;
                case "systemCupMatchRanks":
                    // Cup-match ranks are taken only while no rank data is held, so they never
                    // overwrite bonusMatchRanks data or earlier cup data.
                    if(videoRankData == null) {
                        this.videoRankData = (netpackage.registerObj as VideoRankInfoPackage).result;
                        EventCenter.Instance.SendEvent(UIEventType.UI_SYSTEM_REFRASH_TABLERANK);
                    }
                    break; 
            }
        }

        #region 配桌


        public void StartGame(bool mingpai = false) {
            // Starts with the room and mix id already stored in RoomMgr.
            this.StartGame(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId, mingpai);
        }

        public void StartGame(int roomId, string mixId, bool mingpai = false) {
            // Large ids are cut down by integer division, for example 12345678 / 10000 = 1234,
            // before the classic-room check.
            if(roomId > 10000000) {
                roomId = roomId / 10000;
            }
            // A zero or non-classic room only logs and returns, so no request is sent and the
            // window is not opened.
            if(roomId == 0 || !MonoSingleton<RoomMgr>.Instance.isJDRoom(roomId)) {
                Debug.Log("<color=red>经典/不洗牌/疯狂炸弹 房间信息不正确！roomId ： </color>" + roomId.ToString());
                return;
            }
            // The room is stored before the ToBigRoomId conversion, so RoomMgr keeps the checked
            // id, not the converted one.
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId, mixId);
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            session = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(roomId);
            
            // The laizi mode overrides the session's playMode, because the session alone cannot
            // tell the two modes that share a room id apart; GaPlayMode is stored for later reads.
            GaPlayMode = MonoSingleton<RoomMgr>.Instance.isGoLaiziPlayMode(roomId) ? "combo_bomb_laizi" : session.playMode;
            // The request always carries the idle segment and the current innerTable value. It is
            // sent with the "normal" argument, followed by a user-title request.
            QuickStartVo quickstart = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start").@params as QuickStartVo;
            quickstart.playMode = GaPlayMode;
            quickstart.segment = TABLE_STATE_IDLE;
            quickstart.roomId = roomId;
            quickstart.mixId = mixId;
            quickstart.mingpaistart = mingpai;
            quickstart.innerTable = innerTable;
            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(quickstart, "normal");
            Singleton<UserTitleMgr>.Instance.SendReqUserTitle();

            if(!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>()) {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableJD>();
            }
        }
        
       /// <summary> IntSsetPosition 转成对应的 JDSsetPosition </summary>
       /// <param name="seatId"> JingdianManager 里的 SeatId 的值</param>
       /// <returns>  JD15PokerPosition </returns>
       public int SeatIdToIntSeatPosition(int seatId) 
       {
           // Maps a seat id to a fixed screen position: self 1001, left 1002, right 1003, and -1
           // if none match. Left is tested first, so it wins if ids ever coincide.
           if (seatId == this.leftSeatId) {
               return 1002;
           }
           else if (seatId == this.rightSeatId) {
               return 1003;
           }
           else if (seatId == this.mySeatId) {
               return 1001;
           }
           return -1;
       }
       
       /// <summary>
       /// 播放金币飞
       /// </summary>
       public void PlayGameWinGoldFly()
       {
            // The keys are the same positions as in SeatIdToIntSeatPosition, and true marks the
            // winning side. For example, if the landlord loses while seated left, self and right
            // are true and selfIsWin becomes true. If dizhuSeatId matches no seat, the map stays
            // empty and selfIsWin keeps its old value.
            Dictionary<int, bool> flyObjState = new Dictionary<int, bool>();
            // 判断是谁赢
            if (this.gameWinData.dizhuwin == 1) {//地主赢
                if (mySeatId == dizhuSeatId) { 
                    flyObjState[1001] = true;
                    flyObjState[1002] = false;
                    flyObjState[1003] = false;
                    selfIsWin = true;
                }
                else if (leftSeatId == dizhuSeatId) {
                    flyObjState[1001] = false;
                    flyObjState[1002] = true;
                    flyObjState[1003] = false;
                    selfIsWin = false;
                }
                else if (rightSeatId == dizhuSeatId) {
                    flyObjState[1001] = false;
                    flyObjState[1002] = false;
                    flyObjState[1003] = true;
                    selfIsWin = false;
                }
            }
            else {//地主输
                if (mySeatId == dizhuSeatId) { 
                    flyObjState[1001] = false;
                    flyObjState[1002] = true;
                    flyObjState[1003] = true;
                    selfIsWin = false;
                }
                else if (leftSeatId == dizhuSeatId) {
                    flyObjState[1001] = true;
                    flyObjState[1002] = false;
                    flyObjState[1003] = true;
                    selfIsWin = true;
                }
                else if (rightSeatId == dizhuSeatId) {
                    flyObjState[1001] = true;
                    flyObjState[1002] = true;
                    flyObjState[1003] = false;
                    selfIsWin = true;
                }
            }

            // Each position's amount comes from that seat's entry in gameWinData, read by seat id.
            Dictionary<int, long> coinCounts = new Dictionary<int, long>();
            coinCounts[1001] = GetChangeChipBySeatId(mySeatId);
            coinCounts[1002] = GetChangeChipBySeatId(leftSeatId);
            coinCounts[1003] = GetChangeChipBySeatId(rightSeatId);
            JDTableFxCtrl.Instance.PlayFxGoldFly(flyObjState, coinCounts);
       }

       public long GetChangeChipBySeatId(int seatId)
       {
           long chip = 0;
           // Seat ids 1 to 4 read the first element of the matching seat array through
           // Convert.ToInt64; any other id gives 0.
           switch (seatId) {
               case 1:
                   chip = Convert.ToInt64(this.gameWinData.seat1[0]);
                   break;
               case 2:
                   chip = Convert.ToInt64(this.gameWinData.seat2[0]);
                   break;
               case 3:
                   chip = Convert.ToInt64(this.gameWinData.seat3[0]);
                   break;
               case 4:
                   chip = Convert.ToInt64(this.gameWinData.seat4[0]);
                   break;
           }

           return chip;
       }
       #endregion
       
       /// <summary> 自定义View统一用的Sessions </summary>
       public Sessions session;

       /// <summary>
       /// Sessions.playMode 只会有三个值 normal， combo， combo_bomb， 但是 95 人赖子模式和 95 人手牌模式同一个场次id，所以这里会额外加一个 GaPlayMode
       /// GaPlayMode 的值 normal， combo， combo_bomb， combo_bomb_fight95, combo_bomb_laizi
       /// </summary>
       public string GaPlayMode;
       
       // 当前是否赖子模式
       public bool isGoLaiziPlayMode { get; set; }
       
       /// <summary> 是否防作弊模式true:显示防作弊图片，false:不显示防作弊图片 </summary>
       public bool isAntiCheating;
        /// <summary>
        /// All doubling values start at 1, a multiplier that changes nothing until a seat doubles.
        /// </summary>
        public int jiabeiMulti = 1;
        public int mySeatJiabei = 1;
        public int leftSeatJiabei = 1;
        public int rightSeatJiabei = 1;
        public int showSpecialBgMusicThreshold = 2; //播放加倍胜利特效音乐门槛
    }
}
