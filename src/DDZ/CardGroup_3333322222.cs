/*
 * Builds candidate plays of five consecutive triples plus five pairs (the AIRCRAFT_DOUBLE_CARD
 * type) from a hand that has already been split into DividedCard entries. Wildcards from a
 * separate list fill any entry that is short of three cards. GetCandidateCardGroupList first
 * checks CanPlay and Have2Jokers, then calls a Max scanner and a Min scanner. Both slide a
 * five-entry window over the same index range, but in opposite directions. For each window they
 * take three cards per entry, top up short entries with wildcards, and let CheckDoubles supply the
 * ten pair cards from what is left. Each scanner makes fresh list copies for every window it tries
 * and returns the first complete window whose level beats the played group.
 */
using System;
using System.Collections.Generic;
namespace DDZ
{
    public class CardGroup_3333322222 : CardGroup_Base
    {
        /// <summary>
        /// Returns null when CanPlay rejects this type against the played group or when Have2Jokers
        /// reports both jokers in the split hand. Otherwise it returns a list of zero to two
        /// groups, with the Max result first. The Min result is added only when a Max result exists
        /// and has a different GroupLv. So an empty list means the Max scan found nothing, and
        /// equal levels yield a single entry.
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziArray, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupType.AIRCRAFT_DOUBLE_CARD))
                return null;
            if (Have2Jokers(dividedList)) return null;
            List<CardGroup> resultList = new List<CardGroup>();
            CardGroup cardGroup = null;
            CardGroup cardGroup1 = null;
            cardGroup = GetCandidateListMax_3333322222(laiziArray, dividedList, playedCardGroup);
            if (cardGroup != null)
                resultList.Add(cardGroup);
            cardGroup1 = GetCandidateListMin_3333322222(laiziArray, dividedList, playedCardGroup);
            // A Min group whose GroupLv equals the Max group's is dropped, even if the pairs
            // CheckDoubles chose for it differ.
            if (cardGroup != null && cardGroup1 != null
                && cardGroup.GroupLv != cardGroup1.GroupLv)
            {
                resultList.Add(cardGroup1);
            }

            return resultList;
        }
        /// <summary>
        /// Tries window starts from i = 3 upward while i + 4 is still inside the list. It returns
        /// the first window that yields five triples and ten pair cards with a level above the
        /// played one, or null if none does. A null playedCardGroup becomes level -1, so any
        /// complete window qualifies.
        /// </summary>
        private CardGroup GetCandidateListMax_3333322222(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            int playedGroupLv = -1;
            if (playedCardGroup != null)
            {
                playedGroupLv = playedCardGroup.GroupLv;
            }
            CardGroup candidateCardGroup = null;
            // Example: with 15 entries, i runs from 3 to 10, covering windows 3–7 through 10–14.
            for (int i = 3; i < dicArray.Count - 4; ++i)
            {
                DividedCard dividedInfo1 = dicArray[i];
                DividedCard dividedInfo2 = dicArray[i + 1];
                DividedCard dividedInfo3 = dicArray[i + 2];
                DividedCard dividedInfo4 = dicArray[i + 3];
                DividedCard dividedInfo5 = dicArray[i + 4];
                // Each cutCardNum is the number of wildcards that entry needs to reach three
                // cards; MathMax clamps entries of three or more to 0. Example: counts 3,2,1,3,4
                // need 0,1,2,0,0, a total of 3. With 4 wildcards, 4 - 3 = 1 ≥ 0, so the window
                // proceeds with one wildcard left for the pairs.
                int cutCardNum1 = CommonTools.MathMax(3 - dividedInfo1.Count, 0);
                int cutCardNum2 = CommonTools.MathMax(3 - dividedInfo2.Count, 0);
                int cutCardNum3 = CommonTools.MathMax(3 - dividedInfo3.Count, 0);
                int cutCardNum4 = CommonTools.MathMax(3 - dividedInfo4.Count, 0);
                int cutCardNum5 = CommonTools.MathMax(3 - dividedInfo5.Count, 0);
                if (laiziArray.Count - (cutCardNum1 + cutCardNum2 + cutCardNum3 + cutCardNum4 + cutCardNum5) >= 0)//3带2
                {
                    // Built anew for each window, so the removals below go through newDicArray's
                    // entries and newLaiziArray rather than through dicArray or laiziArray
                    // directly.
                    List<DividedCard> newDicArray = new List<DividedCard>();
                    newDicArray = CopyDividedCardList(dicArray);
                    DividedCard tempDividedInfo1 = newDicArray[i];
                    DividedCard tempDividedInfo2 = newDicArray[i + 1];
                    DividedCard tempDividedInfo3 = newDicArray[i + 2];
                    DividedCard tempDividedInfo4 = newDicArray[i + 3];
                    DividedCard tempDividedInfo5 = newDicArray[i + 4];
                    List<CardInfo> newLaiziArray = new List<CardInfo>();
                    newLaiziArray.AddRange(laiziArray);
                    List<CardInfo> resultArray = new List<CardInfo>();
                    List<CardInfo> tempArray1;
                    List<CardInfo> tempArray2;
                    List<CardInfo> tempArray3;
                    List<CardInfo> tempArray4;
                    List<CardInfo> tempArray5;
                    List<CardInfo> resultArray1;
                    tempArray1 = new List<CardInfo>();
                    // Reads at most the first three cards of the original entry. A fourth card
                    // stays behind so it is available to the pair search.
                    for (int j = 0; j < dividedInfo1.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            tempArray1.Add(dividedInfo1.CardList[j]);
                        }
                    }
                    // Removes the same number of cards from the front of the copied entry, so
                    // CheckDoubles sees only cards not used in a triple. This relies on the copy
                    // holding the cards in the same order as the original.
                    tempDividedInfo1.CardList.RemoveRange(0, tempArray1.Count);
                    resultArray.AddRange(tempArray1);
                    if (cutCardNum1 > 0)
                    {
                        // Wildcards come from the end of newLaiziArray: index Count - j - 1 walks
                        // backwards, and each wildcard is set to this entry's SortedNum before it
                        // is added. The RemoveRange afterwards drops exactly those cards. Example:
                        // with 4 wildcards and cutCardNum1 = 2, indices 3 and 2 are used and
                        // indices 0–1 remain.
                        for (int j = 0; j < cutCardNum1; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo1.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum1, cutCardNum1);
                    }
                    // The second entry of the window gets the same three-card take and wildcard
                    // top-up, drawing on the wildcards left after the first entry.
                    tempArray2 = new List<CardInfo>();
                    for (int j = 0; j < dividedInfo2.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            tempArray2.Add(dividedInfo2.CardList[j]);
                        }
                    }
                    tempDividedInfo2.CardList.RemoveRange(0, tempArray2.Count);
                    resultArray.AddRange(tempArray2);
                    if (cutCardNum2 > 0)
                    {
                        for (int j = 0; j < cutCardNum2; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo2.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum2, cutCardNum2);
                    }
                    // Third entry, same take and top-up.
                    tempArray3 = new List<CardInfo>();
                    for (int j = 0; j < dividedInfo3.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            tempArray3.Add(dividedInfo3.CardList[j]);
                        }
                    }
                    tempDividedInfo3.CardList.RemoveRange(0, tempArray3.Count);
                    resultArray.AddRange(tempArray3);
                    if (cutCardNum3 > 0)
                    {
                        for (int j = 0; j < cutCardNum3; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo3.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum3, cutCardNum3);
                    }
                    // Fourth entry, same take and top-up.
                    tempArray4 = new List<CardInfo>();
                    for (int j = 0; j < dividedInfo4.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            tempArray4.Add(dividedInfo4.CardList[j]);
                        }
                    }
                    tempDividedInfo4.CardList.RemoveRange(0, tempArray4.Count);
                    resultArray.AddRange(tempArray4);
                    if (cutCardNum4 > 0)
                    {
                        for (int j = 0; j < cutCardNum4; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo4.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum4, cutCardNum4);
                    }
                    // Fifth entry, same take and top-up; after this step newLaiziArray holds only
                    // the wildcards not spent on triples.
                    tempArray5 = new List<CardInfo>();
                    for (int j = 0; j < dividedInfo5.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            tempArray5.Add(dividedInfo5.CardList[j]);
                        }
                    }
                    tempDividedInfo5.CardList.RemoveRange(0, tempArray5.Count);
                    resultArray.AddRange(tempArray5);
                    if (cutCardNum5 > 0)
                    {
                        for (int j = 0; j < cutCardNum5; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo5.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum5, cutCardNum5);
                    }
                    // CheckDoubles is given the copies with all five triples removed, only the
                    // remaining wildcards, and a count of 5. A complete result is exactly 10
                    // cards. Any other count leaves this window without wings, and the scan moves
                    // to the next start.
                    resultArray1 = CheckDoubles(newDicArray, 5, newLaiziArray);
                    if (resultArray1.Count == 10)
                    {
                        resultArray.AddRange(resultArray1);
                        // The level is taken from index i, the window's lowest index.
                        int groupLv = GetCardLvBySortedNum(dividedInfo1.SortedNum);
                        // A complete window that does not beat the played level lets the scan
                        // continue to the next window.
                        if (groupLv <= playedGroupLv)
                            continue;
                        candidateCardGroup = new CardGroup(resultArray, CardGroupType.AIRCRAFT_DOUBLE_CARD, groupLv, 0);
                        break;
                    }
                }
            }
            return candidateCardGroup;
        }
        /// <summary>
        /// Runs the same window search as the Max scanner but walks from the last index down. Here
        /// i is the window's highest index and i - 4 its lowest; the i &gt; 6 bound keeps i - 4 at
        /// 3 or more. With 15 entries, i runs from 14 down to 7, covering the same windows as the
        /// Max scan (10–14 down to 3–7) in reverse order. Returns the first complete window that
        /// beats the played level, or null.
        /// </summary>
        private CardGroup GetCandidateListMin_3333322222(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            int playedGroupLv = -1;
            if (playedCardGroup != null)
            {
                playedGroupLv = playedCardGroup.GroupLv;
            }
            CardGroup candidateCardGroup = null;
            for (int i = dicArray.Count - 1; i > 6; --i)
            {
                DividedCard dividedInfo1 = dicArray[i];
                DividedCard dividedInfo2 = dicArray[i - 1];
                DividedCard dividedInfo3 = dicArray[i - 2];
                DividedCard dividedInfo4 = dicArray[i - 3];
                DividedCard dividedInfo5 = dicArray[i - 4];
                int cutCardNum1 = CommonTools.MathMax(3 - dividedInfo1.Count, 0);
                int cutCardNum2 = CommonTools.MathMax(3 - dividedInfo2.Count, 0);
                int cutCardNum3 = CommonTools.MathMax(3 - dividedInfo3.Count, 0);
                int cutCardNum4 = CommonTools.MathMax(3 - dividedInfo4.Count, 0);
                int cutCardNum5 = CommonTools.MathMax(3 - dividedInfo5.Count, 0);
                if (laiziArray.Count - (cutCardNum1 + cutCardNum2 + cutCardNum3 + cutCardNum4 + cutCardNum5) >= 0)//3带2
                {
                    // Fresh copies per window, as in the Max scan; here the wildcard list is
                    // copied with CopyCardInfoList.
                    List<DividedCard> newDicArray = new List<DividedCard>();
                    newDicArray = CopyDividedCardList(dicArray);
                    DividedCard tempDividedInfo1 = newDicArray[i];
                    DividedCard tempDividedInfo2 = newDicArray[i - 1];
                    DividedCard tempDividedInfo3 = newDicArray[i - 2];
                    DividedCard tempDividedInfo4 = newDicArray[i - 3];
                    DividedCard tempDividedInfo5 = newDicArray[i - 4];
                    List<CardInfo> newLaiziArray = new List<CardInfo>();
                    newLaiziArray = CopyCardInfoList(laiziArray);
                    List<CardInfo> resultArray = new List<CardInfo>();
                    List<CardInfo> tempArray1;
                    List<CardInfo> tempArray2;
                    List<CardInfo> tempArray3;
                    List<CardInfo> tempArray4;
                    List<CardInfo> tempArray5;
                    List<CardInfo> resultArray1;
                    // Entries are filled from the highest index down, so the triple cards enter
                    // resultArray in reverse index order compared with the Max scan.
                    tempArray1 = new List<CardInfo>();
                    for (int j = 0; j < dividedInfo1.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            tempArray1.Add(dividedInfo1.CardList[j]);
                        }
                    }
                    tempDividedInfo1.CardList.RemoveRange(0, tempArray1.Count);
                    resultArray.AddRange(tempArray1);
                    if (cutCardNum1 > 0)
                    {
                        for (int j = 0; j < cutCardNum1; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo1.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum1, cutCardNum1);
                    }
                    // Entry at i - 1, same take and top-up.
                    tempArray2 = new List<CardInfo>();
                    for (int j = 0; j < dividedInfo2.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            tempArray2.Add(dividedInfo2.CardList[j]);
                        }
                    }
                    tempDividedInfo2.CardList.RemoveRange(0, tempArray2.Count);
                    resultArray.AddRange(tempArray2);
                    if (cutCardNum2 > 0)
                    {
                        for (int j = 0; j < cutCardNum2; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo2.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum2, cutCardNum2);
                    }
                    // Entry at i - 2, same take and top-up.
                    tempArray3 = new List<CardInfo>();
                    for (int j = 0; j < dividedInfo3.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            tempArray3.Add(dividedInfo3.CardList[j]);
                        }
                    }
                    tempDividedInfo3.CardList.RemoveRange(0, tempArray3.Count);
                    resultArray.AddRange(tempArray3);
                    if (cutCardNum3 > 0)
                    {
                        for (int j = 0; j < cutCardNum3; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo3.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum3, cutCardNum3);
                    }
                    // Entry at i - 3, same take and top-up.
                    tempArray4 = new List<CardInfo>();
                    for (int j = 0; j < dividedInfo4.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            tempArray4.Add(dividedInfo4.CardList[j]);
                        }
                    }
                    tempDividedInfo4.CardList.RemoveRange(0, tempArray4.Count);
                    resultArray.AddRange(tempArray4);
                    if (cutCardNum4 > 0)
                    {
                        for (int j = 0; j < cutCardNum4; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo4.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum4, cutCardNum4);
                    }
                    // Entry at i - 4, same take and top-up.
                    tempArray5 = new List<CardInfo>();
                    for (int j = 0; j < dividedInfo5.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            tempArray5.Add(dividedInfo5.CardList[j]);
                        }
                    }
                    tempDividedInfo5.CardList.RemoveRange(0, tempArray5.Count);
                    resultArray.AddRange(tempArray5);
                    if (cutCardNum5 > 0)
                    {
                        for (int j = 0; j < cutCardNum5; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo5.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum5, cutCardNum5);
                    }
                    // Hands CheckDoubles the copied entries in reversed order, the opposite of the
                    // order the Max scan passes.
                    newDicArray.Reverse();
                    resultArray1 = CheckDoubles(newDicArray, 5, newLaiziArray);
                    if (resultArray1.Count == 10)
                    {
                        resultArray.AddRange(resultArray1);
                        // dividedInfo5 sits at index i - 4, the window's lowest index, which
                        // matches the entry the Max scan uses for the level.
                        int groupLv = GetCardLvBySortedNum(dividedInfo5.SortedNum);
                        // A window that does not beat the played level falls through to the next
                        // lower i.
                        if (groupLv > playedGroupLv)
                        {
                            candidateCardGroup = new CardGroup(resultArray, CardGroupType.AIRCRAFT_DOUBLE_CARD, groupLv, 0);
                            break;
                        }
                    }
                }
            }
            return candidateCardGroup;
        }
    }
}
