/*
 * Keeps the per-table state for one card-table match mode and routes its server messages.
 * RegisterMsg subscribes handlers to five message names: "table_info" and "table_call" messages,
 * plus "room" queue-entry messages for rooms that isJDRoom accepts, are only queued in actionList
 * for later processing. "table" and "dizhu" results are handled on arrival by showing tips or
 * storing data and raising EventCenter events. StartGame validates the room and sends a quick
 * start request, and PlayGameWinGoldFly uses the seat ids and gameWinData set beforehand to map
 * each result onto a screen position.
 */
using System.Collections;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using DDZ.UI;
using DDZ.Table;

namespace DDZ
{
    //*0：idle,
    //*15：抢地主,
    //*18：加倍
    //*20：准备游戏,
    //*30：游戏中,
    //*99:等待看牌开始
    public class FansMatchJDManager : MonoSingleton<FansMatchJDManager>
    {

        public List<int> topcards = new List<int>();
        public int curTopState;

        /// <summary>
        /// Sent as the segment of every quick start request built in StartGame.
        /// </summary>
        public const int TABLE_STATE_IDLE = 10;

        public const int TABLE_STATE_USER_DIZHU = 15;
        public const int TABLE_STATE_USER_JIABEI = 18;

        public const int TABLE_STATE_PLAYING = 20;
        public const int TABLE_STATE_WAITING_START = 99;
        public const int TABLE_STATE_FINAL = 199;

        /// <summary>
        /// Minus one lies outside every other state value declared here, so it marks no state at
        /// all.
        /// </summary>
        public const int ST_NULL = -1; //没啥状态
        public const int ST_IDLE = 0;
        public const int ST_CALL = 15; //抢地主
        public const int ST_JIABEI = 18; //加倍
        public const int ST_READY = 20; // 准备
        public const int ST_PLAYING = 30; //游戏中
        public const int ST_FINAL = 199;

        public bool callModeGrab;

        public int leftGender;
        public int rightGender;
        public int myGender;

        public int called;
        public bool isMyOutTurn;
        public bool isNewRound;

        /// <summary>
        /// Guards RegisterMsg so repeated calls do not subscribe the same handlers twice;
        /// UNRegisterMsg clears it.
        /// </summary>
        bool isregmsg;

        public int canCatchCardsServer;

        public TableInfo tableInfo;

        public TableCallGameReady gameReady;

        public TableSeat showSeatInfo;
        public Dictionary<int, TableSeat> tableseatDict;

        public JiabeiInfo myJiabeiInfo;

        public TableCallGameWin gameWinData;

        public bool canShowDesignationAni = true;

        public GameFinishGaSendInfo gameFinishGaInfo;

        public int topCardTypeId;

        public int topBombTypeId;

        /// <summary>
        /// Separate flag for the room handler, so RegisterRoomMsg can also be called on its own
        /// without double subscription.
        /// </summary>
        bool isRegistRoom;

        public bool inGame;
        public bool inTable; //是否已经进入牌桌
        public bool inQuene; //是否已经进入了排队状态

        /// <summary>
        /// Copied unchanged into each quick start request.
        /// </summary>
        public int innerTable;

        public bool isGoLaiziPlayMode { get; set; }

        public bool hasSuperJiabei;

        /// <summary>
        /// Holds raw messages in arrival order; nothing here dequeues them, the handlers only
        /// enqueue.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();

        /// <summary>
        /// Seat ids are compared in SeatIdToIntSeatPosition and PlayGameWinGoldFly to pick the
        /// left, right or bottom screen position, so they must be set before a result is shown.
        /// </summary>
        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;
        public int dizhuSeatId;

        public int ccrc;

        public List<List<int>> tips;

        public bool calledGrab;

        public bool canJiabei;

        public int multi;

        public int jiabeiMulti = 1;

        public int mySeatJiabei = 1;
        public int leftSeatJiabei = 1;
        public int rightSeatJiabei = 1;

        public int showSpecialBgMusicThreshold = 2;

        public bool selfIsWin;

        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;

        public bool isMatch_Score = true;

