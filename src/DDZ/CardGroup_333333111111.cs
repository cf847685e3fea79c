/*
 * Builds candidate plays of six consecutive triples with single-card wings (AIRCRAFT_SINGLE_CARD)
 * from a hand split into DividedCard entries, topping up short entries with wildcards.
 * GetCandidateCardGroupList checks CanPlay and combines a Max and a Min scanner the same way the
 * pair variant does, but makes no joker check. Both scanners slide a six-entry window over the
 * same index range in opposite directions. The group they build is the window's triples followed
 * by every other card in the hand: fourth cards of window entries, leftover wildcards reset to
 * their own SortedNum, and all cards of entries outside the window. No count of wing cards is
 * checked before the group is created.
 */
using System;
using System.Collections.Generic;
namespace DDZ
{
    public class CardGroup_333333111111 : CardGroup_Base
    {

        /// <summary>
        /// Returns null when CanPlay rejects the type. Otherwise it returns up to two groups, with
        /// Max first. The Min group is added only when a Max group exists and the two levels
        /// differ, so an empty list means the Max scan found nothing.
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupType.AIRCRAFT_SINGLE_CARD))
                return null;
            List<CardGroup> resultList = new List<CardGroup>();
            CardGroup cardGroup = null;
            CardGroup cardGroup1 = null;
            cardGroup = GetCandidateListMax_333333111111(laiziArray, dicArray, playedCardGroup);
            if (cardGroup != null)
                resultList.Add(cardGroup);
            cardGroup1 = GetCandidateListMin_333333111111(laiziArray, dicArray, playedCardGroup);
            if (cardGroup != null && cardGroup1 != null
                && cardGroup.GroupLv != cardGroup1.GroupLv)
            {
                resultList.Add(cardGroup1);
            }

            return resultList;
        }
        /// <summary>
        /// Tries window starts from i = 3 upward while i + 5 stays in range. It returns the first
        /// window with enough wildcards whose level, taken from entry i, beats the played one, or
        /// null. A null played group counts as level -1. Example: 14 entries give i = 3 to 8,
        /// covering windows 3–8 through 8–13.
        /// </summary>
        private CardGroup GetCandidateListMax_333333111111(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            int playedGroupLv = -1;
            if (playedCardGroup != null)
            {
                playedGroupLv = playedCardGroup.GroupLv;
            }
            CardGroup candidateCardGroup = null;
            for (int i = 3; i < dicArray.Count - 5; ++i)
            {
                DividedCard dividedInfo1 = dicArray[i];
                DividedCard dividedInfo2 = dicArray[i + 1];
                DividedCard dividedInfo3 = dicArray[i + 2];
                DividedCard dividedInfo4 = dicArray[i + 3];
                DividedCard dividedInfo5 = dicArray[i + 4];
                DividedCard dividedInfo6 = dicArray[i + 5];
                // Each entry needs max(3 - Count, 0) wildcards. Example: counts 3,3,2,3,1,3 need
                // 0,0,1,0,2,0, a total of 3. With exactly 3 wildcards the check 3 - 3 = 0 passes
                // and none are left over.
                int cutCardNum1 = CommonTools.MathMax(3 - dividedInfo1.Count, 0);
                int cutCardNum2 = CommonTools.MathMax(3 - dividedInfo2.Count, 0);
                int cutCardNum3 = CommonTools.MathMax(3 - dividedInfo3.Count, 0);
                int cutCardNum4 = CommonTools.MathMax(3 - dividedInfo4.Count, 0);
                int cutCardNum5 = CommonTools.MathMax(3 - dividedInfo5.Count, 0);
                int cutCardNum6 = CommonTools.MathMax(3 - dividedInfo6.Count, 0);
                // Collects the cards beyond the first three of each window entry. It is created
                // per window, so a window that fails the wildcard check leaves nothing in it.
                List<CardInfo> tempArray1_2 = new List<CardInfo>();
                if (laiziArray.Count - (cutCardNum1 + cutCardNum2 + cutCardNum3 + cutCardNum4 + cutCardNum5 + cutCardNum6) >= 0)
                {
                    List<CardInfo> newLaiziArray = new List<CardInfo>();
                    // A fresh copy of the wildcard list per window, because the top-up loops
                    // remove wildcards from it. The check above always counts laiziArray itself.
                    newLaiziArray = CopyCardInfoList(laiziArray);
                    List<CardInfo> resultArray = new List<CardInfo>();
                    // j <= 2 sends the first three cards to the triple and any fourth card to
                    // tempArray1_2, so a four-card entry contributes one triple plus one wing
                    // card.
                    for (int j = 0; j < dividedInfo1.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            resultArray.Add(dividedInfo1.CardList[j]);
                        }
                        else
                        {
                            tempArray1_2.Add(dividedInfo1.CardList[j]);
                        }
                    }
                    if (cutCardNum1 > 0)
                    {
                        // Wildcards are taken from the end of newLaiziArray, each set to this
                        // entry's SortedNum, and then that tail is removed. Example: with 3
                        // wildcards and cutCardNum1 = 1, index 2 is used and indices 0–1 remain.
                        for (int j = 0; j < cutCardNum1; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo1.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum1, cutCardNum1);
                    }
                    // The second entry gets the same split and top-up; entries three to six below
                    // repeat it.
                    for (int j = 0; j < dividedInfo2.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            resultArray.Add(dividedInfo2.CardList[j]);
                        }
                        else
                        {
                            tempArray1_2.Add(dividedInfo2.CardList[j]);
                        }
                    }
                    if (cutCardNum2 > 0)
                    {
                        for (int j = 0; j < cutCardNum2; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo2.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum2, cutCardNum2);
                    }
                    for (int j = 0; j < dividedInfo3.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            resultArray.Add(dividedInfo3.CardList[j]);
                        }
                        else
                        {
                            tempArray1_2.Add(dividedInfo3.CardList[j]);
                        }
                    }
                    if (cutCardNum3 > 0)
                    {
                        for (int j = 0; j < cutCardNum3; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo3.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum3, cutCardNum3);
                    }
                    for (int j = 0; j < dividedInfo4.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            resultArray.Add(dividedInfo4.CardList[j]);
                        }
                        else
                        {
                            tempArray1_2.Add(dividedInfo4.CardList[j]);
                        }
                    }
                    if (cutCardNum4 > 0)
                    {
                        for (int j = 0; j < cutCardNum4; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo4.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum4, cutCardNum4);
                    }
                    for (int j = 0; j < dividedInfo5.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            resultArray.Add(dividedInfo5.CardList[j]);
                        }
                        else
                        {
                            tempArray1_2.Add(dividedInfo5.CardList[j]);
                        }
                    }
                    if (cutCardNum5 > 0)
                    {
                        for (int j = 0; j < cutCardNum5; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo5.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum5, cutCardNum5);
                    }
                    for (int j = 0; j < dividedInfo6.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            resultArray.Add(dividedInfo6.CardList[j]);
                        }
                        else
                        {
                            tempArray1_2.Add(dividedInfo6.CardList[j]);
                        }
                    }
                    if (cutCardNum6 > 0)
                    {
                        for (int j = 0; j < cutCardNum6; ++j)
                        {
                            newLaiziArray[newLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo6.SortedNum);
                            resultArray.Add(newLaiziArray[newLaiziArray.Count - j - 1]);
                        }
                        newLaiziArray.RemoveRange(newLaiziArray.Count - cutCardNum6, cutCardNum6);
                    }
                    // Everything appended from here on is wing material: fourth cards first, then
                    // unused wildcards, then the rest of the hand.
                    resultArray.AddRange(tempArray1_2);
                    // Each unused wildcard is passed its own SortedNum before it is added as a
                    // wing card.
                    for (int j = 0; j < newLaiziArray.Count; ++j)
                    {
                        newLaiziArray[j].WildcardNumChange2DestNum(newLaiziArray[j].SortedNum);
                    }
                    resultArray.AddRange(newLaiziArray);
                    // The six window indices are skipped. Every other entry, including indices 0–2
                    // where no window starts, is added with all its cards.
                    for (int j = 0; j < dicArray.Count; ++j)
                    {
                        //轮板之外的单牌直接加进去
                        if (j != i && j != i + 1 && j != i + 2 && j != i + 3 && j != i + 4 && j != i + 5)
                        {
                            resultArray.AddRange(dicArray[j].CardList);
                        }
                    }
                    // The level is taken from entry i, the window's lowest index. A usable window
                    // that is too low is passed over and the next start is tried.
                    int groupLv = GetCardLvBySortedNum(dividedInfo1.SortedNum);
                    // Skips a usable window that does not beat the played level.
                    if (groupLv <= playedGroupLv)
                        continue;
                    candidateCardGroup = new CardGroup(resultArray, CardGroupType.AIRCRAFT_SINGLE_CARD, groupLv, 0);
                    break;
                }
            }
            return candidateCardGroup;
        }
        /// <summary>
        /// Walks windows from the last index down: i is the highest index and i - 5 the lowest, and
        /// the i &gt; 7 bound keeps i - 5 at 3 or more. With 14 entries, i runs from 13 down to 8,
        /// giving the same windows as the Max scan in reverse order. Unlike the Max scan, the first
        /// window with enough wildcards ends the search whether or not it beats the played level.
        /// This method therefore returns null when that window is too low.
        /// </summary>
        private CardGroup GetCandidateListMin_333333111111(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            int playedGroupLv = -1;
            if (playedCardGroup != null)
            {
                playedGroupLv = playedCardGroup.GroupLv;
            }
            List<CardInfo> tempLaiziArray = new List<CardInfo>();
            // Copied once, before the loop. The first window that passes the wildcard check always
            // ends the loop, so the top-up removals run for at most one window.
            tempLaiziArray = CopyCardInfoList(laiziArray);
            CardGroup candidateCardGroup = null;
            for (int i = dicArray.Count - 1; i > 7; --i)
            {
                DividedCard dividedInfo1 = dicArray[i];
                DividedCard dividedInfo2 = dicArray[i - 1];
                DividedCard dividedInfo3 = dicArray[i - 2];
                DividedCard dividedInfo4 = dicArray[i - 3];
                DividedCard dividedInfo5 = dicArray[i - 4];
                DividedCard dividedInfo6 = dicArray[i - 5];
                int cutCardNum1 = CommonTools.MathMax(3 - dividedInfo1.Count, 0);
                int cutCardNum2 = CommonTools.MathMax(3 - dividedInfo2.Count, 0);
                int cutCardNum3 = CommonTools.MathMax(3 - dividedInfo3.Count, 0);
                int cutCardNum4 = CommonTools.MathMax(3 - dividedInfo4.Count, 0);
                int cutCardNum5 = CommonTools.MathMax(3 - dividedInfo5.Count, 0);
                int cutCardNum6 = CommonTools.MathMax(3 - dividedInfo6.Count, 0);
                // laiziNum is the number of wildcards left after topping up this window. A
                // negative value means the window cannot be completed, and the next lower start is
                // tried.
                int laiziNum = tempLaiziArray.Count - (cutCardNum1 + cutCardNum2 + cutCardNum3 + cutCardNum4 + cutCardNum5 + cutCardNum6);
                List<CardInfo> tempArray1_2 = new List<CardInfo>();
                if (laiziNum >= 0)
                {
                    List<CardInfo> resultArray = new List<CardInfo>();
                    // Uses the same split as the Max scan, starting from the highest-index entry:
                    // first three cards go to the triple, any fourth card to tempArray1_2.
                    for (int j = 0; j < dividedInfo1.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            resultArray.Add(dividedInfo1.CardList[j]);
                        }
                        else
                        {
                            tempArray1_2.Add(dividedInfo1.CardList[j]);
                        }
                    }
                    if (cutCardNum1 > 0)
                    {
                        for (int j = 0; j < cutCardNum1; ++j)
                        {
                            // Wildcards are taken from the tail of tempLaiziArray, set to this
                            // entry's SortedNum, and then the tail is cut off.
                            tempLaiziArray[tempLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo1.SortedNum);
                            resultArray.Add(tempLaiziArray[tempLaiziArray.Count - j - 1]);
                        }
                        tempLaiziArray.RemoveRange(tempLaiziArray.Count - cutCardNum1, cutCardNum1);
                    }
                    // Entries at i - 1 through i - 5 repeat the same split and top-up.
                    for (int j = 0; j < dividedInfo2.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            resultArray.Add(dividedInfo2.CardList[j]);
                        }
                        else
                        {
                            tempArray1_2.Add(dividedInfo2.CardList[j]);
                        }
                    }
                    if (cutCardNum2 > 0)
                    {
                        for (int j = 0; j < cutCardNum2; ++j)
                        {
                            tempLaiziArray[tempLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo2.SortedNum);
                            resultArray.Add(tempLaiziArray[tempLaiziArray.Count - j - 1]);
                        }
                        tempLaiziArray.RemoveRange(tempLaiziArray.Count - cutCardNum2, cutCardNum2);
                    }
                    for (int j = 0; j < dividedInfo3.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            resultArray.Add(dividedInfo3.CardList[j]);
                        }
                        else
                        {
                            tempArray1_2.Add(dividedInfo3.CardList[j]);
                        }
                    }
                    if (cutCardNum3 > 0)
                    {
                        for (int j = 0; j < cutCardNum3; ++j)
                        {
                            tempLaiziArray[tempLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo3.SortedNum);
                            resultArray.Add(tempLaiziArray[tempLaiziArray.Count - j - 1]);
                        }
                        tempLaiziArray.RemoveRange(tempLaiziArray.Count - cutCardNum3, cutCardNum3);
                    }
                    for (int j = 0; j < dividedInfo4.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            resultArray.Add(dividedInfo4.CardList[j]);
                        }
                        else
                        {
                            tempArray1_2.Add(dividedInfo4.CardList[j]);
                        }
                    }
                    if (cutCardNum4 > 0)
                    {
                        for (int j = 0; j < cutCardNum4; ++j)
                        {
                            tempLaiziArray[tempLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo4.SortedNum);
                            resultArray.Add(tempLaiziArray[tempLaiziArray.Count - j - 1]);
                        }
                        tempLaiziArray.RemoveRange(tempLaiziArray.Count - cutCardNum4, cutCardNum4);
                    }
                    for (int j = 0; j < dividedInfo5.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            resultArray.Add(dividedInfo5.CardList[j]);
                        }
                        else
                        {
                            tempArray1_2.Add(dividedInfo5.CardList[j]);
                        }
                    }
                    if (cutCardNum5 > 0)
                    {
                        for (int j = 0; j < cutCardNum5; ++j)
                        {
                            tempLaiziArray[tempLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo5.SortedNum);
                            resultArray.Add(tempLaiziArray[tempLaiziArray.Count - j - 1]);
                        }
                        tempLaiziArray.RemoveRange(tempLaiziArray.Count - cutCardNum5, cutCardNum5);
                    }
                    for (int j = 0; j < dividedInfo6.CardList.Count; ++j)
                    {
                        if (j <= 2)
                        {
                            resultArray.Add(dividedInfo6.CardList[j]);
                        }
                        else
                        {
                            tempArray1_2.Add(dividedInfo6.CardList[j]);
                        }
                    }
                    if (cutCardNum6 > 0)
                    {
                        for (int j = 0; j < cutCardNum6; ++j)
                        {
                            tempLaiziArray[tempLaiziArray.Count - j - 1].WildcardNumChange2DestNum(dividedInfo6.SortedNum);
                            resultArray.Add(tempLaiziArray[tempLaiziArray.Count - j - 1]);
                        }
                        tempLaiziArray.RemoveRange(tempLaiziArray.Count - cutCardNum6, cutCardNum6);
                    }
                    // Appends the fourth cards, then the unused wildcards reset to their own
                    // SortedNum, in the same order as the Max scan.
                    resultArray.AddRange(tempArray1_2);
                    for (int j = 0; j < tempLaiziArray.Count; ++j)
                    {
                        tempLaiziArray[j].WildcardNumChange2DestNum(tempLaiziArray[j].SortedNum);
                    }
                    resultArray.AddRange(tempLaiziArray);
                    // Entries i - 5 through i are skipped; every other entry, including 0–2,
                    // contributes all its cards.
                    for (int j = 0; j < dicArray.Count; ++j)
                    {
                        //轮板之外的单牌直接加进去
                        if (j != i && j != i - 1 && j != i - 2 && j != i - 3 && j != i - 4 && j != i - 5)
                        {
                            resultArray.AddRange(dicArray[j].CardList);
                        }
                    }
                    // dividedInfo6 sits at i - 5, the window's lowest index, which matches the
                    // entry the Max scan uses for the level.
                    int groupLv = GetCardLvBySortedNum(dividedInfo6.SortedNum);
                    // Both outcomes break, so a window that is too low produces null here instead
                    // of a lower window being tried.
                    if (groupLv <= playedGroupLv)
                        break;
                    candidateCardGroup = new CardGroup(resultArray, CardGroupType.AIRCRAFT_SINGLE_CARD, groupLv, 0);
                    break;
                }
            }
            return candidateCardGroup;
        }

    }
}
