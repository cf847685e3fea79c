/*
 * Builds candidate "four with two attached cards" plays of type FOUR_WITH_TWO_SINGLE from a hand
 * that has been split into wildcard cards and groups of same-number cards.
 * GetCandidateCardGroupList is the entry point, and the number of wildcards decides which private
 * strategies it runs. Each strategy finds a natural group with FindDividedCardByCount and takes
 * its level from GetCardLvBySortedNum. It then drops any candidate that IsBiggerThanPlayedCards
 * rejects, retargets copies of the wildcards with WildcardNumChange2DestNum to fill the four, and
 * joins the cards into a new CardGroup. Strategies share no state: each builds its own lists and
 * returns null when it finds nothing.
 */
using System.Collections.Generic;

/// <summary>
/// 四带二
/// </summary>
namespace DDZ
{
    /// <summary>
    /// 四带二
    /// </summary>
    public class CardGroup_411 : CardGroup_Base
    {
        /// <summary>
        /// 获取候选手牌组
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // Returns null when CanPlay rejects four-with-two against the played group. Otherwise
            // it returns a list, which stays empty for wildcard counts outside 0 to 6 because the
            // switch has no default branch.
            if (!CanPlay(playedCardGroup, CardGroupType.FOUR_WITH_TWO_SINGLE))
                return null;

            List<CardGroup> cardGroupList = new List<CardGroup>();

            // Several strategies can run for one wildcard count, and each may add candidates. A
            // strategy that finds nothing returns null, and that null is passed as is to
            // AddGroup2List or AddGroupList2List.
            switch (laiziList.Count)
            {
                case 0:
                    AddGroup2List(ref cardGroupList, TryGetValid411_WildcardCount0(dividedList, playedCardGroup), false);
                    break;

                case 1:
                    // With one wildcard, 1a uses it to complete a natural triple into the four. In
                    // 1b a natural four already exists and the wildcard rides along unchanged as
                    // one of the attached cards.
                    AddGroup2List(ref cardGroupList, TryGetValid411_WildcardCount1a(laiziList, dividedList, playedCardGroup), false);
                    AddGroup2List(ref cardGroupList, TryGetValid411_WildcardCount1b(laiziList, dividedList, playedCardGroup), false);
                    break;

                case 2:
                    // Two wildcards cover four shapes: triple plus one wildcard (2a), one of two
                    // pairs plus both wildcards (2b), a natural four with both wildcards attached
                    // (2c), and a single pair plus both wildcards (2d).
                    AddGroup2List(ref cardGroupList, TryGetValid411_WildcardCount2a(laiziList, dividedList, playedCardGroup), false);
                    AddGroupList2List(ref cardGroupList, TryGetValid411_WildcardCount2b(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref cardGroupList, TryGetValid411_WildcardCount2c(laiziList, dividedList, playedCardGroup), false);
                    AddGroup2List(ref cardGroupList, TryGetValid411_WildcardCount2d(laiziList, dividedList, playedCardGroup), false);
                    break;

                case 3:
                    // The three-wildcard strategies are: all-singles hands (3abc), a pair plus a
                    // single (3a), and a triple whose leftover wildcards are attached (3b).
                    AddGroupList2List(ref cardGroupList, TryGetValid411_WildcardCount3abc(laiziList, dividedList, playedCardGroup));
                    AddGroupList2List(ref cardGroupList, TryGetValid411_WildcardCount3a(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref cardGroupList, TryGetValid411_WildcardCount3b(laiziList, dividedList, playedCardGroup), false);
                    break;

                case 4:
                    // Besides the pair and two-group shapes, four wildcards also allow
                    // TryGetValid411_Biggest and TryGetValid411_Smallest. These force a four of
                    // number 13, or of the number one level above the played group.
                    AddGroup2List(ref cardGroupList, TryGetValid411_WildcardCount4a(laiziList, dividedList, playedCardGroup), false);
                    AddGroupList2List(ref cardGroupList, TryGetValid411_WildcardCount4b(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref cardGroupList, TryGetValid411_Biggest(laiziList, dividedList, playedCardGroup), false);
                    AddGroup2List(ref cardGroupList, TryGetValid411_Smallest(laiziList, dividedList, playedCardGroup), false);
                    break;

                case 5:
                    // With five wildcards, only the forced biggest and smallest fours are tried.
                    AddGroup2List(ref cardGroupList, TryGetValid411_Biggest(laiziList, dividedList, playedCardGroup), false);
                    AddGroup2List(ref cardGroupList, TryGetValid411_Smallest(laiziList, dividedList, playedCardGroup), false);
                    break;

                case 6:
                    // All six cards are wildcards, so both the four and the attached cards come
                    // from wildcards alone.
                    AddGroupList2List(ref cardGroupList, TryGetValid6_TotalWild(laiziList, dividedList, playedCardGroup));
                    break;
            }

            return cardGroupList;
        }

        /// <summary> 王癞数量:0 </summary>
        private CardGroup TryGetValid411_WildcardCount0(List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<DividedCard> newDividedList = null;
            // Looks for a group of four same-number cards. newDividedList receives the other
            // groups, and all of their cards become the attached cards.
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 4, out newDividedList);

            if (dividedCard != null)
            {
                // The level comes from the group's SortedNum, and the method returns as soon as
                // that level does not beat the played group.
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                    return null;

                List<CardInfo> cardInfoSum = new List<CardInfo>();

                cardInfoSum.AddRange(dividedCard.CardList);

                for (int i = 0; i < newDividedList.Count; i++)
                {
                    cardInfoSum.AddRange(newDividedList[i].CardList);
                }

                return new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0);
            }

            return null;
        }
        /// <summary> 王癞数量:1 </summary>
        private CardGroup TryGetValid411_WildcardCount1a(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<DividedCard> newDividedList = null;
            // Uses a natural triple as the base of the four; every other group in newDividedList
            // is attached.
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 3, out newDividedList);

