/*
 * Finds runs of consecutive values with exactly total_count cards: singles (cell_count 1), pairs
 * (2), or triples (any other cell_count). GetCandidateCardGroupList gathers up to three
 * candidates: a run found by scanning start positions upward, one found by scanning downward, and
 * a triple run made only of wildcards. Both scans walk dicArray by position and fill each missing
 * card of a cell with a wildcard copy converted to that cell's value. Every wildcard must be used,
 * and each result must beat the played group's level.
 */
using System.Collections.Generic;


namespace DDZ
{
    public class CardGroup_Continuous : CardGroup_Base
    {
        public const int CELL_COUNT_SHUNZI = 1;
        public const int CELL_COUNT_LIANDUI = 2;
        public const int CELL_COUNT_AIRCRAFT = 3;
        /// <summary>
        /// 连续牌
        /// 1-3:单顺、双连、飞机
        /// </summary>
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziArray, List<DividedCard> dicArray, int cell_count, int total_count, CardGroup playedCardGroup)
        {
            // Any cell_count other than 1 or 2 is treated as an aircraft.
            CardGroupType cardGroupType = CardGroupType.AIRCRAFT_CARD;
            switch (cell_count)
            {
                case 1:
                    {
                        cardGroupType = CardGroupType.SHUNZI_CARD;
                        break;
                    }
                case 2:
                    {
                        cardGroupType = CardGroupType.LIANDUI_CARD;
                        break;
                    }
            }
            if (!CanPlay(playedCardGroup, cardGroupType))
            {
                return null;
            }

            // Returns an empty list rather than null when nothing fits, but null on a type
            // mismatch.
            List<CardGroup> list = new List<CardGroup>();

            #region 查询最大
            CardGroup maxCardGroup = GetMaxContinuous(laiziArray, dicArray, cell_count, total_count, playedCardGroup);
            if (maxCardGroup?.CardList.Count > 0 && maxCardGroup.CardList.Count == total_count)
            {
                list.Add(maxCardGroup);
            }
            #endregion

            #region 查询最小

            CardGroup minCardGroup = GetMinContinuous(laiziArray, dicArray, cell_count, total_count, playedCardGroup);
            // The lowest run is added when it differs in level from the highest run.
            if (minCardGroup?.CardList.Count > 0)
            {
                if (maxCardGroup?.GroupLv != minCardGroup?.GroupLv)
                {
                    if (minCardGroup.CardList.Count == total_count)
                    {
                        list.Add(minCardGroup);
                    }
                }
            }
            #endregion

            #region 全是癞子
            // The all-wildcard run is added even when a run with natural cards was already found.
            CardGroup lzCardGroup = GetLzContinuous(laiziArray, dicArray, cell_count, total_count, playedCardGroup);
            if (lzCardGroup?.CardList.Count > 0 && lzCardGroup.CardList.Count == total_count)
            {
                list.Add(lzCardGroup);
            }
            #endregion

            return list;
        }

