/*
 * Checks whether wildcards and real card groups make twenty cards at five consecutive numbers,
 * four of each (BOMB_FIVE_CARD). When they do, it returns that one group in a list through
 * AddGroup2List; otherwise it returns null. Five real groups must already be consecutive. Four
 * groups may span up to four numbers, and FindNeedVal, using isContinue, names the fifth.
 * Wildcards fill groups from the lowest number upward. The level packs the card count with the
 * lowest number, so this compares above the smaller groups.
 */
using System.Collections.Generic;
namespace DDZ
{
    public class CardGroupGo_44444 : CardGroupGo_Base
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
            // Exactly twenty cards in all, so 17 real cards need exactly 3 wildcards. Groups of
            // any other count return null below.
            if ((laiziCount + dividedPokerCount) % 4 != 0 ||
                laiziCount != (20 - dividedPokerCount))
            {
                return null;
            }

            int tryLv = 0;
            CardGroupTypeGo tempGroupType;
            List<CardGroupGo> result;

            result = new List<CardGroupGo>();
            List<CardInfoGo> resultList = new List<CardInfoGo>();
            List<CardInfoGo> laiziCopyList = CopyCardInfoGoList(laiziList);

            if (dividedCount == 5)
            {
                // Sorts the caller's list in place, ascending, so the first four groups'
                // shortfalls from four can be summed into boundaries. Wildcards past the last
                // boundary all go to the highest group.
                dividedList.Sort((a, b) => a.SortedNum - b.SortedNum);
                int firstPokerSortedNum = dividedList[0].SortedNum;
                int secondPokerSortedNum = dividedList[1].SortedNum;
                int thirdPokerSortedNum = dividedList[2].SortedNum;
                int fourPokerSortedNum = dividedList[3].SortedNum;
                int fivePokerSortedNum = dividedList[4].SortedNum;
                int firstPokerneedCheckCount = 4 - dividedList[0].CardList.Count;
                int secondPokerneedCheckCount = 4 - dividedList[1].CardList.Count;
                int thirdPokerneedCheckCount = 4 - dividedList[2].CardList.Count;
                int fourPokerneedCheckCount = 4 - dividedList[3].CardList.Count;

                // All four gaps must be exactly one: 2, 3, 4, 5, 6 pass and 2, 3, 4, 5, 7 fail.
                if (fivePokerSortedNum - fourPokerSortedNum != 1 ||
                    fourPokerSortedNum - thirdPokerSortedNum != 1 ||
                    thirdPokerSortedNum - secondPokerSortedNum != 1 ||
                    secondPokerSortedNum - firstPokerSortedNum != 1)
                {
                    return null;
                }
                else
                {
                    resultList.AddRange(dividedList[0].CardList);
                    resultList.AddRange(dividedList[1].CardList);
                    resultList.AddRange(dividedList[2].CardList);
                    resultList.AddRange(dividedList[3].CardList);
                    resultList.AddRange(dividedList[4].CardList);

                    // Example: groups at 2 to 6 holding 4, 4, 3, 4, 3 cards with two wildcards
                    // give one wildcard at 4 and one at 6.
                    for (int i = 0; i < laiziCount; i++)
                    {
                        if (i < firstPokerneedCheckCount)
                        {
                            laiziCopyList[i].WildcardNumChange2DestNum(firstPokerSortedNum);
                        }
                        else if (i < firstPokerneedCheckCount + secondPokerneedCheckCount)
                        {
                            laiziCopyList[i].WildcardNumChange2DestNum(secondPokerSortedNum);
                        }
                        else if (i < firstPokerneedCheckCount + secondPokerneedCheckCount + thirdPokerneedCheckCount)
                        {
                            laiziCopyList[i].WildcardNumChange2DestNum(thirdPokerSortedNum);
                        }
                        else if (i < firstPokerneedCheckCount + secondPokerneedCheckCount + thirdPokerneedCheckCount
                            + fourPokerneedCheckCount)
                        {
                            laiziCopyList[i].WildcardNumChange2DestNum(fourPokerSortedNum);
                        }
                        else
                        {
                            laiziCopyList[i].WildcardNumChange2DestNum(fivePokerSortedNum);
                        }
                        resultList.Add(laiziCopyList[i]);
                    }
                    tryLv = firstPokerSortedNum;
                }


            }
            else if (dividedCount == 4)
            {
                dividedList.Sort((a, b) => a.SortedNum - b.SortedNum);
                int firstPokerSortedNum = dividedList[0].SortedNum;
                int secondPokerSortedNum = dividedList[1].SortedNum;
                int thirdPokerSortedNum = dividedList[2].SortedNum;
                int fourPokerSortedNum = dividedList[3].SortedNum;
                int firstPokerneedCheckCount = 4 - dividedList[0].CardList.Count;
                int secondPokerneedCheckCount = 4 - dividedList[1].CardList.Count;
                int thirdPokerneedCheckCount = 4 - dividedList[2].CardList.Count;
                int fourPokerneedCheckCount = 4 - dividedList[3].CardList.Count;
                // The lowest and highest of four groups may be at most four apart, which leaves
                // room for one missing number inside or at an end.
                if (fourPokerSortedNum - firstPokerSortedNum > dividedCount)
                {
                    return null;
                }
                // Example: groups at 9, 10, 11, 12 skip 13 and find no gap inside, so FindNeedVal
                // falls back to 8. The level is min(9, 8) = 8 and tryLv1 is 20008.
                int needJoker  = FindNeedVal(dividedList);
                resultList.AddRange(dividedList[0].CardList);
                resultList.AddRange(dividedList[1].CardList);
                resultList.AddRange(dividedList[2].CardList);
                resultList.AddRange(dividedList[3].CardList);
                for (int i = 0; i < laiziCount; i++)
                {
                    if (i < firstPokerneedCheckCount)
                    {
                        laiziCopyList[i].WildcardNumChange2DestNum(firstPokerSortedNum);
                    }
                    else if (i < firstPokerneedCheckCount + secondPokerneedCheckCount)
                    {
                        laiziCopyList[i].WildcardNumChange2DestNum(secondPokerSortedNum);
                    }
                    else if (i < firstPokerneedCheckCount + secondPokerneedCheckCount + thirdPokerneedCheckCount)
                    {
                        laiziCopyList[i].WildcardNumChange2DestNum(thirdPokerSortedNum);
                    }
                    else if (i < firstPokerneedCheckCount + secondPokerneedCheckCount + thirdPokerneedCheckCount
                        + fourPokerneedCheckCount)
                    {
                        laiziCopyList[i].WildcardNumChange2DestNum(fourPokerSortedNum);
                    }
                    else
                    {
                        laiziCopyList[i].WildcardNumChange2DestNum(needJoker);
                    }

                    resultList.Add(laiziCopyList[i]);
                }
                tryLv = System.Math.Min(firstPokerSortedNum,needJoker); 
            }
            else
            {
                return null;
            }
            tempGroupType = CardGroupTypeGo.BOMB_FIVE_CARD;
            // Twenty cards give 20000 plus the low number, above every shorter group of this
            // family, and the last play must be strictly lower.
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
        /// Searches one above each number from the highest down, never 13, then one below the
        /// lowest. Example: [2, 3, 4, 5] gives 6. It returns -1 when the numbers cannot be closed
        /// into one run.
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
        /// Sorts the given list in place and needs every neighbouring pair to differ by exactly
        /// one, so a repeated number or any gap makes it false.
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