            if (dividedCard != null)
            {
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                    return null;

                List<CardInfo> cardInfoSum = new List<CardInfo>();

                // Only the copy is retargeted, so laiziList keeps its values for the other
                // strategies run in the same call. The single wildcard takes the triple's number
                // and makes it a four.
                List<CardInfo> laiziListCopy = CopyCardInfoList(laiziList);
                laiziListCopy[0].WildcardNumChange2DestNum(dividedCard.SortedNum);

                cardInfoSum.AddRange(laiziListCopy);

                cardInfoSum.AddRange(dividedCard.CardList);

                for (int i = 0; i < newDividedList.Count; i++)
                {
                    cardInfoSum.AddRange(newDividedList[i].CardList);
                }

                return new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0);
            }

            return null;
        }
        /// <summary> 王癞数量:1 </summary>
        private CardGroup TryGetValid411_WildcardCount1b(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<DividedCard> newDividedList = null;
            // Needs a natural four; the wildcard is not turned into anything.
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 4, out newDividedList);

            if (dividedCard != null)
            {
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                    return null;

                List<CardInfo> cardInfoSum = new List<CardInfo>();

                cardInfoSum.AddRange(dividedCard.CardList);

                // The wildcard is added without WildcardNumChange2DestNum, so it keeps its own
                // value and serves as one attached card.
                cardInfoSum.AddRange(laiziList);

                // Only the first remaining group is added as the second attached card; any further
                // groups in newDividedList are not included.
                cardInfoSum.AddRange(newDividedList[0].CardList);

                return new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0);
            }

            return null;
        }
        /// <summary> 王癞数量:2 </summary>
        private CardGroup TryGetValid411_WildcardCount2a(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<DividedCard> newDividedList = null;
            // Triple-based variant for two wildcards: one wildcard completes the four, and the
            // other one joins the attachments.
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 3, out newDividedList);

            if (dividedCard != null)
            {
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                    return null;

                List<CardInfo> cardInfoSum = new List<CardInfo>();

                // newDividedList[0] is read without a count check, so this path relies on at least
                // one group remaining besides the triple.
                DividedCard otherDividedCard = newDividedList[0];

                cardInfoSum.AddRange(dividedCard.CardList);

                List<CardInfo> laiziListCopy = CopyCardInfoList(laiziList);
                // The first wildcard takes the triple's number. The second copies the other
                // group's number, so the attached cards become that group's card plus a wildcard
                // of the same number.
                laiziListCopy[0].WildcardNumChange2DestNum(dividedCard.SortedNum);
                laiziListCopy[1].WildcardNumChange2DestNum(otherDividedCard.SortedNum);

                cardInfoSum.AddRange(laiziListCopy);

                cardInfoSum.AddRange(otherDividedCard.CardList);

                return new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0);
            }

            return null;
        }
        /// <summary> 王癞数量:2 </summary>
        private List<CardGroup> TryGetValid411_WildcardCount2b(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<DividedCard> newDividedList = null;
            // Needs two distinct pairs. The second one is searched only in the remainder after the
            // first, so a hand with one pair returns null here and is handled by 2d instead.
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 2, out newDividedList);

            if (dividedCard != null)
            {
                List<DividedCard> newDividedList2 = null;
                DividedCard dividedCard2 = FindDividedCardByCount(newDividedList, 2, out newDividedList2);

                if (dividedCard2 == null)
                    return null;

                List<CardGroup> cardGroupList = new List<CardGroup>();

                // First candidate: the first pair plus both wildcards set to its number form the
                // four, and the second pair is attached. Example: pairs of 5 and 9 give a four of
                // 5 with 9,9 attached, and then a four of 9 with 5,5 attached, each kept only if
                // it beats the played group.
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    List<CardInfo> cardInfoSum1 = new List<CardInfo>();
                    cardInfoSum1.AddRange(dividedCard.CardList);

                    List<CardInfo> laiziListCopy1 = CopyCardInfoList(laiziList);
                    laiziListCopy1[0].WildcardNumChange2DestNum(dividedCard.SortedNum);
                    laiziListCopy1[1].WildcardNumChange2DestNum(dividedCard.SortedNum);

                    cardInfoSum1.AddRange(laiziListCopy1);

                    cardInfoSum1.AddRange(dividedCard2.CardList);

                    cardGroupList.Add(new CardGroup(cardInfoSum1, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0));
                }

                // lv is reused for the second pair, so each candidate carries the level of the
                // pair that became its four.
                lv = GetCardLvBySortedNum(dividedCard2.SortedNum);
                if (IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    List<CardInfo> cardInfoSum2 = new List<CardInfo>();
                    cardInfoSum2.AddRange(dividedCard.CardList);

                    List<CardInfo> laiziListCopy2 = CopyCardInfoList(laiziList);
                    laiziListCopy2[0].WildcardNumChange2DestNum(dividedCard2.SortedNum);
                    laiziListCopy2[1].WildcardNumChange2DestNum(dividedCard2.SortedNum);

                    cardInfoSum2.AddRange(laiziListCopy2);

                    cardInfoSum2.AddRange(dividedCard2.CardList);

                    cardGroupList.Add(new CardGroup(cardInfoSum2, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0));
                }

                // Returns null rather than an empty list when neither pair's four beats the played
                // group.
                if (cardGroupList.Count > 0)
                    return cardGroupList;
            }

            return null;
        }
        /// <summary> 王癞数量:2 </summary>
        private CardGroup TryGetValid411_WildcardCount2c(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<DividedCard> newDividedList = null;
            // With a natural four, both wildcards are attached unchanged, and the groups in
            // newDividedList are not added.
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 4, out newDividedList);

            if (dividedCard != null)
            {
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                    return null;

                List<CardInfo> cardInfoSum = new List<CardInfo>();

                cardInfoSum.AddRange(laiziList);

                cardInfoSum.AddRange(dividedCard.CardList);

                return new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0);
            }

            return null;
        }
        /// <summary> 王癞数量:2 </summary>
        private CardGroup TryGetValid411_WildcardCount2d(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<DividedCard> newDividedList = null;
            // A single pair plus both wildcards retargeted to its number forms the four; every
            // other group is attached as is.
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 2, out newDividedList);

            if (dividedCard != null)
            {
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                    return null;

                List<CardInfo> cardInfoSum = new List<CardInfo>();

                List<CardInfo> laiziListCopy = CopyCardInfoList(laiziList);
                for (int i = 0; i < laiziListCopy.Count; i++)
                {
                    laiziListCopy[i].WildcardNumChange2DestNum(dividedCard.SortedNum);
                }

                cardInfoSum.AddRange(laiziListCopy);

                cardInfoSum.AddRange(dividedCard.CardList);

                for (int i = 0; i < newDividedList.Count; i++)
                {
                    cardInfoSum.AddRange(newDividedList[i].CardList);
                }

                return new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0);
            }

            return null;
        }
        /// <summary> 王癞数量:3 </summary>
        private List<CardGroup> TryGetValid411_WildcardCount3abc(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<DividedCard> newDividedList2 = null;
            // Both searches run over the full dividedList, and candidates are built only when the
            // hand has neither a pair nor a triple.
            DividedCard dividedCard2 = FindDividedCardByCount(dividedList, 2, out newDividedList2);

            List<DividedCard> newDividedList3 = null;
            DividedCard dividedCard3 = FindDividedCardByCount(dividedList, 3, out newDividedList3);

            if (dividedCard2 == null && dividedCard3 == null)
            {
                List<CardGroup> cardGroupList = new List<CardGroup>();

                int lv = 0;
                for (int i = 0; i < dividedList.Count; i++)
                {
                    List<CardInfo> cardInfoSum = new List<CardInfo>();

                    DividedCard dividedCard = dividedList[i];
                    // Groups whose SortedNum is 52 or 53 are skipped, so they are never made into
                    // the four, though they can still appear as attached cards.
                    if (dividedCard.SortedNum == 52 || dividedCard.SortedNum == 53)
                        continue;

                    lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                    if (IsBiggerThanPlayedCards(lv, playedCardGroup))
                    {
                        // Every candidate takes the first three groups whatever i is, so this
                        // relies on dividedList holding at least three groups. The group at i
                        // becomes a four because all three wildcards take its number. Example:
                        // singles 4, 8 and Q give up to three candidates, fours of 4, 8 and Q,
                        // each with the other two singles attached.
                        cardInfoSum.AddRange(dividedList[0].CardList);
                        cardInfoSum.AddRange(dividedList[1].CardList);
                        cardInfoSum.AddRange(dividedList[2].CardList);

                        List<CardInfo> laiziListCopy = CopyCardInfoList(laiziList);
                        laiziListCopy[0].WildcardNumChange2DestNum(dividedCard.SortedNum);
                        laiziListCopy[1].WildcardNumChange2DestNum(dividedCard.SortedNum);
                        laiziListCopy[2].WildcardNumChange2DestNum(dividedCard.SortedNum);

                        cardInfoSum.AddRange(laiziListCopy);

                        cardGroupList.Add(new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0));
                    }

                }

                if (cardGroupList.Count > 0)
                    return cardGroupList;

                return null;
            }

            return null;
        }
        /// <summary> 王癞数量:3 </summary>
        private List<CardGroup> TryGetValid411_WildcardCount3a(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<DividedCard> newDividedList1 = null;
            // Needs a pair and then a single taken from the groups left after the pair.
            DividedCard dividedCard1 = FindDividedCardByCount(dividedList, 2, out newDividedList1);

            if (dividedCard1 != null)
            {
                List<DividedCard> newDividedList2 = null;
                DividedCard dividedCard2 = FindDividedCardByCount(newDividedList1, 1, out newDividedList2);

                if (dividedCard2 == null)
                    return null;

                List<CardGroup> cardGroupList = new List<CardGroup>();

                // First candidate: two wildcards join the pair to make the four. The third
                // wildcard stays untouched and is attached together with the single.
                int lv = GetCardLvBySortedNum(dividedCard1.SortedNum);
                if (IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    List<CardInfo> cardInfoSum1 = new List<CardInfo>();
                    cardInfoSum1.AddRange(dividedCard1.CardList);

                    List<CardInfo> laiziListCopy1 = CopyCardInfoList(laiziList);
                    laiziListCopy1[0].WildcardNumChange2DestNum(dividedCard1.SortedNum);
                    laiziListCopy1[1].WildcardNumChange2DestNum(dividedCard1.SortedNum);

                    cardInfoSum1.AddRange(laiziListCopy1);

                    cardInfoSum1.AddRange(dividedCard2.CardList);

                    cardGroupList.Add(new CardGroup(cardInfoSum1, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0));
                }

                lv = GetCardLvBySortedNum(dividedCard2.SortedNum);
                // Second candidate: all three wildcards take the single's number and the pair is
                // attached. It is skipped when the single's SortedNum is 52 or 53, or when its
                // level does not beat the played group.
                if (dividedCard2.SortedNum != 52 && dividedCard2.SortedNum != 53 && IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    List<CardInfo> cardInfoSum2 = new List<CardInfo>();
                    cardInfoSum2.AddRange(dividedCard1.CardList);

                    List<CardInfo> laiziListCopy2 = CopyCardInfoList(laiziList);
                    for (int i = 0; i < laiziListCopy2.Count; i++)
                    {
                        laiziListCopy2[i].WildcardNumChange2DestNum(dividedCard2.SortedNum);
                    }
                    cardInfoSum2.AddRange(laiziListCopy2);

                    cardInfoSum2.AddRange(dividedCard2.CardList);

                    cardGroupList.Add(new CardGroup(cardInfoSum2, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0));
                }

                if (cardGroupList.Count > 0)
                    return cardGroupList;
            }

            return null;
        }
        /// <summary> 王癞数量:3 </summary>
        private CardGroup TryGetValid411_WildcardCount3b(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<DividedCard> newDividedList = null;
            // A natural triple plus the first wildcard forms the four. The other two wildcards
            // stay unchanged as the attached cards, and newDividedList is not used.
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 3, out newDividedList);

            if (dividedCard != null)
            {
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                    return null;

                List<CardInfo> cardInfoSum = new List<CardInfo>();

                cardInfoSum.AddRange(dividedCard.CardList);

                List<CardInfo> laiziListCopy = CopyCardInfoList(laiziList);
                laiziListCopy[0].WildcardNumChange2DestNum(dividedCard.SortedNum);

                cardInfoSum.AddRange(laiziListCopy);

                return new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0);
            }

            return null;
        }
        /// <summary> 王癞数量:4 </summary>
        private CardGroup TryGetValid411_WildcardCount4a(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<DividedCard> newDividedList = null;
            // A pair plus two retargeted wildcards forms the four, and the remaining two wildcards
            // are attached unchanged. Other groups in the hand are not added.
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 2, out newDividedList);

            if (dividedCard != null)
            {
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                    return null;

                List<CardInfo> cardInfoSum = new List<CardInfo>();

                cardInfoSum.AddRange(dividedCard.CardList);

                List<CardInfo> laiziListCopy = CopyCardInfoList(laiziList);
                laiziListCopy[0].WildcardNumChange2DestNum(dividedCard.SortedNum);
                laiziListCopy[1].WildcardNumChange2DestNum(dividedCard.SortedNum);

                cardInfoSum.AddRange(laiziListCopy);

                return new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0);
            }

            return null;
        }
        /// <summary> 王癞数量:4 </summary>
        private List<CardGroup> TryGetValid411_WildcardCount4b(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // Runs only with exactly two natural groups, neither of which is reported by
            // HaveJoker.
            if (dividedList.Count != 2)
                return null;

            if (HaveJoker(dividedList))
                return null;

            DividedCard dividedCard1 = dividedList[0];
            DividedCard dividedCard2 = dividedList[1];

            List<CardGroup> cardGroupList = new List<CardGroup>();

            // Indexes 0 to 2 take the first group's number and the fourth wildcard keeps its
            // value. Example: groups 6 and J give a four of 6 with J and the leftover wildcard
            // attached, then a four of J with 6 and the leftover wildcard attached.
            int lv = GetCardLvBySortedNum(dividedCard1.SortedNum);
            if (IsBiggerThanPlayedCards(lv, playedCardGroup))
            {
                List<CardInfo> cardInfoSum1 = new List<CardInfo>();

                List<CardInfo> laiziListCopy = CopyCardInfoList(laiziList);
                for (int i = 0; i < 3; i++)
                {
                    laiziListCopy[i].WildcardNumChange2DestNum(dividedCard1.SortedNum);
                }

                cardInfoSum1.AddRange(dividedCard1.CardList);

                cardInfoSum1.AddRange(laiziListCopy);

                cardInfoSum1.AddRange(dividedCard2.CardList);

                AddGroup2List(ref cardGroupList, new CardGroup(cardInfoSum1, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0), false);
            }

            // Same shape with the second group as the four. The cards are concatenated in a
            // different order, with the wildcards last.
            lv = GetCardLvBySortedNum(dividedCard2.SortedNum);
            if (IsBiggerThanPlayedCards(lv, playedCardGroup))
            {
                List<CardInfo> cardInfoSum2 = new List<CardInfo>();

                List<CardInfo> laiziListCopy = CopyCardInfoList(laiziList);
                for (int i = 0; i < 3; i++)
                {
                    laiziListCopy[i].WildcardNumChange2DestNum(dividedCard2.SortedNum);
                }

                cardInfoSum2.AddRange(dividedCard1.CardList);

                cardInfoSum2.AddRange(dividedCard2.CardList);

                cardInfoSum2.AddRange(laiziListCopy);

                AddGroup2List(ref cardGroupList, new CardGroup(cardInfoSum2, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0), false);
            }

            if (cardGroupList.Count > 0)
                return cardGroupList;

            return null;
        }
        /// <summary> 王癞数量:6 </summary>
        private List<CardGroup> TryGetValid6_TotalWild(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<CardGroup> cardGroupList = new List<CardGroup>();

            List<CardInfo> laiziListCopy = new List<CardInfo>();

            // Collects at most two distinct values: the first wildcard's SortedNum and the first
            // later SortedNum that differs from it, after which the loop breaks.
            List<int> sortedNumList = new List<int>();
            sortedNumList.Add(laiziList[0].SortedNum);
            for (int i = 0; i < laiziList.Count; i++)
            {
                if (laiziList[i].SortedNum != sortedNumList[0])
                {
                    sortedNumList.Add(laiziList[i].SortedNum);
                    break;
                }
            }

            int lv = 0;

            if (playedCardGroup == null)
            {
                // Candidates are built only when two distinct values exist, so six wildcards of
                // one value produce nothing and null is returned.
                if (sortedNumList.Count > 1)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        laiziListCopy = CopyCardInfoList(laiziList);

                        List<CardInfo> cardInfoSum = new List<CardInfo>();

                        lv = GetCardLvBySortedNum(sortedNumList[i]);

                        // Retargeting goes by position, not by each wildcard's own value: indexes
                        // 0 to 3 form the four and 4 and 5 the attached pair. Example: values 3
                        // and 7 give a four of 3 with two 7s, then a four of 7 with two 3s.
                        laiziListCopy[0].WildcardNumChange2DestNum(sortedNumList[i]);
                        laiziListCopy[1].WildcardNumChange2DestNum(sortedNumList[i]);
                        laiziListCopy[2].WildcardNumChange2DestNum(sortedNumList[i]);
                        laiziListCopy[3].WildcardNumChange2DestNum(sortedNumList[i]);

                        laiziListCopy[4].WildcardNumChange2DestNum(sortedNumList[1 - i]);
                        laiziListCopy[5].WildcardNumChange2DestNum(sortedNumList[1 - i]);

                        cardInfoSum.AddRange(laiziListCopy);

                        cardGroupList.Add(new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0));
                    }
                }

                if (cardGroupList.Count > 0)
                    return cardGroupList;

                return null;
            }
            else
            {
                // With a played group, the same two candidates are tried, but each is kept only if
                // its level beats that group.
                if (sortedNumList.Count > 1)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        laiziListCopy = CopyCardInfoList(laiziList);

                        List<CardInfo> cardInfoSum = new List<CardInfo>();

                        lv = GetCardLvBySortedNum(sortedNumList[i]);
                        if (IsBiggerThanPlayedCards(lv, playedCardGroup))
                        {
                            laiziListCopy[0].WildcardNumChange2DestNum(sortedNumList[i]);
                            laiziListCopy[1].WildcardNumChange2DestNum(sortedNumList[i]);
                            laiziListCopy[2].WildcardNumChange2DestNum(sortedNumList[i]);
                            laiziListCopy[3].WildcardNumChange2DestNum(sortedNumList[i]);

                            laiziListCopy[4].WildcardNumChange2DestNum(sortedNumList[1 - i]);
                            laiziListCopy[5].WildcardNumChange2DestNum(sortedNumList[1 - i]);

                            cardInfoSum.AddRange(laiziListCopy);

                            cardGroupList.Add(new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0));
                        }
                    }
                }

                if (cardGroupList.Count > 0)
                    return cardGroupList;
            }

            return null;
        }
        /// <summary> 最大牌型 </summary>
        private CardGroup TryGetValid411_Biggest(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // Always targets SortedNum 13 and returns null at once when a four of that level would
            // not beat the played group.
            int lv = GetCardLvBySortedNum(13);
            if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                return null;

            DividedCard foundCard = null;
            // Finds the natural group of number 13, if the hand has one, so fewer wildcards are
            // needed.
            for (int i = 0; i < dividedList.Count; i++)
            {
                DividedCard card = dividedList[i];
                if (card.SortedNum == 13)
                {
                    foundCard = card;
                    break;
                }
            }

            List<CardInfo> cardInfoSum = new List<CardInfo>();

            List<CardInfo> laiziListCopy = CopyCardInfoList(laiziList);

            if (foundCard != null)
            {
                // Only 4 minus Count wildcards are retargeted, starting at index Count. With one
                // natural 13, indexes 1 to 3 become 13 and the other wildcards keep their values.
                // A natural group of four or more leaves every wildcard unchanged.
                for (int i = foundCard.Count; i < 4; i++)
                {
                    laiziListCopy[i].WildcardNumChange2DestNum(13);
                }
            }
            else
            {
                // Without a natural 13, four wildcards are needed; this path is reached only when
                // the wildcard count is 4 or 5.
                for (int i = 0; i < 4; i++)
                {
                    laiziListCopy[i].WildcardNumChange2DestNum(13);
                }
            }

            // Every group and every wildcard copy is added, so the candidate holds the whole
            // input, not just six chosen cards.
            for (int i = 0; i < dividedList.Count; i++)
            {
                cardInfoSum.AddRange(dividedList[i].CardList);
            }

            cardInfoSum.AddRange(laiziListCopy);

            return new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, lv, 0);
        }
        /// <summary> 最小牌型 </summary>
        private CardGroup TryGetValid411_Smallest(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // With no played group, the target number defaults to 1.
            int sortedNum = 1;
            if (playedCardGroup != null)
            {
                int lv = GetCardLvBySortedNum(13);
                // If the played group is already at the level of 13, this search offers nothing
                // higher.
                if (playedCardGroup.GroupLv == lv)
                    return null;

                // The target is the number one level above the played group, so no
                // IsBiggerThanPlayedCards check is needed. A target of 13 returns null; that four
                // is the one TryGetValid411_Biggest produces in the same switch cases.
                sortedNum = GetSortedNumByCardLv(playedCardGroup.GroupLv + 1);
                if (sortedNum == 13)
                    return null;
            }
            
            // Four wildcards let the four be formed even when the hand has no natural card of the
            // target number.
            if (laiziList.Count >= 4)
            {
                DividedCard foundCard = null;
                for (int i = 0; i < dividedList.Count; i++)
                {
                    DividedCard card = dividedList[i];
                    if (card.SortedNum == sortedNum)
                    {
                        foundCard = card;
                        break;
                    }
                }

                List<CardInfo> cardInfoSum = new List<CardInfo>();

                List<CardInfo> laiziListCopy = CopyCardInfoList(laiziList);

                // Uses the same fill rule as the biggest case: wildcards from index Count up to 3
                // take the target number, or the first four when no natural group of that number
                // exists.
                if (foundCard != null)
                {
                    for (int i = foundCard.Count; i < 4; i++)
                    {
                        laiziListCopy[i].WildcardNumChange2DestNum(sortedNum);
                    }
                }
                else
                {
                    for (int i = 0; i < 4; i++)
                    {
                        laiziListCopy[i].WildcardNumChange2DestNum(sortedNum);
                    }
                }

                for (int i = 0; i < dividedList.Count; i++)
                {
                    cardInfoSum.AddRange(dividedList[i].CardList);
                }

                cardInfoSum.AddRange(laiziListCopy);

                // The level is recomputed from the target number rather than from the played
                // group.
                return new CardGroup(cardInfoSum, CardGroupType.FOUR_WITH_TWO_SINGLE, GetCardLvBySortedNum(sortedNum), 0);
            }

            return null;
        }
    }
}
