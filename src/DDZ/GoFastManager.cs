/*
 * Tracks the "bdk" room configuration and the current table's seat state, and feeds network
 * messages into a queue. RegisterMsg hooks four message channels once and opens the table window.
 * The table_info and table_call messages, and accepted enter_room_queue messages, are appended to
 * actionList for another consumer to drain. A table_pay_notify message instead stores its buy-coin
 * result and raises an event. UNRegisterMsg empties the queue and unhooks the same handlers; room
 * lookups give 0 or false until updateRoominfo has stored a session.
 */
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using DDZ.Table;

namespace DDZ
{
    public class GoFastManager : MonoSingleton<GoFastManager>
    {
        #region constants
        public const string PDK_NEW_GUIDE = "PDK_NEW_GUIDE";
        public const int TABLE_STATE_IDLE = 10;
        public const int TABLE_STATE_WAITING_START = 40;
        public const int TABLE_STATE_USER_JIABEI = 18;
        public const int TABLE_STATE_PLAYING = 20;
        public const int TABLE_STATE_FINAL = 20;
        public const int TABLE_STATE_BOMB_CHARGE = 20;
        #endregion

        /// <summary>
        /// Set only by updateRoominfo; while it is null, GetTipsRoomId returns 0 and isGoFastRoom
        /// returns false.
        /// </summary>
        private Sessions roomInfo;
        public TableInfo tableInfo = new TableInfo();

        /// <summary>
        /// Filled in arrival order by the message handlers and emptied by UNRegisterMsg; nothing
        /// shown here dequeues from it.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();
        public int innerTable;
        public TableCallGameReady gameReady;
        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;
        public int oppositeSeatId;
        public int ccrc;
        public List<List<int>> tips;
        public bool canJiabei;
        public int leftGender;
        public int rightGender;
        public int oppositeGender;
        public int myGender;
        public string gameNum;
        public List<int> topcards = new List<int>();
        public List<int> playUserIds;
        public TableSeat pdkShowSeatInfo;
        public Dictionary<int, TableSeat> tableseatDict;
        public TableCallGameWin GoFastGameWin;
        public bool canShowDesignationAni = true;
        public Dictionary<int, long> BombChargeEndCoin = new Dictionary<int, long>();
        public Dictionary<int, bool> DicWin = new Dictionary<int, bool>();
        /// <summary>
        /// Lets RegisterMsg add the handlers at most once, and UNRegisterMsg remove them only if
        /// they were added.
        /// </summary>
        private bool isregmsg;

        #region 状态
        public const int ST_IDLE = 0;
        public const int ST_WAIT = 10;
        public const int ST_READY = 20;
        public const int ST_PLAYING = 30;
        public const int ST_CHARGE = 40;
        public const int ST_BANKRUPT = 50;
        #endregion
        #region 底图
        public const string Quanguan_lock = "quanguan/quanguan_01.prefab";
        public const string Quanguan_all = "quanguan/quanguan_02.prefab";
        public const string Baopei = "baopeichongzhi/baopei_01.prefab";
        #endregion

        public bool inGame = false;
        public bool inTable = false;
        public bool inQuene = false;

        /// <summary>
        /// Keeps the first session whose playMode is "bdk" and stops looking; if no session
        /// matches, the previously stored roomInfo stays unchanged.
        /// </summary>
        public void updateRoominfo(List<Sessions> sinfos)
        {
            foreach(Sessions session in sinfos)//选择了有效的session
            {
                if (session.playMode == "bdk")
                {
                    this.roomInfo = session;
                    break;
                }
            }
        }

        public Sessions getRoomInfo()
        {
            return this.roomInfo;
        }

        /// <summary>
        /// Returns the id of the first room, in list order, whose coin range holds userChip; both
        /// bounds are inclusive, and a maxCoin of -1 means no upper limit. Example: with rooms [min
        /// 0, max 1000] and [min 1000, max -1], a userChip of 1000 matches the first room. A result
        /// of 0 means no session or no match.
        /// </summary>
        public int GetTipsRoomId(long userChip)
        {
            if (roomInfo == null)
            {
                return 0;
            }
            else
            {
                foreach (var roomInfo in this.roomInfo.rooms)
                {
                    if (userChip >= roomInfo.minCoin)
                    {
                        if (roomInfo.maxCoin == -1 || userChip <= roomInfo.maxCoin)
                        {
                            return roomInfo.id;
                        }
                    }
                }

                return 0;
            }
        }

