/*
 * Searches a hand for four consecutive entries of dicArray that the wildcards in laiziArray can
 * each fill up to three cards, and builds an AIRCRAFT_SINGLE_CARD group from such a run.
 * GetCandidateCardGroupList runs a forward scan from index 3 upward and a backward scan from the
 * last index down, and returns at most two groups. Each built group lists the twelve triple cards
 * first, then the surplus cards of those four entries, then the unused wildcards, then every card
 * of the other entries. Wildcards are taken from the end of a copied list and given their target
 * value through WildcardNumChange2DestNum.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DDZ {
    public class CardGroup_33331111 : CardGroup_Base {
        //获取候选出牌组合
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup) {
            if (! CanPlay(playedCardGroup, CardGroupType.AIRCRAFT_SINGLE_CARD)) {
                return null;
            }
            List<CardGroup> retList = new List<CardGroup>();

            CardGroup maxCardGroup = null; //本次出牌手  最大组合
            CardGroup minCardGroup = null; //本次出牌手  最小组合
            maxCardGroup = GetCandidateListMax_33331111(laiziArray, dicArray, playedCardGroup);
            if (maxCardGroup != null) {
                retList.Add(maxCardGroup);
            }
            minCardGroup = GetCandidateListMin_33331111(laiziArray, dicArray, playedCardGroup);
            if (maxCardGroup != null && minCardGroup != null && maxCardGroup.GroupLv != minCardGroup.GroupLv) {
                retList.Add(minCardGroup);
            }
            return retList;
        }

        //出最大组合
        private CardGroup GetCandidateListMax_33331111(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup) {
            // With no previous play, -1 lets any level above it pass; otherwise the previous
            // GroupLv must be strictly exceeded.
            int maxCardLv = -1; //需大于这个组lv
            if (playedCardGroup != null) {
                maxCardLv = playedCardGroup.GroupLv;
            }
            CardGroup retCardGroup = null;
            for (int i = 3; i < dicArray.Count - 3; i++) {
                DividedCard cardA = dicArray[i];
                DividedCard cardB = dicArray[i + 1];
                DividedCard cardC = dicArray[i + 2];
                DividedCard cardD = dicArray[i + 3];

                // An entry needs wildcards only for the cards it lacks below three: Count 1 needs
                // 2, Count 3 or 4 needs 0. Example: counts 2,3,4,1 need 1+0+0+2 = 3 wildcards.
                // With four wildcards temWildcard is 1, so the window is accepted and one wildcard
                // is left over.
                int needWildcardA = CommonTools.MathMax(3 - cardA.Count, 0);
                int needWildcardB = CommonTools.MathMax(3 - cardB.Count, 0);
                int needWildcardC = CommonTools.MathMax(3 - cardC.Count, 0);
                int needWildcardD = CommonTools.MathMax(3 - cardD.Count, 0);
                int temWildcard = laiziArray.Count - needWildcardA - needWildcardB - needWildcardC - needWildcardD;
                if (temWildcard >= 0) {

                    // Holds the cards past the third in each of the four entries; in the example
                    // above, the fourth card of the Count-4 entry lands here.
                    List<CardInfo> remainingCardFlag = new List<CardInfo>(); //副牌

                    List<CardInfo> laiziTmpArray = new List<CardInfo>(); //复制一份赖子数组  
                    laiziTmpArray = CopyCardInfoList(laiziArray);
                    List<CardInfo> cardFlagArray = new List<CardInfo>(); //用来出的牌
                    //1 处理第一个牌
                    for (int j = 0; j < cardA.CardList.Count; j++) {
                        if (j > 2) {
                            remainingCardFlag.Add(cardA.CardList[j]);
                        }
                        else {
                            cardFlagArray.Add(cardA.CardList[j]);
                        }
                    }
                    if (needWildcardA > 0) {
                        // Wildcards come off the end of the copy: index Count-k-1 for k =
                        // 0..need-1 picks the last need items, and each is set to this entry's
                        // SortedNum. Count does not change inside this inner loop, so the indices
                        // stay stable. RemoveRange then drops exactly those items, and later
                        // entries draw from what remains.
                        for (int k = 0; k < needWildcardA; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardA.SortedNum);
                            cardFlagArray.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardA, needWildcardA);
                    }
                    //2处理第二个牌
                    for (int j = 0; j < cardB.CardList.Count; j++) {
                        if (j > 2) {
                            remainingCardFlag.Add(cardB.CardList[j]);
                        } else {
                            cardFlagArray.Add(cardB.CardList[j]);
                        }
                    }
                    if (needWildcardB > 0) {
                        for (int k = 0; k < needWildcardB; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardB.SortedNum);
                            cardFlagArray.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardB, needWildcardB);
                    }
                    //3处理第三个牌
                    for (int j = 0; j < cardC.CardList.Count; j++) {
                        if (j > 2) {
                            remainingCardFlag.Add(cardC.CardList[j]);
                        }
                        else {
                            cardFlagArray.Add(cardC.CardList[j]);
                        }
                    }
                    if (needWildcardC > 0) {
                        for (int k = 0; k < needWildcardC; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardC.SortedNum);
                            cardFlagArray.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardC, needWildcardC);
                    }
                    //4处理第四个牌
                    for (int j = 0; j < cardD.CardList.Count; j++) {
                        if (j > 2) {
                            remainingCardFlag.Add(cardD.CardList[j]);
                        }
                        else {
                            cardFlagArray.Add(cardD.CardList[j]);
                        }
                    }
                    if (needWildcardD > 0) {
                        for (int k = 0; k < needWildcardD; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardD.SortedNum);
                            cardFlagArray.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardD, needWildcardD);
                    }

                    // The twelve triple cards (three per entry, real plus wildcard) come first and
                    // are followed by the surplus, so the first twelve cards of the list are
                    // always the run.
                    cardFlagArray.AddRange(remainingCardFlag); //先把应该出的牌放到前面 剩余的放副牌里
                    //副牌 处理赖子 和cardA-D最后用单张一起处理
                    for (int k = 0; k < laiziTmpArray.Count; k++) {
                        laiziTmpArray[k].WildcardNumChange2DestNum(laiziTmpArray[k].SortedNum);
                    }
                    //剩余赖子当成单牌
                    cardFlagArray.AddRange(laiziTmpArray);
                    //剩余牌当成单牌
                    for (int j = 0; j < dicArray.Count; j++) {
                        if (j != i && j != (i + 1) && j != (i + 2) && j != ((i + 3)) && dicArray[j].Count != 0) {
                            cardFlagArray.AddRange(dicArray[j].CardList);
                        }
                    }
                    // The level comes from cardA, the lowest-index entry of the window.
                    int nCardLv = GetCardLvBySortedNum(cardA.SortedNum);
                    if (nCardLv > maxCardLv) {
                        retCardGroup = new CardGroup(cardFlagArray, CardGroupType.AIRCRAFT_SINGLE_CARD, nCardLv);
                    }
                    // This break is unconditional, so later windows are not tried even when this
                    // one was not high enough.
                    break;
                }
            }
            return retCardGroup;
        }


        //出最小组合
        private CardGroup GetCandidateListMin_33331111(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup) {
            int maxCardLv = -1; //需大于这个组lv
            if (playedCardGroup != null) {
                maxCardLv = playedCardGroup.GroupLv;
            }
            CardGroup retCardGroup = null;
            for (int i = dicArray.Count - 1; i > 5; i--) {
                DividedCard cardA = dicArray[i];
                DividedCard cardB = dicArray[i - 1];
                DividedCard cardC = dicArray[i - 2];
                DividedCard cardD = dicArray[i - 3];

                int needWildcardA = CommonTools.MathMax(3 - cardA.Count, 0);
                int needWildcardB = CommonTools.MathMax(3 - cardB.Count, 0);
                int needWildcardC = CommonTools.MathMax(3 - cardC.Count, 0);
                int needWildcardD = CommonTools.MathMax(3 - cardD.Count, 0);
                int temWildcard = laiziArray.Count - needWildcardA - needWildcardB - needWildcardC - needWildcardD;
                if (temWildcard >= 0) {

                    List<CardInfo> remainingCardFlag = new List<CardInfo>(); //副牌
                    List<CardInfo> laiziTmpArray = new List<CardInfo>(); //复制一份赖子数组  
                    laiziTmpArray = CopyCardInfoList(laiziArray);

                    List<CardInfo> cardFlagArray = new List<CardInfo>(); //用来出的牌
                    //1 处理第一个牌
                    for (int j = 0; j < cardA.CardList.Count; j++) {
                        if (j > 2) {
                            remainingCardFlag.Add(cardA.CardList[j]);
                        } else {
                            cardFlagArray.Add(cardA.CardList[j]);
                        }
                    }
                    if (needWildcardA > 0) {
                        for (int k = 0; k < needWildcardA; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardA.SortedNum);
                            cardFlagArray.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardA, needWildcardA);
                    }
                    //2处理第二个牌
                    for (int j = 0; j < cardB.CardList.Count; j++) {
                        if (j > 2) {
                            remainingCardFlag.Add(cardB.CardList[j]);
                        } else {
                            cardFlagArray.Add(cardB.CardList[j]);
                        }
                    }
                    if (needWildcardB > 0) {
                        for (int k = 0; k < needWildcardB; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardB.SortedNum);
                            cardFlagArray.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardB, needWildcardB);
                    }
                    //3处理第三个牌
                    for (int j = 0; j < cardC.CardList.Count; j++) {
                        if (j > 2) {
                            remainingCardFlag.Add(cardC.CardList[j]);
                        } else {
                            cardFlagArray.Add(cardC.CardList[j]);
                        }
                    }
                    if (needWildcardC > 0) {
                        for (int k = 0; k < needWildcardC; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardC.SortedNum);
                            cardFlagArray.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardC, needWildcardC);
                    }
                    //4处理第四个牌
                    for (int j = 0; j < cardD.CardList.Count; j++) {
                        if (j > 2) {
                            remainingCardFlag.Add(cardD.CardList[j]);
                        } else {
                            cardFlagArray.Add(cardD.CardList[j]);
                        }
                    }
                    if (needWildcardD > 0) {
                        for (int k = 0; k < needWildcardD; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardD.SortedNum);
                            cardFlagArray.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardD, needWildcardD);
                    }

                    cardFlagArray.AddRange(remainingCardFlag); //先把应该出的牌放到前面 剩余的放副牌里
                                                               //副牌 处理赖子 和cardA-D最后用单张一起处理
                    for (int k = 0; k < laiziTmpArray.Count; k++) {
                        laiziTmpArray[k].WildcardNumChange2DestNum(laiziTmpArray[k].SortedNum);
                    }
                    //剩余赖子当成单牌
                    cardFlagArray.AddRange(laiziTmpArray);
                    //剩余牌当成单牌
                    for (int j = 0; j < dicArray.Count; j++) {
                        if (j != i && j != (i - 1) && j != (i - 2) && j != (i - 3) && dicArray[j].Count != 0) {
                            cardFlagArray.AddRange(dicArray[j].CardList);
                        }
                    }
                    // The level comes from cardD at i-3, again the lowest-index entry, so both
                    // scans rate a run by the same end.
                    int nCardLv = GetCardLvBySortedNum(cardD.SortedNum);
                    if (nCardLv > maxCardLv) {
                        retCardGroup = new CardGroup(cardFlagArray, CardGroupType.AIRCRAFT_SINGLE_CARD, nCardLv);
                        // Unlike in the forward scan, this break sits inside the level check: a
                        // coverable window that is too low is skipped, and the scan keeps moving
                        // to lower indices.
                        break;
                    }
                }
            }
            return retCardGroup;
        }

    }

}
