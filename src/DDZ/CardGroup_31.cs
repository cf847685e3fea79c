/*
 * Builds the candidate three-with-one plays (a triple plus one single kicker) for four selected
 * cards, given their wildcards (laiziList), their real cards grouped by value (dividedList) and an
 * optional play to beat. GetCandidateCardGroupList turns away selections with three or more real
 * groups or both jokers. It then runs one or two builders for each wildcard count from zero to
 * four and gathers their results into a list that starts empty, so finding no candidate gives an
 * empty list rather than null. Each builder picks the triple's value, takes the level from that
 * value, and keeps the play only if IsBiggerThanPlayedCards holds. Wildcards are relabelled with
 * WildcardNumChange2DestNum on copies from CopyCardInfoList, except where a wildcard serves as the
 * kicker unchanged.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 三带一
    /// </summary>
    public class CardGroup_31 : CardGroup_Base
    {
        /// <summary>
        /// Returns null only when CanPlay refuses the type; otherwise it returns the list, which
        /// may be empty.
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupType.THREE_WITH_ONE_SINGLE))
                return null;

            // Three or more distinct real values among four cards leave no way to make a triple
            // plus one, e.g. 5 6 7 plus one wildcard.
            if (dividedList.Count >= 3)
                return null;

            // Only the pair of jokers is refused; a single joker may still serve as the kicker, as
            // TryGetValid31_WildcardCount2a arranges.
            if (Have2Jokers(dividedList))
                return null;

            List<CardGroup> result = new List<CardGroup>();


            switch (laiziList.Count)
            {
                case 0:
                    AddGroup2List(ref result, TryGetValid31_WildcardCount0(dividedList, playedCardGroup));
                    break;
                // One wildcard is read two ways: it completes a real pair (1a), or it stands as
                // the kicker beside a real triple (1b).
                case 1:
                    AddGroup2List(ref result, TryGetValid31_WildcardCount1a(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref result, TryGetValid31_WildcardCount1b(laiziList, dividedList, playedCardGroup));
                    break;
                // Two wildcards are read two ways: both join one real single while the other real
                // single is the kicker (2a), or one joins a real pair and the other is the kicker
                // (2b).
                case 2:
                    AddGroup2List(ref result, TryGetValid31_WildcardCount2a(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref result, TryGetValid31_WildcardCount2b(laiziList, dividedList, playedCardGroup));
                    break;
                // With three wildcards, both the highest and the lowest playable triple are
                // offered.
                case 3:
                    AddGroup2List(ref result, TryGetValid31_Biggest(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref result, TryGetValid31_Smallest(laiziList, dividedList, playedCardGroup));
                    break;
                // With four wildcards the candidates come from the wildcards' own SortedNum
                // values.
                case 4:
                    AddGroupList2List(ref result, TryGetValid4_TotalWild(laiziList, dividedList, playedCardGroup));
                    break;
            }
            return result;
        }

        /// <summary>
        /// Needs a real triple. leftList from FindDividedCardByCount holds the other groups, and
        /// its first entry is used as the kicker; e.g. 6 6 6 plus K gives the level of 6.
        /// </summary>
        private CardGroup TryGetValid31_WildcardCount0(List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            DividedCard theCardCount3 = FindDividedCardByCount(dividedList, 3, out List<DividedCard> leftList);
            if (theCardCount3 != null)
            {
                int cardLv = GetCardLvBySortedNum(theCardCount3.SortedNum);
                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                    return null;

                List<CardInfo> realCardInfoList = new List<CardInfo>();
                realCardInfoList.AddRange(theCardCount3.CardList);
                realCardInfoList.AddRange(leftList[0].CardList);
                return new CardGroup(realCardInfoList, CardGroupType.THREE_WITH_ONE_SINGLE, cardLv, 0);
            }
            return null;
        }

        /// <summary>
        /// For 8 8 plus one wildcard plus K, the wildcard copy becomes an 8 and the K is the
        /// kicker, at the level of 8.
        /// </summary>
        private CardGroup TryGetValid31_WildcardCount1a(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            DividedCard theCardCount2 = FindDividedCardByCount(dividedList, 2, out List<DividedCard> leftList);
            if (theCardCount2 != null)
            {
                int cardLv = GetCardLvBySortedNum(theCardCount2.SortedNum);
                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                    return null;

                List<CardInfo> realCardInfoList = new List<CardInfo>();
                realCardInfoList.AddRange(theCardCount2.CardList);
                List<CardInfo> newLaiziList = CopyCardInfoList(laiziList);
                newLaiziList[0].WildcardNumChange2DestNum(theCardCount2.SortedNum);
                realCardInfoList.AddRange(newLaiziList);
                realCardInfoList.AddRange(leftList[0].CardList);
                return new CardGroup(realCardInfoList, CardGroupType.THREE_WITH_ONE_SINGLE, cardLv, 0);
            }
            return null;
        }


        /// <summary>
        /// For 5 5 5 plus one wildcard, the wildcard is the kicker. It is added straight from
        /// laiziList without relabelling, since a single needs no set value.
        /// </summary>
        private CardGroup TryGetValid31_WildcardCount1b(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            DividedCard theCardCount3 = FindDividedCardByCount(dividedList, 3, out _);
            if (theCardCount3 != null)
            {
                int cardLv = GetCardLvBySortedNum(theCardCount3.SortedNum);
                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                    return null;

                List<CardInfo> realCardInfoList = new List<CardInfo>();
                realCardInfoList.AddRange(theCardCount3.CardList);
                realCardInfoList.AddRange(laiziList);
                return new CardGroup(realCardInfoList, CardGroupType.THREE_WITH_ONE_SINGLE, cardLv, 0);
            }
            return null;
        }

        /// <summary>
        /// The count-1 lookup only confirms that a real single exists. The code then reads
        /// dividedList[0] and dividedList[1] directly as the triple's value and the kicker.
        /// </summary>
        private CardGroup TryGetValid31_WildcardCount2a(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            DividedCard theCardCount1 = FindDividedCardByCount(dividedList, 1, out _);

            if (theCardCount1 != null)
            {
                DividedCard theCard = dividedList[0];
                DividedCard theLeftCard = dividedList[1];

                //题型1：王 赖子 赖子 K
                if (GameCommon.IsJoker(theCard.SortedNum))
                {
                    // Wildcards cannot turn a joker into a triple, so the joker moves to the
                    // kicker slot and the other single becomes the triple's value.
                    theCard = dividedList[1];
                    theLeftCard = dividedList[0];
                }

                // Both wildcard copies take destSortedNum. For example, K and 4 in that order with
                // two wildcards give K K K plus 4 at K's level; only the first non-joker single is
                // tried as the triple.
                int destSortedNum = theCard.SortedNum;
                int cardLv = GetCardLvBySortedNum(destSortedNum);
                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                    return null;

                List<CardInfo> realCardInfoList = new List<CardInfo>();
                realCardInfoList.AddRange(theCard.CardList);
                List<CardInfo> newLaiziList = CopyCardInfoList(laiziList);
                for (int i = 0; i < newLaiziList.Count; i++)
                {
                    newLaiziList[i].WildcardNumChange2DestNum(destSortedNum);
                }
                realCardInfoList.AddRange(newLaiziList);

                realCardInfoList.AddRange(theLeftCard.CardList);
                return new CardGroup(realCardInfoList, CardGroupType.THREE_WITH_ONE_SINGLE, cardLv, 0);
            }
            return null;
        }
        /// <summary>
        /// Four wildcards. destSortedNumList holds the first wildcard's SortedNum and the first
        /// different one, if any. Candidates are made only when two distinct values exist, so four
        /// wildcards of one SortedNum give null.
        /// </summary>
        private List<CardGroup> TryGetValid4_TotalWild(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<CardGroup> result = new List<CardGroup>();
            List<CardInfo> newLaiziList = new List<CardInfo>();
            List<int> destSortedNumList = new List<int>();
            destSortedNumList.Add(laiziList[0].SortedNum);
            for(int i=0;i<laiziList.Count;i++) {
                if (laiziList[i].SortedNum != destSortedNumList[0]) {
                    destSortedNumList.Add(laiziList[i].SortedNum);
                    break;
                }
            }
            int cardLv = 0;
            if (null == playedCardGroup)
            {
                // With nothing to beat, both targets yield a candidate without a level check.
                if(destSortedNumList.Count>1){
                    for (int i = 0; i <2; i++)
                    {
                        newLaiziList = CopyCardInfoList(laiziList);
                        List<CardInfo> realCardInfoList = new List<CardInfo>();
                        cardLv = GetCardLvBySortedNum(destSortedNumList[i]);
                        // count lets the first wildcard that is not already at the target stay as
                        // it is, to serve as the kicker; each later non-matching one is
                        // relabelled. For SortedNums [3, 6, 6, 6] with target 3, the 6 at index 1
                        // is kept and indexes 2 and 3 become 3, giving three 3s plus a 6. With
                        // target 6, the 3 is kept and nothing is relabelled.
                        int count = 0;
                        for (int n = 0; n < newLaiziList.Count; n++)
                        {
                            if (newLaiziList[n].SortedNum != destSortedNumList[i])
                            {
                                if (count == 1)
                                {
                                    newLaiziList[n].WildcardNumChange2DestNum(destSortedNumList[i]);
                                }
                                else
                                {
                                    count++;
                                }
                            }
                        }
                        realCardInfoList.AddRange(newLaiziList);
                        result.Add(new CardGroup(realCardInfoList, CardGroupType.THREE_WITH_ONE_SINGLE, cardLv, 0));
                    }
                }
                
                if (result.Count > 0)
                    return result;
               
                return null;
            }
            // The same construction runs against a played group, and each target is kept only when
            // its level beats that group. The check comes before any relabelling, so a losing
            // target changes no cards.
            if (destSortedNumList.Count > 1)
            {
                for (int i = 0; i < 2; i++)
                {
                    newLaiziList = CopyCardInfoList(laiziList);
                    List<CardInfo> realCardInfoList = new List<CardInfo>();
                    cardLv = GetCardLvBySortedNum(destSortedNumList[i]);
                    if (IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                    {
                        int count = 0;
                        for (int n = 0; n < newLaiziList.Count; n++)
                        {
                            if (newLaiziList[n].SortedNum != destSortedNumList[i])
                            {
                                if (count == 1)
                                {
                                    newLaiziList[n].WildcardNumChange2DestNum(destSortedNumList[i]);
                                }
                                else
                                {
                                    count++;
                                }
                            }
                        }
                        realCardInfoList.AddRange(newLaiziList);
                        result.Add(new CardGroup(realCardInfoList, CardGroupType.THREE_WITH_ONE_SINGLE, cardLv, 0));
                    }
                }
            }

            if (result.Count > 0)
                return result;

            return null;
        }
        /// <summary>
        /// For 9 9 plus two wildcards, the first wildcard copy becomes a 9 to finish the triple and
        /// the second stays unchanged as the kicker. The wildcards are placed ahead of the real
        /// pair in the card list.
        /// </summary>
        private CardGroup TryGetValid31_WildcardCount2b(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            DividedCard theCardCount2 = FindDividedCardByCount(dividedList, 2, out _);
            if (theCardCount2 != null)
            {
                int cardLv = GetCardLvBySortedNum(theCardCount2.SortedNum);
                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                    return null;

                List<CardInfo> realCardInfoList = new List<CardInfo>();
                List<CardInfo> newLaiziList = CopyCardInfoList(laiziList);
                newLaiziList[0].WildcardNumChange2DestNum(theCardCount2.SortedNum);
                realCardInfoList.AddRange(newLaiziList);
                realCardInfoList.AddRange(theCardCount2.CardList);
                return new CardGroup(realCardInfoList, CardGroupType.THREE_WITH_ONE_SINGLE, cardLv, 0);
            }
            return null;
        }


        /// <summary>
        /// Builds the triple at SortedNum 13 from three wildcards plus one real card,
        /// dividedList[0]. Nothing is built when the level of 13 cannot beat the played group.
        /// </summary>
        private CardGroup TryGetValid31_Biggest(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            int cardLv = GetCardLvBySortedNum(13);
            if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                return null;

            if (3 == laiziList.Count && dividedList.Count > 0)
            {
                List<CardInfo> realCardInfoList = new List<CardInfo>();
                List<CardInfo> newLaiziList = CopyCardInfoList(laiziList);
                DividedCard theLeftCard = dividedList[0];
                //题型1：赖子 赖子 赖子 A
                if (theLeftCard.SortedNum == 13)
                {
                    // When the real card is already 13 it joins the triple, so only the first two
                    // wildcard copies become 13. The third copy is set back to its own SortedNum
                    // and acts as the kicker.
                    int needChange = 2;
                    for (int i = 0; i < needChange; i++)
                    {
                        newLaiziList[i].WildcardNumChange2DestNum(13);
                    }
                    for (int i = needChange; i < newLaiziList.Count; i++)
                    {
                        newLaiziList[i].WildcardNumChange2DestNum(laiziList[i].SortedNum);
                    }
                }
                //题型2：赖子 赖子 赖子 Q
                else
                {
                    // Otherwise all three copies become 13 and the real card is the kicker.
                    for (int i = 0; i < newLaiziList.Count; i++)
                    {
                        newLaiziList[i].WildcardNumChange2DestNum(13);
                    }
                }
                realCardInfoList.AddRange(newLaiziList);
                realCardInfoList.AddRange(theLeftCard.CardList);
                return new CardGroup(realCardInfoList, CardGroupType.THREE_WITH_ONE_SINGLE, cardLv, 0);
            }
            return null;
        }

        /// <summary>
        /// 最小值的计算，当前已有牌比最小值大时的计算需要考虑，目前策略是总吧已有牌考虑进来的情况下一起重建，否则特殊牌考虑特殊情况会很麻烦
        /// </summary>
        private CardGroup TryGetValid31_Smallest(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // Without a played group the target starts at SortedNum 1.
            int destSortedNum = 1;
            if (playedCardGroup != null)
            {
                // Against a played group at the level of 13 there is no higher level, so null is
                // returned.
                int cardLv = GetCardLvBySortedNum(13);
                if (playedCardGroup.GroupLv == cardLv)
                    return null;

                // The target is one level above the played group, turned back into a SortedNum. If
                // that maps to 13, this method gives nothing.
                destSortedNum = GetSortedNumByCardLv(playedCardGroup.GroupLv + 1);
                if (destSortedNum == 13)
                    return null;
            }
            if (3 == laiziList.Count && dividedList.Count > 0)
            {
                List<CardInfo> realCardInfoList = new List<CardInfo>();
                List<CardInfo> newLaiziList = CopyCardInfoList(laiziList);

                DividedCard theLeftCard = dividedList[0];
                //题型1：赖子 赖子 赖子 2
                if (theLeftCard.SortedNum == destSortedNum)
                {
                    // When the real card already has the target value, two wildcard copies join it
                    // to make the triple, and the third copy keeps its own SortedNum as the
                    // kicker.
                    int needChange = 2;
                    for (int i = 0; i < needChange; i++)
                    {
                        newLaiziList[i].WildcardNumChange2DestNum(destSortedNum);
                    }
                    for (int i = needChange; i < newLaiziList.Count; i++)
                    {
                        newLaiziList[i].WildcardNumChange2DestNum(laiziList[i].SortedNum);
                    }
                }
                //题型2：赖子 赖子 赖子 A
                else
                {
                    // Otherwise all three copies take the target and the real card is the kicker.
                    for (int i = 0; i < newLaiziList.Count; i++)
                    {
                        newLaiziList[i].WildcardNumChange2DestNum(destSortedNum);
                    }

                }
                realCardInfoList.AddRange(newLaiziList);
                realCardInfoList.AddRange(theLeftCard.CardList);
                // The level is computed from destSortedNum, so with no played group it is the
                // level of SortedNum 1.
                return new CardGroup(realCardInfoList, CardGroupType.THREE_WITH_ONE_SINGLE, GetCardLvBySortedNum(destSortedNum), 0);
            }
            return null;
        }
    }
}
