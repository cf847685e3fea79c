/*
 * Builds the single-card candidate. It uses the only wildcard when there is exactly one, and
 * otherwise the first card of the first divided bucket. It returns a one-item list when that card
 * beats the played group, and null otherwise.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class CardGroup_1 : CardGroup_Base
    {
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupType.SINGLE_CARD))
            {
                return null;
            }

            List<CardGroup> list = new List<CardGroup>();
            List<CardInfo> singleList = new List<CardInfo>();
            CardInfo cardInfo = 1 == laiziList.Count ? laiziList[0] : dividedList[0].CardList[0];
            int lv = GetCardLvBySortedNum(cardInfo.SortedNum);
            if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
            {
                return null;
            }
            singleList.Add(cardInfo);
            
            list.Add(new CardGroup(singleList, CardGroupType.SINGLE_CARD, lv, 0));
            return list;
        }
    }
}
