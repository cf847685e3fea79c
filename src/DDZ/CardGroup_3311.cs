/*
 * Builds airplane-with-single-cards candidates (CardGroupType.AIRCRAFT_SINGLE_CARD) from wildcards
 * (laiziArray) and groups of real cards (dicArray). GetCandidateCardGroupList asks three builders
 * in turn: one scanning dicArray upward from index 3, one scanning downward from the last index,
 * and one for a hand of exactly eight wildcards. The two scans take two adjacent groups and top
 * each up to three cards with wildcards set to that group's value. They then append the groups'
 * extra cards, the unused wildcards and every other group, keeping the first pair whose level
 * exceeds the played level. Each chosen group is written to QDebug.LogError as JSON of its server
 * numbers.
 */
using System;
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// 飞机带单牌
    /// </summary>
    public class CardGroup_3311 : CardGroup_Base
    {
        /// <summary>
        /// Returns null only when CanPlay refuses this type. Otherwise it returns a list of zero to
        /// three groups.
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList(
                    List<CardInfo> laiziArray,
                    List<DividedCard> dicArray,
                    CardGroup playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupType.AIRCRAFT_SINGLE_CARD))
            {
                return null;
            }

            List<CardGroup> retList = new List<CardGroup>();
            CardGroup maxGroup = null;
            CardGroup minGroup = null;
            CardGroup lzGroup = null;
            maxGroup = GetCandidateListMax_3311(laiziArray, dicArray, playedCardGroup);
            if (maxGroup != null)
            {
                retList.Add(maxGroup);
                QDebug.LogError("max:--------->>>" + LitJson.JsonMapper.ToJson(CardCommon.ConvertCardInfoList2SeverNumList(maxGroup.CardList)));
            }
            minGroup = GetCandidateListMin_3311(laiziArray, dicArray, playedCardGroup);
            // The low candidate is added only when a high candidate also exists and the two levels
            // differ, so one level is not offered twice. If the upward scan finds nothing, the
            // downward result is not added.
            if (maxGroup != null && minGroup != null && maxGroup.GroupLv != minGroup.GroupLv)
            {
                retList.Add(minGroup);
                QDebug.LogError("min:--------->>>" + LitJson.JsonMapper.ToJson(CardCommon.ConvertCardInfoList2SeverNumList(minGroup.CardList)));
            }
            // The eight-wildcard candidate does not depend on the other two and is added whenever
            // it is built.
            lzGroup = GetCandidateListLz_3311(laiziArray, dicArray, playedCardGroup);
            if (lzGroup != null)
            {
                retList.Add(lzGroup);
                QDebug.LogError("lz:--------->>>" + LitJson.JsonMapper.ToJson(CardCommon.ConvertCardInfoList2SeverNumList(lzGroup.CardList)));
            }

            return retList;
        }


        private CardGroup GetCandidateListLz_3311(
                    List<CardInfo> laiziArray,
                    List<DividedCard> dicArray,
                    CardGroup playedCardGroup)
        {
            // -1 marks that nothing was played, so any level of 0 or more passes the cardLv >
            // playedGroupValue test below.
            int playedGroupValue = -1;
            if (playedCardGroup != null)
            {
                playedGroupValue = playedCardGroup.GroupLv;
            }

            
            CardGroup retGroup = null;
            // Only a hand of exactly eight wildcards is considered. valueList collects the first
            // wildcard's value and the first different value after it.
            if (laiziArray.Count == 8)
            {
                List<int> valueList = new List<int>();
                valueList.Add(laiziArray[0].SortedNum);//默认赋值给第1组
                for (int i = 0; i < laiziArray.Count; i++)
                {
                    if (laiziArray[i].SortedNum != valueList[0])
                    {
                        valueList.Add(laiziArray[i].SortedNum);//不相等的话就赋值过去
                        break;
                    }
                }

                // The two values must be one apart: 5 and 6 pass, 5 and 7 do not. The wildcards go
                // in with their current values, and the level comes from the first wildcard's
                // value, whichever of the two that is.
                if (Math.Abs(valueList[0] - valueList[1]) == 1)
                {
                    List<CardInfo> tempList = new List<CardInfo>();

                    tempList.AddRange(laiziArray);

                    int cardLv = GetCardLvBySortedNum(tempList[0].SortedNum);
                    if (cardLv > playedGroupValue)
                    {
                        retGroup = new CardGroup(tempList, CardGroupType.AIRCRAFT_SINGLE_CARD, cardLv);
                    }
                }
            }
            

            return retGroup;
        }

        private CardGroup GetCandidateListMax_3311(
            List<CardInfo> laiziArray,
            List<DividedCard> dicArray,
            CardGroup playedCardGroup)
        {
            int playedGroupValue = -1;
            if (playedCardGroup != null)
            {
                playedGroupValue = playedCardGroup.GroupLv;
            }

            
            CardGroup retGroup = null;
            // Eight wildcards are left to GetCandidateListLz_3311, so both scans skip that count.
            if (laiziArray.Count != 8)
            {
                // Walks adjacent pairs (i, i + 1) from index 3 and stops at the first pair that
                // can be completed and beats the played level. The last pair checked is (Count -
                // 2, Count - 1).
                for (int i = 3; i < dicArray.Count - 1; i++)
                {
                    DividedCard firstCard = dicArray[i];
                    DividedCard secondCard = dicArray[i + 1];
                    // Wildcards needed to bring each group to three cards. A single card needs 2
                    // and a group of four needs 0. When the two needs exceed laiziArray.Count,
                    // restWildcardCount goes negative and the pair is skipped.
                    int needWildcardCount1 = Math.Max(3 - firstCard.Count, 0);
                    int needWildcardCount2 = Math.Max(3 - secondCard.Count, 0);
                    int restWildcardCount = laiziArray.Count - needWildcardCount1 - needWildcardCount2;
                    List<CardInfo> pairList = new List<CardInfo>();
                    if (restWildcardCount >= 0)
                    {
                        List<CardInfo> tempAllWildList = new List<CardInfo>();
                        tempAllWildList = CopyCardInfoList(laiziArray);//癞子数组
                        List<CardInfo> tempFirstTripleList = new List<CardInfo>();//前面三个
                        //复制第一组顺子的3个用来算数值
                        for (int j = 0; j < firstCard.CardList.Count; j++)
                        {
                            // Cards past the third in a group go to pairList and are placed after
                            // both triples.
                            if (j > 2)
                            {
                                pairList.Add(firstCard.CardList[j]);//后面的是对子
                                continue;
                            }
                            else
                            {
                                tempFirstTripleList.Add(firstCard.CardList[j]);
                            }
    
                        }
                        //补充癞子到第一组
                        if (needWildcardCount1 > 0)
                        {
                            for (int k = 0; k < needWildcardCount1; k++)
                            {   //癞子变硬石 并且补充到第一组
                                // Wildcards are taken from the end of the copy and set to the
                                // first group's value. RemoveRange then drops them, so the second
                                // group draws from what is left. With five wildcards and a need of
                                // 2, indices 4 and 3 are used and 0 to 2 remain.
                                tempAllWildList[tempAllWildList.Count - 1 - k].WildcardNumChange2DestNum(firstCard.SortedNum);
                                tempFirstTripleList.Add(tempAllWildList[tempAllWildList.Count - 1 - k]);
                            }
                            //清理癞子数组，减去用完的数量
                            tempAllWildList.RemoveRange(tempAllWildList.Count - needWildcardCount1, needWildcardCount1);
    
                        }
    
                        //拆分第二组顺子的3个
                        for (int k = 0; k < secondCard.CardList.Count; k++)
                        {
                            if (k > 2)
                            {
                                pairList.Add(secondCard.CardList[k]);//后面的是对子
                                continue;
                            }
                            else
                            {
                                tempFirstTripleList.Add(secondCard.CardList[k]);
                            }

                        }
                        //补充癞子到第二组
                        if (needWildcardCount2 > 0)
                        {
                            for (int k = 0; k < needWildcardCount2; k++)
                            {   //癞子变硬石 并且补充到第二组
                                // Same draw from the end for the second group, using the list
                                // already shortened for the first group.
                                tempAllWildList[tempAllWildList.Count - 1 - k].WildcardNumChange2DestNum(secondCard.SortedNum);
                                tempFirstTripleList.Add(tempAllWildList[tempAllWildList.Count - 1 - k]);
                            }
                            //清理癞子数组，减去用完的数量
                            tempAllWildList.RemoveRange(tempAllWildList.Count - needWildcardCount2, needWildcardCount2);
    

                        }
                        //把顺子前3个和对子结合起来
                        tempFirstTripleList.AddRange(pairList);
                        //把剩余的癞子添加到后面
                        for (int t = 0; t < tempAllWildList.Count; t++)
                        {
                            // Each leftover wildcard is assigned its own current SortedNum before
                            // being appended after the pair cards.
                            tempAllWildList[t].WildcardNumChange2DestNum(tempAllWildList[t].SortedNum);
                        }
                        tempFirstTripleList.AddRange(tempAllWildList);
                        //把剩余的牌进来
                        for (int j = 0; j < dicArray.Count; j++)
                        {
                            // Every group except the two that formed the triples goes into the
                            // play as well.
                            if (j != i && j != i + 1)//跳过已经被消耗的顺子的两个
                            {
                                tempFirstTripleList.AddRange(dicArray[j].CardList);
                            }
                        }
    
                        // The level follows the group at index i, the first of the two. A pair
                        // that fails the level check leaves retGroup null and the scan moves on.
                        int cardLv = GetCardLvBySortedNum(firstCard.SortedNum);
                        if (cardLv > playedGroupValue)
                        {
                            retGroup = new CardGroup(tempFirstTripleList, CardGroupType.AIRCRAFT_SINGLE_CARD, cardLv);
                            break;
                        }
                    }
                }
            }
           

            return retGroup;
        }


        private CardGroup GetCandidateListMin_3311(
            List<CardInfo> laiziArray,
            List<DividedCard> dicArray,
            CardGroup playedCardGroup)
        {
            int playedGroupValue = -1;
            if (playedCardGroup != null)
            {
                playedGroupValue = playedCardGroup.GroupLv;
            }

            CardGroup retGroup = null;
            if (laiziArray.Count != 8)
            {
                // Walks pairs (i, i - 1) from the last index down while i > 3, so the last pair
                // tried is (4, 3). Building matches GetCandidateListMax_3311, but the group at i
                // goes first.
                for (int i = dicArray.Count - 1; i > 3; i--)
                {
                    DividedCard firstCard = dicArray[i];
                    DividedCard secondCard = dicArray[i - 1];
                    int needWildcardCount1 = Math.Max(3 - firstCard.Count, 0);
                    int needWildcardCount2 = Math.Max(3 - secondCard.Count, 0);
                    int restWildcardCount = laiziArray.Count - needWildcardCount1 - needWildcardCount2;
                    List<CardInfo> pairList = new List<CardInfo>();
                    if (restWildcardCount >= 0)
                    {
                        List<CardInfo> tempAllWildList = new List<CardInfo>();
                        tempAllWildList = CopyCardInfoList(laiziArray);//癞子数组
                        List<CardInfo> tempFirstTripleList = new List<CardInfo>();//前面三个
                        //复制第一组顺子的3个用来算数值
                        for (int j = 0; j < firstCard.CardList.Count; j++)
                        {
                            if (j > 2)
                            {
                                pairList.Add(firstCard.CardList[j]);//后面的是对子
                                continue;
                            }
                            else
                            {
                                tempFirstTripleList.Add(firstCard.CardList[j]);
                            }

                        }
                        //补充癞子到第一组
                        if (needWildcardCount1 > 0)
                        {
                            for (int k = 0; k < needWildcardCount1; k++)
                            {   //癞子变硬石 并且补充到第一组
                                // Wildcards for the group at i come from the end of the copy and
                                // are removed before the group at i - 1 draws its own.
                                tempAllWildList[tempAllWildList.Count - 1 - k].WildcardNumChange2DestNum(firstCard.SortedNum);
                                tempFirstTripleList.Add(tempAllWildList[tempAllWildList.Count - 1 - k]);
                            }
                            //清理癞子数组，减去用完的数量
                            tempAllWildList.RemoveRange(tempAllWildList.Count - needWildcardCount1, needWildcardCount1);

                        }

                        //拆分第二组顺子的3个
                        for (int k = 0; k < secondCard.CardList.Count; k++)
                        {
                            if (k > 2)
                            {
                                pairList.Add(secondCard.CardList[k]);//后面的是对子
                                continue;
                            }
                            else
                            {
                                tempFirstTripleList.Add(secondCard.CardList[k]);
                            }

                        }
                        //补充癞子到第二组
                        if (needWildcardCount2 > 0)
                        {
                            for (int k = 0; k < needWildcardCount2; k++)
                            {   //癞子变硬石 并且补充到第二组
                                tempAllWildList[tempAllWildList.Count - 1 - k].WildcardNumChange2DestNum(secondCard.SortedNum);
                                tempFirstTripleList.Add(tempAllWildList[tempAllWildList.Count - 1 - k]);
                            }
                            //清理癞子数组，减去用完的数量
                            tempAllWildList.RemoveRange(tempAllWildList.Count - needWildcardCount2, needWildcardCount2);


                        }
                        //把顺子前3个和对子结合起来
                        tempFirstTripleList.AddRange(pairList);
                        //把剩余的癞子添加到后面
                        for (int t = 0; t < tempAllWildList.Count; t++)
                        {
                            tempAllWildList[t].WildcardNumChange2DestNum(tempAllWildList[t].SortedNum);
                        }
                        tempFirstTripleList.AddRange(tempAllWildList);
                        //把剩余的牌进来
                        for (int j = 0; j < dicArray.Count; j++)
                        {
                            // Skips the two groups already used, i and i - 1. Every other group is
                            // appended after the leftover wildcards.
                            if (j != i && j != i - 1)//跳过已经被消耗的顺子的两个
                            {
                                tempFirstTripleList.AddRange(dicArray[j].CardList);
                            }
                        }

                        // The level comes from secondCard, the group at i - 1. The first pair
                        // whose level beats the played group ends the scan.
                        int cardLv = GetCardLvBySortedNum(secondCard.SortedNum);
                        if (cardLv > playedGroupValue)
                        {
                            retGroup = new CardGroup(tempFirstTripleList, CardGroupType.AIRCRAFT_SINGLE_CARD, cardLv);
                            break;
                        }
                    }
                }
            }
            

            return retGroup;
        }
    }
}
