/*
 * Builds up to two candidate plays, typed AIRCRAFT_SINGLE_CARD, each a run of five consecutive
 * triples taken from per-rank slots and a wildcard list. The max and min scans visit the same
 * five-slot windows from opposite ends. For each window the wildcards can complete, the fifteen
 * triple cards are laid out first, then the window's extra cards, the unused wildcards and every
 * other slot. GetCandidateCardGroupList keeps the max result and adds the min result only when it
 * differs in level. The max scan skips windows that do not beat the played level, while the min
 * scan ends at its first fillable window either way.
 */
using System.Collections.Generic;

namespace DDZ {
    public class CardGroupGo_3333311111 : CardGroupGo_Base {
        /// <summary>
        /// Returns null when CanPlay rejects AIRCRAFT_SINGLE_CARD for playedCardGroup, else a list
        /// of zero to two groups; the min group is added only beside a max group.
        /// </summary>
        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup) {
            if (!CanPlay(playedCardGroup, CardGroupTypeGo.AIRCRAFT_SINGLE_CARD)) {
                return null;
            }

            List<CardGroupGo> candidateCardGroupList = new List<CardGroupGo>();

            CardGroupGo candidateListMax = null;

            CardGroupGo candidateListMin = null;

            candidateListMax = GetCandidateListMax_3333311111(laiziArray, dicArray, playedCardGroup);
            if (candidateListMax != null) {
                candidateCardGroupList.Add(candidateListMax);
            }

            candidateListMin = GetCandidateListMin_3333311111(laiziArray, dicArray, playedCardGroup);
            if (candidateListMax != null && candidateListMin != null && candidateListMax.GroupLv != candidateListMin.GroupLv) {
                candidateCardGroupList.Add(candidateListMin);
            }

            return candidateCardGroupList;
        }

        /// <summary>
        /// Max search over five-slot windows starting at index 3. It stops at the first fillable
        /// run that beats the played level.
        /// </summary>
        private CardGroupGo GetCandidateListMax_3333311111(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup) {
            // With no played group playedLv stays -1, so the level test below passes for any level
            // above -1.
            int playedLv = -1;
            if (playedCardGroup != null) {
                playedLv = playedCardGroup.GroupLv;
            }

            CardGroupGo CandidateListMax = null;

            // i < Count-4 keeps i+4 in range: with 15 slots i takes 3..10, giving windows 3-7
            // through 10-14. With fewer than eight slots there is no window.
            for (int i = 3; i < dicArray.Count - 4; i++) {
                DividedCardGo tempDiv1 = dicArray[i];
                DividedCardGo tempDiv2 = dicArray[i + 1];
                DividedCardGo tempDiv3 = dicArray[i + 2];
                DividedCardGo tempDiv4 = dicArray[i + 3];
                DividedCardGo tempDiv5 = dicArray[i + 4];

                // Example: counts 3, 3, 1, 3, 4 give lacks 0, 0, 2, 0, 0. With 2 wildcards
                // laiziNumTemp is 0 and the window is filled; with 1 wildcard it is skipped.
                int lackNum1 = CommonTools.MathMax(3 - tempDiv1.Count, 0);
                int lackNum2 = CommonTools.MathMax(3 - tempDiv2.Count, 0);
                int lackNum3 = CommonTools.MathMax(3 - tempDiv3.Count, 0);
                int lackNum4 = CommonTools.MathMax(3 - tempDiv4.Count, 0);
                int lackNum5 = CommonTools.MathMax(3 - tempDiv5.Count, 0);

                int laiziNumTemp = laiziArray.Count - lackNum1 - lackNum2 - lackNum3 - lackNum4 - lackNum5;
                List<CardInfoGo> retainThrees = new List<CardInfoGo>();

                if (laiziNumTemp >= 0) {
                    List<CardInfoGo> laiziArrayTemp1 = new List<CardInfoGo>();
                    // The copy is made inside the loop, so each window that is filled works on
                    // its own copy.
                    laiziArrayTemp1 = CopyCardInfoGoList(laiziArray);

                    List<CardInfoGo> tempArray = new List<CardInfoGo>();


                    // Cards at index 0 to 2 form the slot's triple and any later ones go to
                    // retainThrees, so the first fifteen entries of tempArray are the five triples
                    // in window order.
                    for (int m = 0; m < tempDiv1.CardList.Count; m++) {
                        if (m > 2) {
                            retainThrees.Add(tempDiv1.CardList[m]);
                        } else {
                            tempArray.Add(tempDiv1.CardList[m]);
                        }

                    }
                    // Each slot takes its wildcards from the front of the copy and then removes
                    // them, so the next slot's indexes start at 0 again.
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


                    for (int m = 0; m < tempDiv5.CardList.Count; m++) {
                        if (m > 2) {
                            retainThrees.Add(tempDiv5.CardList[m]);
                        } else {
                            tempArray.Add(tempDiv5.CardList[m]);
                        }
                    }
                    if (lackNum5 > 0) {
                        for (int j = 0; j < lackNum5; j++) {
                            laiziArrayTemp1[j].WildcardNumChange2DestNum(tempDiv5.SortedNum);
                            tempArray.Add(laiziArrayTemp1[j]);
                        }
                        laiziArrayTemp1.RemoveRange(0, lackNum5);
                    }

                    // 将不需要的三张重新添加进去
                    tempArray.AddRange(retainThrees);

                    // Wildcards not used in the triples get their own SortedNum back and are
                    // appended after the extras.
                    for (int j = 0; j < laiziArrayTemp1.Count; j++) {
                        laiziArrayTemp1[j].WildcardNumChange2DestNum(laiziArrayTemp1[j].SortedNum);
                    }

                    tempArray.AddRange(laiziArrayTemp1);

                    // Slots outside the window are appended in ascending index order; empty slots
                    // add nothing.
                    for (int j = 0; j < dicArray.Count; j++) {
                        if (j != i && j != i + 1 && j != i + 2 && j != i + 3 && j != i + 4) {
                            tempArray.AddRange(dicArray[j].CardList);
                        }
                    }

                    // The level comes from slot i, the lowest index of the window.
                    int tmpMaxLv = GetCardLvBySortedNum(tempDiv1.SortedNum);

                    // 存在同样的设大就退出上级for循环
                    if (tmpMaxLv <= playedLv) {
                        // A fillable run at or below playedLv is skipped and the scan moves on.
                        continue;
                    }

                    // The group holds the full tempArray: fifteen triple cards, then extras, spare
                    // wildcards and the rest of the hand.
                    CandidateListMax = new CardGroupGo(tempArray, CardGroupTypeGo.AIRCRAFT_SINGLE_CARD, tmpMaxLv);
                    break;
                }
            }

            return CandidateListMax;
        }

