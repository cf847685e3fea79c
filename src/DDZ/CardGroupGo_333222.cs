/*
 * Builds up to two candidate plays of type AIRCRAFT_DOUBLE_CARD from three adjacent DividedCardGo
 * entries, each made up to three cards, plus three pairs found by CheckDoubles.
 * GetCandidateCardGroupList checks CanPlay, then runs an upward search from index 3 and a downward
 * search from the list's end. Each search trims the triple cards out of a CopyDividedCardList copy
 * and fills short entries with laiziArray cards re-numbered by WildcardNumChange2DestNum. The rest
 * goes to CheckDoubles. A window counts only when exactly six pair cards come back, no pair shares
 * a number with a triple, and the level beats the played group's GroupLv.
 */
using System.Collections.Generic;


namespace DDZ
{
    /// <summary>
    /// 飞机带3对
    /// </summary>
    public class CardGroupGo_333222 : CardGroupGo_Base
    {
        /// <summary>
        /// Returns null when CanPlay rejects AIRCRAFT_DOUBLE_CARD, and otherwise a list of up to
        /// two groups that is empty if neither search succeeds.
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
            cardGroup_max = GetCandidateListMax_333222(laiziArray, dividedList, playedCardGroup);
            if (cardGroup_max != null)
            {
                cardGroupList.Add(cardGroup_max);

            }
            cardGroupGo_min = GetCandidateListMin_333222(laiziArray, dividedList, playedCardGroup);
            // The downward group is added only when an upward group exists beside it with a
            // different level, so with no upward group the list stays empty.
            if (cardGroup_max != null && cardGroupGo_min != null && cardGroup_max.GroupLv != cardGroupGo_min.GroupLv)
            {
                cardGroupList.Add(cardGroupGo_min);
            }
            return cardGroupList;
        }

