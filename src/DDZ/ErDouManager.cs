/*
 * Holds the shared state of a two-player landlord table (seat ids, landlord seat, call and double
 * flags, the current top play and the table snapshot) and connects it to the message service.
 * RegisterMsg subscribes the handlers once and opens the table window. table_info, table_call and
 * matching room messages are only queued in actionList for later processing, while table and dizhu
 * messages are handled at once. StartGame sends the quick-start request for the current room, and
 * the settlement helpers turn gameWinData into per-position win flags and chip changes for the
 * gold-fly effect.
 */
using System;
using System.Collections.Generic;

using DG.Tweening;

using System.Collections;


using System.Runtime.CompilerServices;
using UnityEngine;
using DDZ.UI;
using DDZ.Table;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DDZ
{
    public class ErDouManager : MonoSingleton<ErDouManager>
    {
        public int curTopState;
        
        //服务器状体
        public const int TABLE_STATE_IDLE = 10;      //牌桌的状态  没人=10
        public const int TABLE_STATE_USER_DIZHU = 15;      //牌桌的状态  空闲在叫地主状态，15
        public const int TABLE_STATE_USER_JIABEI = 18;   //茶品的状态 在加倍状态
        public const int TABLE_STATE_PLAYING = 20;         //牌桌的状态  正在玩游戏20
        public const int TABLE_STATE_WAITING_START = 99;    //牌桌的状态  等待下局开始=99
        public const int TABLE_STATE_FINAL = 199;      //牌桌的状态  已经结算的状态

        //位置状态
        public const int ST_NULL = -1;       //position还是空状态
        /// <summary>
        /// Seat states, compared with TableSeat.state and the seat views' curStat. They are a
        /// separate scale from the TABLE_STATE_ values above, even where the numbers match.
        /// </summary>
        public const int ST_IDLE = 0;        //空闲在等等人
        public const int ST_CALL = 15;        //已经坐下玩家    15=叫地主
        public const int ST_JIABEI = 18;     //加倍
        public const int ST_READY = 20;      //已经结束的状态
        public const int ST_PLAYING = 30;    //播放中的状态
        public const int ST_FINAL = 199;       //一定数量后清零，也可以用这个状态表示已经离开牌桌（机器人离开牌桌）

        /// <summary>
        /// When true, the left view shows the calling phase with grab wording, and calledGrab picks
        /// between the grab and call labels.
        /// </summary>
        public bool callModeGrab;
        public bool calledGrab;
        public int leftGender;
        public int myGender;
        public int called;//Top出手的牌
        public bool isMyOutTurn;
        public bool isNewRound;
        /// <summary>
        /// Cards of the current top play; the left view passes them to the voice helpers when
        /// choosing a pass or beat line.
        /// </summary>
        public List<int> topcards = new List<int>();

        public TableInfo tableInfo;
        public TableSeat showSeatInfo; // 显示的座位节点
        public Dictionary<int, TableSeat> tableseatDict;


        public JiabeiInfo myJiabeiInfo;
        public TableCallGameWin gameWinData;
        public int topCardTypeId = 0;

        private bool isregmsg;
        public bool inGame;

        public bool inQuene;
        public int innerTable;
        public int grabCard = -1;   //服务器没发给我，自己处理
        public bool hasSuperJiabei;
        public int jiabeiMulti = 1; //服务端没发直接修改的
        public int mySeatJiabei = 1;
        public int leftSeatJiabei = 1;
        public int canCatchCardsServer;
        /// <summary>
        /// isregmsg makes repeated calls harmless: the handlers are added only once until
        /// UNRegisterMsg resets the flag. The table window is opened only if it is not already
        /// active.
        /// </summary>
        public void RegisterMsg()
        {
            if (isregmsg) return;
            isregmsg = true;
            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.RegisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableErdou>(null);
            }
        }

        /// <summary>
        /// Acts only after a successful RegisterMsg and removes the same five handlers; it does not
        /// close the table window.
        /// </summary>
        public void UNRegisterMsg()
        {
            if (!isregmsg) return;
            isregmsg = false;
            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("table", ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }

        /// <summary>
        /// First-in first-out buffer of received messages. The handlers here only enqueue, so
        /// arrival order is kept for whatever drains the queue.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();
        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }
        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }
        //继续游戏等继续游戏加入房间，就是开始游戏了,要在
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            RoomCmdPackage sfspackage = netpackage.registerObj as RoomCmdPackage;
            RoomCmdResult roomResult = sfspackage.result;
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomResult.roomId, roomResult.mixId);
            if (roomResult.action.Equals("enter_room_queue") && MonoSingleton<RoomMgr>.Instance.isERDOURoom(roomResult.roomId))
            {
                actionList.Enqueue(netpackage);
                inQuene = true;
                Singleton<DefendingAnchorMgr>.Instance._supeiResult = roomResult;
                EventCenter.Instance.SendEvent(EventEnum.EventEnumInner.ErDouBaobeiSwitch, roomResult.enableBaseCardItem);

            }
        }

        /// <summary>
        /// Handles item purchase replies. On success a fixed tip is shown, and for the base-card
        /// item bcdesc and bcmulti are also sent through ShowBaseCard. On failure the server's
        /// errMsg is shown, or nothing if it is null. Other actions are ignored.
        /// </summary>
        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            TableCmdResult result = (netpackage.registerObj as TableCmdPackage).result;
            string tips = null;
            switch (result.action)
            {
                //二人斗超级加倍道具
                case "buySuperJiabei":
                    if (result.errCode == 0)
                    {
                        tips = "已自动使用超级加倍";
                    }
                    else
                    {
                        tips = result.errMsg;
                    }
                    if (tips != null)
                    {
                        GameCommon.ShowTips(tips);
                    }
                    break;
                //二人斗宝贝图标
                case "buyBaseCardItem":
                    if (result.errCode == 0)
                    {
                        tips = "已自动使用看底牌";
                        ShowBaseCardParam bcParam = new ShowBaseCardParam();
                        bcParam.bcdesc = result.bcdesc;
                        bcParam.bcmulti = result.bcmulti;
                        EventCenter.Instance.SendEvent(EventEnum.EventEnumInner.ShowBaseCard, bcParam);
                    }
                    else
                    {
                        tips = result.errMsg;
                    }
                    if (tips != null)
                    {
                        GameCommon.ShowTips(tips);
                    }
                    break;
            }
        }

        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;

        /// <summary>
        /// Only getScoreboardTablePluginInfo is handled. The result is cached before the event is
        /// sent, so listeners can read it from tableGetScoreboardTablePluginInfo.
        /// </summary>
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            string action = netpackage.ActionName;
            switch (action)
            {
                case "getScoreboardTablePluginInfo":
                    tableGetScoreboardTablePluginInfo = (netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage).result;
                    EventCenter.Instance.SendEvent(EventEnum.EventEnumInner.TableGetScoreboardTablePluginInfo);
                    break;
            }
        }


        /// <summary>
        /// Builds and sends quick_start for the current room. An id above 10000000 is first cut by
        /// four digits, for example 12345678 becomes 1234. A zero or non-ERDOU id logs an error and
        /// aborts. Otherwise the saved room is updated, the id is converted by ToBigRoomId, and
        /// playMode is taken from that room's sessions. It also requests user titles and opens the
        /// table window if it is not open.
        /// </summary>
        public void StartGame(bool mingpai = false)
        {
            int roomid = MonoSingleton<RoomMgr>.Instance.curRoomId;
            string mixId = MonoSingleton<RoomMgr>.Instance.curMixId;
            if (roomid > 10000000)
            {
                roomid /= 10000;
            }
            if(roomid == 0 || !MonoSingleton<RoomMgr>.Instance.isERDOURoom(roomid))
            {
                QDebug.LogError("二人斗地主 房间信息不正确！roomId ： "+ roomid);
                return;
            }
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomid, mixId);
            roomid = GlobalFunc.Instance.ToBigRoomId(roomid);
            Sessions ses = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(roomid);
            QuickStartVo quickStartVo = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start").@params as QuickStartVo;
            quickStartVo.playMode = ses.playMode;
            quickStartVo.segment = TABLE_STATE_IDLE;
            quickStartVo.roomId = roomid;
            quickStartVo.mixId = mixId;
            quickStartVo.mingpaistart = mingpai;
            quickStartVo.innerTable = ErDouManager.Instance.innerTable;
            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(quickStartVo);
            Singleton<UserTitleMgr>.Instance.SendReqUserTitle();
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableErdou>(null);
            }
        }
        //根据seatid判断是自己还是另外一位
        public int SeatIdToIntSeatPosition(int seatId)
        {
            if (seatId == leftSeatId)
            {
                return IntSeatPosition.Left;
            }
            else if (seatId == mySeatId)
            {
                return IntSeatPosition.Bottom;
            }
            return -1;
        }

        public int mySeatId;
        public int leftSeatId;
        public int dizhuSeatId;
        public int ccrc;
        public int rangpaiNum;
        public int multi;
        public bool selfIsWin;

        /// <summary>
        /// Win flags per position come from dizhuwin and from which seat is the landlord. If
        /// neither my seat nor the left seat equals dizhuSeatId, the flags stay empty and selfIsWin
        /// keeps its old value. Chip changes are read for both positions in every case.
        /// </summary>
        public void PlayGameWinGoldFly()
        {
            var isWinDic = new Dictionary<int, bool>();
            if (gameWinData.dizhuwin == 1)
            {//地主赢
                if (mySeatId == dizhuSeatId)
                {
                    isWinDic[IntSeatPosition.Bottom] = true;
                    isWinDic[IntSeatPosition.Left] = false;
                    selfIsWin = true;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    isWinDic[IntSeatPosition.Bottom] = false;
                    isWinDic[IntSeatPosition.Left] = true;
                    selfIsWin = false;
                }
            }
            else
            {//农民赢
                if (mySeatId == dizhuSeatId)
                {
                    isWinDic[IntSeatPosition.Bottom] = false;
                    isWinDic[IntSeatPosition.Left] = true;
                    selfIsWin = false;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    isWinDic[IntSeatPosition.Bottom] = true;
                    isWinDic[IntSeatPosition.Left] = false;
                    selfIsWin = true;
                }
            }
            var chipDic = new Dictionary<int, long>();
            chipDic[IntSeatPosition.Bottom] = GetChangeChipBySeatId(mySeatId);
            chipDic[IntSeatPosition.Left] = GetChangeChipBySeatId(leftSeatId);
            JDTableFxCtrl.Instance.PlayFxGoldFly(isWinDic, chipDic);
        }
        //根据座位得到钱的字段,
        public long GetChangeChipBySeatId(int seatId)
        {
            long getChip = 0;
            switch (seatId)
            {
                case 1:
                    getChip = Convert.ToInt64(gameWinData.seat1[0]);
                    break;
                case 2:
                    getChip = Convert.ToInt64(gameWinData.seat2[0]);
                    break;
                case 3:
                    getChip = Convert.ToInt64(gameWinData.seat3[0]);
                    break;
                case 4:
                    getChip = Convert.ToInt64(gameWinData.seat4[0]);
                    break;
            }
            return getChip;
        }
    }
}
