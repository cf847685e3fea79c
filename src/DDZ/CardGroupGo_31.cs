/*
 * Builds candidate three-with-one-single plays, where laiziList holds the wildcards and
 * dividedList holds the natural cards grouped by SortedNum. GetCandidateCardGroupList first
 * rejects plays that CanPlay refuses or that have three or more natural groups. It then dispatches
 * on the wildcard count, from zero to three, to private TryGetValid31 helpers. Each helper chooses
 * the triple's rank and the single, sets wildcards through WildcardNumChange2DestNum on a list
 * from CopyCardInfoGoList, and checks the level against playedCardGroup. A helper returns null
 * when its pattern does not fit, and AddGroup2List collects the results.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Inherits every lookup and comparison it uses (FindDividedCardByCount, GetCardLvBySortedNum,
    /// IsBiggerThanPlayedCards, CopyCardInfoGoList, AddGroup2List, CanPlay) from CardGroupGo_Base.
    /// </summary>
    public class CardGroupGo_31 : CardGroupGo_Base
    {
        #region 牌组候选列表
        /// <summary>
        /// 获取三带一牌组候选列表
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Returns null rather than an empty list when this type cannot follow playedCardGroup,
            // so callers must handle both null and an empty result.
            if (!this.CanPlay(playedCardGroup, CardGroupTypeGo.THREE_WITH_ONE_SINGLE))
            {
                return null;
            }

            // A triple with one single spans at most two natural ranks, so three or more natural
            // groups are rejected before any helper runs. For example, 5,5,5 plus 9 gives two
            // groups.
            if (dividedList.Count >= 3)
            {
                return null;
            }

            // Wildcard counts outside zero to three match no case and return this list empty.
            List<CardGroupGo> ret = new List<CardGroupGo>();
            switch (laiziList.Count)
            {
                case 0://无赖子
                    // With no wildcards, only a natural triple plus a natural single can form the
                    // play.
                    AddGroup2List(ref ret, TryGetValid31_WildcardCount0(dividedList, playedCardGroup));
                    break;
                case 1://1赖子
                    // With one wildcard, two shapes are tried. In 1a the wildcard completes a
                    // natural pair into the triple. In 1b a natural triple already exists and the
                    // wildcard is the single.
                    AddGroup2List(ref ret, TryGetValid31_WildcardCount1a(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid31_WildcardCount1b(laiziList, dividedList, playedCardGroup));
                    break;
                case 2://2赖子
                    // With two wildcards, 2a covers two natural singles, one raised to a triple.
                    // 2b covers a natural pair that one wildcard turns into a triple.
                    AddGroup2List(ref ret, TryGetValid31_WildcardCount2a(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid31_WildcardCount2b(laiziList, dividedList, playedCardGroup));
                    break;
                case 3://3赖子
                    // With three wildcards, both the SortedNum 13 play and the lowest play that
                    // still beats playedCardGroup are offered.
                    AddGroup2List(ref ret, TryGetValid31_Biggest(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid31_Smallest(laiziList, dividedList, playedCardGroup));
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 3带1:无赖子
        /// </summary>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo TryGetValid31_WildcardCount0(List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // The count-3 group becomes the triple and remain_dividedCards[0] is the single. For
            // example, groups [7,7,7] and [9] give 7,7,7,9 at the level of 7.
            DividedCardGo dividedCard_ofCount3 = FindDividedCardByCount(dividedList, 3, out List<DividedCardGo> remain_dividedCards);
            if (dividedCard_ofCount3 != null)
            {
                // The group level comes only from the triple's SortedNum, and the single never
                // affects it.
                int groupLv = GetCardLvBySortedNum(dividedCard_ofCount3.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }

                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();
                cardGroupCardList.AddRange(dividedCard_ofCount3.CardList);
                cardGroupCardList.AddRange(remain_dividedCards[0].CardList);

                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_SINGLE, groupLv);
            }

            return null;
        }

        /// <summary>
        /// 3带1:1赖子A
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        private CardGroupGo TryGetValid31_WildcardCount1a(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // A natural pair plus one wildcard forms the triple. For example, groups [8,8] and [4]
            // give 8,8,8(wild),4 at the level of 8.
            DividedCardGo dividedCard_ofCount2 = FindDividedCardByCount(dividedList, 2, out List<DividedCardGo> remain_dividedCards);
            if (dividedCard_ofCount2 != null)
            {
                int groupLv = GetCardLvBySortedNum(dividedCard_ofCount2.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }

                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();
                cardGroupCardList.AddRange(dividedCard_ofCount2.CardList);

                // The wildcard's value is set on the list returned by CopyCardInfoGoList, not on
                // laiziList, and takes the pair's SortedNum.
                List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
                new_laiziList[0].WildcardNumChange2DestNum(dividedCard_ofCount2.SortedNum);
                cardGroupCardList.AddRange(new_laiziList);

                cardGroupCardList.AddRange(remain_dividedCards[0].CardList);

                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_SINGLE, groupLv);
            }

            return null;
        }

        /// <summary>
        /// 3带1:1赖子B
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        private CardGroupGo TryGetValid31_WildcardCount1b(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // The natural cards already hold a triple, so the wildcard is appended as the single
            // without calling WildcardNumChange2DestNum.
            DividedCardGo dividedCard_ofCount3 = FindDividedCardByCount(dividedList, 3, out List<DividedCardGo> remain_dividedCards);
            if (dividedCard_ofCount3 != null)
            {
                int groupLv = GetCardLvBySortedNum(dividedCard_ofCount3.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }

                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();
                cardGroupCardList.AddRange(dividedCard_ofCount3.CardList);
                cardGroupCardList.AddRange(laiziList);

                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_SINGLE, groupLv); ;
            }

            return null;
        }

        /// <summary>
        /// 3带1:2赖子A
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        private CardGroupGo TryGetValid31_WildcardCount2a(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // The count-1 lookup only tests that a natural single exists. The two groups are then
            // read directly from dividedList[0] and dividedList[1].
            DividedCardGo dividedCard_ofCount1 = FindDividedCardByCount(dividedList, 1, out List<DividedCardGo> remain_dividedCards);
            if (dividedCard_ofCount1 != null)
            {
                DividedCardGo dividedCard_singleA = dividedList[0];
                DividedCardGo dividedCard_singleB = dividedList[1];

                // A joker is not used as the triple's rank, so when the first group is a joker the
                // two are swapped. For example, groups [joker] and [6] give 6 with two wildcards
                // set to 6, plus the joker as the single.
                if (GameCommon.IsJoker(dividedCard_singleA.SortedNum))
                {
                    dividedCard_singleA = dividedList[1];
                    dividedCard_singleB = dividedList[0];
                }

                // The triple's SortedNum decides both the wildcards' value and the group level.
                int srcSortedNum = dividedCard_singleA.SortedNum;
                int groupLv = GetCardLvBySortedNum(srcSortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }

                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();
                cardGroupCardList.AddRange(dividedCard_singleA.CardList);

                List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
                new_laiziList[0].WildcardNumChange2DestNum(srcSortedNum);
                new_laiziList[1].WildcardNumChange2DestNum(srcSortedNum);
                cardGroupCardList.AddRange(new_laiziList);

                cardGroupCardList.AddRange(dividedCard_singleB.CardList);

                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_SINGLE, groupLv);
            }

            return null;
        }

        /// <summary>
        /// 3带1:2赖子B
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        private CardGroupGo TryGetValid31_WildcardCount2b(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // Only the first wildcard joins the natural pair to make the triple. The second is
            // left unchanged and serves as the single, and the wildcards are listed before the
            // pair.
            DividedCardGo dividedCard_ofCount2 = FindDividedCardByCount(dividedList, 2, out List<DividedCardGo> remain_dividedCards);
            if (dividedCard_ofCount2 != null)
            {
                int groupLv = GetCardLvBySortedNum(dividedCard_ofCount2.SortedNum);
                if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
                {
                    return null;
                }

                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();

                List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
                new_laiziList[0].WildcardNumChange2DestNum(dividedCard_ofCount2.SortedNum);
                cardGroupCardList.AddRange(new_laiziList);

                cardGroupCardList.AddRange(dividedCard_ofCount2.CardList);

                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_SINGLE, groupLv);
            }

            return null;
        }

        /// <summary>
        /// 3带1:3赖子
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        private CardGroupGo TryGetValid31_Biggest(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            // The level is fixed at that of SortedNum 13 and checked first, so nothing is built
            // when IsBiggerThanPlayedCards rejects it.
            int groupLv = GetCardLvBySortedNum(13);
            if (!IsBiggerThanPlayedCards(groupLv, playedCardGroup))
            {
                return null;
            }

            // Needs all three wildcards and at least one natural group, and only dividedList[0]
            // supplies the fourth card.
            if (3 == laiziList.Count && dividedList.Count > 0)
            {
                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();

                {
                    List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
                    DividedCardGo dividedCard = dividedList[0];
                    // When the natural card is already rank 13, two wildcards plus it make the
                    // triple, and the third wildcard keeps its own value as the single.
                    if (dividedCard.SortedNum == 13)
                    {
                        int tempCount = 2;
                        for (int i = 0; i < tempCount; i++)
                        {
                            new_laiziList[i].WildcardNumChange2DestNum(13);
                        }

                        for (int i = tempCount; i < new_laiziList.Count; i++)
                        {
                            // Reads SortedNum from laiziList rather than from new_laiziList when
                            // setting the third wildcard.
                            new_laiziList[i].WildcardNumChange2DestNum((laiziList[i]).SortedNum);
                        }
                    }
                    else
                    {
                        // Otherwise all three wildcards become 13 and the natural card is the
                        // single. For example, a natural 4 gives 13,13,13,4.
                        for (int i = 0; i < new_laiziList.Count; i++)
                        {
                            new_laiziList[i].WildcardNumChange2DestNum(13);
                        }
                    }

                    cardGroupCardList.AddRange(new_laiziList);
                    cardGroupCardList.AddRange(dividedCard.CardList);
                }

                return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_SINGLE, groupLv);
            }

            return null;
        }

        /// <summary>
        /// 3带1:3赖子
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        private CardGroupGo TryGetValid31_Smallest(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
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
                // A target of 13 is not built here, since TryGetValid31_Biggest already offers the
                // 13 play for the same hand.
                if (srcSmallestSortNum == 13)
                {
                    return null;
                }
            }

            // There is no IsBiggerThanPlayedCards call on this path, because the target was
            // derived to sit one level above the played group.
            if (3 == laiziList.Count && dividedList.Count > 0)
            {
                List<CardInfoGo> cardGroupCardList = new List<CardInfoGo>();

                {
                    List<CardInfoGo> new_laiziList = CopyCardInfoGoList(laiziList);
                    DividedCardGo dividedCard = dividedList[0];
                    // If the natural card already has the target rank, two wildcards complete the
                    // triple and the third keeps its own value as the single. For example, a natural
                    // 5 with target 5 gives 5,5,5 plus a wildcard at its own value.
                    if (dividedCard.SortedNum == srcSmallestSortNum)
                    {
                        int tempCount = 2;
                        for (int i = 0; i < tempCount; i++)
                        {
                            new_laiziList[i].WildcardNumChange2DestNum(srcSmallestSortNum);
                        }

                        for (int i = tempCount; i < new_laiziList.Count; i++)
                        {
                            new_laiziList[i].WildcardNumChange2DestNum((laiziList[i]).SortedNum);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < new_laiziList.Count; i++)
                        {
                            // For example, target 5 with a natural 9 gives 5,5,5 plus 9.
                            new_laiziList[i].WildcardNumChange2DestNum(srcSmallestSortNum);
                        }
                    }

                    cardGroupCardList.AddRange(new_laiziList);
                    cardGroupCardList.AddRange(dividedCard.CardList);
                    // The level comes from the target SortedNum, not from the natural card.
                    return new CardGroupGo(cardGroupCardList, CardGroupTypeGo.THREE_WITH_ONE_SINGLE, GetCardLvBySortedNum(srcSmallestSortNum));
                }
            }

            return null;
        }

        #endregion
    }
}
