/*
 * Builds up to two candidate plays, typed AIRCRAFT_DOUBLE_CARD, each made of four consecutive
 * triples plus four pairs, taken from per-rank slots and a wildcard list. For each four-slot
 * window whose shortfall the wildcards can cover, it copies the slot list and takes the first
 * three cards of each window slot into TempArray, removing as many cards from the copy. Gaps are
 * filled with wildcards, then the copy and the leftover wildcards go to CheckDoubles to find four
 * pairs. A window counts only if CheckDoubles returns eight cards and no pair shares a SortedNum
 * with the leading card of a triple. The max scan walks upward from index 3; the min scan walks
 * downward with the copy reversed.
 */
using System.Collections.Generic;

namespace DDZ {
    public class CardGroupGo_33332222 : CardGroupGo_Base {
        /// <summary>
        /// Follows the same combining rule as the single-card runs: null when CanPlay fails, else
        /// the max group if found, and the min group only beside a max group of a different level.
        /// </summary>
        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziArray, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup) {
            if (!CanPlay(playedCardGroup, CardGroupTypeGo.AIRCRAFT_DOUBLE_CARD)) {
                return null;
            }

            List<CardGroupGo> candidateCardGroupList = new List<CardGroupGo>();

            CardGroupGo candidateListMax = null;

            CardGroupGo candidateListMin = null;

            candidateListMax = GetCandidateListMax_33332222(laiziArray, dividedList, playedCardGroup);
            if (candidateListMax != null) {
                candidateCardGroupList.Add(candidateListMax);
            }

            candidateListMin = GetCandidateListMin_33332222(laiziArray, dividedList, playedCardGroup);
            if (candidateListMax != null && candidateListMin != null && candidateListMax.GroupLv != candidateListMin.GroupLv) {
                candidateCardGroupList.Add(candidateListMin);
            }

            return candidateCardGroupList;
        }

