/*
 * Builds pair candidates. The search is rejected when the played type is not a pair or HaveJoker
 * reports true for dividedList. It then dispatches on the wildcard count: none looks for a natural
 * pair, one pairs a wildcard with the single remaining bucket, and two let each wildcard take the
 * other's value. Three or more wildcards produce nothing. The other private builders, covering a
 * pair of kings and the highest and lowest all-wildcard pairs, follow the same rule of beating the
 * played group's level.
 */
using System.Collections.Generic;

namespace DDZ
{
    public class CardGroup_2 : CardGroup_Base
    {
        public List<CardGroup> GetCandidateCardGroupList(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            if (!CanPlay(playedCardGroup, CardGroupType.DOUBLE_CARD))
            {
                return null;
            }

            // list starts null and is created only when a non-null group is added, so a hand with
            // no valid pair returns null.
            List<CardGroup> list = null;
            if (HaveJoker(dividedList))
            { 
                return null;
            }
            switch (laiziList.Count)
            {
                case 0:
                    // getMax is false, so only duplicate levels or duplicate card sequences are
                    // filtered.
                    AddGroup2List(ref list, TryGetValid2_WildcardCount0(dividedList, playedCardGroup), false);
                    break;
                case 1:
                    AddGroup2List(ref list, TryGetValid2_WildcardCount1(laiziList, dividedList, playedCardGroup), false);
                    break;
                case 2:
                    AddGroupList2List(ref list, TryGetValid2_TotalWild(laiziList, dividedList, playedCardGroup));
                    break;
                default:
                    break;
            }

            return list;
        }

        /// <summary>
        /// 2张普通王对
        /// </summary>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroup TryGetValid2_Normal4WangDui(List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            CardGroup cardGroup = null;
            // 计数器
            int redWangNum = 0;
            int blackWangNum = 0;
            List<CardInfo> cardList = new List<CardInfo>();
            // Counts the cards in buckets whose SortedNum GameCommon classifies as red or black
            // joker. cardList collects the cards of both kinds together.
            for (int i = 0; i < dividedList.Count; i++)
            {
                DividedCard dividedCard = dividedList[i];
                if (GameCommon.IsRedJoker(dividedCard.SortedNum))
                {
                    redWangNum += dividedCard.Count;
                    cardList.AddRange(dividedCard.CardList);
                }
                else if (GameCommon.IsBlackJoker(dividedCard.SortedNum))
                {
                    blackWangNum += dividedCard.Count;
                    cardList.AddRange(dividedCard.CardList);
                }
            }

            // 只要有一个类型符合对牌，则返回对牌
            if (redWangNum == 2)
            {
                // 检查当前出牌对象是否具有资格
                int lv = GetCardLvBySortedNum(53);
                if (IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    cardGroup = new CardGroup(cardList, CardGroupType.DOUBLE_CARD, lv, 0);
                }
            }

            // When both counts are 2, this check runs last and, if it qualifies, replaces the red
            // result. cardList then holds the cards of both kinds.
            if (blackWangNum == 2)
            {
                // 检查当前出牌对象是否具有资格
                int lv = GetCardLvBySortedNum(52);
                if (IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    cardGroup = new CardGroup(cardList, CardGroupType.DOUBLE_CARD, lv, 0);
                }
            }
            return cardGroup;
        }

