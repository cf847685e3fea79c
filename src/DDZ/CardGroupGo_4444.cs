/*
 * Checks whether wildcards and real card groups make sixteen cards at four consecutive numbers,
 * four of each (BOMB_FOUR_CARD). When they do, it returns that one group in a list through
 * AddGroup2List; otherwise it returns null. Four real groups must already be consecutive. Three
 * groups may span up to three numbers, and FindNeedVal, built on isContinue, supplies the fourth.
 * Wildcards are renamed in order, lowest group first. The level packs the card count with the
 * lowest number, so this group compares above smaller ones.
 */
using System.Collections.Generic;
namespace DDZ
{
    public class CardGroupGo_4444 : CardGroupGo_Base
    {
        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            int laiziCount = laiziList.Count;
            int dividedCount = dividedList.Count;
            int dividedPokerCount = 0; 
            for (int i =0; i< dividedCount; i++)
            {
                dividedPokerCount += dividedList[i].CardList.Count;
            }
            // Exactly sixteen cards in all, so 13 real cards need exactly 3 wildcards.
            if ((laiziCount + dividedPokerCount) % 4 !=0 ||
                laiziCount != (16 - dividedPokerCount))
            {
                return null;
            }
            int tryLv = 0;
            CardGroupTypeGo tempGroupType;
            List<CardGroupGo> result;

            result = new List<CardGroupGo>();
            List<CardInfoGo> resultList = new List<CardInfoGo>();
            List<CardInfoGo> laiziCopyList = CopyCardInfoGoList(laiziList);
            if (dividedCount == 4)
            {
                // Sorts the caller's list in place, ascending. The running sums of each group's
                // shortfall from four mark which wildcards go to which number, and the highest
                // group takes whatever is left.
                dividedList.Sort((a, b) => a.SortedNum - b.SortedNum);
                int firstPokerSortedNum = dividedList[0].SortedNum;
                int secondPokerSortedNum = dividedList[1].SortedNum;
                int thirdPokerSortedNum = dividedList[2].SortedNum;
                int fourPokerSortedNum = dividedList[3].SortedNum;
                int firstPokerneedCheckCount = 4 - dividedList[0].CardList.Count;
                int secondPokerneedCheckCount = 4 - dividedList[1].CardList.Count;
                int thirdPokerneedCheckCount = 4 - dividedList[2].CardList.Count;

                // Each neighbour must be one apart: 3, 4, 5, 6 pass and 3, 4, 5, 7 fail.
                if (fourPokerSortedNum - thirdPokerSortedNum != 1 || 
                    thirdPokerSortedNum - secondPokerSortedNum!=1 ||
                    secondPokerSortedNum -  firstPokerSortedNum != 1)
                {
                    return null;
                }
                else
                {
                    resultList.AddRange(dividedList[0].CardList);
                    resultList.AddRange(dividedList[1].CardList);
                    resultList.AddRange(dividedList[2].CardList);
                    resultList.AddRange(dividedList[3].CardList);

                    // Example: groups at 3, 4, 5, 6 holding 4, 3, 4, 2 cards with three wildcards
                    // give one wildcard at 4 and two at 6.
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
                        else if (i < firstPokerneedCheckCount + secondPokerneedCheckCount+ thirdPokerneedCheckCount)
                        {
                            laiziCopyList[i].WildcardNumChange2DestNum(thirdPokerSortedNum);
                        }else
                        {
                            laiziCopyList[i].WildcardNumChange2DestNum(fourPokerSortedNum);
                        }
                        resultList.Add(laiziCopyList[i]);
                    }
                    tryLv = firstPokerSortedNum;
                }


            }
            else if (dividedCount == 3)
            {
                dividedList.Sort((a, b) => a.SortedNum - b.SortedNum);
                int firstPokerSortedNum = dividedList[0].SortedNum;
                int secondPokerSortedNum = dividedList[1].SortedNum;
                int thirdPokerSortedNum = dividedList[2].SortedNum;
                int firstPokerneedCheckCount = 4 - dividedList[0].CardList.Count;
                int secondPokerneedCheckCount = 4 - dividedList[1].CardList.Count;
                int thirdPokerneedCheckCount = 4 - dividedList[2].CardList.Count;

                // The lowest and highest of three groups may be at most three apart. Example: 3,
                // 4, 6 gets 5 from FindNeedVal, the level is min(3, 5) = 3, and tryLv1 is 16003.
                if (thirdPokerSortedNum - firstPokerSortedNum > dividedCount)
                {
                    return null;
                }
                int needJoker  = FindNeedVal(dividedList);
                resultList.AddRange(dividedList[0].CardList);
                resultList.AddRange(dividedList[1].CardList);
                resultList.AddRange(dividedList[2].CardList);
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
                    else if (i < firstPokerneedCheckCount + secondPokerneedCheckCount + +thirdPokerneedCheckCount)
                    {
                        laiziCopyList[i].WildcardNumChange2DestNum(thirdPokerSortedNum);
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
            tempGroupType = CardGroupTypeGo.BOMB_FOUR_CARD;
            // Sixteen cards give 16000 plus the low number, above every twelve- or eight-card
            // group.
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
        /// Tries one above each number from the highest down, skipping 13, and then one below the
        /// lowest. Example: for [3, 4, 6], 7 fails and 5 gives [3, 4, 5, 6]. The result is -1 when
        /// no single number closes the run.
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
        /// Sorts its argument in place, then fails at the first neighbouring pair that is not
        /// exactly one apart, so duplicates fail.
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
