/*
 * Holds the client-side state of a four-seat card table and routes server messages into it.
 * RegisterMsg subscribes handlers for five message names: table_info and table_call messages, and
 * big-bang room queue entries, are appended to actionList, while table and dizhu messages are
 * handled at once by showing tips, storing results or raising UI events. StartGame checks and
 * normalises a room id, sends a quick_start request and opens the table window. When a game ends,
 * gameWinData must be set before PlayGameWinGoldFly runs. That method maps seat ids to the screen
 * positions 1001–1004 and passes win flags and chip changes to the effects controller.
 */
using Coffee.UIExtensions;
using DDZ.Table;
using DDZ.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class DDZBigBangManager : MonoSingleton<DDZBigBangManager>
    {
        #region 表状态

        /// <summary>
        /// Starts at idle (10) and is meant to hold one of the TABLE_STATE values below; those
        /// values are not contiguous.
        /// </summary>
        public int curTopState = TABLE_STATE_IDLE;
        /// <summary>
        /// 表状态: 发牌，主界面
        /// </summary>
        public const int TABLE_STATE_IDLE = 10;
        /// <summary>
        /// 表状态: 亮牌，定身份
        /// </summary>
        public const int TABLE_STATE_USER_BRIGHT_IDENTITY = 11;
        /// <summary>
        /// 表状态: 有人选牌
        /// </summary>
        public const int TABLE_STATE_USER_SELECT_CARDS = 12;
        /// <summary>
        /// 表状态: 有人出牌
        /// </summary>
        public const int TABLE_STATE_USER_DISCARD_CARDS = 13;
        /// <summary>
        /// 表状态: 有人叫地主
        /// </summary>
        public const int TABLE_STATE_USER_DIZHU = 15;

        /// <summary>
        /// 表状态: 倍数选择
        /// </summary>
        public const int TABLE_STATE_USER_JIABEI = 18;

        /// <summary>
        /// 表状态: 打牌中
        /// </summary>
        public const int TABLE_STATE_PLAYING = 20;

        /// <summary>
        /// 表状态: 有人等表开始
        /// </summary>
        public const int TABLE_STATE_WAITING_START = 99;

        /// <summary>
        /// 表状态: 结算
        /// </summary>
        public const int TABLE_STATE_FINAL = 199;
        #endregion
        #region 本地辅助状态
        /// <summary>
        /// Local helper states. ST_CALL, ST_JIABEI and ST_FINAL reuse the values 15, 18 and 199
        /// from the table states, and ST_READY (20) equals TABLE_STATE_PLAYING, so comparing a
        /// local state with a table-state constant by value can match across the two sets.
        /// </summary>
        public const int ST_NULL = -1;
        public const int ST_IDLE = 0;
        public const int ST_CALL = 15;
        /// <summary>
        /// 加倍状态
        /// </summary>
        public const int ST_JIABEI = 18;

        public const int ST_READY = 20;// 准备好了可以开始游戏，告诉服务器
        public const int ST_PLAYING = 30;// 正在表里打牌
        public const int ST_FINAL = 199;// 积分统计

        #endregion

        public bool callModeGrab;
        public bool calledGrab;
        public int leftGender;
        // 左家性别
        public int rightGender;
        // 右家性别
        public int oppositeGender;
        // 对家性别
        public int myGender;
        // 自己性别
        public int called;
        // 是否叫过地主
        public bool isMyOutTurn;// 当前轮到自己出牌
        public List<int> topcards = new List<int>();
        public bool isNewRound = false;
        public int myIdentity = 0;
        /// <summary>
        /// Indexed by identity code: 0 is empty, 1 is 明地主, 2 is 暗地主 and 3 is 农民. CheckIsWin treats
        /// codes 1 and 2 as the landlord side.
        /// </summary>
        public List<string> identityList = new List<string>() { "", "明地主", "暗地主", "农民" };
        public int brightIdentutyTime = 0;//明牌定身份第几次
        public List<int> selectCards = new List<int>();// 暂时选中的牌

        public List<int> selectGetCards = new List<int>();// 趴在桌面上选的牌张

        public TableCallGameReady gameReady;

        public List<List<int>> discardCard = new List<List<int>>();
        public int canCatchCardsServer = 0;
        public bool canShowDesignationAni = true;


        public TableInfo tableInfo;

        public TableSeat showSeatInfo;//入座成功的 座位数据

        public Dictionary<int, TableSeat> tableseatDict;
        /// <summary>
        /// 消息解析队列
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();

        public JiabeiInfo myJiabeiInfo;

        public TableCallGameWin gameWinData = null;

        public int topCardTypeId;

        public int topBombTypeId;

        /// <summary>
        /// Set by RegisterMsg and cleared by UNRegisterMsg, so repeated calls neither subscribe the
        /// handlers twice nor unsubscribe them twice.
        /// </summary>
        private bool isregmsg = false;

        public bool inGame = false;
        public bool inTable = false;
        public bool inQuene = false;
        /// <summary>
        /// Copied into every quick_start request that StartGame builds.
        /// </summary>
        public int innerTable = 0;
        public bool hasSuperJiabei = false;

        //当前玩家座位
        public int mySeatId;
        /// <summary>
        /// Seat ids of the other three players relative to mySeatId; SeatIdToIntSeatPosition and
        /// PlayGameWinGoldFly compare seat ids against them to pick a screen position.
        /// </summary>
        public int leftSeatId;
        public int rightSeatId;
        public int oppositeSeatId;
        public int dizhuSeatId;
        public int anDizhuSeatId;
        //剩余牌数量
        public int dizhuCardNum;


        //我自己的关键资产
        //1.计分卡
        public int ccrc = 0;

        public List<List<int>> tips;

        //允许加倍
        public bool canJiabei;

        public long multi = 0;//分数倍率，用于加倍刷新
        /// <summary>
        /// Defaults of 1 make an unset seat or pushed multiplier act as no doubling.
        /// </summary>
        public int jiabeiMulti = 1; //服务组推送的倍数信息
        public int mySeatJiabei = 1;//本桌我座位的加倍信息
        public int leftSeatJiabei = 1;// 左  
        public int rightSeatJiabei = 1;// 右
        public int oppositeSeatJiabei = 1;// 对家
        public bool selfIsWin = false;
        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;
        public TableBuyCoin tableBuyCoinInfo;

        /// <summary>
        /// 注册消息
        /// </summary>
        public void RegisterMsg()
        {
            // Returns early on a repeat call so each handler is subscribed only once per
            // register/unregister cycle.
            if (isregmsg) return;
            isregmsg = true;
            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);//进入房间消息
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);

            // Opens the table window only when it is not already active; StartGame makes the same
            // check.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableBigBang>();
            }
        }

        /// <summary>
        /// 反注册消息
        /// </summary>
        public void UNRegisterMsg()
        {
            // Does nothing if RegisterMsg has not run, or if unregistration has already happened.
            if (!isregmsg) return;
            isregmsg = false;
            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);

            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);

            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);

            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }
        /// <summary>
        /// 处理有关表的消息
        /// </summary>
        /// <param name="netpackage"></param>
        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            // Only enqueues; table_info and table_call packages are handled later, in arrival
            // order, by whatever drains actionList.
            this.actionList.Enqueue(netpackage);
        }



        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            this.actionList.Enqueue(netpackage);
        }

        /// <summary>
        /// 处理有关房间的消息
        /// </summary>
        /// <param name="netpackage"></param>
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            // Room info is updated for every room message before the action is looked at, so
            // non-queue room actions still change the current room.
            RoomCmdResult result = (netpackage.registerObj as RoomCmdPackage).result;

            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(result.roomId, result.mixId);

            // Only enter_room_queue for a big-bang room is queued, marks the player as queued and
            // notifies the UI; every other room action stops after the room info update.
            if (result.action.Equals("enter_room_queue"))
            {
                if (MonoSingleton<RoomMgr>.Instance.isBigBangRoom(result.roomId))
                {
                    this.actionList.Enqueue(netpackage);
                    this.inQuene = true;
                    Singleton<DefendingAnchorMgr>.Instance._supeiResult = result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_IN_SUPEI, result.enableBaseCardItem);
                }
            }
        }

        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            TableCmdResult result = (netpackage.registerObj as TableCmdPackage).result;
            //具体处理方法
            string _showText = null;
            string action = result.action;
            if (action != null)
            {
                // Only buySuperJiabei is acted on. errCode 0 shows a fixed tip and any other code
                // shows the server's errMsg; the null check skips the tip only when errMsg is
                // null.
                if (action == "buySuperJiabei")
                {
                    if (result.errCode == 0)
                    {
                        _showText = "已自动使用超级加倍";
                    }
                    else
                    {
                        _showText = result.errMsg;
                    }
                    if (_showText != null)
                    {
                        GameCommon.ShowTips(_showText);
                    }
                }
            }
        }

        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            if (action != null)
            {
                // getScoreboardTablePluginInfo stores the scoreboard result and raises its event;
                // table_pay_notify falls through to store the buy-coin result; any other action
                // returns without doing anything.
                if (!(action == "getScoreboardTablePluginInfo"))
                {
                    if (!(action == "table_pay_notify"))
                        return;
                }
                else
                {
                    this.tableGetScoreboardTablePluginInfo = (netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO);

                    return;
                }
                this.tableBuyCoinInfo = (netpackage.registerObj as TableGetScorePackage).result;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY);
            }
        }
        public void StartGame(bool mingpai = false)
        {
            this.StartGame(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId, mingpai);
        }

        public void StartGame(int roomId, string mixId, bool mingpai = false)
        {
            // Long ids are cut back to their leading digits by integer division, e.g. 12340005 /
            // 10000 = 1234.
            if (roomId > 10000000)
            {
                roomId = roomId / 10000;
            }
            // A zero id or a non-big-bang room logs an error and returns before any room state is
            // changed or a request is sent.
            if (roomId == 0 || !MonoSingleton<RoomMgr>.Instance.isBigBangRoom(roomId)) 
            {
                QDebug.LogError($"炸弹大乱斗 房间信息不正确！roomId ： {roomId}");
                return;
            }
            // The current room keeps the shortened id, while the session lookup and the request
            // use the id after ToBigRoomId converts it.
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId,mixId);
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            Sessions session = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(roomId);
     
            QuickStartVo _quickStart = (QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo);
            // playMode comes from the session found for the converted room id, and segment is
            // always sent as 10.
            _quickStart.playMode = session.playMode;
            _quickStart.segment = 10;
            _quickStart.roomId = roomId;
            _quickStart.mixId = mixId;
            _quickStart.mingpaistart = mingpai;
            _quickStart.innerTable = this.innerTable;

            // Sent with the "normal" mode; the user-title request follows the start request.
            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(_quickStart, "normal");

            Singleton<UserTitleMgr>.Instance.SendReqUserTitle();
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableBigBang>();
            }
        }

        /// <summary>
        /// Maps a seat id to a screen position: 1001 is self, 1002 left, 1003 right, 1004 opposite,
        /// and -1 means no match. Left, right and opposite are checked before self, so if seat
        /// fields hold equal values the earlier match wins; e.g. with every field still 0, seat 0
        /// gives 1002.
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
        /// Seat ids are 1-based and index identity at seatId - 1. A landlord-side identity (1 or 2)
        /// wins when dizhuwin == 1. Any other identity, an out-of-range seat or an empty list falls
        /// to the last line and wins when dizhuwin != 1; e.g. seat 3 with identity[2] = 3 and
        /// dizhuwin 0 gives true.
        /// </summary>
        public bool CheckIsWin(int seatId)
        {
            if (this.gameWinData.identity != null && this.gameWinData.identity.Count > 0)
            {
                int seatIndex = seatId - 1;
                if (seatIndex > -1 && seatIndex < this.gameWinData.identity.Count)
                {
                    int identity = this.gameWinData.identity[seatId - 1];
                    if (identity == 1 || identity == 2)
                    {
                        return this.gameWinData.dizhuwin == 1;
                    }
                }
            }
            return this.gameWinData.dizhuwin != 1;
        }

        /// <summary>
        /// Both dictionaries use the same screen-position keys as SeatIdToIntSeatPosition, so the
        /// effects controller can pair each seat's win flag with its chip change.
        /// </summary>
        public void PlayGameWinGoldFly()
        {
            Dictionary<int, bool> dictionary = new Dictionary<int, bool>();
            dictionary[1001] = this.CheckIsWin(this.mySeatId);
            dictionary[1002] = this.CheckIsWin(this.leftSeatId);
            dictionary[1003] = this.CheckIsWin(this.rightSeatId);
            dictionary[1004] = this.CheckIsWin(this.oppositeSeatId);
            // Stored so later code can read the local result without recomputing it from
            // gameWinData.
            this.selfIsWin = this.CheckIsWin(this.mySeatId);
            Dictionary<int, long> dictionary2 = new Dictionary<int, long>();
            dictionary2[1001] = this.GetChangeChipBySeatId(this.mySeatId);
            dictionary2[1002] = this.GetChangeChipBySeatId(this.leftSeatId);
            dictionary2[1003] = this.GetChangeChipBySeatId(this.rightSeatId);
            dictionary2[1004] = this.GetChangeChipBySeatId(this.oppositeSeatId);

            DDZBigBangTableFxCtrl.Instance.PlayFxGoldFly(dictionary, dictionary2);
        }

        /// <summary>
        /// Seats 1–4 read the first element of seat1–seat4 and convert it to long; any other seat
        /// id returns 0.
        /// </summary>
        public long GetChangeChipBySeatId(int seatId)
        {
            long result = 0L;
            switch (seatId)
            {
                case 1:
                    result = Convert.ToInt64(this.gameWinData.seat1[0]);
                    break;
                case 2:
                    result = Convert.ToInt64(this.gameWinData.seat2[0]);
                    break;
                case 3:
                    result = Convert.ToInt64(this.gameWinData.seat3[0]);
                    break;
                case 4:
                    result = Convert.ToInt64(this.gameWinData.seat4[0]);
                    break;
            }
            return result;
        }
    }
}
