/*
 * Holds the state of one card table for this game mode and routes its network messages.
 * RegisterMsg subscribes handlers for five message names and opens the table window, or the guide
 * window. The table_info and table_call packets, and qualifying enter_room_queue room packets, are
 * queued in actionList rather than handled here, while table and dizhu packets are acted on at
 * once. StartGame resolves a valid room id and sends a quick_start request. After a win packet is
 * stored in gameWinData, PlayGameWinGoldFly maps seat ids to the screen position codes 1001 to
 * 1004 and drives the gold-fly effect from the per-seat settlement lists.
 */
using System;
using DDZ.Table;
using UnityEngine;
using System.Collections.Generic;
using DDZ.UI;
using System.Runtime.CompilerServices;
using FMODUnity;
namespace DDZ
{
	public class TALVARIOManager : MonoSingleton<TALVARIOManager>
	{
		public int curTopState;
		public long tableScore;
		/// <summary>
		/// Table state codes. Several ST_ constants below share these values (10, 12, 15, 18, 20,
		/// 199), but ST_RENSHU is 21 while TABLE_STATE_RENSHU is 198, so the two sets cannot be
		/// swapped freely.
		/// </summary>
		public const int TABLE_STATE_IDLE = 10;//空闲状态，
        public const int TABLE_STATE_WAITING_START = 11;//等待状态
		public const int TABLE_STATE_READY	= 12;									//准备
        public const int TABLE_STATE_USER_SELECT_CARDS = 13; //用户选择牌
        public const int TABLE_STATE_USER_DISCARD_CARDS = 14; // 用户出牌
		public const int TABLE_STATE_USER_DIZHU = 15;  //用户叫地主
		public const int TABLE_STATE_USER_JIABEI = 18; //用户加倍
		public const int TABLE_STATE_PLAYING = 20;  //游戏中
		public const int TABLE_STATE_RENSHU = 198; //人数不够，进不了游戏
		public const int TABLE_STATE_FINAL = 199; // 表删除 ，结束

        /// <summary>
        /// Public fields on a MonoBehaviour are serialized by Unity, so values set in the inspector
        /// replace these initializers.
        /// </summary>
        public Vector3 OUT_CARD_SCALE = new Vector3(0.9f, 0.9f, 0.9f);
        
        public float OUT_CARD_WIDTH = 166f;
        
        public float OUT_CARD_HIGHT = 228f;
        
        public float BAG_POSITION_ADD = 4f;
        
        /// <summary>
        /// ST_NULL sits at -1, outside every other state code.
        /// </summary>
        public const int ST_NULL = -1;
        
        public const int ST_IDLE = 10;
        
        public const int ST_CALL = 15;
        
        public const int ST_JIABEI = 18;
        
        public const int ST_READY = 12;
        
        public const int ST_PLAYING = 20;
        
        public const int ST_RENSHU = 21;
        
        public const int ST_FINAL = 199;

        
        public bool callModeGrab = false; //抢地主
        
        public bool calledGrab;
        
        public int leftGender;
        
        public int rightGender;
        
        public int oppositeGender;
        
        public int myGender;
        
        public int called;

        
        public bool isMyOutTurn;

        
        public List<int> topcards = new List<int>();

        
        public bool isNewRound;
        
        public int myIdentity;

        
        /// <summary>
        /// Lookup by identity code: index 0 holds an empty string so that codes 1 to 3 index their
        /// names directly.
        /// </summary>
        public List<string> identityList = new List<string>
        {
            "",
            "明地主",
            "暗地主",
            "农民"
        };

        
        public int brightIdentutyTime;
        
        public List<int> selectCards = new List<int>();
        
        public List<int> selectGetCards = new List<int>();

        
        public TableCallGameReady gameReady;

        
        public List<List<int>> discardCard = new List<List<int>>();

        
        public int canCatchCardsServer;
        
        public int autoPass;
        
        public bool canShowDesignationAni = true;
        
        public TableInfo tableInfo;
        
        public TableSeat showSeatInfo;
        
        public Dictionary<int, TableSeat> tableseatDict;
        
        /// <summary>
        /// FIFO of received packets. The handlers in this class only enqueue, so packets keep their
        /// arrival order.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();

        
        public JiabeiInfo myJiabeiInfo;

        
        public TableCallGameWin gameWinData;

        
        public int topCardTypeId;
        
        public int topCardPoint;
        
        public int topBombTypeId;

        
        public XLBankruptInfo bankruptInfo;

        /// <summary>
        /// Swaps in an empty score list, so scoreRecordsLength reads 0 instead of going through its
        /// null branch. It then resets the coin text to "0" and tells the score panel to clear.
        /// </summary>
        public void ResetInfo()
        {
            scoreString = new List<string[]>();
            currentCoin = "0";
            EventCenter.Instance.SendEvent(TALVARIOTableEvent.ClearScorePanel);
        }

