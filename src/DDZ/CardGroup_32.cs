/*
 * Builds candidate three-with-a-pair plays (CardGroupType.THREE_WITH_ONE_PAIR) from a hand split
 * into wildcard cards (laiziList) and groups of real cards with the same value (dividedList). Each
 * candidate must also beat playedCardGroup. GetCandidateCardGroupList first rejects hands that
 * cannot fit this shape, then picks TryGetValid32_* builders by wildcard count. Each builder
 * returns null or a group whose level comes from GetCardLvBySortedNum and is checked with
 * IsBiggerThanPlayedCards. Builders assign wildcard values with WildcardNumChange2DestNum on lists
 * returned by CopyCardInfoList. Non-null results are gathered through AddGroup2List and
 * AddGroupList2List.
 */
using System;
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 三带二
    /// </summary>
    public class CardGroup_32 : CardGroup_Base
    {
        /// <summary>
        /// Returns null when CanPlay refuses this type, when dividedList has three or more groups,
        /// or when any group has sorted number 52 or 53. Otherwise it returns a list that may be
        /// empty. Each wildcard case adds whatever its builders produce, so two wildcards can yield
        /// up to three candidates, one per builder that succeeds.
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList(
                    List<CardInfo> laiziList,
                    List<DividedCard> dividedList,
                    CardGroup playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupType.THREE_WITH_ONE_PAIR))
            {
                return null;
            }

            // Five cards of this shape hold at most two distinct real values, so a third real
            // group cannot be placed.
            if (dividedList.Count >= 3)//无法组成三带二
            {
                return null;

            }
            // A single group with sorted number 52 or 53 rules out the whole hand, whatever the
            // wildcards could stand for.
            foreach (DividedCard value in dividedList)
            {
                if (value.SortedNum == 52 || value.SortedNum == 53)
                {
                    return null;
                }
            }
            
            List<CardGroup> ret = new List<CardGroup>();
            // Three wildcards try both orientations of two real groups plus the fixed-value
            // Biggest and Smallest plays. Four wildcards try only Biggest and Smallest. Five go to
            // TryGetValid5_TotalWild. A count above five reaches default and returns the empty
            // list.
            switch (laiziList.Count)
            {
                case 0://没有癞子
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount0(dividedList, playedCardGroup));
                    break;
                case 1://1个癞子
                    AddGroupList2List(ref ret, TryGetValid32_WildcardCount1a(laiziList, dividedList, playedCardGroup));//凑2替癞子
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount1b(laiziList, dividedList, playedCardGroup));//直接拿一个对子加上单个癞子
                    break;
                case 2://2个癞子
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount2a(laiziList, dividedList, playedCardGroup));//两个癞子当单张
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount2b(laiziList, dividedList, playedCardGroup));//两个癞子当对子
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount2c(laiziList, dividedList, playedCardGroup));//癞子当三张
                    break;
                case 3://3个癞子
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount3a(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid32_WildcardCount3b(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid32_Biggest(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid32_Smallest(laiziList, dividedList, playedCardGroup));
                    break;
                case 4:
                    AddGroup2List(ref ret, TryGetValid32_Biggest(laiziList, dividedList, playedCardGroup));
                    AddGroup2List(ref ret, TryGetValid32_Smallest(laiziList, dividedList, playedCardGroup));
                    break;
                case 5://总共5个癞子，通配牌
                    AddGroupList2List(ref ret, TryGetValid5_TotalWild(laiziList, dividedList, playedCardGroup));
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// 尝试获取三带二——0个癞子
        /// </summary>
        /// <param name="dividedList">按牌序数值分好的牌组</param>
        /// <param name="playedCardGroup">要超过的牌</param>
        private CardGroup TryGetValid32_WildcardCount0(List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            //没有癞子的情况
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 3, out List<DividedCard> restList);
            // The triple must come with exactly one other group in restList, and that group must
            // have two cards. For example, 7-7-7 with 9-9 passes, while 7-7-7 with a lone 9 fails
            // the count check and gives null.
            if (dividedCard != null && 1 == restList.Count && 2 == restList[0].Count)
            {
                // The play's level is taken from the triple's value, never the pair's.
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    return null;
                }
                List<CardInfo> newCardList = new List<CardInfo>();
                newCardList.AddRange(dividedCard.CardList);
                newCardList.AddRange(restList[0].CardList);

                return new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv);
            }
            return null;
        }



        /// <summary>
        /// 尝试获取三带二——1个癞子
        /// </summary>
        /// <param name="laiziList">癞子牌列表</param>
        /// <param name="dividedList">按牌序数值分好的牌组</param>
        /// <param name="playedCardGroup">要超过的牌</param>
        private List<CardGroup> TryGetValid32_WildcardCount1a(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            //凑2替癞子
            DividedCard dividedCard1 = FindDividedCardByCount(dividedList, 2, out List<DividedCard> restList1);
            // Needs two groups of two. The one wildcard can raise either pair to a triple, so both
            // orientations are built. For example, 5-5 and 8-8 give 5-5-5 with 8-8, and 8-8-8 with
            // 5-5. Each orientation is kept only if its triple beats playedCardGroup.
            if (dividedCard1 != null)
            {
                DividedCard dividedCard2 = FindDividedCardByCount(restList1, 2, out List<DividedCard> restList2);
                if (dividedCard2 == null)
                {
                    return null;
                }
                else
                {
                    List<CardGroup> retList = new List<CardGroup>();
                    // First orientation: the wildcard joins dividedCard1, whose value sets the
                    // level.
                    int lv = GetCardLvBySortedNum(dividedCard1.SortedNum);
                    if (IsBiggerThanPlayedCards(lv, playedCardGroup))
                    {
                        List<CardInfo> newCardList = new List<CardInfo>();
                        List<CardInfo> tempList = CopyCardInfoList(laiziList);
                        tempList[0].WildcardNumChange2DestNum(dividedCard1.SortedNum);
                        newCardList.AddRange(tempList);
                        newCardList.AddRange(dividedCard1.CardList);
                        newCardList.AddRange(dividedCard2.CardList);
                        retList.Add(new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv));
                    }
                    // Second orientation: the wildcard joins dividedCard2 instead, so the level is
                    // recomputed from that group.
                    lv = GetCardLvBySortedNum(dividedCard2.SortedNum);
                    if (IsBiggerThanPlayedCards(lv, playedCardGroup))
                    {
                        List<CardInfo> newCardList = new List<CardInfo>();
                        List<CardInfo> tempList = CopyCardInfoList(laiziList);
                        tempList[0].WildcardNumChange2DestNum(dividedCard2.SortedNum);
                        newCardList.AddRange(tempList);
                        newCardList.AddRange(dividedCard1.CardList);
                        newCardList.AddRange(dividedCard2.CardList);
                        retList.Add(new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv));
                    }

                    // An empty retList becomes null, so the caller gets null rather than an empty
                    // list when neither orientation is high enough.
                    if (retList.Count > 0)
                    {
                        return retList;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Takes a real triple and sets the wildcard to restList[0]'s value, making it that group's
        /// partner. For example, 6-6-6 plus a single 10 becomes 6-6-6 with 10-10, at the level of
        /// 6.
        /// </summary>
        private CardGroup TryGetValid32_WildcardCount1b(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            //直接拿一个对子加上单个癞子
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 3, out List<DividedCard> restList);

            if (dividedCard != null)
            {
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    return null;
                }
                List<CardInfo> newCardList = new List<CardInfo>();
                List<CardInfo> tempList = CopyCardInfoList(laiziList);
                tempList[0].WildcardNumChange2DestNum(restList[0].SortedNum);
                newCardList.AddRange(dividedCard.CardList);
                newCardList.AddRange(tempList);
                newCardList.AddRange(restList[0].CardList);
                return new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv);
            }

            return null;

        }




        /// <summary>
        /// 尝试获取三带二——2个癞子
        /// </summary>
        /// <param name="laiziList">癞子牌列表</param>
        /// <param name="dividedList">按牌序数值分好的牌组</param>
        /// <param name="playedCardGroup">要超过的牌</param>
        private CardGroup TryGetValid32_WildcardCount2a(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            //2个癞子当一张算
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 2, out List<DividedCard> restList);

            // The real pair becomes the triple. One wildcard takes the pair's value and the other
            // takes restList[0]'s value to complete the pair. For example, 4-4 and a J give 4-4-4
            // with J-J, at the level of 4.
            if (dividedCard != null)
            {
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    return null;
                }
                DividedCard other = restList[0];
                List<CardInfo> newCardList = new List<CardInfo>();
                newCardList.AddRange(dividedCard.CardList);
                List<CardInfo> tempList = CopyCardInfoList(laiziList);
                tempList[0].WildcardNumChange2DestNum(dividedCard.SortedNum);
                tempList[1].WildcardNumChange2DestNum(other.SortedNum);
                newCardList.AddRange(tempList);
                newCardList.AddRange(other.CardList);
                return new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv);
            }

            return null;

        }

        /// <summary>
        /// Same input shape as TryGetValid32_WildcardCount2a with the roles reversed. Both
        /// wildcards join restList[0], so that group becomes the triple and the real pair stays the
        /// pair. For example, 4-4 and a J give J-J-J with 4-4, at the level of J.
        /// </summary>
        private CardGroup TryGetValid32_WildcardCount2b(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            //2个癞子当对子算
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 2, out List<DividedCard> restList);

            if (dividedCard != null)
            {
                DividedCard other = restList[0];
                //两个癞子替换当一对
                int lv = GetCardLvBySortedNum(other.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    return null;
                }
                List<CardInfo> newCardList = new List<CardInfo>();
                newCardList.AddRange(dividedCard.CardList);
                List<CardInfo> tempList = CopyCardInfoList(laiziList);
                tempList[0].WildcardNumChange2DestNum(other.SortedNum);
                tempList[1].WildcardNumChange2DestNum(other.SortedNum);
                newCardList.AddRange(tempList);
                newCardList.AddRange(other.CardList);
                return new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv);
            }

            return null;

        }

        /// <summary>
        /// With a real triple, the two wildcards form the pair. The first takes the second's
        /// current SortedNum, and the second keeps its own value.
        /// </summary>
        private CardGroup TryGetValid32_WildcardCount2c(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            //有1个癞子替换当三 加两个癞子组成2
            DividedCard dividedCard = FindDividedCardByCount(dividedList, 3, out List<DividedCard> restList);
            if (dividedCard != null)
            {
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    return null;
                }
                List<CardInfo> newCardList = new List<CardInfo>();
                List<CardInfo> tempList = CopyCardInfoList(laiziList);
                tempList[0].WildcardNumChange2DestNum(tempList[1].SortedNum);
                newCardList.AddRange(tempList);
                newCardList.AddRange(dividedCard.CardList);
                return new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv);
            }

            return null;

        }




        /// <summary>
        /// 尝试获取三带二——3个癞子
        /// </summary>
        /// <param name="laiziList">癞子牌列表</param>
        /// <param name="dividedList">按牌序数值分好的牌组</param>
        /// <param name="playedCardGroup">要超过的牌</param>
        private CardGroup TryGetValid32_WildcardCount3a(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // Needs exactly two real groups. Two wildcards join the first group to make the triple
            // and one joins the second to make the pair. For example, a single 3 and a single 9
            // become 3-3-3 with 9-9, at the level of 3.
            if (dividedList.Count != 2)
            {
                return null;
            }

            DividedCard firstDividedCard = dividedList[0];
            DividedCard secondDividedCard = dividedList[1];

            int lv = GetCardLvBySortedNum(firstDividedCard.SortedNum);
            if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
            {
                return null;
            }
            List<CardInfo> newCardList = new List<CardInfo>();
            newCardList.AddRange(firstDividedCard.CardList);
            List<CardInfo> tempList = CopyCardInfoList(laiziList);
            tempList[0].WildcardNumChange2DestNum(firstDividedCard.SortedNum);
            tempList[1].WildcardNumChange2DestNum(firstDividedCard.SortedNum);
            tempList[2].WildcardNumChange2DestNum(secondDividedCard.SortedNum);
            newCardList.AddRange(tempList);
            newCardList.AddRange(secondDividedCard.CardList);
            return new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv);
        }

        /// <summary>
        /// Mirror of TryGetValid32_WildcardCount3a. The second group takes two wildcards and sets
        /// the level, and the first takes one. For example, a 3 and a 9 become 9-9-9 with 3-3, at
        /// the level of 9.
        /// </summary>
        private CardGroup TryGetValid32_WildcardCount3b(List<CardInfo> laiziList, List<DividedCard> dividedList,
            CardGroup playedCardGroup)
        {
            if (dividedList.Count != 2)
            {
                return null;
            }

            DividedCard firstDividedCard = dividedList[0];
            DividedCard secondDividedCard = dividedList[1];

            int lv = GetCardLvBySortedNum(secondDividedCard.SortedNum);
            if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
            {
                return null;
            }
            List<CardInfo> newCardList = new List<CardInfo>();
            newCardList.AddRange(firstDividedCard.CardList);
            List<CardInfo> tempList = CopyCardInfoList(laiziList);
            tempList[0].WildcardNumChange2DestNum(secondDividedCard.SortedNum);
            tempList[1].WildcardNumChange2DestNum(secondDividedCard.SortedNum);
            tempList[2].WildcardNumChange2DestNum(firstDividedCard.SortedNum);
            newCardList.AddRange(tempList);
            newCardList.AddRange(secondDividedCard.CardList);
            return new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv);
        }

        /// <summary>
        /// 尝试获取三带二——5个癞子
        /// </summary>
        /// <param name="laiziList">癞子牌列表</param>
        /// <param name="dividedList">按牌序数值分好的牌组</param>
        /// <param name="playedCardGroup">要超过的牌</param>
        private List<CardGroup> TryGetValid5_TotalWild(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // Used when every card is a wildcard. valueList keeps the first wildcard's SortedNum
            // plus the first different value, so it holds one or two values.
            List<CardGroup> ret = new List<CardGroup>();
            List<CardInfo> tempList = new List<CardInfo>();
            List<int> valueList = new List<int>();//去重一下
            valueList.Add(laiziList[0].SortedNum);

            // The loop stops at the first value that differs from valueList[0]. Any later third
            // value is ignored.
            for (int i = 0; i < laiziList.Count; i++)
            {
                if (laiziList[i].SortedNum != valueList[0])
                {
                    valueList.Add(laiziList[i].SortedNum);
                    break;
                }
            }


            int lv = 0;

            //没有打出牌
            if (playedCardGroup == null)
            {
                // For h = 0 and h = 1, three wildcards take valueList[h] and two take valueList[1
                // - h]. Values A and B therefore give A-A-A-B-B and B-B-B-A-A. If all five share
                // one value, no group is built.
                if (valueList.Count > 1)//假如通配牌是 小王 大王 两张，那么只有2组候选
                {
                    for (int h = 0; h < 2; h++)
                    {
                        tempList = CopyCardInfoList(laiziList);
                        List<CardInfo> newCardList = new List<CardInfo>();

                        lv = GetCardLvBySortedNum(valueList[h]);

                        tempList[0].WildcardNumChange2DestNum(valueList[h]);
                        tempList[1].WildcardNumChange2DestNum(valueList[h]);
                        tempList[2].WildcardNumChange2DestNum(valueList[h]);
                        tempList[3].WildcardNumChange2DestNum(valueList[1 - h]);
                        tempList[4].WildcardNumChange2DestNum(valueList[1 - h]);
                        newCardList.AddRange(tempList);
                        ret.Add(new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv));
                    }
                }

                if (ret.Count > 0)
                {
                    return ret;
                }
            }
            else
            {
                // Same two orientations as the branch above, but each is kept only if the triple
                // value valueList[h] beats playedCardGroup.
                if (valueList.Count > 1)//假如通配牌是 小王 大王 两张，那么只有2组候选
                {
                    for (int h = 0; h < 2; h++)
                    {
                        tempList = CopyCardInfoList(laiziList);
                        List<CardInfo> newCardList = new List<CardInfo>();

                        lv = GetCardLvBySortedNum(valueList[h]);
                        if (IsBiggerThanPlayedCards(lv, playedCardGroup))
                        {
                            tempList[0].WildcardNumChange2DestNum(valueList[h]);
                            tempList[1].WildcardNumChange2DestNum(valueList[h]);
                            tempList[2].WildcardNumChange2DestNum(valueList[h]);
                            tempList[3].WildcardNumChange2DestNum(valueList[1 - h]);
                            tempList[4].WildcardNumChange2DestNum(valueList[1 - h]);
                            newCardList.AddRange(tempList);
                            ret.Add(new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv));
                        }
                    }
                }
            }


            // Returns null instead of an empty list, matching the other list-returning builder.
            if (ret.Count > 0)
            {
                return ret;
            }
            return null;
        }



        /// <summary>
        /// 尝试获取三带二的最大值（必须要有大于指定牌）
        /// </summary>
        /// <param name="laiziList">癞子牌列表</param>
        /// <param name="dividedList">按牌序数值分好的牌组</param>
        /// <param name="playedCardGroup">要超过的牌</param>
        /// <returns></returns>
        private CardGroup TryGetValid32_Biggest(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // Tries the triple at sorted number 13. If a triple at that level cannot beat
            // playedCardGroup, no shape is built.
            int lv = GetCardLvBySortedNum(13);
            if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
            {
                return null;
            }


            // Only one real group is handled, with either three or four wildcards. Any other
            // combination gives null.
            if (3 == laiziList.Count && 1 == dividedList.Count)
            {
                List<CardInfo> tempList = CopyCardInfoList(laiziList);
                List<CardInfo> newCardList = new List<CardInfo>();
                DividedCard targetCard = dividedList[0];
                // If the real card is already a 13, fewer wildcards are needed to finish the
                // triple. The remaining wildcards are paired with each other by copying the value
                // of the first wildcard that is not used in the triple.
                if (targetCard.SortedNum == 13)
                {
                    int testLength = 1;
                    for (int i = 0; i < testLength; i++)
                    {
                        tempList[i].WildcardNumChange2DestNum(13);
                    }
                    for (int i = testLength; i < tempList.Count; i++)
                    {
                        tempList[i].WildcardNumChange2DestNum(tempList[testLength].SortedNum);

                    }
                }
                else
                {
                    // When the real group is not 13, all three wildcards become 13 and the real
                    // group follows as the rest of the play. For example, a real 7-7 gives
                    // 13-13-13 with 7-7.
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        tempList[i].WildcardNumChange2DestNum(13);
                    }

                }

                newCardList.AddRange(tempList);
                newCardList.AddRange(targetCard.CardList);
                return new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv);
            }
            else if (4 == laiziList.Count && 1 == dividedList.Count)
            {
                List<CardInfo> tempList = CopyCardInfoList(laiziList);
                List<CardInfo> newCardList = new List<CardInfo>();
                DividedCard targetCard = dividedList[0];
                if (targetCard.SortedNum == 13)
                {
                    // With four wildcards and a real 13, two wildcards complete the 13 triple, and
                    // the other two copy tempList[testLength].
                    int testLength = 2;
                    for (int i = 0; i < testLength; i++)
                    {
                        tempList[i].WildcardNumChange2DestNum(13);
                    }
                    for (int i = testLength; i < tempList.Count; i++)
                    {
                        tempList[i].WildcardNumChange2DestNum(tempList[testLength].SortedNum);

                    }
                }
                else
                {
                    // Three wildcards form the triple of 13s. The fourth takes the real group's
                    // value so it pairs with that card. For example, a real 7 gives 13-13-13 plus
                    // 7-7.
                    for (int i = 0; i < 3; i++)
                    {
                        tempList[i].WildcardNumChange2DestNum(13);
                    }
                    //最后一个只能当做单牌
                    tempList[laiziList.Count - 1].WildcardNumChange2DestNum(targetCard.SortedNum);
                }
                newCardList.AddRange(tempList);
                newCardList.AddRange(targetCard.CardList);
                // Both four-wildcard branches use the level of 13 computed at the start.
                return new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, lv);
            }

            return null;
        }


        /// <summary>
        /// 尝试获取三带二的最小值（必须要有大于指定牌）
        /// </summary>
        /// <param name="laiziList">癞子牌列表</param>
        /// <param name="dividedList">按牌序数值分好的牌组</param>
        /// <param name="playedCardGroup">要超过的牌</param>
        /// <returns></returns>
        private CardGroup TryGetValid32_Smallest(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // sortedTarget starts at 1 when nothing must be beaten. Otherwise it is the sorted
            // number one level above playedCardGroup.GroupLv, converted back through
            // GetSortedNumByCardLv. The method gives up when the played level already equals the
            // level of 13, or when the next level maps back to 13.
            int sortedTarget = 1;
            if (playedCardGroup != null)//打出的牌
            {
                int playedCardsSortedNum = GetCardLvBySortedNum(13); //2的sortedNum是13
                if (playedCardGroup.GroupLv == playedCardsSortedNum)//已经是2不能再大了
                {
                    return null;
                }

                sortedTarget = GetSortedNumByCardLv(playedCardGroup.GroupLv + 1);//在打出的牌上+1，倒退回1
                if (sortedTarget == 13)
                {
                    return null;
                }

            }

            // Same shapes as TryGetValid32_Biggest, with sortedTarget in place of 13. That gives
            // the lowest triple value this builder tries.
            if (3 == laiziList.Count && 1 == dividedList.Count)
            {
                List<CardInfo> tempList = CopyCardInfoList(laiziList);
                DividedCard targetCard = dividedList[0];
                // A real group already at sortedTarget needs one wildcard to finish the triple.
                // The second loop then gives tempList[1] and tempList[2] the value tempList[1]
                // holds, so they form the pair.
                if (targetCard.SortedNum == sortedTarget)
                {
                    int testLength = 1;

                    for (int i = 0; i < testLength; i++)
                    {
                        tempList[i].WildcardNumChange2DestNum(sortedTarget);
                    }

                    for (int i = testLength; i < tempList.Count; i++)
                    {
                        tempList[i].WildcardNumChange2DestNum(tempList[testLength].SortedNum);

                    }
                }
                else
                {
                    // A real group at another value does not join the triple. All three wildcards
                    // become sortedTarget and the real cards follow.
                    for (int i = 0; i < tempList.Count; i++)
                    {
                        tempList[i].WildcardNumChange2DestNum(sortedTarget);
                    }


                }

                List<CardInfo> newCardList = new List<CardInfo>();
                newCardList.AddRange(tempList);
                newCardList.AddRange(targetCard.CardList);
                // The level is recomputed from sortedTarget, so the result sits exactly one level
                // above the played group, or at the level of 1 when nothing was played.
                return new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, GetCardLvBySortedNum(sortedTarget));

            }
            else if (4 == laiziList.Count && 1 == dividedList.Count)
            {
                // Four wildcards with one real group follow the same two cases, finishing the
                // triple either with the real card or without it.
                List<CardInfo> tempList = CopyCardInfoList(laiziList);
                DividedCard targetCard = dividedList[0];
                if (targetCard.SortedNum == sortedTarget)
                {
                    // With a real group at sortedTarget, two wildcards finish the triple and the
                    // last two take tempList[2]'s value as the pair.
                    int testLength = 2;

                    for (int i = 0; i < testLength; i++)
                    {
                        tempList[i].WildcardNumChange2DestNum(sortedTarget);
                    }
                    for (int i = testLength; i < tempList.Count; i++)
                    {
                        tempList[i].WildcardNumChange2DestNum(tempList[testLength].SortedNum);//这个地方和拆炸弹一样 定义对子的数值，用第testLength个
                    }
                }
                else
                {
                    // Three wildcards make the sortedTarget triple. The fourth, set to the real
                    // group's value after this loop, pairs with that card.
                    for (int i = 0; i < 3; i++)
                    {
                        tempList[i].WildcardNumChange2DestNum(sortedTarget);
                    }
                    //最后一个只能当做单牌
                    tempList[tempList.Count - 1].WildcardNumChange2DestNum(targetCard.SortedNum);
                }
                List<CardInfo> newCardList = new List<CardInfo>();
                newCardList.AddRange(tempList);
                newCardList.AddRange(targetCard.CardList);
                return new CardGroup(newCardList, CardGroupType.THREE_WITH_ONE_PAIR, GetCardLvBySortedNum(sortedTarget));
            }



            // Reached when the hand is not one real group with three or four wildcards.
            return null;
        }
    }
}