        /// <summary>
        /// Unlike the single-card runs, the group built here holds only the twenty chosen cards and
        /// not the rest of the hand.
        /// </summary>
        private CardGroupGo GetCandidateListMax_33332222(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup) {
            int playedLv = -1;
            if (playedCardGroup != null) {
                playedLv = playedCardGroup.GroupLv;
            }
            CardGroupGo CandidateListMax = null;

            // Windows start at index 3 and reach up to Count-1; with fewer than seven slots there
            // is no window and the result is null.
            for (int i = 3; i < dicArray.Count - 3; i++) {
                DividedCardGo tempDiv1 = dicArray[i];
                DividedCardGo tempDiv2 = dicArray[i + 1];
                DividedCardGo tempDiv3 = dicArray[i + 2];
                DividedCardGo tempDiv4 = dicArray[i + 3];

                int lackNum1 = CommonTools.MathMax(3 - tempDiv1.Count, 0);
                int lackNum2 = CommonTools.MathMax(3 - tempDiv2.Count, 0);
                int lackNum3 = CommonTools.MathMax(3 - tempDiv3.Count, 0);
                int lackNum4 = CommonTools.MathMax(3 - tempDiv4.Count, 0);

                // Wildcards left after this subtraction are the ones passed to CheckDoubles for
                // pairs, since laiziArrayTemp drops each filled wildcard before that call.
                int laiziNumTemp = laiziArray.Count - lackNum1 - lackNum2 - lackNum3 - lackNum4;
                if (laiziNumTemp >= 0) {
                    // CheckDoubles is given this per-window copy, from whose window slots the
                    // triple cards are removed below, so pairs are sought among the cards left
                    // over.
                    List<DividedCardGo> tempDicArray = CopyDividedCardList(dicArray);
                    DividedCardGo tempDic1 = tempDicArray[i];
                    DividedCardGo tempDic2 = tempDicArray[i + 1];
                    DividedCardGo tempDic3 = tempDicArray[i + 2];
                    DividedCardGo tempDic4 = tempDicArray[i + 3];


                    List<CardInfoGo> laiziArrayTemp = new List<CardInfoGo>();
                    // A fresh wildcard copy is made per window, so WildcardNumChange2DestNum does
                    // not act on the card objects that laiziArray holds.
                    laiziArrayTemp = CopyCardInfoGoList(laiziArray);
                    List<CardInfoGo> TempArray = new List<CardInfoGo>();
                    List<CardInfoGo> TempArrayRetains = new List<CardInfoGo>();

                    // Cards are read from tempDiv1 in dicArray but removed from tempDic1 in the
                    // copy, and the number removed equals the number read, at most three. Example:
                    // a slot of four puts three cards into TempArray and leaves one in the copy
                    // for CheckDoubles.
                    for (int m = 0; m < tempDiv1.CardList.Count; m++) {
                        if (m <= 2) {
                            TempArrayRetains.Add(tempDiv1.CardList[m]);
                        }
                    }
                    tempDic1.CardList.RemoveRange(0, TempArrayRetains.Count);
                    TempArray.AddRange(TempArrayRetains);
                    // Wildcards come off the front of laiziArrayTemp and are then removed, so
                    // after the four slots the list holds only leftovers.
                    if (lackNum1 > 0) {
                        for (int j = 0; j < lackNum1; j++) {
                            laiziArrayTemp[j].WildcardNumChange2DestNum(tempDiv1.SortedNum);
                            TempArray.Add(laiziArrayTemp[j]);
                        }
                        laiziArrayTemp.RemoveRange(0, lackNum1);
                    }

                    List<CardInfoGo> TempArrayRetains2 = new List<CardInfoGo>();
                    for (int m = 0; m < tempDiv2.CardList.Count; m++) {
                        if (m <= 2) {
                            TempArrayRetains2.Add(tempDiv2.CardList[m]);
                        }
                    }
                    tempDic2.CardList.RemoveRange(0, TempArrayRetains2.Count);
                    TempArray.AddRange(TempArrayRetains2);
                    if (lackNum2 > 0) {
                        for (int j = 0; j < lackNum2; j++) {

                            laiziArrayTemp[j].WildcardNumChange2DestNum(tempDiv2.SortedNum);
                            TempArray.Add(laiziArrayTemp[j]);
                        }
                        laiziArrayTemp.RemoveRange(0, lackNum2);
                    }

                    List<CardInfoGo> TempArrayRetains3 = new List<CardInfoGo>();
                    for (int m = 0; m < tempDiv3.CardList.Count; m++) {
                        if (m <= 2) {
                            TempArrayRetains3.Add(tempDiv3.CardList[m]);
                        }
                    }
                    tempDic3.CardList.RemoveRange(0, TempArrayRetains3.Count);
                    TempArray.AddRange(TempArrayRetains3);
                    if (lackNum3 > 0) {
                        for (int j = 0; j < lackNum3; j++) {

                            laiziArrayTemp[j].WildcardNumChange2DestNum(tempDiv3.SortedNum);
                            TempArray.Add(laiziArrayTemp[j]);
                        }
                        laiziArrayTemp.RemoveRange(0, lackNum3);
                    }

                    List<CardInfoGo> TempArrayRetains4 = new List<CardInfoGo>();
                    for (int m = 0; m < tempDiv4.CardList.Count; m++) {
                        if (m <= 2) {
                            TempArrayRetains4.Add(tempDiv4.CardList[m]);
                        }
                    }
                    tempDic4.CardList.RemoveRange(0, TempArrayRetains4.Count);
                    TempArray.AddRange(TempArrayRetains4);
                    if (lackNum4 > 0) {
                        for (int j = 0; j < lackNum4; j++) {

                            laiziArrayTemp[j].WildcardNumChange2DestNum(tempDiv4.SortedNum);
                            TempArray.Add(laiziArrayTemp[j]);
                        }
                        laiziArrayTemp.RemoveRange(0, lackNum4);
                    }
                    //优先寻找对子
                    List<CardInfoGo> candidateTmpArray = CheckDoubles(tempDicArray, 4, laiziArrayTemp);
                    if (candidateTmpArray.Count == 8) {
                        //判断是否冲突
                        bool isConflict = false;
                        // doubleNum is 4. Here j picks the first card of each pair (positions 0,
                        // 2, 4, 6) and k the first card of each triple (positions 0, 3, 6, 9),
                        // since TempArray holds exactly four blocks of three at this point. A pair
                        // with the same SortedNum as any triple's first card flags the window; the
                        // inner break leaves only the k loop, but the flag stays set.
                        int doubleNum = candidateTmpArray.Count / 2;
                        for (int j = 0; j < doubleNum; j++) {
                            for (int k = 0; k < doubleNum; k++) {
                                if (candidateTmpArray[j*2].SortedNum == TempArray[k*3].SortedNum) {
                                    isConflict = true;
                                    break;
                                }
                            }

                        }


                        // On success TempArray holds the 12 triple cards followed by the 8 pair
                        // cards.
                        if (!isConflict) {
                            TempArray.AddRange(candidateTmpArray);
                            int tmpMaxLv = GetCardLvBySortedNum(tempDiv1.SortedNum);
                            // This break ends the whole scan, so when the first window that passes
                            // the pair check does not beat playedLv the max result is null.
                            if (tmpMaxLv <= playedLv) {
                                break;
                            }
                            CandidateListMax = new CardGroupGo(TempArray, CardGroupTypeGo.AIRCRAFT_DOUBLE_CARD, tmpMaxLv);
                            break;
                        }

                    }

                }
            }

            return CandidateListMax;
        }

