/*
 * Turns a server card value into a Go-mode card with a rank, a suit and wildcard flags. The
 * constructor asks RoomMgr whether the current room plays Go wildcard mode, and that flag chooses
 * the rank formula and enables the three GameCommon wildcard checks. Wildcards get colour 9.
 * WildcardNumChange2DestNum later moves their ServerNum onto a base of 53, 68 or 83, so that
 * subtracting the matching offset gives back a chosen rank.
 */
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class CardInfoGo
    {
        private int _serverNum;     //服务端传来的牌值，由需要可重复
        private int _colour;        //花色
        private int _sortedNum;     //牌的点数1-10-11(J)-12(Q)-13(K)

        private bool _is2WildCardGo;

        private bool _isLittleWangWildCardGo;

        private bool _isBigWangWildCardGo;

        private bool _isGoLaizi;

        public int ServerNum
        {
            get { return _serverNum; }
        }

        public int Colour
        {
            get { return _colour; }
        }

        public int SortedNum
        {
            get { return _sortedNum; }
        }

        public bool Is2WildCardGo
        {
            get { return _is2WildCardGo; }
        }

        public bool IsLittleWangWildCardGo
        {
            get { return _isLittleWangWildCardGo; }
        }

        public bool IsBigWangWildCardGo
        {
            get { return _isBigWangWildCardGo; }
        }

        /// <summary>
        /// True for any of the three wildcard kinds. The constructor sets these flags only when
        /// isGoLaizi holds, so all three stay false outside that mode.
        /// </summary>
        public bool IsWildcardGo {
            get { return _is2WildCardGo||_isLittleWangWildCardGo||_isBigWangWildCardGo; }
        }

        public bool IsGoLaizi {
            get { return _isGoLaizi; }
        }

        //serverNum是服务端发来的值
        public CardInfoGo(int serverNum)
        {
            // _isGoLaizi must be assigned before GetSortedNumByServerNum runs below, because that
            // method reads IsGoLaizi to pick a formula.
            bool isGoLaizi = MonoSingleton<RoomMgr>.Instance.isGoLaiziPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId);
            _isGoLaizi = isGoLaizi;
            _serverNum = serverNum;
            _sortedNum = GetSortedNumByServerNum(serverNum);
            // Colour is the block of 13 the value falls in, for example 27 / 13 = 2. Wildcards
            // overwrite it with 9 below.
            _colour = serverNum / 13;
            // The checks run in order and each returns early, so at most one wildcard flag is ever
            // set.
            if(GameCommon.Is2WildCardGo(serverNum) && isGoLaizi)
            {
                _is2WildCardGo = true;
                _colour = 9;
                return;
            }
            if (GameCommon.IsLittleWangWildCardGo(serverNum) && isGoLaizi)
            {
                _isLittleWangWildCardGo = true;
                _colour = 9;
                return;
            }
            if (GameCommon.IsBigWangWildCardGo(serverNum) && isGoLaizi)
            {
                _isBigWangWildCardGo = true;
                _colour = 9;
                return;
            }
        }

        /// <summary>
        /// Non-wildcards are left untouched. Only ServerNum is rewritten, and SortedNum keeps its
        /// constructor value.
        /// </summary>
        public void WildcardNumChange2DestNum(int sortedNum)
        {
            if (_is2WildCardGo)
            {
                ChangeSortedNum2Wildcard(sortedNum);
                return;
            }
            if (_isLittleWangWildCardGo)
            {
                ChangeSortedNumLittleWangWildcard(sortedNum);
                return;
            }
            if (_isBigWangWildCardGo)
            {
                ChangeSortedNumBigWangWildcard(sortedNum);
                return;
            }
        }

        private void ChangeSortedNum2Wildcard(int sortedNum)
        {
            _is2WildCardGo = true;
            _colour = 9;
            // Ranks below 12 become 55 + rank and ranks 12 and 13 become 42 + rank, which undoes
            // the offset 55 used in GetSortedNumByServerNumNormalGoLaizi. Rank 5 gives 60, and 60
            // - 55 = 5. Rank 13 gives 55, and 55 - 55 = 0 wraps to 13.
            if(sortedNum < 12)
            {
                _serverNum = 53 + sortedNum + 2;
            }
            else
            {
                _serverNum = 53 + sortedNum - 11;
            }
        }

        private void ChangeSortedNumLittleWangWildcard(int sortedNum)
        {
            _isLittleWangWildCardGo = true;
            _colour = 9;
            // Same scheme on base 68. Rank 4 gives 74, and 74 - 70 = 4. Rank 12 gives 69, and 69 -
            // 70 = -1 wraps to 12.
            if (sortedNum < 12)
            {
                _serverNum = 68 + sortedNum + 2;
            }
            else
            {
                _serverNum = 68 + sortedNum - 11;
            }
        }

        private void ChangeSortedNumBigWangWildcard(int sortedNum)
        {
            _isBigWangWildCardGo = true;
            _colour = 9;
            // Same scheme on base 83. Rank 4 gives 89, and 89 - 85 = 4.
            if (sortedNum < 12)
            {
                _serverNum = 83 + sortedNum + 2;
            }
            else
            {
                _serverNum = 83 + sortedNum - 11;
            }
        }

        public int GetSortedNumByServerNum(int serverNum)
        {
            if (IsGoLaizi)
            {
                return GetSortedNumByServerNumNormalGoLaizi(serverNum);
            }
            else
            {
                return GetSortedNumByServerNumNormal(serverNum);
            }
        }

        public int GetSortedNumByServerNumNormal(int serverNum)
        {
            int reSortedNum;
            if (GameCommon.IsJoker(serverNum))
            {
                reSortedNum = serverNum;
            }
            else if (GameCommon.IsWildCard(serverNum))     //癞子
            {
                int deePoint = 0;
                if (GameCommon.IsTianWildCard(serverNum))  //天癞子
                {
                    deePoint = 70;
                }
                else if (GameCommon.IsNormalWildCard(serverNum))
                {
                    deePoint = 55;
                }
                // Subtracts 70 for Tian wildcards, 55 for normal ones, or 0 if neither test
                // matches, then adds 13 when the result is 0 or less.
                reSortedNum = serverNum - deePoint > 0 ? serverNum - deePoint : serverNum - deePoint + 13;
            }
            else
            {
                // Value modulo 13, minus 1, with results of 0 or less raised by 13. So 2 gives 1,
                // 1 gives 13, and 0 or 13 give 12.
                reSortedNum = serverNum % 13 - 1;
                if (reSortedNum <= 0)
                {
                    reSortedNum += 13;
                }
            }
            return reSortedNum;
        }

        public int GetSortedNumByServerNumNormalGoLaizi(int serverNum)
        {
            int reSortedNum;
            if (GameCommon.IsWildCardGo(serverNum))     //癞子
            {
                int deePoint = 0;
                if (GameCommon.Is2WildCardGo(serverNum))
                {
                    deePoint = 55;
                }
                else if (GameCommon.IsLittleWangWildCardGo(serverNum))
                {
                    deePoint = 70;
                    // Exactly 82 and 98 use an offset 2 smaller, so they give 82 - 68 = 14 and 98
                    // - 83 = 15 instead of 12 and 13.
                    if(serverNum == 82)
                    {
                        deePoint -= 2;
                    }
                }
                else if (GameCommon.IsBigWangWildCardGo(serverNum))
                {
                    deePoint = 85;
                    if (serverNum == 98)
                    {
                        deePoint -= 2;
                    }
                }
                reSortedNum = serverNum - deePoint > 0 ? serverNum - deePoint : serverNum - deePoint + 13;
            }
            else
            {
                reSortedNum = serverNum % 13 - 1;
                if (reSortedNum <= 0)
                {
                    reSortedNum += 13;
                }
            }
            return reSortedNum;
        }
    }
}
