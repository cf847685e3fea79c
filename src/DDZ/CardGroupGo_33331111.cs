/*
 * Builds up to two candidate plays, typed AIRCRAFT_SINGLE_CARD, each a run of four consecutive
 * triples taken from a hand split into per-rank slots (dicArray) plus a list of wildcards.
 * GetCandidateCardGroupList first asks the base CanPlay whether this type may answer
 * playedCardGroup. It then runs two scans over the same set of four-slot windows, one from index 3
 * upward and one from the last slot downward. Each scan tops up short slots with wildcards and
 * lays out the twelve triple cards first, then the rest of the hand. It returns the first window
 * whose level beats the played one. Neither scan changes dicArray; wildcard values are set on the
 * list that CopyCardInfoGoList returns.
 */
using System.Collections.Generic;

namespace DDZ {
    public class CardGroupGo_33331111 : CardGroupGo_Base {
        /// <summary>
        /// Returns null when CanPlay rejects the type, otherwise a list of zero, one or two groups.
        /// </summary>
        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup) {
            if (!CanPlay(playedCardGroup, CardGroupTypeGo.AIRCRAFT_SINGLE_CARD)) {
                return null;
            }

            List<CardGroupGo> candidateCardGroupList = new List<CardGroupGo>();

            CardGroupGo CandidateListMax = null;

            CardGroupGo CandidateListMin = null;

            CandidateListMax = GetCandidateListMax_33331111(laiziArray, dicArray, playedCardGroup);
            if (CandidateListMax != null) {
                candidateCardGroupList.Add(CandidateListMax);
            }

            // The min scan always runs, but its result is kept only beside a max result of a
            // different level. If both scans stop on the same window, both levels come from that
            // window's lowest slot and only the max group is kept; with no max result the list
            // stays empty.
            CandidateListMin = GetCandidateListMin_33331111(laiziArray, dicArray, playedCardGroup);
            if (CandidateListMax != null && CandidateListMin != null && CandidateListMax.GroupLv != CandidateListMin.GroupLv) {
                candidateCardGroupList.Add(CandidateListMin);
            }

            return candidateCardGroupList;
        }

