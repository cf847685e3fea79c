/*
 * Keeps client-side state for a four-player dizhu table and connects server messages to it.
 * RegisterMsg hooks five message names into QMsgService. Table_info, table_call and queue-entry
 * room packages are pushed onto actionList in arrival order, while super-jiabei replies and
 * scoreboard plugin info are handled at once. StartGame validates the current room and sends a
 * quick_start request. The four seat ids map to fixed position codes, which PlayGameWinGoldFly
 * uses to key win flags and chip changes for the gold-fly effect. The seat ids, dizhuSeatId and
 * gameWinData must all be filled before that method runs.
 */
using System;
using System.Collections.Generic;
using DDZ.Table;
using DDZ.UI;


namespace DDZ{
    /// <summary>
    /// A single shared instance through MonoSingleton, whose public fields hold the table state
    /// that the handlers and UI read and write.
    /// </summary>
    public class Normal4Manager: MonoSingleton<Normal4Manager>
    {
        public int curTopState;
        /// <summary>
        /// Of these table constants, only TABLE_STATE_IDLE is used in this class, as the segment of
        /// the quick_start request.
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

        /// <summary>
        /// Local screen-position codes for the four seats. SeatIdToIntSeatPosition returns them,
        /// and both dictionaries in PlayGameWinGoldFly use them as keys.
        /// </summary>
        private const int VALUE_INT_SEAT_POSITION_SELF = 1001;
        private const int VALUE_INT_SEAT_POSITION_LEFT2 = 1002;
        private const int VALUE_INT_SEAT_POSITION_RIGHT2 = 1003;
        private const int VALUE_INT_SEAT_POSITION_OPPOSITE = 1004;
        /// <summary>
        /// Event ids raised through EventCenter: the first when entering a four-player room queue,
        /// the second after scoreboard plugin info is stored.
        /// </summary>
        private const int EVENT_CLOSE_ALL_EFFCTS_IN_GAMING_VIEW = 20100;
        private const int EVENT_DIZHU_NORMAL3_PLUGIN_INFO = 20301;
        
        /**
         * 抢地主模式。默认否（false）,即叫地主。(true,抢地主模式)
         */
        public bool callModeGrab;
        /**
         * 如果是抢地主模式，calledGrab=true 则用户2次叫1分（地主那次），否则用户只会叫一次1分
         */
        public bool calledGrab;
        /** 顶部的牌  */
        public List<int> topcards = new List<int>();
        public int leftGender;
        public int rightGender;
        public int oppositeGender;
        public int myGender;
        
        /**
         * 0无叫
         * 1叫地主
         * 2抢地主
         * 3叫加倍
         */
        public int called;
        public bool isMyOutTurn;
        public bool isNewRound;
        public int canCatchCardsServer; // 是否能从牌盘抓牌
        public TableInfo tableInfo;
        public TableSeat showSeatInfo;
        public Dictionary<int, TableSeat> tableseatDict;
        public JiabeiInfo myJiabeiInfo;
        public TableCallGameWin gameWinData;
        public int jiabeiMulti = 1; // 1：无加倍，2：加倍，4：超级加倍
        public int topCardTypeId;
        public int mySeatJiabei = 1;
        public int leftSeatJiabei = 1;
        public int rightSeatJiabei = 1;
        public int oppositeSeatJiabei = 1;
        /// <summary>
        /// FIFO of received packages. The handlers in this class only enqueue, so packages keep the
        /// order in which they arrived.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();
        /// <summary>
        /// Guards RegisterMsg and UNRegisterMsg so that each handler is added or removed at most
        /// once per register/unregister pair.
        /// </summary>
        private bool isregmsg;
        public bool inGame;
        public bool inQuene;
        public int innerTable;  // 是否内部桌子
        public bool hasSuperJiabei;// 该场次是否有超级加倍
        
        
        /// <summary>
        /// Server seat ids. GetChangeChipBySeatId expects values 1 to 4; seat comparisons elsewhere
        /// use plain equality.
        /// </summary>
        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;
        public int oppositeSeatId;
        public int dizhuSeatId;
        
        public int ccrc;
        public List<List<int>> tips;
        public bool canJiabei;
        public long multi;
        public bool selfIsWin;
        
        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;
        
        /// <summary>
        /// Idempotent: a second call returns before registering again. The flag is set before
        /// registering. The table window is opened only when it is not already active.
        /// </summary>
        public void RegisterMsg()
        {
            if (isregmsg)
            {
                return;
            }
            isregmsg = true;

            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table); 
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu); 
            
            if(!DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
                DDZUIMgr.Instance.OpenWindow<UITableNormal4>(null, null);
        }