        private CardGroupGo GetCandidateListMax_333222(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup)
        {
            // With no previous play originGroupLv stays -1, and any level above it passes.
            int originGroupLv = -1;
            if (playedCardGroup != null)
            {
                originGroupLv = playedCardGroup.GroupLv;
            }
            CardGroupGo cardGroup = null;
            // Windows are entries (i, i+1, i+2) from index 3 upward. For example, with 8 entries
            // the starts 3, 4 and 5 are tried.
            for (int i = 3; i < dicArray.Count - 2; i++)
            {
                DividedCardGo currentDivide = dicArray[i];
                DividedCardGo nextDivide = dicArray[i + 1];
                DividedCardGo nextDivide2 = dicArray[i + 2];
                int haveLaiZi1 = System.Math.Max(3 - currentDivide.Count, 0);
                int haveLaiZi2 = System.Math.Max(3 - nextDivide.Count, 0);
                int haveLaiZi3 = System.Math.Max(3 - nextDivide2.Count, 0);
                // Each entry needs 3 - Count laiziArray cards, floored at zero. For example,
                // Counts 3, 1 and 2 need 0+2+1=3, so at least three cards must be available.
                int dChange = laiziArray.Count - haveLaiZi1 - haveLaiZi2 - haveLaiZi3;
                if (dChange >= 0)
                {
                    List<DividedCardGo> copyDicArray = new List<DividedCardGo>();
                    // The copy is what gets trimmed; cards and SortedNum are still read below from
                    // the dicArray entries.
                    copyDicArray = CopyDividedCardList(dicArray);
                    DividedCardGo currentCopy = copyDicArray[i];
                    DividedCardGo nextCopy = copyDicArray[i + 1];
                    DividedCardGo nextCopy2 = copyDicArray[i + 2];
                    List<CardInfoGo> copyArray = new List<CardInfoGo>();
                    copyArray = CopyCardInfoGoList(laiziArray);
                    List<CardInfoGo> targetList = new List<CardInfoGo>();
                    List<CardInfoGo> removeLongCardList = new List<CardInfoGo>();
                    List<CardInfoGo> doubleArrayList;

                    // Takes at most three cards from the entry, and in this method
                    // removeLongCardList holds only these triple cards.
                    for (int j = 0; j < currentDivide.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            removeLongCardList.Add(currentDivide.CardList[j]);
                        }
                    }
                    // The same count is removed from the front of the copied entry, which puts
                    // those cards out of reach for CheckDoubles. For example, an entry of 4 cards
                    // leaves 1.
                    currentCopy.CardList.RemoveRange(0, removeLongCardList.Count);
                    targetList.AddRange(removeLongCardList);
                    if (haveLaiZi1 > 0)
                    {
                        for (int j = 0; j < haveLaiZi1; j++)
                        {
                            // Filling cards come off the front of copyArray and are then removed
                            // from it, leaving the unused ones for the pair search.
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

                    List<CardInfoGo> tmpList3 = new List<CardInfoGo>();
                    for (int j = 0; j < nextDivide2.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tmpList3.Add(nextDivide2.CardList[j]);
                        }
                    }
                    nextCopy2.CardList.RemoveRange(0, tmpList3.Count);
                    // targetList now holds three blocks, one per entry, each made of the entry's
                    // real cards (up to three) followed by its filling cards.
                    targetList.AddRange(tmpList3);
                    if (haveLaiZi3 > 0)
                    {
                        for (int j = 0; j < haveLaiZi3; j++)
                        {
                            copyArray[j].WildcardNumChange2DestNum(nextDivide2.SortedNum);
                            targetList.Add(copyArray[j]);
                        }
                        copyArray.RemoveRange(0, haveLaiZi3);
                    }

                    // Requests 3 pairs from the trimmed copy and the remaining laiziArray cards.
                    // Only a result of exactly 6 cards keeps the window in play.
                    doubleArrayList = CheckDoubles(copyDicArray, 3, copyArray);
                    if (doubleArrayList.Count == 6)
                    {
                        //判断是否有重复----对子和3带2
                        bool isRepeat = false;
                        {
                            // len is 3, so j*2 picks the first card of each pair and k*3 the first
                            // card of each triple block. Any equal SortedNum marks a repeat.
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
                        // A repeat drops the window, and the loop tries the next start index.
                        if (!isRepeat)
                        {
                            targetList.AddRange(doubleArrayList);
                            // The level comes from the lowest-indexed entry of the window.
                            int cardLv = this.GetCardLvBySortedNum(currentDivide.SortedNum);
                            // A group not above the previous play is skipped so that higher
                            // windows are still tried.
                            if (cardLv <= originGroupLv)
                            {
                                continue;
                            }
                            // The card list holds only the triple blocks followed by the pair
                            // cards, not the rest of the hand.
                            cardGroup = new CardGroupGo(targetList, CardGroupTypeGo.AIRCRAFT_DOUBLE_CARD, cardLv);
                            break;
                        }
                    }

                }
            }
            return cardGroup;
        }
        private CardGroupGo GetCandidateListMin_333222(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup)
        {
            int originGroupLv = -1;
            if (playedCardGroup != null)
            {
                originGroupLv = playedCardGroup.GroupLv;
            }
            CardGroupGo cardGroup = null;
            // Downward windows (i, i-1, i-2) run from the last index down to (5,4,3). For example,
            // with 8 entries they are (7,6,5), (6,5,4) and (5,4,3).
            for (int i = dicArray.Count - 1; i > 4; i--)
            {
                DividedCardGo currentDivide = dicArray[i];
                DividedCardGo nextDivide = dicArray[i - 1];
                DividedCardGo nextDivide2 = dicArray[i - 2];

                int haveLaiZi1 = System.Math.Max(3 - currentDivide.Count, 0);
                int haveLaiZi2 = System.Math.Max(3 - nextDivide.Count, 0);
                int haveLaiZi3 = System.Math.Max(3 - nextDivide2.Count, 0);
                int dChange = laiziArray.Count - haveLaiZi1 - haveLaiZi2 - haveLaiZi3;
                if (dChange >= 0)
                {
                    List<DividedCardGo> copyDicArray = new List<DividedCardGo>();
                    copyDicArray = CopyDividedCardList(dicArray);
                    DividedCardGo currentCopy = copyDicArray[i];
                    DividedCardGo nextCopy = copyDicArray[i - 1];
                    DividedCardGo nextCopy2 = copyDicArray[i - 2];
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
                    // The copied entries at i, i-1 and i-2 are trimmed before the list is
                    // reversed, and the references still point at the same entries afterwards.
                    currentCopy.CardList.RemoveRange(0, removeLongCardList.Count);
                    targetList.AddRange(removeLongCardList);
                    if (haveLaiZi1 > 0)
                    {
                        for (int j = 0; j < haveLaiZi1; j++)
                        {
                            // Filling for the downward window starts with the highest entry i.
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

                    List<CardInfoGo> tmpList3 = new List<CardInfoGo>();
                    for (int j = 0; j < nextDivide2.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tmpList3.Add(nextDivide2.CardList[j]);
                        }
                    }
                    nextCopy2.CardList.RemoveRange(0, tmpList3.Count);
                    targetList.AddRange(tmpList3);
                    if (haveLaiZi3 > 0)
                    {
                        for (int j = 0; j < haveLaiZi3; j++)
                        {
                            copyArray[j].WildcardNumChange2DestNum(nextDivide2.SortedNum);
                            targetList.Add(copyArray[j]);
                        }
                        copyArray.RemoveRange(0, haveLaiZi3);
                    }

                    // CheckDoubles receives the copied entries from the last index down, in line
                    // with this search's direction.
                    copyDicArray.Reverse();
                    doubleArrayList = CheckDoubles(copyDicArray, 3, copyArray);
                    // Any count other than six skips this window and the loop moves to the next
                    // lower start.
                    if (doubleArrayList.Count == 6)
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
                            // The level comes from nextDivide2 at i-2, the lowest index of the
                            // window.
                            int cardLv = this.GetCardLvBySortedNum(nextDivide2.SortedNum);
                            // A valid group that is not above originGroupLv lets the loop go on to
                            // the next lower window instead of stopping.
                            if (cardLv > originGroupLv)
                            {
                                // The group holds the triple blocks followed by the pair cards.
                                cardGroup = new CardGroupGo(targetList, CardGroupTypeGo.AIRCRAFT_DOUBLE_CARD, cardLv);
                                break;
                            }

                        }
                    }
                }
            }
            return cardGroup;
        }
    }

}
