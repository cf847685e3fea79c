/*
 * Checks whether wildcards and real card groups make eight cards at two adjacent numbers, four of
 * each (BOMB_TWO_CARD). When they do, it passes the group to AddGroup2List and returns the list;
 * otherwise it returns null. Two real groups must be adjacent. A single group gets its neighbour
 * from FindNeedVal, which tests candidate runs with isContinue. Wildcards are renamed in order,
 * filling the lower group first, and the level packs the card count with the lowest number.
 */
using System.Collections.Generic;
namespace DDZ
{
    public class CardGroupGo_44 : CardGroupGo_Base
    {
        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            int laiziCount = laiziList.Count;
            int dividedCount = dividedList.Count;
            int dividedPokerCount = 0;
            for (int i = 0; i < dividedCount; i++)
            {
                dividedPokerCount += dividedList[i].CardList.Count;
            }
            // Together these demand exactly eight cards, so 5 real cards need exactly 3 wildcards.
            // Zero groups or three or more return null below.
            if ((laiziCount + dividedPokerCount) % 4 != 0 ||
                laiziCount != (8- dividedPokerCount) )
            {
                return null;
            }
            int tryLv = 0;
            CardGroupTypeGo tempGroupType;
            List<CardGroupGo> result;

            result = new List<CardGroupGo>();
            List<CardInfoGo> resultList = new List<CardInfoGo>();
            List<CardInfoGo> laiziCopyList = CopyCardInfoGoList(laiziList);
            if (dividedCount == 2)
            {
                // Sorts the caller's list in place, ascending. The lower group takes the first 4 -
                // Count wildcards and the rest go to the higher. Example: three cards at 5, two at
                // 6 and three wildcards give one wildcard at 5 and two at 6, level 5.
                dividedList.Sort((a, b) => a.SortedNum - b.SortedNum);
                int firstPokerSortedNum = dividedList[0].SortedNum;
                int secondPokerSortedNum = dividedList[1].SortedNum;
                int needCheckCount = 4 - dividedList[0].Count;
                if (secondPokerSortedNum - firstPokerSortedNum != 1)
                {
                    return null;
                }
                else
                {
                    resultList.AddRange(dividedList[0].CardList);
                    resultList.AddRange(dividedList[1].CardList);

                    for (int i = 0; i < laiziCount; i++)
                    {
                        if (i < needCheckCount)
                        {
                            laiziCopyList[i].WildcardNumChange2DestNum(firstPokerSortedNum);
                        }
                        else
                        {
                            laiziCopyList[i].WildcardNumChange2DestNum(secondPokerSortedNum);

                        }
                        resultList.Add(laiziCopyList[i]);
                    }
                    tryLv = firstPokerSortedNum;
                }

            }
            else if (dividedCount == 1)
            {
                int firstPokerSortedNum = dividedList[0].SortedNum;
                int needCheckCount = 4 - dividedList[0].Count;
                // For a lone group the other number is one above it, or one below when one above
                // would be 13. The level is the smaller of the two. Example: a group at 12 pairs
                // with 11, level 11.
                int needJoker = FindNeedVal(dividedList);

                resultList.AddRange(dividedList[0].CardList);
                for (int i = 0; i < laiziCount; i++)
                {
                    if (i < needCheckCount)
                    {
                        laiziCopyList[i].WildcardNumChange2DestNum(firstPokerSortedNum);
                    }
                    else
                    {
                        laiziCopyList[i].WildcardNumChange2DestNum(needJoker);

                    }
                    resultList.Add(laiziCopyList[i]);
                }
                tryLv = System.Math.Min(firstPokerSortedNum, needJoker); 
            }
            else
            {
                return null;
            }
            tempGroupType = CardGroupTypeGo.BOMB_TWO_CARD;
            // Count times 1000 plus the low number. Eight cards at 5 give 8005, so every
            // eight-card group ranks below a twelve-card one, and the last play must be strictly
            // lower.
            int tryLv1 = 1000 * resultList.Count + tryLv;

            if (playedCardGroup != null && tryLv1 <= playedCardGroup.GroupLv)
            {
                return null;
            }

            AddGroup2List(ref result, new CardGroupGo(resultList, tempGroupType, tryLv1), false);

            if (result.Count > 0)
            {
                return result;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Looks for one extra number that makes the groups' numbers consecutive. It first tries
        /// one above each number from the highest down, skipping 13, then one below the lowest, and
        /// returns -1 when neither fits. Example: [7] gives 8 and [12] gives 11.
        /// </summary>
        private int FindNeedVal(List<DividedCardGo> dividedList)
        {
            int needJoker = -1;
            List<int> sortedNumList = new List<int>();
            for (int i = 0; i < dividedList.Count; i++)
            {
                DividedCardGo dividedCardsGo = dividedList[i];
                sortedNumList.Add(dividedCardsGo.SortedNum);
            }
            sortedNumList.Sort();
            List<int> travelList = new List<int>();

            for (int i = sortedNumList.Count - 1; i >= 0; i--)
            {
                int temp = sortedNumList[i] + 1;
                if (temp == 13) continue;

                travelList.Clear();
                travelList.AddRange(sortedNumList);
                travelList.Add(temp);

                if (isContinue(travelList))
                {
                    needJoker = temp;
                    break;
                }
            }

            if (needJoker == -1)
            {
                int temp = sortedNumList[0] - 1;
                travelList.Clear();
                travelList.AddRange(sortedNumList);
                travelList.Add(temp);

                if (isContinue(travelList))
                {
                    needJoker = temp;
                }
            }
            return needJoker;
        }



        /// <summary>
        /// Sorts the list it is given in place, then needs each neighbouring pair to differ by
        /// exactly one. Duplicates fail; lists of zero or one item pass.
        /// </summary>
        private bool isContinue(List<int> sortList)
        {
            sortList.Sort();

            for (int i = sortList.Count - 1; i > 0; i--)
            {
                if (sortList[i] - sortList[i - 1] != 1)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
