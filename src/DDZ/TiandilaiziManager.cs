/*
 * Holds the shared table state for the TDLZ mode as a single MonoSingleton and connects server
 * messages to it. RegisterMsg hooks five message handlers once and opens the table window;
 * table-info, table-call and queue-entry messages are only put into actionList, while table and
 * dizhu messages are acted on at once through tips or events. StartGame normalises the current
 * room id and sends a quick_start request. The many public fields hold seats, wild card values,
 * multipliers and round results that handlers and UI read and write directly, and
 * PlayGameWinGoldFly needs gameWinData and the seat ids set before it runs.
 */
using QFramework;
using DDZ.UI;
using System.Collections.Generic;
using System;
using UnityEngine.Networking;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using DDZ.Table;

namespace DDZ
{
    //数据管理
    public class TiandilaiziManager : MonoSingleton<TiandilaiziManager>
    {
        public int curTopState;
        #region 状态
        /// <summary>
        /// 空闲状态， pc： wait_start
        /// 游戏没开始，玩家未准备
        /// </summary>
        public const int TABLE_STATE_IDLE = 10;
        /// <summary>
        /// 玩家叫地主
        /// </summary>
        public const int TABLE_STATE_USER_DIZHU = 15;
        /// <summary>
        /// 玩家加倍
        /// </summary>
        public const int TABLE_STATE_USER_JIABEI = 18;
        /// <summary>
        /// 玩家出牌 pc ： playing
        /// 玩家在玩游戏，可以出牌
        /// </summary>
        public const int TABLE_STATE_PLAYING = 20;
        /// <summary>
        /// 等待开始（结算界面） pc： waiting_start
        /// 玩家等待游戏开始，有个倒计时开始的状态，自动检查就可以开始。
        /// 包含玩家托管房主退赛/游戏结束后1秒倒计时开始
        /// </summary>
        public const int TABLE_STATE_WAITING_START = 99;
        /// <summary>
        /// 游戏结束
        /// </summary>
        public const int TABLE_STATE_FINAL = 199;

        // 状态定义: -1,0:准备阶段,1:叫地主阶段,2:加倍阶段,3:配牌阶段,4:打牌阶段,9:结束阶段//(服务器定义的状态)
        public const int ST_NULL = -1;
        /// <summary>
        /// ST_CALL, ST_JIABEI and ST_FINAL share the values 15, 18 and 199 with the TABLE_STATE
        /// constants, and ST_READY equals TABLE_STATE_PLAYING at 20, while ST_IDLE is 0 against
        /// TABLE_STATE_IDLE at 10, so a raw state number alone does not tell which set it belongs
        /// to.
        /// </summary>
        public const int ST_IDLE = 0;
        public const int ST_CALL = 15;//服务端原来1
        public const int ST_JIABEI = 18;//服务端原来2
        public const int ST_READY = 20;//服务端原来3,
        public const int ST_PLAYING = 30;//服务端原来4
        public const int ST_FINAL = 199;//服务端原来9

        #endregion
        public List<CardInfo> mycardInfoList;
        #region 数据
        /// <summary>
        /// 队列分发系统
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();//存储table 的协议队列

        /// <summary>
        /// 桌子信息保存
        /// </summary>
        public TableInfo tableInfo = null;

