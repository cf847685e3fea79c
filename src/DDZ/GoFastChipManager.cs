/*
 * Holds the shared table state for the fast-chip game mode and routes its network messages.
 * RegisterMsg subscribes four message channels once and opens the table window, and UNRegisterMsg
 * undoes this and empties the pending queue. The table_info and table_call messages, and
 * enter_room_queue messages for fast-chip rooms, are put into actionList rather than handled at
 * once. A dizhu pay notice is stored in tableBuyCoinInfo and announced by event. Helper methods
 * map seat ids to position codes 1001 to 1004, pick default avatars and voice names, spawn effects
 * that destroy themselves after a delay, and record the winner in DicWin.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DDZ.Table;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Reached as MonoSingleton&lt;GoFastChipManager&gt;.Instance; most state is public fields that
    /// the methods below fill or read, such as tableBuyCoinInfo written by ProcessMsg_DiZhu.
    /// </summary>
    public class GoFastChipManager : MonoSingleton<GoFastChipManager>
    {
        #region 全局常量

        /// <summary>
        /// 是否显示新手引导
        /// </summary>
        public const string PDK_NEW_GUIDE = "PDK_NEW_GUIDE";
        /// <summary>
        /// TABLE_STATE_PLAYING, TABLE_STATE_FINAL and TABLE_STATE_BOMB_CHARGE all equal 20, so a
        /// state code of 20 matches each of them in a comparison.
        /// </summary>
        public const int TABLE_STATE_IDLE = 10;             // OK 初始
        public const int TABLE_STATE_WAITING_START = 40;      // OK 等待开打
        public const int TABLE_STATE_USER_JIABEI = 18;       // 加倍状态
        public const int TABLE_STATE_PLAYING = 20;    // 游戏中
        public const int TABLE_STATE_FINAL = 20;          // 发必杀牌--炸弹充能时使用的状态

        public const int TABLE_STATE_BOMB_CHARGE = 20;          // 炸弹充能--炸弹充能时使用的状态

        /// <summary>
        /// A second set of state codes, all declared in one statement, whose values overlap the
        /// TABLE_STATE_ numbers (ST_READY and TABLE_STATE_PLAYING are both 20), so compare a value
        /// only against the set it came from.
        /// </summary>
        public const int ST_IDLE = 0, // 空闲
        ST_WAIT = 10, // 等人
        ST_READY = 20, // 准备中
        ST_PLAYING = 30, // 游戏中
        ST_CHARGE = 40, // 充能中
        ST_BANKRUPT = 50, // 破产中
        ST_FINAL = 199; // 保留
        private DDZ.UI.Sessions roomInfo;
        public TableInfo tableInfo = new TableInfo();
        public int innerTable;
        #endregion
        
        /// <summary>
        /// First-in, first-out queue of received messages; UNRegisterMsg clears it, so anything
        /// still queued at that point is dropped.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();
        
        /**
         * 需要管理的玩家房间位置
         */
        public TableCallGameReady gameReady;
        /// <summary>
        /// These four seat ids are compared in SeatIdToIntSeatPosition and used as keys into
        /// tableseatDict.
        /// </summary>
        public int mySeatId;      // 玩家自己椅子号id
        public int leftSeatId;	// 左椅子号id
        public int rightSeatId;   // 右椅子号id
        public int oppositeSeatId;// 对面椅子号id

        public int ccrc; //校验

        public List<List<int>> tips;
        public List<long> finalWinLoseChip = new List<long>();
        public bool canJiabei;
        public int leftGender;
        public int rightGender;
        public int oppositeGender;
        public int myGender;

        public TableSeat pdkShowSeatInfo;  // 保存长按玩家的玩家信息

        /// <summary>
        /// Keyed by seat id; the avatar getters index it directly, so the left or right seat must
        /// be present or the indexer throws KeyNotFoundException.
        /// </summary>
        public Dictionary<int, TableSeat> tableseatDict;

        public TableCallGameWin GoFastGameWin;
        
        /// <summary>
        /// Guards RegisterMsg and UNRegisterMsg so each subscription is added or removed only once.
        /// </summary>
        private bool isregmsg = false;

        public bool inGame;
        public bool inTable;
        /// <summary>
        /// Set to true by ProcessMsg_Room for a fast-chip room; nothing in this class sets it back
        /// to false.
        /// </summary>
        public bool inQuene;
        public bool isPlayrGameWin;



        #region 特效改造


        public const string Quanguan_lock       = "quanguan/quanguan_01.prefab";              //全关锁定
        public const string Quanguan_all        = "quanguan/quanguan_02.prefab";              //全关开锁
        public const string Baopei              = "baopeichongzhi/baopei_01.prefab";        //爆炸塑形

        #endregion


        #region 管理消息回调

        /// <summary>
        /// A repeat call returns at once, because the flag is set before the handlers are
        /// registered.
        /// </summary>
        public void RegisterMsg()
        {
            if(isregmsg)
                return;

            isregmsg = true;

            QMsgService.Instance.RegisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.RegisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.RegisterMsg("dizhu", ProcessMsg_DiZhu);

            // Opens the table window only when it is not already active, so a second window is not
            // opened.
            if (!DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
                DDZUIMgr.Instance.OpenWindow<UITableGoFastChip>();
        }

        public void UNRegisterMsg()
        {
            if(!isregmsg)
                return;

            // The queue is emptied before the handlers are removed, so messages left over from the
            // old session are not processed later.
            actionList.Clear();
            isregmsg = false;

            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
            QMsgService.Instance.UnregisterMsg("room", ProcessMsg_Room);
            QMsgService.Instance.UnregisterMsg("dizhu", ProcessMsg_DiZhu);
        }






        /// <summary>
        /// Only table_pay_notify is handled, and other action names are ignored; if registerObj is
        /// not a TableGetScorePackage, the as cast yields null and reading result throws.
        /// </summary>
        public void ProcessMsg_DiZhu(TMsgBody netpackage)
        {
            switch(netpackage.ActionName) {
                case "table_pay_notify":
                    tableBuyCoinInfo = (netpackage.registerObj as TableGetScorePackage).result;
                    EventCenter.Instance.SendEvent(Events.EvGetDiZhuScoreNotify);
                    break;
            }
        }
        
        /// <summary>
        /// Table messages are only queued here, so they are kept in the order they arrived.
        /// </summary>
        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }
        /** 大厅服务器过来的消息在这处理 */
        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        public void ProcessMsg_Room(TMsgBody netpackage)
        {
            switch(netpackage.ActionName) {
                case "enter_room_queue":
                    RoomCmdResult res = (netpackage.registerObj as RoomCmdPackage).result;
                    // Queue entries for other room types are ignored, and nothing is queued or
                    // sent for them.
                    if (MonoSingleton<RoomMgr>.Instance.isGoFastChipRoom(res.roomId))
                    {
                        // The current room is set before the event is sent, so anything that
                        // reacts to EnterRoomQueue already finds it.
                        MonoSingleton<RoomMgr>.Instance.SetCurRoomInfo(res.roomId, res.mixId);
                        actionList.Enqueue(netpackage);
                        inQuene = true;

                        // The same result is also kept on DefendingAnchorMgr.
                        Singleton<DefendingAnchorMgr>.Instance._supeiResult = res;

                        // 派发进入房间队列
                        EventCenter.Instance.SendEvent(Events.EnterRoomQueue, 0);
                    }
                    break;
            }
        }
        /// <summary>
        /// Clears both stored results on SniperAnchorMgr by setting them to null.
        /// </summary>
        public void ClearSniperResult()
        {
            Singleton<SniperAnchorMgr>.Instance.matchResult = null;
            Singleton<SniperAnchorMgr>.Instance.sniperTableResult = null;
        }
        #endregion

        /// <summary>
        /// Loading is asynchronous; the instance is parented to tran and removed by DestroyByTime
        /// after destroyTime seconds (3 by default), and isfanzhuan mirrors it on X by replacing
        /// its local scale with (-1,1,1).
        /// </summary>
        public void PlayFx(string path,Transform tran,float destroyTime = 3.0f,bool isfanzhuan = false)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                var data = GameObject.Instantiate(go, tran);
                data.SetActive(true);
                data.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    data.transform.localScale = new Vector3(-1,1,1);
                }
            });
        }

        /// <summary>
        /// 性别转字符串
        /// </summary>
        /// <returns>The shengbie to string.</returns>
        /// <param name="playerGender">Player gender.</param>
        static string GenderToString(int playerGender)
        {
            string shengbie = "male";
            if (playerGender == 1)
            {
                shengbie = "female";
            }
            return shengbie;
        }

        // nYou:是你 1提示 2地主必须出牌   3农民必须出牌  4预告炸弹
        public string GetYouVoiceName(int playerGender, int nYou)
        {
            if (nYou > 0 && nYou < 5)
            {
                return string.Format("table_voice_{0}_gd_y{1}", GenderToString(playerGender), nYou);
            }
            return "";
        }

        #region 用户头像占位
        /// <summary>
        /// 右边玩家头像id
        /// </summary>
        /// <returns>The right avatar I.</returns>
        public int GetRightAvatarID()
        {
            int nAvatar = tableseatDict[rightSeatId].user_info.currAvatar;

            if (nAvatar < 10001)
             {
                    if (tableseatDict[rightSeatId].user_info.sex == 0)
                        return 10001;
                    else
                        return 10002;
            }
            return nAvatar;
        }

        /// <summary>
        /// 左边玩家头像id
        /// </summary>
        /// <returns>The left avatar I.</returns>
        public int GetLeftAvatarID()
        {
            int nAvatar = tableseatDict[leftSeatId].user_info.currAvatar;

            if (nAvatar < 10001) {
                // 系统默认头像来源:服务器传来的user_info.sex 性别
                if (tableseatDict[leftSeatId].user_info.sex == 0)
                   return  10001;
                 else
                   return  10002;
            }

            return nAvatar;
        }
        #endregion

        /// <summary>
        /// 座位是id
        /// </summary>
        /// <returns>The seat id to int seat position.</returns>
        /// <param name="seatId">Seat identifier.</param>
        public int SeatIdToIntSeatPosition(int seatId)
        {
            if (seatId == leftSeatId)
                return 1002;
            
            if (seatId == rightSeatId)
                return 1003;

            if (seatId == mySeatId)
                return 1001;

            if (seatId == oppositeSeatId)
                return 1004;

            return -1;
        }

        public List<string[]> scoreString = new List<string[]>();

        //输赢位置
        public Dictionary<int, bool> DicWin = new Dictionary<int, bool>();
        /// <summary>
        /// Marks the given position as the winner and the other three of 1001 to 1004 as losers;
        /// any other code, such as -1, is stored as true but no other entry changes.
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
                default:
                    break;
            }
        }
        public bool canShowDesignationAni = true;
        /// <summary>
        /// Returns 0 instead of throwing when scoreString is null.
        /// </summary>
        public int scoreRecordsLength => scoreString == null ? 0 : scoreString.Count;
        public Dictionary<int, long> BombChargeEndCoin = new Dictionary<int, long>();
        public string currentCoin = "0";

        public TableBuyCoin tableBuyCoinInfo;
        public List<BombChargeInfo> bombChargeInfos;
        public List<int> topcards = new List<int>();
        public TableCallGameWin gameWinData;
        public string gameNum;

        public List<int> playUserIds;  // 结算界面展示的用户，用于 开启必杀 计算的用户集合，用于头像的展示

        public bool isBankruptNewRound = false;
    }
}
