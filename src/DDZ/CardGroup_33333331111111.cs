/*
 * Searches a hand for a run of seven consecutive entries that can each be brought to three cards,
 * and offers it as an AIRCRAFT_SINGLE_CARD candidate above the last play.
 * GetCandidateCardGroupList checks CanPlay and then runs two scanners over the same seven-entry
 * windows of the divided list, one from low index to high and one from high to low. For a window
 * that fits, each entry gives its first three cards and wildcards fill any shortfall. Every other
 * card of the divided list, plus every unspent wildcard, is appended behind the triples. A
 * candidate's level comes from GetCardLvBySortedNum on the window's lowest-index entry.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class CardGroup_33333331111111 : CardGroup_Base
    {
        /// <summary>
        /// Returns null when CanPlay rejects the last play for this type. This version makes no
        /// Have2Jokers check. Otherwise it returns zero, one or two groups; the high-to-low group
        /// is added only when a low-to-high group also exists and the two levels differ.
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            // Determine whether there is a card group that can press the last one in the current dicArray
            if (this.CanPlay(playedCardGroup, CardGroupType.AIRCRAFT_SINGLE_CARD) == false)
            {
                return null;
            }

            // Stays empty when neither scanner builds a group.
            List<CardGroup> candidateCardGroupList = new List<CardGroup>();

            CardGroup candidateListMax = null;
            CardGroup candidateListMin = null;

            // The first window in ascending index order that fits and beats the last play, or
            // null.
            candidateListMax = this.GetCandidateListMax_33333331111111(laiziArray, dicArray, playedCardGroup);
            if (candidateListMax != null)
            {
                candidateCardGroupList.Add(candidateListMax);
            }

            // The high-to-low result is added only alongside a low-to-high result with a different
            // level.
            candidateListMin = this.GetCandidateListMin_33333331111111(laiziArray, dicArray, playedCardGroup);
            if (candidateListMax != null && candidateListMin != null && candidateListMax.GroupLv != candidateListMin.GroupLv)
            {
                candidateCardGroupList.Add(candidateListMin);
            }
            return candidateCardGroupList;
        }

        /**从弱到强来获取这个牌型*/
        private CardGroup GetCandidateListMax_33333331111111(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            // -1 means no previous play, so any level of 0 or more passes the comparison further
            // down.
            int playedCardGroupLv = -1;
            if (playedCardGroup != null)
            {
                playedCardGroupLv = playedCardGroup.GroupLv;
            }

            CardGroup candidateListMax = null;
            // Each window is dicArray[i..i+6], with i starting at 3, so entries 0 to 2 never join
            // the run. For Count = 15, i runs from 3 to 8, giving six windows, the last being
            // 8..14. With a Count of 9 or less no window is tried.
            for (int i = 3; i < dicArray.Count - 6; i++)
            {
                DividedCard ele1 = dicArray[i];
                DividedCard ele2 = dicArray[i + 1];
                DividedCard ele3 = dicArray[i + 2];
                DividedCard ele4 = dicArray[i + 3];
                DividedCard ele5 = dicArray[i + 4];
                DividedCard ele6 = dicArray[i + 5];
                DividedCard ele7 = dicArray[i + 6];

                // Shortfall per entry. Example: counts 3, 3, 2, 3, 1, 3, 3 give needs 0, 0, 1, 0,
                // 2, 0, 0, a total of 3.
                int need1 = CommonTools.MathMax(3 - ele1.Count, 0);
                int need2 = CommonTools.MathMax(3 - ele2.Count, 0);
                int need3 = CommonTools.MathMax(3 - ele3.Count, 0);
                int need4 = CommonTools.MathMax(3 - ele4.Count, 0);
                int need5 = CommonTools.MathMax(3 - ele5.Count, 0);
                int need6 = CommonTools.MathMax(3 - ele6.Count, 0);
                int need7 = CommonTools.MathMax(3 - ele7.Count, 0);

                // needAll is how many wildcards remain after every triple is filled. With the
                // total of 3 above and four wildcards it is 1, and that wildcard ends up among the
                // appended cards.
                int needAll = laiziArray.Count - need1 - need2 - need3 - need4 - need5 - need6 - need7;

                // Created for every window but filled only when needAll is not negative.
                List<CardInfo> doubleCard = new List<CardInfo>();

                if (needAll >= 0)
                {
                    // A new copy is made for each window, and wildcards are spent from its tail.
                    List<CardInfo> copyLaiziArray = this.CopyCardInfoList(laiziArray);

                    // Collects every card past the third card of each window entry. A four-card
                    // entry therefore puts its fourth card here rather than in its triple.
                    List<CardInfo> remoteCardInfoList = new List<CardInfo>();
                    // tmpList1 to tmpList7 hold the triples of the seven entries in window order.
                    List<CardInfo> tmpList1 = new List<CardInfo>();
                    for (int j = 0; j < ele1.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele1.CardList[j]);
                        }
                        else
                        {
                            tmpList1.Add(ele1.CardList[j]);
                        }
                    }
                    // Fills ele1's triple from the tail wildcards. Each one is passed
                    // ele1.SortedNum and added, and then the tail is cut off so the next entry
                    // takes different wildcards.
                    if (need1 > 0)
                    {
                        for (int j = 0; j < need1; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele1.SortedNum);
                            tmpList1.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need1, need1);
                    }

                    // Second entry: the same split into the first three cards and the extras, then
                    // the same fill. The needs were computed before any wildcard was spent and
                    // their sum fits the wildcard count, so the tail holds enough here.
                    List<CardInfo> tmpList2 = new List<CardInfo>();
                    for (int j = 0; j < ele2.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele2.CardList[j]);
                        }
                        else
                        {
                            tmpList2.Add(ele2.CardList[j]);
                        }
                    }

                    if (need2 > 0)
                    {
                        for (int j = 0; j < need2; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele2.SortedNum);
                            tmpList2.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need2, need2);
                    }

                    // Third entry, same split and fill, using ele3.SortedNum.
                    List<CardInfo> tmpList3 = new List<CardInfo>();
                    for (int j = 0; j < ele3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele3.CardList[j]);
                        }
                        else
                        {
                            tmpList3.Add(ele3.CardList[j]);
                        }
                    }
                    if (need3 > 0)
                    {
                        for (int j = 0; j < need3; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele3.SortedNum);
                            tmpList3.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need3, need3);
                    }

                    // Fourth entry, same split and fill.
                    List<CardInfo> tmpList4 = new List<CardInfo>();
                    for (int j = 0; j < ele4.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele4.CardList[j]);
                        }
                        else
                        {
                            tmpList4.Add(ele4.CardList[j]);
                        }
                    }
                    if (need4 > 0)
                    {
                        for (int j = 0; j < need4; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele4.SortedNum);
                            tmpList4.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need4, need4);
                    }

                    // Fifth entry, same split and fill.
                    List<CardInfo> tmpList5 = new List<CardInfo>();
                    for (int j = 0; j < ele5.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele5.CardList[j]);
                        }
                        else
                        {
                            tmpList5.Add(ele5.CardList[j]);
                        }
                    }
                    if (need5 > 0)
                    {
                        for (int j = 0; j < need5; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele5.SortedNum);
                            tmpList5.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need5, need5);
                    }

                    // Sixth entry, same split and fill.
                    List<CardInfo> tmpList6 = new List<CardInfo>();
                    for (int j = 0; j < ele6.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele6.CardList[j]);
                        }
                        else
                        {
                            tmpList6.Add(ele6.CardList[j]);
                        }
                    }
                    if (need6 > 0)
                    {
                        for (int j = 0; j < need6; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele6.SortedNum);
                            tmpList6.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need6, need6);
                    }

                    // Seventh and highest-index entry. After its fill, copyLaiziArray holds only
                    // the wildcards no triple used.
                    List<CardInfo> tmpList7 = new List<CardInfo>();
                    for (int j = 0; j < ele7.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele7.CardList[j]);
                        }
                        else
                        {
                            tmpList7.Add(ele7.CardList[j]);
                        }
                    }
                    if (need7 > 0)
                    {
                        for (int j = 0; j < need7; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele7.SortedNum);
                            tmpList7.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need7, need7);
                    }

                    // 巴拉了半天终于所有的牌型有了码值,嘻嘻。
                    doubleCard.AddRange(tmpList1);
                    doubleCard.AddRange(tmpList2);
                    doubleCard.AddRange(tmpList3);
                    doubleCard.AddRange(tmpList4);
                    doubleCard.AddRange(tmpList5);
                    doubleCard.AddRange(tmpList6);
                    doubleCard.AddRange(tmpList7);
                    // The extras follow the seven triples. With the leftover wildcards and the
                    // entries outside the window appended next, every card of dicArray and every
                    // copied wildcard ends up in doubleCard.
                    doubleCard.AddRange(remoteCardInfoList);

                    //还剩余的laizi牌
                    for (int j = 0; j < copyLaiziArray.Count; j++)
                    {
                        // Leftover wildcards are passed their own SortedNum, while the used ones
                        // were passed the SortedNum of their entry.
                        copyLaiziArray[j].WildcardNumChange2DestNum(copyLaiziArray[j].SortedNum);
                    }
                    doubleCard.AddRange(copyLaiziArray);

                    // Adds the CardList of every entry outside the window, including entries 0 to
                    // 2.
                    for (int j = 0; j < dicArray.Count; j++)
                    {
                        if (j != i && j != i + 1 && j != i + 2 && j != i + 3 && j != i + 4 && j != i + 5 && j != i + 6)
                        {
                            doubleCard.AddRange(dicArray[j].CardList);
                        }
                    }

                    // The level comes from the lowest rank of the run. A window that fits but
                    // does not beat the last play is skipped, and the first one that beats it ends the scan.
                    int candidateLv = this.GetCardLvBySortedNum(ele1.SortedNum);
                    if (candidateLv <= playedCardGroupLv)
                    {
                        continue;
                    }
                    // The scan breaks here, so the group comes from the lowest-index window that
                    // fits and beats the last play. The extras, leftover wildcards and outside
                    // cards all travel in it at level candidateLv.
                    candidateListMax = new CardGroup(doubleCard, CardGroupType.AIRCRAFT_SINGLE_CARD, candidateLv, 0);
                    break;
                }
            }
            // Null when no window fits or none beats the last play.
            return candidateListMax;
        }

        /**从强到弱获取这个牌型*/
        private CardGroup GetCandidateListMin_33333331111111(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            // Same -1 default as the low-to-high scan.
            int playedCardGroupLv = -1;
            if (playedCardGroup != null)
            {
                playedCardGroupLv = playedCardGroup.GroupLv;
            }

            // A single wildcard copy serves the whole scan, not one copy per window. Every window
            // that passes the needAll check ends the loop through one of its two breaks, so
            // wildcards are only ever taken from this copy once.
            List<CardInfo> copyLaiziArray = new List<CardInfo>();
            copyLaiziArray = this.CopyCardInfoList(laiziArray);

            CardGroup candidateListMin = null;
            // Same windows as the low-to-high scan, in reverse order. Here i is the highest index,
            // and the condition i > 8 keeps i-6 at 3 or above. For Count = 15, i runs from 14 down
            // to 9, ending at window 3..9.
            for (int i = dicArray.Count - 1; i > 8; i--)
            {
                DividedCard ele1 = dicArray[i];
                DividedCard ele2 = dicArray[i - 1];
                DividedCard ele3 = dicArray[i - 2];
                DividedCard ele4 = dicArray[i - 3];
                DividedCard ele5 = dicArray[i - 4];
                DividedCard ele6 = dicArray[i - 5];
                DividedCard ele7 = dicArray[i - 6];

                // need1 belongs to the highest-index entry and need7 to the lowest.
                int need1 = CommonTools.MathMax(3 - ele1.Count, 0);
                int need2 = CommonTools.MathMax(3 - ele2.Count, 0);
                int need3 = CommonTools.MathMax(3 - ele3.Count, 0);
                int need4 = CommonTools.MathMax(3 - ele4.Count, 0);
                int need5 = CommonTools.MathMax(3 - ele5.Count, 0);
                int need6 = CommonTools.MathMax(3 - ele6.Count, 0);
                int need7 = CommonTools.MathMax(3 - ele7.Count, 0);

                // Checked against the shared copy, which is still untouched at this point because
                // no earlier window passed.
                int needAll = copyLaiziArray.Count - need1 - need2 - need3 - need4 - need5 - need6 - need7;

                // Fresh for each window, and filled only when the check passes.
                List<CardInfo> doubleCard = new List<CardInfo>();

                if (needAll >= 0)
                {
                    // Extras beyond the third card of each window entry, gathered from the
                    // highest-index entry down.
                    List<CardInfo> remoteCardInfoList = new List<CardInfo>();

                    // Triples are gathered from the highest-index entry first, so doubleCard lists
                    // them in descending index order.
                    List<CardInfo> tmpList1 = new List<CardInfo>();
                    for (int j = 0; j < ele1.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele1.CardList[j]);
                        }
                        else
                        {
                            tmpList1.Add(ele1.CardList[j]);
                        }
                    }

                    // Wildcards for ele1 come off the tail of the shared copy and are passed
                    // ele1.SortedNum.
                    if (need1 > 0)
                    {
                        for (int j = 0; j < need1; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele1.SortedNum);
                            tmpList1.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need1, need1);
                    }

                    // Second-highest entry: the same split into the first three cards and the
                    // extras, then the same fill.
                    List<CardInfo> tmpList2 = new List<CardInfo>();
                    for (int j = 0; j < ele2.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele2.CardList[j]);
                        }
                        else
                        {
                            tmpList2.Add(ele2.CardList[j]);
                        }
                    }

                    if (need2 > 0)
                    {
                        for (int j = 0; j < need2; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele2.SortedNum);
                            tmpList2.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need2, need2);
                    }

                    // Third entry, same split and fill.
                    List<CardInfo> tmpList3 = new List<CardInfo>();
                    for (int j = 0; j < ele3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele3.CardList[j]);
                        }
                        else
                        {
                            tmpList3.Add(ele3.CardList[j]);
                        }
                    }
                    if (need3 > 0)
                    {
                        for (int j = 0; j < need3; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele3.SortedNum);
                            tmpList3.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need3, need3);
                    }

                    // Fourth entry, same split and fill.
                    List<CardInfo> tmpList4 = new List<CardInfo>();
                    for (int j = 0; j < ele4.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele4.CardList[j]);
                        }
                        else
                        {
                            tmpList4.Add(ele4.CardList[j]);
                        }
                    }
                    if (need4 > 0)
                    {
                        for (int j = 0; j < need4; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele4.SortedNum);
                            tmpList4.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need4, need4);
                    }

                    // Fifth entry, same split and fill.
                    List<CardInfo> tmpList5 = new List<CardInfo>();
                    for (int j = 0; j < ele5.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele5.CardList[j]);
                        }
                        else
                        {
                            tmpList5.Add(ele5.CardList[j]);
                        }
                    }
                    if (need5 > 0)
                    {
                        for (int j = 0; j < need5; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele5.SortedNum);
                            tmpList5.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need5, need5);
                    }

                    // Sixth entry, same split and fill.
                    List<CardInfo> tmpList6 = new List<CardInfo>();
                    for (int j = 0; j < ele6.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele6.CardList[j]);
                        }
                        else
                        {
                            tmpList6.Add(ele6.CardList[j]);
                        }
                    }
                    if (need6 > 0)
                    {
                        for (int j = 0; j < need6; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele6.SortedNum);
                            tmpList6.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need6, need6);
                    }

                    // Lowest-index entry of the window. After its fill, copyLaiziArray holds only
                    // the unused wildcards.
                    List<CardInfo> tmpList7 = new List<CardInfo>();
                    for (int j = 0; j < ele7.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            remoteCardInfoList.Add(ele7.CardList[j]);
                        }
                        else
                        {
                            tmpList7.Add(ele7.CardList[j]);
                        }
                    }
                    if (need7 > 0)
                    {
                        for (int j = 0; j < need7; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].WildcardNumChange2DestNum(ele7.SortedNum);
                            tmpList7.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need7, need7);
                    }

                    // Same layout as the low-to-high scan: triples, extras, leftover wildcards,
                    // then every entry outside the window.
                    doubleCard.AddRange(tmpList1);
                    doubleCard.AddRange(tmpList2);
                    doubleCard.AddRange(tmpList3);
                    doubleCard.AddRange(tmpList4);
                    doubleCard.AddRange(tmpList5);
                    doubleCard.AddRange(tmpList6);
                    doubleCard.AddRange(tmpList7);
                    doubleCard.AddRange(remoteCardInfoList);

                    // Leftover wildcards are passed their own SortedNum, as in the other scan.
                    for (int j = 0; j < copyLaiziArray.Count; j++)
                    {
                        copyLaiziArray[j].WildcardNumChange2DestNum(copyLaiziArray[j].SortedNum);
                    }
                    doubleCard.AddRange(copyLaiziArray);

                    // Adds the CardList of each entry outside i-6..i.
                    for (int j = 0; j < dicArray.Count; j++)
                    {
                        if (j != i && j != i - 1 && j != i - 2 && j != i - 3 && j != i - 4 && j != i - 5 && j != i - 6)
                        {
                            doubleCard.AddRange(dicArray[j].CardList);
                        }
                    }

                    // The level comes from ele7, the lowest rank of the window. A window that
                    // fits but does not beat the last play ends the search with null.
                    int candidateLv = this.GetCardLvBySortedNum(ele7.SortedNum);
                    if (candidateLv <= playedCardGroupLv)
                    {
                        break;
                    }
                    // Reached only at the highest-index window that fits, and only when that
                    // window beats the last play.
                    candidateListMin = new CardGroup(doubleCard, CardGroupType.AIRCRAFT_SINGLE_CARD, candidateLv, 0);
                    break;
                }
            }
            // Null when no window fits, or when the highest-index fitting window does not beat the
            // last play.
            return candidateListMin;
        }
    }
}