        public List<int> topcards = new List<int>();
        /// <summary>
        ///（TDLZ）天癞子牌值 
        /// </summary>
        public int tianlz = -1;
        /// <summary>
        ///（TDLZ）地癞子牌值 
        /// </summary>
        public int dilz = -1;
        /// <summary>
        /// 注册信息，确保只注册一次
        /// </summary>
        private bool isregmsg = false;
        /// <summary>
        /// 注册监听
        /// </summary>
        public void RegisterMsg()
        {
            // The flag makes repeated calls a no-op, so no handler is added twice, and the window
            // check below is skipped on those calls as well.
            if (isregmsg)
                return;
            isregmsg = true;
            // Table-info, table-call and TDLZ queue-entry messages are only queued in actionList;
            // table and dizhu messages are handled directly inside their handlers.
            QMsgService.Instance.RegisterMsg("table_info", this.RecvMsg_TableInfo_Handler);			//房间信息
            QMsgService.Instance.RegisterMsg("table_call", this.RecvMsg_TableCall_Handler);			//地主阶段消息
            QMsgService.Instance.RegisterMsg("room", this.ProcessMsg_Room);// 匹配
            QMsgService.Instance.RegisterMsg("table", this.ProcessMsg_Table);
            QMsgService.Instance.RegisterMsg("dizhu", this.ProcessMsg_DiZhu);
            //激活天地癞子游戏界面；
            if (!DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
            {
                DDZUIMgr.Instance.OpenWindow<UITableTDLZ>(null, null);
            }
        }
        /// <summary>
        /// 移除监听
        /// </summary>
        public void UNRegisterMsg()
        {
            // Removal uses the same method-group handlers as RegisterMsg so each one matches its
            // registration, and clearing the flag lets a later RegisterMsg register again.
            if (!isregmsg)
                return;
            isregmsg = false;
            QMsgService.Instance.UnregisterMsg("table_info", this.RecvMsg_TableInfo_Handler);			//房间信息
            QMsgService.Instance.UnregisterMsg("table_call", this.RecvMsg_TableCall_Handler);			//地主阶段消息
            QMsgService.Instance.UnregisterMsg("room", this.ProcessMsg_Room);// 匹配
            QMsgService.Instance.UnregisterMsg("table", this.ProcessMsg_Table);
            QMsgService.Instance.UnregisterMsg("dizhu", this.ProcessMsg_DiZhu);
        }



        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            // The payload is queued unread; nothing here inspects or changes it.
            actionList.Enqueue(netpackage);
        }

        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
            //开始加倍，设置时间，给接口返回加倍还剩时间用
            if (netpackage.ActionName == "start_jiabei")
            {
                // Local clock time, overwritten on each start_jiabei; it keeps the last value
                // between games and is default(DateTime) before the first one.
                GetJiabeiStartTime = DateTime.Now;
            }
        }
        /// <summary>
        /// 房间消息，进入匹配队列
        /// </summary>
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            // The payload is cast with as, so this handler relies on the room message carrying a
            // RoomCmdPackage.
            RoomCmdPackage package = netpackage.registerObj as RoomCmdPackage;
            RoomCmdResult result = package.result;

