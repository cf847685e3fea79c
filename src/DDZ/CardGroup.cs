/*
 * Holds a group of cards with its type and level. The constructor turns the given cards into
 * server numbers, sorts them and reorders them for the group type through CardCommon, so CardList
 * is rebuilt rather than taken from the caller.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class CardGroup
    {
        private List<CardInfo> _cardList;    //牌组由cardInfo组成
        private CardGroupType _groupType;   //牌组类型
        private int _groupLv;       //牌组等级
		public List<CardInfo> CardList { 
			get { return _cardList; } 
		}
		public CardGroupType GroupType { 
			get { return _groupType; } 
		}
		public int GroupLv { 
			get { return _groupLv; }
		}

        /// <summary>
        /// 牌组构造方法
        /// </summary>
        /// <param name="cardList">传入来的牌组内容cardinfo列表</param>
        /// <param name="groupType">牌组类型</param>
        public CardGroup(List<CardInfo> cardList, CardGroupType groupType, int lv,int isLongWangDou = 0)
        {
            List<int> serverNumList = CardCommon.ConvertCardInfoList2SeverNumList(cardList);

            // Only a value of exactly 1 selects the GetCardListSortedLong ordering. Any other
            // value, including the default 0, uses GetCardListSorted.
            if(isLongWangDou == 1)
            {
                _cardList = CardCommon.FixedCardListSorted(
                    CardCommon.GetCardListSortedLong(serverNumList, false),
                    groupType);
            }
            else
            {
                _cardList = CardCommon.FixedCardListSorted(
                    CardCommon.GetCardListSorted(serverNumList, false),
                    groupType);
            }

            _groupType = groupType;
            _groupLv = lv;
        }
    }
}
