/*
 * Go-mode version of a card group that stores cards, type and level. It rebuilds the card list
 * from server numbers, so its order follows the CardCommonGo sorting rules for the group type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class CardGroupGo
    {
        private List<CardInfoGo> _cardList;    //牌组由cardInfo组成
        private CardGroupTypeGo _groupType;   //牌组类型
        private int _groupLv;       //牌组等级
        public List<CardInfoGo> CardList
        {
            get { return _cardList; }
        }
        public CardGroupTypeGo GroupType
        {
            get { return _groupType; }
        }
        public int GroupLv
        {
            get { return _groupLv; }
        }

        /// <summary>
        /// 牌组构造方法
        /// </summary>
        /// <param name="cardList">传入来的牌组内容cardinfo列表</param>
        /// <param name="groupType">牌组类型</param>
        public CardGroupGo(List<CardInfoGo> cardList, CardGroupTypeGo groupType, int lv)
        {
            List<int> serverNumList = CardCommonGo.ConvertCardInfoList2SeverNumList(cardList);
            // AIRCRAFT_SINGLE_CARD and AIRCRAFT_DOUBLE_CARD groups with more than seven cards skip
            // both sorting steps. Their list is rebuilt from server numbers in the caller's order,
            // so that order must already be the one wanted.
            if (cardList.Count > 7 && (groupType == CardGroupTypeGo.AIRCRAFT_SINGLE_CARD || groupType == CardGroupTypeGo.AIRCRAFT_DOUBLE_CARD))
            {
                _cardList = CardCommonGo.ConvertServerNumList2CardInfoList(serverNumList);
            }
            else
            {
                _cardList = CardCommonGo.FixedCardListSorted(
                CardCommonGo.GetCardListSorted(serverNumList, false),
                groupType);
            }


            _groupType = groupType;
            _groupLv = lv;
        }
    }
}
