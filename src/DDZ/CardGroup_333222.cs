/*
 * Searches the split hand for a three-triple aircraft with pairs: three adjacent DividedCard
 * entries, each filled to three cards with wildcards, followed by six cards from CheckDoubles.
 * GetCandidateCardGroupList applies the same CanPlay and Have2Jokers checks and the same
 * two-candidate merge as the two-triple version. Each window works on copied entry and wildcard
 * lists, removes the triple cards from the copied entries before the pair search, and needs
 * exactly six pair cards to succeed. The two scans differ when a level is too low: the ascending
 * scan stops, and the descending scan tries the next window.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


namespace DDZ
{
    public  class  CardGroup_333222 : CardGroup_Base
    {
        /// <summary>
        /// Returns null when CanPlay fails for AIRCRAFT_DOUBLE_CARD or when Have2Jokers holds.
        /// Otherwise it returns a list of zero to two groups. The descending result is kept only
        /// alongside a non-null ascending result of a different GroupLv.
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
            candidateMax = GetCandidateListMax_333222 (laiziArray, dividedList, playedCardGroup);
            if (candidateMax != null)
                candidateList.Add (candidateMax);

            // 排序后取最小的
            candidateMin = GetCandidateListMin_333222 (laiziArray, dividedList, playedCardGroup);
            if (candidateMax != null && candidateMin != null && candidateMax.GroupLv != candidateMin.GroupLv)
                candidateList.Add (candidateMin);

            return candidateList;
        }

        /// <summary>
        /// Ascending scan over windows i to i+2, starting at i = 3. The first window with enough
        /// wildcards and six pair cards decides the result. If its dc1 level is not above groupLv,
        /// the scan breaks and returns null.
        /// </summary>
        CardGroup GetCandidateListMax_333222 (List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            int groupLv = -1;
            if (playedCardGroup != null)
                groupLv = playedCardGroup.GroupLv;

            CardGroup candidate = null;

            for (int i=3; i<dicArray.Count-2; i++) {
                DividedCard dc1 = dicArray [i];
                DividedCard dc2 = dicArray [i + 1];
                DividedCard dc3 = dicArray [i + 2];
                int countInherit1 = Math.Max (3 - dc1.Count, 0);
                int countInherit2 = Math.Max (3 - dc2.Count, 0);
                int countInherit3 = Math.Max (3 - dc3.Count, 0);
                // Example: two wildcards with entry counts 3, 2 and 2 need 0+1+1 = 2, which leaves
                // 0. The window is tried, but no wildcard remains for the pairs.
                if ((laiziArray.Count - countInherit1 - countInherit2 - countInherit3) >= 0) {
                    List<DividedCard> tempDicArray = new List<DividedCard> ();
                    // The fresh lists from the copy helpers are the only ones trimmed below, so
                    // each window starts again from dicArray and laiziArray.
                    tempDicArray = CopyDividedCardList (dicArray);

                    DividedCard tempDc1 = tempDicArray [i];
                    DividedCard tempDc2 = tempDicArray [i + 1];
                    DividedCard tempDc3 = tempDicArray [i + 2];

                    List<CardInfo> tempLaiziArray = new List<CardInfo> ();
                    tempLaiziArray = CopyCardInfoList (laiziArray);

                    List<CardInfo> tempCardList0 = new List<CardInfo> ();

                    // 获取三个
                    List<CardInfo> tempList1 = new List<CardInfo> ();
                    // Takes at most the first three cards of the entry. The same number is then
                    // removed from the copied entry, so any fourth card stays available as a pair
                    // card.
                    for (int t = 0; t < dc1.CardList.Count; t++) {
                        if (t <= 2)
                            tempList1.Add (dc1.CardList [t]);
                    }
                    tempDc1.CardList.RemoveRange (0, tempList1.Count);
                    tempCardList0.AddRange (tempList1);
                    if (countInherit1 > 0) {
                        for (int t = 0; t < countInherit1; t++) {
                            // Wildcards are taken from the end of the copied list, renumbered to
                            // the entry's SortedNum, and then removed, so later steps see only
                            // what is left.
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

                    // 获取三个
                    List<CardInfo> tempList3 = new List<CardInfo> ();
                    for (int t = 0; t < dc3.CardList.Count; t++) {
                        if (t <= 2)
                            tempList3.Add (dc3.CardList [t]);
                    }
                    tempDc3.CardList.RemoveRange (0, tempList3.Count);
                    tempCardList0.AddRange (tempList3);
                    if (countInherit3 > 0) {
                        for (int t = 0; t < countInherit3; t++) {
                            tempLaiziArray [tempLaiziArray.Count - t - 1].WildcardNumChange2DestNum (dc3.SortedNum);
                            tempCardList0.Add (tempLaiziArray [tempLaiziArray.Count - t - 1]);
                        }
                        tempLaiziArray.RemoveRange (tempLaiziArray.Count - countInherit3, countInherit3);
                    }

                    // 获取对子
                    List<CardInfo> tempList4 = CheckDoubles (tempDicArray, 3, tempLaiziArray); //找对子，至少一对，可以有赖子，至多6张牌
                    // Only a full six-card result counts. Anything shorter sends the loop on to
                    // the next window.
                    if (tempList4.Count == 6) {
                        
                        tempCardList0.AddRange (tempList4);
                        // The level comes from dc1, the lowest index of the window.
                        int newGroupLv = GetCardLvBySortedNum (dc1.SortedNum); 
                        // This is a break, not a continue: the first window with six pair cards
                        // ends the scan even when its level is too low.
                        if (newGroupLv <= groupLv)
                            break;
                        candidate = new CardGroup (tempCardList0, CardGroupType.AIRCRAFT_DOUBLE_CARD, newGroupLv, 0);
                        break;
                    }
                }
            }
            return candidate;
        }

        /// <summary>
        /// Descending scan over windows i, i-1 and i-2, from the last entry down to i = 5, so the
        /// lowest entry used is index 3. Unlike the ascending scan, a window whose level is too low
        /// does not stop the loop.
        /// </summary>
        CardGroup GetCandidateListMin_333222 (List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            int groupLv = -1;
            if (playedCardGroup != null)
                groupLv = playedCardGroup.GroupLv;

            CardGroup candidate = null;

            for (int i=dicArray.Count-1; i>4; i--) {
                DividedCard dc1 = dicArray [i];
                DividedCard dc2 = dicArray [i-1];
                DividedCard dc3 = dicArray [i-2];
                int countInherit1 = Math.Max (3 - dc1.Count, 0);
                int countInherit2 = Math.Max (3 - dc2.Count, 0);
                int countInherit3 = Math.Max (3 - dc3.Count, 0);
                if ((laiziArray.Count - countInherit1 - countInherit2 - countInherit3) >= 0) {
                    List<DividedCard> tempDicArray = new List<DividedCard> ();
                    tempDicArray = CopyDividedCardList (dicArray);

                    DividedCard tempDc1 = tempDicArray [i];
                    DividedCard tempDc2 = tempDicArray [i - 1];
                    DividedCard tempDc3 = tempDicArray [i - 2];

                    List<CardInfo> tempLaiziArray = new List<CardInfo> ();
                    tempLaiziArray = CopyCardInfoList (laiziArray);

                    List<CardInfo> tempCardList0 = new List<CardInfo> ();

                    // 获取三个
                    List<CardInfo> tempList1 = new List<CardInfo> ();
                    for (int t = 0; t < dc1.CardList.Count; t++) {
                        if (t <= 2)
                            tempList1.Add (dc1.CardList [t]);
                    }
                    // The triple cards are removed from the copied entry so the pair search cannot
                    // take them again.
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

                    // 获取三个
                    List<CardInfo> tempList3 = new List<CardInfo> ();
                    for (int t = 0; t < dc3.CardList.Count; t++) {
                        if (t <= 2)
                            tempList3.Add (dc3.CardList [t]);
                    }
                    tempDc3.CardList.RemoveRange (0, tempList3.Count);
                    tempCardList0.AddRange (tempList3);
                    if (countInherit3 > 0) {
                        for (int t = 0; t < countInherit3; t++) {
                            tempLaiziArray [tempLaiziArray.Count - t - 1].WildcardNumChange2DestNum (dc3.SortedNum);
                            tempCardList0.Add (tempLaiziArray [tempLaiziArray.Count - t - 1]);
                        }
                        tempLaiziArray.RemoveRange (tempLaiziArray.Count - countInherit3, countInherit3);
                    }

                    // The copied entries are reversed after the triple cards are removed, so
                    // CheckDoubles walks them in the opposite order from the ascending scan.
                    tempDicArray.Reverse ();
                    // 获取对子
                    List<CardInfo> tempList4 = CheckDoubles (tempDicArray, 3, tempLaiziArray); //找对子，至少一对，可以有赖子，至多6张牌
                    if (tempList4.Count == 6) {

                        tempCardList0.AddRange (tempList4);

                        // dc3 is entry i-2, the lowest index of this window.
                        int newGroupLv = GetCardLvBySortedNum (dc3.SortedNum); 
                        // A group is built, and the scan stops, only when the level beats groupLv;
                        // otherwise the loop continues with i-1.
                        if (newGroupLv > groupLv) {
                            candidate = new CardGroup (tempCardList0, CardGroupType.AIRCRAFT_DOUBLE_CARD, newGroupLv, 0);
                            break;
                        }
                    }
                }
            }
            return candidate;
        }


    }//CardGroup333222结束
}//namespace结束
