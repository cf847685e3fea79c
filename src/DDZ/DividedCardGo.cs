using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// A pile of Go cards sharing one SortedNum, used when splitting a hand by rank.
    /// </summary>
    public class DividedCardGo
    {
        public int SortedNum;           //分出来的牌堆的占有的sorted num
        public List<CardInfoGo> CardList = new List<CardInfoGo>();      //分出来的牌堆

        public int Count
        {
            get { return CardList.Count; }
        }

        /// <summary>
        /// 有一张牌初始化
        /// </summary>
        /// <param name="sortedNum">这张牌的sortednum</param>
        /// <param name="card">这张牌的cardinfo数据</param>
        public DividedCardGo(int sortedNum, CardInfoGo card)
        {
            SortedNum = sortedNum;
            CardList.Add(card);
        }

        /// <summary>
        /// 没牌初始化
        /// </summary>
        /// <param name="sortedNum">要初始化的牌的sortednum</param>
        public DividedCardGo(int sortedNum)
        {
            SortedNum = sortedNum;
        }

        /// <summary>
        /// 添加一张牌
        /// </summary>
        /// <param name="card">一张牌的cardinfo数据</param>
        public void Add(CardInfoGo card)
        {
            CardList.Add(card);
        }

        /// <summary>
        /// 添加多张牌
        /// </summary>
        /// <param name="cards">多张牌的cardinfo列表</param>
        public void AddRange(List<CardInfoGo> cards)
        {
            CardList.AddRange(cards);
        }
    }
}
