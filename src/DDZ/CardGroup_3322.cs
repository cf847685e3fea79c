/*
 * Searches a hand for an aircraft-with-pairs play. The hand is already split into per-rank
 * DividedCard entries, plus a separate list of wildcard cards. The play is two adjacent entries,
 * each filled to three cards, followed by four cards returned by CheckDoubles.
 * GetCandidateCardGroupList first checks CanPlay and Have2Jokers, then runs an ascending scan and
 * a descending scan over the entry list and returns up to two groups. Each scan works on lists
 * from CopyDividedCardList and CopyCardInfoList. It removes the triple cards from the copied
 * entries so the pair search cannot reuse them, and stops at the first window that yields exactly
 * four pair cards.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


namespace DDZ
{
    // 飞机带对子
    public  class  CardGroup_3322 : CardGroup_Base
    {
        /// <summary>
        /// Returns null when CanPlay rejects the played group for AIRCRAFT_DOUBLE_CARD or when
        /// Have2Jokers holds. Otherwise it returns a list, which may be empty. The descending
        /// result is added only when the ascending result exists and has a different GroupLv. So a
        /// descending result on its own is dropped, and two groups of the same level are not both
        /// listed.
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList (List<CardInfo> laiziArray, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            if (!CanPlay (playedCardGroup, CardGroupType.AIRCRAFT_DOUBLE_CARD)) 
                return null;

            if (Have2Jokers (dividedList)) 
                return null;

            List<CardGroup> candidateList = new List<CardGroup> ();

            CardGroup candidateMax = null, candidateMin = null;

            // 排序后取最大的
            candidateMax = GetCandidateListMax_3322 (laiziArray, dividedList, playedCardGroup);
            if (candidateMax != null)
                candidateList.Add (candidateMax);

            // 排序后取最小的
            candidateMin = GetCandidateListMin_3322 (laiziArray, dividedList, playedCardGroup);
            if (candidateMax != null && candidateMin != null && candidateMax.GroupLv != candidateMin.GroupLv)
                candidateList.Add (candidateMin);

            return candidateList;
        }

        /// <summary>
        /// Ascending scan: the window is entries i and i+1, with i starting at 3, so entries 0 to 2
        /// never form a triple here. The first window that has enough wildcards and gets four pair
        /// cards ends the scan. If that window's level is not above groupLv, the method returns
        /// null instead of trying later windows.
        /// </summary>
        CardGroup GetCandidateListMax_3322 (List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            // Stays -1 when nothing has been played, so any level above -1 passes the check
            // further down.
            int groupLv = -1;
            if (playedCardGroup != null)
                groupLv = playedCardGroup.GroupLv;

            CardGroup candidate = null;

            for (int i=3; i<dicArray.Count-1; i++) {
                DividedCard dc1 = dicArray [i];
                DividedCard dc2 = dicArray [i + 1];
                // Wildcards needed to bring each entry up to three cards; Math.Max turns the
                // negative result for entries of four cards into 0. Example: one wildcard with
                // dc1.Count 3 and dc2.Count 2 gives 0 and 1, and 1-0-1 = 0 is not negative, so the
                // window is tried.
                int countInherit1 = Math.Max (3 - dc1.Count, 0);
                int countInherit2 = Math.Max (3 - dc2.Count, 0);
                if ((laiziArray.Count - countInherit1 - countInherit2) >= 0) {
                    List<DividedCard> tempDicArray = new List<DividedCard> ();
                    // Each window gets fresh lists from the copy helpers, and the trimming below
                    // is done only on those returned lists, never on dicArray or laiziArray
                    // themselves.
                    tempDicArray = CopyDividedCardList (dicArray);

                    DividedCard tempDc1 = tempDicArray [i];
                    DividedCard tempDc2 = tempDicArray [i + 1];

                    List<CardInfo> tempLaiziArray = new List<CardInfo> ();
                    tempLaiziArray = CopyCardInfoList (laiziArray);

                    List<CardInfo> tempCardList0 = new List<CardInfo> ();

                    // 获取三个
                    List<CardInfo> tempList1 = new List<CardInfo> ();
                    // Takes at most the first three cards of the entry. If the entry holds four
                    // cards, the fourth stays in the copied entry and can still be used by the
                    // pair search.
                    for (int t = 0; t < dc1.CardList.Count; t++) {
                        if (t <= 2)
                            tempList1.Add (dc1.CardList [t]);
                    }
                    // Removes the same number of cards from the front of the copied entry, so
                    // CheckDoubles does not count these cards again as a pair.
                    tempDc1.CardList.RemoveRange (0, tempList1.Count);
                    tempCardList0.AddRange (tempList1);
                    if (countInherit1 > 0) {
                        for (int t = 0; t < countInherit1; t++) {
                            // Wildcards are taken from the end of the copied list and renumbered
                            // to this entry's SortedNum. RemoveRange then cuts them off, so the
                            // second triple and the pair search see only the rest.
                            tempLaiziArray [tempLaiziArray.Count - t - 1].WildcardNumChange2DestNum (dc1.SortedNum);
                            tempCardList0.Add (tempLaiziArray [tempLaiziArray.Count - t - 1]);
                        }
                        tempLaiziArray.RemoveRange (tempLaiziArray.Count - countInherit1, countInherit1);
                    }

                    // 获取三个
                    List<CardInfo> tempList2 = new List<CardInfo> ();
                    for (int t = 0; t < dc2.CardList.Count; t++) {
                        if (t <= 2)
                            tempList2.Add (dc2.CardList [t]);
                    }
                    tempDc2.CardList.RemoveRange (0, tempList2.Count);
                    tempCardList0.AddRange (tempList2);
                    if (countInherit2 > 0) {
                        for (int t = 0; t < countInherit2; t++) {
                            tempLaiziArray [tempLaiziArray.Count - t - 1].WildcardNumChange2DestNum (dc2.SortedNum);
                            tempCardList0.Add (tempLaiziArray [tempLaiziArray.Count - t - 1]);
                        }
                        tempLaiziArray.RemoveRange (tempLaiziArray.Count - countInherit2, countInherit2);
                    }

                    // 获取对子
                    List<CardInfo> tempList3 = CheckDoubles (tempDicArray, 2, tempLaiziArray); //找对子，至少一对，可以有赖子，至多4张牌
                    // Exactly four cards means two pairs were found. A shorter result makes this
                    // window fail, and the loop moves on to the next i.
                    if (tempList3.Count == 4) {

                        tempCardList0.AddRange (tempList3);
                        // The level comes from dc1, which is the lower-index entry of the window.
                        int newGroupLv = GetCardLvBySortedNum (dc1.SortedNum); 
                        // This is a break, not a continue: a window that cannot beat the played
                        // level ends the scan with candidate still null.
                        if (newGroupLv <= groupLv)
                            break;
                        candidate = new CardGroup (tempCardList0, CardGroupType.AIRCRAFT_DOUBLE_CARD, newGroupLv, 0);
                        break;
                    }
                }
            }
            return candidate;
        }

        CardGroup GetCandidateListMin_3322 (List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            int groupLv = -1;
            if (playedCardGroup != null)
                groupLv = playedCardGroup.GroupLv;
            
            CardGroup candidate = null;

            // Descending scan: the window is entries i and i-1, down to i = 4, so the lowest entry
            // used is again index 3. The level is read from dc2, which is the lower index in this
            // direction.
            for (int i=dicArray.Count-1; i>3; i--) {
                DividedCard dc1 = dicArray [i];
                DividedCard dc2 = dicArray [i-1];
                int countInherit1 = Math.Max (3 - dc1.Count, 0);
                int countInherit2 = Math.Max (3 - dc2.Count, 0);
                if ((laiziArray.Count - countInherit1 - countInherit2) >= 0) {
                    List<DividedCard> tempDicArray = new List<DividedCard> ();
                    tempDicArray = CopyDividedCardList (dicArray);

                    DividedCard tempDc1 = tempDicArray [i];
                    DividedCard tempDc2 = tempDicArray [i-1];

                    List<CardInfo> tempLaiziArray = new List<CardInfo> ();
                    tempLaiziArray = CopyCardInfoList (laiziArray);

                    List<CardInfo> tempCardList0 = new List<CardInfo> ();

                    // 获取三个
                    List<CardInfo> tempList1 = new List<CardInfo> ();
                    for (int t = 0; t < dc1.CardList.Count; t++) {
                        if (t <= 2)
                            tempList1.Add (dc1.CardList [t]);
                    }
                    tempDc1.CardList.RemoveRange (0, tempList1.Count);
                    tempCardList0.AddRange (tempList1);
                    if (countInherit1 > 0) {
                        for (int t = 0; t < countInherit1; t++) {
                            tempLaiziArray [tempLaiziArray.Count - t - 1].WildcardNumChange2DestNum (dc1.SortedNum);
                            tempCardList0.Add (tempLaiziArray [tempLaiziArray.Count - t - 1]);
                        }
                        tempLaiziArray.RemoveRange (tempLaiziArray.Count - countInherit1, countInherit1);
                    }

                    // 获取三个
                    List<CardInfo> tempList2 = new List<CardInfo> ();
                    for (int t = 0; t < dc2.CardList.Count; t++) {
                        if (t <= 2)
                            tempList2.Add (dc2.CardList [t]);
                    }
                    tempDc2.CardList.RemoveRange (0, tempList2.Count);
                    tempCardList0.AddRange (tempList2);
                    if (countInherit2 > 0) {
                        for (int t = 0; t < countInherit2; t++) {
                            tempLaiziArray [tempLaiziArray.Count - t - 1].WildcardNumChange2DestNum (dc2.SortedNum);
                            tempCardList0.Add (tempLaiziArray [tempLaiziArray.Count - t - 1]);
                        }
                        tempLaiziArray.RemoveRange (tempLaiziArray.Count - countInherit2, countInherit2);
                    }

                    // The copied entries are reversed after the triple cards are removed, so
                    // CheckDoubles walks the remaining entries in the opposite order from the
                    // ascending scan.
                    tempDicArray.Reverse ();
                    // 获取对子
                    List<CardInfo> tempList3 = CheckDoubles (tempDicArray, 2, tempLaiziArray); //找对子，至少一对，可以有赖子，至多4张牌
                    if (tempList3.Count == 4) {

                        tempCardList0.AddRange (tempList3);

                        // dc2 is entry i-1, the lower index of this window.
                        int newGroupLv = GetCardLvBySortedNum (dc2.SortedNum); 
                        // As in the ascending scan, the first window that gets four pair cards
                        // decides; a level that is too low stops the loop.
                        if (newGroupLv <= groupLv)
                            break;
                        candidate = new CardGroup (tempCardList0, CardGroupType.AIRCRAFT_DOUBLE_CARD, newGroupLv, 0);
                        break;
                    }
                }
            }
            return candidate;
        }


    }//CardGroup3322结束
}//namespace结束