        /// <summary>
        /// Mirror of RegisterMsg that removes the same five handlers. It does not close the table
        /// window that RegisterMsg may have opened.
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
            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu); 
        }

        
        /// <summary>
        /// Does not parse the package; it only queues it behind any earlier table packages.
        /// </summary>
        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage); //放入线程中处理
        }

        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage); //放入线程中处理
        }
        
        /// <summary>
        /// The current room info is updated for every room action, before the action is checked.
        /// Only enter_room_queue for a four-player room is queued and sets inQuene.
        /// </summary>
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as RoomCmdPackage;
            var result = package.result;
            
            RoomMgr.Instance.SetCurRoomInfo(result.roomId,result.mixId);
            
            if (result.action.Equals("enter_room_queue"))
            {
                if (RoomMgr.Instance.isNormal4Room(result.roomId))
                {
                    actionList.Enqueue(netpackage); //放入线程中处理
                    inQuene = true;
                    // 四人防守先关掉宝箱
                    Singleton<DefendingAnchorMgr>.Instance._supeiResult = result;
                    EventCenter.Instance.SendEvent(EVENT_CLOSE_ALL_EFFCTS_IN_GAMING_VIEW,result.enableBaseCardItem);
                }
            }
        }
        
        /// <summary>
        /// Only buySuperJiabei produces output. An errCode of 0 shows a fixed success tip, and any
        /// other code shows the server's errMsg. For all other actions str stays null, so no tip
        /// appears.
        /// </summary>
        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            var package = netpackage.registerObj as TableCmdPackage;
            TableCmdResult result = package.result;
            string str = null;
            switch (result.action)
            {
                case "buySuperJiabei":
                    if (result.errCode == 0)
                    {
                        str = "已自动使用超级加倍";
                    }
                    else
                    {
                        str = result.errMsg;
                    }
                    break;
            }
            if (str != null)
            {
                GameCommon.ShowTips(str);
            }
            
        }
        
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            // Dispatches on netpackage.ActionName, unlike ProcessMsg_Table, which switches on
            // result.action.
            switch (netpackage.ActionName)
            {
                case "getScoreboardTablePluginInfo":
                    var package = netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage;
                    var result = package.result;
                    // The result is stored before the event is sent, so listeners can read
                    // tableGetScoreboardTablePluginInfo when they handle it.
                    tableGetScoreboardTablePluginInfo = result;
                    
                    EventCenter.Instance.SendEvent(EVENT_DIZHU_NORMAL3_PLUGIN_INFO);
                    break;
            }
        }
        
        
        /**
         * 收到服务器下发的随机模式的【斗地主】升级房间  发过来的 游戏开始命令 或者 自己发送的游戏开始命令
         * @param mingpai
         * 
         */
        public void StartGame(bool mingpai = false)
        {
            int roomId = RoomMgr.Instance.curRoomId;
            string mixId = RoomMgr.Instance.curMixId;
            // Long ids are cut down by integer division, e.g. 12340000 becomes 1234. Ids at or
            // below 10000000 are left unchanged.
            if (roomId > 10000000)
                roomId /= 10000;
            
            // With a zero id or a room that is not four-player, the method logs and returns, so no
            // request is sent and no window is opened.
            if(roomId == 0 || !RoomMgr.Instance.isNormal4Room(roomId))
            {
                QDebug.LogError("四人斗地主 房间信息不正确！roomId ： " + roomId);
                return;
            }
                
            // The normalised id is saved with mixId first. After that, the big-room id from
            // ToBigRoomId is used both for the session lookup and for vo.roomId.
            RoomMgr.Instance.SetCurRoomInfo(roomId, mixId);
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            var session = RoomMgr.Instance.GetSessionsFromRoomId(roomId);
            // Gets a base "quick_start" package and casts its params to QuickStartVo, then fills
            // in play mode, segment, room, mix id, the open-cards flag and innerTable.
            QuickStartVo vo = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo;
            vo.playMode = session.playMode; 
            vo.segment = TABLE_STATE_IDLE;// Table.IDLE
            vo.roomId = roomId;
            vo.mixId = mixId;
            vo.mingpaistart = mingpai;        // 明牌开始
            vo.innerTable = innerTable; 
            RoomMgr.Instance.SendReqCheckPOSAni(vo, "normal");
            
            Singleton<UserTitleMgr>.Instance.SendReqUserTitle();

            // Same window check as in RegisterMsg, so the table view is shown even if registration
            // happened earlier.
            var normalWindow = DDZUIMgr.Instance.GetWindowActive<UITableNormal4>();
            if (!normalWindow)
            {
                DDZUIMgr.Instance.OpenWindow<UITableNormal4>(null, null);
            }
            
        }
        
        /// <summary>
        /// Checks left, right, opposite and self in that order, and the first match wins. If seat
        /// ids are still equal, for example all zero, left is returned. A seatId equal to
        /// rightSeatId gives 1003, and an unmatched id gives -1.
        /// </summary>
        public int SeatIdToIntSeatPosition(int seatId)
        {
            if (seatId == leftSeatId)
            {
                return VALUE_INT_SEAT_POSITION_LEFT2;
            }
            else if (seatId == rightSeatId)
            {
                return VALUE_INT_SEAT_POSITION_RIGHT2;
            }
            else if (seatId == oppositeSeatId)
            {
                return VALUE_INT_SEAT_POSITION_OPPOSITE;
            }
            else if (seatId == mySeatId)
            {
                return VALUE_INT_SEAT_POSITION_SELF;
            }
            else
            {
                return -1;
            }
        }
        
        //播放玩家金币飞动
        public void PlayGameWinGoldFly()
        {
            
            // Despite its name, each value marks whether that position is on the winning side:
            // only the dizhu when the dizhu wins, and every other seat when the dizhu loses.
            Dictionary<int, bool> isDizhuDict = new Dictionary<int, bool>();
            
            // Only dizhuwin == 1 counts as a dizhu win; any other value takes the loss branch.
            // Example: left is dizhu and dizhuwin is 0, so SELF, RIGHT2 and OPPOSITE are true,
            // LEFT2 is false, and selfIsWin is true.
            if (gameWinData.dizhuwin == 1)//地主赢了
            {
                if (mySeatId == dizhuSeatId)
                {
                    isDizhuDict[VALUE_INT_SEAT_POSITION_SELF] = true;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_LEFT2] = false;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_RIGHT2] = false;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_OPPOSITE] = false;
                    selfIsWin = true;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    isDizhuDict[VALUE_INT_SEAT_POSITION_SELF] = false;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_LEFT2] = true;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_RIGHT2] = false;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_OPPOSITE] = false;
                    selfIsWin = false;
                }
                else if (rightSeatId == dizhuSeatId)
                {
                    isDizhuDict[VALUE_INT_SEAT_POSITION_SELF] = false;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_LEFT2] = false;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_RIGHT2] = true;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_OPPOSITE] = false;
                    selfIsWin = false;
                }
                else if (oppositeSeatId == dizhuSeatId)
                {
                    isDizhuDict[VALUE_INT_SEAT_POSITION_SELF] = false;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_LEFT2] = false;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_RIGHT2] = false;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_OPPOSITE] = true;
                    selfIsWin = false;
                }
            }
            else//地主输了
            {
                // If dizhuSeatId matches none of the four seat ids, isDizhuDict stays empty and
                // selfIsWin keeps its earlier value.
                if (mySeatId == dizhuSeatId)
                {
                    isDizhuDict[VALUE_INT_SEAT_POSITION_SELF] = false;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_LEFT2] = true;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_RIGHT2] = true;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_OPPOSITE] = true;
                    selfIsWin = false;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    isDizhuDict[VALUE_INT_SEAT_POSITION_SELF] = true;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_LEFT2] = false;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_RIGHT2] = true;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_OPPOSITE] = true;
                    selfIsWin = true;
                }
                else if (rightSeatId == dizhuSeatId)
                {
                    isDizhuDict[VALUE_INT_SEAT_POSITION_SELF] = true;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_LEFT2] = true;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_RIGHT2] = false;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_OPPOSITE] = true;
                    selfIsWin = true;
                }
                else if (oppositeSeatId == dizhuSeatId)
                {
                    isDizhuDict[VALUE_INT_SEAT_POSITION_SELF] = true;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_LEFT2] = true;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_RIGHT2] = true;
                    isDizhuDict[VALUE_INT_SEAT_POSITION_OPPOSITE] = false;
                    selfIsWin = true;
                }
            }
            
            // Chip changes keyed by the same position codes, so the effect can pair each seat's
            // win flag with its amount.
            var gameWinFlyDict = new Dictionary<int, long>();
            
            gameWinFlyDict[VALUE_INT_SEAT_POSITION_SELF] = GetChangeChipBySeatId(mySeatId);
            gameWinFlyDict[VALUE_INT_SEAT_POSITION_LEFT2] = GetChangeChipBySeatId(leftSeatId);
            gameWinFlyDict[VALUE_INT_SEAT_POSITION_RIGHT2] = GetChangeChipBySeatId(rightSeatId);
            gameWinFlyDict[VALUE_INT_SEAT_POSITION_OPPOSITE] = GetChangeChipBySeatId(oppositeSeatId);
            
            Normal4TableFxCtrl.Instance.PlayFxGoldFly(isDizhuDict,gameWinFlyDict);
        }
        
        /// <summary>
        /// Seat ids 1 to 4 read the first element of seat1 to seat4 in gameWinData through
        /// Convert.ToInt64. Any other id returns 0. Example: seatId 3 with seat3[0] holding -200
        /// gives -200.
        /// </summary>
        public long GetChangeChipBySeatId(int seatId)
        {
            long chip = 0;
            switch (seatId)
            {
                case 1:
                    chip = Convert.ToInt64(gameWinData.seat1[0]);
                    break;
                case 2:
                    chip = Convert.ToInt64(gameWinData.seat2[0]);
                    break;
                case 3:
                    chip = Convert.ToInt64(gameWinData.seat3[0]);
                    break;
                case 4:
                    chip = Convert.ToInt64(gameWinData.seat4[0]);
                    break;
            }

            return chip;
        }
    }
}
