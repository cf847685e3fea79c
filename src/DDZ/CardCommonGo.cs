/*
 * Picks one legal card group out of a player's selected cards, converts between server card
 * numbers and CardInfoGo objects, and orders card lists. The two picker methods turn both int
 * lists into CardInfoGo lists and let CardUtilGo.GetAllValidCardGroupList enumerate the valid
 * groups. They then choose one by GroupType and GroupLv, or by the server type that TableManager
 * maps each GroupType to. The sort methods run an in-place bubble sort driven by one of two
 * private comparers. FixedCardListSorted then moves whole runs of equal SortedNum within 4, 5, 6
 * or 8 card lists. Card level and SortedNum always differ by exactly one, through the last two
 * helpers.
 */
using System.Collections.Generic;
using CardGroupTypeGo = DDZ.CardGroupTypeGo;
using UnityEngine;

namespace DDZ
{
    public class CardCommonGo
    {
        /// <summary>
        /// Returns the group with the highest GroupType, with ties going to the higher GroupLv. On
        /// a full tie the earlier group stays, because both tests use a strict greater-than.
        /// Returns null when no group is valid.
        /// </summary>
        public static CardGroupGo GetMaxValidCardGroupGo(List<int> selectCards, List<int> upCards)
        {
            List<CardInfoGo> listSelectCards = ConvertServerNumList2CardInfoList(selectCards);
            List<CardInfoGo> listUpCards = ConvertServerNumList2CardInfoList(upCards);
            List<CardGroupGo> listResultGroup = CardUtilGo.GetAllValidCardGroupList(listSelectCards, listUpCards, 0);
            if (listResultGroup == null || listResultGroup.Count == 0)
            {
                return null;
            }

            if (listResultGroup.Count == 1)
            {
                return listResultGroup[0];
            }
            else if (listResultGroup.Count > 1)
            {
                // Example: groups (T1, lv 3), (T2, lv 1), (T2, lv 4) with T2 above T1 end on (T2,
                // lv 4).
                CardGroupGo searchGo = listResultGroup[0];
                for (int i = 1; i < listResultGroup.Count; ++i)
                {
                    CardGroupGo temGro = listResultGroup[i];
                    if (temGro.GroupType > searchGo.GroupType)
                    {
                        searchGo = temGro;
                        continue;
                    }
                    if (temGro.GroupType == searchGo.GroupType)
                    {
                        if (temGro.GroupLv > searchGo.GroupLv)
                        {
                            searchGo = temGro;
                        }
                    }
                }
                return searchGo;
            }
            return null;
        }
        /// <summary>
        /// With upCardsType 0 this picks like GetMaxValidCardGroupGo. With a nonzero upCardsType it
        /// returns the first group whose TableManager server type equals upCardsType, or null if no
        /// group matches.
        /// </summary>
        public static CardGroupGo GetMatchValidCardGroupGo(List<int> selectCards, List<int> upCards, int upCardsType)
        {
            List<CardInfoGo> listSelectCards = ConvertServerNumList2CardInfoList(selectCards);
            List<CardInfoGo> listUpCards = ConvertServerNumList2CardInfoList(upCards);
            List<CardGroupGo> listResultGroup = CardUtilGo.GetAllValidCardGroupList(listSelectCards, listUpCards, upCardsType);
            if (listResultGroup == null || listResultGroup.Count == 0)
            {
                return null;
            }
            CardGroupGo searchGo = listResultGroup[0];
            if (listResultGroup.Count > 1)
            {
                for (int i = 0; i < listResultGroup.Count; ++i)
                {
                    CardGroupGo temGro = listResultGroup[i];
                    // With a type given, list order decides rather than GroupType or GroupLv: the
                    // first match wins and the loop stops.
                    if (upCardsType != 0)
                    {
                        if (MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(temGro.GroupType) != upCardsType)
                            continue;
                        
                        searchGo = temGro;
                        break;
                    }
                    if (temGro.GroupType > searchGo.GroupType)
                    {
                        searchGo = temGro;
                        continue;
                    }
                    if (temGro.GroupType == searchGo.GroupType)
                    {
                        if (temGro.GroupLv > searchGo.GroupLv)
                        {
                            searchGo = temGro;
                        }
                    }
                }
            }

            // Covers both the single-group case, which skips the loop, and the no-match case,
            // where searchGo is still the first group. Either way a mismatched type yields null.
            if(upCardsType != 0 && MonoSingleton<TableManager>.Instance.GetServerTypeFromCardGroupType(searchGo.GroupType) != upCardsType)
                return null;
            return searchGo;
        }

