/*
 * Builds up to two candidate plays of type AIRCRAFT_SINGLE_CARD from three adjacent DividedCardGo
 * entries, each brought to three cards, with every other card of the hand placed after them.
 * GetCandidateCardGroupList checks CanPlay, then runs an upward search from index 3 and a downward
 * search from the list's end. Each search takes the first window whose level beats the played
 * group's GroupLv. Short entries are filled from a CopyCardInfoGoList copy of laiziArray via
 * WildcardNumChange2DestNum, and unused laiziArray cards become extras. The downward group is kept
 * only when the upward one exists and has a different level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 飞机带3张牌
    /// </summary>
    public class CardGroupGo_333111 : CardGroupGo_Base
    {

        /// <summary>
        /// Checks CanPlay against the same type as the two-entry single-card play. It returns null
        /// on rejection and otherwise a list of zero to two groups.
        /// </summary>
        public override List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupTypeGo.AIRCRAFT_SINGLE_CARD))
            {
                return null;
            }
            List<CardGroupGo> cardGroupList = new List<CardGroupGo>();
            CardGroupGo cardGroup_max = null;
            CardGroupGo cardGroupGo_min = null;
            cardGroup_max = GetCandidateListMax_333111(laiziArray, dicArray, playedCardGroup);
            if (cardGroup_max != null)
            {
                cardGroupList.Add(cardGroup_max);
            }
            cardGroupGo_min = GetCandidateListMin_333111(laiziArray, dicArray, playedCardGroup);
            // No downward group is added when the upward search found none, and equal levels also
            // keep only the upward group.
            if (cardGroup_max != null && cardGroupGo_min != null && cardGroup_max.GroupLv != cardGroupGo_min.GroupLv)
            {
                cardGroupList.Add(cardGroupGo_min);
            }
            return cardGroupList;
        }

        private CardGroupGo GetCandidateListMax_333111(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup)
        {
            // With no previous play this stays -1, so any level above -1 passes.
            int originGroupLv = -1;
            if (playedCardGroup != null)
            {
                originGroupLv = playedCardGroup.GroupLv;
            }
            CardGroupGo cardGroup = null;
            // Windows are three consecutive entries (i, i+1, i+2) starting at index 3. For
            // example, with 7 entries the windows are (3,4,5) and (4,5,6).
            for (int i = 3; i < dicArray.Count - 2; i++)
            {
                DividedCardGo currentDivide = dicArray[i];
                DividedCardGo nextDivide = dicArray[i + 1];
                DividedCardGo nextDivide2 = dicArray[i + 2];
                int haveLaiZi1 = Mathf.Max(3 - currentDivide.Count, 0);
                int haveLaiZi2 = Mathf.Max(3 - nextDivide.Count, 0);
                int haveLaiZi3 = Mathf.Max(3 - nextDivide2.Count, 0);
                // Counts the laiziArray cards left after filling all three entries. For example, 2
                // available with Counts 3, 2 and 3 gives 2-0-1-0=1, and the window is tried.
                int dChange = laiziArray.Count - haveLaiZi1 - haveLaiZi2 - haveLaiZi3;
                // subList collects the cards past the third in each window entry.
                List<CardInfoGo> subList = new List<CardInfoGo>();
                if (dChange >= 0)
                {
                    List<CardInfoGo> targetList = new List<CardInfoGo>();
                    // targetList is used as a queue: each entry takes its filling cards from the
                    // front with RemoveRange, so the three entries draw on different cards.
                    targetList = CopyCardInfoGoList(laiziArray);
                    List<CardInfoGo> removeLongCardList = new List<CardInfoGo>();
                    // Up to three cards of the entry join the triples, and cards past the third
                    // wait in subList until all three triples are placed.
                    for (int j = 0; j < currentDivide.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            subList.Add(currentDivide.CardList[j]);
                        }
                        else
                        {
                            removeLongCardList.Add(currentDivide.CardList[j]);
                        }
                    }
                    //-----原单张+癞子
                    if (haveLaiZi1 > 0)
                    {
                        for (int j = 0; j < haveLaiZi1; j++)
                        {
                            // The laiziArray card takes the entry's SortedNum as destination
                            // number and joins that entry's triple.
                            targetList[j].WildcardNumChange2DestNum(currentDivide.SortedNum);
                            removeLongCardList.Add(targetList[j]);
                        }
                        targetList.RemoveRange(0, haveLaiZi1);
                    }

                    for (int j = 0; j < nextDivide.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            subList.Add(nextDivide.CardList[j]);
                        }
                        else
                        {
                            removeLongCardList.Add(nextDivide.CardList[j]);
                        }
                    }
                    if (haveLaiZi2 > 0)
                    {
                        for (int j = 0; j < haveLaiZi2; j++)
                        {
                            targetList[j].WildcardNumChange2DestNum(nextDivide.SortedNum);
                            removeLongCardList.Add(targetList[j]);
                        }
                        targetList.RemoveRange(0, haveLaiZi2);
                    }

                    for (int j = 0; j < nextDivide2.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            subList.Add(nextDivide2.CardList[j]);
                        }
                        else
                        {
                            removeLongCardList.Add(nextDivide2.CardList[j]);
                        }
                    }
                    if (haveLaiZi3 > 0)
                    {
                        for (int j = 0; j < haveLaiZi3; j++)
                        {
                            targetList[j].WildcardNumChange2DestNum(nextDivide2.SortedNum);
                            removeLongCardList.Add(targetList[j]);
                        }
                        targetList.RemoveRange(0, haveLaiZi3);
                    }
                    // Card order is: the three filled triples, then surplus cards of the window
                    // entries, then leftover laiziArray cards, then all cards of the other
                    // entries.
                    removeLongCardList.AddRange(subList);
                    for (int j = 0; j < targetList.Count; j++)
                    {
                        // Leftover laiziArray cards are given their own SortedNum as destination
                        // number.
                        targetList[j].WildcardNumChange2DestNum(targetList[j].SortedNum);
                    }
                    removeLongCardList.AddRange(targetList);
                    // Every entry outside the window adds all its cards, so the group's card list
                    // covers all of dicArray plus every card in targetList.
                    for (int j = 0; j < dicArray.Count; j++)
                    {
                        if (j == i || j == i + 1 || j == i + 2)
                        {
                            continue;
                        }
                        removeLongCardList.AddRange(dicArray[j].CardList);
                    }
                    // The first window whose lowest-indexed entry rates above originGroupLv ends
                    // the search. Windows that fail the fill check or the level check are passed
                    // over.
                    int cardLv = this.GetCardLvBySortedNum(currentDivide.SortedNum);
                    if (cardLv > originGroupLv)
                    {
                        cardGroup = new CardGroupGo(removeLongCardList, CardGroupTypeGo.AIRCRAFT_SINGLE_CARD, cardLv);
                        break;
                    }
                }
            }
            return cardGroup;
        }
  
        private CardGroupGo GetCandidateListMin_333111(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup)
        {
            int originGroupLv = -1;
            if (playedCardGroup != null)
            {
                originGroupLv = playedCardGroup.GroupLv;
            }
            CardGroupGo cardGroup = null;
            // Downward windows (i, i-1, i-2) run from the last index down to (5,4,3), the same
            // lowest window the upward search starts from. For example, with 7 entries they are
            // (6,5,4) and then (5,4,3).
            for (int i = dicArray.Count - 1; i > 4; i--)
            {
                DividedCardGo currentDivide = dicArray[i];
                DividedCardGo nextDivide = dicArray[i - 1];
                DividedCardGo nextDivide2 = dicArray[i - 2];
                // Filling order is i, then i-1, then i-2, and each takes laiziArray cards from the
                // front of targetList.
                int haveLaiZi1 = Mathf.Max(3 - currentDivide.Count, 0);
                int haveLaiZi2 = Mathf.Max(3 - nextDivide.Count, 0);
                int haveLaiZi3 = Mathf.Max(3 - nextDivide2.Count, 0);
                int dChange = laiziArray.Count - haveLaiZi1 - haveLaiZi2 - haveLaiZi3;
                List<CardInfoGo> subList = new List<CardInfoGo>();
                if (dChange >= 0)
                {
                    List<CardInfoGo> targetList = new List<CardInfoGo>();
                    targetList = CopyCardInfoGoList(laiziArray);
                    List<CardInfoGo> removeLongCardList = new List<CardInfoGo>();
                    for (int j = 0; j < currentDivide.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            subList.Add(currentDivide.CardList[j]);
                        }
                        else
                        {
                            removeLongCardList.Add(currentDivide.CardList[j]);
                        }
                    }
                    //-----原单张+癞子
                    if (haveLaiZi1 > 0)
                    {
                        for (int j = 0; j < haveLaiZi1; j++)
                        {
                            targetList[j].WildcardNumChange2DestNum(currentDivide.SortedNum);
                            removeLongCardList.Add(targetList[j]);
                        }
                        targetList.RemoveRange(0, haveLaiZi1);
                    }

                    for (int j = 0; j < nextDivide.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            subList.Add(nextDivide.CardList[j]);
                        }
                        else
                        {
                            removeLongCardList.Add(nextDivide.CardList[j]);
                        }
                    }
                    if (haveLaiZi2 > 0)
                    {
                        for (int j = 0; j < haveLaiZi2; j++)
                        {
                            targetList[j].WildcardNumChange2DestNum(nextDivide.SortedNum);
                            removeLongCardList.Add(targetList[j]);
                        }
                        targetList.RemoveRange(0, haveLaiZi2);
                    }

                    for (int j = 0; j < nextDivide2.CardList.Count; j++)
                    {
                        if (j > 2)
                        {
                            subList.Add(nextDivide2.CardList[j]);
                        }
                        else
                        {
                            removeLongCardList.Add(nextDivide2.CardList[j]);
                        }
                    }
                    if (haveLaiZi3 > 0)
                    {
                        for (int j = 0; j < haveLaiZi3; j++)
                        {
                            targetList[j].WildcardNumChange2DestNum(nextDivide2.SortedNum);
                            removeLongCardList.Add(targetList[j]);
                        }
                        targetList.RemoveRange(0, haveLaiZi3);
                    }
                    removeLongCardList.AddRange(subList);
                    // This runs after the three entries have taken their share, so only unused
                    // laiziArray cards reach this step.
                    for (int j = 0; j < targetList.Count; j++)
                    {
                        targetList[j].WildcardNumChange2DestNum(targetList[j].SortedNum);
                    }
                    removeLongCardList.AddRange(targetList);
                    // Entries i, i-1 and i-2 are skipped because their cards were already placed
                    // above.
                    for (int j = 0; j < dicArray.Count; j++)
                    {
                        if (j == i || j == i - 1 || j == i - 2)
                        {
                            continue;
                        }
                        removeLongCardList.AddRange(dicArray[j].CardList);
                    }
                    // The level comes from nextDivide2 at i-2, the lowest index of the window,
                    // just as the upward search rates by its lowest entry.
                    int cardLv = this.GetCardLvBySortedNum(nextDivide2.SortedNum);
                    if (cardLv > originGroupLv)
                    {
                        cardGroup = new CardGroupGo(removeLongCardList, CardGroupTypeGo.AIRCRAFT_SINGLE_CARD, cardLv);
                        break;
                    }
                }
            }
            return cardGroup;
        }
    }
}
