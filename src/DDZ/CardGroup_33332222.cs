/*
 * Finds four consecutive entries of dicArray that the wildcards can each make up to three cards,
 * then asks CheckDoubles for pairs from what is left. From these it builds an AIRCRAFT_DOUBLE_CARD
 * group: the twelve triple cards followed by the eight cards CheckDoubles returns.
 * GetCandidateCardGroupList rejects the request when CanPlay fails or Have2Jokers reports true,
 * then runs a forward scan from index 3 and a backward scan from the last index. Each window works
 * on fresh copies of the entry list and the wildcard list, and trims the used cards out of the
 * copy, so the pair search only sees what the triples left behind.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DDZ {
    public class CardGroup_33332222 : CardGroup_Base {
        //获取候选出牌组合
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziArray, List<DividedCard> dividedList, CardGroup playedCardGroup) {
            if (! CanPlay(playedCardGroup, CardGroupType.AIRCRAFT_DOUBLE_CARD)) {
                return null;
            }
            if (Have2Jokers(dividedList)) {
                return null;
            }

            List<CardGroup> retList = new List<CardGroup>();

            CardGroup maxCardGroup = null; //本次出牌手  最大组合
            CardGroup minCardGroup = null; //本次出牌手  最小组合
            maxCardGroup = GetCandidateListMax_33332222(laiziArray, dividedList, playedCardGroup);
            if (maxCardGroup != null) {
                retList.Add(maxCardGroup);
            }
            minCardGroup = GetCandidateListMin_33332222(laiziArray, dividedList, playedCardGroup);
            if (maxCardGroup != null && minCardGroup != null && maxCardGroup.GroupLv != minCardGroup.GroupLv) {
                retList.Add(minCardGroup);
            }
            return retList;
        }

        //出最大组合
        private CardGroup GetCandidateListMax_33332222(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup) {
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

                // Example: counts 1,3,2,5 need 2+0+1+0 = 3 wildcards. With exactly three wildcards
                // temWildcard is 0, so the window is still accepted, but none are left for the
                // pair search.
                int needWildcardA = CommonTools.MathMax(3 - cardA.Count, 0);
                int needWildcardB = CommonTools.MathMax(3 - cardB.Count, 0);
                int needWildcardC = CommonTools.MathMax(3 - cardC.Count, 0);
                int needWildcardD = CommonTools.MathMax(3 - cardD.Count, 0);
                int temWildcard = laiziArray.Count - needWildcardA - needWildcardB - needWildcardC - needWildcardD;
                if (temWildcard >= 0) {
                    //复制一份 防止影响其它组合
                    List<DividedCard> dicArrayTmp = CopyDividedCardList(dicArray);
                    DividedCard cardTmpA = dicArrayTmp[i];
                    DividedCard cardTmpB = dicArrayTmp[i + 1];
                    DividedCard cardTmpC = dicArrayTmp[i + 2];
                    DividedCard cardTmpD = dicArrayTmp[i + 3];
                    List<CardInfo> laiziTmpArray = new List<CardInfo>(); //赖子数组 递减
                    // This takes a copy of the wildcard cards, so WildcardNumChange2DestNum
                    // below leaves laiziArray as it was.
                    laiziTmpArray = CopyCardInfoList(laiziArray);

                    //1 处理第一个牌
                    List<CardInfo> cardFlag = new List<CardInfo>();
                    List<CardInfo> result = new List<CardInfo>();
                    // Collects at most the first three cards of the entry; j <= 2 caps the count,
                    // so an entry with Count 5 gives three cards and one with Count 1 gives one.
                    for (int j = 0; j < cardA.CardList.Count; j++) {
                        if (j <= 2) {
                            result.Add(cardA.CardList[j]);
                        }
                    }
                    // Removes as many leading cards from the copied entry as were taken, leaving
                    // only its cards past the third for CheckDoubles.
                    cardTmpA.CardList.RemoveRange(0, result.Count);
                    cardFlag.AddRange(result);
                    // Wildcards come off the end of laiziTmpArray, are set to this entry's
                    // SortedNum and join the triple. RemoveRange then shortens the list, so the
                    // next entry and the pair search draw only from what is left.
                    if (needWildcardA > 0) {
                        for (int j = 0; j < needWildcardA; j++) {
                            laiziTmpArray[laiziTmpArray.Count - j - 1].WildcardNumChange2DestNum(cardA.SortedNum);
                            cardFlag.Add(laiziTmpArray[laiziTmpArray.Count - j - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardA, needWildcardA);
                    }
                    //2处理第二个牌
                    List<CardInfo> result2 = new List<CardInfo>();
                    for (int j = 0; j < cardB.CardList.Count; j++) {
                        if (j <= 2) {
                            result2.Add(cardB.CardList[j]);
                        }
                    }
                    cardTmpB.CardList.RemoveRange(0, result2.Count);
                    cardFlag.AddRange(result2);
                    if (needWildcardB > 0) {
                        for (int j = 0; j < needWildcardB; j++) {
                            laiziTmpArray[laiziTmpArray.Count - j - 1].WildcardNumChange2DestNum(cardB.SortedNum);
                            cardFlag.Add(laiziTmpArray[laiziTmpArray.Count - j - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardB, needWildcardB);
                    }
                    //3处理第三个牌
                    List<CardInfo> result3 = new List<CardInfo>();
                    for (int j = 0; j < cardC.CardList.Count; j++) {
                        if (j <= 2) {
                            result3.Add(cardC.CardList[j]);
                        }
                    }
                    cardTmpC.CardList.RemoveRange(0, result3.Count);
                    cardFlag.AddRange(result3);
                    if (needWildcardC > 0) {
                        for (int j = 0; j < needWildcardC; j++) {
                            laiziTmpArray[laiziTmpArray.Count - j - 1].WildcardNumChange2DestNum(cardC.SortedNum);
                            cardFlag.Add(laiziTmpArray[laiziTmpArray.Count - j - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardC, needWildcardC);
                    }
                    //4处理第四个牌
                    List<CardInfo> result4 = new List<CardInfo>();
                    for (int j = 0; j < cardD.CardList.Count; j++) {
                        if (j <= 2) {
                            result4.Add(cardD.CardList[j]);
                        }
                    }
                    cardTmpD.CardList.RemoveRange(0, result4.Count);
                    cardFlag.AddRange(result4);
                    if (needWildcardD > 0) {
                        for (int j = 0; j < needWildcardD; j++) {
                            laiziTmpArray[laiziTmpArray.Count - j - 1].WildcardNumChange2DestNum(cardD.SortedNum);
                            cardFlag.Add(laiziTmpArray[laiziTmpArray.Count - j - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardD, needWildcardD);
                    }

                    // The copy now holds the surplus of the four window entries and every other
                    // entry as it was, and laiziTmpArray holds the unspent wildcards. The group is
                    // built only when eight cards come back, two for each of the 4 requested.
                    List<CardInfo> cardDouble = CheckDoubles(dicArrayTmp, 4, laiziTmpArray);
                    if (cardDouble.Count == 8) {
                        cardFlag.AddRange(cardDouble);
                        // The level is taken from cardA, the lowest index in the window, and must
                        // be strictly greater than the previous play's GroupLv, or -1 when there
                        // is none.
                        int nCardLv = GetCardLvBySortedNum(cardA.SortedNum);
                        if (nCardLv > maxCardLv) {
                            retCardGroup = new CardGroup(cardFlag, CardGroupType.AIRCRAFT_DOUBLE_CARD, nCardLv);
                        }
                        // Reached only after a successful pair check, but independent of the level
                        // test.
                        break;
                    }


                }
            }
            return retCardGroup;
        }

        //出最小组合
        private CardGroup GetCandidateListMin_33332222(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup) {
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
                    //复制一份 防止影响其它组合
                    List<DividedCard> dicArrayTmp = CopyDividedCardList(dicArray);
                    DividedCard cardTmpA = dicArrayTmp[i];
                    DividedCard cardTmpB = dicArrayTmp[i - 1];
                    DividedCard cardTmpC = dicArrayTmp[i - 2];
                    DividedCard cardTmpD = dicArrayTmp[i - 3];
                    List<CardInfo> laiziTmpArray = new List<CardInfo>(); //赖子数组 递减
                    laiziTmpArray = CopyCardInfoList(laiziArray);
                    //1 处理第一个牌
                    List<CardInfo> cardFlag = new List<CardInfo>();
                    List<CardInfo> result = new List<CardInfo>();
                    for (int j = 0; j < cardA.CardList.Count; j++) {
                        if (j <= 2) {
                            result.Add(cardA.CardList[j]);
                        }
                    }
                    cardTmpA.CardList.RemoveRange(0, result.Count);
                    cardFlag.AddRange(result);
                    if (needWildcardA > 0) {
                        for (int j = 0; j < needWildcardA; j++) {
                            laiziTmpArray[laiziTmpArray.Count - j - 1].WildcardNumChange2DestNum(cardA.SortedNum);
                            cardFlag.Add(laiziTmpArray[laiziTmpArray.Count - j - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardA, needWildcardA);
                    }
                    //2处理第二个牌
                    List<CardInfo> result2 = new List<CardInfo>();
                    for (int j = 0; j < cardB.CardList.Count; j++) {
                        if (j <= 2) {
                            result2.Add(cardB.CardList[j]);
                        }
                    }
                    cardTmpB.CardList.RemoveRange(0, result2.Count);
                    cardFlag.AddRange(result2);
                    if (needWildcardB > 0) {
                        for (int j = 0; j < needWildcardB; j++) {
                            laiziTmpArray[laiziTmpArray.Count - j - 1].WildcardNumChange2DestNum(cardB.SortedNum);
                            cardFlag.Add(laiziTmpArray[laiziTmpArray.Count - j - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardB, needWildcardB);
                    }
                    //3处理第三个牌
                    List<CardInfo> result3 = new List<CardInfo>();
                    for (int j = 0; j < cardC.CardList.Count; j++) {
                        if (j <= 2) {
                            result3.Add(cardC.CardList[j]);
                        }
                    }
                    cardTmpC.CardList.RemoveRange(0, result3.Count);
                    cardFlag.AddRange(result3);
                    if (needWildcardC > 0) {
                        for (int j = 0; j < needWildcardC; j++) {
                            laiziTmpArray[laiziTmpArray.Count - j - 1].WildcardNumChange2DestNum(cardC.SortedNum);
                            cardFlag.Add(laiziTmpArray[laiziTmpArray.Count - j - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardC, needWildcardC);
                    }
                    //4处理第四个牌
                    List<CardInfo> result4 = new List<CardInfo>();
                    for (int j = 0; j < cardD.CardList.Count; j++) {
                        if (j <= 2) {
                            result4.Add(cardD.CardList[j]);
                        }
                    }
                    cardTmpD.CardList.RemoveRange(0, result4.Count);
                    cardFlag.AddRange(result4);
                    if (needWildcardD > 0) {
                        for (int j = 0; j < needWildcardD; j++) {
                            laiziTmpArray[laiziTmpArray.Count - j - 1].WildcardNumChange2DestNum(cardD.SortedNum);
                            cardFlag.Add(laiziTmpArray[laiziTmpArray.Count - j - 1]);
                        }
                        laiziTmpArray.RemoveRange(laiziTmpArray.Count - needWildcardD, needWildcardD);
                    }
                    //从小到大判断
                    dicArrayTmp.Reverse();
                    List<CardInfo> cardDouble = CheckDoubles(dicArrayTmp, 4, laiziTmpArray);
                    if (cardDouble.Count == 8) {
                        cardFlag.AddRange(cardDouble);
                        // The level comes from cardD at i-3, the lowest index of the window,
                        // matching the forward scan's use of its lowest entry.
                        int nCardLv = GetCardLvBySortedNum(cardD.SortedNum);
                        if (nCardLv > maxCardLv) {
                            retCardGroup = new CardGroup(cardFlag, CardGroupType.AIRCRAFT_DOUBLE_CARD, nCardLv);
                            break;
                        }
                    }
                }
            }
            return retCardGroup;
        }
    }
}
