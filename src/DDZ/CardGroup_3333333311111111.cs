/*
 * Searches a hand for an eight-rank chain of triples of the aircraft-with-singles type
 * (AIRCRAFT_SINGLE_CARD), using wildcards to fill ranks that hold fewer than three cards.
 * GetCandidateCardGroupList first checks the type against the played group, then runs two searches
 * over the same windows of eight consecutive dicArray entries, one from the low end and one from
 * the high end. Each search stops at the first window whose shortfall the wildcards can cover. It
 * retargets those wildcards through WildcardNumChange2DestNum and reorders the whole hand so the
 * chain cards come first. It returns a CardGroup only when that window's level beats the played
 * group.
 */
using System;
using System.Collections.Generic;

namespace DDZ
{
    //机型   飞机 三带一
    public class CardGroup_3333333311111111 : CardGroup_Base
    {
        /// <summary>
        /// Returns null when CanPlay rejects the type against the played group. Otherwise it
        /// returns a list of zero, one or two candidates. The result from the upward search comes
        /// first. The result from the downward search is added only when both searches succeed and
        /// their levels differ, so a lone downward result is dropped.
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            // The null return here means the type cannot be played at all. An empty list means the
            // type is allowed but no window qualified, so callers must handle both.
            if (!CanPlay(playedCardGroup, CardGroupType.AIRCRAFT_SINGLE_CARD))
            {
                return null;
            }

            List<CardGroup> candidateList = new List<CardGroup>();
            CardGroup candidateListMax = null;
            CardGroup candidateListMin = null;
            // The two searches are independent of each other. Each works on its own copy of
            // laiziArray and retargets wildcards only inside that copy's elements.
            candidateListMax = GetCandidateListMax_3333333311111111(laiziArray, dicArray, playedCardGroup);
            if (candidateListMax != null)
            {
                candidateList.Add(candidateListMax);
            }

            // This runs even when the upward search found nothing, but the result is used only
            // together with a non-null upward result.
            candidateListMin = GetCandidateListMin_3333333311111111(laiziArray, dicArray, playedCardGroup);

            if (candidateListMax != null && candidateListMin != null)
            {
                // When both searches settle on the same window, they produce the same level.
                // Comparing GroupLv therefore stops the same chain from being offered twice.
                if (candidateListMax.GroupLv != candidateListMin.GroupLv)
                {
                    candidateList.Add(candidateListMin);
                }
            }
            return candidateList;
        }

