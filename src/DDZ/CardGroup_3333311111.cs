/*
 * Searches for five consecutive entries of dicArray that the wildcards can each make up to three
 * cards, and builds an AIRCRAFT_SINGLE_CARD group from such a run. The group holds the fifteen
 * triple cards first and every remaining card of the hand after them. GetCandidateCardGroupList
 * runs a forward scan from index 3 upward and a backward scan from the last index down, and
 * returns at most two groups. Both scans stop at the first window the wildcards can cover, whether
 * or not its level beats the previous play. Wildcards are consumed from the end of a copied list
 * and given their target value through WildcardNumChange2DestNum.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DDZ {
    public class CardGroup_3333311111 : CardGroup_Base {
        //获取候选出牌组合
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup) {
            if (! CanPlay(playedCardGroup, CardGroupType.AIRCRAFT_SINGLE_CARD)) {
                return null;
            }

            List<CardGroup> retList = new List<CardGroup>();

            CardGroup maxCardGroup = null; //本次出牌手  最大组合
            CardGroup minCardGroup = null; //本次出牌手  最小组合
            maxCardGroup = GetCandidateListMax_3333311111(laiziArray, dicArray, playedCardGroup);
            if (maxCardGroup != null) {
                retList.Add(maxCardGroup);
            }
            minCardGroup = GetCandidateListMin_3333311111(laiziArray, dicArray, playedCardGroup);
            if (maxCardGroup != null && minCardGroup != null && maxCardGroup.GroupLv != minCardGroup.GroupLv) {
                retList.Add(minCardGroup);
            }
            return retList;
        }

        //出最大组合
        private CardGroup GetCandidateListMax_3333311111(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup) {
            // With no previous play, any level above -1 passes; otherwise the previous GroupLv
            // must be strictly exceeded.
            int maxCardLv = -1; //需大于这个组lv
            if (playedCardGroup != null) {
                maxCardLv = playedCardGroup.GroupLv;
            }
            CardGroup retCardGroup = null;
            for (int i = 3; i < dicArray.Count - 4; i++) {

                DividedCard cardA = dicArray[i];
                DividedCard cardB = dicArray[i + 1];
                DividedCard cardC = dicArray[i + 2];
                DividedCard cardD = dicArray[i + 3];
                DividedCard cardE = dicArray[i + 4];

                // Example: counts 3,2,0,3,4 need 0+1+3+0+0 = 4 wildcards. With five wildcards
                // temWildcard is 1. The Count-0 entry is then made entirely of three wildcards,
                // and the fourth card of the last entry becomes surplus.
                int needWildcardA = CommonTools.MathMax(3 - cardA.Count, 0);
                int needWildcardB = CommonTools.MathMax(3 - cardB.Count, 0);
                int needWildcardC = CommonTools.MathMax(3 - cardC.Count, 0);
                int needWildcardD = CommonTools.MathMax(3 - cardD.Count, 0);
                int needWildcardE = CommonTools.MathMax(3 - cardE.Count, 0);
                int temWildcard = laiziArray.Count - needWildcardA - needWildcardB - needWildcardC - needWildcardD - needWildcardE;

                // Created afresh for each window. It collects the cards past the third of the five
                // entries and is placed right after the fifteen triple cards.
                List<CardInfo> tempCardList = new List<CardInfo>(); //副牌
                if (temWildcard >= 0) {
                    List<CardInfo> laiziTmpArray = new List<CardInfo>(); //赖子数组 递减
                    laiziTmpArray = CopyCardInfoList(laiziArray);

                    List<CardInfo> cardFinal = new List<CardInfo>(); //用来出的牌
                    //1 处理第一个牌
                    for (int j = 0; j < cardA.CardList.Count; j++) {
                        if (j > 2) { //副牌
                            tempCardList.Add(cardA.CardList[j]);
                        }
                        else {
                            cardFinal.Add(cardA.CardList[j]);
                        }
                    }
                    if (needWildcardA > 0) {
                        // Index Count-k-1 walks the last needWildcardA items without changing
                        // Count, and RemoveRange then removes those same items. Each later entry
                        // therefore draws from a shorter list, and the total drawn equals the sum
                        // checked in temWildcard.
                        for (int k = 0; k < needWildcardA; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardA.SortedNum);
                            cardFinal.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardA, needWildcardA);
                    }

                    //2处理第二个牌
                    for (int j = 0; j < cardB.CardList.Count; j++) {
                        if (j > 2) { //副牌
                            tempCardList.Add(cardB.CardList[j]);
                        }
                        else {
                            cardFinal.Add(cardB.CardList[j]);
                        }
                    }
                    if (needWildcardB > 0) {
                        for (int k = 0; k < needWildcardB; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardB.SortedNum);
                            cardFinal.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardB, needWildcardB);
                    }

                    //3处理第三个牌
                    for (int j = 0; j < cardC.CardList.Count; j++) {
                        if (j > 2) { //副牌
                            tempCardList.Add(cardC.CardList[j]);
                        }
                        else {
                            cardFinal.Add(cardC.CardList[j]);
                        }
                    }
                    if (needWildcardC > 0) {
                        for (int k = 0; k < needWildcardC; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardC.SortedNum);
                            cardFinal.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardC, needWildcardC);
                    }

                    //4处理第四个牌
                    for (int j = 0; j < cardD.CardList.Count; j++) {
                        if (j > 2) { //副牌
                            tempCardList.Add(cardD.CardList[j]);
                        }
                        else {
                            cardFinal.Add(cardD.CardList[j]);
                        }
                    }
                    if (needWildcardD > 0) {
                        for (int k = 0; k < needWildcardD; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardD.SortedNum);
                            cardFinal.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardD, needWildcardD);
                    }

                    //5处理第五个牌
                    for (int j = 0; j < cardE.CardList.Count; j++) {
                        if (j > 2) { //副牌
                            tempCardList.Add(cardE.CardList[j]);
                        }
                        else {
                            cardFinal.Add(cardE.CardList[j]);
                        }
                    }
                    if (needWildcardE > 0) {
                        for (int k = 0; k < needWildcardE; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardE.SortedNum);
                            cardFinal.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardE, needWildcardE);
                    }
                    //----------副牌 处理赖子 和cardA-E最后用单张一起处理-------------
                    cardFinal.AddRange(tempCardList); //先把应该出的牌放到前面
                    // Unused wildcards are set to their own SortedNum before being appended as
                    // singles.
                    for (int k = 0; k < laiziTmpArray.Count; k++) {
                        laiziTmpArray[k].WildcardNumChange2DestNum(laiziTmpArray[k].SortedNum);
                    }
                    //剩余赖子当成单牌
                    cardFinal.AddRange(laiziTmpArray);
                    //剩余牌当成单牌
                    for (int j = 0; j < dicArray.Count; j++) {
                        if (j != i && j != (i + 1) && j != (i + 2) && j != (i + 3) && j != (i + 4)) {
                            cardFinal.AddRange(dicArray[j].CardList);
                        }
                    }
                    // The level comes from cardA, the window's lowest index.
                    int nCardLv = GetCardLvBySortedNum(cardA.SortedNum);
                    if (nCardLv > maxCardLv) {
                        retCardGroup = new CardGroup(cardFinal, CardGroupType.AIRCRAFT_SINGLE_CARD, nCardLv);
                    }
                    // Ends the scan after the first coverable window even if the level test
                    // failed, so a null return can mean that window was too low rather than that
                    // no run exists.
                    break; //可以return
                }
            }
            return retCardGroup;
        }

        //出最小组合
        private CardGroup GetCandidateListMin_3333311111(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup) {
            int maxCardLv = -1; //需大于这个组lv
            if (playedCardGroup != null) {
                maxCardLv = playedCardGroup.GroupLv;
            }
            // The wildcard copy is made once, outside the loop, and temWildcard is measured
            // against it. Since the loop breaks after the first window it can cover, only that
            // window ever draws from it, and every window checked before it sees the full count.
            List<CardInfo> laiziTmpArray = new List<CardInfo>(); //赖子数组 递减
            laiziTmpArray = CopyCardInfoList(laiziArray);
            CardGroup retCardGroup = null;
            for (int i = dicArray.Count - 1; i > 6; i--) {

                DividedCard cardA = dicArray[i];
                DividedCard cardB = dicArray[i - 1];
                DividedCard cardC = dicArray[i - 2];
                DividedCard cardD = dicArray[i - 3];
                DividedCard cardE = dicArray[i - 4];

                int needWildcardA = CommonTools.MathMax(3 - cardA.Count, 0);
                int needWildcardB = CommonTools.MathMax(3 - cardB.Count, 0);
                int needWildcardC = CommonTools.MathMax(3 - cardC.Count, 0);
                int needWildcardD = CommonTools.MathMax(3 - cardD.Count, 0);
                int needWildcardE = CommonTools.MathMax(3 - cardE.Count, 0);
                int temWildcard = laiziTmpArray.Count - needWildcardA - needWildcardB - needWildcardC - needWildcardD - needWildcardE;

                List<CardInfo> tempCardList = new List<CardInfo>(); //副牌
                if (temWildcard >= 0) {

                    List<CardInfo> cardFlagArray = new List<CardInfo>(); //用来出的牌
                                                                         //1 处理第一个牌
                    for (int j = 0; j < cardA.CardList.Count; j++) {
                        if (j > 2) { //副牌
                            tempCardList.Add(cardA.CardList[j]);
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
                        if (j > 2) { //副牌
                            tempCardList.Add(cardB.CardList[j]);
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
                        if (j > 2) { //副牌
                            tempCardList.Add(cardC.CardList[j]);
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
                        if (j > 2) { //副牌
                            tempCardList.Add(cardD.CardList[j]);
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

                    //5处理第五个牌
                    for (int j = 0; j < cardE.CardList.Count; j++) {
                        if (j > 2) { //副牌
                            tempCardList.Add(cardE.CardList[j]);
                        } else {
                            cardFlagArray.Add(cardE.CardList[j]);
                        }
                    }
                    if (needWildcardE > 0) {
                        for (int k = 0; k < needWildcardE; k++) {
                            laiziTmpArray[laiziTmpArray.Count - k - 1].WildcardNumChange2DestNum(cardE.SortedNum);
                            cardFlagArray.Add(laiziTmpArray[laiziTmpArray.Count - k - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardE, needWildcardE);
                    }
                    //----------副牌 处理赖子 和cardA-E最后用单张一起处理-------------
                    cardFlagArray.AddRange(tempCardList); //先把应该出的牌放到前面
                    for (int k = 0; k < laiziTmpArray.Count; k++) {
                        laiziTmpArray[k].WildcardNumChange2DestNum(laiziTmpArray[k].SortedNum);
                    }
                    //剩余赖子当成单牌
                    cardFlagArray.AddRange(laiziTmpArray);
                    //剩余牌当成单牌
                    for (int j = 0; j < dicArray.Count; j++) {
                        // Excludes exactly the five window indices i-4..i, so the other entries,
                        // including those above i, follow as singles.
                        if (j != i && j != (i - 1) && j != (i - 2) && j != (i - 3) && j != (i - 4)) {
                            cardFlagArray.AddRange(dicArray[j].CardList);
                        }
                    }
                    // The level comes from cardE at i-4, the lowest index of the window.
                    int nCardLv = GetCardLvBySortedNum(cardE.SortedNum);
                    if (nCardLv > maxCardLv) {
                        retCardGroup = new CardGroup(cardFlagArray, CardGroupType.AIRCRAFT_SINGLE_CARD, nCardLv);
                    }
                    // Unconditional, as in the forward scan: lower windows are not tried after a
                    // coverable one fails the level test.
                    break; //可以return
                }
            }
            return retCardGroup;
        }

    }
}
