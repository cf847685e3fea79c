/*
 * Holds the client-side state of a three-seat card table and routes server messages for it.
 * RegisterMsg subscribes handlers with QMsgService for table_info, table_call, room, table and
 * dizhu messages and opens the table window, and UNRegisterMsg removes them. table_info and
 * table_call packets, and room packets that report entering a JD room queue, are only enqueued in
 * actionList. table and dizhu packets are handled at once by showing tips or storing results and
 * then raising EventCenter events. StartGame builds and sends a quick_start request, and the
 * settlement code maps server seat ids to the fixed positions 1001 to 1003 to drive the gold-fly
 * effect.
 */
using DG.Tweening;
using DDZ;
using DDZ.Table;
using DDZ.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// A MonoSingleton, so other code reaches the single table manager through Instance, as this
    /// class does with RoomMgr, DDZUIMgr and FansMatchJDTableFxCtrl310.
    /// </summary>
    public class FansMatchJDManager310 : MonoSingleton<FansMatchJDManager310>
    {
        public bool isGoLaiziPlayMode { get; set; }

        public int curTopState;

        public List<int> topcards = new List<int>();

        #region 状态
        /// <summary>
        /// Of this set only TABLE_STATE_IDLE is used here: StartGame sends it as the segment of the
        /// quick_start request.
        /// </summary>
        public const int TABLE_STATE_IDLE = 10;             //空闲中
        public const int TABLE_STATE_USER_DIZHU = 15;       //叫地主阶段
        public const int TABLE_STATE_USER_JIABEI = 18;      //加倍阶段
        public const int TABLE_STATE_PLAYING = 20;          //可以进入游戏
        public const int TABLE_STATE_WAITING_START = 99;    //等待游戏开始中
        public const int TABLE_STATE_FINAL = 199;           //游戏结束

        /// <summary>
        /// The values 15, 18, 20 and 199 appear in both sets, and 20 is READY here but PLAYING
        /// above, so compare a state only against the set it came from.
        /// </summary>
        public const int ST_NULL = -1;      //未定义
        public const int ST_IDLE = 0;       //空闲状态
        public const int ST_CALL = 15;      //叫地主
        public const int ST_JIABEI = 18;    //加倍
        public const int ST_READY = 20;     //准备中.
        public const int ST_PLAYING = 30;   //游戏中
        public const int ST_FINAL = 199;    // 199 永远无法匹配 客户端： 作为 游戏结束状态
        #endregion

        public bool canShowDesignationAni = true;

        /// <summary>
        /// A FIFO of raw packets filled by the table_info, table_call and queued-room handlers;
        /// nothing in this class dequeues it.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();


        public bool callModeGrab = false;  //抢地主模式
        public bool calledGrab = false;    // 如果是抢地主模式， 那么为true


        public int leftGender = 0;    // 左边玩家性别
        public int rightGender = 0;   //右边玩家性别
        public int myGender = 0;      // 我的性别

        public int called = 0;

        public bool isMyOutTurn;     //是否该我出牌
        public bool isNewRound;      //是否是 新的一轮

        public int canCatchCardsServer = 0; //能否抢

        public TableInfo tableInfo;                       // 牌桌信息
        public TableCallGameReady gameReady;     //准备
        public TableSeat showSeatInfo;                    // 牌桌上四个位置的玩家信息 -传入事件用
        public Dictionary<int, TableSeat> tableseatDict;
        #region mygame

        public JiabeiInfo myJiabeiInfo;             // 加倍信息
        public int jiabeiMulti = 1;                                    // 加倍倍数

        public int mySeatJiabei = 1;                                   //记录座位上玩家的加倍倍数
        public int leftSeatJiabei = 1;
        public int rightSeatJiabei = 1;

        public TableCallGameWin gameWinData;   //游戏结束结算信息，包括每个座位的籌碼數
        
        public GameFinishGaSendInfo gameFinishGaInfo;                   //游戏完成后一些信息
        #endregion

        #region 当前桌面牌型属于第几个

        public int topCardTypeId = 0;                                 //桌面牌牌型第几个大类之一
        public int topBombTypeId;         //最大炸弹类型第几个

        #endregion

        /// <summary>
        /// Guards that keep handlers from being registered twice; they are tracked separately
        /// because RegisterRoomMsg can be called on its own.
        /// </summary>
        private bool isregmsg = false;
        private bool isRegistRoom = false;


        public bool inGame;          //是否在游戏中

        public bool inTable;         //在游戏桌

        public bool inQuene;         //在排队

        /// <summary>
        /// 当前桌牌的内部号
        /// </summary>
        public int innerTable = 0;

        /// <summary>
        /// Safe to call repeatedly, since the flag makes later calls return at once. The room
        /// handler goes through RegisterRoomMsg, whose own flag stops a second subscription if it
        /// was already registered on its own.
        /// </summary>
        public void RegisterMsg()
        {
            if (isregmsg)
                return;
            isregmsg = true;

            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            RegisterRoomMsg();
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);

            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableJD_FansMatch310>();
            }
        }


        public void RegisterRoomMsg()
        {
            if (isRegistRoom)
                return;
            isRegistRoom = true;

            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
        }

        /// <summary>
        /// Clears both flags before unsubscribing, so a later RegisterMsg adds all five handlers
        /// again. If only RegisterRoomMsg was ever called, isregmsg is false, this returns early,
        /// and the room handler stays subscribed.
        /// </summary>
        public void UNRegisterMsg()
        {
            if (!isregmsg)
                return;
            isregmsg = false;
            isRegistRoom = false;

            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }

        /// <summary>
        /// 接收基础桌牌信息数据包 table_info
        /// </summary>
        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            // The packet is stored as received; no parsing happens here.
            actionList.Enqueue(netpackage);
        }
        /// <summary>
        /// 接收table_call消息报包
        /// </summary>
        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }
        /// <summary>
        /// 监听 房间数据包
        /// </summary>
        /// <param name="netpackage"></param>
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            // A missing packet, payload or payload of another type is ignored.
            if (netpackage == null || netpackage.registerObj == null) return;
            RoomCmdPackage roompackage = netpackage.registerObj as RoomCmdPackage;

            if (roompackage == null) return;

            RoomCmdResult roominfo = roompackage.result;
            // The current room is updated from every room packet, whatever its action, before the
            // action is checked.
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roominfo.roomId, roominfo.mixId);

            // Only entering the queue of a JD room is queued for processing. It marks the client
            // as queued and tells the UI whether the base-card item is enabled.
            if (roominfo.action.Equals("enter_room_queue") && MonoSingleton<RoomMgr>.Instance.isJDRoom(roominfo.roomId))
            {
                actionList.Enqueue(netpackage);
                inQuene = true;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_IN_SUPEI, roominfo.enableBaseCardItem);
            }
        }
        /// <summary>
        /// 监听 table 数据包  超级加倍 / 看底牌 购买结果
        /// </summary>
        /// <param name="netpackage"></param>
        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            // Handles the results of the two purchases. Success shows a fixed tip, and failure
            // shows the server's errMsg. Any other action is ignored.
            TableCmdPackage pack = netpackage.registerObj as TableCmdPackage;

            TableCmdResult res = pack.result;

            string note = null;
            switch (res.action)
            {
                case "buySuperJiabei":
                    if (res.errCode == 0)
                    {
                        note = "已自动使用超级加倍";
                    }
                    else
                    {
                        note = res.errMsg;
                    }

                    // note is null here only when a failed result carries no errMsg, in which case
                    // no tip is shown.
                    if (note != null)
                        GameCommon.ShowTips(note);
                    break;
                case "buyBaseCardItem":
                    if (res.errCode == 0)
                    {
                        note = "已自动使用看底牌";
                        // A successful base-card purchase also forwards the server's bcdesc and
                        // bcmulti to the UI so the base cards can be shown.
                        ShowBaseCardParam param = new ShowBaseCardParam();
                        param.bcdesc = res.bcdesc;
                        param.bcmulti = res.bcmulti;
                        EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_COM_BASE_CARD_SHOW, param);
                    }
                    else
                    {
                        note = res.errMsg;
                    }

                    if (note != null)
                        GameCommon.ShowTips(note);
                    break;
            }
        }

        /// <summary>
        /// Routes by ActionName, stores each result in its field at the end of the class, and
        /// raises an event so the UI can read the new value.
        /// </summary>
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            switch (action)
            {
                case "getScoreboardTablePluginInfo":
                    TableGetScoreboardTablePluginInfoPackage infoPackage =
                        netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage;
                    tableGetScoreboardTablePluginInfo = infoPackage.result;

                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO);
                    break;

                case "table_pay_notify":

                    TableGetScorePackage package = netpackage.registerObj as TableGetScorePackage;
                    this.tableBuyCoinInfo = package.result;

                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY);
                    break;
                case "bonusMatchRanks":

                    VideoRankInfoPackage rankPackage = netpackage.registerObj as VideoRankInfoPackage;
                    videoRankData = rankPackage.result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_SYSTEM_REFRASH_TABLERANK);
                    break;
                case "systemCupMatchRanks":

                    // Cup-match ranks are taken only while no ranks are stored. Once
                    // bonusMatchRanks or an earlier cup packet has filled videoRankData, later cup
                    // packets are dropped.
                    if (videoRankData == null)
                    {
                        VideoRankInfoPackage rankPackage1 = netpackage.registerObj as VideoRankInfoPackage;
                        videoRankData = rankPackage1.result;
                        EventCenter.Instance.SendEvent(UIEventType.UI_SYSTEM_REFRASH_TABLERANK);
                    }
                    break;
            }


        }

       

        /// <summary>
        /// 开始游戏 quick_start
        /// </summary>
        /// <param name="mingpai"></param>
        public void StartGame(bool mingpai = false)
        {
            // Uses the room and mix ids that RoomMgr currently holds, for example those set by the
            // last room packet.
            StartGame(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId, mingpai);
        }

        /// <summary>
        /// 开始游戏 quick_start
        /// </summary>
        /// <param name="roomId"></param>
        public void StartGame(int roomId, string mixId, bool mingpai = false)
        {
            // Long ids are cut to their leading digits by integer division; for example 20010001
            // becomes 2001.
            if (roomId > 10000000)
                roomId = roomId / 10000;

            // Nothing is sent for a zero id or a room RoomMgr does not treat as a JD room; it is
            // only logged.
            if (roomId == 0 || !MonoSingleton<RoomMgr>.Instance.isJDRoom(roomId))
            {
                Debug.Log("<color=red>经典/不洗牌/疯狂炸弹 房间信息不正确！roomId ： </color>" + roomId);
                return;
            }

            // The short id is stored as current, while the request below carries the id produced
            // by ToBigRoomId.
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId, mixId);

            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);

            session = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(roomId);
            // The laizi variant sends the fixed mode "combo_bomb_laizi", and other rooms use the
            // session's playMode. The value is also kept in GaPlayMode.
            GaPlayMode = MonoSingleton<RoomMgr>.Instance.isGoLaiziPlayMode(roomId) ? "combo_bomb_laizi" : session.playMode;

            // Takes the params object of a base quick_start package and fills it in place before
            // it is sent.
            QuickStartVo param = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo;
            param.playMode = GaPlayMode;
            param.segment = TABLE_STATE_IDLE; // 开始游戏

            param.roomId = roomId;
            param.mixId = mixId;

            param.mingpaistart = mingpai;
            param.innerTable = innerTable;

            // The request goes out through RoomMgr with the "normal" tag. A user-title request
            // follows, and the table window is opened if it is not already shown.
            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(param, "normal");

            Singleton<UserTitleMgr>.Instance.SendReqUserTitle();
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableJD_FansMatch310>();
            }
        }


        /// <summary>
        /// Set by StartGame to the play mode it sent.
        /// </summary>
        public string GaPlayMode;

        public bool isMatch_Score = true;               //是否是计分赛

        public Sessions session;

        public bool hasSuperJiabei = false;      //是否买了超级加倍

        /// <summary>
        /// Maps a server seat id to a position code: 1002 left, 1003 right, 1001 self, and -1 for
        /// no match. Checks run in that order, so if ids are equal, for example all still 0, left
        /// wins and seatId 0 returns 1002.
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
            if (seatId == this.mySeatId)
            {
                return 1001;
            }
            return -1;
        }

        public int mySeatId; // 我的seatid

        public int leftSeatId; // 左边玩家 的 seatid

        public int rightSeatId; // 右边玩家 的 seatid

        /// <summary>
        /// The landlord's seat id, compared with the three seat ids in PlayGameWinGoldFly; it
        /// starts at 0.
        /// </summary>
        public int dizhuSeatId = 0;

        public int ccrc = 0;

        public List<List<int>> tips;

        public bool canJiabei = false;      /// 当前可加倍？

        public int multi;               // 倍数
        public bool selfIsWin;

        /// <summary>
        /// 播放 结算 的动效
        /// </summary>
        public void PlayGameWinGoldFly()
        {
            // Win flags per position: when dizhuwin is 1 only the landlord's position wins,
            // otherwise the other two do. For example, if the left player is landlord and loses,
            // 1001 and 1003 are true. If dizhuSeatId matches none of the three seats, the map
            // stays empty and selfIsWin keeps its last value.
            Dictionary<int, bool> _hdlist = new Dictionary<int, bool>();

            if (this.gameWinData.dizhuwin == 1) //地主赢
            {
                if (this.mySeatId == this.dizhuSeatId)
                {
                    _hdlist[1001] = true;
                    _hdlist[1002] = false;
                    _hdlist[1003] = false;
                    selfIsWin = true;
                }
                else if (this.leftSeatId == this.dizhuSeatId)
                {
                    _hdlist[1001] = false;
                    _hdlist[1002] = true;
                    _hdlist[1003] = false;
                    selfIsWin = false;
                }
                else if (this.rightSeatId == this.dizhuSeatId)
                {
                    _hdlist[1001] = false;
                    _hdlist[1002] = false;
                    _hdlist[1003] = true;
                    selfIsWin = false;
                }
            }
            else
            {
                if (this.mySeatId == this.dizhuSeatId)
                {
                    _hdlist[1001] = false;
                    _hdlist[1002] = true;
                    _hdlist[1003] = true;
                    selfIsWin = false;
                }
                else if (this.leftSeatId == this.dizhuSeatId)
                {
                    _hdlist[1001] = true;
                    _hdlist[1002] = false;
                    _hdlist[1003] = true;
                    selfIsWin = true;
                }
                else if (this.rightSeatId == this.dizhuSeatId)
                {
                    _hdlist[1001] = true;
                    _hdlist[1002] = true;
                    _hdlist[1003] = false;
                    selfIsWin = true;
                }
            }

            // Chip changes are looked up per server seat id and stored under the same position
            // codes as the win flags, so the effect can pair them.
            Dictionary<int, long> _webChange = new Dictionary<int, long>();
            _webChange[1001] = GetChangeChipBySeatId(mySeatId);
            _webChange[1002] = GetChangeChipBySeatId(leftSeatId);
            _webChange[1003] = GetChangeChipBySeatId(rightSeatId);

            FansMatchJDTableFxCtrl310.Instance.PlayFxGoldFly(_hdlist, _webChange);
        }

        /// <summary>
        /// 座位ID 找 变化的值
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        public long GetChangeChipBySeatId(int seatId)
        {
            // Seats 1 to 4 read the first element of the matching seat array in gameWinData and
            // convert it with Convert.ToInt64. Any other id returns 0, and gameWinData must be set
            // before this is called.
            long chipChange = 0;
            switch (seatId)
            {
                case 1:
                    chipChange = System.Convert.ToInt64(gameWinData.seat1[0]);
                    break;

                case 2:
                    chipChange = System.Convert.ToInt64(gameWinData.seat2[0]);
                    break;

                case 3:
                    chipChange = System.Convert.ToInt64(gameWinData.seat3[0]);
                    break;

                case 4:
                    chipChange = System.Convert.ToInt64(gameWinData.seat4[0]);
                    break;
            }

            return chipChange;
        }
        public int showSpecialBgMusicThreshold = 2;

        /// <summary>
        /// Filled from table_pay_notify results in ProcessMsg_DiZhu, which then raises
        /// UI_TABLE_UPDATE_SCORE_COIN_BUY.
        /// </summary>
        public TableBuyCoin tableBuyCoinInfo;

        /// <summary>
        /// Filled from getScoreboardTablePluginInfo results, followed by
        /// UI_TABLE_UPDATE_SCOREBOARD_PLUGIN_INFO.
        /// </summary>
        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;

        /// <summary>
        /// Filled from bonusMatchRanks, or from systemCupMatchRanks while still null, followed by
        /// UI_SYSTEM_REFRASH_TABLERANK.
        /// </summary>
        public VideoRankData videoRankData;
    }
}
