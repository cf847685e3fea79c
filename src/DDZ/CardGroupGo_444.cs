/*
 * Checks whether wildcards and real card groups make twelve cards at three consecutive numbers,
 * four of each (BOMB_THREE_CARD). When they do, it returns that single group in a list through
 * AddGroup2List; otherwise it returns null. Three real groups must already be consecutive. Two
 * groups may span up to two numbers, and FindNeedVal, testing with isContinue, picks the missing
 * number. Wildcards fill groups from the lowest number up, and the level packs the card count with
 * the lowest number.
 */
using System.Collections.Generic;
namespace DDZ
{
    public class CardGroupGo_444 : CardGroupGo_Base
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
            // Exactly twelve cards in all, so 9 real cards need exactly 3 wildcards.
            if ((laiziCount + dividedPokerCount ) % 4 !=0  ||
                laiziCount != (12 - dividedPokerCount))
            {
                return null;
            }
            int tryLv = 0;
            CardGroupTypeGo tempGroupType;
            List<CardGroupGo> result;

            result = new List<CardGroupGo>();
            List<CardInfoGo> resultList = new List<CardInfoGo>();
            List<CardInfoGo> laiziCopyList = CopyCardInfoGoList(laiziList);
            if (dividedCount == 3)
            {
                // Sorts the caller's list in place. Wildcards fill the lowest group to four, then
                // the middle one, and every remaining wildcard goes to the highest. That highest
                // group's shortfall is not counted; it equals what remains when the total is
                // twelve and no group exceeds four.
                dividedList.Sort((a,b)=>a.SortedNum-b.SortedNum);
                int firstPokerSortedNum = dividedList[0].SortedNum;
                int secondPokerSortedNum = dividedList[1].SortedNum;
                int thirdPokerSortedNum = dividedList[2].SortedNum;
                int firstPokerneedCheckCount = 4- dividedList[0].CardList.Count;
                int secondPokerneedCheckCount = 4 - dividedList[1].CardList.Count;

                // Neighbours must differ by one: 4, 5, 6 pass and 4, 5, 7 fail.
                if (thirdPokerSortedNum - secondPokerSortedNum != 1 ||
                    secondPokerSortedNum - firstPokerSortedNum != 1)
                {
                    return null;
                }
                else
                {
                    resultList.AddRange(dividedList[0].CardList);
                    resultList.AddRange(dividedList[1].CardList);
                    resultList.AddRange(dividedList[2].CardList);

                    for (int i = 0; i < laiziCount; i++)
                    {
                        if (i < firstPokerneedCheckCount)
                        {
                            laiziCopyList[i].WildcardNumChange2DestNum(firstPokerSortedNum);
                        }
                        else if (i < firstPokerneedCheckCount+ secondPokerneedCheckCount)
                        {
                            laiziCopyList[i].WildcardNumChange2DestNum(secondPokerSortedNum);
                        }
                        else
                        {
                            laiziCopyList[i].WildcardNumChange2DestNum(thirdPokerSortedNum);
                        }
                        resultList.Add(laiziCopyList[i]);
                    }
                    tryLv = firstPokerSortedNum;
                }


            }
            else if (dividedCount == 2)
            {
                dividedList.Sort((a, b) => a.SortedNum - b.SortedNum);
                int firstPokerSortedNum = dividedList[0].SortedNum;
                int secondPokerSortedNum = dividedList[1].SortedNum;
                int firstPokerneedCheckCount = 4 - dividedList[0].CardList.Count;
                int secondPokerneedCheckCount = 4 - dividedList[1].CardList.Count;

                // A gap of at most two passes. Example: four cards at 4, three at 6 and five
                // wildcards give none to 4, one to 6, and four to 5 from FindNeedVal. The level is
                // min(4, 5) = 4, so tryLv1 is 12004.
                if (secondPokerSortedNum - firstPokerSortedNum > dividedCount)
                {
                    return null;
                }
                int needJoker  = FindNeedVal(dividedList);
                resultList.AddRange(dividedList[0].CardList);
                resultList.AddRange(dividedList[1].CardList);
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
            tempGroupType = CardGroupTypeGo.BOMB_THREE_CARD;
            // Twelve cards make this 12000 plus the low number, above any eight-card group.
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
        /// Returns the number that extends the groups into one consecutive run, or -1. Example: [5,
        /// 6] gives 7. For [11, 12], 13 is skipped and 12 repeats a number, so it falls back to 10.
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
        /// Sorts its argument in place and passes only when every step between neighbours is
        /// exactly one, so a repeated number fails.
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
