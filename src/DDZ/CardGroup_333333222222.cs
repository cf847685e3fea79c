/*
 * Searches a hand for a run of six consecutive entries that can each be brought to three cards,
 * plus twelve pair cards, and offers the result as an AIRCRAFT_DOUBLE_CARD candidate that beats
 * the last play. GetCandidateCardGroupList first checks CanPlay and Have2Jokers, then calls two
 * scanners. Both scanners walk the same six-entry windows of the divided list, one from low index
 * to high and the other from high index to low. For a window that fits, short triples are filled
 * from the end of a copied wildcard list and the triple cards are removed from a per-window copy
 * of the divided list. CheckDoubles is then asked for twelve more cards from that copy and the
 * unspent wildcards. A candidate's level comes from GetCardLvBySortedNum on the lowest-index entry
 * of its window.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class CardGroup_333333222222 : CardGroup_Base
    {
        /// <summary>
        /// Returns null when CanPlay rejects the last play for this type or when Have2Jokers is
        /// true. Otherwise it returns a list of zero, one or two groups. The low-to-high result is
        /// listed first. The high-to-low result is added only when a low-to-high result also exists
        /// and the two levels differ, so one level is never offered twice.
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziArray, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // Determine whether there is a card group that can suppress the last one in the current dividedArray
            if(this.CanPlay(playedCardGroup, CardGroupType.AIRCRAFT_DOUBLE_CARD) == false)
            {
                return null;
            }
            // This early exit also returns null instead of an empty list. Callers must therefore
            // handle null from both checks, and also an empty list when no window fits.
            if(this.Have2Jokers(dividedList) == true)
            {
                return null;
            }
            // Stays empty when neither scanner finds a window that fits and beats the last play.
            List<CardGroup> candidateCardGroupList = new List<CardGroup>();

            CardGroup candidateListMax = null;
            CardGroup candidateListMin = null;

            // The low-to-high scan stops at its first qualifying window, the lowest-index window
            // that fits and beats the last play.
            candidateListMax = this.GetCandidateListMax_333333222222(laiziArray, dividedList, playedCardGroup);
            if(candidateListMax != null)
            {
                candidateCardGroupList.Add(candidateListMax);
            }

            // The high-to-low scan stops at the highest-index qualifying window. If both scans
            // land on the same window, their levels match and the check below drops the second
            // one.
            candidateListMin = this.GetCandidateListMin_333333222222(laiziArray, dividedList, playedCardGroup);
            if(candidateListMax != null && candidateListMin != null &&
                candidateListMax.GroupLv != candidateListMin.GroupLv)
            {
                candidateCardGroupList.Add(candidateListMin);
            }
            return candidateCardGroupList;
        }

        /**从弱到强来获取这个牌型*/
        private CardGroup GetCandidateListMax_333333222222(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            // -1 stands for "no previous play", so a candidate level of 0 or more passes the
            // comparison further down.
            int playedCardGroupLv = -1;
            if (playedCardGroup != null)
            {
                playedCardGroupLv = playedCardGroup.GroupLv;
            }

            CardGroup candidateListMax = null;
            // Each window is dicArray[i..i+5], with i starting at 3, so entries 0 to 2 are never
            // part of the run. For Count = 15, i runs from 3 to 9, giving seven windows, the last
            // being 9..14. With a Count of 8 or less the body never runs and null is returned.
            for (int i = 3; i < dicArray.Count - 5; i++)
            {
                DividedCard ele1 = dicArray[i];
                DividedCard ele2 = dicArray[i + 1];
                DividedCard ele3 = dicArray[i + 2];
                DividedCard ele4 = dicArray[i + 3];
                DividedCard ele5 = dicArray[i + 4];
                DividedCard ele6 = dicArray[i + 5];

                // Each need is how many wildcards that entry lacks to reach three; an entry with
                // three or more cards needs none. Example: counts 3, 2, 3, 1, 3, 4 give needs 0,
                // 1, 0, 2, 0, 0.
                int need1 = CommonTools.MathMax(3 - ele1.Count, 0);
                int need2 = CommonTools.MathMax(3 - ele2.Count, 0);
                int need3 = CommonTools.MathMax(3 - ele3.Count, 0);
                int need4 = CommonTools.MathMax(3 - ele4.Count, 0);
                int need5 = CommonTools.MathMax(3 - ele5.Count, 0);
                int need6 = CommonTools.MathMax(3 - ele6.Count, 0);

                // The window is built only when the wildcards cover every shortfall. With the
                // needs above the total is 3, so three or more wildcards pass and two fail. Pairs
                // are not counted here; the CheckDoubles result decides them after the triples are
                // taken.
                if (laiziArray.Count - need1 - need2 - need3 - need4 - need5 - need6 >= 0)
                {
                    // The copy is taken from dicArray again for each window. The triple cards are
                    // removed from the copy's entries, so CheckDoubles only sees what the triples
                    // left behind.
                    List<DividedCard> copy_dicArray = this.CopyDividedCardList(dicArray);
                    DividedCard divided1 = copy_dicArray[i];
                    DividedCard divided2 = copy_dicArray[i + 1];
                    DividedCard divided3 = copy_dicArray[i + 2];
                    DividedCard divided4 = copy_dicArray[i + 3];
                    DividedCard divided5 = copy_dicArray[i + 4];
                    DividedCard divided6 = copy_dicArray[i + 5];

                    // Wildcards are consumed from the end of this list. Whatever remains after the
                    // six fills is handed to CheckDoubles.
                    List<CardInfo> copy_laiziArray = new List<CardInfo>();
                    copy_laiziArray.AddRange(laiziArray);
                    // Collects the six triples in window order, followed by the twelve pair cards.
                    // Each triple has three cards when an entry's Count matches the length of its
                    // CardList.
                    List<CardInfo> doubleCardInfoArray = new List<CardInfo>();
                    List<CardInfo> tuple11 = new List<CardInfo>();
                    // Takes at most the first three cards of the entry. Any fourth card stays in
                    // the copied entry, where CheckDoubles still receives it.
                    for (int j = 0; j < ele1.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tuple11.Add(ele1.CardList[j]);
                        }
                    }
                    // Removes as many cards from the front of the copied entry as were taken. This
                    // relies on the copy listing its cards in the same order as ele1.
                    divided1.CardList.RemoveRange(0, tuple11.Count);
                    doubleCardInfoArray.AddRange(tuple11);
                    // The shortfall is filled from the tail of copy_laiziArray. Each of the last
                    // need1 wildcards is passed ele1.SortedNum and added to the triple. That tail
                    // is then cut off so later entries cannot take the same wildcards.
                    if (need1 > 0)
                    {
                        for (int j = 0; j < need1; j++)
                        {
                            copy_laiziArray[copy_laiziArray.Count - j - 1].WildcardNumChange2DestNum(ele1.SortedNum);
                            doubleCardInfoArray.Add(copy_laiziArray[copy_laiziArray.Count - j - 1]);
                        }
                        copy_laiziArray.RemoveRange(copy_laiziArray.Count - need1, need1);
                    }

                    // The second entry goes through the same take-three, remove and fill steps.
                    // The wildcard tail keeps shrinking, so the budget checked above is spent
                    // entry by entry in window order.
                    List<CardInfo> tuple12 = new List<CardInfo>();
                    for (int j = 0; j < ele2.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tuple12.Add(ele2.CardList[j]);
                        }
                    }
                    divided2.CardList.RemoveRange(0, tuple12.Count);
                    doubleCardInfoArray.AddRange(tuple12);
                    if (need2 > 0)
                    {
                        for (int j = 0; j < need2; j++)
                        {
                            copy_laiziArray[copy_laiziArray.Count - j - 1].WildcardNumChange2DestNum(ele2.SortedNum);
                            doubleCardInfoArray.Add(copy_laiziArray[copy_laiziArray.Count - j - 1]);
                        }
                        copy_laiziArray.RemoveRange(copy_laiziArray.Count - need2, need2);
                    }

                    // Third entry. The needs were all computed from the original counts before any
                    // wildcard was spent, and copy_laiziArray starts with every wildcard. The sum
                    // check therefore guarantees the tail still holds need3 wildcards here.
                    List<CardInfo> tuple13 = new List<CardInfo>();
                    for (int j = 0; j < ele3.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tuple13.Add(ele3.CardList[j]);
                        }
                    }
                    divided3.CardList.RemoveRange(0, tuple13.Count);
                    doubleCardInfoArray.AddRange(tuple13);
                    if (need3 > 0)
                    {
                        for (int j = 0; j < need3; j++)
                        {
                            copy_laiziArray[copy_laiziArray.Count - j - 1].WildcardNumChange2DestNum(ele3.SortedNum);
                            doubleCardInfoArray.Add(copy_laiziArray[copy_laiziArray.Count - j - 1]);
                        }
                        copy_laiziArray.RemoveRange(copy_laiziArray.Count - need3, need3);
                    }

                    // Fourth entry, same steps as the first: up to three front cards, removal from
                    // the copy, then a tail fill with ele4.SortedNum.
                    List<CardInfo> tuple14 = new List<CardInfo>();
                    for (int j = 0; j < ele4.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tuple14.Add(ele4.CardList[j]);
                        }
                    }
                    divided4.CardList.RemoveRange(0, tuple14.Count);
                    doubleCardInfoArray.AddRange(tuple14);
                    if (need4 > 0)
                    {
                        for (int j = 0; j < need4; j++)
                        {
                            copy_laiziArray[copy_laiziArray.Count - j - 1].WildcardNumChange2DestNum(ele4.SortedNum);
                            doubleCardInfoArray.Add(copy_laiziArray[copy_laiziArray.Count - j - 1]);
                        }
                        copy_laiziArray.RemoveRange(copy_laiziArray.Count - need4, need4);
                    }

                    // Fifth entry, same steps, filling with ele5.SortedNum.
                    List<CardInfo> tuple15 = new List<CardInfo>();
                    for (int j = 0; j < ele5.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tuple15.Add(ele5.CardList[j]);
                        }
                    }
                    divided5.CardList.RemoveRange(0, tuple15.Count);
                    doubleCardInfoArray.AddRange(tuple15);
                    if (need5 > 0)
                    {
                        for (int j = 0; j < need5; j++)
                        {
                            copy_laiziArray[copy_laiziArray.Count - j - 1].WildcardNumChange2DestNum(ele5.SortedNum);
                            doubleCardInfoArray.Add(copy_laiziArray[copy_laiziArray.Count - j - 1]);
                        }
                        copy_laiziArray.RemoveRange(copy_laiziArray.Count - need5, need5);
                    }

                    // The sixth and highest-index entry of the window. After it, the triple part
                    // of doubleCardInfoArray is complete and copy_laiziArray holds only the
                    // wildcards no triple used.
                    List<CardInfo> tuple16 = new List<CardInfo>();
                    for (int j = 0; j < ele6.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tuple16.Add(ele6.CardList[j]);
                        }
                    }
                    divided6.CardList.RemoveRange(0, tuple16.Count);
                    doubleCardInfoArray.AddRange(tuple16);
                    if (need6 > 0)
                    {
                        for (int j = 0; j < need6; j++)
                        {
                            copy_laiziArray[copy_laiziArray.Count - j - 1].WildcardNumChange2DestNum(ele6.SortedNum);
                            doubleCardInfoArray.Add(copy_laiziArray[copy_laiziArray.Count - j - 1]);
                        }
                        copy_laiziArray.RemoveRange(copy_laiziArray.Count - need6, need6);
                    }

                    // Get the remaining double cards.
                    List<CardInfo> twoRemainCardInfoList = this.CheckDoubles(copy_dicArray, 6, copy_laiziArray);
                    // There are 12 remaining cards
                    if (twoRemainCardInfoList.Count == 12)
                    {
                        // The twelve pair cards follow the triples. A window whose CheckDoubles
                        // result has any other length is dropped and the scan moves on.
                        doubleCardInfoArray.AddRange(twoRemainCardInfoList);
                        // The level comes from ele1, the lowest-index entry of the window.
                        int candidateLv = this.GetCardLvBySortedNum(ele1.SortedNum);
                        // A window that does not beat the last play is skipped, and the scan
                        // moves on to the next higher window.
                        if (candidateLv <= playedCardGroupLv)
                        {
                            continue;
                        }
                        
                        // The break below ends the scan at the first window that fits and beats
                        // the last play. This group is therefore the lowest-index such window.
                        CardGroup candidateCardGroup = new CardGroup(doubleCardInfoArray, CardGroupType.AIRCRAFT_DOUBLE_CARD, candidateLv, 0);
                        candidateListMax = candidateCardGroup;
                        break;
                    }
                }
            }
            // Null when no window has enough wildcards, yields twelve pair cards and has a level
            // above the last play.
            return candidateListMax;
        }

        /**从强到弱获取这个牌型*/
        private CardGroup GetCandidateListMin_333333222222(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            // Same -1 default as the low-to-high scan: with no previous play, any level of 0 or
            // more passes.
            int playedCardGroupLv = -1;
            if (playedCardGroup != null)
            {
                playedCardGroupLv = playedCardGroup.GroupLv;
            }

            CardGroup candidateListMin = null;
            // Walks the same windows in reverse order. Here i is the highest index and i-5 the
            // lowest, and the condition i > 7 keeps i-5 at 3 or above. For Count = 15, i runs from
            // 14 down to 8, ending at window 3..8.
            for (int i = dicArray.Count - 1; i > 7; i--)
            {
                DividedCard ele1 = dicArray[i];
                DividedCard ele2 = dicArray[i - 1];
                DividedCard ele3 = dicArray[i - 2];
                DividedCard ele4 = dicArray[i - 3];
                DividedCard ele5 = dicArray[i - 4];
                DividedCard ele6 = dicArray[i - 5];

                // need1 belongs to the highest-index entry and need6 to the lowest. The sum check
                // below works the same way as in the low-to-high scan.
                int need1 = CommonTools.MathMax(3 - ele1.Count, 0);
                int need2 = CommonTools.MathMax(3 - ele2.Count, 0);
                int need3 = CommonTools.MathMax(3 - ele3.Count, 0);
                int need4 = CommonTools.MathMax(3 - ele4.Count, 0);
                int need5 = CommonTools.MathMax(3 - ele5.Count, 0);
                int need6 = CommonTools.MathMax(3 - ele6.Count, 0);

                if (laiziArray.Count - need1 - need2 - need3 - need4 - need5 - need6 >= 0)
                {
                    // divided1 to divided6 are the copied entries at the same indexes as ele1 to
                    // ele6. Only these copies lose their triple cards.
                    List<DividedCard> copy_dicArray = this.CopyDividedCardList(dicArray);
                    DividedCard divided1 = copy_dicArray[i];
                    DividedCard divided2 = copy_dicArray[i - 1];
                    DividedCard divided3 = copy_dicArray[i - 2];
                    DividedCard divided4 = copy_dicArray[i - 3];
                    DividedCard divided5 = copy_dicArray[i - 4];
                    DividedCard divided6 = copy_dicArray[i - 5];

                    // Copied with CopyCardInfoList, whereas the low-to-high scan copies with
                    // AddRange. Wildcards are again consumed from the tail.
                    List<CardInfo> copy_laiziArray = this.CopyCardInfoList(laiziArray);
                    List<CardInfo> doubleCardInfoArray = new List<CardInfo>();
                    // Triples are gathered starting from the highest-index entry, so
                    // doubleCardInfoArray lists them in descending index order.
                    List<CardInfo> tuple11 = new List<CardInfo>();
                    for (int j = 0; j < ele1.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tuple11.Add(ele1.CardList[j]);
                        }
                    }
                    // The front cards are removed from the copy, as in the other scan, so the
                    // pairs step does not receive them again.
                    divided1.CardList.RemoveRange(0, tuple11.Count);
                    doubleCardInfoArray.AddRange(tuple11);
                    // Wildcards for ele1 come off the tail of copy_laiziArray, are passed
                    // ele1.SortedNum and are then cut off.
                    if (need1 > 0)
                    {
                        for (int j = 0; j < need1; j++)
                        {
                            copy_laiziArray[copy_laiziArray.Count - j - 1].WildcardNumChange2DestNum(ele1.SortedNum);
                            doubleCardInfoArray.Add(copy_laiziArray[copy_laiziArray.Count - j - 1]);
                        }
                        copy_laiziArray.RemoveRange(copy_laiziArray.Count - need1, need1);
                    }

                    // Second-highest entry: the same take-three, remove and fill steps.
                    List<CardInfo> tuple12 = new List<CardInfo>();
                    for (int j = 0; j < ele2.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tuple12.Add(ele2.CardList[j]);
                        }
                    }
                    divided2.CardList.RemoveRange(0, tuple12.Count);
                    doubleCardInfoArray.AddRange(tuple12);
                    if (need2 > 0)
                    {
                        for (int j = 0; j < need2; j++)
                        {
                            copy_laiziArray[copy_laiziArray.Count - j - 1].WildcardNumChange2DestNum(ele2.SortedNum);
                            doubleCardInfoArray.Add(copy_laiziArray[copy_laiziArray.Count - j - 1]);
                        }
                        copy_laiziArray.RemoveRange(copy_laiziArray.Count - need2, need2);
                    }

                    // Third entry, same steps. The sum check has already guaranteed enough
                    // wildcards for every remaining fill.
                    List<CardInfo> tuple13 = new List<CardInfo>();
                    for (int j = 0; j < ele3.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tuple13.Add(ele3.CardList[j]);
                        }
                    }
                    divided3.CardList.RemoveRange(0, tuple13.Count);
                    doubleCardInfoArray.AddRange(tuple13);
                    if (need3 > 0)
                    {
                        for (int j = 0; j < need3; j++)
                        {
                            copy_laiziArray[copy_laiziArray.Count - j - 1].WildcardNumChange2DestNum(ele3.SortedNum);
                            doubleCardInfoArray.Add(copy_laiziArray[copy_laiziArray.Count - j - 1]);
                        }
                        copy_laiziArray.RemoveRange(copy_laiziArray.Count - need3, need3);
                    }

                    // Fourth entry, same steps, filling with ele4.SortedNum.
                    List<CardInfo> tuple14 = new List<CardInfo>();
                    for (int j = 0; j < ele4.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tuple14.Add(ele4.CardList[j]);
                        }
                    }
                    divided4.CardList.RemoveRange(0, tuple14.Count);
                    doubleCardInfoArray.AddRange(tuple14);
                    if (need4 > 0)
                    {
                        for (int j = 0; j < need4; j++)
                        {
                            copy_laiziArray[copy_laiziArray.Count - j - 1].WildcardNumChange2DestNum(ele4.SortedNum);
                            doubleCardInfoArray.Add(copy_laiziArray[copy_laiziArray.Count - j - 1]);
                        }
                        copy_laiziArray.RemoveRange(copy_laiziArray.Count - need4, need4);
                    }

                    // Fifth entry, same steps, filling with ele5.SortedNum.
                    List<CardInfo> tuple15 = new List<CardInfo>();
                    for (int j = 0; j < ele5.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tuple15.Add(ele5.CardList[j]);
                        }
                    }
                    divided5.CardList.RemoveRange(0, tuple15.Count);
                    doubleCardInfoArray.AddRange(tuple15);
                    if (need5 > 0)
                    {
                        for (int j = 0; j < need5; j++)
                        {
                            copy_laiziArray[copy_laiziArray.Count - j - 1].WildcardNumChange2DestNum(ele5.SortedNum);
                            doubleCardInfoArray.Add(copy_laiziArray[copy_laiziArray.Count - j - 1]);
                        }
                        copy_laiziArray.RemoveRange(copy_laiziArray.Count - need5, need5);
                    }

                    // The lowest-index entry of the window; its SortedNum later sets the level.
                    List<CardInfo> tuple16 = new List<CardInfo>();
                    for (int j = 0; j < ele6.CardList.Count; j++)
                    {
                        if (j <= 2)
                        {
                            tuple16.Add(ele6.CardList[j]);
                        }
                    }
                    divided6.CardList.RemoveRange(0, tuple16.Count);
                    doubleCardInfoArray.AddRange(tuple16);
                    if (need6 > 0)
                    {
                        for (int j = 0; j < need6; j++)
                        {
                            copy_laiziArray[copy_laiziArray.Count - j - 1].WildcardNumChange2DestNum(ele6.SortedNum);
                            doubleCardInfoArray.Add(copy_laiziArray[copy_laiziArray.Count - j - 1]);
                        }
                        copy_laiziArray.RemoveRange(copy_laiziArray.Count - need6, need6);
                    }

                    // Remaining double cards
                    copy_dicArray.Reverse();
                    // copy_dicArray was reversed just above, so CheckDoubles receives the entries
                    // in descending index order. The low-to-high scan passes them ascending.
                    List<CardInfo> twoRemainCardInfoList = this.CheckDoubles(copy_dicArray, 6, copy_laiziArray);
                    // There are only 12 remaining cards
                    if (twoRemainCardInfoList.Count == 12)
                    {
                        // Same layout as the other scan: six triples, then twelve pair cards.
                        doubleCardInfoArray.AddRange(twoRemainCardInfoList);
                        // ele6 is the lowest-index entry here, matching the role of ele1 in the
                        // low-to-high scan.
                        int candidateLv = this.GetCardLvBySortedNum(ele6.SortedNum);
                        // Unlike the low-to-high scan, a window failing this check simply falls
                        // through to the next lower window. The first window that fits and beats
                        // the last play is therefore the highest-index one.
                        if (candidateLv > playedCardGroupLv)
                        {
                            CardGroup candidateCardGroup = new CardGroup(doubleCardInfoArray, CardGroupType.AIRCRAFT_DOUBLE_CARD, candidateLv, 0);
                            candidateListMin = candidateCardGroup;
                            break;
                        }
                    }
                }
            }
            // Null when no window fits, or when every window that fits is at or below the last
            // play's level.
            return candidateListMin;
        }
    }
}
