/*
 * Holds one card's server number, colour, sorted value and wildcard flags, all derived from the
 * server number and the current room through RoomMgr. WildcardNumChange2DestNum re-points a
 * wildcard to another value by rewriting only the server number and the flags. SortedNum keeps
 * what the constructor computed, so a converted card's value is read through
 * GetSortedNumByServerNum(ServerNum) or by copying the card.
 */
namespace DDZ
{
    /// <summary>
    /// 牌
    /// 无状态 只做每张牌静态数据
    /// </summary>
    public class CardInfo
    {
        private int _serverNum;
        private int _colour;
        private int _sortedNum;
        private bool _isTianWildcard;
        private bool _isNormalWildcard;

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
        public bool IsTianWildcard
        {
            get { return _isTianWildcard; }
        }
        public bool IsNormalWildcard
        {
            get { return _isNormalWildcard; }
        }
        public bool IsWildcard
        {
            get { return _isTianWildcard || _isNormalWildcard; }
        }
        public CardInfo(int serverNum)
        {
            _serverNum = serverNum;
            _sortedNum = GetSortedNumByServerNum(serverNum);
            // Colour is the server number divided by GameCommon.THIRTEEN; wildcards are set to 9
            // instead.
            _colour = serverNum / GameCommon.THIRTEEN;
            // The wildcard flags are set only in rooms where RoomMgr.isTDLZRoom holds. Elsewhere
            // the card keeps its sorted value, but WildcardNumChange2DestNum leaves it alone.
            if (GameCommon.IsTianWildCard(serverNum))//小天癞子
            {
                if (MonoSingleton<DDZ.UI.RoomMgr>.Instance.isTDLZRoom(MonoSingleton<DDZ.UI.RoomMgr>.Instance.curRoomId))
                {
                    _isTianWildcard = true;
                    _colour = 9;
                }
            }
            else if (GameCommon.IsNormalWildCard(serverNum))//大天癞子
            {
                if (MonoSingleton<DDZ.UI.RoomMgr>.Instance.isTDLZRoom(MonoSingleton<DDZ.UI.RoomMgr>.Instance.curRoomId))
                {
                    _isNormalWildcard = true;
                    _colour = 9;
                }
            }
        }

        /// <summary>
        /// 变成天赖子
        /// </summary>
        public void Change2TianWildcard()
        {
            // Re-encodes the card's current sorted value as a tian wildcard; _sortedNum itself is
            // not changed.
            ChangeSortedNum2TianWildcard(_sortedNum);

        }
        /// <summary>
        /// 变成 （非天）赖子
        /// </summary>
        public void Change2NormalWildcard()
        {
            ChangeSortedNum2NormalWildcard(_sortedNum);
        }

        /// <summary>
        /// Joker values are ignored, and a card with neither flag is left unchanged; the
        /// normal-wildcard flag is checked first.
        /// </summary>
        public void WildcardNumChange2DestNum(int sortedNum)
        {
            if (GameCommon.IsJoker(sortedNum))
                return;
            if (_isNormalWildcard)
            {
                ChangeSortedNum2NormalWildcard(sortedNum);
                return;
            }
            if (_isTianWildcard)
            {
                ChangeSortedNum2TianWildcard(sortedNum);
                return;
            }
        }

        /// <summary>
        ///转换大赖子
        /// </summary>
        /// <param name="sortedNum"></param>
        private void ChangeSortedNum2NormalWildcard(int sortedNum)
        {
            _isNormalWildcard = true;
            _colour = 9;
            // Example: sortedNum 5 gives 53 + 5 + 2 = 60, and sortedNum 12 gives 53 + 12 - 11 =
            // 54.
            if (sortedNum < 12)
            {
                _serverNum = 53 + sortedNum + 2;
            }
            else
            {
                _serverNum = 53 + sortedNum - 11;
            }
        }

        /// <summary>
        /// 转换小赖子
        /// </summary>
        /// <param name="sortedNum"></param>
        private void ChangeSortedNum2TianWildcard(int sortedNum)
        {
            _isTianWildcard = true;
            _colour = 9;
            // Example: sortedNum 5 gives 53 + 5 + 17 = 75, and sortedNum 13 gives 53 + 13 + 4 =
            // 70.
            if (sortedNum < 12)
            {
                _serverNum = 53 + sortedNum + 17;
            }
            else
            {
                _serverNum = 53 + sortedNum + 4;
            }

        }

        /// <summary>
        /// 牌排序值
        /// </summary>
        /// <param name="serverNum"></param>
        /// <returns></returns>
        public int GetSortedNumByServerNum(int serverNum)
        {
            // Two room kinds hand off to their own analysers with the current wild card; every
            // other room uses the arithmetic below.
            if (MonoSingleton<DDZ.UI.RoomMgr>.Instance.isGanDengYanRoom(MonoSingleton<DDZ.UI.RoomMgr>.Instance.curRoomId))
            {
                return GDYCardAnalyser.GetPointOfHandCardSort(serverNum, MonoSingleton<GDYManager>.Instance.wildCard);
            }
            else if (MonoSingleton<DDZ.UI.RoomMgr>.Instance.isQiwangwuersanRoom(MonoSingleton<DDZ.UI.RoomMgr>.Instance.curRoomId))
            {
                return TALVARIOCardAnalyser.GetPointOfHandCardSort(serverNum, MonoSingleton<TALVARIOManager>.Instance.wildCard);
            }
            else
            {
                int result;
                if (GameCommon.IsJoker(serverNum))
                {
                    result = serverNum;
                }
                else if (GameCommon.IsWildCard(serverNum))
                {
                    int wildOffset = 0;
                    if (GameCommon.IsTianWildCard(serverNum))
                    {
                        wildOffset = 70;
                    }
                    else if (GameCommon.IsNormalWildCard(serverNum))
                    {
                        wildOffset = 55;
                    }
                    // Subtracts the offset and wraps a non-positive result by adding
                    // GameCommon.THIRTEEN. A server number of 60 classed as a normal wildcard
                    // gives 60 - 55 = 5.
                    result = ((serverNum - wildOffset > 0) ? (serverNum - wildOffset) : (serverNum - wildOffset + GameCommon.THIRTEEN));
                }
                else
                {
                    // For ordinary cards, takes the server number modulo 13 minus one and wraps
                    // non-positive results; for example, 20 gives 7 - 1 = 6.
                    result = (serverNum % 13 - 1 > 0) ? (serverNum % 13 - 1) : (serverNum % 13 - 1 + GameCommon.THIRTEEN);
                }
                return result;
            }
        }
    }
}
