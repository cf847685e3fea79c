/*
 * Holds the client-side state of a friend-room classic Dou Dizhu table: table and player state
 * codes, seat ids, gender, jiabei multipliers, hint cards and the latest table data. RegisterMsg
 * subscribes to the "table_info" and "table_call" network messages and opens the UIFriendTableJD
 * window. UNRegisterMsg removes both subscriptions. Both handlers only push the raw message into
 * actionList, so whatever drains that queue handles the messages in arrival order.
 * SeatIdToIntSeatPosition turns a server seat id into a position code by comparing it with the
 * three stored seat ids.
 */
namespace DDZ
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using DDZ.Table;

    public class FriendJingdianManager : MonoSingleton<FriendJingdianManager>
    {
        #region constants
        // 桌子状态
        public const int TABLE_STATE_IDLE = 10;
        /// <summary>
        /// The table state codes are not in numeric order of play: the jiabei state (18) falls
        /// between the dizhu-calling state (15) and the playing state (20).
        /// </summary>
        public const int TABLE_STATE_HUANPAI = 12;
        public const int TABLE_STATE_USER_DIZHU = 15;
        public const int TABLE_STATE_PLAYING = 20;
        public const int TABLE_STATE_FINAL = 30;
        public const int TABLE_STATE_WAITING_START = 40;
        public const int TABLE_STATE_USER_JIABEI = 18;

        //玩家状态
        public const int ST_IDLE = 0;
        public const int ST_WAIT = 10;
        public const int ST_READY = 20;
        public const int ST_PLAYING = 30;
        public const int ST_CALL = 15;//叫地主
        public const int ST_JIABEI = 18;
        public const int ST_FINAL = 199;
        public int curTopState;
        #endregion

        public bool callModeGrab;//true为抢地主
        public bool calledGrab;//上一个用户叫地主状态
        public int leftGender;//左边玩家性别
        public int rightGender;//右边玩家性别
        public int myGender;//自己的性别

        public int called;        // 叫分, 0: 不叫不抢 finish -- 当前用户必须做的选择
        public bool isMyOutTurn;

        public int canCatchCardsServer;

        public List<int> topcards = new List<int>();

        /// <summary>
        /// A FIFO queue of received table messages. The handlers only enqueue; nothing in this
        /// class removes entries.
        /// </summary>
        public Queue<TMsgBody> actionList = new Queue<TMsgBody>();

        public bool isNewRound;

        public TableInfo tableInfo;
        public TableSeat showSeatInfo;
        public Dictionary<int, TableSeat> tableseatDict;
        public TableCallGameWin gameWinData;

        public int topCardTypeId = 0;

        private bool isregmsg;

        public bool inGame;
        public bool inTable;

        //加倍开关
        public bool hasSuperJiabei;


        public int mySeatId;
        public int leftSeatId;
        public int rightSeatId;

        //地主的SeatId
        public int dizhuSeatId;

        public int ccrc;

        // 提示牌
        public List<List<int>> tips;

        //是否可以加倍
        public bool canJiabei;
        /// <summary>
        /// The jiabei multipliers start at 1 rather than 0, so an unset value leaves a product
        /// unchanged.
        /// </summary>
        public int jiabeiMulti = 1;
        public int multi;
        public int mySeatJiabei = 1;
        public int leftSeatJiabei = 1;
        public int rightSeatJiabei = 1;
        

        public bool selfReady;

        /// <summary>
        /// The isregmsg flag makes repeated calls a no-op, so each handler is added to QMsgService
        /// at most once until UNRegisterMsg clears the flag. The table window is opened only if it
        /// is not already active.
        /// </summary>
        public void RegisterMsg()
        {
            if (this.isregmsg)
            {
                return;
            }
            this.isregmsg = true;
            QMsgService.Instance.RegisterMsg("table_info", this.RecvMsg_TableInfo_Handler);
            QMsgService.Instance.RegisterMsg("table_call", RecvMsg_TableCall_Handler);//叫地主

            if (!DDZ.UI.DDZUIMgr.Instance.GetWindowActive<UI.UIFriendTableJD>())
            {
                DDZ.UI.DDZUIMgr.Instance.OpenWindow<UI.UIFriendTableJD>();
            }
        }

        /// <summary>
        /// This returns early if RegisterMsg has not run, so an unmatched call does nothing. It
        /// does not close the window that RegisterMsg opened.
        /// </summary>
        public void UNRegisterMsg()
        {
            if (!this.isregmsg)
            {
                return;
            }
            this.isregmsg = false;

            QMsgService.Instance.UnregisterMsg("table_info", RecvMsg_TableInfo_Handler);
            QMsgService.Instance.UnregisterMsg("table_call", RecvMsg_TableCall_Handler);
        }

        protected void RecvMsg_TableInfo_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        
        private void RecvMsg_TableCall_Handler(TMsgBody netpackage)
        {
            actionList.Enqueue(netpackage);
        }

        //把桌子中的座位号转换为和斗地主SeatPosition中的一样
        public int SeatIdToIntSeatPosition(int seatId)
        {
            // The checks run left, then right, then self. If two stored ids are equal, for example
            // all still 0, the earlier match wins. With leftSeatId=2 and rightSeatId=3, seat 2
            // gives 1002, seat 3 gives 1003, and an id matching none of the three gives -1.
            if (seatId == this.leftSeatId)
            {
                return 1002;
            }
            else if (seatId == this.rightSeatId)
            {
                return 1003;
            }
            else if (seatId == this.mySeatId)
            {//mySeatId init 0
                return 1001;
            }
            return -1;
        }

    }
}