        /// <summary>
        /// Only produces a triple run made of exactly six wildcards; pairs and single runs return
        /// null. The first three wildcards take the first wildcard's sorted value and the next
        /// three take the first differing value, and the two values must be one apart. For values 5
        /// and 6 this gives 555666 at the level of 5.
        /// </summary>
        private CardGroup GetLzContinuous(List<CardInfo> laiziArray, List<DividedCard> dicArray, int cell_count, int total_count, CardGroup playedCardGroup)
        {
            List<CardInfo> lz = CopyCardInfoList(laiziArray);

            CardGroupType cardGroupType = CardGroupType.AIRCRAFT_CARD;
            switch (cell_count)
            {
                case 1:
                    {
                        cardGroupType = CardGroupType.SHUNZI_CARD;
                        break;
                    }
                case 2:
                    {
                        cardGroupType = CardGroupType.LIANDUI_CARD;
                        break;
                    }
            }

            int minDestLv = -1;
            if (playedCardGroup != null)
            {
                minDestLv = playedCardGroup.GroupLv;
            }
            int lzCount = lz.Count;
            if (lzCount == laiziArray.Count && laiziArray.Count > 0)
            {
                List<int> lzServerNumList = new List<int>();
                // Collects the first wildcard's sorted value and the first one that differs from
                // it. If all six share a value the list keeps one entry and the group is refused.
                lzServerNumList.Add(laiziArray[0].SortedNum);
                for (int i = 0; i < laiziArray.Count; i++)
                {
                    if (laiziArray[i].SortedNum != lzServerNumList[0])
                    {
                        lzServerNumList.Add(laiziArray[i].SortedNum);
                        break;
                    }
                }

                switch (cardGroupType)
                {
                    case CardGroupType.SHUNZI_CARD:
                    case CardGroupType.LIANDUI_CARD:
                        return null;

                    case CardGroupType.AIRCRAFT_CARD:
                        if (lzCount == 6 && lzServerNumList.Count >= 2)
                        {
                            List<CardInfo> tmpLZ = CopyCardInfoList(laiziArray);
                            if (System.Math.Abs(lzServerNumList[0] - lzServerNumList[1]) == 1)
                            {
                                int destLv = GetCardLvBySortedNum(laiziArray[0].SortedNum);
                                if (destLv > minDestLv)
                                {
                                    tmpLZ[0].WildcardNumChange2DestNum(lzServerNumList[0]);
                                    tmpLZ[1].WildcardNumChange2DestNum(lzServerNumList[0]);
                                    tmpLZ[2].WildcardNumChange2DestNum(lzServerNumList[0]);
                                    tmpLZ[3].WildcardNumChange2DestNum(lzServerNumList[1]);
                                    tmpLZ[4].WildcardNumChange2DestNum(lzServerNumList[1]);
                                    tmpLZ[5].WildcardNumChange2DestNum(lzServerNumList[1]);

                                    bool canMake = true;
                                    // A triple run may not include SINGLE_SORTED_NUM_MAX; this
                                    // test reads the wildcards' own values in lz.
                                    if (cardGroupType == CardGroupType.AIRCRAFT_CARD)
                                    {
                                        foreach (var item in lz)
                                        {
                                            if (item.SortedNum == SINGLE_SORTED_NUM_MAX)
                                            {
                                                canMake = false;
                                                break;
                                            }
                                        }
                                    }
                                    if (canMake)
                                    {
                                        return new CardGroup(tmpLZ, cardGroupType, destLv);
                                    }
                                }
                                else
                                {
                                    return null;
                                }
                            }
                            else
                            {
                                return null;
                            }
                        }
                        else
                        {
                            return null;
                        }
                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// 最大连牌
        /// </summary>
        private CardGroup GetMaxContinuous(List<CardInfo> laiziArray, List<DividedCard> dicArray, int cell_count, int total_count, CardGroup playedCardGroup)
        {
            // Positions 0 to 2 of dicArray must hold no cards, otherwise no run is tried; scanning
            // starts at position 3.
            if (dicArray[0].Count > 0 || dicArray[1].Count > 0 || dicArray[2].Count > 0)
            {
                return null;
            }
            int minDestLv = -1;
            if (playedCardGroup != null)
            {
                minDestLv = playedCardGroup.GroupLv;
            }

            CardGroupType cardGroupType = CardGroupType.AIRCRAFT_CARD;
            switch (cell_count)
            {
                case 1:
                    {
                        cardGroupType = CardGroupType.SHUNZI_CARD;
                        break;
                    }
                case 2:
                    {
                        cardGroupType = CardGroupType.LIANDUI_CARD;
                        break;
                    }
            }
            // For each start position i, moving upward, the run extends cell by cell to the end of
            // dicArray. It breaks at a cell with more than cell_count cards or at one needing more
            // wildcards than remain.
            for (int i = 3; i < dicArray.Count; i++)
            {
                int total_lz = 0;
                int index = 0;
                List<CardInfo> real_result = new List<CardInfo>();
                List<CardInfo> tmpLZ = new List<CardInfo>();
                tmpLZ = CopyCardInfoList(laiziArray);
                int totalCount = 0;
                while (index < dicArray.Count - i)
                {
                    int idx = i + index;
                    DividedCard cell = dicArray[idx];
                    // Counts the wildcards this cell needs: with cell_count 2, an empty cell needs
                    // two and a cell with one card needs one.
                    int need_lz = cell_count - cell.Count;
                    if (need_lz < 0)
                    {
                        break;
                    }
                    // Stops when adding need_lz would exceed the wildcard count. With two
                    // wildcards, total_lz 1 and need_lz 1, the test 1 > 1 is false, so the cell is
                    // taken.
                    if (total_lz > laiziArray.Count - need_lz)
                    {
                        break;
                    }
                    total_lz += need_lz;
                    real_result.AddRange(cell.CardList);
                    if (need_lz > 0)
                    {
                        // Wildcards are taken from the front of the fresh copy, converted to the
                        // cell's value, and then removed.
                        for (int j = 0; j < need_lz; j++)
                        {
                            tmpLZ[j].WildcardNumChange2DestNum(cell.SortedNum);
                            real_result.Add(tmpLZ[j]);
                        }
                        tmpLZ.RemoveRange(0, need_lz);
                    }
                    totalCount += cell.Count;
                    ++index;
                }

                int resultCount = real_result.Count;
                // A run is accepted only with at least five cards, every wildcard used, exactly
                // total_count cards and at least one natural card. The first candidate meeting
                // these conditions ends the search, whether or not it is finally made.
                if (resultCount >= 5 && laiziArray.Count == total_lz && totalCount + total_lz == total_count && resultCount != laiziArray.Count)
                {
                    CardInfo lastCardInfo = real_result[0];
                    // The level comes from the first card's current server number rather than
                    // SortedNum, because a converted wildcard's SortedNum keeps its old value. The
                    // first card belongs to the start cell.
                    int destLv = GetCardLvBySortedNum(lastCardInfo.GetSortedNumByServerNum(lastCardInfo.ServerNum));
                    if (destLv > minDestLv)
                    {
                        bool canMake = true;
                        // Checked on SortedNum, which for converted wildcards is still their own
                        // original value.
                        if (cardGroupType == CardGroupType.AIRCRAFT_CARD)
                        {
                            foreach (var item in real_result)
                            {
                                if (item.SortedNum == SINGLE_SORTED_NUM_MAX)
                                {
                                    canMake = false;
                                    break;
                                }

                            }
                        }
                        if (canMake)
                        {
                            return new CardGroup(real_result, cardGroupType, destLv);
                        }
                        break;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 最小连牌
        /// </summary>
        private CardGroup GetMinContinuous(List<CardInfo> laiziArray, List<DividedCard> dicArray, int cell_count, int total_count, CardGroup playedCardGroup)
        {
            if (dicArray[0].Count > 0 || dicArray[1].Count > 0 || dicArray[2].Count > 0)
            {
                return null;
            }
            int minDestLv = -1;
            if (playedCardGroup != null)
            {
                minDestLv = playedCardGroup.GroupLv;
            }
            CardGroupType cardGroupType = CardGroupType.AIRCRAFT_CARD;
            switch (cell_count)
            {
                case 1:
                    {
                        cardGroupType = CardGroupType.SHUNZI_CARD;
                        break;
                    }
                case 2:
                    {
                        cardGroupType = CardGroupType.LIANDUI_CARD;
                        break;
                    }
            }
            // Scans start positions from the last down to 3, extending each run toward lower
            // positions until it reaches total_count cards.
            for (int i = dicArray.Count - 1; i > 2; i--)
            {
                int total_lz = 0;
                int index = 0;
                List<CardInfo> real_result = new List<CardInfo>();
                List<CardInfo> tmpLZ = new List<CardInfo>();
                tmpLZ = CopyCardInfoList(laiziArray);
                int totalCount = 0;
                while (index <= i && totalCount + total_lz < total_count)
                {
                    int idx = i - index;
                    DividedCard cell = dicArray[idx];
                    int need_lz = cell_count - cell.Count;
                    if (need_lz < 0)
                    {
                        break;
                    }
                    if (total_lz > laiziArray.Count - need_lz)
                    {
                        break;
                    }
                    total_lz += need_lz;
                    // A cell's natural cards go in before its wildcards, so the last card is a
                    // wildcard when the lowest cell reached needed one.
                    real_result.AddRange(cell.CardList);
                    if (need_lz > 0)
                    {
                        for (int j = 0; j < need_lz; j++)
                        {
                            tmpLZ[j].WildcardNumChange2DestNum(cell.SortedNum);
                            real_result.Add(tmpLZ[j]);
                        }
                        tmpLZ.RemoveRange(0, need_lz);
                    }
                    totalCount += cell.Count;
                    ++index;
                }

                int resultCount = real_result.Count;
                // Uses the same acceptance as the upward scan. Here a candidate whose level does
                // not beat the played group lets the next start position be tried, while one that
                // beats it ends the search.
                if (resultCount >= 5 && laiziArray.Count == total_lz && totalCount + total_lz == total_count && resultCount != laiziArray.Count)
                {
                    // The level is taken from the last card added, which belongs to the lowest
                    // position reached.
                    CardInfo lastCardInfo = real_result[resultCount - 1];
                    int destLv = GetCardLvBySortedNum(lastCardInfo.GetSortedNumByServerNum(lastCardInfo.ServerNum));
                    if (destLv > minDestLv)
                    {
                        bool canMake = true;
                        if (cardGroupType == CardGroupType.AIRCRAFT_CARD)
                        {
                            foreach (var item in real_result)
                            {
                                if (item.SortedNum == SINGLE_SORTED_NUM_MAX)
                                {
                                    canMake = false;
                                    break;
                                }

                            }
                        }
                        if (canMake)
                        {
                            return new CardGroup(real_result, cardGroupType, destLv);
                        }
                        break;
                    }
                }
            }
            return null;
        }
    }
}