        /// <summary>
        /// Scans windows of eight consecutive entries starting at index i, from i = 3 upward, and
        /// stops at the first window the wildcards can complete. The window's level comes from its
        /// lowest entry, card0_3. A group is returned only if that level is above playedLv.
        /// Otherwise the result is null, even if a later window could have beaten it, because the
        /// loop breaks anyway.
        /// </summary>
        CardGroup GetCandidateListMax_3333333311111111(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            // A value of -1 when there is no played group means any level of 0 or more is
            // accepted.
            int playedLv = -1;
            if (playedCardGroup != null)
            {
                playedLv = playedCardGroup.GroupLv;
            }

            CardGroup candidateGroup = null;
            // The window needs indices i to i+7, so i runs from 3 to Count-8. Entries below index
            // 3 never start or join a window. For example, with 15 entries, i takes the values 3
            // to 7. With fewer than 11 entries, the loop never runs and the method returns null.
            for (int i = 3; i < dicArray.Count - 7; i++)
            {
                // card0_3 to card7_3 are the eight consecutive entries of the current window, from
                // the lowest index to the highest.
                DividedCard card0_3 = dicArray[i];
                DividedCard card1_3 = dicArray[i + 1];
                DividedCard card2_3 = dicArray[i + 2];
                DividedCard card3_3 = dicArray[i + 3];
                DividedCard card4_3 = dicArray[i + 4];
                DividedCard card5_3 = dicArray[i + 5];
                DividedCard card6_3 = dicArray[i + 6];
                DividedCard card7_3 = dicArray[i + 7];

                // Gives the number of wildcards this entry needs to reach three cards, with a
                // floor of zero. For example, Count 1 needs 2, and Count 4 needs 0 rather than -1.
                // The extra card in that case is moved aside later instead of cancelling another
                // entry's shortfall.
                int need0_3Num = CommonTools.MathMax(3 - card0_3.Count, 0);
                int need1_3Num = CommonTools.MathMax(3 - card1_3.Count, 0);
                int need2_3Num = CommonTools.MathMax(3 - card2_3.Count, 0);
                int need3_3Num = CommonTools.MathMax(3 - card3_3.Count, 0);
                int need4_3Num = CommonTools.MathMax(3 - card4_3.Count, 0);
                int need5_3Num = CommonTools.MathMax(3 - card5_3.Count, 0);
                int need6_3Num = CommonTools.MathMax(3 - card6_3.Count, 0);
                int need7_3Num = CommonTools.MathMax(3 - card7_3.Count, 0);

                //判断癞子数
                int restLaiziCount = laiziArray.Count - need0_3Num - need1_3Num - need2_3Num -
                    need3_3Num - need4_3Num - need5_3Num - need6_3Num - need7_3Num;//剩余癞子数
                // Collects each window entry's cards beyond its first three. They are placed after
                // the chain body so the body holds only three per rank.
                List<CardInfo> returnRestCardsList = new List<CardInfo>();

                // Example: with 3 wildcards and window counts 3,3,2,3,3,3,2,3, the shortfall is 2
                // and one wildcard is left over. A negative result skips this window without
                // changing anything.
                if (restLaiziCount >= 0)//判断癞子充足
                {
                    //复制一份癞子列表
                    List<CardInfo> copyLaiziArray = new List<CardInfo>();
                    // A fresh copy is made for each window that qualifies. Wildcards are consumed
                    // from this list, and laiziArray itself is never shortened.
                    copyLaiziArray = CopyCardInfoList(laiziArray);

                    //main
                    List<CardInfo> mainCardList = new List<CardInfo>();

                    //处理第一组66三代
                    for (int j = 0; j < card0_3.CardList.Count; j++)
                    {
                        // Indices 0 to 2 go into the chain body. Any fourth or later card of the
                        // same entry goes to returnRestCardsList.
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card0_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card0_3.CardList[j]);
                        }
                    }
                    // Wildcards are taken from the tail of the copy. Each one is retargeted to
                    // this entry's SortedNum before it joins the body, so the entry shows three
                    // cards of one rank.
                    if (need0_3Num > 0)
                    {
                        for (int j = 0; j < need0_3Num; j++)
                        {
                            // Counting back from the end, j = 0 is the last element. For example,
                            // with 5 wildcards and a need of 2, the elements at indices 4 and 3
                            // are retargeted.
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card0_3.SortedNum);

                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        // This removes exactly the tail elements just used. In the example,
                        // RemoveRange(3, 2) leaves indices 0 to 2 free for the later entries. If
                        // this step were skipped, the next entry would reuse the same wildcards.
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need0_3Num, need0_3Num);
                    }