        /// <summary>
        /// Scans dicArray from index 3 upward and keeps the first run of four slots that wildcards
        /// can complete and whose level beats playedLv. That run becomes the max candidate.
        /// </summary>
        private CardGroupGo GetCandidateListMax_33331111(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup) {
            // -1 stands for no played group, so the level test below passes for any level above
            // -1.
            int playedLv = -1;
            if (playedCardGroup != null) {
                playedLv = playedCardGroup.GroupLv;
            }

            CardGroupGo CandidateListMax = null;

            // i runs from 3 to Count-4, so windows cover slots 3 through Count-1 and slots 0 to 2
            // never join a run; with 15 slots i takes 3..11. With fewer than seven slots there is
            // no window and the result is null.
            for (int i = 3; i < dicArray.Count - 3; i++) {
                DividedCardGo tempDiv1 = dicArray[i];
                DividedCardGo tempDiv2 = dicArray[i + 1];
                DividedCardGo tempDiv3 = dicArray[i + 2];
                DividedCardGo tempDiv4 = dicArray[i + 3];

                // Each slot needs three cards, and lackNum is how many wildcards it is short; the
                // MathMax floor makes a slot of four short by 0, not -1. Example: counts 3, 2, 0,
                // 3 give lacks 0, 1, 3, 0, for a total of 4.
                int lackNum1 = CommonTools.MathMax(3 - tempDiv1.Count, 0);
                int lackNum2 = CommonTools.MathMax(3 - tempDiv2.Count, 0);
                int lackNum3 = CommonTools.MathMax(3 - tempDiv3.Count, 0);
                int lackNum4 = CommonTools.MathMax(3 - tempDiv4.Count, 0);

                // With the lacks 0, 1, 3, 0 above and 5 wildcards this is 1, the number of
                // wildcards left over once every gap is filled; below 0 the window is skipped.
                int laiziNumTemp = laiziArray.Count - lackNum1 - lackNum2 - lackNum3 - lackNum4;
                List<CardInfoGo> retainThrees = new List<CardInfoGo>();
                if (laiziNumTemp >= 0) {
                    List<CardInfoGo> laiziArrayTemp1 = new List<CardInfoGo>();
                    // A new copy is made for each window because filled wildcards are removed from
                    // it as they are used, and a skipped window must not leave the next one short.
                    laiziArrayTemp1 = CopyCardInfoGoList(laiziArray);

                    List<CardInfoGo> tempArray = new List<CardInfoGo>();

                    // Only cards at index 0 to 2 enter the triple; anything past index 2 goes to
                    // retainThrees, so the four triples fill the first twelve positions of
                    // tempArray in window order.
                    for (int m = 0; m < tempDiv1.CardList.Count; m++) {
                        if (m > 2) {
                            retainThrees.Add(tempDiv1.CardList[m]);
                        } else {
                            tempArray.Add(tempDiv1.CardList[m]);
                        }
                    }
                    if (lackNum1 > 0) {
                        for (int j = 0; j < lackNum1; j++) {
                            // Wildcards are taken from the front of the copy and given this slot's
                            // SortedNum, then removed with RemoveRange, so the next slot again
                            // reads from index 0.
                            laiziArrayTemp1[j].WildcardNumChange2DestNum(tempDiv1.SortedNum);
                            tempArray.Add(laiziArrayTemp1[j]);
                        }
                        laiziArrayTemp1.RemoveRange(0, lackNum1);
                    }

                    for (int m = 0; m < tempDiv2.CardList.Count; m++) {
                        if (m > 2) {
                            retainThrees.Add(tempDiv2.CardList[m]);
                        } else {
                            tempArray.Add(tempDiv2.CardList[m]);
                        }
                    }
                    if (lackNum2 > 0) {
                        for (int j = 0; j < lackNum2; j++) {
                            laiziArrayTemp1[j].WildcardNumChange2DestNum(tempDiv2.SortedNum);
                            tempArray.Add(laiziArrayTemp1[j]);
                        }
                        laiziArrayTemp1.RemoveRange(0, lackNum2);
                    }


                    for (int m = 0; m < tempDiv3.CardList.Count; m++) {
                        if (m > 2) {
                            retainThrees.Add(tempDiv3.CardList[m]);
                        } else {
                            tempArray.Add(tempDiv3.CardList[m]);
                        }
                    }
                    if (lackNum3 > 0) {
                        for (int j = 0; j < lackNum3; j++) {
                            laiziArrayTemp1[j].WildcardNumChange2DestNum(tempDiv3.SortedNum);
                            tempArray.Add(laiziArrayTemp1[j]);
                        }
                        laiziArrayTemp1.RemoveRange(0, lackNum3);
                    }

                    for (int m = 0; m < tempDiv4.CardList.Count; m++) {
                        if (m > 2) {
                            retainThrees.Add(tempDiv4.CardList[m]);
                        } else {
                            tempArray.Add(tempDiv4.CardList[m]);
                        }
                    }
                    if (lackNum4 > 0) {
                        for (int j = 0; j < lackNum4; j++) {
                            laiziArrayTemp1[j].WildcardNumChange2DestNum(tempDiv4.SortedNum);
                            tempArray.Add(laiziArrayTemp1[j]);
                        }
                        laiziArrayTemp1.RemoveRange(0, lackNum4);
                    }

                    // 将不需要的三张重新添加进去
                    tempArray.AddRange(retainThrees);

                    // Wildcards not used in the triples get their own SortedNum back before they
                    // are appended after the extras.
                    for (int j = 0; j < laiziArrayTemp1.Count; j++) {
                        laiziArrayTemp1[j].WildcardNumChange2DestNum(laiziArrayTemp1[j].SortedNum);
                    }

                    tempArray.AddRange(laiziArrayTemp1);

                    // Every non-empty slot outside the window is appended in ascending index
                    // order, so tempArray ends up as triples, extras, spare wildcards, then the
                    // rest of the hand.
                    for (int j = 0; j < dicArray.Count; j++) {
                        if (j != i && j != i + 1 && j != i + 2 && j != i + 3 && dicArray[j].Count != 0) {
                            tempArray.AddRange(dicArray[j].CardList);
                        }
                    }


                    // The level comes from slot i, the lowest index in the window, so a window
                    // found by this scan and the same window found by the min scan get the same
                    // level.
                    int tmpMaxLv = GetCardLvBySortedNum(tempDiv1.SortedNum);

                    // 存在同样的设大就退出上级for循环
                    if (tmpMaxLv <= playedLv) {
                        // A fillable run whose level does not beat playedLv is skipped, and the
                        // next run up is tried.
                        continue;
                    }

                    // The group carries the whole tempArray, not only the twelve triple cards.
                    CandidateListMax = new CardGroupGo(tempArray, CardGroupTypeGo.AIRCRAFT_SINGLE_CARD, tmpMaxLv);
                    break;
                }
            }

            return CandidateListMax;
        }