            // Current room info is updated for every room message, before the action and room-type
            // checks.
            RoomMgr.Instance.SetCurRoomInfo(result.roomId, result.mixId);
            // Only a queue entry into a TDLZ room is queued and sets inQuene; any other room
            // action or room type stops after the room info update.
            if (result.action.Equals("enter_room_queue") && RoomMgr.Instance.isTDLZRoom(result.roomId))
            {
                actionList.Enqueue(netpackage);
                inQuene = true;
                QDebug.LogError("进入TDLZ匹配队列");
                Singleton<DefendingAnchorMgr>.Instance._supeiResult = result;
                // Passes the room's enableBaseCardItem value on to listeners of the base-card
                // item.
                EventCenter.Instance.SendEvent<int>(EventTypeEnum.UpdateBaeCardItemEnableInfo.ToInt(), result.enableBaseCardItem);
            }
        }
        public void ProcessMsg_Table(TMsgBody netpackage)
        {
            TableCmdPackage package = netpackage.registerObj as TableCmdPackage;
            TableCmdResult result = package.result;
            string tips = null;
            // Only the two purchase actions produce a tip; any other action leaves tips null and
            // nothing is shown.
            switch (result.action)
            {
                case "buySuperJiabei":
                    // errCode 0 counts as success here; any other code shows the server's errMsg
                    // as the tip.
                    if (result.errCode == 0)
                    {
                        tips = "已自动使用超级加倍";
                    }
                    else
                    {
                        tips = result.errMsg;
                    }
                    break;
                case "buyBaseCardItem":
                    if (result.errCode == 0)
                    {
                        tips = "已自动使用看底牌";
                        // On success the base-card description and multiplier also go out to
                        // listeners through UpdateBaseCardInfo.
                        ShowBaseCardParam param = new ShowBaseCardParam();
                        param.bcdesc = result.bcdesc;
                        param.bcmulti = result.bcmulti;
                        EventCenter.Instance.SendEvent<ShowBaseCardParam>(EventTypeEnum.UpdateBaseCardInfo.ToInt(), param);
                    }
                    else
                    {
                        tips = result.errMsg;
                    }
                    break;
                default:
                    break;
            }
            if (tips != null)
            {
                GameCommon.ShowTips(tips);
            }
        }

        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "getScoreboardTablePluginInfo":
                    TableGetScoreboardTablePluginInfoPackage package =
                        netpackage.registerObj as TableGetScoreboardTablePluginInfoPackage;
                    // The result is stored in the field before the event fires, so listeners read
                    // tableGetScoreboardTablePluginInfo instead of getting the data with the
                    // event.
                    tableGetScoreboardTablePluginInfo = package.result;
                    EventCenter.Instance.SendEvent(EventTypeEnum.SQGetJiesuanPluginInfo.ToInt());
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// 游戏快速开始
        /// </summary>
        public void StartGame(bool mingpai = false)
        {
            int roomId = RoomMgr.Instance.curRoomId;
            string mixId = RoomMgr.Instance.curMixId;
            // Ids above 10000000 lose their last four decimal digits, e.g. 12345678 becomes 1234;
            // smaller ids pass unchanged.
            if (roomId > 10000000)
            {
                roomId = roomId / 10000;
            }
            // A zero or non-TDLZ id logs an error and sends nothing, leaving the stored room info
            // as it was.
            if (roomId == 0 || !RoomMgr.Instance.isTDLZRoom(roomId))
            {
                QDebug.LogError("天地癞子 房间信息不正确！roomId ： " + roomId);
                return;
            }
            // The normalised id is stored before ToBigRoomId converts the local copy used for the
            // session lookup and the request.
            RoomMgr.Instance.SetCurRoomInfo(roomId, mixId);
            //获取房间信息
            roomId = GlobalFunc.Instance.ToBigRoomId(roomId);
            // session is used without a null check, so the converted room id must map to a known
            // Sessions entry.
            Sessions session = RoomMgr.Instance.GetSessionsFromRoomId(roomId);
            var package = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start");
            QuickStartVo vo = package.@params as QuickStartVo;
            vo.playMode = session.playMode;
            vo.segment = TiandilaiziManager.TABLE_STATE_IDLE;//这几个参数无效
            vo.roomId = roomId;
            vo.mixId = mixId;
            vo.mingpaistart = mingpai;
            // Carries whatever was last assigned to innerTable, 0 by default.
            vo.innerTable = innerTable;
            RoomMgr.Instance.SendReqCheckPOSAni(vo, "normal");
            Singleton<UserTitleMgr>.Instance.SendReqUserTitle();
            //激活天地癞子游戏界面；
            if (!DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
            {
                // As in RegisterMsg, the window is opened only when it is not already active.
                DDZUIMgr.Instance.OpenWindow<UITableTDLZ>(null, null);
            }
        }
        /// <summary>
        /// 更新己方手牌中的癞子牌列表
        /// </summary>
        /// <param name="myHandCards"></param>
        public void UpdateMyWildCardList(List<CardInfo> myHandCards)
        {
            // Cleared first, so each call rebuilds the list from scratch and a null hand leaves it
            // empty.
            MyWildCardsList.Clear();
            if (myHandCards != null)
            {
                foreach (var card in myHandCards)//遍历所有手牌
                {
                    // Whether a card is wild is decided from its server card value by
                    // GameCommon.IsWildCard.
                    if (GameCommon.IsWildCard(card.ServerNum))
                    {
                        MyWildCardsList.Add(card);
                    }
                }
            }
        }
        #endregion
        #region 页面桌子数据
        /// <summary>
        /// 超级加倍是否加成 HasUserSuperJiaBei
        /// </summary>
        public bool hasSuperJiabei = false;
        /// <summary>
        /// 当前页面的座位
        /// </summary>
        public TableSeat showSeatInfo;
        public Dictionary<int, TableSeat> tableseatDict;  //seat list
        #endregion
        #region 我的桌子状态
        /// <summary>
        /// 己方在房间的座位号
        /// </summary>
        public int mySeatId;
        /// <summary>
        /// 左对手在房间的座位号
        /// </summary>
        public int leftSeatId;

        /// <summary>
        /// 右对手在房间的座位号
        /// </summary>
        public int rightSeatId;
        /// <summary>
        /// 地主在房间的座位号
        /// </summary>
        public int dizhuSeatId;

        public int leftGender; //左方玩家性别
        public int rightGender;//右方玩家性别
        public int myGender;//己方玩家性别

        public bool callModeGrab;//叫地主模式，独立用标识，同DdzDataTest
        public bool calledGrab;//抢地主模式，独立用标识，同DdzDataTest，反斗癞子有用

        /// <summary>
        /// 是否你在游戏
        /// </summary>
        public bool inGame = false;
        /// <summary>
        /// Set to true by ProcessMsg_Room when a TDLZ queue entry arrives.
        /// </summary>
        public bool inQuene = false;

        public int ccrc = 0;//顶置个数

        public JiabeiInfo myJiabeiInfo;
        #endregion
        #region 新增后续计划
        public TableCallGameWin gameWinData;

        /// <summary>
        /// 是不是轮到玩家的回合
        /// </summary>
        public bool isMyOutTurn;
        /// <summary>
        /// 是不是新的回合开始
        /// </summary>
        public bool isNewRound;

        public int called;

        public long multi;
        /// <summary>
        /// 自己是不是赢家
        /// </summary>
        public bool selfIsWin;
        /// <summary>
        /// 上家出的牌型
        /// </summary>
        public int topCardTypeId;
        public int LZAniType;

        /// <summary>
        /// Copied into every quick_start request by StartGame.
        /// </summary>
        public int innerTable;

        /// <summary>
        /// Written by the table-call handler when start_jiabei arrives.
        /// </summary>
        public DateTime GetJiabeiStartTime;
        #endregion
        #region 提示卡牌相关
        /// <summary>
        /// Filled by ProcessMsg_DiZhu right before it sends SQGetJiesuanPluginInfo.
        /// </summary>
        public TableGetScoreboardTablePluginInfoResult tableGetScoreboardTablePluginInfo;
        #endregion
        public int canCatchCardsServer;
        /// <summary>
        /// 播放赢家金币飞行动画
        /// </summary>
        public void PlayGameWinGoldFly()
        {
            // Keys follow SeatIdToIntSeatPosition, with 1001 for self, 1002 for left and 1003 for
            // right, and each value says whether that position won.
            Dictionary<int, bool> dic = new Dictionary<int, bool>();
            // dizhuwin 1 makes only the dizhu seat a winner; any other value makes the two other
            // seats winners, e.g. dizhu on the left with dizhuwin 0 gives self and right true,
            // left false and selfIsWin true.
            if (gameWinData.dizhuwin == 1)
            {
                if (mySeatId == dizhuSeatId)
                {
                    dic[1001] = true;
                    dic[1002] = false;
                    dic[1003] = false;
                    selfIsWin = true;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    dic[1001] = false;
                    dic[1002] = true;
                    dic[1003] = false;
                    selfIsWin = false;
                }
                else if (rightSeatId == dizhuSeatId)
                {
                    dic[1001] = false;
                    dic[1002] = false;
                    dic[1003] = true;
                    selfIsWin = false;
                }
            }
            else
            {
                if (mySeatId == dizhuSeatId)
                {
                    dic[1001] = false;
                    dic[1002] = true;
                    dic[1003] = true;
                    selfIsWin = false;
                }
                else if (leftSeatId == dizhuSeatId)
                {
                    dic[1001] = true;
                    dic[1002] = false;
                    dic[1003] = true;
                    selfIsWin = true;
                }
                else if (rightSeatId == dizhuSeatId)
                {
                    dic[1001] = true;
                    dic[1002] = true;
                    dic[1003] = false;
                    selfIsWin = true;
                }
            }


            // Reached even when no seat matched dizhuSeatId, in which case dic is empty and
            // selfIsWin keeps its earlier value, while the gold map is still filled for all three
            // positions.
            Dictionary<int, long> goldMap = new Dictionary<int, long>();
            goldMap[1001] = GetChangeChipBySeatId(mySeatId);
            goldMap[1002] = GetChangeChipBySeatId(leftSeatId);
            goldMap[1003] = GetChangeChipBySeatId(rightSeatId);
            // Both maps use the same position keys, so the effect pairs each position's win flag
            // with its chip change.
            MonoSingleton<TDLZTableFxCtrl>.Instance.PlayFxGoldFly(dic, goldMap);
        }
        public long GetChangeChipBySeatId(int seatId)
        {
            long ret = 0;
            // Seats 1 to 4 read the first element of the matching seat array in gameWinData; any
            // other seat id yields 0.
            switch (seatId)
            {
                case 1:
                    ret = Convert.ToInt64(gameWinData.seat1[0]);
                    break;
                case 2:
                    ret = Convert.ToInt64(gameWinData.seat2[0]);
                    break;
                case 3:
                    ret = Convert.ToInt64(gameWinData.seat3[0]);
                    break;
                case 4:
                    ret = Convert.ToInt64(gameWinData.seat4[0]);
                    break;
            }
            return ret;
        }
        /// <summary>
        /// 玩家是否使用加倍卡，默认不使用
        /// </summary>
        public int jiabeiMulti = 1;
        /// <summary>
        /// 玩家座位是否使用加倍卡，默认为1
        /// </summary>
        public int mySeatJiabei = 1;

        public int leftSeatJiabei = 1;

        public int rightSeatJiabei = 1;

        /// <summary>
        /// Rebuilt by UpdateMyWildCardList from the hand it is given.
        /// </summary>
        public List<CardInfo> MyWildCardsList = new List<CardInfo>();
        /// <summary>
        /// 左方1002，右方1003，己方1001，其他-1
        /// </summary>
        /// <param name="seatId"></param>
        /// <returns></returns>
        public int SeatIdToIntSeatPosition(int seatId)
        {
            // Checks left, then right, then self, so if two seat ids were equal the first match
            // wins; with mySeatId 2, leftSeatId 3 and rightSeatId 1, seat 3 gives 1002 and seat 5
            // gives -1.
            if (seatId == leftSeatId)
            {
                return 1002;
            }
            if (seatId == rightSeatId)
            {
                return 1003;
            }
            if (seatId == mySeatId)
            {
                return 1001;
            }
            return -1;
        }
    }
}
