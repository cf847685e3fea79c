/*
 * Builds straights (one card per rank), consecutive pairs (two per rank) and airplanes (three per
 * rank) from rank buckets in dicArray plus wildcard cards in laiziArray. The public method rejects
 * a group type or card count that does not match the played group, then gathers up to three
 * candidates. GetMaxContinuous and GetMinContinuous walk the buckets from index 3 in opposite
 * directions, filling rank gaps with fresh wildcard copies. GetLzContinuous handles a hand made
 * only of wildcards by assigning them fixed sorted numbers. A candidate is kept only when it has
 * exactly total_count cards.
 */
using System;
using System.Collections.Generic;

namespace DDZ
{
    public class CardGroupGo_Continuous : CardGroupGo_Base
    {
        /// <summary>
        /// 连牌单元牌数:单顺1、连对2、飞机3同时带翅膀
        /// </summary>
        public const int CELL_COUNT_SHUNZI = 1;
        public const int CELL_COUNT_LIANDUI = 2;
        public const int CELL_COUNT_AIRCRAFT = 3;

        /// <summary>
        /// 获取候选的牌组类型
        /// </summary>
        /// <param name="laiziArray">第一列可选牌表</param>
        /// <param name="dicArray">第二列可选牌表</param>
        /// <param name="cell_count">连牌单元牌数</param>
        /// <param name="total_count">总牌数</param>
        /// <param name="playedCardGroup">打出的牌类型</param>
        /// <returns></returns>
        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, int cell_count, int total_count, CardGroupGo playedCardGroup)
        {
            // Any cell_count other than 1 or 2 is treated as an airplane.
            CardGroupTypeGo cardGroupType = CardGroupTypeGo.AIRCRAFT_CARD;
            if (cell_count == CELL_COUNT_SHUNZI)
            {
                cardGroupType = CardGroupTypeGo.SHUNZI_CARD;
            }
            else if (cell_count == CELL_COUNT_LIANDUI)
            {
                cardGroupType = CardGroupTypeGo.LIANDUI_CARD;
            }
            if (!CanPlay(playedCardGroup, cardGroupType))
            {
                return null;
            }

            // When answering a played group, the total card count must match it as well as the
            // type.
            if (playedCardGroup != null && total_count != playedCardGroup.CardList.Count)
            {
                return null;
            }

            List<CardGroupGo> list = new List<CardGroupGo>();
            // 最大的连牌
            CardGroupGo maxContinuous = GetMaxContinuous(laiziArray, dicArray, cell_count, total_count, playedCardGroup);
            // The upward-walking search result is kept only when it is non-empty and uses exactly
            // total_count cards.
            if (maxContinuous?.CardList.Count > 0 && maxContinuous.CardList.Count == total_count)
            {
                list.Add(maxContinuous);
            }

            // 最小的连牌
            CardGroupGo minContinuous = GetMinContinuous(laiziArray, dicArray, cell_count, total_count, playedCardGroup);
            // The downward-walking result is added only when the upward one also exists, their
            // levels differ, and it has the full card count. When the upward search finds nothing,
            // this candidate is dropped too.
            if (maxContinuous?.CardList.Count > 0 && minContinuous?.CardList.Count > 0 && maxContinuous?.GroupLv != minContinuous?.GroupLv
                && minContinuous.CardList.Count == total_count)
            {
                list.Add(minContinuous);
            }

            //赖子组成的牌组
            CardGroupGo lzContinuous = GetLzContinuous(laiziArray, dicArray, cell_count, total_count, playedCardGroup);
            if (lzContinuous?.CardList.Count > 0 && lzContinuous.CardList.Count == total_count)
            {
                list.Add(lzContinuous);
            }
            // Past the type and count checks, the result is never null, but it may be empty.
            return list;
        }

