/*
 * A singleton that holds the state of one table of this mode: seat ids, win data, multipliers and
 * the player's card sort choice. RegisterMsg attaches handlers for five message names and opens
 * the table window; UNRegisterMsg detaches the same handlers, and a flag keeps the two paired. The
 * table_info and table_call packages, plus matching room-queue packages, are only queued in
 * actionList for later processing. Table and dizhu packages are handled at once by showing tips or
 * sending UI events. Outgoing requests (quick start, lock and unlock) are built from QMessageTools
 * base packages and sent through QMsgService. The remaining helpers map seat ids to positions
 * 1001–1004, read gameWinData for results and gold flying, and build voice asset names from a
 * gender code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class DDZSuperGuanEggManager : MonoSingleton<DDZSuperGuanEggManager>
    {
        /// <summary>
        /// Of these table states, only TABLE_STATE_IDLE is used here, as the segment of the quick
        /// start request.
        /// </summary>
        public const int TABLE_STATE_IDLE = 10;                  // 准备开始
        public const int TABLE_STATE_USER_DIZHU = 15;            // 叫地主中
        public const int TABLE_STATE_USER_JIABEI = 18;           // 加弃倍过程中
        public const int TABLE_STATE_PLAYING = 20;               // 出牌中
        public const int TABLE_STATE_WAITING_START = 99;         // 正在发牌
        public const int TABLE_STATE_FINAL = 199;                // 结算

        public const int ST_NULL = -1;
        public const int ST_IDLE = 0;
        public const int ST_CALL = 15;
        public int curTopState;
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
        public bool isMyOutTurn = false;
        public bool isNewRound;
        public List<int> topcards = new List<int>();
        public TableCallGameReady gameReady;
        public int canCatchCardsServer;
        public TableInfo tableInfo;
        public TableSeat showSeatInfo;
        public Dictionary<int, TableSeat> tableseatDict;
        public bool canShowDesignationAni = true;
        public JiabeiInfo myJiabeiInfo;
        public TableCallGameWin gameWinData;
        public int topCardTypeId;
        public int topBombTypeId;
        /// <summary>
        /// True between RegisterMsg and UNRegisterMsg, so repeated calls to either one do nothing.
        /// </summary>
        private bool isregmsg = false;
        public bool inGame;
        public bool inTable;
        public bool inQuene;
        public int innerTable;
        public bool hasSuperJiabei;
        /// <summary>
        /// Every seat id defaults to 0, so SeatIdToIntSeatPosition and IsDizhu compare against
        /// zeros until they are assigned.
        /// </summary>
        public int mySeatId = 0;
        public int leftSeatId;
        public int rightSeatId;
        public int oppositeSeatId;
        public int ccrc;

        /// <summary>
        /// FIFO of raw packages. This class only enqueues; the messages are processed elsewhere in
        /// the order they arrived.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();

        public List<List<int>> tips;
        
        public bool canJiabei;
        public int jiabeiMulti = 1;
        public long multi;
       
        public int mySeatJiabei = 1;
        public int leftSeatJiabei = 1;
        public int rightSeatJiabei = 1;
        public int oppositeSeatJiabei = 1;
        public bool selfIsWin;
        
        
        public void RegisterMsg(Action openCallback = null)
        {
            // A repeated call returns here, before the sort type is loaded or any window is
            // opened, so openCallback is not invoked.
            if (isregmsg) return;
            isregmsg = true;
            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);
            
            // Loads the stored sort choice and falls back to "1" when nothing has been saved.
            cardSortType = PlayerPrefs.GetString("SUPER_GUAN_EGG_CARD_SORT_TAG", "1");

            // When guide mode is on and the guide window is closed, the guide window opens and
            // openCallback is never invoked. If the guide window is already open, the else branch
            // may still open the table window.
            if (MonoSingleton<GuideManager>.Instance.isGuide && !DDZUIMgr.Instance.GetWindowActive<GuideUITableSuperGuanEgg>())
            {
                DDZUIMgr.Instance.OpenWindow<GuideUITableSuperGuanEgg>();
            }
            else if (!DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                // openCallback runs only on this path, once the table window has opened.
                DDZUIMgr.Instance.OpenWindow<UITableSuperGuanEgg>(_ =>
                {
                    openCallback?.Invoke();
                });
            }
        }
        
        public void UNRegisterMsg()
        {
            if (!isregmsg) return;
            isregmsg = false;
            // The same handler delegates used at registration are passed here so they can be
            // removed.
            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }
        
        public string cardSortType = "1";
        /// <summary>
        /// Writes the new sort choice and saves PlayerPrefs right away, so the next RegisterMsg
        /// reads it back.
        /// </summary>
        public void SetSuperGuanEggCardSortTag(string tag)
        {
            cardSortType = tag;
            PlayerPrefs.SetString("SUPER_GUAN_EGG_CARD_SORT_TAG", cardSortType);
            PlayerPrefs.Save();
        }

        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }
        
        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as RoomCmdPackage).result;
            // The current room is updated for every room action, not only for queue entry.
            RoomMgr.Instance.SetCurRoomInfo(result.roomId, result.mixId);
            
            // Only entering the queue of a room of this mode queues the package, sets inQuene,
            // hands the result to DefendingAnchorMgr and sends the in-supei event with
            // enableBaseCardItem.
            if( result.action.Equals("enter_room_queue")
                && RoomMgr.Instance.isSuperGuanEggRoom(result.roomId))
            {
                actionList.Enqueue(netpackage);
                inQuene = true;
                Singleton<DefendingAnchorMgr>.Instance._supeiResult = result;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_IN_SUPEI, result.enableBaseCardItem);
            }
        }
        
        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            var result = (netpackage.registerObj as TableCmdPackage).result;
            string tip = null;
            switch (result.action)
            {
                // On success a fixed tip is shown; otherwise the server's errMsg is shown, and a
                // null errMsg leaves tip null so nothing is shown.
                case "buySuperJiabei":
                    if (result.errCode == 0)
                    {
                        tip = "已自动使用超级加倍";
                    }
                    else
                    {
                        tip = result.errMsg;
                    }
                    if (tip != null)
                    {
                        GameCommon.ShowTips(tip);
                    }
                    break;
            }
        }
        
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        { 
            switch (netpackage.ActionName)
            {

                // Each of these two actions stores its result on this singleton before sending the
                // event, so listeners read the stored field.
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
        
        
        public void StartGame(bool mingpai = false)
        {
            StartGame(RoomMgr.Instance.curRoomId, RoomMgr.Instance.curMixId, mingpai);
        }
        
        public void StartGame(int roomId, string mixId, bool mingpai = false)
        {
            // Ids above 10000000 are cut down by integer division. For example, 123450001 becomes
            // 12345, which is then checked and stored as the current room.
            if (roomId > 10000000)
            {
                roomId /= 10000;
            }
            
            // A zero id, or an id not in this mode, is logged and rejected before any request is
            // sent.
            if (roomId == 0 
                || !RoomMgr.Instance.isSuperGuanEggRoom(roomId))
            {
                QDebug.LogError("炸弹大乱斗 房间信息不正确！roomId ： " + roomId);
                return;
            }
            RoomMgr.Instance.SetCurRoomInfo(roomId, mixId);
            // The short id is stored first; the converted big id is what drives the session lookup
            // and the request.
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var sesson = RoomMgr.Instance.GetSessionsFromRoomId(roomId);

            QuickStartVo quickStartVo = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo;
            quickStartVo.playMode = sesson.playMode;
            quickStartVo.segment = TABLE_STATE_IDLE;
            quickStartVo.roomId = roomId;
            quickStartVo.mixId = mixId;
            quickStartVo.mingpaistart = mingpai;
            // innerTable is sent as it currently stands; this class never assigns it.
            quickStartVo.innerTable = innerTable;
            
            RoomMgr.Instance.SendReqCheckPOSAni(quickStartVo, "normal");
            Singleton<UserTitleMgr>.Instance.SendReqUserTitle();
            if (!DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                DDZUIMgr.Instance.OpenWindow<UITableSuperGuanEgg>();
            }
        }

        public void SendLockCard(int RoomId, long TableId, int MySeatId,
            Dictionary<int, List<int>> lockCards)
        {
            var pkg = QMessageTools.GetBaseSendPackage<TableCallSuperGuanEggLockActionVo>("table_call", "super_guandan_lock_cards");
            var body = pkg.@params as TableCallSuperGuanEggLockActionVo;
            body.roomId = RoomId;
            body.tableId = TableId;
            body.seatId = MySeatId;
            List<SuperGuanEggLockCardsGroup> list = new List<SuperGuanEggLockCardsGroup>();
            
            // Each dictionary entry becomes one group, with lockId taken from the key and
            // lockCards set to that same list object. An empty dictionary sends an empty group
            // list.
            foreach (var item in lockCards)
            {
                SuperGuanEggLockCardsGroup group = new SuperGuanEggLockCardsGroup();
                group.lockId = item.Key;
                group.lockCards = item.Value;
                list.Add(group);
            }
            
            body.lockCardsGroups = list;
            QMsgService.Instance.SendMsg(pkg);
        }
        
        /// <summary>
        /// Sends the lock ids to release as given, with the same room, table and seat fields used
        /// by SendLockCard.
        /// </summary>
        public void SendUnLockCard(int RoomId, long TableId, int MySeatId,
            List<int> lockIDs)
        {
            var pkg = QMessageTools.GetBaseSendPackage<TableCallSuperGuanEggUnLockActionVo>("table_call", "super_guandan_unlock_cards");
            var body = pkg.@params as TableCallSuperGuanEggUnLockActionVo;
            body.roomId = RoomId;
            body.tableId = TableId;
            body.seatId = MySeatId;
            body.lockIds = lockIDs;
            
            QMsgService.Instance.SendMsg(pkg);
        }
        
        public int SeatIdToIntSeatPosition(int seatId)
        {
            // Checks run left, right, opposite and then mine, so the first match wins. While every
            // id is still 0, seat 0 maps to 1002. Unknown ids return -1.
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
            else
            {
                return -1;
            }
        }
        
        public bool isMyTeamXianShou = false;
        public bool CheckIsWin(int seatId)
        {
            // Seat ids are 1-based, so seat 3 reads identity[2]. Identity 1 or 2 wins when
            // dizhuwin is 1; every other identity wins when it is not. For example, identity 2
            // with dizhuwin 1 returns true.
            int tempIdentity = gameWinData.identity[seatId - 1];
            if (tempIdentity == 1 || tempIdentity == 2)
            {
                return gameWinData.dizhuwin == 1;
            }
            else
            {
                return gameWinData.dizhuwin != 1;
            }
        }

        public void PlayGameWinGoldFly()
        {
            // Both dictionaries are keyed by screen position, 1001 to 1004, and gameWinData must
            // already be set.
            Dictionary<int, bool> flyGoldDict = new Dictionary<int, bool>();
            flyGoldDict[1001] = CheckIsWin(mySeatId);
            flyGoldDict[1002] = CheckIsWin(leftSeatId);
            flyGoldDict[1003] = CheckIsWin(rightSeatId);
            flyGoldDict[1004] = CheckIsWin(oppositeSeatId);
            
            selfIsWin = CheckIsWin(mySeatId);
            Dictionary<int, long> flyGoldNumDict = new Dictionary<int, long>();
            
            flyGoldNumDict[1001] = GetChangeChipBySeatId(mySeatId);
            flyGoldNumDict[1002] = GetChangeChipBySeatId(leftSeatId);
            flyGoldNumDict[1003]  = GetChangeChipBySeatId(rightSeatId);
            flyGoldNumDict[1004]  = GetChangeChipBySeatId(oppositeSeatId);
            
            DDZSuperGuanEggTableFxCtrl.Instance.PlayFxGoldFly(flyGoldDict, flyGoldNumDict);
        }

        public long GetChangeChipBySeatId(int seatId)
        {
            // Takes the first element of the matching seatN array. Seat ids outside 1–4 fall
            // through and yield 0.
            long addChip = 0;
            switch (seatId)
            {
                case 1:
                    addChip = Convert.ToInt64(gameWinData.seat1[0]);
                    break;
                case 2:
                    addChip = Convert.ToInt64(gameWinData.seat2[0]);
                    break;
                case 3:
                    addChip = Convert.ToInt64(gameWinData.seat3[0]);
                    break;
                case 4:
                    addChip = Convert.ToInt64(gameWinData.seat4[0]);
                    break;

            }
            return addChip;
        }
        /// <summary>
        /// Decided only from isMyTeamXianShou: true marks me and the opposite seat, false marks
        /// left and right; gameWinData is not read.
        /// </summary>
        public bool IsDizhu(int seatId)
        {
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

        public string GetXingZhaVoiceName(int nXing, int playerGender)
        {
            // Only the listed values have a voice. For example, nXing 6 with gender 1 gives
            // "table_voice_female_dbz_10", while 3 or 11 gives an empty string.
            switch (nXing)
            {
                case 2:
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
                case 9:
                    return "table_voice_" + GenderToString(playerGender) + "_gd_bomb11";
                case 10:
                    return "table_voice_" + GenderToString(playerGender) + "_gd_bomb12";
                default:
                    break;
            }
            return string.Empty;
        }

        public string GetYouVoiceName(int playerGender, int nYou)
        {
            // Only values 1 to 4 are formatted; 0, negative numbers and 5 or more give an empty
            // string.
            if (nYou > 0 && nYou < 5)
            {
                return string.Format("table_voice_{0}_gd_y{1}", GenderToString(playerGender), nYou);
            }
            return string.Empty;
        }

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
        
        private static string GenderToString(int playerGender)
        {
            // Gender 1 maps to "female"; every other value, including 0, maps to "male".
            return playerGender == 1 ? "female" : "male";
        }
        
        public int fengRenPeiNum = 0;
        
        public const string SUPERGUAN_EGG_GUIDE = "superguan_egg_guide";
        
        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;

        public TableBuyCoin tableBuyCoinInfo;
        
        /// <summary>
        /// 托管
        /// </summary>
        public bool _isTuoGuan;
        #region LoadingHelper
        public bool IsShowedLoading = false;
        public string LoadingDesc;
        #endregion
    }
}
