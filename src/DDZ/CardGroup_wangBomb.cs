/*
 * Recognises the rocket. A selection made only of jokers, exactly two of them, gives a ROCKET
 * group at level 99999; anything else, including one or three to five jokers, returns null.
 */
using System.Collections.Generic;


namespace DDZ
{
    /// <summary>
    /// 王炸 牌型
    /// </summary>
    public class CardGroup_wangBomb : CardGroup_Base
    {
        public CardGroup GetCandidateCardGroupList(List<CardInfo> selectCardList, CardGroup playedCardGroup)
        {
            if (selectCardList.Count < 1 || selectCardList.Count > 5)
            {
                return null;
            }
            bool have2Joker = true;
            for (int i = 0; i < selectCardList.Count; i++)
            {
                if (!GameCommon.IsJoker(selectCardList[i].ServerNum))
                {
                    have2Joker = false;
                }
            }
            if (!have2Joker)
            {
                return null;
            }
            CardGroup wGroup = null;
            if (2 == selectCardList.Count)
            {
                wGroup = new CardGroup(selectCardList, CardGroupType.ROCKET, 99999);
            }
            return wGroup;
        }
    }
}
