/*
 * Accepts exactly two cards that GameCommon.IsWangWildCardGo both accepts as a rocket group with
 * the fixed level 6000. It returns null for any other selection.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class CardGroupGo_wangBomb : CardGroupGo_Base
    {
        /// <summary>
        /// 得到候选的王炸牌组
        /// </summary>
        /// <param name="selectCardList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        public CardGroupGo GetCandidateCardGroupList(List<CardInfoGo> selectCardList, CardGroupGo playedCardGroup)
        {
            if (2 != selectCardList.Count)
            {
                return null;
            }

            bool bFlag = true;
            for (int i = 0; i < selectCardList.Count; i++)
            {
                if (!GameCommon.IsWangWildCardGo(selectCardList[i].ServerNum))
                {
                    bFlag = false;
                }
            }
            if (bFlag == false)
            {
                return null;
            }

            // A played group at level 6000 or above cannot be beaten, so this returns null.
            if (playedCardGroup != null && 6000 <= playedCardGroup.GroupLv)
            {
                return null;
            }

            return new CardGroupGo(selectCardList, CardGroupTypeGo.ROCKET, 6000);
        }
    }
}
