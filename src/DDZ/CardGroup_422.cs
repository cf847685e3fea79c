/*
 * Finds the ways a hand of wildcards and same-value stacks can be played as four of a kind with
 * two pairs (FOUR_WITH_TWO_PAIR). GetCandidateCardGroupList rejects a mismatched played type and
 * any hand holding a joker, then TryGetValid422 builds the candidates. With GameCommon.FOUR
 * wildcards and at most two stacks it first builds a highest and a lowest group. It then builds
 * either an all-wildcard group, or one group for each stack that can be topped up to four while
 * the rest still form two pairs. Every candidate goes through AddGroup2List, which drops repeats
 * by level or by identical card numbers, and an empty result comes back as null.
 */
using System.Collections.Generic;


namespace DDZ
{
    public class CardGroup_422 : CardGroup_Base
    {
        /// <summary>
        /// Returns null rather than an empty list whenever no group can be made, including when any
        /// non-empty stack holds a joker.
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupType.FOUR_WITH_TWO_PAIR))
            {
                return null;
            }

            if (HaveJoker(dividedList))
            {
                return null;
            }

            return TryGetValid422(laiziList, dividedList, playedCardGroup);
        }

        List<CardGroup> TryGetValid422(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<CardGroup> resultList = new List<CardGroup>();
            // These are the levels of the sorted values 13, 1, 12, 2, 11 and 3, used below as the
            // bounds for the highest and lowest groups that four wildcards can form.
            int maxLv = GetCardLvBySortedNum(13);
            int destLv2 = GetCardLvBySortedNum(1);
            int destLv3 = GetCardLvBySortedNum(12);
            int destLv4 = GetCardLvBySortedNum(2);
            int destLv5 = GetCardLvBySortedNum(11);
            int destLv6 = GetCardLvBySortedNum(3);
            int destLv;
            CardGroup maxCardGroup = null;

            if (laiziList.Count == GameCommon.FOUR)
            {
                // In this case the four wildcards make the quad, so only their value has to be
                // chosen. The block does not return, so the general search below still runs
                // afterwards.
                if (dividedList.Count == 1 || (dividedList.Count == 2 && dividedList[0].Count == 2))
                {
                    destLv = maxLv;
                    bool have2 = false;
                    bool have1 = false;
                    // Chooses the highest value. If stacks hold both 13 and 12 the wildcards
                    // become 11; if only 13 is held they become 12 at level destLv3; otherwise
                    // they become 13 at maxLv.
                    for (int i = 0; i < dividedList.Count; i++)
                    {
                        if (dividedList[i].CardList[0].SortedNum == 13)
                        {
                            have2 = true;
                            destLv = destLv3;
                        }
                        if (dividedList[i].CardList[0].SortedNum == 12)
                        {
                            have1 = true;
                        }
                    }
                    if (have2 && have1)
                    {
                        destLv = destLv5;
                    }
                    List<CardInfo> newLaiziList = CopyCardInfoList(laiziList);
                    for (int i = 0; i < newLaiziList.Count; i++)
                    {
                        if (have2)
                        {
                            if (have1)
                            {
                                newLaiziList[i].WildcardNumChange2DestNum(11);
                            }
                            else
                            {
                                newLaiziList[i].WildcardNumChange2DestNum(12);
                            }
                        }
                        else
                        {
                            newLaiziList[i].WildcardNumChange2DestNum(13);
                        }
                    }
                    List<CardInfo> allList = new List<CardInfo>();
                    allList.AddRange(newLaiziList);
                    for (int i = 0; i < dividedList.Count; i++)
                    {
                        allList.AddRange(dividedList[i].CardList);
                    }
                    // AddGroup2List rejects equal levels, so a lowest group at this same level is
                    // dropped when it is added at the end.
                    AddGroup2List(ref resultList, new CardGroup(allList, CardGroupType.FOUR_WITH_TWO_PAIR, destLv));

                    // Chooses the lowest value: one level above the played group, or the level of
                    // sorted value 1 when nothing was played. It is raised to at least the level
                    // of 2 when a stack holds 1, and to at least the level of 3 when a stack of 2
                    // comes at or after a stack of 1 in list order.
                    destLv = destLv2;
                    if (playedCardGroup != null)
                    {
                        destLv = playedCardGroup.GroupLv + 1;
                    }
                    bool have1_Max = false;
                    for (int i = 0; i < dividedList.Count; i++)
                    {
                        if (dividedList[i].CardList[0].SortedNum == 1)
                        {
                            have1_Max = true;
                            destLv = System.Math.Max(destLv, destLv4);
                        }
                        if (have1_Max)
                        {
                            if (dividedList[i].CardList[0].SortedNum == 2)
                            {
                                destLv = System.Math.Max(destLv, destLv6);
                            }
                        }
                    }

                    // The lowest group is built only while its level stays below the level of 13.
                    // It is kept in maxCardGroup and added at the very end of the method.
                    if (destLv < maxLv)
                    {
                        int destSortedNum = GetSortedNumByCardLv(destLv);
                        List<CardInfo> newLaiziList2 = CopyCardInfoList(laiziList);
                        for (int i = 0; i < newLaiziList2.Count; i++)
                        {
                            newLaiziList2[i].WildcardNumChange2DestNum(destSortedNum);
                        }
                        List<CardInfo> allList2 = new List<CardInfo>();
                        allList2.AddRange(newLaiziList2);
                        for (int i = 0; i < dividedList.Count; i++)
                        {
                            allList2.AddRange(dividedList[i].CardList);
                        }
                        maxCardGroup = new CardGroup(allList2, CardGroupType.FOUR_WITH_TWO_PAIR, destLv);
                    }
                }
            }

            // Each stack tried below takes its own copy of the wildcards, because a wildcard is
            // changed in place.
            List<CardInfo> newLaiziList_Else = CopyCardInfoList(laiziList);
            // Eight wildcards alone make the whole group; its level is the higher level of the first
            // two distinct sorted values among them.
            if (newLaiziList_Else.Count == GameCommon.EIGHT)
            {
                List<int> lzServerNumList = new List<int>();
                lzServerNumList.Add(newLaiziList_Else[0].SortedNum);
                for (int i = 0; i < newLaiziList_Else.Count; i++)
                {
                    if (newLaiziList_Else[i].SortedNum != lzServerNumList[0])
                    {
                        lzServerNumList.Add(newLaiziList_Else[i].SortedNum);
                        break;
                    }
                }
                List<CardInfo> allList3 = new List<CardInfo>();
                allList3.AddRange(newLaiziList_Else);
                int groupLv = (GetCardLvBySortedNum(lzServerNumList[0]) > GetCardLvBySortedNum(lzServerNumList[1]) ? GetCardLvBySortedNum(lzServerNumList[0]) : GetCardLvBySortedNum(lzServerNumList[1]));
                // With a played group, the all-wildcard group must be strictly higher; with none
                // it is always offered.
                if (playedCardGroup != null)
                {
                    if (groupLv > playedCardGroup.GroupLv)
                    {
                        AddGroup2List(ref resultList, new CardGroup(allList3, CardGroupType.FOUR_WITH_TWO_PAIR, groupLv));
                    }
                }
                else
                {
                    AddGroup2List(ref resultList, new CardGroup(allList3, CardGroupType.FOUR_WITH_TWO_PAIR, groupLv));
                }
            }
            else
            {
                // General case: each stack in list order is tried as the quad, stopping at the
                // first stack whose sorted value exceeds 13.
                for (int i = 0; i < dividedList.Count; i++)
                {
                    DividedCard xx = dividedList[i];
                    if (xx.SortedNum > 13)
                    {
                        break;
                    }
                    // Counts the wildcards needed to complete the quad: a stack of three needs
                    // one, and a stack of one needs three.
                    int needWildcardCount = 4 - xx.Count;
                    if (needWildcardCount <= newLaiziList_Else.Count)
                    {
                        List<CardInfo> candidateDDWZ_List = new List<CardInfo>();
                        DividedCard cell = dividedList[i];
                        destLv = GetCardLvBySortedNum(cell.SortedNum);
                        candidateDDWZ_List.AddRange(cell.CardList);
                        List<CardInfo> candidateWildcardList = new List<CardInfo>();
                        // Each stack gets a fresh copy, so wildcards converted while trying an
                        // earlier stack are not reused here.
                        candidateWildcardList.AddRange(CopyCardInfoList(newLaiziList_Else));
                        if (needWildcardCount > 0)
                        {
                            for (int j = 0; j < needWildcardCount; j++)
                            {
                                // Wildcards are converted from the end of the copy and those same
                                // entries are removed, so the leftover wildcards are the front of
                                // the list.
                                candidateWildcardList[candidateWildcardList.Count - j - 1].WildcardNumChange2DestNum(cell.SortedNum);
                                candidateDDWZ_List.Add(candidateWildcardList[candidateWildcardList.Count - j - 1]);
                            }
                            candidateWildcardList.RemoveRange(candidateWildcardList.Count - needWildcardCount, needWildcardCount);
                        }

                        // The other stacks plus the leftover wildcards must form exactly two
                        // pairs, or CheckDoubles returns an empty list. Example with stacks of
                        // sorted values 5,5,5 / 8,8 / 10 and two wildcards: one wildcard completes
                        // 5555 and the other pairs the 10.
                        List<CardInfo> lastCandidateList = CheckDoubles(GetSubArrayExceptIndex(dividedList, new List<int>() { i }), 2, candidateWildcardList);
                        if (lastCandidateList.Count == GameCommon.FOUR)
                        {
                            candidateDDWZ_List.AddRange(lastCandidateList);
                            List<CardInfo> realCardGroup = candidateDDWZ_List;
                            // The level is the quad's level, so AddGroup2List keeps at most one
                            // group per quad value.
                            AddGroup2List(ref resultList, new CardGroup(realCardGroup, CardGroupType.FOUR_WITH_TWO_PAIR, destLv));
                        }

                    }
                }

            }
            // The lowest group is added last with getMax false, so it is dropped if a group of the
            // same level or with the same card numbers is already present.
            AddGroup2List(ref resultList, maxCardGroup, false);

            if (resultList.Count > 0)
            {
                return resultList;
            }
            return null;
        }

    }
}