        /// <summary>
        /// Min search over five-slot windows from the last slot downward. It stops at the first
        /// fillable run.
        /// </summary>
        private CardGroupGo GetCandidateListMin_3333311111(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup) {
            int playedLv = -1;
            if (playedCardGroup != null) {
                playedLv = playedCardGroup.GroupLv;
            }
            // 创建一个临时的癞子数组
            List<CardInfoGo> laiziArrayTemp1 = new List<CardInfoGo>();
            // The copy is made once, before the loop. Wildcards are drawn from it only inside the
            // fillable branch, and both paths of that branch end in break, so it is drawn from at
            // most once. When laiziNumTemp reads its Count, nothing has been taken from it yet.
            laiziArrayTemp1 = CopyCardInfoGoList(laiziArray);
            CardGroupGo CandidateListMin = null;

            // i > 6 keeps i-4 at 3 or above; with 15 slots the windows run from 10-14 down to 3-7,
            // the same set the max scan visits upward.
            for (int i = dicArray.Count - 1; i > 6; i--) {
                DividedCardGo tempDiv1 = dicArray[i];
                DividedCardGo tempDiv2 = dicArray[i - 1];
                DividedCardGo tempDiv3 = dicArray[i - 2];
                DividedCardGo tempDiv4 = dicArray[i - 3];
                DividedCardGo tempDiv5 = dicArray[i - 4];

                // tempDiv1 is the highest slot i and tempDiv5 the lowest, i-4; lacks are summed as
                // in the max scan.
                int lackNum1 = CommonTools.MathMax(3 - tempDiv1.Count, 0);
                int lackNum2 = CommonTools.MathMax(3 - tempDiv2.Count, 0);
                int lackNum3 = CommonTools.MathMax(3 - tempDiv3.Count, 0);
                int lackNum4 = CommonTools.MathMax(3 - tempDiv4.Count, 0);
                int lackNum5 = CommonTools.MathMax(3 - tempDiv5.Count, 0);

                int laiziNumTemp = laiziArrayTemp1.Count - lackNum1 - lackNum2 - lackNum3 - lackNum4 - lackNum5;
                List<CardInfoGo> retainThrees = new List<CardInfoGo>();
                if (laiziNumTemp >= 0) {

                    List<CardInfoGo> tempArray = new List<CardInfoGo>();
                    // Triples are laid out starting from slot i and moving down, so tempArray
                    // opens with the block of the highest index in the window.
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


                    for (int m = 0; m < tempDiv5.CardList.Count; m++) {
                        if (m > 2) {
                            retainThrees.Add(tempDiv5.CardList[m]);
                        } else {
                            tempArray.Add(tempDiv5.CardList[m]);
                        }
                    }
                    if (lackNum5 > 0) {
                        for (int j = 0; j < lackNum5; j++) {
                            laiziArrayTemp1[j].WildcardNumChange2DestNum(tempDiv5.SortedNum);
                            tempArray.Add(laiziArrayTemp1[j]);
                        }
                        laiziArrayTemp1.RemoveRange(0, lackNum5);
                    }

                    // 将不需要的三张重新添加进去
                    tempArray.AddRange(retainThrees);

                    // Spare wildcards are reset to their own SortedNum and follow the extras.
                    for (int j = 0; j < laiziArrayTemp1.Count; j++) {
                        laiziArrayTemp1[j].WildcardNumChange2DestNum(laiziArrayTemp1[j].SortedNum);
                    }

                    tempArray.AddRange(laiziArrayTemp1);


                    // Every slot outside i-4..i is appended in ascending index order.
                    for (int j = 0; j < dicArray.Count; j++) {
                        if (j != i && j != i - 1 && j != i - 2 && j != i - 3 && j != i - 4) {
                            tempArray.AddRange(dicArray[j].CardList);
                        }
                    }

                    // The level comes from tempDiv5 at slot i-4, the lowest index of the window.
                    int tmpMinLv = GetCardLvBySortedNum(tempDiv5.SortedNum);

                    // When the first fillable window does not beat playedLv this returns null, and
                    // GetCandidateCardGroupList then has no min group to add.
                    if (tmpMinLv <= playedLv) {
                        break;
                    }

                    CandidateListMin = new CardGroupGo(tempArray, CardGroupTypeGo.AIRCRAFT_SINGLE_CARD, tmpMinLv);
                    break;
                }
            }

            return CandidateListMin;
        }
    }
}
