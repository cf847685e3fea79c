/*
 * Builds aircraft-with-singles candidates: three adjacent DividedCard entries, each filled to
 * three cards with wildcards, followed by every other card the hand holds.
 * GetCandidateCardGroupList checks only CanPlay and combines an ascending scan and a descending
 * scan into at most two groups. Unlike the pair variants, these scans neither copy the entry list
 * nor call CheckDoubles. They read dicArray directly and copy only the wildcard list. A window
 * whose level is too low is skipped rather than ending the search.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


namespace DDZ
{
    public  class  CardGroup_333111 : CardGroup_Base
    {
        /// <summary>
        /// Returns null only when CanPlay rejects the played group for AIRCRAFT_SINGLE_CARD; there
        /// is no Have2Jokers check in this variant. The descending result is added only if the
        /// ascending result exists and has a different GroupLv.
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList (List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            if (!CanPlay (playedCardGroup, CardGroupType.AIRCRAFT_SINGLE_CARD)) 
                return null;

            List<CardGroup> candidateList = new List<CardGroup> ();

            CardGroup candidateMax = null, candidateMin = null;

            // 排序后取最大的
            candidateMax = GetCandidateListMax_333111 (laiziArray, dicArray, playedCardGroup);
            if (candidateMax != null)
                candidateList.Add (candidateMax);

            // 排序后取最小的
            candidateMin = GetCandidateListMin_333111 (laiziArray, dicArray, playedCardGroup);
            if (candidateMax != null && candidateMin != null && candidateMax.GroupLv != candidateMin.GroupLv)
                candidateList.Add (candidateMin);

            return candidateList;
        }

        /// <summary>
        /// Ascending scan over windows i, i+1 and i+2, starting at i = 3 and ending when i+2
        /// reaches the last entry. The first window with enough wildcards and a level above groupLv
        /// is returned. A window that fails the level check is skipped, and the loop goes on.
        /// </summary>
        CardGroup GetCandidateListMax_333111 (List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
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
                // Counts the wildcards left after all three entries are filled to three. Example:
                // four wildcards with entry counts 3, 1 and 2 need 0, 2 and 1, which leaves 1.
                // That wildcard is renumbered and appended further down.
                int laiziLeft = laiziArray.Count - countInherit1 - countInherit2 - countInherit3;
                // Collects each window entry's cards beyond the third. They go into the group
                // after the triples rather than being dropped.
                List<CardInfo> tempCardList1 = new List<CardInfo> ();
                if (laiziLeft >= 0) {

                    List<CardInfo> tempLaiziArray = new List<CardInfo> ();
                    tempLaiziArray = CopyCardInfoList (laiziArray);

                    List<CardInfo> tempCardList0 = new List<CardInfo> ();

                    // 获取三个
                    for (int t = 0; t < dc1.CardList.Count; t++) {
                        // Cards at index 3 and up are surplus. The first three cards of the entry
                        // go to the triple part.
                        if (t > 2) {
                            tempCardList1.Add (dc1.CardList [t]);
                        } else {
                            tempCardList0.Add (dc1.CardList [t]);
                        }
                    }
                    if (countInherit1 > 0) {
                        for (int t = 0; t < countInherit1; t++) {
                            // Wildcards are taken from the end of the copied list, renumbered to
                            // this entry's SortedNum, and then removed from it.
                            tempLaiziArray [tempLaiziArray.Count - t - 1].WildcardNumChange2DestNum (dc1.SortedNum);
                            tempCardList0.Add (tempLaiziArray [tempLaiziArray.Count - t - 1]);
                        }
                        tempLaiziArray.RemoveRange (tempLaiziArray.Count - countInherit1, countInherit1);
                    }

                    // 获取三个
                    for (int t = 0; t < dc2.CardList.Count; t++) {
                        if (t > 2) {
                            tempCardList1.Add (dc2.CardList [t]);
                        } else {
                            tempCardList0.Add (dc2.CardList [t]);
                        }
                    }
                    if (countInherit2 > 0) {
                        for (int t = 0; t < countInherit2; t++) {
                            tempLaiziArray [tempLaiziArray.Count - t - 1].WildcardNumChange2DestNum (dc2.SortedNum);
                            tempCardList0.Add (tempLaiziArray [tempLaiziArray.Count - t - 1]);
                        }
                        tempLaiziArray.RemoveRange (tempLaiziArray.Count - countInherit2, countInherit2);
                    }

                    // 获取三个
                    for (int t = 0; t < dc3.CardList.Count; t++) {
                        if (t > 2) {
                            tempCardList1.Add (dc3.CardList [t]);
                        } else {
                            tempCardList0.Add (dc3.CardList [t]);
                        }
                    }
                    if (countInherit3 > 0) {
                        for (int t = 0; t < countInherit3; t++) {
                            tempLaiziArray [tempLaiziArray.Count - t - 1].WildcardNumChange2DestNum (dc3.SortedNum);
                            tempCardList0.Add (tempLaiziArray [tempLaiziArray.Count - t - 1]);
                        }
                        tempLaiziArray.RemoveRange (tempLaiziArray.Count - countInherit3, countInherit3);
                    }

                    // The final list is built in this order: the nine triple cards (real and
                    // wildcard), then the surplus cards from the window, then the unused
                    // wildcards, then every card of each entry outside the window.
                    tempCardList0.AddRange (tempCardList1);
                    // Each unused wildcard is renumbered to its own SortedNum before it is added.
                    for (int t = 0; t < tempLaiziArray.Count; t++) {
                        tempLaiziArray [t].WildcardNumChange2DestNum (tempLaiziArray [t].SortedNum);
                    }
                    tempCardList0.AddRange (tempLaiziArray);

                    // Adds the full CardList of every entry outside the window, including entries
                    // 0 to 2, which never start a triple. dicArray is read as given, since nothing
                    // was removed from it.
                    for (int t = 0; t < dicArray.Count; t++) {
                        if (t != i && t != i+1 && t != i+2) {
                            tempCardList0.AddRange (dicArray [t].CardList);
                        }
                    }

                    // The level comes from dc1, the lowest index of the window.
                    int newGroupLv = GetCardLvBySortedNum (dc1.SortedNum);
                    //比最小主牌大
                    if (newGroupLv > groupLv) {
                        candidate = new CardGroup (tempCardList0, CardGroupType.AIRCRAFT_SINGLE_CARD, newGroupLv, 0);
                        break;
                    }
                }
            }
            return candidate;
        }

        /// <summary>
        /// Descending scan over windows i, i-1 and i-2, from the last entry down to i = 5. The
        /// lowest entry used is therefore index 3, the same floor as the ascending scan. The level
        /// is read from dc3, the lowest index in this window.
        /// </summary>
        CardGroup GetCandidateListMin_333111 (List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            int groupLv = -1;
            if (playedCardGroup != null) {
                groupLv = playedCardGroup.GroupLv;
            }

            CardGroup candidate = null;

            for (int i=dicArray.Count-1; i>4; i--) {
                DividedCard dc1 = dicArray [i];
                DividedCard dc2 = dicArray [i-1];
                DividedCard dc3 = dicArray [i-2];
                int countInherit1 = Math.Max (3 - dc1.Count, 0);
                int countInherit2 = Math.Max (3 - dc2.Count, 0);
                int countInherit3 = Math.Max (3 - dc3.Count, 0);
                // Same wildcard count as the ascending scan: a negative result skips this window
                // without building anything.
                int laiziLeft = laiziArray.Count - countInherit1 - countInherit2 - countInherit3;
                List<CardInfo> tempCardList1 = new List<CardInfo> ();
                if (laiziLeft >= 0) {

                    List<CardInfo> tempLaiziArray = new List<CardInfo> ();
                    tempLaiziArray = CopyCardInfoList (laiziArray);

                    List<CardInfo> tempCardList0 = new List<CardInfo> ();

                    // 获取三个
                    for (int t = 0; t < dc1.CardList.Count; t++) {
                        if (t > 2) {
                            tempCardList1.Add (dc1.CardList [t]);
                        } else {
                            tempCardList0.Add (dc1.CardList [t]);
                        }
                    }
                    if (countInherit1 > 0) {
                        for (int t = 0; t < countInherit1; t++) {
                            tempLaiziArray [tempLaiziArray.Count - t - 1].WildcardNumChange2DestNum (dc1.SortedNum);
                            tempCardList0.Add (tempLaiziArray [tempLaiziArray.Count - t - 1]);
                        }
                        tempLaiziArray.RemoveRange (tempLaiziArray.Count - countInherit1, countInherit1);
                    }

                    // 获取三个
                    for (int t = 0; t < dc2.CardList.Count; t++) {
                        if (t > 2) {
                            tempCardList1.Add (dc2.CardList [t]);
                        } else {
                            tempCardList0.Add (dc2.CardList [t]);
                        }
                    }
                    if (countInherit2 > 0) {
                        for (int t = 0; t < countInherit2; t++) {
                            tempLaiziArray [tempLaiziArray.Count - t - 1].WildcardNumChange2DestNum (dc2.SortedNum);
                            tempCardList0.Add (tempLaiziArray [tempLaiziArray.Count - t - 1]);
                        }
                        tempLaiziArray.RemoveRange (tempLaiziArray.Count - countInherit2, countInherit2);
                    }

                    // 获取三个
                    for (int t = 0; t < dc3.CardList.Count; t++) {
                        if (t > 2) {
                            tempCardList1.Add (dc3.CardList [t]);
                        } else {
                            tempCardList0.Add (dc3.CardList [t]);
                        }
                    }
                    if (countInherit3 > 0) {
                        for (int t = 0; t < countInherit3; t++) {
                            tempLaiziArray [tempLaiziArray.Count - t - 1].WildcardNumChange2DestNum (dc3.SortedNum);
                            tempCardList0.Add (tempLaiziArray [tempLaiziArray.Count - t - 1]);
                        }
                        tempLaiziArray.RemoveRange (tempLaiziArray.Count - countInherit3, countInherit3);
                    }

                    // The assembly order matches the ascending scan: triples, window surplus,
                    // unused wildcards, then all other entries.
                    tempCardList0.AddRange (tempCardList1);

                    for (int t = 0; t < tempLaiziArray.Count; t++) {
                        tempLaiziArray [t].WildcardNumChange2DestNum (tempLaiziArray [t].SortedNum);
                    }
                    tempCardList0.AddRange (tempLaiziArray);

                    for (int t = 0; t < dicArray.Count; t++) {
                        // Excludes i, i-1 and i-2 here, since this window extends downward.
                        if (t != i && t != i-1 && t != i-2) {
                            tempCardList0.AddRange (dicArray [t].CardList);
                        }
                    }

                    // dc3 is entry i-2, the lowest index of this window.
                    int newGroupLv = GetCardLvBySortedNum (dc3.SortedNum);
                    //比最小主牌大
                    if (newGroupLv > groupLv) {
                        candidate = new CardGroup (tempCardList0, CardGroupType.AIRCRAFT_SINGLE_CARD, newGroupLv, 0);
                        break;
                    }
                }
            }
            return candidate;
        }



    }//CardGroup333111结束
}//namespace结束
