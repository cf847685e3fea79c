/*
 * Turns server card numbers into CardInfo objects and back, sorts hands and plays for display, and
 * reorders recognised groups so their core cards lead. A typical path takes the server's ints
 * through ConvertServerNumList2CardInfoList, sorts them with GetCardListSorted using one of two
 * private comparers, and then passes a played group to FixedCardListSorted. The sorting and
 * reordering methods change the list they are given and return that same object, so every holder
 * of the list sees the new order. The egg helpers do the same for EggCardInfo, using List.Sort and
 * a rank rule for runs.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// Static helpers for CardInfo and EggCardInfo lists: server number conversion and display
    /// order, the counterpart of CardCommonGo for the ordinary and egg tables.
    /// </summary>
    public class CardCommon
    {
        //经典玩法出牌类型（服务端牌型编号）
        public const int DDZ_POKER_OUT_TYPE_NONE = 0;
        public const int DDZ_POKER_OUT_TYPE_SINGLE = 1;
        public const int DDZ_POKER_OUT_TYPE_THREE_BELT = 4;
        public const int DDZ_POKER_OUT_TYPE_THREE_DOUBLE_BELT = 5;
        public const int DDZ_POKER_OUT_TYPE_FOUR_BELT_SINGLE = 11;
        public const int DDZ_POKER_OUT_TYPE_FOUR_BELT_PAIRS = 12;
        public const int DDZ_POKER_OUT_TYPE_BOMB = 13;
        //普通炸弹
        public const int DDZ_POKER_BOMB_TYPE_NORMAL = 1;

        public enum COMBOTYPE
        {
            COMBO_BOMB = 1,
        }

        /// <summary>
        /// Keeps the input order, one server number per card. listCardInfos must not be null, since
        /// Count is read without a check.
        /// </summary>
        public static List<int> ConvertCardInfoList2SeverNumList(List<CardInfo> listCardInfos)
        {
            List<int> result = new List<int>();
            for (int i = 0; i < listCardInfos.Count; ++i)
            {
                result.Add(listCardInfos[i].ServerNum);
            }
            return result;
        }

        /// <summary>
        /// Same conversion for EggCardInfo, and the input must not be null either.
        /// </summary>
        public static List<int> ConvertEggCardInfoList2ServerNumList(List<EggCardInfo> listCardInfos)
        {
            List<int> result = new List<int>();
            for (int i = 0; i < listCardInfos.Count; ++i)
            {
                result.Add(listCardInfos[i].ServerNum);
            }
            return result;
        }

        /// <summary>
        /// A null input gives an empty list.
        /// </summary>
        public static List<CardInfo> ConvertServerNumList2CardInfoList(List<int> cardList)
        {
            List<CardInfo> result = new List<CardInfo>();
            if (cardList == null)
            {
                return result;
            }
            for (int i = 0; i < cardList.Count; ++i)
            {
                // Each number becomes a new CardInfo, in input order.
                result.Add(new CardInfo(cardList[i]));
            }
            return result;
        }

        /// <summary>
        /// Sorts the list in place, higher SortedNum first, and returns it. In hand order the
        /// wildcards come first.
        /// </summary>
        public static List<CardInfo> GetCardListSorted(List<CardInfo> cardList, bool isHandCard = false)
        {
            if (cardList == null)
            {
                // Logs with a stack trace and returns a new empty list instead of failing.
                CommonTools.StackLog(CATEGORY.MAIN, "CardCommon::GetCardListSorted(CardInfo) ERROR, srcCardList is null. Now return new List<CardInfo>()");
                return new List<CardInfo>();
            }
            // This is a bubble sort. Each pass swaps the adjacent cards the comparer reports as
            // out of order, so after pass i the last i+1 slots hold their final cards. For
            // SortedNum 3,5,4 the first pass swaps 3 and 5, then 3 and 4, which gives 5,4,3.
            int len = cardList.Count;
            for (int i = 0; i < len; ++i)
            {
                for (int j = 0; j < len - i - 1; ++j)
                {
                    // keep is true when card j may stay ahead of card j+1. The comparers return
                    // false for some equal cards, so those are swapped as well.
                    bool keep = isHandCard ? CompareInHandCards(cardList[j], cardList[j + 1]) : CompareCards(cardList[j], cardList[j + 1]);
                    if (!keep)
                    {
                        CardInfo cardTmp = cardList[j + 1];
                        cardList[j + 1] = cardList[j];
                        cardList[j] = cardTmp;
                    }
                }
            }
            return cardList;
        }

        public static List<CardInfo> GetCardListSorted(List<int> cardList, bool isHandCard = false)
        {
            if (cardList == null)
            {
                CommonTools.StackLog(CATEGORY.MAIN, "CardCommon::GetCardListSorted(int) ERROR, cardList is null.");
                return new List<CardInfo>();
            }
            // Builds fresh CardInfo objects from the numbers, so the result shares no objects with
            // the caller's data.
            return GetCardListSorted(ConvertServerNumList2CardInfoList(cardList), isHandCard);
        }

        /// <summary>
        /// 龙王斗：龙牌排在最前，其余同 GetCardListSorted
        /// </summary>
        public static List<CardInfo> GetCardListSortedLong(List<int> cardList, bool isHandCard = false)
        {
            List<CardInfo> result = new List<CardInfo>();
            List<int> others = new List<int>();
            if (cardList == null)
            {
                return result;
            }
            // Long cards go into the result first, in input order. Every other number is sorted as
            // a separate list and appended after them.
            foreach (int num in cardList)
            {
                if (num == DDZLongWangDouCardHelper.CARDKEYLONG)
                {
                    result.Add(new CardInfo(num));
                }
                else
                {
                    others.Add(num);
                }
            }
            result.AddRange(GetCardListSorted(others, isHandCard));
            return result;
        }

        /// <summary>
        /// Moves the kickers of a group behind its core cards, as CardCommonGo.FixedCardListSorted
        /// does for the Go cards.
        /// </summary>
        public static List<CardInfo> FixedCardListSorted(List<CardInfo> srcCardInfo, CardGroupType groupType = CardGroupType.NULL)
        {
            // Four cards with the first two different and the last two equal: the lone leading
            // card moves to the end. For example, the order 9,8,8,8 becomes 8,8,8,9.
            if (srcCardInfo.Count == 4)
            {
                //前两张相同后两张相同暂认为是AABC，前BAA，后CBB在最后插入C
                if ((srcCardInfo[0].SortedNum != srcCardInfo[1].SortedNum) && (srcCardInfo[2].SortedNum == srcCardInfo[3].SortedNum))
                {
                    var card = srcCardInfo[0];
                    srcCardInfo.RemoveAt(0);
                    srcCardInfo.Add(card);
                }
            }
            else if (srcCardInfo.Count == 5)
            {
                //前三张不同后两张不同两张相同，暂认为是AABBC
                var virtualCondition =
                    (srcCardInfo[0].SortedNum == srcCardInfo[1].SortedNum) &&
                    (srcCardInfo[2].SortedNum == srcCardInfo[3].SortedNum) &&
                    (srcCardInfo[0].SortedNum != srcCardInfo[2].SortedNum);
                // Five cards that start with two equal pairs of different rank: both leading cards
                // move to the end, so the rest of the group comes first.
                if (virtualCondition)
                {
                    // For example, 9,9,8,8,8 becomes 8,8,8,9,9.
                    var card0 = srcCardInfo[0];
                    var card1 = srcCardInfo[1];
                    srcCardInfo.RemoveRange(0, 2);
                    srcCardInfo.Add(card0);
                    srcCardInfo.Add(card1);
                }
            }
            else if (srcCardInfo.Count == 6)
            {
                //一模型：如K首位，ABBGGK,K插至尾部，后5个ABBGG对比正整；二模型：如前两张排序隔开，EDDCCAB AABBCC 前2张E插至后尾
                var firstPattern = (srcCardInfo[1].SortedNum == srcCardInfo[4].SortedNum) &&
                                  (srcCardInfo[2].SortedNum == srcCardInfo[3].SortedNum)  &&
                                  (srcCardInfo[1].SortedNum == srcCardInfo[3].SortedNum) &&
                                  (srcCardInfo[0].SortedNum != srcCardInfo[1].SortedNum);
                // After this move the list has changed. The second pattern below is then tested
                // against the new order, not the original one.
                if (firstPattern)
                {
                    // After the removal, Insert(4) puts the card right behind the four equal
                    // cards. For example, 9,8,8,8,8,7 becomes 8,8,8,8,9,7.
                    var card = srcCardInfo[0];
                    srcCardInfo.RemoveAt(0);
                    srcCardInfo.Insert(4, card);
                }

                // Four equal cards at indices 2 to 5 behind two others: 9,9,8,8,8,8 becomes
                // 8,8,8,8,9,9.
                var secondPattern = (srcCardInfo[2].SortedNum == srcCardInfo[5].SortedNum) &&
                                    (srcCardInfo[3].SortedNum == srcCardInfo[4].SortedNum) &&
                                    (srcCardInfo[2].SortedNum == srcCardInfo[3].SortedNum) &&
                                    (srcCardInfo[0].SortedNum != srcCardInfo[2].SortedNum);
                if (secondPattern)
                {
                    var card0 = srcCardInfo[0];
                    var card1 = srcCardInfo[1];
                    srcCardInfo.RemoveRange(0, 2);
                    srcCardInfo.Add(card0);
                    srcCardInfo.Add(card1);
                }
            }
            else if (srcCardInfo.Count == 8)
            {
                //飞机最大，三对AABBBBCC,ABBCCDDD,不能按此方法修正
                var valid1 = (srcCardInfo[0].SortedNum == srcCardInfo[3].SortedNum) &&
                             (srcCardInfo[1].SortedNum == srcCardInfo[2].SortedNum) &&
                             (srcCardInfo[0].SortedNum == srcCardInfo[1].SortedNum) &&
                             (srcCardInfo[0].SortedNum != srcCardInfo[4].SortedNum) &&
                             (srcCardInfo[0].SortedNum != srcCardInfo[6].SortedNum) &&
                             (srcCardInfo[4].SortedNum != srcCardInfo[6].SortedNum) &&
                             (srcCardInfo[4].SortedNum == srcCardInfo[5].SortedNum) &&
                             (srcCardInfo[6].SortedNum == srcCardInfo[7].SortedNum);
                // These 8-card layouts are already in display order, so the list is returned
                // without any move.
                if (valid1)
                    return srcCardInfo;
                var valid2 = (srcCardInfo[0].SortedNum == srcCardInfo[3].SortedNum) &&
                             (srcCardInfo[1].SortedNum == srcCardInfo[2].SortedNum) &&
                             (srcCardInfo[0].SortedNum == srcCardInfo[1].SortedNum) &&
                             (srcCardInfo[0].SortedNum != srcCardInfo[4].SortedNum + 1) &&
                             (srcCardInfo[4].SortedNum == srcCardInfo[6].SortedNum) &&
                             (srcCardInfo[4].SortedNum == srcCardInfo[5].SortedNum) &&
                             (srcCardInfo[6].SortedNum == srcCardInfo[7].SortedNum);
                if (valid2)
                    return srcCardInfo;

                var valid3 = (srcCardInfo[2].SortedNum == srcCardInfo[5].SortedNum) &&
                             (srcCardInfo[3].SortedNum == srcCardInfo[4].SortedNum) &&
                             (srcCardInfo[2].SortedNum == srcCardInfo[3].SortedNum) &&
                             (srcCardInfo[0].SortedNum != srcCardInfo[2].SortedNum) &&
                             (srcCardInfo[0].SortedNum != srcCardInfo[6].SortedNum) &&
                             (srcCardInfo[2].SortedNum != srcCardInfo[6].SortedNum) &&
                             (srcCardInfo[0].SortedNum == srcCardInfo[1].SortedNum) &&
                             (srcCardInfo[6].SortedNum == srcCardInfo[7].SortedNum);
                // Moves the leading pair behind the four-of-a-kind, giving the order four, pair,
                // pair.
                if (valid3)
                {
                    // For 10,10,9,9,9,9,7,7, removing the pair leaves 9,9,9,9,7,7, and inserting
                    // at 4 and 5 gives 9,9,9,9,10,10,7,7.
                    var card0 = srcCardInfo[0];
                    var card1 = srcCardInfo[1];
                    srcCardInfo.RemoveRange(0, 2);
                    srcCardInfo.Insert(4, card0);
                    srcCardInfo.Insert(5, card1);
                    return srcCardInfo;
                }

                var valid4 = (srcCardInfo[4].SortedNum == srcCardInfo[7].SortedNum) &&
                             (srcCardInfo[5].SortedNum == srcCardInfo[6].SortedNum) &&
                             (srcCardInfo[4].SortedNum == srcCardInfo[5].SortedNum) &&
                             (srcCardInfo[0].SortedNum != srcCardInfo[4].SortedNum) &&
                             (srcCardInfo[0].SortedNum != srcCardInfo[2].SortedNum) &&
                             (srcCardInfo[2].SortedNum != srcCardInfo[4].SortedNum) &&
                             (srcCardInfo[0].SortedNum == srcCardInfo[1].SortedNum) &&
                             (srcCardInfo[2].SortedNum == srcCardInfo[3].SortedNum);
                // Swaps the two halves in place, so the four-of-a-kind at indices 4 to 7 ends up
                // in front of the two pairs.
                if (valid4)
                {
                    // For example, 10,10,9,9,8,8,8,8 becomes 8,8,8,8,10,10,9,9.
                    for (int i = 0; i < 4; ++i)
                    {
                        var card = srcCardInfo[i];
                        srcCardInfo[i] = srcCardInfo[i+4];
                        srcCardInfo[i + 4] = card;
                    }
                    return srcCardInfo;
                }
            }

            // Counts other than 4, 5, 6 and 8, and lists that match no pattern, come back
            // unchanged. Every path returns the same list object it was given.
            return srcCardInfo;
        }

        /// <summary>
        /// Returns true when ci1 may stay ahead of ci2. Higher SortedNum goes first. Within one
        /// rank, a card of colour 9 goes after the others, and the rest go by higher colour. Two
        /// colour-9 cards keep their order.
        /// </summary>
        private static bool CompareCards(CardInfo ci1, CardInfo ci2)
        {
            if (ci1.SortedNum != ci2.SortedNum)
            {
                return ci1.SortedNum > ci2.SortedNum;
            }
            if (ci1.Colour == 9 && ci2.Colour != 9)
            {
                return false;
            }
            if (ci2.Colour == 9)
            {
                return true;
            }
            return ci1.Colour > ci2.Colour;
        }

        /// <summary>
        /// Wildcards go ahead of all other cards whatever their rank; after that, SortedNum and
        /// then Colour decide. Unlike CompareCards, colour 9 gets no special place here.
        /// </summary>
        private static bool CompareInHandCards(CardInfo c1, CardInfo c2)
        {
            if (c1.IsWildcard != c2.IsWildcard)
            {
                return c1.IsWildcard;
            }
            if (c1.SortedNum != c2.SortedNum)
            {
                return c1.SortedNum > c2.SortedNum;
            }
            return c1.Colour > c2.Colour;
        }

        /// <summary>
        /// Higher SortedNum first, then higher colour.
        /// </summary>
        public static List<EggCardInfo> GetEggCardListSorted(List<EggCardInfo> cardList)
        {
            // List.Sort is not stable, so two cards equal in both SortedNum and Colour may come
            // out in either order.
            cardList.Sort((a, b) => a.SortedNum != b.SortedNum ? b.SortedNum.CompareTo(a.SortedNum) : b.Colour.CompareTo(a.Colour));
            return cardList;
        }

        /// <summary>
        /// A run from high to low; when it holds both A and 2 the A counts as the lowest card, so
        /// A2345 reads 5432A.
        /// </summary>
        public static List<EggCardInfo> GetEggCardShunziListSorted(List<EggCardInfo> cardList)
        {
            // The A is moved down only when a 2 is also present. A run with an A and no 2 sorts
            // the A by its own SortedNum.
            bool aIsLow = cardList.Exists(c => c.SortedNum == EggCardInfo.SORTNUM_A) && cardList.Exists(c => c.SortedNum == EggCardInfo.SORTNUM_2);
            // Compares b with a to get descending rank. When aIsLow is set, the A's SortedNum is
            // replaced by 0.
            cardList.Sort((a, b) => ShunziRank(b, aIsLow).CompareTo(ShunziRank(a, aIsLow)));
            return cardList;
        }

        private static int ShunziRank(EggCardInfo card, bool aIsLow)
        {
            return aIsLow && card.SortedNum == EggCardInfo.SORTNUM_A ? 0 : card.SortedNum;
        }

        /// <summary>
        /// The level is SortedNum minus one, so SortedNum 1 gives level 0. GetSortedNumByCardLv
        /// reverses this.
        /// </summary>
        public static int GetCardLvBySortedNum(int sortedNum)
        {
            return sortedNum - 1;
        }

        public static int GetSortedNumByCardLv(int lv)
        {
            return lv + 1;
        }
    }
}