        public void ClearSniperResult()
        {
            SniperAnchorMgr.Instance.matchResult = null;
            SniperAnchorMgr.Instance.sniperTableResult = null;
        }
        
        /// <summary>
        /// The isregmsg guard makes any repeat call a no-op, including the window step, so
        /// openCallback is not invoked on a second call. During the guide, when the guide window is
        /// not open, only that window opens and openCallback is never invoked. If the guide window
        /// is already open, control falls through to the table window. openCallback runs only when
        /// the table window is newly opened.
        /// </summary>
        public void RegisterMsg(Action openCallback = null)
        {
            if (isregmsg)
            {
                return;
            }
            isregmsg = true;
            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.RegisterMsg("room", this.ProcessMsg_Room);
            QMsgService.Instance.RegisterMsg("table", this.ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", this.ProcessMsg_DiZhu);
			if (GuideManager.Instance.isGuide && !DDZUIMgr.Instance.GetWindowActive<GuideUITableTALVARIO>())
			{
                DDZUIMgr.Instance.OpenWindow<GuideUITableTALVARIO>();
                return;
			}
            if (!DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
                DDZUIMgr.Instance.OpenWindow<UITableTALVARIO>(_ => { openCallback?.Invoke(); });
        }

        /// <summary>
        /// Mirrors RegisterMsg with the same five names and handlers; the flag lets it be called
        /// when nothing is registered.
        /// </summary>
        public void UNRegisterMsg()
        {
            if (!isregmsg)
            {
                return;
            }
            isregmsg = false;
            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("room", this.ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("table", this.ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("dizhu", this.ProcessMsg_DiZhu);
        }
        
        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            //adds to the queue
            this.actionList.Enqueue(netpackage);
        }

        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            //adds to the queue
            QDebug.Log(Time.time + "==Handler==" + netpackage.ActionName);
            this.actionList.Enqueue(netpackage);
        }
        
        private bool isregmsg;

        
        public bool inGame;

        
        public bool inTable;

        
        public bool inQuene;

        
        /// <summary>
        /// Copied into every quick_start request built by StartGame.
        /// </summary>
        public int innerTable;

        
        public bool hasSuperJiabei;

        
        public int mySeatId;

        
        public int leftSeatId;

        
        public int rightSeatId;

        
        public int oppositeSeatId;

        
        public int dizhuSeatId;

        
        public int anDizhuSeatId;

        
        public int dizhuCardNum;

        
        public int ccrc;

        
        public List<List<int>> tips;

        
        public bool canJiabei;

    
        public int wildCard = -1;
        
        public HashSet<int> allWildSet = new HashSet<int>();

        

        
        public List<long> finalWinLoseChip = new List<long>();

        
        public long multi = 1L;

        
        public int jiabeiMulti = 1;

        
        public int mySeatJiabei = 1;

        
        public int leftSeatJiabei = 1;

        
        public int rightSeatJiabei = 1;

        
        public int oppositeSeatJiabei = 1;

        
        public bool selfIsWin;

        
        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;

        
        public TableBuyCoin tableBuyCoinInfo;

        
        /// <summary>
        /// Returns 0 while scoreString is still null, which is its state until ResetInfo first
        /// runs.
        /// </summary>
        public int scoreRecordsLength
        {
            get
            {
                if (this.scoreString == null)
                {
                    return 0;
                }
                return this.scoreString.Count;
            }
        }

        
        public bool isBankrupt;
        
        public bool isBankruptNewRound;
        
        public int curRoomId = 0;
        
        public string curMixId = "";

        
        /// <summary>
        /// Every room packet updates the current room and mix ids, both here and in RoomMgr. Only
        /// enter_room_queue for a room of this mode is queued. That branch also marks the player as
        /// queued, hands the same result object to both anchor managers and opens the anchor panel.
        /// Any other room action is not queued.
        /// </summary>
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            var roomPackage = (RoomCmdPackage)netpackage.registerObj;
            var result = roomPackage.result;

            curRoomId = result.roomId;
            curMixId = result.mixId;
            RoomMgr.Instance.SetCurRoomInfo(result.roomId, result.mixId);


            if (result.action.Equals("enter_room_queue") && RoomMgr.Instance.isQiwangwuersanRoom(result.roomId))
            {
                ClearSniperResult();
                actionList.Enqueue(netpackage);
                inQuene = true;
                DefendingAnchorMgr.Instance._supeiResult = result;
                SniperAnchorMgr.Instance.supeiResult = result;
                EventCenter.Instance.SendEvent(SniperAnchorEvent.OnOpenAnchorPanel, roomPackage.result.enableBaseCardItem);
            }
        }

        
        /// <summary>
        /// For buySuperJiabei, success always shows the fixed tip. On failure the server's errMsg
        /// is shown, or no tip at all if errMsg is null. check_user_online reads tableInfo, so
        /// tableInfo must already be set. Any other action is ignored.
        /// </summary>
        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            var tablePackage = (TableCmdPackage)netpackage.registerObj;
            var result = tablePackage.result;

            string tipStr = null;
            switch (result.action)
            {
                case "buySuperJiabei":
                    if (result.errCode == 0)
                    {
                        tipStr = "已自动使用超级加倍";
                    }
                    else
                    {
                        tipStr = result.errMsg;
                    }
                    if (tipStr != null)
                    {
                        GameCommon.ShowTips(tipStr);
                    }
                    break;
                case "check_user_online":
                    RoomMgr.Instance.SendReviveCheckMsg(tableInfo.roomId, tableInfo.tableId);
                    break;
            }
        }

        
        /// <summary>
        /// Each recognised action stores its typed result and then raises the matching event, so
        /// listeners can read the field when they receive it. Any other action name, or a null
        /// name, does nothing.
        /// </summary>
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            string actionName;
            if ((actionName = netpackage.ActionName) != null)
            {
                if (actionName == "getScoreboardTablePluginInfo")
                {
                    this.tableGetScoreboardTablePluginInfo = ((TableGetScoreboardTablePluginInfoPackage)netpackage.registerObj).result;
                    EventCenter.Instance.SendEvent(TALVARIOTableEvent.OnGetScoreBoardInfo);
                    return;
                }
                if (actionName == "table_pay_notify")
                {
                    this.tableBuyCoinInfo = ((TableGetScorePackage)netpackage.registerObj).result;
                    EventCenter.Instance.SendEvent(TALVARIOTableEvent.OnBuyCoinResult);
                    return;
                }
            }
        }