        /// <summary>
        /// 赖子组成的牌组
        /// </summary>
        /// <param name="laiziArray"></param>
        /// <param name="dicArray"></param>
        /// <param name="cell_count"></param>
        /// <param name="total_count"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo GetLzContinuous(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, int cell_count, int total_count, CardGroupGo playedCardGroup)
        {
            // Applies only when the hand is made entirely of wildcards.
            if (laiziArray.Count == total_count)
            {
                // Copies are sorted by ascending SortedNum, so the fixed values below go to the
                // wildcards in that order.
                List<CardInfoGo> tempContinuousCardList = CopyCardInfoGoList(laiziArray);

                //按从小到大排序
                tempContinuousCardList.Sort((a, b) =>
                {
                    return a.SortedNum - b.SortedNum;
                });

                // Airplanes and consecutive pairs are built only from exactly six wildcards. Every
                // pattern is scored at the level of sorted number 12, so it must beat the played
                // group at that level.
                if (cell_count == CELL_COUNT_AIRCRAFT)
                {
                    int lv = GetCardLvBySortedNum(12);
                    if (IsBiggerThanPlayedCards(lv, playedCardGroup) && laiziArray.Count == 6)
                    {
                        tempContinuousCardList[0].WildcardNumChange2DestNum(12);
                        tempContinuousCardList[1].WildcardNumChange2DestNum(12);
                        tempContinuousCardList[2].WildcardNumChange2DestNum(12);
                        tempContinuousCardList[3].WildcardNumChange2DestNum(11);
                        tempContinuousCardList[4].WildcardNumChange2DestNum(11);
                        tempContinuousCardList[5].WildcardNumChange2DestNum(11);
                        return new CardGroupGo(tempContinuousCardList, CardGroupTypeGo.AIRCRAFT_CARD, lv);
                    }
                }
                else if (cell_count == CELL_COUNT_LIANDUI)
                {
                    int lv = GetCardLvBySortedNum(12);
                    if (IsBiggerThanPlayedCards(lv, playedCardGroup) && laiziArray.Count == 6)
                    {
                        tempContinuousCardList[0].WildcardNumChange2DestNum(12);
                        tempContinuousCardList[1].WildcardNumChange2DestNum(12);
                        tempContinuousCardList[2].WildcardNumChange2DestNum(11);
                        tempContinuousCardList[3].WildcardNumChange2DestNum(11);
                        tempContinuousCardList[4].WildcardNumChange2DestNum(10);
                        tempContinuousCardList[5].WildcardNumChange2DestNum(10);
                        return new CardGroupGo(tempContinuousCardList, CardGroupTypeGo.LIANDUI_CARD, lv);
                    }
                }
                else if (cell_count == CELL_COUNT_SHUNZI)
                {
                    int lv = GetCardLvBySortedNum(12);
                    if (IsBiggerThanPlayedCards(lv, playedCardGroup))
                    {
                        tempContinuousCardList[0].WildcardNumChange2DestNum(12);
                        tempContinuousCardList[1].WildcardNumChange2DestNum(11);
                        tempContinuousCardList[2].WildcardNumChange2DestNum(10);
                        tempContinuousCardList[3].WildcardNumChange2DestNum(9);
                        tempContinuousCardList[4].WildcardNumChange2DestNum(8);
                        // The straight always assigns five values, and a sixth only when there are
                        // exactly six wildcards.
                        if (laiziArray.Count == 6)
                        {
                            tempContinuousCardList[5].WildcardNumChange2DestNum(7);
                        }
                        return new CardGroupGo(tempContinuousCardList, CardGroupTypeGo.SHUNZI_CARD, lv);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取最大的连牌 >  雪花转化
        /// </summary>
        /// <param name="laiziArray"></param>
        /// <param name="dicArray"></param>
        /// <param name="cell_count"></param>
        /// <param name="total_count"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo GetMaxContinuous(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, int cell_count, int total_count, CardGroupGo playedCardGroup)
        {
            //放置 3，4,5,6雪花
            if (dicArray[0].Count > 0
                || dicArray[1].Count > 0
                || dicArray[2].Count > 0)
            {
                return null;
            }

            // -1 stands for no played group, so any computed level passes the comparison below.
            int playedCardGroupLv = -1;
            if (playedCardGroup != null)
            {
                playedCardGroupLv = playedCardGroup.GroupLv;
            }
            CardGroupTypeGo cardGroupType = CardGroupTypeGo.AIRCRAFT_CARD;
            if (cell_count == CELL_COUNT_SHUNZI)
            {
                cardGroupType = CardGroupTypeGo.SHUNZI_CARD;
            }
            else if (cell_count == CELL_COUNT_LIANDUI)
            {
                cardGroupType = CardGroupTypeGo.LIANDUI_CARD;
            }

            int minSearchIndex = 3;
            // Tries each start index from 3 upward. From each start, the run extends toward higher
            // indexes until a bucket has more than cell_count cards or too few wildcards remain to
            // fill it.
            for (int i = minSearchIndex; i < dicArray.Count; i++)
            {
                int laiziDestCount = 0;
                List<CardInfoGo> maxContinuousCardList = new List<CardInfoGo>();
                List<CardInfoGo> transformList = new List<CardInfoGo>();
                // Each start gets fresh wildcard copies, so values assigned in a failed attempt
                // don't carry over.
                transformList = CopyCardInfoGoList(laiziArray);
                int copyCount = 0;
                for (int j = 0; j < dicArray.Count - i; j++)
                {
                    int k = i + j;
                    DividedCardGo curDividedCard = dicArray[k];
                    int need_cell_count = cell_count - curDividedCard.Count;

                    // The second test rejects a bucket whose need exceeds the wildcards not yet
                    // assigned.
                    if (need_cell_count < 0 || laiziDestCount > laiziArray.Count - need_cell_count)
                    {
                        break;
                    }
                    laiziDestCount += need_cell_count;
                    maxContinuousCardList.AddRange(curDividedCard.CardList);
                    if (need_cell_count > 0)
                    {
                        for (int l = 0; l < need_cell_count; l++)
                        {
                            // The first need_cell_count remaining copies take this bucket's sorted
                            // number and are then removed, so the next bucket draws from the rest.
                            transformList[l].WildcardNumChange2DestNum(curDividedCard.SortedNum);
                            maxContinuousCardList.Add(transformList[l]);
                        }
                        transformList.RemoveRange(0, need_cell_count);
                    }

                    copyCount += curDividedCard.Count;
                }

                int continuousCountEveryCell = maxContinuousCardList.Count;
                // A run is accepted when it has at least 5 cards, uses every wildcard, totals
                // total_count, and is not made only of wildcards. Example: cell 1, total 5,
                // buckets 3..7 holding [1,1,0,1,1] and one wildcard: the wildcard fills index 5,
                // and the empty index 8 then needs a wildcard that is no longer available, so the
                // run stops at 5 cards and passes.
                if (continuousCountEveryCell >= 5 && laiziArray.Count == laiziDestCount 
                    && copyCount + laiziDestCount == total_count && continuousCountEveryCell != laiziArray.Count)
                {
                    CardInfoGo curContinuousCardInfo = maxContinuousCardList[0];
                    // The level comes from the first card in the run, which belongs to the start
                    // bucket.
                    int lv = GetCardLvBySortedNum(curContinuousCardInfo.GetSortedNumByServerNum(curContinuousCardInfo.ServerNum));
                    if (lv > playedCardGroupLv)
                    {
                        return new CardGroupGo(maxContinuousCardList, cardGroupType, lv);
                    }
                    else
                    {
                        // The first acceptable run that fails to beat the played group ends the
                        // whole search, so later start indexes are not tried.
                        break;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 获取最小的连牌 >  雪花转化
        /// </summary>
        /// <param name="laiziArray"></param>
        /// <param name="dicArray"></param>
        /// <param name="cell_count"></param>
        /// <param name="total_count"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroupGo GetMinContinuous(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, int cell_count, int total_count, CardGroupGo playedCardGroup)
        {
            //放置 3，4,5,6雪花
            if (dicArray[0].Count > 0
                || dicArray[1].Count > 0
                || dicArray[2].Count > 0)
            {
                return null;
            }

            int playedCardGroupLv = -1;
            if (playedCardGroup != null)
            {
                playedCardGroupLv = playedCardGroup.GroupLv;
            }
            CardGroupTypeGo cardGroupType = CardGroupTypeGo.AIRCRAFT_CARD;
            if (cell_count == CELL_COUNT_SHUNZI)
            {
                cardGroupType = CardGroupTypeGo.SHUNZI_CARD;
            }
            else if (cell_count == CELL_COUNT_LIANDUI)
            {
                cardGroupType = CardGroupTypeGo.LIANDUI_CARD;
            }

            // Mirror of the largest search: starts from the top slot and walks down to index 3.
            for (int i = dicArray.Count - 1; i > 2; i--)
            {
                int laiziDestCount = 0;
                List<CardInfoGo> minContinuousCardList = new List<CardInfoGo>();
                List<CardInfoGo> transformList = new List<CardInfoGo>();
                transformList = CopyCardInfoGoList(laiziArray);
                int copyCount = 0;
                // Walks from index i down to index 3, so the run extends toward lower indexes.
                for (int j = 0; j <= i - 3; j++)
                {
                    int k = i - j;
                    DividedCardGo curDividedCard = dicArray[k];
                    int need_cell_count = cell_count - curDividedCard.Count;

                    if (need_cell_count < 0 || laiziDestCount > laiziArray.Count - need_cell_count)
                    {
                        break;
                    }
                    laiziDestCount += need_cell_count;
                    minContinuousCardList.AddRange(curDividedCard.CardList);
                    if (need_cell_count > 0)
                    {
                        for (int l = 0; l < need_cell_count; l++)
                        {
                            transformList[l].WildcardNumChange2DestNum(curDividedCard.SortedNum);
                            minContinuousCardList.Add(transformList[l]);
                        }
                        transformList.RemoveRange(0, need_cell_count);
                    }

                    copyCount += curDividedCard.Count;
                }

                int continuousCountEveryCell = minContinuousCardList.Count;
                if (continuousCountEveryCell >= 5 && laiziArray.Count == laiziDestCount 
                    && copyCount + laiziDestCount == total_count && continuousCountEveryCell != laiziArray.Count)
                {
                    // The level here comes from the last card added, which belongs to the lowest
                    // bucket reached.
                    CardInfoGo curContinuousCardInfo = minContinuousCardList[continuousCountEveryCell - 1];
                    int lv = GetCardLvBySortedNum(curContinuousCardInfo.GetSortedNumByServerNum(curContinuousCardInfo.ServerNum));
                    // Unlike the upward search, a run that is not high enough just moves on to the
                    // next start index.
                    if (lv > playedCardGroupLv)
                    {
                        return new CardGroupGo(minContinuousCardList, cardGroupType, lv);
                    }
                }
            }
            return null;
        }
    }
}
