/*
 * Builds candidate three-with-one-pair plays from wildcards (laiziList) and natural cards grouped
 * by SortedNum (dividedList). GetCandidateCardGroupList rejects plays that CanPlay refuses or that
 * have three or more natural groups. It then runs each TryGetValid32 helper listed for the
 * wildcard count, from zero to five. The helpers decide which rank forms the triple and which
 * forms the pair, and set wildcards through WildcardNumChange2DestNum on lists from
 * CopyCardInfoGoList. Single-group results go through AddGroup2List and multi-group results
 * through AddGroupList2List, and a null result adds nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Relies on CardGroupGo_Base for lookups, level comparison, wildcard list copying and adding
    /// results to the candidate list.
    /// </summary>
    public class CardGroupGo_32 : CardGroupGo_Base
    {

        #region 牌组候选列表
        /// <summary>
        /// 获取三带二牌组候选列表
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Returns null rather than an empty list when this type cannot follow playedCardGroup,
            // so callers must handle both null and an empty result.
            if (!this.CanPlay(playedCardGroup, CardGroupTypeGo.THREE_WITH_ONE_PAIR))
            {
                return null;
            }

            // A triple with a pair spans at most two natural ranks, so three or more natural
            // groups are rejected up front.
            if (dividedList.Count >= 3)
            {
                return null;
            }

            List<CardGroupGo> ret = new List<CardGroupGo>();
            // Counts above five match no case and leave the list empty. Several helpers can
            // succeed for one hand, so the list may hold alternatives at different levels.
            switch (laiziList.Count)
            {
                case 0://无赖子
                    // With no wildcards, only a natural triple plus a natural pair qualifies.
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount0(dividedList, playedCardGroup));
                    break;
                case 1://1赖子
                    // 1a returns a list, because two natural pairs allow either pair to become the
                    // triple. 1b covers a natural triple plus a natural single.
                    AddGroupList2List(ref ret, TryGetValid32_WildcardCount1a(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount1b(laiziList, dividedList, playedCardGroup));
                    break;
                case 2://2赖子
                    // With two wildcards, 2a turns a pair into the triple and pairs the single, 2b
                    // turns the single into the triple and keeps the natural pair, and 2c uses
                    // both wildcards as the pair for a natural triple.
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount2a(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount2b(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount2c(laiziList, dividedList, playedCardGroup));
                    break;
                case 3://3赖子
                    // With three wildcards, 3a and 3b need two natural groups, while Biggest and
                    // Smallest need one. Each helper checks its own shape and returns null
                    // otherwise.
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount3a(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount3b(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid32_Biggest(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid32_Smallest(laiziList, dividedList, playedCardGroup));
                    break;
                case 4://4赖子
                    // With four wildcards, only the SortedNum 13 play and the lowest play that
                    // beats playedCardGroup are tried.
                    AddGroup2List(ref ret, TryGetValid32_Biggest(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid32_Smallest(laiziList, dividedList, playedCardGroup));
                    break;
                case 5://5赖子
                    // With five wildcards and no natural cards, TryGetValid5_TotalWild returns a
                    // list and may return null.
                    AddGroupList2List(ref ret, TryGetValid5_TotalWild(laiziList, dividedList, playedCardGroup));
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 三带二:无赖子
        /// </summary>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo TryGetValid32_WildcardCount0(List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Requires a natural triple and exactly one remaining group of two cards. For example,
            // [10,10,10] and [4,4] give 10,10,10,4,4 at the level of 10.
            DividedCardGo dividedCard_ofCount3 = FindDividedCardByCount(dividedList, 3, out List<DividedCardGo> remain_dividedCards);
            if (null != dividedCard_ofCount3 && 1 == remain_dividedCards.Count && 2 == remain_dividedCards[0].Count)
            {
                int groupLv = GetCardLvBySortedNum(dividedCard_ofCount3.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }

                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();
                cardGroupCardList.AddRange(dividedCard_ofCount3.CardList);
                cardGroupCardList.AddRange(remain_dividedCards[0].CardList);

                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, groupLv);
            }

            return null;
        }

        /// <summary>
        /// 三带二:1赖子A
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private List<CardGroupGo> TryGetValid32_WildcardCount1a(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Finds one natural pair, then searches the remaining groups for a second. For
            // example, the pairs could be [3,3] and [9,9] with one wildcard.
            DividedCardGo dividedCard_ofCount2_a = FindDividedCardByCount(dividedList, 2, out List<DividedCardGo> tempDividedCards);
            if (null != dividedCard_ofCount2_a)
            {
                DividedCardGo dividedCard_ofCount2_b = FindDividedCardByCount(tempDividedCards, 2, out List<DividedCardGo> remainDividedCards);
                // Without a second pair this shape cannot form a triple plus pair, so nothing is
                // returned.
                if (null == dividedCard_ofCount2_b)
                {
                    return null;
                }

                // Both uses of the wildcard are tried. Part a gives 3,3,3 plus 9,9 at the level of
                // 3, and part b gives 9,9,9 plus 3,3 at the level of 9. Each is kept only if it
                // beats playedCardGroup.
                List<CardGroupGo> cardGroupCandidateList = new List<CardGroupGo>();
                // ----- part a -----
                {
                    int groupLv = GetCardLvBySortedNum(dividedCard_ofCount2_a.SortedNum);
                    if (IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                    {
                        List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();

                        List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
                        // In part a, the wildcard takes pair a's SortedNum to make the triple.
                        new_laiziList[0].WildcardNumChange2DestNum(dividedCard_ofCount2_a.SortedNum);
                        cardGroupCardList.AddRange(new_laiziList);

                        cardGroupCardList.AddRange(dividedCard_ofCount2_a.CardList);

                        cardGroupCardList.AddRange(dividedCard_ofCount2_b.CardList);

                        cardGroupCandidateList.Add(new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, groupLv));
                    }
                }

                // ----- part b -----
                {
                    int groupLv = GetCardLvBySortedNum(dividedCard_ofCount2_b.SortedNum);
                    if (IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                    {
                        List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();

                        // Part b calls CopyCardInfoGoList on laiziList again, so its wildcard is
                        // set on a new list rather than the one already added in part a.
                        List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
                        new_laiziList[0].WildcardNumChange2DestNum(dividedCard_ofCount2_b.SortedNum);
                        cardGroupCardList.AddRange(new_laiziList);

                        cardGroupCardList.AddRange(dividedCard_ofCount2_a.CardList);

                        cardGroupCardList.AddRange(dividedCard_ofCount2_b.CardList);

                        cardGroupCandidateList.Add(new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, groupLv));
                    }
                }

                // When neither part beats the played group, null is returned instead of an empty
                // list.
                if (cardGroupCandidateList.Count > 0)
                {
                    return cardGroupCandidateList;
                }
            }

            return null;
        }

        /// <summary>
        /// 三带二:1赖子B
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo TryGetValid32_WildcardCount1b(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // A natural triple plus a natural single. The wildcard takes the single's SortedNum to
            // form the pair, so [6,6,6] and [2] give 6,6,6,2(wild),2.
            DividedCardGo dividedCard_ofCount3 = FindDividedCardByCount(dividedList, 3, out List<DividedCardGo> remain_dividedCards);
            if (null != dividedCard_ofCount3)
            {
                // The level comes only from the natural triple.
                int groupLv = GetCardLvBySortedNum(dividedCard_ofCount3.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }

                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();

                List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
                new_laiziList[0].WildcardNumChange2DestNum(remain_dividedCards[0].SortedNum);
                cardGroupCardList.AddRange(dividedCard_ofCount3.CardList);
                cardGroupCardList.AddRange(new_laiziList);

                cardGroupCardList.AddRange(remain_dividedCards[0].CardList);

                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, groupLv);
            }

            return null;
        }

        /// <summary>
        /// 三带二:2赖子A
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo TryGetValid32_WildcardCount2a(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // A natural pair plus a natural single. The first wildcard completes the triple and
            // the second matches the single, so [8,8] and [5] give 8,8,8(wild),5(wild),5 at the
            // level of 8.
            DividedCardGo dividedCard_ofCount2 = FindDividedCardByCount(dividedList, 2, out List<DividedCardGo> remain_dividedCards);
            if (null != dividedCard_ofCount2)
            {
                int groupLv = GetCardLvBySortedNum(dividedCard_ofCount2.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }

                // remain_dividedCards[0] is the single that the second wildcard pairs with.
                DividedCardGo dividedCardGo = remain_dividedCards[0];
                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();
                cardGroupCardList.AddRange(dividedCard_ofCount2.CardList);

                List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
                new_laiziList[0].WildcardNumChange2DestNum(dividedCard_ofCount2.SortedNum);
                new_laiziList[1].WildcardNumChange2DestNum(dividedCardGo.SortedNum);
                cardGroupCardList.AddRange(new_laiziList);

                cardGroupCardList.AddRange(dividedCardGo.CardList);

                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, groupLv);
            }

            return null;
        }

        /// <summary>
        /// 三带二:2赖子B
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo TryGetValid32_WildcardCount2b(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Same input shape as 2a, but the single is raised to the triple with both wildcards
            // and the natural pair is the kicker. For example, [8,8] and [5] give 5,5,5 plus 8,8
            // at the level of 5.
            DividedCardGo dividedCard_ofCount2 = FindDividedCardByCount(dividedList, 2, out List<DividedCardGo> remain_dividedCards);
            if (null != dividedCard_ofCount2)
            {
                DividedCardGo dividedCardGo = remain_dividedCards[0];
                // The level comes from the single's SortedNum, because that rank becomes the
                // triple.
                int groupLv = GetCardLvBySortedNum(dividedCardGo.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }

                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();
                cardGroupCardList.AddRange(dividedCard_ofCount2.CardList);

                List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
                new_laiziList[0].WildcardNumChange2DestNum(dividedCardGo.SortedNum);
                new_laiziList[1].WildcardNumChange2DestNum(dividedCardGo.SortedNum);
                cardGroupCardList.AddRange(new_laiziList);

                cardGroupCardList.AddRange(dividedCardGo.CardList);

                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, groupLv);
            }

            return null;
        }

        /// <summary>
        /// 三带二:2赖子C
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo TryGetValid32_WildcardCount2c(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Two wildcards with a natural triple: the wildcards form the kicker pair and are both
            // set to rank 13, or to rank 1 when the triple is rank 13. The level still comes from
            // the natural triple.
            DividedCardGo dividedCard_ofCount3 = FindDividedCardByCount(dividedList, 3, out List<DividedCardGo> remain_dividedCards);
            if (null != dividedCard_ofCount3)
            {
                int groupLv = GetCardLvBySortedNum(dividedCard_ofCount3.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }

                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();

                List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
                int pairSortNum = dividedCard_ofCount3.SortedNum == 13 ? 1 : 13;
                new_laiziList[0].WildcardNumChange2DestNum(pairSortNum);
                new_laiziList[1].WildcardNumChange2DestNum(pairSortNum);
                cardGroupCardList.AddRange(new_laiziList);

                // The wildcards are placed before the natural triple in the card list.
                cardGroupCardList.AddRange(dividedCard_ofCount3.CardList);

                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, groupLv);
            }

            return null;
        }

        /// <summary>
        /// 三带二:3赖子A
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo TryGetValid32_WildcardCount3a(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Exactly two natural groups are needed, one to head the triple and one to anchor the
            // pair. With a single group, the Biggest and Smallest helpers handle the hand instead.
            if (dividedList.Count != 2)
            {
                return null;
            }

            DividedCardGo dividedCardGo_A = dividedList[0];
            DividedCardGo dividedCardGo_B = dividedList[1];

            // 3a raises dividedList[0] to the triple. For example, naturals 4 and 11 give 4,4,4
            // plus 11,11 at the level of 4.
            int groupLv = GetCardLvBySortedNum(dividedCardGo_A.SortedNum);
            if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
            {
                return null;
            }

            List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();
            cardGroupCardList.AddRange(dividedCardGo_A.CardList);

            List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
            // Two wildcards join A for the triple and the third matches B for the pair.
            new_laiziList[0].WildcardNumChange2DestNum(dividedCardGo_A.SortedNum);
            new_laiziList[1].WildcardNumChange2DestNum(dividedCardGo_A.SortedNum);
            new_laiziList[2].WildcardNumChange2DestNum(dividedCardGo_B.SortedNum);
            cardGroupCardList.AddRange(new_laiziList);

            cardGroupCardList.AddRange(dividedCardGo_B.CardList);

            return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, groupLv);
        }

        /// <summary>
        /// 三带二:3赖子B
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo TryGetValid32_WildcardCount3b(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            if (dividedList.Count != 2)
            {
                return null;
            }

            DividedCardGo dividedCardGo_A = dividedList[0];
            DividedCardGo dividedCardGo_B = dividedList[1];

            // 3b is the mirror of 3a, with dividedList[1] heading the triple. Naturals 4 and 11
            // give 11,11,11 plus 4,4 at the level of 11.
            int groupLv = GetCardLvBySortedNum(dividedCardGo_B.SortedNum);
            if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
            {
                return null;
            }

            List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();
            // A's cards are still listed first, even though B forms the triple here.
            cardGroupCardList.AddRange(dividedCardGo_A.CardList);

            List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
            new_laiziList[0].WildcardNumChange2DestNum(dividedCardGo_B.SortedNum);
            new_laiziList[1].WildcardNumChange2DestNum(dividedCardGo_B.SortedNum);
            new_laiziList[2].WildcardNumChange2DestNum(dividedCardGo_A.SortedNum);
            cardGroupCardList.AddRange(new_laiziList);

            cardGroupCardList.AddRange(dividedCardGo_B.CardList);

            return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, groupLv);
        }

        /// <summary>
        /// 三带二:5赖子
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private List<CardGroupGo> TryGetValid5_TotalWild(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<CardGroupGo> cardGroupCandidateList = new List<CardGroupGo>();

            List<CardInfoGo> copiedLaiziList = new List<CardInfoGo>();
            // Records the first wildcard's SortedNum and then at most one different SortedNum,
            // stopping at the first difference found.
            List<int> sortedNumInLaiziList = new List<int>();
            sortedNumInLaiziList.Add(laiziList[0].SortedNum);
            for (int i = 0; i < laiziList.Count; i++)
            {
                if (laiziList[i].SortedNum != sortedNumInLaiziList[0])
                {
                    sortedNumInLaiziList.Add(laiziList[i].SortedNum);
                    break;
                }
            }

            // A group is built only when the five wildcards do not all share one SortedNum.
            // Otherwise the method returns null.
            if (sortedNumInLaiziList.Count > 1)
            {
                copiedLaiziList = CopyCardInfoGoList(laiziList);
                // Sorting the copy ascending by SortedNum decides which three wildcards form the
                // triple and which two form the pair.
                copiedLaiziList.Sort((a, b) =>
                {
                    return a.SortedNum - b.SortedNum;
                });

                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();

                // The all-wildcard play always uses the level of SortedNum 13 and is dropped if
                // IsBiggerThanPlayedCards rejects it.
                int groupLv = GetCardLvBySortedNum(13);
                if (IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    // The three lowest-sorted wildcards become 13 for the triple.
                    copiedLaiziList[0].WildcardNumChange2DestNum(13);
                    copiedLaiziList[1].WildcardNumChange2DestNum(13);
                    copiedLaiziList[2].WildcardNumChange2DestNum(13);

                    // The two highest-sorted wildcards become 1 for the pair.
                    copiedLaiziList[3].WildcardNumChange2DestNum(1);
                    copiedLaiziList[4].WildcardNumChange2DestNum(1);
                    cardGroupCardList.AddRange(copiedLaiziList);

                    cardGroupCandidateList.Add(new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, groupLv));
                }
            }

            // Returns null instead of an empty list when no group was built.
            if (cardGroupCandidateList.Count > 0)
            {
                return cardGroupCandidateList;
            }

            return null;
        }

        /// <summary>
        /// 三带二:>=3赖子
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo TryGetValid32_Biggest(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // The level is fixed at that of SortedNum 13 and checked before the hand's shape, so
            // an unbeatable played group ends the attempt at once.
            int groupLv = GetCardLvBySortedNum(13);
            if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
            {
                return null;
            }

            // Three wildcards with exactly one natural group.
            if (3 == laiziList.Count && 1 == dividedList.Count)
            {
                List<CardInfoGo> copiedLaiziList = CopyCardInfoGoList(laiziList);
                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();

                DividedCardGo dividedCard = dividedList[0];
                if (dividedCard.SortedNum == 13)
                {
                    // When the natural group is already 13, only the first wildcard is set to 13.
                    // The rest take copiedLaiziList[0].SortedNum as read after that change.
                    int tempCount = 1;
                    for (int i = 0; i < tempCount; i++)
                    {
                        copiedLaiziList[i].WildcardNumChange2DestNum(13);
                    }

                    for (int i = tempCount; i < copiedLaiziList.Count; i++)
                    {
                        copiedLaiziList[i].WildcardNumChange2DestNum((copiedLaiziList[0]).SortedNum);
                    }
                }
                else
                {
                    // Otherwise all three wildcards become 13 and the natural group is the pair.
                    // For example, a natural 6,6 gives 13,13,13,6,6.
                    for (int i = 0; i < copiedLaiziList.Count; i++)
                    {
                        copiedLaiziList[i].WildcardNumChange2DestNum(13);
                    }
                }

                cardGroupCardList.AddRange(copiedLaiziList);
                cardGroupCardList.AddRange(dividedCard.CardList);

                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, groupLv);
            }
            else if (4 == laiziList.Count && 1 == dividedList.Count)
            {
                List<CardInfoGo> copiedLaiziList = CopyCardInfoGoList(laiziList);
                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();

                DividedCardGo dividedCard = dividedList[0];
                if (dividedCard.SortedNum == 13)
                {
                    // When the natural card is 13, two wildcards join it for the triple. The other
                    // two take copiedLaiziList[0].SortedNum as read after it was set to 13.
                    int tempCount = 2;
                    for (int i = 0; i < tempCount; i++)
                    {
                        copiedLaiziList[i].WildcardNumChange2DestNum(13);
                    }

                    for (int i = tempCount; i < copiedLaiziList.Count; i++)
                    {
                        copiedLaiziList[i].WildcardNumChange2DestNum((copiedLaiziList[0]).SortedNum);
                    }
                }
                else
                {
                    // Otherwise three wildcards make the 13 triple, and the last one (index
                    // laiziList.Count - 1, which is 3) matches the natural card for the pair. For
                    // example, a natural 7 gives 13,13,13,7(wild),7.
                    for (int i = 0; i < 3; i++)
                    {
                        copiedLaiziList[i].WildcardNumChange2DestNum(13);
                    }

                    copiedLaiziList[(laiziList.Count - 1)].WildcardNumChange2DestNum(dividedCard.SortedNum);
                }

                cardGroupCardList.AddRange(copiedLaiziList);
                cardGroupCardList.AddRange(dividedCard.CardList);
                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, groupLv);
            }

            return null;
        }

        /// <summary>
        /// 三带二:>=3赖子
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo TryGetValid32_Smallest(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // The target starts at 1 when nothing was played. Otherwise it is the SortedNum one
            // level above playedCardGroup.GroupLv.
            int srcSmallestSortNum = 1;
            if (playedCardGroup != null)
            {
                int groupLv_biggest = GetCardLvBySortedNum(13);
                // No higher target exists when the played group is already at the level of
                // SortedNum 13.
                if (playedCardGroup.GroupLv == groupLv_biggest)
                {
                    return null;
                }

                srcSmallestSortNum = GetSortedNumByCardLv(playedCardGroup.GroupLv + 1);
                // A target of 13 is not built here, since TryGetValid32_Biggest offers the 13 play
                // for the same hand.
                if (srcSmallestSortNum == 13)
                {
                    return null;
                }
            }

            // There is no IsBiggerThanPlayedCards call on this path, because the target was
            // derived to sit one level above the played group.
            if (3 == laiziList.Count && 1 == dividedList.Count)
            {
                List<CardInfoGo> copiedLaiziList = CopyCardInfoGoList(laiziList);
                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();

                {
                    DividedCardGo dividedCard = dividedList[0];
                    if (dividedCard.SortedNum == srcSmallestSortNum)
                    {
                        // When the natural group already has the target SortedNum, only the first
                        // wildcard is set to it. The rest take copiedLaiziList[0].SortedNum as
                        // read after that change.
                        int tempCount = 1;
                        for (int i = 0; i < tempCount; i++)
                        {
                            copiedLaiziList[i].WildcardNumChange2DestNum(srcSmallestSortNum);
                        }

                        for (int i = tempCount; i < copiedLaiziList.Count; i++)
                        {
                            copiedLaiziList[i].WildcardNumChange2DestNum((copiedLaiziList[0]).SortedNum);
                        }
                    }
                    else
                    {
                        // Otherwise all three wildcards take the target. For example, target 5
                        // with a natural 9,9 gives 5,5,5,9,9.
                        for (int i = 0; i < copiedLaiziList.Count; i++)
                        {
                            copiedLaiziList[i].WildcardNumChange2DestNum(srcSmallestSortNum);
                        }
                    }

                    cardGroupCardList.AddRange(copiedLaiziList);
                    cardGroupCardList.AddRange(dividedCard.CardList);
                    // The level comes from the target SortedNum, not from the natural cards.
                    return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, GetCardLvBySortedNum(srcSmallestSortNum));
                }
            }
            else if (4 == laiziList.Count && 1 == dividedList.Count)
            {
                List<CardInfoGo> copiedLaiziList = CopyCardInfoGoList(laiziList);
                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();

                {
                    DividedCardGo dividedCard = dividedList[0];
                    if (dividedCard.SortedNum == srcSmallestSortNum)
                    {
                        // With four wildcards and a natural card at the target, two wildcards join
                        // it for the triple. The other two copy copiedLaiziList[0].SortedNum.
                        int tempCount = 2;
                        for (int i = 0; i < tempCount; i++)
                        {
                            copiedLaiziList[i].WildcardNumChange2DestNum(srcSmallestSortNum);
                        }

                        for (int i = tempCount; i < copiedLaiziList.Count; i++)
                        {
                            copiedLaiziList[i].WildcardNumChange2DestNum((copiedLaiziList[0]).SortedNum);
                        }
                    }
                    else
                    {
                        // Otherwise three wildcards make the target triple and the last matches
                        // the natural card. For example, target 5 with a natural 9 gives
                        // 5,5,5,9(wild),9.
                        for (int i = 0; i < 3; i++)
                        {
                            copiedLaiziList[i].WildcardNumChange2DestNum(srcSmallestSortNum);
                        }

                        copiedLaiziList[(laiziList.Count - 1)].WildcardNumChange2DestNum(dividedCard.SortedNum);
                    }

                    cardGroupCardList.AddRange(copiedLaiziList);
                    cardGroupCardList.AddRange(dividedCard.CardList);
                    // The level again comes from the target SortedNum.
                    return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_PAIR, GetCardLvBySortedNum(srcSmallestSortNum));
                }
            }

            return null;
        }
        #endregion
    }
}
