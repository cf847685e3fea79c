/*
 * Keeps the client-side state of a paodekuai table: room list, seat ids, seat details, win flags
 * and the last game result. RegisterMsg subscribes once to table_info, table_call, room and dizhu
 * messages. Table messages, and room messages for a PDK queue entry, are stored in actionList in
 * arrival order instead of being handled when received. updateRoominfo must supply the pdk
 * Sessions before isPDKRoom, StartGame or GetTipsRoomId can find any room. Server seat ids 1 to 3
 * map to screen positions 1001 (self), 1002 (left) and 1003 (right), which key DicWin.
 */
using DDZ.Table;
using DDZ.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class PaodekuaiManager : MonoSingleton<PaodekuaiManager>
    {
        public const string PDK_NEW_GUIDE = "PDK_NEW_GUIDE";
        /// <summary>
        /// Holds table_info and table_call packages, plus enter_room_queue packages for PDK rooms,
        /// in the order they arrived, for later processing.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();
    
        // 桌子状态
        public const int TABLE_STATE_IDLE = 10;		// 空闲
        public const int TABLE_STATE_WAITING_START = 40;	// 等待开局
        public const int TABLE_STATE_USER_JIABEI = 18;	// 加倍 personDoubling
        public const int TABLE_STATE_PLAYING = 20;		// 进行中
        public const int TABLE_STATE_FINAL = 20;		// 结算
        public const int TABLE_STATE_BOMB_CHARGE = 20;	// 炸弹赔充

        // 座位状态
        public const int ST_IDLE = 0;					// 空闲
        public const int ST_WAIT = 10;					// 等待开始
        public const int ST_READY = 20;					// 当前已准备好
        public const int ST_PLAYING = 30;               // 出牌中或后续 (服务端表示 其它准备中)
        public const int ST_CHARGE = 40;                // 充值
        public const int ST_BANKRUPT = 50;              // 破产

        private Sessions roomInfo;
        public int innerTable;
        public TableInfo tableInfo;
        public TableCallGameReady gameReady;
        /// <summary>
        /// Server seat ids run from 1 to 3; 0 means not yet assigned.
        /// </summary>
        public int mySeatId = 0;
        public int leftSeatId = 0;
        public int rightSeatId = 0;
        public int ccrc;
        public List<List<int>> tips;//出牌提示
        public bool canJiabei;

        public int leftGender;
        public int rightGender;
        public int myGender;

        public List<int> topcards = new List<int>();

        public TableSeat pdkShowSeatInfo;//跑得快比牌
        public Dictionary<int, TableSeat> tableseatDict;

        //是否大的牌需要展示特殊动画
        public bool canShowDesignationAni = true;
        public Dictionary<int, long> BombChargeEndCoin = new Dictionary<int, long>();//爆炸加倍记录每个人最后的金额
        /// <summary>
        /// Keyed by screen position 1001, 1002 or 1003; filled by SetDicWin.
        /// </summary>
        public Dictionary<int, bool> DicWin = new Dictionary<int, bool>();//各位置是否获胜

        /// <summary>
        /// The last game result; PaodekuaiJiesuanManager reads it when building settlement pop-ups.
        /// </summary>
        public TableCallGameWin pdkGameWin;

        #region 通讯

        /// <summary>
        /// Keeps repeated RegisterMsg or UNRegisterMsg calls from adding or removing handlers
        /// twice.
        /// </summary>
        bool isregmsg;
        public void RegisterMsg()
        {
            if (isregmsg) { return; }
            isregmsg = true;

            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);

            // Registering also brings up the table window if it is not already open.
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRun>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableRun>();
            }
        }
        public void UNRegisterMsg()
        {
            if (!isregmsg) { return; }
            isregmsg = false;

            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }

        /// <summary>
        /// 消息处理
        /// </summary>
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "table_pay_notify":
                    // For this action the payload must be a TableGetScorePackage, because the cast
                    // result is dereferenced directly.
                    tableBuyCoinInfo = (netpackage.registerObj as TableGetScorePackage).result;
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_UPDATE_SCORE_COIN_BUY);
                    break;
                default:
                    break;
            }
        }

        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }


        /// <summary>
        /// 消息处理
        /// </summary>
        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            RoomCmdResult roomCmdResult = (netpackage.registerObj as RoomCmdPackage).result;

            // The current room is recorded for every room message, whatever its action.
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomCmdResult.roomId, roomCmdResult.mixId);
            // Only an enter_room_queue action for a room in the PDK list is queued, marks inQuene
            // and raises the in-queue UI event.
            if (roomCmdResult.action.Equals("enter_room_queue") //排队进房间
                && this.isPDKRoom(roomCmdResult.roomId))
            {
                MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomCmdResult.roomId , roomCmdResult.mixId);

                actionList.Enqueue(netpackage);
                this.inQuene = true;
                Singleton<DefendingAnchorMgr>.Instance._supeiResult = roomCmdResult;
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_RUN_IN_SUPEI, 0);
            }
        }

        /// <summary>
        /// 跑的快初始化进房间,或发牌
        /// </summary>
        public void StartGame()
        {
            this.StartGame(MonoSingleton<RoomMgr>.Instance.curRoomId, MonoSingleton<RoomMgr>.Instance.curMixId);
        }
        public void StartGame(int roomId , string mixId)
        {
            // Oversized ids are shrunk by integer division; for example, 12345678 becomes 1234.
            if(roomId > 10000000)//如果房间参数错误
            {
                roomId /= 10000;
            }
            // isPDKRoom returns false while roomInfo is null, so nothing is sent until
            // updateRoominfo has stored the PDK room list.
            if (roomId == 0 || !isPDKRoom(roomId))
            {
                QDebug.LogError("跑的快房间信息不正确！roomId ： " + roomId);
                return;
            }
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId, mixId);
            // Builds a quick_start request for PDK play with segment 10 and the current
            // innerTable, then hands it to RoomMgr with the "normal" mode.
            var pack = QMessageTools.GetBaseSendPackage<QuickStartVo>("quick_start", "").@params as QuickStartVo;
            pack.playMode = "pdk";
            pack.segment = 10;
            pack.roomId = roomId;
            pack.mixId = mixId;
            pack.mingpaistart = false;
            pack.innerTable = this.innerTable;

            MonoSingleton<RoomMgr>.Instance.SendReqCheckPOSAni(pack, "normal");

            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRun>())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableRun>();
            }
        }

        /// <summary>
        /// 立即进入游戏
        /// </summary>
        public void EnterTable(int roomId, string mixId)
        {
            MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(roomId, mixId);

            //显示加载界面
            if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRun>())
            {
                // The loading view is shown only if the table window is not already up; this
                // method does not open the table window itself.
                MonoSingleton<UILoadingView>.Instance.ShowLoading(6f, 0f, 175f, "正在加载中...");
            }

            // Asks the server for the room base configuration under the dizhu channel, marked with
            // play mode pdk.
            var pack = QMessageTools.GetBaseSendPackage<DizhuShowalmsActionVo>("dizhu", "get_room_baseConf");
            var baseConf = pack.@params as DizhuShowalmsActionVo;

            baseConf.mixId = mixId;
            baseConf.roomId = roomId;
            baseConf.playMode = "pdk";

            QMsgService.Instance.SendMsg(pack);
        }
        #endregion

        public bool isPDKRoom(int roomId)
        {
            if (roomId > 10000000)//如果房间参数错误
            {
                roomId /= 10000;
            }
            if(roomInfo == null)
            {
                return false;
            }
            foreach (var room in this.roomInfo.rooms)
            {
                // Uses the same id shrinking as StartGame; the null-conditional skips null entries
                // in the room list.
                if (room?.id == roomId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first room, in list order, whose coin range holds userChip. A maxCoin of -1
        /// means no upper bound: with minCoin 1000 and maxCoin 50000, a userChip of 20000 matches.
        /// It returns 0 when no room matches or no room list is stored.
        /// </summary>
        public int GetTipsRoomId(long userChip)
        {
            if (roomInfo == null)
            {
                return 0;
            }
            foreach (var room in this.roomInfo.rooms)
            {
                if (userChip >= room.minCoin)
                {
                    if (room.maxCoin == -1 || userChip <= room.maxCoin)
                    {
                        return room.id;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// The first Sessions entry with playMode "pdk" wins; if none has it, the stored room list
        /// stays as it was.
        /// </summary>
        public void updateRoominfo(List<Sessions> sinfos)
        {
            foreach (var sinfo in sinfos)
            {
                if (sinfo.playMode == "pdk")
                {
                    this.roomInfo = sinfo;
                    break;
                }
            }
        }


        public Sessions getRoomInfo()
        {
            return this.roomInfo;
        }

        #region 跑的快弹窗相关

        /// <summary>
        /// 全关特效资源路径
        /// </summary>
        public const string Quanguan_lock = "quanguan/quanguan_01.prefab";

        public const string Quanguan_all = "quanguan/quanguan_02.prefab";

        /// <summary>
        /// 跑的快包赔特效资源路径
        /// </summary>
        public const string Baopei = "baopeichongzhi/baopei_01.prefab";
        #endregion


        public bool inGame = false;
        public bool inTable = false;
        public bool inQuene = false;

        /// <summary>
        /// 购买钻石发送通知
        /// </summary>
        public TableBuyCoin tableBuyCoinInfo = null;

        /// <summary>
        /// Loads the effect asynchronously and, in the callback, instantiates it under tran,
        /// activates it and adds a DestroyByTime component with destroyTime. A true isfanzhuan
        /// mirrors it horizontally through an x scale of -1.
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go =>
            {
                var showRewardsAnim = GameObject.Instantiate(go, tran).transform;
                showRewardsAnim.gameObject.SetActive(true);
                showRewardsAnim.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    showRewardsAnim.localScale = new Vector3(-1, 1, 1);
                }
            }), false);
        }

        /// <summary>
        /// Requires tableseatDict to contain the right seat. Avatar ids below 10001 are replaced by
        /// a default: 10001 when sex is 0, otherwise 10002.
        /// </summary>
        public int GetRightAvatarID()
        {
            var avatarId = this.tableseatDict[this.rightSeatId].user_info.currAvatar;
            if (avatarId < 10001)
            {
                avatarId = this.tableseatDict[this.rightSeatId].user_info.sex == 0 ? 10001 : 10002;
            }
            return avatarId;
        }

        public int GetLeftAvatarID()
        {
            var avatarId = this.tableseatDict[this.leftSeatId].user_info.currAvatar;
            if (avatarId < 10001)
            {
                avatarId = this.tableseatDict[this.leftSeatId].user_info.sex == 0 ? 10001 : 10002;
            }
            return avatarId;
        }

        /// <summary>
        /// seatId为跑的快服务端传的3个座位号，返回对应三个座位上人的位置信息
        /// </summary>
        /// <param name="seatId">服务端传的seatid号（1,2,3）</param>
        /// <returns>座位位置</returns>
        public int SeatIdToIntSeatPosition(int seatId)
        {
            if(seatId == this.leftSeatId)
            {
                return 1002;
            }
            else if (seatId == this.rightSeatId)
            {
                return 1003;
            }
            else if(seatId == this.mySeatId)
            {
                return 1001;
            }

            return -1;
        }

        /// <summary>
        /// Marks the given position as the winner and the other two as losers; a position other
        /// than 1001 to 1003 only adds its own key. Requires bombChargeInfo to have three entries.
        /// Any seat whose trueDelta is 0 is removed, so it counts neither as a win nor as a loss: a
        /// zero at index 1 maps seat 2 to its position and drops that key. A seat mapping to -1
        /// removes nothing.
        /// </summary>
        public void SetDicWin(int winSeatPosition, TableRunBombChargeCmdResult bombCharge = null)
        {
            DicWin[winSeatPosition] = true;
            switch (winSeatPosition)
            {
                case 1001:
                    DicWin[1002] = false;
                    DicWin[1003] = false;
                    break;
                case 1002:
                    DicWin[1001] = false;
                    DicWin[1003] = false;
                    break;
                case 1003:
                    DicWin[1002] = false;
                    DicWin[1001] = false;
                    break;
            }
            if (bombCharge != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (bombCharge.bombChargeInfo[i].trueDelta == 0)
                    {
                        var intSeatPosition = SeatIdToIntSeatPosition(i+1);
                        DicWin.Remove(intSeatPosition);
                    }
                }
            }
        }
    }
}