        /// <summary>
        /// Only the value 1 gives "female"; 0, 2 or any other value gives "male".
        /// </summary>
        private static string GenderToString(int playerGender)
        {
            if (playerGender != 1)
            {
                return "male";
            }
            return "female";
        }
        
        /// <summary>
        /// Builds a voice clip name for bomb sizes 5 to 10. For example, nXing 6 with gender 1
        /// gives "table_voice_female_dbz_5". Any other nXing returns an empty string.
        /// </summary>
        public string GetXingZhaVoiceName(int nXing, int playerGender)
        {
            switch (nXing)
            {
                case 5:
                    return "table_voice_" + GenderToString(playerGender) + "_dbz_3";
                case 6:
                    return "table_voice_" + GenderToString(playerGender) + "_dbz_5";
                case 7:
                    return "table_voice_" + GenderToString(playerGender) + "_dbz_6";
                case 8:
                    return "table_voice_" + GenderToString(playerGender) + "_dbz_10";
                case 9:
                    return "table_voice_" + GenderToString(playerGender) + "_gd_bomb9";
                case 10:
                    return "table_voice_" + GenderToString(playerGender) + "_gd_bomb10";
                default:
                    return "";
            }
        }

		public void StartNewGame()
		{
            EventCenter.Instance.SendEvent(TALVARIOTableEvent.OnStartNewGame);
        }
		
        /// <summary>
        /// Uses the room and mix ids currently held by RoomMgr.
        /// </summary>
        public void StartGame(bool mingpai = false)
        {
            StartGame(RoomMgr.Instance.curRoomId, RoomMgr.Instance.curMixId, mingpai);
        }
        
