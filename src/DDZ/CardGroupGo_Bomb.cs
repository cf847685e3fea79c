/*
 * Recognizes four selected cards as a bomb, possibly using wildcards. GetCandidateCardGroupList
 * first picks the sorted number the bomb stands for: 13 when every card is a wildcard, otherwise
 * the value shared by all non-wild cards. It then passes that number to
 * TransferCardList2BombCardGroup, which sets the wildcards on copied cards and scores the group.
 * GetBombCardGroup runs the same path with no played group, so only the shape is checked.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class CardGroupGo_Bomb : CardGroupGo_Base
    {
        /// <summary>
        /// 得到候选的炸弹列表
        /// </summary>
        /// <param name="selectCardList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        public CardGroupGo GetCandidateCardGroupList(List<CardInfoGo> selectCardList, CardGroupGo playedCardGroup)
        {
            // Anything other than exactly four cards, including a null list, is not a bomb.
            if (selectCardList == null || selectCardList.Count != 4)
                return null;

            // Holds the first card's value only until one of the branches below replaces it.
            int bombSortedNum = selectCardList[0].SortedNum;// 4个相同数字为炸弹
            int wangWildCollectCount = 0;
            int bigWangWildCollectCount = 0;
            int wildCollectCount = 0;
            for (int i = 0; i < selectCardList.Count; i++)
            {
                CardInfoGo cig = selectCardList[i];
                if (cig.Is2WildCardGo)
                {
                    wildCollectCount++;
                }
                else if (cig.IsLittleWangWildCardGo)
                {
                    wangWildCollectCount++;
                }
                else if (cig.IsBigWangWildCardGo)
                {
                    bigWangWildCollectCount++;
                }
            }

            // All four cards are wildcards of the three counted kinds, so the bomb takes sorted
            // number 13.
            if (wildCollectCount + wangWildCollectCount + bigWangWildCollectCount == selectCardList.Count)
            {
                bombSortedNum = 13;
            }
            else
            {
                // Every non-wild card is checked against every other non-wild card, and any two
                // with different sorted numbers reject the selection. Example: three equal
                // naturals plus a wildcard pass, while two different naturals plus two wildcards
                // return null.
                for (int i = 0; i < selectCardList.Count; i++)
                {
                    CardInfoGo cig = selectCardList[i];
                    if (!cig.IsWildcardGo)
                    {
                        bombSortedNum = cig.SortedNum;
                        for (int j = 0; j < selectCardList.Count; j++)
                        {
                            CardInfoGo subcig = selectCardList[j];
                            if (i != j && !subcig.IsWildcardGo && cig.SortedNum != subcig.SortedNum)
                            {
                                return null;
                            }
                        }
                    }
                }
            }

            return TransferCardList2BombCardGroup(selectCardList, bombSortedNum, playedCardGroup);
        }

        /// <summary>
        /// 将原始牌转换为牌组
        /// </summary>
        /// <param name="srcCardList">原始牌列表</param>
        /// <returns></returns>
        public CardGroupGo GetBombCardGroup(List<CardInfoGo> srcCardList)
        {
            return GetCandidateCardGroupList(srcCardList, null);
        }

        /// <summary>
        /// 将原始牌转换为炸弹牌组(将赖子转换为实赖子)
        /// </summary>
        /// <param name="srcCardList"></param>
        /// <param name="srcSortedNum">转换成炸弹的原始排序值</param>
        /// <returns></returns>
        private CardGroupGo TransferCardList2BombCardGroup(List<CardInfoGo> srcCardList, int srcSortedNum, CardGroupGo playedCardGroup = null)
        {
            List<CardInfoGo> cardList = new List<CardInfoGo>();
            // 初始化
            CardGroupTypeGo cardType = CardGroupTypeGo.BOMB_CARD;
            int groupLv = 0;

            // 获取实际的排序值
            bool first2TransferFlag = false;
            // Works on copies so the wildcard reassignment below leaves the caller's card objects
            // unchanged.
            List<CardInfoGo> copyList = CopyCardInfoGoList(srcCardList);
            for (int i = 0; i < copyList.Count; i++)
            {
                CardInfoGo ci = copyList[i];

                // Each wildcard kind is set to the bomb's sorted number, while non-wild cards are
                // kept as they are.
                if (ci.IsLittleWangWildCardGo)
                {
                    copyList[i].WildcardNumChange2DestNum(srcSortedNum);
                }

                if (ci.IsBigWangWildCardGo)
                {
                    copyList[i].WildcardNumChange2DestNum(srcSortedNum);
                }

                if (ci.Is2WildCardGo)
                {
                    copyList[i].WildcardNumChange2DestNum(srcSortedNum);
                }

                // The flag adds the level only on the first iteration, whatever that card is, so
                // groupLv is one card's level rather than a sum.
                if (!first2TransferFlag)
                {
                    first2TransferFlag = true;
                    groupLv += GetCardLvBySortedNum(srcSortedNum);
                }
                cardList.Add(copyList[i]);
            }
            cardType = CardGroupTypeGo.BOMB_CARD;
            // Example: a card level L with four cards scores 4000+L. A played group at or above
            // that level returns null, while a null played group always produces the bomb.
            int tempGroupLv = 1000 * copyList.Count + groupLv;
            if (playedCardGroup != null && tempGroupLv <= playedCardGroup.GroupLv)
            {
                return null;
            }
            return new CardGroupGo(cardList, cardType, tempGroupLv);
        }
    }
}
