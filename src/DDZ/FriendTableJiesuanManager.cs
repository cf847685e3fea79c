/*
 * Shows the end-of-hand result for a friend-table game. A caller must store the server's win
 * message in friendGameWin before calling ParseMsgGameWin. That call rebuilds two parallel display
 * lists, ordered by score, and starts a coroutine. After an optional delay, the coroutine restarts
 * the table, opens the final settlement window, or requests per-round details. The per-round reply
 * is handled in FriendTableManager.FTTable. gameWinShowRoundJiesuan is set here only on that last
 * path.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;

namespace DDZ
{
    public class FriendTableJiesuanManager : MonoSingleton<FriendTableJiesuanManager>
    {
        public Table.TableCallGameWin friendGameWin;
        /// <summary>
        /// Each entry is one seat's raw object list, and index 1 holds the score used for ordering.
        /// </summary>
        public List<List<object>> showSeats = new List<List<object>>();
        /// <summary>
        /// Kept in the same order as showSeats, so entry i of both lists describes the same seat;
        /// statics.seats[0..2] pair with seat1..seat3.
        /// </summary>
        public List<FtGameWinSeatsItem> showFtSeats = new List<FtGameWinSeatsItem>();
        public bool gameWinShowRoundJiesuan = false;
        public bool gameWinShowRoundJiesuanTabDetail = false;

        public void ParseMsgGameWin()
        {
            // A chuntian value above 1 holds the result back 2.5 seconds; otherwise no delay is
            // added.
            float delay = 0;
            if (friendGameWin.stat.chuntian > 1)
            {
                delay = 2.5f;
            }
            //obj[0] 牌数组，birth seats 前三名
            //obj[1] 分数
            //obj[2] 倍数
            //obj[3] 类型

            SetShowList();
            StartCoroutine(OpenJiesuanView(delay));
        }

        void SetShowList()
        {
            // New lists are allocated rather than cleared, so anything still holding the old lists
            // keeps its earlier contents.
            showSeats = new List<List<object>>();
            showFtSeats = new List<FtGameWinSeatsItem>();

            // Orders the three seats by descending integer score at index 1. On ties, seat1 goes
            // before seat2, and seat3 goes before both. Example: scores 5, 3, 7 give seat3, seat1,
            // seat2. Scores 4, 4, 2 give seat1, seat2, seat3.
            if ((int)friendGameWin.seat1[1] >= (int)friendGameWin.seat2[1])
            {
                //3 1 2
                if ((int)friendGameWin.seat3[1] >= (int)friendGameWin.seat1[1])
                {
                    showSeats.Add(friendGameWin.seat3); // name:birth score:x.xx, type, cards[]
                    showSeats.Add(friendGameWin.seat1);
                    showSeats.Add(friendGameWin.seat2);
                    showFtSeats.Add(friendGameWin.statics.seats[2]);
                    showFtSeats.Add(friendGameWin.statics.seats[0]);
                    showFtSeats.Add(friendGameWin.statics.seats[1]);
                }
                else if ((int)friendGameWin.seat3[1] >= (int)friendGameWin.seat2[1])
                {
                    showSeats.Add(friendGameWin.seat1);
                    showSeats.Add(friendGameWin.seat3);
                    showSeats.Add(friendGameWin.seat2);
                    showFtSeats.Add(friendGameWin.statics.seats[0]);
                    showFtSeats.Add(friendGameWin.statics.seats[2]);
                    showFtSeats.Add(friendGameWin.statics.seats[1]);
                }
                else
                {
                    showSeats.Add(friendGameWin.seat1);
                    showSeats.Add(friendGameWin.seat2);
                    showSeats.Add(friendGameWin.seat3);
                    showFtSeats.Add(friendGameWin.statics.seats[0]);
                    showFtSeats.Add(friendGameWin.statics.seats[1]);
                    showFtSeats.Add(friendGameWin.statics.seats[2]);
                }
            }
            else
            {
                // In this branch seat2 already outscores seat1, so this test always passes and the
                // three cases below only place seat3.
                if ((int)friendGameWin.seat2[1] >= (int)friendGameWin.seat1[1])
                {
                    if ((int)friendGameWin.seat3[1] >= (int)friendGameWin.seat2[1])
                    {
                        showSeats.Add(friendGameWin.seat3);
                        showSeats.Add(friendGameWin.seat2);
                        showSeats.Add(friendGameWin.seat1);
                        showFtSeats.Add(friendGameWin.statics.seats[2]);
                        showFtSeats.Add(friendGameWin.statics.seats[1]);
                        showFtSeats.Add(friendGameWin.statics.seats[0]);
                    }
                    else if ((int)friendGameWin.seat3[1] >= (int)friendGameWin.seat1[1])
                    {
                        showSeats.Add(friendGameWin.seat2);
                        showSeats.Add(friendGameWin.seat3);
                        showSeats.Add(friendGameWin.seat1);
                        showFtSeats.Add(friendGameWin.statics.seats[1]);
                        showFtSeats.Add(friendGameWin.statics.seats[2]);
                        showFtSeats.Add(friendGameWin.statics.seats[0]);
                    }
                    else
                    {
                        showSeats.Add(friendGameWin.seat2);
                        showSeats.Add(friendGameWin.seat1);
                        showSeats.Add(friendGameWin.seat3);
                        showFtSeats.Add(friendGameWin.statics.seats[1]);
                        showFtSeats.Add(friendGameWin.statics.seats[0]);
                        showFtSeats.Add(friendGameWin.statics.seats[2]);
                    }
                }
            }
        }

        IEnumerator OpenJiesuanView(float delayTime)
        {
            yield return new UnityEngine.WaitForSeconds(delayTime);
            // If the friend-table window was closed during the delay, nothing happens and no flag
            // is set.
            if (DDZUIMgr.Instance.GetWindowActive<UI.UIFriendTableJD>())
            {
                // nowin is checked before finish, so a message with both at 1 restarts rather than
                // showing final settlement.
                if (friendGameWin.nowin == 1)
                {
                    EventCenter.Instance.SendEvent(GameEvent.table_friend_game_restart);
                }
                else if (friendGameWin.finish == 1)
                {
                    DDZUIMgr.Instance.OpenWindow<UI.UIFriendJiesuanView>();
                }
                else
                {
                    // The flag is set before the request goes out. Room, table and seat ids come
                    // from FriendJingdianManager's current table.
                    gameWinShowRoundJiesuan = true;
                    FriendTableManager.Instance.SendMsg_GetRoundsInfo(
                        FriendJingdianManager.Instance.tableInfo.roomId,
                        FriendJingdianManager.Instance.tableInfo.tableId,
                        FriendJingdianManager.Instance.mySeatId);
                }
            }
        }
    }
}