        /// <summary>
        /// Scans the same four-slot windows as the max search, but from the top. Here tempDiv1 is
        /// the highest slot i and tempDiv4 the lowest, i-3.
        /// </summary>
        private CardGroupGo GetCandidateListMin_33331111(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup) {
            int playedLv = -1;
            if (playedCardGroup != null) {
                playedLv = playedCardGroup.GroupLv;
            }

            CardGroupGo CandidateListMin = null;

            // i > 5 keeps i-3 at 3 or above; with 15 slots i takes 14..6, giving windows 11-14
            // down to 3-6, the same nine windows the max scan visits upward from 3-6.
            for (int i = dicArray.Count - 1; i > 5; i--) {
                DividedCardGo tempDiv1 = dicArray[i];
                DividedCardGo tempDiv2 = dicArray[i - 1];
                DividedCardGo tempDiv3 = dicArray[i - 2];
                DividedCardGo tempDiv4 = dicArray[i - 3];

                // Lacks and the wildcard balance are worked out as in the max search; a window
                // passes only if the wildcards cover the shortfall of all four slots together.
                int lackNum1 = CommonTools.MathMax(3 - tempDiv1.Count, 0);
                int lackNum2 = CommonTools.MathMax(3 - tempDiv2.Count, 0);
                int lackNum3 = CommonTools.MathMax(3 - tempDiv3.Count, 0);
                int lackNum4 = CommonTools.MathMax(3 - tempDiv4.Count, 0);

                int laiziNumTemp = laiziArray.Count - lackNum1 - lackNum2 - lackNum3 - lackNum4;
                List<CardInfoGo> retainThrees = new List<CardInfoGo>();
                if (laiziNumTemp >= 0) {
                    // 创建一个临时的癞子数组
                    List<CardInfoGo> laiziArrayTemp1 = new List<CardInfoGo>();
                    laiziArrayTemp1 = CopyCardInfoGoList(laiziArray);

                    List<CardInfoGo> tempArray = new List<CardInfoGo>();
                    // Triples are appended starting from slot i and moving downward, so the first
                    // block of tempArray belongs to the highest index in the window, the reverse
                    // of the max search.
                    for (int m = 0; m < tempDiv1.CardList.Count; m++) {
                        if (m > 2) {
                            retainThrees.Add(tempDiv1.CardList[m]);
                        } else {
                            tempArray.Add(tempDiv1.CardList[m]);
                        }

                    }
                    if (lackNum1 > 0) {
                        for (int j = 0; j < lackNum1; j++) {
                            laiziArrayTemp1[j].WildcardNumChange2DestNum(tempDiv1.SortedNum);
                            tempArray.Add(laiziArrayTemp1[j]);
                        }
                        laiziArrayTemp1.RemoveRange(0, lackNum1);
                    }

                    for (int m = 0; m < tempDiv2.CardList.Count; m++) {
                        if (m > 2) {
                            retainThrees.Add(tempDiv2.CardList[m]);
                        } else {
                            tempArray.Add(tempDiv2.CardList[m]);
                        }
                    }
                    if (lackNum2 > 0) {
                        for (int j = 0; j < lackNum2; j++) {
                            laiziArrayTemp1[j].WildcardNumChange2DestNum(tempDiv2.SortedNum);
                            tempArray.Add(laiziArrayTemp1[j]);
                        }
                        laiziArrayTemp1.RemoveRange(0, lackNum2);
                    }


                    for (int m = 0; m < tempDiv3.CardList.Count; m++) {
                        if (m > 2) {
                            retainThrees.Add(tempDiv3.CardList[m]);
                        } else {
                            tempArray.Add(tempDiv3.CardList[m]);
                        }
                    }
                    if (lackNum3 > 0) {
                        for (int j = 0; j < lackNum3; j++) {
                            laiziArrayTemp1[j].WildcardNumChange2DestNum(tempDiv3.SortedNum);
                            tempArray.Add(laiziArrayTemp1[j]);
                        }
                        laiziArrayTemp1.RemoveRange(0, lackNum3);
                    }

                    for (int m = 0; m < tempDiv4.CardList.Count; m++) {
                        if (m > 2) {
                            retainThrees.Add(tempDiv4.CardList[m]);
                        } else {
                            tempArray.Add(tempDiv4.CardList[m]);
                        }
                    }
                    if (lackNum4 > 0) {
                        for (int j = 0; j < lackNum4; j++) {
                            laiziArrayTemp1[j].WildcardNumChange2DestNum(tempDiv4.SortedNum);
                            tempArray.Add(laiziArrayTemp1[j]);
                        }
                        laiziArrayTemp1.RemoveRange(0, lackNum4);
                    }

                    // 将不需要的三张重新添加进去
                    tempArray.AddRange(retainThrees);

                    // Spare wildcards are reset to their own SortedNum and follow the extras, as
                    // in the max search.
                    for (int j = 0; j < laiziArrayTemp1.Count; j++) {
                        laiziArrayTemp1[j].WildcardNumChange2DestNum(laiziArrayTemp1[j].SortedNum);
                    }

                    tempArray.AddRange(laiziArrayTemp1);

                    // Non-empty slots outside i-3..i are appended in ascending index order after
                    // the wildcards.
                    for (int j = 0; j < dicArray.Count; j++) {
                        if (j != i && j != i - 1 && j != i - 2 && j != i - 3 && dicArray[j].Count != 0) {
                            tempArray.AddRange(dicArray[j].CardList);
                        }
                    }

                    // The level comes from tempDiv4 at index i-3, the lowest slot of the window,
                    // matching the max search's use of slot i.
                    int tmpMinLv = GetCardLvBySortedNum(tempDiv4.SortedNum);

                    // As in the max search, a run that does not beat playedLv does not stop the
                    // scan; the next run down is tried.
                    if (tmpMinLv > playedLv) {
                        CandidateListMin = new CardGroupGo(tempArray, CardGroupTypeGo.AIRCRAFT_SINGLE_CARD, tmpMinLv);
                        break;
                    }
                }

            }

            return CandidateListMin;
        }
    }
}