        public TableBuyCoin tableBuyCoinInfo;
        public VideoRankData videoRankData;

        /// <summary>
        /// Set by StartGame and sent as the request's playMode.
        /// </summary>
        public string GaPlayMode;

        /// <summary>
        /// Session looked up by the converted big room id in StartGame.
        /// </summary>
        public Sessions session;

        /// <summary>
        /// Registering also opens the table window when it is not already active, so calling this
        /// both subscribes and shows the table.
        /// </summary>
        public void RegisterMsg()
        {
            if (isregmsg) return;
            isregmsg = true;

            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            // Goes through RegisterRoomMsg so its own flag prevents a second room subscription if
            // it was already registered.
            RegisterRoomMsg();
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);
            if (!DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                DDZUIMgr.Instance.OpenWindow<UITableJD_FansMatch>();
            }
        }

        public void RegisterRoomMsg()
        {
            if (isRegistRoom) return;
            isRegistRoom = true;
            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
        }

        /// <summary>
        /// Returns early unless RegisterMsg's flag is set; otherwise clears both flags so a later
        /// RegisterMsg subscribes every handler again.
        /// </summary>
        public void UNRegisterMsg()
        {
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
        /// Only queues the message in actionList; it is not interpreted here.
        /// </summary>
        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            // Drops messages with no package or no registered object before any field is read.
            if (netpackage == null || netpackage.registerObj == null) return;
            RoomCmdPackage cmdBody = netpackage.registerObj as RoomCmdPackage;
            if (cmdBody == null) return;
            RoomCmdResult cmdResult = cmdBody.result;

            // Current room info is updated for every valid room message, even when the action is
            // not a queue entry.
            RoomMgr.Instance.SetCurRoomInfo(cmdResult.roomId, cmdResult.mixId);
            // Only an "enter_room_queue" action for a room that isJDRoom accepts is queued and
            // marks the player as queued.
            if (cmdResult.action.Equals("enter_room_queue")
                                            && RoomMgr.Instance.isJDRoom(cmdResult.roomId))
            {
                actionList.Enqueue(netpackage);
                inQuene = true;

                // Forwards the result's enableBaseCardItem value with the event.
                EventCenter.Instance.SendEvent(EventCode.CHECK_IS_START_HIDEPLAYER, cmdResult.enableBaseCardItem);


            }
        }

        /// <summary>
        /// Handles only the two purchase actions below; any other action falls through the switch
        /// and is ignored.
        /// </summary>
        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            TableCmdPackage cmd = (netpackage.registerObj as TableCmdPackage);
            TableCmdResult cmdResult = cmd.result;

            string returnTxt = null;

