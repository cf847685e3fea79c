/*
 * Builds the candidate three-of-a-kind plays that a selection can form, given its wildcards
 * (laiziList), its real cards grouped by value (dividedList) and the play to beat.
 * GetCandidateCardGroupList turns away mixed or joker selections, then picks one builder by
 * wildcard count. Each builder reads a level from a SortedNum, checks it against playedCardGroup
 * with IsBiggerThanPlayedCards, and packs the cards into a THREE_CARD CardGroup. Wildcards are
 * relabelled with WildcardNumChange2DestNum only on lists returned by CopyCardInfoList, so each
 * candidate gets its own converted cards. Only the three-wildcard builder can return more than one
 * candidate.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 三条
    /// </summary>
    public class CardGroup_3 : CardGroup_Base
    {
        /// <summary>
        /// Returns null when CanPlay refuses the type, when the real cards are mixed or hold a
        /// joker, or when the wildcard count is outside 0 to 3; otherwise it returns whatever the
        /// chosen builder produced, which may also be null.
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupType.THREE_CARD))
                return null;

            //意思是，除了癞子牌，不允许同时有任何2组或以上的其他种类的牌。
            //比如 AAB不能构成三条，因为癞子会造成歧义，是选择组成AAA还是BBB呢？
            if (dividedList.Count >= 2)
                return null;

            // A joker is turned away even when it is the lone real group, so neither a joker
            // triple nor a joker plus wildcards is built.
            if (HaveJoker(dividedList))
                return null;


            // result starts as null and is passed by ref so the helpers can fill it. With an
            // unmatched count, such as four wildcards, it comes back as null. The wildcard count
            // alone picks the builder, e.g. two real 9s plus one wildcard go to case 1.
            List<CardGroup> result = null;
            switch (laiziList.Count)
            {
                case 0:
                    AddGroup2List(ref result, TryGetValid3_WildcardCount0(dividedList, playedCardGroup));
                    break;
                case 1:
                    AddGroup2List(ref result, TryGetValid3_WildcardCount1(laiziList, dividedList, playedCardGroup));
                    break;
                case 2:
                    AddGroup2List(ref result, TryGetValid3_WildcardCount2(laiziList, dividedList, playedCardGroup));
                    break;
                case 3:
                    // Three wildcards are the only case that can give several candidates, so the
                    // list form of the helper is used here.
                    AddGroupList2List(ref result, TryGetValid3_TotalWild(laiziList, dividedList, playedCardGroup));
                    break;
            }
            return result;
        }

        /// <summary>
        /// With no wildcards the lone real group must itself hold three cards, e.g. 7 7 7. A pair
        /// or a single falls through to null, and a triple that is not above the played group is
        /// dropped.
        /// </summary>
        private CardGroup TryGetValid3_WildcardCount0(List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            DividedCard theCardCount1 = FindDividedCardByCount(dividedList, 3, out _);
            if (theCardCount1 != null)
            {
                int cardLv = GetCardLvBySortedNum(theCardCount1.SortedNum);
                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                    return null;

                List<CardInfo> realCardInfoList = new List<CardInfo>();
                realCardInfoList.AddRange(theCardCount1.CardList);

                return new CardGroup(realCardInfoList, CardGroupType.THREE_CARD, cardLv, 0);
            }
            return null;
        }

        /// <summary>
        /// Joins the single wildcard to a real pair. For 8 8 plus one wildcard, the wildcard copy
        /// is relabelled to the pair's SortedNum, giving three 8s at the pair's level. A real
        /// single or triple gives null here.
        /// </summary>
        private CardGroup TryGetValid3_WildcardCount1(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            DividedCard theCardCount2 = FindDividedCardByCount(dividedList, 2, out _);

            if (1 == laiziList.Count && theCardCount2 != null)
            {
                int cardLv = GetCardLvBySortedNum(theCardCount2.SortedNum);
                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                    return null;

                // The relabel is applied to the list from CopyCardInfoList, not to laiziList
                // itself.
                List<CardInfo> newLaiziList = CopyCardInfoList(laiziList);
                List<CardInfo> realCardInfoList = new List<CardInfo>();
                realCardInfoList.AddRange(theCardCount2.CardList);
                 
                newLaiziList[0].WildcardNumChange2DestNum(theCardCount2.SortedNum);
                realCardInfoList.AddRange(newLaiziList);

                return new CardGroup(realCardInfoList, CardGroupType.THREE_CARD, cardLv, 0);
            }
            return null;
        }

        private CardGroup TryGetValid3_WildcardCount2(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // Needs exactly one real group. Both wildcard copies take that group's SortedNum, so a
            // single K with two wildcards becomes K K K at K's level.
            if (2 == laiziList.Count && 1 == dividedList.Count)
            {
                DividedCard theCard = dividedList[0];
                int cardLv = GetCardLvBySortedNum(theCard.SortedNum);
                if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                    return null;

                List<CardInfo> newLaiziList = CopyCardInfoList(laiziList);
                List<CardInfo> realCardInfoList = new List<CardInfo>();
                realCardInfoList.AddRange(theCard.CardList);

                for (int i = 0; i < newLaiziList.Count; i++)
                {
                    newLaiziList[i].WildcardNumChange2DestNum(theCard.SortedNum);
                }
                realCardInfoList.AddRange(newLaiziList);

                return new CardGroup(realCardInfoList, CardGroupType.THREE_CARD, cardLv, 0);
            }
            return null;
        }

        /// <summary>
        /// All three cards are wildcards. destSortedNumList holds the first wildcard's SortedNum
        /// and, if one exists, the first SortedNum that differs from it, so it has one or two
        /// target values.
        /// </summary>
        private List<CardGroup> TryGetValid3_TotalWild(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<CardGroup> result = new List<CardGroup>();
            List<CardInfo> newLaiziList = new List<CardInfo>();
            List<int> destSortedNumList = new List<int>();
            destSortedNumList.Add(laiziList[0].SortedNum);
            // Example: wildcard SortedNums 5, 5, 9 give targets [5, 9]. The loop stops at the
            // first difference.
            for (int i = 0; i < laiziList.Count; i++)
            {
                if (laiziList[i].SortedNum != destSortedNumList[0])
                {
                    destSortedNumList.Add(laiziList[i].SortedNum);
                    break;
                }
            }
            int cardLv = 0;
            // With nothing to beat no level check is made, so each target yields a candidate.
            if (null == playedCardGroup)
            {
                // Three wildcards with the same ServerNum already form a triple, so they are
                // copied unchanged as one candidate at their own level.
                if (laiziList[0].ServerNum == laiziList[1].ServerNum && laiziList[0].ServerNum == laiziList[2].ServerNum)
                {
                    newLaiziList = CopyCardInfoList(laiziList);
                    List<CardInfo> realCardInfoList = new List<CardInfo>();
                    cardLv = GetCardLvBySortedNum(newLaiziList[0].SortedNum);
                    realCardInfoList.AddRange(newLaiziList);
                    result.Add(new CardGroup(realCardInfoList, CardGroupType.THREE_CARD, cardLv, 0));
                }
                else
                {
                    // Otherwise one candidate is built per target and destSortedNumList[1] is
                    // read, so two targets are expected. For targets [5, 9], the first pass
                    // relabels the 9 to give three 5s, and the second relabels both 5s to give
                    // three 9s.
                    for (int i = 0; i < 2; i++)
                    {
                        newLaiziList = CopyCardInfoList(laiziList);
                        List<CardInfo> realCardInfoList = new List<CardInfo>();
                        cardLv = GetCardLvBySortedNum(destSortedNumList[i]);
                        for (int n = 0; n < newLaiziList.Count; n++)
                        {
                            if (newLaiziList[n].SortedNum != destSortedNumList[i])
                            {
                                newLaiziList[n].WildcardNumChange2DestNum(destSortedNumList[i]);
                            }
                        }
                        realCardInfoList.AddRange(newLaiziList);
                        result.Add(new CardGroup(realCardInfoList, CardGroupType.THREE_CARD, cardLv, 0));
                    }
                }

                if (result.Count > 0)
                    return result;

                return null;
            }
            // Against a played group the same two paths run, but each candidate is kept only if
            // its level beats that group. For example, against three 7s, targets [5, 9] keep only
            // the three 9s.
            if (laiziList[0].ServerNum == laiziList[1].ServerNum && laiziList[0].ServerNum == laiziList[2].ServerNum)
            {
                newLaiziList = CopyCardInfoList(laiziList);
                List<CardInfo> realCardInfoList = new List<CardInfo>();
                cardLv = GetCardLvBySortedNum(newLaiziList[0].SortedNum);
                if (IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                {
                    realCardInfoList.AddRange(newLaiziList);
                    result.Add(new CardGroup(realCardInfoList, CardGroupType.THREE_CARD, cardLv, 0));
                }
            }
            else
            {
                for (int i = 0; i < 2; i++)
                {
                    newLaiziList = CopyCardInfoList(laiziList);
                    List<CardInfo> realCardInfoList = new List<CardInfo>();
                    cardLv = GetCardLvBySortedNum(destSortedNumList[i]);
                    // The level is checked before any relabelling, so a losing target costs only
                    // the copy.
                    if (IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                    {
                        for (int n = 0; n < newLaiziList.Count; n++)
                        {
                            if (newLaiziList[n].SortedNum != destSortedNumList[i])
                            {
                                newLaiziList[n].WildcardNumChange2DestNum(destSortedNumList[i]);
                            }
                        }
                        realCardInfoList.AddRange(newLaiziList);
                        result.Add(new CardGroup(realCardInfoList, CardGroupType.THREE_CARD, cardLv, 0));
                    }
                }
            }
            // An empty list is reported as null.
            if (result.Count > 0)
                return result;

            return null;
        }


        /// <summary>
        /// 最大值的禁用倒置，三条是说目的牌型，即3条A，而不是3条2，这里的3条向上顺序应该查找，而不是从14容错处倒下来
        /// </summary>
        private CardGroup TryGetValid3_Biggest(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // Builds only a response to a played group and returns null when nothing is on the
            // table.
            if (playedCardGroup == null)
                return null;

            // SortedNum 13 is the target for this triple. If even its level does not beat the
            // played group, this method gives nothing.
            int cardLv = GetCardLvBySortedNum(13);
            if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
                return null;
            List<CardInfo> newLaiziList = CopyCardInfoList(laiziList);
            // All three cards must be wildcards, and each copy is relabelled to 13.
            if (3 == laiziList.Count)
            {
                List<CardInfo> realCardInfoList = new List<CardInfo>();
                for (int i = 0; i < newLaiziList.Count; i++) { newLaiziList[i].WildcardNumChange2DestNum(13); }
                realCardInfoList.AddRange(newLaiziList);
                return new CardGroup(realCardInfoList, CardGroupType.THREE_CARD, cardLv, 0);
            }
            return null;
        }

        /// <summary>
        /// 思了想了还是要重新从小去构建，因为需要逐渐增大
        /// 最小值的麻烦地方在于，已有牌比“3虽然点数比2大，但仍然可打过”的情况需要考虑
        /// </summary>
        private CardGroup TryGetValid3_Smallest(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<CardInfo> realCardInfoList = new List<CardInfo>();
            // Without a played group the target defaults to the first wildcard's own SortedNum.
            int destSortedNum = laiziList[0].SortedNum;

            if (playedCardGroup != null)
            {
                // Against a played group at the level of 13 there is no higher level, so null is
                // returned.
                int cardLv = GetCardLvBySortedNum(13);
                if (playedCardGroup.GroupLv == cardLv)
                    return null;

                // The target is one level above the played group, turned back into a SortedNum: a
                // played level L gives the SortedNum of level L+1. If that lands on 13, this
                // method gives nothing.
                destSortedNum = GetSortedNumByCardLv(playedCardGroup.GroupLv + 1);
                if (destSortedNum == 13)
                    return null;
            }
            // All three wildcard copies take destSortedNum, and the group's level is recomputed
            // from that target rather than taken from the played group.
            if (3 == laiziList.Count)
            {
                List<CardInfo> newLaiziList = CopyCardInfoList(laiziList);
                for (int i = 0; i < newLaiziList.Count; i++)
                {
                    newLaiziList[i].WildcardNumChange2DestNum(destSortedNum);
                }

                realCardInfoList.AddRange(newLaiziList);
                return new CardGroup(realCardInfoList, CardGroupType.THREE_CARD, GetCardLvBySortedNum(destSortedNum), 0);
            }
            return null;
        }
    }
}