        /// <summary>
        /// Ids above 10,000,000 are reduced by integer division by 10,000, so 12345678 becomes
        /// 1234. If the result is 0 or not a room of this mode, the ids from the last room packet
        /// are used instead, after the same reduction. If they are also invalid, an error is logged
        /// and nothing is sent.
        /// </summary>
        public void StartGame(int roomId, string mixId, bool mingpai = false)
        {
            if (roomId > 10000000)
            {
                roomId /= 10000;
            }
            if (roomId == 0 || !RoomMgr.Instance.isQiwangwuersanRoom(roomId))
            {
                roomId = curRoomId;
                mixId = curMixId;
                if (roomId > 10000000)
                {
                    roomId /= 10000;
                }
            }

            if (roomId == 0 || !RoomMgr.Instance.isQiwangwuersanRoom(roomId))
            {
                QDebug.LogError("七王贴贴贴 房间信息不正确！roomId ： " + roomId);
                return;
            }

            // The reduced id is stored in RoomMgr before it is converted back with ToBigRoomId for
            // the request.
            RoomMgr.Instance.SetCurRoomInfo(roomId, mixId);
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            Sessions sessionsFromRoomId = RoomMgr.Instance.GetSessionsFromRoomId(roomId);
            // The "as" cast yields null if params is not a QuickStartVo, and the next line would
            // then throw.
            QuickStartVo quickStartVo = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo;
            quickStartVo.playMode = sessionsFromRoomId.playMode;
            quickStartVo.segment = 10;
            quickStartVo.roomId = roomId;
            quickStartVo.mixId = mixId;
            quickStartVo.mingpaistart = mingpai;
            quickStartVo.innerTable = innerTable;
            RoomMgr.Instance.SendReqCheckPOSAni(quickStartVo, "normal");
            UserTitleMgr.Instance.SendReqUserTitle();

            if (!DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
                DDZUIMgr.Instance.OpenWindow<UITableTALVARIO>();
        }

        
        /// <summary>
        /// Screen position codes: 1001 is self, 1002 left, 1003 right and 1004 opposite. These are
        /// the same keys used in PlayGameWinGoldFly. Left, right and opposite are checked before
        /// self, so the first match wins if two ids coincide. An id that matches no seat gives -1.
        /// </summary>
        public int SeatIdToIntSeatPosition(int seatId)
        {
            if (seatId == this.leftSeatId)
            {
                return 1002;
            }
            if (seatId == this.rightSeatId)
            {
                return 1003;
            }
            if (seatId == this.oppositeSeatId)
            {
                return 1004;
            }
            if (seatId == this.mySeatId)
            {
                return 1001;
            }
            return -1;
        }

        
        /// <summary>
        /// seatId is 1-based and indexes identity at seatId - 1, so seat 3 reads identity[2]. A
        /// value of 1 counts as a win.
        /// </summary>
        public bool CheckIsWin(int seatId)
        {
            return this.gameWinData.identity[seatId - 1] == 1;
        }

        /// <summary>
        /// Element 3 of the seat's settlement list must be strictly positive, so 0 counts as not
        /// winning. Seat ids outside 1 to 4 throw on the index.
        /// </summary>
        public bool CheckSettleIsWin(int seatId, List<List<object>> listSeat)
        {
            return Convert.ToInt64(listSeat[seatId - 1][3]) > 0;
        }
        
        /// <summary>
        /// The seat lists are added in order seat1 to seat4, so that index seatId - 1 in
        /// CheckSettleIsWin matches the seat. The per-position win flags come from the settlement
        /// value, while selfIsWin comes from identity, so the two can differ. Chip changes are read
        /// from element 0 of each seat list. gameWinData must be set before this runs.
        /// </summary>
        public void PlayGameWinGoldFly()
        {
            var listSeat = new List<List<object>>();
            listSeat.Add(gameWinData.seat1);
            listSeat.Add(gameWinData.seat2);
            listSeat.Add(gameWinData.seat3);
            listSeat.Add(gameWinData.seat4);

            Dictionary<int, bool> SeatWinFalg = new Dictionary<int, bool>();
            SeatWinFalg[1001] = CheckSettleIsWin(mySeatId, listSeat);
            SeatWinFalg[1002] = CheckSettleIsWin(leftSeatId, listSeat);
            SeatWinFalg[1003] = CheckSettleIsWin(rightSeatId, listSeat);
            SeatWinFalg[1004] = CheckSettleIsWin(oppositeSeatId, listSeat);
            
            selfIsWin = CheckIsWin(mySeatId);
            Dictionary<int, long> dictSeatId = new Dictionary<int, long>();
            dictSeatId[1001] = GetChangeChipBySeatId(mySeatId);
            dictSeatId[1002] = GetChangeChipBySeatId(leftSeatId);
            dictSeatId[1003] = GetChangeChipBySeatId(rightSeatId);
            dictSeatId[1004] = GetChangeChipBySeatId(oppositeSeatId);

            TALVARIOTableFxCtrl.Instance.PlayFxGoldFly(SeatWinFalg, dictSeatId);
        }

        /// <summary>
        /// A seat id outside 1 to 4 returns 0 instead of throwing. Element 0 is converted with
        /// Convert.ToInt64, so a non-numeric value throws.
        /// </summary>
        public long GetChangeChipBySeatId(int seatId)
        {
            long addchip = 0;
            switch (seatId)
            {
                case 1:
                    addchip = Convert.ToInt64(this.gameWinData.seat1[0]);
                    break;
                case 2:
                    addchip = Convert.ToInt64(this.gameWinData.seat2[0]);
                    break;
                case 3:
                    addchip = Convert.ToInt64(this.gameWinData.seat3[0]);
                    break;
                case 4:
                    addchip = Convert.ToInt64(this.gameWinData.seat4[0]);
                    break;
            }
            return addchip;
        }

        /// <summary>
        /// Null until ResetInfo runs, which is why scoreRecordsLength checks for null.
        /// </summary>
        public List<string[]> scoreString;
        public string currentCoin = "0";
    }
}
