/*
 * Finds the four-with-two-pairs plays that wildcards and real card groups can make, and returns
 * null when there are none. The public entry first asks CanPlay whether this kind may follow the
 * last play, then TryGetValid422 tries three routes. With four wildcards and a small hand, all
 * four take one shared number, once near the top of the range and once at the lowest level that
 * beats the last play. With eight wildcards they make the whole play. Otherwise each real group is
 * filled to four and CheckDoubles supplies the pairs.
 */
using System.Collections.Generic;
using UnityEngine;


namespace DDZ
{
    public class CardGroupGo_422 : CardGroupGo_Base
    {

        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            bool isCanPlay = CanPlay(playedCardGroup, CardGroupTypeGo.FOUR_WITH_TWO_PAIR);
            if (isCanPlay == false) return null;

            return TryGetValid422(laiziList, dividedList, playedCardGroup);
        }

        /// <summary>
        /// Candidates reach the result in this order: the top-end four-wildcard group, then the
        /// eight-wildcard group or the per-group groups, and last the low-end four-wildcard group
        /// held in tempCardsGroupGo.
        /// </summary>
        private List<CardGroupGo> TryGetValid422(List<CardInfoGo> laiziList, List<DividedCardGo> dividedList, CardGroupGo playedCardGroup)
        {
            List<CardGroupGo> result = new List<CardGroupGo>();

            // Levels for sorted numbers 13, 12, 11 and 1, 2, 3. They are used to move the four
            // wildcards off numbers that real groups already hold.
            int kingLv = GetCardLvBySortedNum(13);
            int kingLessLv = GetCardLvBySortedNum(1);
            int queenLv = GetCardLvBySortedNum(12);
            int queenLessLv = GetCardLvBySortedNum(2);
            int foutyLv = GetCardLvBySortedNum(11);
            int foutyLessLv = GetCardLvBySortedNum(3);

            int tryLv;
            CardGroupGo tempCardsGroupGo = null;
            // Here all four wildcards get one shared number, so they make the four on their own
            // and the real cards go in unchanged. This route runs only for one real group, or for
            // two whose first holds two cards.
            if (laiziList.Count == 4)
            {
                if (dividedList.Count ==1 ||
                    (dividedList.Count ==2 && dividedList[0].Count ==2))
                {
                    tryLv = kingLv;
                    bool needKingJoker = false;
                    bool needQueenJoker = false;
                    // Steps the shared number down: a group at 13 moves it to 12, and a group at
                    // 12 met after one at 13 moves it on to 11. Example: groups at 13 then 12 give
                    // four wildcards at 11 and the level of 11.
                    for (int i = 0; i < dividedList.Count; i++)
                    {
                        if (dividedList[i].CardList[0].SortedNum == 13)
                        {
                            needKingJoker = true;
                            tryLv = queenLv;
                        }
                        if (needKingJoker && dividedList[i].CardList[0].SortedNum == 12)
                        {
                            needQueenJoker = true;
                            tryLv = foutyLv;
                        }
                    }

                    List<CardInfoGo> laiziCopyList = CopyCardInfoGoList(laiziList);
                    for (int j = 0; j < laiziCopyList.Count; j++)
                    {
                        if (needKingJoker)
                        {
                            if (needQueenJoker)
                            {
                                laiziCopyList[j].WildcardNumChange2DestNum(11);
                            }
                            else
                            {
                                laiziCopyList[j].WildcardNumChange2DestNum(12);
                            }
                        }
                        else
                        {
                            laiziCopyList[j].WildcardNumChange2DestNum(13);
                        }

                    }

                    List<CardInfoGo> resultList = new List<CardInfoGo>();
                    resultList.AddRange(laiziCopyList);
                    for (int i = 0; i < dividedList.Count; i++)
                    {
                        resultList.AddRange(dividedList[i].CardList);
                    }
                    AddGroup2List(ref result, new CardGroupGo(resultList, CardGroupTypeGo.FOUR_WITH_TWO_PAIR, tryLv), false);

                    // The low-end search starts at the level of 1, or one level above the last
                    // play when there is one, so this candidate beats it.
                    tryLv = kingLessLv;
                    if (playedCardGroup != null)
                    {
                        tryLv = playedCardGroup.GroupLv + 1;
                    }
                    needKingJoker = false;
                    for (int i = 0; i < dividedList.Count; i++)
                    {
                        // The same stepping as above in the other direction: a real group at rank
                        // 1 pushes the wildcards to 2, and one at 2 as well pushes them to 3. A
                        // start already above the last play is kept.
                        if (dividedList[i].CardList[0].SortedNum == 1)
                        {
                            needKingJoker = true;
                            tryLv = Mathf.Max(tryLv, queenLessLv);
                        }
                        if (needKingJoker && dividedList[i].CardList[0].SortedNum == 2)
                        {
                            tryLv = Mathf.Max(tryLv, foutyLessLv);
                        }
                    }
                    // Built only while the level stays below that of 13. The level is turned back
                    // into a sorted number so all four wildcards can take it, and the group waits
                    // in tempCardsGroupGo until the end.
                    if (tryLv< kingLv)
                    {
                        int tempSortedNum = GetSortedNumByCardLv(tryLv);
                        List<CardInfoGo> laiziCopyList1 = CopyCardInfoGoList(laiziList);
                        for (int j = 0; j < laiziCopyList1.Count; j++)
                        {
                            laiziCopyList1[j].WildcardNumChange2DestNum(tempSortedNum);
                           
                        }
                        List<CardInfoGo> resultList1 = new List<CardInfoGo>();
                        resultList1.AddRange(laiziCopyList1);
                        for (int i = 0; i < dividedList.Count; i++)
                        {
                            resultList1.AddRange(dividedList[i].CardList);
                        }
                        tempCardsGroupGo = new CardGroupGo(resultList1, CardGroupTypeGo.FOUR_WITH_TWO_PAIR, tryLv);                      
                    }
                   
                }

            }
            List<CardInfoGo> laiziCopyList2 = CopyCardInfoGoList(laiziList);
            // Eight wildcards make the whole play; the level is that of the larger of the first
            // two distinct sorted numbers among them.
            if (laiziCopyList2.Count == 8)
            {
                // Keeps the first wildcard's number and the first one that differs, then stops.
                // Example: 5,5,5,5,9,9,9,9 gives [5, 9] and the level of 9.
                List<int> tempSortedNumList = new List<int>();
                tempSortedNumList.Add(laiziCopyList2[0].SortedNum);
                for (int i = 0; i < laiziCopyList2.Count; i++)
                {
                    if (laiziCopyList2[i].SortedNum != tempSortedNumList[0])
                    {
                        tempSortedNumList.Add(laiziCopyList2[i].SortedNum);
                        break;
                    }
                }

                List<CardInfoGo> resultList2 = new List<CardInfoGo>();
                resultList2.AddRange(laiziCopyList2);

                // If all eight wildcards share one sorted number, only that one value is in the
                // list and its level is the group's.
                int tryLv1 = GetCardLvBySortedNum(tempSortedNumList.Count < 2 || tempSortedNumList[0] > tempSortedNumList[1] ? tempSortedNumList[0] : tempSortedNumList[1]);
                if (playedCardGroup != null)
                {
                    if (tryLv1 > playedCardGroup.GroupLv)
                    {
                        AddGroup2List(ref result, new CardGroupGo(resultList2, CardGroupTypeGo.FOUR_WITH_TWO_PAIR, tryLv1), false);
                    }
                }
                else
                {
                    AddGroup2List(ref result, new CardGroupGo(resultList2, CardGroupTypeGo.FOUR_WITH_TWO_PAIR, tryLv1), false);
                }
            }
            else
            {
                // Tries each real group in turn as the four, skipping any that needs more
                // wildcards than there are. Example: three cards at 6 with four wildcards use one
                // wildcard as 6 and leave three for the pairs.
                for (int i = 0; i < dividedList.Count; i++)
                {
                    DividedCardGo tempDividedCardsGo = dividedList[i];
                    int needJokerCount = 4 - tempDividedCardsGo.Count;

                    if (needJokerCount > laiziCopyList2.Count) continue;

                    List<CardInfoGo> resultList = new List<CardInfoGo>();

                    DividedCardGo tempDividedCardsGo2 = dividedList[i];
                    tryLv = GetCardLvBySortedNum(tempDividedCardsGo2.SortedNum);
                    resultList.AddRange(tempDividedCardsGo2.CardList);

                    // A fresh list of laiziCopyList2's entries, so RemoveRange below drops the
                    // used wildcards from this list only and laiziCopyList2 stays whole for the
                    // next group.
                    List<CardInfoGo> laiziCopyList1 = new List<CardInfoGo>();
                    laiziCopyList1.AddRange(laiziCopyList2);
                    if (needJokerCount > 0)
                    {
                        for (int j = 0; j < needJokerCount; j++)
                        {
                            laiziCopyList1[j].WildcardNumChange2DestNum(tempDividedCardsGo2.SortedNum);

                            resultList.Add(laiziCopyList1[j]);
                        }
                        laiziCopyList1.RemoveRange(0, needJokerCount);
                    }
                    // The other groups and the leftover wildcards go to CheckDoubles with 2. Only
                    // a returned list of exactly four cards completes the play. Its level is that
                    // of the group used as the four, and this branch makes no check against
                    // playedCardGroup.
                    List<CardInfoGo> subList = CheckDoubles(GetSubArrayExceptIndex(dividedList, new List<int>() { i }), 2, laiziCopyList1);
                    if (subList.Count == 4)
                    {
                        resultList.AddRange(subList);
                        List<CardInfoGo> resultList0 = resultList;
                        AddGroup2List(ref result, new CardGroupGo(resultList0, CardGroupTypeGo.FOUR_WITH_TWO_PAIR, tryLv), false);
                    }
                }

            }

            // Stays null unless the four-wildcard route built the low-end group.
            AddGroup2List(ref result, tempCardsGroupGo, false);

            if (result.Count > 0)
            {
                return result;
            }
            else
            {
                return null;
            }
        }
    }
}