            switch (cmdResult.action)
            {
                case "buySuperJiabei":
                    {
                        // An errCode of 0 means success and shows a fixed tip; any other code
                        // shows the server's errMsg, and a null errMsg shows nothing.
                        if (cmdResult.errCode == 0)
                        {
                            returnTxt = "已自动使用超级加倍";
                        }
                        else
                        {
                            returnTxt = cmdResult.errMsg;
                        }
                        if (returnTxt != null)
                        {
                            GameCommon.ShowTips(returnTxt);
                        }
                        break;
                    }
                case "buyBaseCardItem":
                    {
                        if (cmdResult.errCode == 0)
                        {
                            returnTxt = "已自动使用看底牌";
                            // On success the base-card description and multiplier are forwarded in
                            // an event before the tip is shown.
                            var bcp = new ShowBaseCardParam();
                            bcp.bcdesc = cmdResult.bcdesc;
                            bcp.bcmulti = cmdResult.bcmulti;
                            EventCenter.Instance.SendEvent(EventCode.SHOW_BASE_CARDS, bcp);
                        }
                        else
                        {
                            returnTxt = cmdResult.errMsg;
                        }
                        if (returnTxt != null)
                        {
                            GameCommon.ShowTips(returnTxt);
                        }
                        break;
                    }
			}
		}

		/// <summary>
		/// Dispatches on ActionName; each case stores the typed result in a field and raises an
		/// event for listeners to read that field.
		/// </summary>
		public void ProcessMsg_DiZhu(TMsgBody netpackage)
		{
			string actionName = netpackage.ActionName;
			switch (actionName)
			{
				case "getScoreboardTablePluginInfo":
					tableGetScoreboardTablePluginInfo = (netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage).result;
					EventCenter.Instance.SendEvent(EventCode.UPDATE_SCOREBOARD_DATA);
					break;
				case "table_pay_notify":
					tableBuyCoinInfo = (netpackage.registerObj as TableGetScorePackage).result;
					EventCenter.Instance.SendEvent(EventCode.UPDATE_JIANBI_DATA);
					break;
				case "bonusMatchRanks":
					videoRankData = (netpackage.registerObj as VideoRankInfoPackage).result;
					EventCenter.Instance.SendEvent(EventCode.VIDEO_RANK_REPLAT_DATA);
					break;
				// Fills videoRankData only when nothing is stored yet, so an earlier
				// bonusMatchRanks result is never overwritten, while bonusMatchRanks itself always
				// overwrites.
				case "systemCupMatchRanks":
					if (videoRankData == null)
					{
						videoRankData = (netpackage.registerObj as VideoRankInfoPackage).result;
						EventCenter.Instance.SendEvent(EventCode.VIDEO_RANK_REPLAT_DATA);
					}
					break;
			}
		}

		/// <summary>
		/// Uses the room and mix id currently held by RoomMgr.
		/// </summary>
		public void StartGame(bool mingpai = false)
        {
            StartGame(RoomMgr.Instance.curRoomId, RoomMgr.Instance.curMixId, mingpai);
        }

        public void StartGame(int roomId, string mixId, bool mingpai = false)
        {
            // Long ids are cut down by integer division, e.g. 12345678 becomes 1234, so the check
            // below tests the shorter id.
            if (roomId > 10000000)
            {
                roomId = roomId / 10000;
            }
            // A zero or rejected room id is logged and the method returns before anything is sent
            // or opened.
            if (roomId == 0 || !RoomMgr.Instance.isJDRoom(roomId))
            {
                Debug.Log("<color=red>经典/不洗牌/疯狂炸弹 房间信息不正确！roomId ： </color>" + roomId.ToString());
                return;
            }

            // The current room is recorded with the shortened id, before the conversion below.
            RoomMgr.Instance.SetCurRoomInfo(roomId, mixId);

            // Session and play mode are looked up with the converted big room id, which is also
            // the id sent.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            this.session = RoomMgr.Instance.GetSessionsFromRoomId(roomId);
            // When isGoLaiziPlayMode holds, "combo_bomb_laizi" replaces the session's play mode.
            GaPlayMode = RoomMgr.Instance.isGoLaiziPlayMode(roomId) ? "combo_bomb_laizi" : session.playMode;
            // Takes the params object of a fresh "quick_start" base package and fills it field by
            // field.
            QuickStartVo param = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start").@params as QuickStartVo;
            param.playMode = GaPlayMode;
            param.segment = TABLE_STATE_IDLE;
            param.roomId = roomId;
            param.mixId = mixId;
            param.mingpaistart = mingpai;
            param.innerTable = innerTable;
            RoomMgr.Instance.SendReqCheckPOSAni(param);
            
            // Requests user titles and opens the table window if it is not already active, as
            // RegisterMsg does.
            UserTitleMgr.Instance.SendReqUserTitle();
            if (!DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                DDZUIMgr.Instance.OpenWindow<UITableJD_FansMatch>();
            }
        }

        /// <summary>
        /// Checks left, then right, then own seat, so if ids coincide the earlier match wins; any
        /// unknown seat yields -1.
        /// </summary>
        public int SeatIdToIntSeatPosition(int seatId)
        {
            if (seatId == leftSeatId)
            {
                return FansMatchJDPlayerActionPosition.LEFT;
            }
            else if (seatId == rightSeatId)
            {
                return FansMatchJDPlayerActionPosition.RIGHT;
            }
            else if (seatId == mySeatId)
            {
                return FansMatchJDPlayerActionPosition.BOTTOM;
            }
            return -1;
        }

        /// <summary>
        /// When dizhuwin is 1 only the landlord's position is marked a winner, otherwise the other
        /// two are. Example: left is landlord and dizhuwin is 0, so bottom and right are true and
        /// selfIsWin becomes true. If dizhuSeatId matches no seat, the dictionary stays empty and
        /// selfIsWin keeps its old value.
        /// </summary>
        public void PlayGameWinGoldFly()
        {
            Dictionary<int, bool> isWinDic = new Dictionary<int, bool>();

            if (gameWinData.dizhuwin == 1) //地主赢了
            {
                if (mySeatId == dizhuSeatId)
                {
                    isWinDic[FansMatchJDPlayerActionPosition.BOTTOM] = true;
                    isWinDic[FansMatchJDPlayerActionPosition.LEFT] = false;
                    isWinDic[FansMatchJDPlayerActionPosition.RIGHT] = false;
                    selfIsWin = true;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    isWinDic[FansMatchJDPlayerActionPosition.BOTTOM] = false;
                    isWinDic[FansMatchJDPlayerActionPosition.LEFT] = true;
                    isWinDic[FansMatchJDPlayerActionPosition.RIGHT] = false;
                    selfIsWin = false;
                }
                else if (rightSeatId == dizhuSeatId)
                {
                    isWinDic[FansMatchJDPlayerActionPosition.BOTTOM] = false;
                    isWinDic[FansMatchJDPlayerActionPosition.LEFT] = false;
                    isWinDic[FansMatchJDPlayerActionPosition.RIGHT] = true;
                    selfIsWin = false;
                }
            }
            else
            {
                if (mySeatId == dizhuSeatId)
                {
                    isWinDic[FansMatchJDPlayerActionPosition.BOTTOM] = false;
                    isWinDic[FansMatchJDPlayerActionPosition.LEFT] = true;
                    isWinDic[FansMatchJDPlayerActionPosition.RIGHT] = true;
                    selfIsWin = false;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    isWinDic[FansMatchJDPlayerActionPosition.BOTTOM] = true;
                    isWinDic[FansMatchJDPlayerActionPosition.LEFT] = false;
                    isWinDic[FansMatchJDPlayerActionPosition.RIGHT] = true;
                    selfIsWin = true;
                }
                else if (rightSeatId == dizhuSeatId)
                {
                    isWinDic[FansMatchJDPlayerActionPosition.BOTTOM] = true;
                    isWinDic[FansMatchJDPlayerActionPosition.LEFT] = true;
                    isWinDic[FansMatchJDPlayerActionPosition.RIGHT] = false;
                    selfIsWin = true;
                }
            }

            // Each position's chip change is read by its seat id from gameWinData.
            Dictionary<int, long> chageNumDic = new Dictionary<int, long>();
            chageNumDic[FansMatchJDPlayerActionPosition.BOTTOM] = GetChangeChipBySeatId(mySeatId);
            chageNumDic[FansMatchJDPlayerActionPosition.LEFT] = GetChangeChipBySeatId(leftSeatId);
            chageNumDic[FansMatchJDPlayerActionPosition.RIGHT] = GetChangeChipBySeatId(rightSeatId);

            // Passes both position-keyed dictionaries to the table effects controller to play the
            // coin animation.
            FansMatchJDTableFxCtrl.Instance.PlayFxGoldFly(isWinDic, chageNumDic);
        }

        /// <summary>
        /// Reads the first element of the seat's array in gameWinData and converts it to long; seat
        /// ids other than 1 to 4 give 0.
        /// </summary>
        public long GetChangeChipBySeatId(int seatId)
        {
            long changechip = 0;
            switch (seatId)
            {
                case 1:
                    changechip = System.Convert.ToInt64(gameWinData.seat1[0]);
                    break;
                case 2:
                    changechip = System.Convert.ToInt64(gameWinData.seat2[0]);
                    break;
                case 3:
                    changechip = System.Convert.ToInt64(gameWinData.seat3[0]);
                    break;
                case 4:
                    changechip = System.Convert.ToInt64(gameWinData.seat4[0]);
                    break;
            }
            return changechip;
        }
    }
}