        /// <summary>
        /// Maps each card back to its ServerNum in the same order. Unlike the reverse conversion
        /// there is no null check, so the list must not be null.
        /// </summary>
        public static List<int> ConvertCardInfoList2SeverNumList(List<CardInfoGo> listCardInfos)
        {
            List<int> result = new List<int>();
            for (int i = 0; i < listCardInfos.Count; ++i)
            {
                result.Add(listCardInfos[i].ServerNum);
            }
            return result;
        }

        /// <summary>
        /// A null list gives an empty list rather than null. Otherwise it makes one new CardInfoGo
        /// per number, keeping the order.
        /// </summary>
        public static List<CardInfoGo> ConvertServerNumList2CardInfoList(List<int> cardList)
        {
            List<CardInfoGo> result = new List<CardInfoGo>();
            if (cardList == null)
            {
                return result;
            }

            int cardCount = cardList.Count;
            if (cardCount > 0)
            {
                for (int i = 0; i < cardCount; ++i)
                {
                    result.Add(new CardInfoGo(cardList[i]));
                }
            }
            return result;
        }

        /// <summary>
        /// Sorts the caller's list in place and returns that same instance. A comparer result of
        /// false for a neighbouring pair swaps them, so after pass i the last i+1 slots are
        /// settled. A null list logs an error and returns a new empty list.
        /// </summary>
        public static List<CardInfoGo> GetCardListSorted(List<CardInfoGo> cardList, bool isHandCard = false)
        {
            if (cardList == null)
            {
                CommonTools.StackLog(CATEGORY.MAIN, "CardCommon::GetCardListSorted(CardInfoGo) ERROR, srcCardList is null. Now return new List<CardInfoGo>()");
                return new List<CardInfoGo>();
            }
            int len = cardList.Count;
            if (isHandCard)
            {
                for (int i = 0; i < len; ++i)
                {
                    for (int j = 0; j < len - i - 1; ++j)
                    {
                        if (!CompareInHandCards(cardList[j],cardList[j + 1]))
                        {
                            CardInfoGo cardTmp = cardList[j + 1];
                            cardList[j + 1] = cardList[j];
                            cardList[j] = cardTmp;
                        }
                    }
                }
                return cardList;
            }

            // Default order puts higher SortedNum first. Among equal SortedNum, cards with Colour
            // 9 go last and the rest run by Colour descending.
            for (int i = 0; i < len; ++i)
            {
                for (int j = 0; j < len - i - 1; ++j)
                {
                    if (!CompareCards(cardList[j], cardList[j + 1]))
                    {
                        CardInfoGo cardTmp = cardList[j + 1];
                        cardList[j + 1] = cardList[j];
                        cardList[j] = cardTmp;
                    }
                }
            }
            return cardList;
        }

        /// <summary>
        /// Builds fresh CardInfoGo objects from the numbers before sorting, so the int list itself
        /// is left as it was.
        /// </summary>
        public static List<CardInfoGo> GetCardListSorted(List<int> cardList, bool isHandCard = false)
        {
            if (cardList == null)
            {
                CommonTools.StackLog(CATEGORY.MAIN, "CardCommon::GetCardListSorted(int) ERROR, cardList is null.");
                return new List<CardInfoGo>();
            }
            List<CardInfoGo> listCardInfoGo = new List<CardInfoGo>();

            for (int i = 0; i < cardList.Count; ++i)
            {
                listCardInfoGo.Add(new CardInfoGo(cardList[i]));
            }
            return GetCardListSorted(listCardInfoGo, isHandCard);
        }