        /// <summary>
        /// Visits the same windows as the max scan from the top, with i running from Count-1 down
        /// to 6. A window that passes the pair check but does not beat playedLv does not end this
        /// scan.
        /// </summary>
        private CardGroupGo GetCandidateListMin_33332222(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup) {
            int playedLv = -1;
            if (playedCardGroup != null) {
                playedLv = playedCardGroup.GroupLv;
            }

            CardGroupGo CandidateListMin = null;

            for (int i = dicArray.Count - 1; i > 5; i--) {
                DividedCardGo tempDiv1 = dicArray[i];
                DividedCardGo tempDiv2 = dicArray[i - 1];
                DividedCardGo tempDiv3 = dicArray[i - 2];
                DividedCardGo tempDiv4 = dicArray[i - 3];

                int lackNum1 = CommonTools.MathMax(3 - tempDiv1.Count, 0);
                int lackNum2 = CommonTools.MathMax(3 - tempDiv2.Count, 0);
                int lackNum3 = CommonTools.MathMax(3 - tempDiv3.Count, 0);
                int lackNum4 = CommonTools.MathMax(3 - tempDiv4.Count, 0);

                int laiziNumTemp = laiziArray.Count - lackNum1 - lackNum2 - lackNum3 - lackNum4;
                if (laiziNumTemp >= 0) {
                    // tempDiv5 to tempDiv8 are the copy's slots for the window, matched with
                    // tempDiv1 to tempDiv4 from dicArray. The triple cards are read from the
                    // originals and the same count is removed from these.
                    List<DividedCardGo> tempDicArray = CopyDividedCardList(dicArray);
                    DividedCardGo tempDiv5 = tempDicArray[i];
                    DividedCardGo tempDiv6 = tempDicArray[i - 1];
                    DividedCardGo tempDiv7 = tempDicArray[i - 2];
                    DividedCardGo tempDiv8 = tempDicArray[i - 3];


                    List<CardInfoGo> laiziArrayTemp = new List<CardInfoGo>();
                    laiziArrayTemp = CopyCardInfoGoList(laiziArray);
                    List<CardInfoGo> TempArray = new List<CardInfoGo>();
                    List<CardInfoGo> TempArrayRetains = new List<CardInfoGo>();

                    // Up to three cards of slot i go into TempArray, so the triples are laid out
                    // from the highest index down.
                    for (int m = 0; m < tempDiv1.CardList.Count; m++) {
                        if (m <= 2) {
                            TempArrayRetains.Add(tempDiv1.CardList[m]);
                        }
                    }
                    tempDiv5.CardList.RemoveRange(0, TempArrayRetains.Count);
                    TempArray.AddRange(TempArrayRetains);
                    if (lackNum1 > 0) {
                        for (int j = 0; j < lackNum1; j++) {
                            laiziArrayTemp[j].WildcardNumChange2DestNum(tempDiv1.SortedNum);
                            TempArray.Add(laiziArrayTemp[j]);
                        }
                        laiziArrayTemp.RemoveRange(0, lackNum1);
                    }

                    List<CardInfoGo> TempArrayRetains2 = new List<CardInfoGo>();
                    for (int m = 0; m < tempDiv2.CardList.Count; m++) {
                        if (m <= 2) {
                            TempArrayRetains2.Add(tempDiv2.CardList[m]);
                        }
                    }
                    tempDiv6.CardList.RemoveRange(0, TempArrayRetains2.Count);
                    TempArray.AddRange(TempArrayRetains2);
                    if (lackNum2 > 0) {
                        for (int j = 0; j < lackNum2; j++) {

                            laiziArrayTemp[j].WildcardNumChange2DestNum(tempDiv2.SortedNum);
                            TempArray.Add(laiziArrayTemp[j]);
                        }
                        laiziArrayTemp.RemoveRange(0, lackNum2);
                    }

                    List<CardInfoGo> TempArrayRetains3 = new List<CardInfoGo>();
                    for (int m = 0; m < tempDiv3.CardList.Count; m++) {
                        if (m <= 2) {
                            TempArrayRetains3.Add(tempDiv3.CardList[m]);
                        }
                    }
                    tempDiv7.CardList.RemoveRange(0, TempArrayRetains3.Count);
                    TempArray.AddRange(TempArrayRetains3);
                    if (lackNum3 > 0) {
                        for (int j = 0; j < lackNum3; j++) {

                            laiziArrayTemp[j].WildcardNumChange2DestNum(tempDiv3.SortedNum);
                            TempArray.Add(laiziArrayTemp[j]);
                        }
                        laiziArrayTemp.RemoveRange(0, lackNum3);
                    }

                    List<CardInfoGo> TempArrayRetains4 = new List<CardInfoGo>();
                    for (int m = 0; m < tempDiv4.CardList.Count; m++) {
                        if (m <= 2) {
                            TempArrayRetains4.Add(tempDiv4.CardList[m]);
                        }
                    }
                    tempDiv8.CardList.RemoveRange(0, TempArrayRetains4.Count);
                    TempArray.AddRange(TempArrayRetains4);
                    if (lackNum4 > 0) {
                        for (int j = 0; j < lackNum4; j++) {

                            laiziArrayTemp[j].WildcardNumChange2DestNum(tempDiv4.SortedNum);
                            TempArray.Add(laiziArrayTemp[j]);
                        }
                        laiziArrayTemp.RemoveRange(0, lackNum4);
                    }
                    //优先寻找对子
                    //优先根据小往大找
                    tempDicArray.Reverse();
                    // Reverse flips only this per-window copy, so CheckDoubles walks the slots in
                    // the opposite order from the max scan. The window indexes i to i-3 were
                    // already used before the flip.
                    List<CardInfoGo> candidateTmpArray = CheckDoubles(tempDicArray, 4, laiziArrayTemp);
                    if (candidateTmpArray.Count == 8) {
                        //判断是否冲突
                        bool isConflict = false;
                        int doubleNum = candidateTmpArray.Count / 2;
                        for (int j = 0; j < doubleNum; j++) {
                            for (int k = 0; k < doubleNum; k++) {
                                // This is the same test as in the max scan: a pair matching the
                                // leading card of any triple rejects the window and the scan moves
                                // on.
                                if (candidateTmpArray[j * 2].SortedNum == TempArray[k * 3].SortedNum) {
                                    isConflict = true;
                                    break;
                                }
                            }

                        }
                        if (!isConflict) {
                            TempArray.AddRange(candidateTmpArray);
                            // The level comes from tempDiv4 at index i-3, the lowest slot of the
                            // window, as the max scan uses its lowest slot i.
                            int tmpMinLv = GetCardLvBySortedNum(tempDiv4.SortedNum);

                            // Only a window that beats playedLv ends the scan; otherwise the next
                            // window down is tried.
                            if (tmpMinLv > playedLv) {
                                CandidateListMin = new CardGroupGo(TempArray, CardGroupTypeGo.AIRCRAFT_DOUBLE_CARD, tmpMinLv);
                                break;
                            }

                        }

                    }

                }


            }


            return CandidateListMin;
        }
    }
}
