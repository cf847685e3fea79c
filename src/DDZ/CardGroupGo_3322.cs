/*
 * Builds up to two candidate plays of type AIRCRAFT_DOUBLE_CARD, each made of two triples from
 * adjacent DividedCardGo entries plus two pairs found by CheckDoubles. GetCandidateCardGroupList
 * checks CanPlay, then runs an upward search from index 3 and a downward search from the end of
 * the list. Each search trims the triple cards out of a CopyDividedCardList copy and fills short
 * entries with laiziArray cards re-numbered through WildcardNumChange2DestNum. It then asks
 * CheckDoubles for pairs from what remains. A window is accepted only when exactly four pair cards
 * come back, no pair shares its number with a triple, and the level beats the played group's
 * GroupLv.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 飞机带2对
    /// </summary>
    public class CardGroupGo_3322 : CardGroupGo_Base
    {
        /// <summary>
        /// Returns null when CanPlay rejects AIRCRAFT_DOUBLE_CARD, and otherwise a list of zero,
        /// one or two groups.
        /// </summary>
        public override List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziArray, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupTypeGo.AIRCRAFT_DOUBLE_CARD))
            {
                return null;
            }
            List<CardGroupGo> cardGroupList = new List<CardGroupGo>();
            CardGroupGo cardGroup_max = null;
            CardGroupGo cardGroupGo_min = null;
            cardGroup_max = GetCandidateListMax_3322(laiziArray, dividedList, playedCardGroup);
            if (cardGroup_max != null)
            {
                cardGroupList.Add(cardGroup_max);
            }
            cardGroupGo_min = GetCandidateListMin_3322(laiziArray, dividedList, playedCardGroup);
            // The downward group is added when the upward search found nothing, or when it found a
            // group of a different level, so two groups of one level never appear together.
            if (cardGroupGo_min != null && (cardGroup_max == null || cardGroup_max.GroupLv != cardGroupGo_min.GroupLv))
            {
                cardGroupList.Add(cardGroupGo_min);
            }
            return cardGroupList;
        }

        private CardGroupGo GetCandidateListMax_3322(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup)
        {
            int originGroupLv = -1;
            if (playedCardGroup != null)
            {
                originGroupLv = playedCardGroup.GroupLv;
            }
            CardGroupGo cardGroup = null;
            // Windows are adjacent entries (i, i+1) from index 3 upward. Each entry needs 3 -
            // Count laiziArray cards, floored at zero, and the window is skipped when the
            // available cards fall short.
            for (int i = 3; i < dicArray.Count - 1; i++)
            {
                DividedCardGo currentDivide = dicArray[i];
                DividedCardGo nextDivide = dicArray[i + 1];
                int haveLaiZi1 = System.Math.Max(3 - currentDivide.Count, 0);
                int haveLaiZi2 = System.Math.Max(3 - nextDivide.Count, 0);
                int dChange = laiziArray.Count - haveLaiZi1 - haveLaiZi2;
                if (dChange >= 0)
                {
                    List<DividedCardGo> copyDicArray = new List<DividedCardGo>();
                    // The copy is what gets trimmed below; cards and SortedNum are still read from
                    // the dicArray entries themselves.
                    copyDicArray = CopyDividedCardList(dicArray);
                    DividedCardGo currentCopy = copyDicArray[i];
                    DividedCardGo nextCopy = copyDicArray[i + 1];
                    List<CardInfoGo> copyArray = new List<CardInfoGo>();
                    copyArray = CopyCardInfoGoList(laiziArray);
                    List<CardInfoGo> targetList = new List<CardInfoGo>();
                    List<CardInfoGo> removeLongCardList = new List<CardInfoGo>();
                    List<CardInfoGo> doubleArrayList;
                    // Takes at most the first three cards of the entry, and in this method
                    // removeLongCardList holds only these triple cards.
                    for (int j = 0; j < currentDivide.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            removeLongCardList.Add(currentDivide.CardList[j]);
                        }
                    }
                    // Removing the same count from the front of the copied entry keeps
                    // CheckDoubles from reusing those cards in a pair. For example, an entry of 4
                    // cards leaves 1 card in its copy.
                    currentCopy.CardList.RemoveRange(0, removeLongCardList.Count);
                    targetList.AddRange(removeLongCardList);
                    if (haveLaiZi1 > 0)
                    {
                        for (int j = 0; j < haveLaiZi1; j++)
                        {
                            // Filling cards come off the front of copyArray and are then removed
                            // from it, so only the leftovers are offered to CheckDoubles.
                            copyArray[j].WildcardNumChange2DestNum(currentDivide.SortedNum);
                            targetList.Add(copyArray[j]);
                        }
                        copyArray.RemoveRange(0, haveLaiZi1);
                    }

                    List<CardInfoGo> tmpList2 = new List<CardInfoGo>();
                    for (int j = 0; j < nextDivide.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tmpList2.Add(nextDivide.CardList[j]);
                        }
                    }
                    nextCopy.CardList.RemoveRange(0, tmpList2.Count);
                    // targetList now holds one block per entry: the entry's real cards (up to
                    // three) followed by the laiziArray cards that fill it.
                    targetList.AddRange(tmpList2);
                    if (haveLaiZi2 > 0)
                    {
                        for (int j = 0; j < haveLaiZi2; j++)
                        {
                            copyArray[j].WildcardNumChange2DestNum(nextDivide.SortedNum);
                            targetList.Add(copyArray[j]);
                        }
                        copyArray.RemoveRange(0, haveLaiZi2);
                    }
                    // Asks CheckDoubles for 2 pairs from the trimmed copy and the remaining
                    // laiziArray cards. Any result other than 4 cards rejects the window and moves
                    // on to the next index.
                    doubleArrayList = CheckDoubles(copyDicArray, 2, copyArray);
                    if (doubleArrayList.Count == 4)
                    {
                        //判断是否有重复----对子和3带2
                        bool isRepeat = false;
                        {
                            // len is 2, so j*2 visits the first card of each pair and k*3 the
                            // first card of each triple block. A match means a pair has the same
                            // SortedNum as one of the triples.
                            int len = doubleArrayList.Count / 2;
                            for (int j = 0; j < len; j++)
                            {
                                for (int k = 0; k < len; k++)
                                {
                                    if (doubleArrayList[j * 2].SortedNum == targetList[k * 3].SortedNum)
                                    {
                                        isRepeat = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // When a repeat is found the window is dropped and the loop goes on to the
                        // next index.
                        if (!isRepeat)
                        {
                            targetList.AddRange(doubleArrayList);
                            int cardLv = this.GetCardLvBySortedNum(currentDivide.SortedNum);
                            // A valid group at or below the previous level is skipped, and
                            // higher positions are still tried.
                            if (cardLv <= originGroupLv)
                            {
                                continue;
                            }
                            // Unlike the single-card plays, this card list holds only the triples
                            // and pairs, not the rest of the hand.
                            cardGroup = new CardGroupGo(targetList, CardGroupTypeGo.AIRCRAFT_DOUBLE_CARD, cardLv);
                            break;
                        }
                    }

                }
            }
            return cardGroup;
        }
        private CardGroupGo GetCandidateListMin_3322(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup)
        {
            int originGroupLv = -1;
            if (playedCardGroup != null)
            {
                originGroupLv = playedCardGroup.GroupLv;
            }
            CardGroupGo cardGroup = null;
            // Downward search over windows (i, i-1), from the last index down to (4,3).
            for (int i = dicArray.Count - 1; i > 3; i--)
            {
                DividedCardGo currentDivide = dicArray[i];
                DividedCardGo nextDivide = dicArray[i - 1];
                int haveLaiZi1 = System.Math.Max(3 - currentDivide.Count, 0);
                int haveLaiZi2 = System.Math.Max(3 - nextDivide.Count, 0);
                int dChange = laiziArray.Count - haveLaiZi1 - haveLaiZi2;
                if (dChange >= 0)
                {
                    List<DividedCardGo> copyDicArray = new List<DividedCardGo>();
                    copyDicArray = CopyDividedCardList(dicArray);
                    DividedCardGo currentCopy = copyDicArray[i];
                    DividedCardGo nextCopy = copyDicArray[i - 1];
                    List<CardInfoGo> copyArray = new List<CardInfoGo>();
                    copyArray = CopyCardInfoGoList(laiziArray);
                    List<CardInfoGo> targetList = new List<CardInfoGo>();
                    List<CardInfoGo> removeLongCardList = new List<CardInfoGo>();
                    List<CardInfoGo> doubleArrayList;
                    for (int j = 0; j < currentDivide.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            removeLongCardList.Add(currentDivide.CardList[j]);
                        }
                    }
                    // Same trimming as in the upward search, so the copied entries at i and i-1
                    // lose their triple cards before the pair search.
                    currentCopy.CardList.RemoveRange(0, removeLongCardList.Count);
                    targetList.AddRange(removeLongCardList);
                    if (haveLaiZi1 > 0)
                    {
                        for (int j = 0; j < haveLaiZi1; j++)
                        {
                            copyArray[j].WildcardNumChange2DestNum(currentDivide.SortedNum);
                            targetList.Add(copyArray[j]);
                        }
                        copyArray.RemoveRange(0, haveLaiZi1);
                    }

                    List<CardInfoGo> tmpList2 = new List<CardInfoGo>();
                    for (int j = 0; j < nextDivide.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tmpList2.Add(nextDivide.CardList[j]);
                        }
                    }
                    nextCopy.CardList.RemoveRange(0, tmpList2.Count);
                    targetList.AddRange(tmpList2);
                    if (haveLaiZi2 > 0)
                    {
                        for (int j = 0; j < haveLaiZi2; j++)
                        {
                            copyArray[j].WildcardNumChange2DestNum(nextDivide.SortedNum);
                            targetList.Add(copyArray[j]);
                        }
                        copyArray.RemoveRange(0, haveLaiZi2);
                    }
                    // Reversing the copied list hands the entries to CheckDoubles from the last
                    // index down, matching this search's direction. currentCopy and nextCopy were
                    // already trimmed and still refer to the same entries.
                    copyDicArray.Reverse();
                    doubleArrayList = CheckDoubles(copyDicArray, 2, copyArray);
                    if (doubleArrayList.Count == 4)
                    {
                        //判断是否有重复----对子和3带2
                        bool isRepeat = false;
                        {
                            int len = doubleArrayList.Count / 2;
                            for (int j = 0; j < len; j++)
                            {
                                for (int k = 0; k < len; k++)
                                {
                                    if (doubleArrayList[j * 2].SortedNum == targetList[k * 3].SortedNum)
                                    {
                                        isRepeat = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!isRepeat)
                        {
                            targetList.AddRange(doubleArrayList);
                            // The level comes from the lower index i-1.
                            int cardLv = this.GetCardLvBySortedNum(nextDivide.SortedNum);
                            // Here a valid group that is not above originGroupLv ends the whole
                            // search with null, whereas the upward search keeps looking.
                            if (cardLv <= originGroupLv)
                            {
                                break;
                            }
                            cardGroup = new CardGroupGo(targetList, CardGroupTypeGo.AIRCRAFT_DOUBLE_CARD, cardLv);
                            break;
                        }
                    }
                }
            }
            return cardGroup;
        }
    }
}