                    //处理第二组
                    for (int j = 0; j < card1_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card1_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card1_3.CardList[j]);
                        }
                    }
                    if (need1_3Num > 0)
                    {
                        for (int j = 0; j < need1_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card1_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need1_3Num, need1_3Num);
                    }

                    //处理第三组
                    for (int j = 0; j < card2_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card2_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card2_3.CardList[j]);
                        }
                    }
                    if (need2_3Num > 0)
                    {
                        for (int j = 0; j < need2_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card2_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need2_3Num, need2_3Num);
                    }


                    //处理第四组
                    for (int j = 0; j < card3_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card3_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card3_3.CardList[j]);
                        }
                    }
                    if (need3_3Num > 0)
                    {
                        for (int j = 0; j < need3_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card3_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need3_3Num, need3_3Num);
                    }


                    //处理第五组
                    for (int j = 0; j < card4_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card4_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card4_3.CardList[j]);
                        }
                    }
                    if (need4_3Num > 0)
                    {
                        for (int j = 0; j < need4_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card4_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need4_3Num, need4_3Num);
                    }


                    //处理第六组
                    for (int j = 0; j < card5_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card5_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card5_3.CardList[j]);
                        }
                    }
                    if (need5_3Num > 0)
                    {
                        for (int j = 0; j < need5_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card5_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need5_3Num, need5_3Num);
                    }


                    //处理第七组
                    for (int j = 0; j < card6_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card6_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card6_3.CardList[j]);
                        }
                    }
                    if (need6_3Num > 0)
                    {
                        for (int j = 0; j < need6_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card6_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need6_3Num, need6_3Num);
                    }

                    //处理第八组
                    for (int j = 0; j < card7_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card7_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card7_3.CardList[j]);
                        }
                    }
                    if (need7_3Num > 0)
                    {
                        for (int j = 0; j < need7_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card7_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need7_3Num, need7_3Num);
                    }
                    // Order so far: the chain body of eight ranks in window order, then the
                    // surplus cards of the window entries.
                    mainCardList.AddRange(returnRestCardsList);



                    //最后返回主体
                    for (int j = 0; j < copyLaiziArray.Count; j++)
                    {
                        // Any wildcards left unused are set to their own SortedNum before they are
                        // appended. This keeps them from carrying a target left over from an
                        // earlier assignment.
                        copyLaiziArray[j].WildcardNumChange2DestNum(copyLaiziArray[j].SortedNum);
                    }
                    mainCardList.AddRange(copyLaiziArray);

                    // Then every entry outside the window is appended, so mainCardList ends up
                    // holding the whole hand with the chain body first.
                    for (int j = 0; j < dicArray.Count; j++)
                    {
                        // The eight inequalities exclude exactly the window indices i to i+7.
                        // Those entries' cards have already been placed.
                        if(j!= i && j != i+1 && j != i +2 && j != i+3 && j != i+4 && j != i+5 && j != i+6 && j != i +7)
                        {
                            mainCardList.AddRange(dicArray[j].CardList);
                        }
                    }

                    // The level comes from card0_3, the lowest-index entry in the window.
                    int cardLv = GetCardLvBySortedNum(card0_3.SortedNum);

                    //能否出得过上家牌
                    if (cardLv > playedLv)
                    {
                        // The final constructor argument is passed as 0 here. The downward search
                        // passes the same value.
                        candidateGroup = 
                            new CardGroup(mainCardList, 
                            CardGroupType.AIRCRAFT_SINGLE_CARD, cardLv, 0);
                    }
                    // The loop breaks as soon as the wildcards suffice for a window, whether or
                    // not the level check passed. Higher windows are therefore never tried.
                    break;
                }
            }

            // This is null when no window had enough wildcards, or when the first window that did
            // had a level at or below playedLv.
            return candidateGroup;
        }

        /// <summary>
        /// Mirrors the upward search but walks i from the top of dicArray downward. The window is
        /// i-7 to i, and the level is taken from card7_3, the lowest-index entry. With 15 entries,
        /// i runs from 14 to 10, so window starts 7 to 3 are visited. These are the same windows
        /// the upward search visits, in reverse order.
        /// </summary>
        CardGroup GetCandidateListMin_3333333311111111(List<CardInfo> laiziArray, List<DividedCard> dicArray, CardGroup playedCardGroup)
        {
            int playedLv = -1;
            if (playedCardGroup != null)
            {
                playedLv = playedCardGroup.GroupLv;
            }

            // A single copy is made before the loop rather than one per window. This works because
            // a window that fails the count check consumes nothing, and the first window that
            // passes ends the loop.
            List<CardInfo> copyLaiziArray = new List<CardInfo>();
            copyLaiziArray = CopyCardInfoList(laiziArray);

            CardGroup candidateGroup = null;
            // The condition i > 9 puts the lowest window at indices 3 to 10, which matches the
            // upward search's first window. With fewer than 11 entries, the loop never runs.
            for (int i = dicArray.Count - 1; i > 9; i--)
            {
                // Here card0_3 is the highest index and card7_3 the lowest, so the body is built
                // from the top rank downward.
                DividedCard card0_3 = dicArray[i];
                DividedCard card1_3 = dicArray[i - 1];
                DividedCard card2_3 = dicArray[i - 2];
                DividedCard card3_3 = dicArray[i - 3];
                DividedCard card4_3 = dicArray[i - 4];
                DividedCard card5_3 = dicArray[i - 5];
                DividedCard card6_3 = dicArray[i - 6];
                DividedCard card7_3 = dicArray[i - 7];


                // Same rule as the upward search: each entry needs three cards, and counts above
                // three add nothing.
                int need0_3Num = CommonTools.MathMax(3 - card0_3.Count, 0);
                int need1_3Num = CommonTools.MathMax(3 - card1_3.Count, 0);
                int need2_3Num = CommonTools.MathMax(3 - card2_3.Count, 0);
                int need3_3Num = CommonTools.MathMax(3 - card3_3.Count, 0);
                int need4_3Num = CommonTools.MathMax(3 - card4_3.Count, 0);
                int need5_3Num = CommonTools.MathMax(3 - card5_3.Count, 0);
                int need6_3Num = CommonTools.MathMax(3 - card6_3.Count, 0);
                int need7_3Num = CommonTools.MathMax(3 - card7_3.Count, 0);


                //判断癞子数
                int restLaiziCount = copyLaiziArray.Count - need0_3Num - need1_3Num - need2_3Num -
                    need3_3Num - need4_3Num - need5_3Num - need6_3Num - need7_3Num;//剩余癞子数
                List<CardInfo> returnRestCardsList = new List<CardInfo>();

                // The count is checked against the shared copy. Because nothing has been taken
                // from it yet, this equals laiziArray.Count.
                if (restLaiziCount >= 0)//判断癞子充足
                {
                    //main
                    List<CardInfo> mainCardList = new List<CardInfo>();

                    //处理第一组66三代
                    for (int j = 0; j < card0_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card0_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card0_3.CardList[j]);
                        }
                    }
                    // Wildcards come from the tail of the shared copy. Each is retargeted to this
                    // entry's SortedNum and then removed, so later entries in the window draw from
                    // what remains.
                    if (need0_3Num > 0)
                    {
                        for (int j = 0; j < need0_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card0_3.SortedNum);

                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        // Removing the same tail range keeps copyLaiziArray.Count - j - 1 pointed
                        // at unused wildcards for the next entry.
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need0_3Num, need0_3Num);
                    }



                    //处理第二组
                    for (int j = 0; j < card1_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card1_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card1_3.CardList[j]);
                        }
                    }
                    if (need1_3Num > 0)
                    {
                        for (int j = 0; j < need1_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card1_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need1_3Num, need1_3Num);
                    }

                    //处理第三组
                    for (int j = 0; j < card2_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card2_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card2_3.CardList[j]);
                        }
                    }
                    if (need2_3Num > 0)
                    {
                        for (int j = 0; j < need2_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card2_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need2_3Num, need2_3Num);
                    }


                    //处理第四组
                    for (int j = 0; j < card3_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card3_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card3_3.CardList[j]);
                        }
                    }
                    if (need3_3Num > 0)
                    {
                        for (int j = 0; j < need3_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card3_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need3_3Num, need3_3Num);
                    }


                    //处理第五组
                    for (int j = 0; j < card4_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card4_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card4_3.CardList[j]);
                        }
                    }
                    if (need4_3Num > 0)
                    {
                        for (int j = 0; j < need4_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card4_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need4_3Num, need4_3Num);
                    }


                    //处理第六组
                    for (int j = 0; j < card5_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card5_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card5_3.CardList[j]);
                        }
                    }
                    if (need5_3Num > 0)
                    {
                        for (int j = 0; j < need5_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card5_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need5_3Num, need5_3Num);
                    }


                    //处理第七组
                    for (int j = 0; j < card6_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card6_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card6_3.CardList[j]);
                        }
                    }
                    if (need6_3Num > 0)
                    {
                        for (int j = 0; j < need6_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card6_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need6_3Num, need6_3Num);
                    }

                    //处理第八组
                    for (int j = 0; j < card7_3.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            returnRestCardsList.Add(card7_3.CardList[j]);
                        }
                        else
                        {
                            mainCardList.Add(card7_3.CardList[j]);
                        }
                    }
                    if (need7_3Num > 0)
                    {
                        for (int j = 0; j < need7_3Num; j++)
                        {
                            copyLaiziArray[copyLaiziArray.Count - j - 1].
                                WildcardNumChange2DestNum(card7_3.SortedNum);
                            mainCardList.Add(copyLaiziArray[copyLaiziArray.Count - j - 1]);
                        }
                        copyLaiziArray.RemoveRange(copyLaiziArray.Count - need7_3Num, need7_3Num);
                    }

                    // The surplus cards beyond three per window entry follow the eight-rank body.
                    mainCardList.AddRange(returnRestCardsList);



                    //最后返回主体
                    for (int j = 0; j < copyLaiziArray.Count; j++)
                    {
                        // Leftover wildcards are pointed back at their own SortedNum before they
                        // are appended after the body and surplus cards.
                        copyLaiziArray[j].WildcardNumChange2DestNum(copyLaiziArray[j].SortedNum);
                    }
                    mainCardList.AddRange(copyLaiziArray);

                    // The remaining entries are appended in ascending index order, skipping the
                    // eight window indices i-7 to i.
                    for (int j = 0; j < dicArray.Count; j++)
                    {
                        if (j != i && j != i - 1 && j != i - 2 && j != i - 3 && j != i - 4 && j != i - 5 && j != i - 6 && j != i - 7)
                        {
                            mainCardList.AddRange(dicArray[j].CardList);
                        }
                    }

                    // card7_3 is dicArray[i-7], the lowest entry of the window. Both searches
                    // therefore rate a window by its lowest entry, and the same window gives the
                    // same level either way.
                    int cardLv = GetCardLvBySortedNum(card7_3.SortedNum);

                    //能否出得过上家牌
                    if (cardLv > playedLv)
                    {
                        candidateGroup =
                            new CardGroup(mainCardList,
                            CardGroupType.AIRCRAFT_SINGLE_CARD, cardLv, 0);
                    }
                    // As in the upward search, the first window with enough wildcards ends the
                    // scan even when its level does not beat playedLv.
                    break;
                }
            }

            // This is null if no window could be completed, or if the highest completable window
            // did not beat the played group.
            return candidateGroup;
        }
    }
}