        /// <summary>
        /// 尝试组成无赖子对子
        /// </summary>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroup TryGetValid2_WildcardCount0(List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            /* 操作步骤
             * 1、从小到大遍历可选牌，求出一张牌数为2张的对牌
             */
            DividedCard singleDividedCard = FindDividedCardByCount(dividedList, 2, out List<DividedCard> leftList);
            // Only the first bucket holding exactly two cards is considered. If it doesn't beat
            // the played group, null is returned without trying later pairs, and buckets of three
            // or four are never split.
            if (singleDividedCard != null)
            {
                int lv = GetCardLvBySortedNum(singleDividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    return null;
                }

                List<CardInfo> cardList = new List<CardInfo>();
                cardList.AddRange(singleDividedCard.CardList);
                return new CardGroup(cardList, CardGroupType.DOUBLE_CARD, lv, 0);
            }
            return null;
        }

        /// <summary>
        /// 尝试组成1赖子1张对子
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroup TryGetValid2_WildcardCount1(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            // Requires exactly one wildcard and exactly one bucket. The bucket's card count is not
            // checked here.
            if (1 == laiziList.Count && 1 == dividedList.Count)
            {
                DividedCard dividedCard = dividedList[0];
                int lv = GetCardLvBySortedNum(dividedCard.SortedNum);
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    return null;
                }

                // The wildcard is copied before being set to the bucket's sorted number, so the
                // caller's laiziList is left unchanged.
                List<CardInfo> transformList = CopyCardInfoList(laiziList);

                List<CardInfo> cardList = new List<CardInfo>();
                cardList.AddRange(dividedCard.CardList);
                transformList[0].WildcardNumChange2DestNum(dividedCard.SortedNum);
                cardList.AddRange(transformList);
                return new CardGroup(cardList, CardGroupType.DOUBLE_CARD, lv, 0);
            }
            return null;
        }

        /// <summary>
        /// 尝试组成2赖子对子
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private List<CardGroup> TryGetValid2_TotalWild(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<CardGroup> list = new List<CardGroup>();
            List<CardInfo> tempWildList = new List<CardInfo>();
            int lv = 0;

            // 为空按最大的顺序尝试
            if (playedCardGroup == null)
            {
                // With no played group, two arrangements are tried. At i=0 the first wildcard
                // takes the second's value, and at i=1 the second takes the first's. Example:
                // wildcards with sorted numbers x and y give a pair of y, then a pair of x, each
                // scored at its target's level.
                for (int i = 0; i < 2; i++)
                {
                    tempWildList = CopyCardInfoList(laiziList);
                    // 两张相同的赖子只组成一次
                    if (i == 1 && tempWildList[i].ServerNum == tempWildList[1 - i].ServerNum)
                    {
                        continue;
                    }

                    List<CardInfo> cardList = new List<CardInfo>();
                    lv = GetCardLvBySortedNum(tempWildList[1 - i].SortedNum);

                    tempWildList[i].WildcardNumChange2DestNum(tempWildList[1 - i].SortedNum);
                    cardList.AddRange(tempWildList);
                    list.Add(new CardGroup(cardList, CardGroupType.DOUBLE_CARD, lv, 0));
                }

                if (list.Count > 0)
                {
                    return list;
                }
                else
                {
                    return null;
                }
            }

            // With a played group, both arrangements are kept only if their level beats it. There
            // is no identical-card skip here, so two equal wildcards can produce two equal groups.
            for (int i = 0; i < 2; i++)
            {
                List<CardInfo> cardList = new List<CardInfo>();
                tempWildList = CopyCardInfoList(laiziList);
                // 当前组合方式的等级
                lv = GetCardLvBySortedNum(tempWildList[1 - i].SortedNum);
                // 不允许当前组合方式小于上家牌型
                if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
                {
                    continue;
                }

                tempWildList[i].WildcardNumChange2DestNum(tempWildList[1 - i].SortedNum);
                cardList.AddRange(tempWildList);
                list.Add(new CardGroup(cardList, CardGroupType.DOUBLE_CARD, lv, 0));
            }

            if (list.Count > 0)
            {
                return list;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 检查2赖子对是否成立
        /// </summary>
        /// <remarks>为了使2张赖子的对子最大，可以将除大小王外的所有牌替换成2.若替换成2后还不能满足，则尝试替换成王牌</remarks>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroup TryGetValid2_Biggest(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            if (playedCardGroup == null)
            {
                return null;
            }

            // Both wildcards become sorted number 13, and this applies only when answering a
            // played group that 13's level beats.
            int lv = GetCardLvBySortedNum(13);
            if (!IsBiggerThanPlayedCards(lv, playedCardGroup))
            {
                return null;
            }

            List<CardInfo> tempWildList = CopyCardInfoList(laiziList);
            // Requires exactly two wildcards and no divided buckets.
            if (2 == laiziList.Count && 0 == dividedList.Count)
            {
                List<CardInfo> cardList = new List<CardInfo>();
                for (int i = 0; i < tempWildList.Count; i++)
                {
                    tempWildList[i].WildcardNumChange2DestNum(13);
                }

                cardList.AddRange(tempWildList);
                return new CardGroup(cardList, CardGroupType.DOUBLE_CARD, lv, 0);
            }

            return null;
        }

        /// <summary>
        /// 尝试最小的可能取值
        /// </summary>
        /// <param name="laiziList"></param>
        /// <param name="dividedList"></param>
        /// <param name="playedCardGroup"></param>
        /// <returns></returns>
        private CardGroup TryGetValid2_Smallest(List<CardInfo> laiziList, List<DividedCard> dividedList, CardGroup playedCardGroup)
        {
            List<CardInfo> cardList = new List<CardInfo>();
            // Leading uses the first wildcard's own sorted number as the pair value.
            int sortedNum = laiziList[0].SortedNum;
            if (playedCardGroup != null)
            {
                // 假在出牌玩家出的是对2，则无法可管
                int lv = GetCardLvBySortedNum(13);
                if (playedCardGroup.GroupLv == lv)
                {
                    return null;
                }
                // Aims one level above the played group. It gives up when the played level already
                // equals 13's level or the target maps to sorted number 13.
                sortedNum = GetSortedNumByCardLv(playedCardGroup.GroupLv + 1);
                if (sortedNum == 13)
                {
                    return null;
                }
            }

            List<CardInfo> tempWildList = CopyCardInfoList(laiziList);
            if (2 == laiziList.Count && 0 == dividedList.Count)
            {
                for (int i = 0; i < tempWildList.Count; i++)
                {
                    tempWildList[i].WildcardNumChange2DestNum(sortedNum);
                }

                cardList.AddRange(tempWildList);
                return new CardGroup(cardList, CardGroupType.DOUBLE_CARD, GetCardLvBySortedNum(sortedNum), 0);
            }

            return null;
        }
    }
}
