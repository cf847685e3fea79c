/*
 * Collects CardInfo entries under one SortedNum value. A pile starts with one card or none and
 * grows through Add and AddRange.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class DividedCard
    {
        public int SortedNum;
        /// <summary>
        /// The list is created at declaration, so it exists for both constructors, and Count is 0
        /// after the sortedNum-only constructor.
        /// </summary>
        public List<CardInfo> CardList = new List<CardInfo>();

        public int Count
        {
            get { return CardList.Count; }
        }

        /// <summary>
        /// 有一张牌初始化
        /// </summary>
        /// <param name="sortedNum">这张牌的sortednum</param>
        /// <param name="card">这张牌的cardinfo数据</param>
        public DividedCard(int sortedNum, CardInfo card)
        {
            SortedNum = sortedNum;
            CardList.Add(card);
        }

        /// <summary>
        /// 没牌初始化
        /// </summary>
        /// <param name="sortedNum">要初始化的牌的sortednum</param>
        public DividedCard(int sortedNum)
        {
            SortedNum = sortedNum;
        }

        /// <summary>
        /// 添加一张牌
        /// </summary>
        /// <param name="card">一张牌的cardinfo数据</param>
        public void Add(CardInfo card)
        {
            CardList.Add(card);
        }

        /// <summary>
        /// 添加多张牌
        /// </summary>
        /// <param name="cards">多张牌的cardinfo列表</param>
        public void AddRange(List<CardInfo> cards)
        {
            CardList.AddRange(cards);
        }
    }
}
