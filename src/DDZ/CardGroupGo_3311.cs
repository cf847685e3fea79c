/*
 * Builds up to two candidate plays of type AIRCRAFT_SINGLE_CARD from a hand that is already split
 * into DividedCardGo entries, plus a list of laiziArray cards. Each candidate rests on two
 * adjacent entries of dicArray, each brought up to three cards. GetCandidateCardGroupList first
 * asks CanPlay whether this type may answer playedCardGroup. It then runs an upward search from
 * index 3 and a downward search from the list's end, and each search takes the first window whose
 * level beats the played group's GroupLv. Short entries are filled with cards from
 * CopyCardInfoGoList(laiziArray), re-numbered by WildcardNumChange2DestNum, and every other card
 * of the hand follows the two triples in the group's card list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// 飞机带2张牌  
    /// </summary>
    public class CardGroupGo_3311 : CardGroupGo_Base
    {   
        /// <summary>
        /// Returns null when CanPlay rejects AIRCRAFT_SINGLE_CARD against playedCardGroup.
        /// Otherwise it returns a list of zero, one or two groups, and the list is empty when
        /// neither search finds a window above the played level.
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
            cardGroup_max = GetCandidateListMax_3311(laiziArray, dicArray, playedCardGroup);
            if (cardGroup_max != null)
            {
                cardGroupList.Add(cardGroup_max);
                // Writes the chosen cards through QDebug.LogError, as JSON of the numbers returned
                // by ConvertCardInfoList2SeverNumList.
                QDebug.LogError("max:--------->>>" + LitJson.JsonMapper.ToJson(CardCommonGo.ConvertCardInfoList2SeverNumList(cardGroup_max.CardList)));
            }
            cardGroupGo_min = GetCandidateListMin_3311(laiziArray, dicArray, playedCardGroup);
            // The downward group is added only when the upward search found a group and the two
            // levels differ. With no upward group the downward one is dropped too, so the list
            // never holds two groups of one level.
            if (cardGroup_max != null && cardGroupGo_min != null && cardGroup_max.GroupLv != cardGroupGo_min.GroupLv)
            {
                cardGroupList.Add(cardGroupGo_min);
                QDebug.LogError("min:--------->>>" + LitJson.JsonMapper.ToJson(CardCommonGo.ConvertCardInfoList2SeverNumList(cardGroupGo_min.CardList)));
            }
            return cardGroupList;
        }

        private CardGroupGo GetCandidateListMax_3311(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup)
        {
            // With no previous play the value stays -1, so any level greater than -1 passes the
            // check at the end of the loop.
            int originGroupLv = -1;
            if (playedCardGroup != null)
            {
                originGroupLv = playedCardGroup.GroupLv;
            }
            CardGroupGo cardGroup = null;
            // Slides a window over adjacent entries i and i+1 starting at index 3, so entries 0 to
            // 2 never form the triples. For example, with 6 entries the windows tried are (3,4)
            // and then (4,5).
            for (int i = 3; i < dicArray.Count - 1; i++)
            {
                DividedCardGo currentDivide = dicArray[i];
                DividedCardGo nextDivide = dicArray[i + 1];
                // This is the number of laiziArray cards needed to bring the entry to three. Count
                // 1 needs 2, Count 2 needs 1, and Count 3 or more needs 0.
                int haveLaiZi1 = Mathf.Max(3 - currentDivide.Count, 0);
                int haveLaiZi2 = Mathf.Max(3 - nextDivide.Count, 0);
                // Counts the cards left after filling both entries. With 3 available and Counts 2
                // and 1 it gives 3-1-2=0 and the window is tried; with Counts 1 and 1 it gives -1
                // and the window is skipped.
                int dChange = laiziArray.Count - haveLaiZi1 - haveLaiZi2;
                List<CardInfoGo> subList = new List<CardInfoGo>();
                if (dChange >= 0)
                {
                    List<CardInfoGo> targetList = new List<CardInfoGo>();
                    // targetList is consumed from the front: the first cards fill the current
                    // entry, the next ones fill its neighbour, and whatever remains becomes
                    // extras.
                    targetList = CopyCardInfoGoList(laiziArray);
                    List<CardInfoGo> removeLongCardList = new List<CardInfoGo>();
                    // Up to three cards of the entry go into the triple. Any card beyond the third
                    // is held in subList so that it comes after both triples in the final order.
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
                    //原单张+癞子
                    if (haveLaiZi1 > 0)
                    {
                        for (int j = 0; j < haveLaiZi1; j++)
                        {
                            // The laiziArray card takes the entry's SortedNum as its destination
                            // number so it counts as part of that triple.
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
                    // The group's card list ends up in this order: both triples (real cards, then
                    // filling cards), then surplus cards of the two entries, then leftover
                    // laiziArray cards, then every card of all other entries.
                    removeLongCardList.AddRange(subList);
                    for (int j = 0; j < targetList.Count; j++)
                    {
                        // Leftover laiziArray cards get their own SortedNum as destination number
                        // before they are appended as extras.
                        targetList[j].WildcardNumChange2DestNum(targetList[j].SortedNum);
                    }
                    removeLongCardList.AddRange(targetList);
                    for (int j = 0; j < dicArray.Count; j++)
                    {
                        if (j == i || j == i + 1)
                        {
                            continue;
                        }
                        removeLongCardList.AddRange(dicArray[j].CardList);
                    }
                    // The level comes from the lower-indexed entry of the window, and the first
                    // window whose level beats originGroupLv ends the search.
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

        private CardGroupGo GetCandidateListMin_3311(List<CardInfoGo> laiziArray, List<DividedCardGo> dicArray, CardGroupGo playedCardGroup)
        {
            int originGroupLv = -1;
            if (playedCardGroup != null)
            {
                originGroupLv = playedCardGroup.GroupLv;
            }
            CardGroupGo cardGroup = null;
            // Downward mirror of the upward search: windows are (i, i-1) from the last index down
            // to (4,3). For example, with 6 entries it tries (5,4) and then (4,3).
            for (int i = dicArray.Count - 1; i > 3; i--)
            {
                DividedCardGo currentDivide = dicArray[i];
                DividedCardGo nextDivide = dicArray[i - 1];
                int haveLaiZi1 = Mathf.Max(3 - currentDivide.Count, 0);
                int haveLaiZi2 = Mathf.Max(3 - nextDivide.Count, 0);
                int dChange = laiziArray.Count - haveLaiZi1 - haveLaiZi2;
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
                    //原单张+癞子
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
                    removeLongCardList.AddRange(subList);
                    for (int j = 0; j < targetList.Count; j++)
                    {
                        targetList[j].WildcardNumChange2DestNum(targetList[j].SortedNum);
                    }
                    removeLongCardList.AddRange(targetList);
                    // Skipping i and i-1 keeps the two window entries from appearing twice in the
                    // card list.
                    for (int j = 0; j < dicArray.Count; j++)
                    {
                        if (j == i || j == i - 1)
                        {
                            continue;
                        }
                        removeLongCardList.AddRange(dicArray[j].CardList);
                    }
                    // The level is taken from nextDivide at the lower index i-1, so this search
                    // rates a window by its lower entry just as the upward search does.
                    int cardLv = this.GetCardLvBySortedNum(nextDivide.SortedNum);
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