        public bool isGoFastRoom(int roomId)
        {
            // Large ids are cut down by integer division before comparing, so 12340005 becomes
            // 1234.
            if (roomId > 10000000)
            {
                roomId = roomId / 10000;
            }
            if (roomInfo == null)
            {
                return false;
            }
            foreach (var room in roomInfo.rooms)
            {
                // The null-conditional skips null entries in the room list instead of throwing.
                if (room?.id == roomId)
                {
                    return true;
                }
            }

            return false;
        }
        #region 消息处理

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
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);
            // The window is opened only when it is not already active, so repeated calls do not
            // open a second one.
            if (!DDZUIMgr.Instance.GetWindowActive<UITableGoFast>())
            {
                DDZUIMgr.Instance.OpenWindow<UITableGoFast>();
            }
        }


        public void UNRegisterMsg()
        {
            if (isregmsg == false)
            {
                return;
            }
            // Clearing first drops any pending messages, so a later RegisterMsg starts with an
            // empty queue.
            this.actionList.Clear();
            isregmsg = false;
            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }

        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "table_pay_notify":
                    // The result is stored before the event is sent, so tableBuyCoinInfo already
                    // holds the new value when the event fires.
                    tableBuyCoinInfo = (netpackage.registerObj as TableGetScorePackage).result;
                    EventCenter.Instance.SendEvent(GameEvent.OnRoomBuyCoinResult_InTable);
                break;
            }
        }

        /// <summary>
        /// Both table handlers only enqueue; the message is acted on later by whatever drains
        /// actionList.
        /// </summary>
        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            this.actionList.Enqueue(netpackage);
        }

        void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            this.actionList.Enqueue(netpackage);
        }

        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            switch (netpackage.ActionName)
            {
                case "enter_room_queue":
                    var packCmd = netpackage.registerObj as RoomCmdPackage;
                    RoomCmdResult result = packCmd.result;
                    // Messages for rooms that RoomMgr does not recognise are dropped without being
                    // queued or changing any state.
                    if (RoomMgr.Instance.isGoFastRoom(result.roomId))
                    {
                        // The current room is set before the message is queued and before
                        // ROOM_PLAYER_JOIN is sent.
                        RoomMgr.Instance.SetCurRoomInfo(result.roomId, result.mixId);
                        this.actionList.Enqueue(netpackage);
                        inQuene = true;
                        Singleton<DefendingAnchorMgr>.Instance._supeiResult = result;
                        EventCenter.Instance.SendEvent(GameEvent.ROOM_PLAYER_JOIN, 0);
                    }
                    break;
            }
        }
        #endregion
        #region 工具方法
        /// <summary>
        /// The effect loads through a callback. Its instance is parented under tran and activated,
        /// and DestroyByTime removes it after destroyTime seconds (3 by default). isfanzhuan
        /// mirrors it with a negative x scale, which replaces any existing localScale.
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false)
        {
            ResourceMgr.Instance.LoadEff(path, (GameObject go) =>
            {
                GameObject obj = GameObject.Instantiate(go, tran);
                Transform trans = obj.transform;
                trans.gameObject.SetActive(true);

                DestroyByTime script = trans.gameObject.AddComponent<DestroyByTime>();
                script.destroyTime = destroyTime;
                if (isfanzhuan)
                    trans.localScale = new Vector3(-1f, 1, 1);
            });
        }

        /// <summary>
        /// Avatar ids below 10001 are replaced with a default: 10001 when sex is 0, otherwise
        /// 10002. If rightSeatId is not a key in tableseatDict, the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public int GetRightAvatarID()
        {
            int avatarid = tableseatDict[rightSeatId].user_info.currAvatar;
            if (avatarid < 10001)
            {
                avatarid = tableseatDict[rightSeatId].user_info.sex == 0 ? 10001 : 10002;
            }
            return avatarid;
        }

        /// <summary>
        /// Uses the same fallback rule as GetRightAvatarID, applied to the left seat.
        /// </summary>
        public int GetLeftAvatarID()
        {
            int avatarid = tableseatDict[leftSeatId].user_info.currAvatar;
            if (avatarid < 10001)
            {
                avatarid = tableseatDict[leftSeatId].user_info.sex == 0 ? 10001 : 10002;
            }
            return avatarid;
        }

        /// <summary>
        /// Maps seat ids to fixed positions: 1001 for mine, 1002 left, 1003 right, 1004 opposite.
        /// It checks left, right, mine and opposite in that order, so if two seat fields share a
        /// value, the earlier check wins. Any other seat id gives -1.
        /// </summary>
        public int SeatIdToIntSeatPosition(int seatId)
        {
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
            if (seatId == oppositeSeatId)
            {
                return 1004;
            }
            return -1;
        }

        /// <summary>
        /// Marks the winner's position true and the other three of 1001–1004 false. A position
        /// outside that range only adds its own key as true.
        /// </summary>
        public void SetDicWin(int winSeatPosition, TableRunBombChargeCmdResult bombCharge = null)
        {
            DicWin[winSeatPosition] = true;
            switch (winSeatPosition)
            {
                case 1001:
                    DicWin[1002] = false;
                    DicWin[1003] = false;
                    DicWin[1004] = false;
                    break;
                case 1002:
                    DicWin[1001] = false;
                    DicWin[1003] = false;
                    DicWin[1004] = false;
                    break;
                case 1003:
                    DicWin[1002] = false;
                    DicWin[1001] = false;
                    DicWin[1004] = false;
                    break;
                case 1004:
                    DicWin[1002] = false;
                    DicWin[1001] = false;
                    DicWin[1003] = false;
                    break;
            }

            //筛选 破产的玩家
            if (bombCharge != null)
            {
                // Seat ids 1 to 3 are paired with the first three bombChargeInfo entries, for
                // example index 0 with seat 1. Any seat whose trueDelta is 0 is removed from
                // DicWin. A seat that maps to -1 removes nothing unless -1 is already a key.
                for (int i = 0; i < 3; i++)
                {
                    if (bombCharge.bombChargeInfo[i].trueDelta == 0)
                    {
                        var seflag = SeatIdToIntSeatPosition(i + 1);
                        DicWin.Remove(seflag);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Written by ProcessMsg_DiZhu when a table_pay_notify message arrives.
        /// </summary>
        public TableBuyCoin tableBuyCoinInfo;
        public GameObject heartComp;
    }
}