        /// <summary>
        /// 服务器主要有转牌型，前端强制转不了时会出错，再排序
        /// </summary>
        public static List<CardInfoGo> FixedCardListSorted(List<CardInfoGo> srcCardInfo, CardGroupTypeGo groupType = CardGroupTypeGo.NULL)
        {
            // Reorders the list in place by SortedNum patterns only, moving leading cards behind a
            // run of equal cards; it returns the same instance, and other lengths come back
            // unchanged. Example with SortedNum 9,5,5,5: the first two cards differ and the last
            // two match, so 9 moves to the end, giving 5,5,5,9.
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
                // Example: 9,9,5,5,5 passes (first pair equal, cards 2 and 3 equal, pair differs
                // from them) and becomes 5,5,5,9,9.
                if (virtualCondition)
                {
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
                // Cards 1 to 4 share a SortedNum and card 0 differs. After RemoveAt(0) five cards
                // remain, so Insert(4) puts card 0 just before the last one: 9,5,5,5,5,3 becomes
                // 5,5,5,5,9,3.
                if (firstPattern)
                {
                    var card = srcCardInfo[0];
                    srcCardInfo.RemoveAt(0);
                    srcCardInfo.Insert(4, card);
                }

                // This test runs on the list as the first pattern left it, but both patterns can't
                // hold at once. After the first move, card 4 differs from cards 0 to 3, while this
                // test needs cards 2 to 5 equal. Example: 9,8,5,5,5,5 becomes 5,5,5,5,9,8.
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
                // Four equal cards followed by two pairs, with three distinct values, is already
                // in the wanted order, e.g. 5,5,5,5,9,9,3,3.
                if (valid1)
                    return srcCardInfo;
                // Two runs of four return as they are when the first value is not exactly one
                // above the second. If it is, none of the later tests can match either, so that
                // list also comes back unchanged.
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
                // The pattern here is a pair, four of a kind, then a pair. Removing the first pair
                // lets the four lead, and inserting at 4 and 5 puts the pair straight behind them,
                // so 9,9,5,5,5,5,3,3 becomes 5,5,5,5,9,9,3,3.
                if (valid3)
                {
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
                // The pattern here is two pairs, then four of a kind. Swapping slot i with slot
                // i+4 moves the four to the front, so 9,9,7,7,5,5,5,5 becomes 5,5,5,5,9,9,7,7.
                if (valid4)
                {
                    for (int i = 0; i < 4; ++i)
                    {
                        var card = srcCardInfo[i];
                        srcCardInfo[i] = srcCardInfo[i+4];
                        srcCardInfo[i + 4] = card;
                    }
                    return srcCardInfo;
                }
            }

            return srcCardInfo;
        }

        /// <summary>
        /// True means ci1 may stay ahead of ci2. On equal SortedNum, a Colour 9 card never stays
        /// ahead of a non-9 one, and any card stays ahead of a Colour 9 card. Equal non-9 colours
        /// report false, which makes the bubble sort swap them.
        /// </summary>
        private static bool CompareCards(CardInfoGo ci1, CardInfoGo ci2)
        {
            if (ci1.SortedNum != ci2.SortedNum)
            {
                return ci1.SortedNum > ci2.SortedNum;
            }
            else
            {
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
        }
        
        /// <summary>
        /// bool.CompareTo ranks true above false, so a wildcard stays ahead of a non-wildcard
        /// whatever their SortedNum. Otherwise cards go by SortedNum, then by Colour, both
        /// descending.
        /// </summary>
        private static bool CompareInHandCards(CardInfoGo c1,CardInfoGo c2)
        {
            var cond1 = c1.IsWildcardGo;
            var cond2 = c2.IsWildcardGo;
            if(!cond1.Equals(cond2))
                return cond1.CompareTo(cond2) > 0;
            
            if (c1.SortedNum != c2.SortedNum)
                return c1.SortedNum > c2.SortedNum;
            
            return c1.Colour > c2.Colour;
        }

        /// <summary>
        /// Level is one below SortedNum, so SortedNum 13 maps to level 12; GetSortedNumByCardLv
        /// undoes this.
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
