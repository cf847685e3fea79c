/*
 * Offers a single-card play: once CanPlay allows SINGLE_CARD, it takes one card and derives its
 * level. The card is returned as a one-group list only if it beats the played group, otherwise the
 * result is null.
 */
using System.Collections.Generic;
using CardGroupTypeGo = DDZ.CardGroupTypeGo;

namespace DDZ
{
    public class CardGroupGo_1 : CardGroupGo_Base
    {
        public List<CardGroupGo> GetCandidateCardGroupList(List<CardInfoGo> laiziList
                                                            , List<DividedCardGo> dividedList
                                                            , CardGroupGo playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupTypeGo.SINGLE_CARD))
            {
                return null;
            }

            List<CardGroupGo> listCardGroup = new List<CardGroupGo>();
            List<CardInfoGo> listCardInfoGo = new List<CardInfoGo>();

            // With exactly one wildcard, that card is used as it is, not renumbered. Otherwise the
            // first card of the first divided entry is used, so that entry must exist.
            CardInfoGo cardInfoGo = laiziList.Count == 1 ? laiziList[0] : dividedList[0].CardList[0];
            int cardLv = CardCommonGo.GetCardLvBySortedNum(cardInfoGo.SortedNum);

            if (!IsBiggerThanPlayedCards(cardLv, playedCardGroup))
            {
                return null;
            }
            listCardInfoGo.Add(cardInfoGo);
            listCardGroup.Add(new CardGroupGo(listCardInfoGo, CardGroupTypeGo.SINGLE_CARD, cardLv));

            
            return listCardGroup;
        }
    }
}
