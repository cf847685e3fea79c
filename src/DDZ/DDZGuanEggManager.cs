/*
 * Holds the shared state of one table in this game mode, as a MonoSingleton: seat ids, the
 * end-of-game result, bets and flags read by the UI. RegisterMsg subscribes handlers under five
 * message names. The "table_info" and "table_call" packets, plus matching "enter_room_queue" room
 * packets, are pushed onto actionList instead of being handled on arrival. The other handlers
 * store results, show tips or raise EventCenter events. StartGame checks the room and sends the
 * "quick_start" request, and the Send methods build lock and unlock packets. Helper methods map
 * seat ids to position codes, work out winners and chip changes from gameWinData, and build voice
 * clip names from gender codes.
 */
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using DDZ.Table;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 掼蛋模式，各玩家状态
    /// </summary>
	public class DDZGuanEggManager : MonoSingleton<DDZGuanEggManager>
	{
        #region 规则数据
        //display
        public int curTopState;
        public List<int> topcards = new List<int>();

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



        public bool callModeGrab;
        public bool calledGrab;
        public int leftGender;
        public int rightGender;
        public int oppositeGender;
        public int myGender;
        public int called;
        public bool isMyOutTurn; //是否轮到自己出牌。
        public bool isNewRound; //是否开局

        public TableCallGameReady gameReady;
        public int canCatchCardsServer;
        public TableInfo tableInfo;

		public TableSeat showSeatInfo;
		//游戏状态里存储当前桌子上的玩家信息

		public Dictionary<int, TableSeat> tableseatDict;
        public JiabeiInfo myJiabeiInfo;
        //结束承载数据
        public TableCallGameWin gameWinData;

		public int topCardTypeId;//最上面一手牌的类型
		public int topBombTypeId;//最上面一手牌的牌型值
		public bool canShowDesignationAni = true;
		#endregion
		#region 消息
		//注册所有的消息
		private bool isregmsg = false;
		/// <summary>
		/// Packets are kept here in arrival order: both table handlers and the enter_room_queue
		/// branch enqueue into it, and nothing in this class dequeues.
		/// </summary>
		public Queue<TMsgBody> actionList = new Queue<TMsgBody>();
		public bool inGame = false;
		public bool inTable = false;
		public bool inQuene=false;
		public int innerTable = -1;
		public bool hasSuperJiabei = false;
        /// <summary>
        /// The four seat ids are compared by SeatIdToIntSeatPosition, IsDizhu and
        /// PlayGameWinGoldFly. CheckIsWin and GetChangeChipBySeatId treat seat ids as running from
        /// 1 to 4.
        /// </summary>
        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;
        public int oppositeSeatId;
        public int ccrc;
        public List<List<int>> tips = null;
        public bool canJiabei = false;
        public int jiabeiMulti = 1;
        public long multi;
        public int mySeatJiabei = 1;
        public int leftSeatJiabei = 1;
        public int rightSeatJiabei = 1;
        public int oppositeSeatJiabei = 1;

        public bool selfIsWin;
        
        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;
        public TableBuyCoin tableBuyCoinInfo;

        //掼蛋拼手气特殊功能
        public int fengRenPeiNum = 0;
        public const string GUAN_EGG_GUIDE = "guan_egg_guide";

        //是否是该队伍先手出牌(当局玩法，切换座位模式下，旗标才能形成，否则均为false,由于QFramework无法统一及时更新旗帜，故统一判断)
        public bool isMyTeamXianShou = false;

        /// <summary>
        /// Also read by DDZGuanEggLiPai to ignore unlock and auto-sort clicks while set.
        /// </summary>
        public bool _isTuoGuan;

        /// <summary>
        /// 进桌Loading
        /// </summary>
        public bool IsShowedLoading = false;
        public string LoadingDesc = null;
		/// <summary>
		/// Guarded by isregmsg, so repeated calls do not register the handlers twice. UNRegisterMsg
		/// clears the flag, which allows registering again.
		/// </summary>
		public void RegisterMsg()
        {
            if (isregmsg)
            {
                return;
            }
            isregmsg = true;
            QMsgService.Instance.RegisterMsg("table_info", new QMsgService.MsgHandler(RecvMsg_TableInfo_Handler));
            QMsgService.Instance.RegisterMsg("table_call", new QMsgService.MsgHandler(RecvMsg_TableCall_Handler));
            QMsgService.Instance.RegisterMsg("room", new QMsgService.MsgHandler(ProcessMsg_Room));
            QMsgService.Instance.RegisterMsg("table", new QMsgService.MsgHandler(ProcessMsg_Table));
            QMsgService.Instance.RegisterMsg("dizhu", new QMsgService.MsgHandler(ProcessMsg_DiZhu));
            // Opens the table window only when it is not already active, so repeated registration
            // does not open a second window.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGuanEgg>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGuanEgg>();
            }
        }
        /// <summary>
        /// Does nothing unless RegisterMsg ran first, and clears the flag before removing the same
        /// five message names.
        /// </summary>
        public void UNRegisterMsg()
        {
            if (!isregmsg)
            {
                return;
            }
            isregmsg = false;
            QMsgService.Instance.UnregisterMsg("table_info", new QMsgService.MsgHandler(RecvMsg_TableInfo_Handler));
            QMsgService.Instance.UnregisterMsg("table_call", new QMsgService.MsgHandler(RecvMsg_TableCall_Handler));
            QMsgService.Instance.UnregisterMsg("room", new QMsgService.MsgHandler(ProcessMsg_Room));
            QMsgService.Instance.UnregisterMsg("table", new QMsgService.MsgHandler(ProcessMsg_Table));
            QMsgService.Instance.UnregisterMsg("dizhu", new QMsgService.MsgHandler(ProcessMsg_DiZhu));
        }
		/// <summary>
		/// The packet is only queued here; its content is read later from actionList.
		/// </summary>
		protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
		{
            actionList.Enqueue(netpackage);
		}
        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }
        /// <summary>
        /// 处理掼蛋消息命令
        /// </summary>
        /// <param name="netpackage"></param>
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            // Only "enter_room_queue" is acted on. The current room is set first, and the packet
            // is queued, the queue flag set and the event sent only for room ids of this game
            // mode.
            switch (netpackage.ActionName)
            {
                case "enter_room_queue":
                    RoomCmdResult enter_room_queue_result = (netpackage.registerObj as RoomCmdPackage).result;
                    MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(enter_room_queue_result.roomId, enter_room_queue_result.mixId);
                    if (MonoSingleton<RoomMgr>.Instance.isGuanEggRoom(enter_room_queue_result.roomId) || MonoSingleton<RoomMgr>.Instance.isBxpGuanDanRoom(enter_room_queue_result.roomId))
                    {
                        actionList.Enqueue(netpackage);
                        inQuene = true;
                        Singleton<DefendingAnchorMgr>.Instance._supeiResult = enter_room_queue_result;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_IN_SUPEI, enter_room_queue_result.enableBaseCardItem);
                    }
                    break;
            }
        }


        /// <summary>
        /// Only the "buySuperJiabei" action is handled. Success shows a fixed tip, a failure shows
        /// the server's errMsg, and a null errMsg shows nothing.
        /// </summary>
        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            TableCmdResult tableResult = (netpackage.registerObj as TableCmdPackage).result;
            string toastMessage = null;
            switch (tableResult.action)
            {
                case "buySuperJiabei": //加倍卡
                    if (tableResult.errCode == 0)
                    {
                        toastMessage = "已自动使用超级加倍";
                    }
                    else
                    {
                        toastMessage = tableResult.errMsg;
                    }
                    if (toastMessage != null)
                    {
                        GameCommon.ShowTips(toastMessage);
                    }
                    break;
            }
        }

        /// <summary>
        /// Each handled action stores its typed result in a field before sending its UI event, so
        /// listeners can read the field when the event arrives.
        /// </summary>
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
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
                default:
                    break;
            }
        }

        public void StartGame(bool mingpai = false)
        {
            StartGame(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId, mingpai);
        }

        /// <summary>
        /// Invalid room ids are logged and the method returns before any state changes or any
        /// request is sent.
        /// </summary>
        public void StartGame(int roomId, string mixId, bool mingpai = false)
        {
            // Ids above 10000000 are cut down by integer division. For example, 12345678 / 10000
            // gives 1234, and that value is both validated and stored as the current room.
            if(roomId>10000000)
            {
                roomId = roomId / 10000;
            }
            if (roomId == 0 || !(MonoSingleton<RoomMgr>.Instance.isGuanEggRoom(roomId) || MonoSingleton<RoomMgr>.Instance.isBxpGuanDanRoom(roomId)))
            {
                QDebug.LogError("掼蛋 房间信息不正确！roomId ： " + roomId);
                return;
            }
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId, mixId);
            // The current room was stored before this conversion, so RoomMgr keeps the unconverted
            // id while the request and session lookup use the converted one.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            Sessions sessions = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(roomId);
            QuickStartVo quickStartParam = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo;
            quickStartParam.playMode = sessions.playMode;
            // The request always starts from the TABLE_STATE_IDLE segment (10) and carries the
            // current innerTable value, which is -1 unless set elsewhere.
            quickStartParam.segment = TABLE_STATE_IDLE;
            quickStartParam.roomId = roomId;
            quickStartParam.mixId = mixId;
            quickStartParam.mingpaistart = mingpai;
            quickStartParam.innerTable = innerTable;
            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(quickStartParam, "normal");
            //请求称号信息，用于后续聊天的在线称号展示
            Singleton<UserTitleMgr>.Instance.SendReqUserTitle();

            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGuanEgg>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableGuanEgg>();
            }
        }

        /// <summary>
        /// Each dictionary entry becomes one group, with the key as lockId and the card list as
        /// lockCards, in the dictionary's enumeration order. unLockIDs goes into lockIds unchanged
        /// and is null when omitted.
        /// </summary>
        public void SendLockCard(int RoomId, long TableId, int MySeatId, Dictionary<int, List<int>> lockCards, List<int> unLockIDs = null)
        {
            var netpackage = QMessageTools.GetBaseSendPackage<TableCallSuperGuanEggLockActionVo>("table_call", "guandan_lock_cards");
            var paramObj = netpackage.@params as TableCallSuperGuanEggLockActionVo;
            paramObj.roomId = RoomId;
            paramObj.tableId = TableId;
            paramObj.seatId = MySeatId;

            List<SuperGuanEggLockCardsGroup> lockCardsGroups = new List<SuperGuanEggLockCardsGroup>();
            foreach (var entry in lockCards)
            {
                var value = entry.Value;
                SuperGuanEggLockCardsGroup lockCardsGroup = new SuperGuanEggLockCardsGroup();
                lockCardsGroup.lockId = entry.Key;
                lockCardsGroup.lockCards = value;
                lockCardsGroups.Add(lockCardsGroup);
            }
            paramObj.lockCardsGroups = lockCardsGroups;
            paramObj.lockIds = unLockIDs;

            QMsgService.Instance.SendMsg(netpackage);
        }

        /// <summary>
        /// Sends only the lock ids to release, tagged with the room, table and seat.
        /// </summary>
        public void SendUnLockCard(int RoomId, long TableId, int MySeatId, List<int> lockIDs)
        {
            var netpackage = QMessageTools.GetBaseSendPackage<TableCallSuperGuanEggUnLockActionVo>("table_call", "guandan_unlock_cards");
            var paramObj = (netpackage.@params as TableCallSuperGuanEggUnLockActionVo);
            paramObj.roomId = RoomId;
            paramObj.tableId = TableId;
            paramObj.seatId = MySeatId;
            paramObj.lockIds = lockIDs;
            QMsgService.Instance.SendMsg(netpackage);
        }

        /// <summary>
        /// 名称数字的座位标签(兼容)
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        public int SeatIdToIntSeatPosition(int seatId)
        {

            // The checks run left, right, opposite, then self, and the first match wins. If two of
            // the ids hold the same value, the earlier branch decides. A seat matching none of
            // them returns -1.
            if (seatId == this.leftSeatId)
            {
                return 1002;
            }
            else if(seatId == this.rightSeatId)
            {
                return 1003;
            }
            else if (seatId == this.oppositeSeatId)
            {
                return 1004;
            }
            else if (seatId == this.mySeatId)
            {
                return 1001;
            }
            return -1;
        }


        /// <summary>
        /// 判断座位Id上的玩家是否胜利
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        public bool CheckIsWin(int seatId)
        {
            // identity is indexed from zero, so seatId 1 reads element 0. A seat whose value is 1
            // or 2 wins exactly when dizhuwin is 1. Any other value wins exactly when dizhuwin is
            // not 1. For example, identity[2] = 1 with dizhuwin = 1 means seat 3 has won.
            int colorVal = this.gameWinData.identity[seatId - 1];
            if (colorVal == 1 || colorVal == 2)
            {
                return this.gameWinData.dizhuwin == 1;
            }
            else
            {
                return this.gameWinData.dizhuwin != 1;
            }
        }

        /// <summary>
        /// 切换座次模式下，炫耀框出来后，刷新上面数值就不对了,此为暂时弥补方式,后续需要做优化(统一炫耀框方式),需要每个人的座位判断是否胜利
        /// </summary>
        public void PlayGameWinGoldFly()
        {

            // Both dictionaries use the 1001 to 1004 position codes of SeatIdToIntSeatPosition
            // rather than raw seat ids, and gameWinData must already be set for the lookups to
            // run.
            Dictionary<int, bool> GameWinSeatIdDict = new Dictionary<int, bool>();
            GameWinSeatIdDict[1001] = this.CheckIsWin(this.mySeatId);
            GameWinSeatIdDict[1002] = this.CheckIsWin(this.leftSeatId);
            GameWinSeatIdDict[1003] = this.CheckIsWin(this.rightSeatId);
            GameWinSeatIdDict[1004] = this.CheckIsWin(this.oppositeSeatId);


            // Sets selfIsWin here as well, so it is updated whenever the gold-fly effect is
            // played.
            selfIsWin=this.CheckIsWin(this.mySeatId);
            Dictionary<int, long> GameWinchangeChipDict = new Dictionary<int, long>();
            GameWinchangeChipDict[1001] = this.GetChangeChipBySeatId(this.mySeatId);
            GameWinchangeChipDict[1002] = this.GetChangeChipBySeatId(this.leftSeatId);
            GameWinchangeChipDict[1003] = this.GetChangeChipBySeatId(this.rightSeatId);
            GameWinchangeChipDict[1004] = this.GetChangeChipBySeatId(this.oppositeSeatId);
            DDZGuanEggTableFxCtrl.Instance.PlayFxGoldFly(GameWinSeatIdDict, GameWinchangeChipDict);
        }



        /// <summary>
        /// Reads only the first element of the seat's array and converts it to long. For example,
        /// seat 2 uses gameWinData.seat2[0]. Seat ids outside 1 to 4 give 0.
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
                default:
                    break;

            }

            return changeChip;
        }

        public bool IsDizhu(int seatId)
        {
            // Which pair of seats counts is set by isMyTeamXianShou. When it is true, the local
            // seat and the opposite seat return true. When it is false, the left and right seats
            // do. For example, with the flag false, IsDizhu(mySeatId) is false unless mySeatId
            // equals leftSeatId or rightSeatId.
            if (isMyTeamXianShou)
            {
                if (seatId == mySeatId || seatId == oppositeSeatId)
                {
                    return true;
                }
            }
            else
            {
                if (seatId == leftSeatId || seatId == rightSeatId)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

       
        #region Gender
        /// <summary>
        /// Only a gender code of 1 maps to "female"; 0, 2 and any other value map to "male".
        /// </summary>
        private static string GenderToString(int playerGender)
        {
            if (playerGender == 1)
            {
                return "female";
            }
            else // 空值视为男性
            {
                return "male";
            }
        }

        public string GetXingZhaVoiceName(int nXing, int playerGender)
        {

            // Codes 1, 2 and 4 to 8 each map to one clip. Any other code, including 3, falls
            // through to an empty string. For example, nXing 6 with gender 1 gives
            // "table_voice_female_dbz_10".
            switch (nXing)
            {
                case 1:
                    return "table_voice_" + GenderToString(playerGender) + "_card_bomb";
                case 2: //方块炸
                    return "table_voice_" + GenderToString(playerGender) + "_dbz_3";
                case 4:
                    return "table_voice_" + GenderToString(playerGender) + "_dbz_5";
                case 5:
                    return "table_voice_" + GenderToString(playerGender) + "_dbz_6";
                case 6:
                    return "table_voice_" + GenderToString(playerGender) + "_dbz_10";
                case 7:
                    return "table_voice_" + GenderToString(playerGender) + "_gd_bomb9";
                case 8:
                    return "table_voice_" + GenderToString(playerGender) + "_gd_bomb10";
                default:
                    break;
            }
            return "";
        }

        public string GetYouVoiceName(int playerGender, int nYou)
        {
            // Only nYou values 1 to 4 produce a name. For example, 2 with gender 0 gives
            // "table_voice_male_gd_y2", and 0 or 5 give an empty string.
            if (nYou > 0 && nYou < 5)
            {
                return $"table_voice_{GenderToString(playerGender)}_gd_y{nYou}";
            }
            return "";
        }

        /// <summary>
        /// The remaining voice helpers take only the gender code and build one fixed clip name
        /// each, with the same "table_voice_" and gender prefix.
        /// </summary>
        public string GetTianWangZhaVoiceName(int playerGender)
        {
            return "table_voice_" + GenderToString(playerGender) + "_gd_bombking";
        }

        public string GetShunZiVoiceName(int playerGender)
        {
            return "table_voice_" + GenderToString(playerGender) + "_card_stright";
        }

        public string GetTongHuaShunVoiceName(int playerGender)
        {
            return "table_voice_" + GenderToString(playerGender) + "_gd_bombstright";
        }

        public string GetGangbanVoiceName(int playerGender)
        {
            return "table_voice_" + GenderToString(playerGender) + "_gd_gb";
        }

        public string GetJieFengVoiceName(int playerGender)
        {
            return "table_voice_" + GenderToString(playerGender) + "_gd_jf";
        }

        public string GetMubanVoiceName(int playerGender)
        {
            return "table_voice_" + GenderToString(playerGender) + "_gd_sld";
        }

        /// <summary>
        /// 当前是否为组队模式
        /// </summary>
        /// <returns></returns>
        public bool IsTeamMode()
        {
            // Returns false without reading any state.
            return false;
        }
        #endregion
    }
}
