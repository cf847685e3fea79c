/*
 * Builds play hints and play scores for pairs, triples and consecutive pairs, and a comparer for
 * winged plays, all on top of CardTypeBase. Each GetValidTips scores the previous play (topCards)
 * with its own type's GetCardValue. It then scans the hand grouped by rank (myCardGroup) for
 * same-shaped card sets that score higher, and appends GetBombAndRocket's results. GetCardValue
 * turns a play into a number through CardTransfer.CARD_SCORE_MAP, and wild (laizi) cards count as
 * their assigned rank. topCards, topCardGroup and myCardGroup are base state that must be filled
 * before tips are asked for.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    // 对子
    public class CardTypeAA : CardTypeBase
    {
        /// <summary>
        /// Candidates come out in myCardGroup's key order, with bombs and rocket last; topCards
        /// must be pair-shaped because its value comes from this class's GetCardValue.
        /// </summary>
        protected override List<List<AllCardInfo>> GetValidTips()
        {
            int topValue = GetCardValue(topCards);
            List<List<AllCardInfo>> result = new List<List<AllCardInfo>>();
            foreach (var item in myCardGroup.Keys)
            {
                // A rank qualifies only with at least two cards and a value above the top pair's
                // value (a wild card's assigned rank), and only its first two cards are offered.
                if (myCardGroup[item].Count >= 2 && CardTransfer.CARD_SCORE_MAP[item] > topValue)
                {
                    result.Add(new List<AllCardInfo> { myCardGroup[item][0], myCardGroup[item][1] });
                }
            }

            result.AddRange(GetBombAndRocket());
            return result;
        }

        protected override int Priority4(List<AllCardInfo> left, List<AllCardInfo> right)
        {
            return SubPriority2(left, right);
        }

        /// <summary>
        /// With no wild card the pair scores as its first card's rank. With one wild it scores as
        /// the natural card's rank, so a 7 plus a wild scores as 7. With two wilds it scores as the
        /// higher of their assigned ranks.
        /// </summary>
        protected override int GetCardValue(List<AllCardInfo> cardInfos)
        {
            int laiziCount = GetLaiziCount(cardInfos);
            string cardNumEle = null;

            switch (laiziCount)
            {
                case 0:
                    cardNumEle = cardInfos[0].readableNum;
                    break;
                case 1:
                    if (cardInfos[0].isLaizi)
                    {
                        cardNumEle = cardInfos[1].readableNum;
                    }
                    else
                    {
                        cardNumEle = cardInfos[0].readableNum;
                    }
                    break;
                case 2:
                    cardNumEle = GetBiggerLaiziCard(cardInfos[0], cardInfos[1]);
                    break;
            }

            return CardTransfer.CARD_SCORE_MAP[cardNumEle];
        }

        /// <summary>
        /// On equal scores v2's rank is returned, which then scores the same as v1's.
        /// </summary>
        public string GetBiggerLaiziCard(AllCardInfo v1, AllCardInfo v2)
        {
            if (CardTransfer.CARD_SCORE_MAP[v1.laiZiReadableNum] > CardTransfer.CARD_SCORE_MAP[v2.laiZiReadableNum])
            {
                return v1.laiZiReadableNum;
            }
            else
            {
                return v2.laiZiReadableNum;
            }
        }


    }

    // 三张
    public class CardTypeAAA : CardTypeBase
    {
        protected override List<List<AllCardInfo>> GetValidTips()
        {
            int topValue = GetCardValue(topCards);
            List<List<AllCardInfo>> result = new List<List<AllCardInfo>>();
            foreach (var item in myCardGroup.Keys)
            {
                // Same rule as for pairs, but a rank needs three cards and offers its first three.
                if (myCardGroup[item].Count >= 3 && CardTransfer.CARD_SCORE_MAP[item] > topValue)
                {
                    result.Add(new List<AllCardInfo> { myCardGroup[item][0], myCardGroup[item][1], myCardGroup[item][2] });
                }
            }

            result.AddRange(GetBombAndRocket());
            return result;
        }

        protected override int Priority4(List<AllCardInfo> left, List<AllCardInfo> right)
        {
            return SortOnValueCommon(left, right);
        }

        /// <summary>
        /// One or two wild cards score as the first natural card's rank, so 9, wild, 9 scores as 9.
        /// Three wilds score as the highest of their assigned ranks.
        /// </summary>
        protected override int GetCardValue(List<AllCardInfo> cardInfos)
        {
            int laiziCount = GetLaiziCount(cardInfos);
            string cardNumEle = null;

            switch (laiziCount)
            {
                case 0:
                    cardNumEle = cardInfos[0].readableNum;
                    break;
                case 1:
                case 2:
                    cardNumEle = GetNormalCard(cardInfos);
                    break;
                case 3:
                    cardNumEle = GetBiggestLaiziCard(cardInfos);
                    break;
            }

            return CardTransfer.CARD_SCORE_MAP[cardNumEle];
        }

        /// <summary>
        /// Returns null when every card is wild; for one or two wilds in a three-card play a
        /// natural card is present.
        /// </summary>
        private string GetNormalCard(List<AllCardInfo> cardInfos)
        {
            foreach (var item in cardInfos)
            {
                if (!item.isLaizi)
                    return item.readableNum;
            }

            return null;
        }

        /// <summary>
        /// The comparison is strict, so among equal assigned ranks the earliest card's rank is
        /// kept.
        /// </summary>
        private string GetBiggestLaiziCard(List<AllCardInfo> cardInfos)
        {
            string cardNumEle = cardInfos[0].laiZiReadableNum;
            for (int i = 1; i < cardInfos.Count; i++)
            {
                if (CardTransfer.CARD_SCORE_MAP[cardInfos[i].laiZiReadableNum] > CardTransfer.CARD_SCORE_MAP[cardNumEle])
                {
                    cardNumEle = cardInfos[i].laiZiReadableNum;
                }
            }

            return cardNumEle;
        }

    }

    /// <summary>
    /// 带翅膀的形式
    /// </summary>
    public class CardTypeWithWings : CardTypeBase
    {
        /// <summary>
        /// Integer division by 100 compares the values with their last two digits dropped. For
        /// example, 1205 against 1310 gives 12 - 13 = -1, while 1205 against 1230 ties at 12 and
        /// falls through to SubPriority2.
        /// </summary>
        protected int SortOnValueUnique(List<AllCardInfo> left, List<AllCardInfo> right)
        {
            int valueLeft = GetCardValue(left);
            int valueRight = GetCardValue(right);

            int leftMain = valueLeft / 100;
            int rightMain = valueRight / 100;

            if (leftMain != rightMain)
                return leftMain - rightMain;

            return SubPriority2(left, right);
        }
    }


    /// <summary>
    /// 连对
    /// </summary>
    public class CardTypeAABBCC : CardTypeBase
    {
        /// <summary>
        /// Finds every run of topCards.Count / 2 consecutive pairs that starts above the top run's
        /// rank and ends no higher than A. Runs may overlap, and bombs and rocket are appended
        /// after them.
        /// </summary>
        protected override List<List<AllCardInfo>> GetValidTips()
        {
            string minCard = GetMinCard();
            List<string> streakableCards = CardTransfer.STREAKABLE;
            List<List<AllCardInfo>> streakStartList = new List<List<AllCardInfo>>();
            List<List<AllCardInfo>> tmp = new List<List<AllCardInfo>>();
            List<int> MaxSortList;
            int initIndex;
            int numCount;
            int mostBigCardIndex;

            // tmp is indexed like STREAKABLE, and a null entry marks a rank without a pair, so
            // gaps can be found by index.
            for (int j = 0; j < streakableCards.Count; j++)
            {
                List<AllCardInfo> allCardInfos;
                myCardGroup.TryGetValue(streakableCards[j], out allCardInfos);
                if (allCardInfos != null && allCardInfos.Count >= 2)
                {
                    tmp.Add(new List<AllCardInfo> { allCardInfos[0], allCardInfos[1] });
                }
                else
                {
                    tmp.Add(null);
                }
            }

            MaxSortList = new List<int>();
            initIndex = streakableCards.IndexOf(minCard) + 1; //初始化为连对中最小张的下一张
            numCount = 0;   //记录当前已连续的对子数量
            mostBigCardIndex = streakableCards.IndexOf("A");//连对最大到A
            // The loop runs while a full-length run can still start at initIndex without passing
            // A. Example with 3 pairs needed, starting at 3, tmp[3..5] filled and tmp[6] null:
            // numCount climbs to 3, start 3 is recorded, and the scan restarts at 4. It then
            // reaches numCount 2, hits the gap at 6 and jumps to 7.
            while (mostBigCardIndex - initIndex + 1 >= topCards.Count / 2)
            {
                //连续的对子数量已经达到topCards的对子数量
                if (topCards.Count / 2 == numCount)
                {
                    MaxSortList.Add(initIndex);//记录起始坐标;
                    initIndex++;//下一张牌
                    numCount = 0;//记牌上下标从0开始
                }
                else if (tmp[initIndex + numCount] == null)
                {
                    initIndex = initIndex + numCount + 1;//中间断开，从断开处的下一张重新开始
                    numCount = 0;
                }
                else
                {
                    numCount++;
                }
            }

            // Each recorded start expands into the pairs at consecutive tmp indices, concatenated
            // in rank order.
            for (int i = 0; i < MaxSortList.Count; i++)
            {
                List<AllCardInfo> currentStreat = new List<AllCardInfo>();
                for (int j = 0; j < topCards.Count / 2; j++)
                {
                    currentStreat.AddRange(tmp[MaxSortList[i] + j]);
                }
                streakStartList.Add(currentStreat);
            }

            streakStartList.AddRange(GetBombAndRocket());
            return streakStartList;

        }

        protected override int Priority4(List<AllCardInfo> left, List<AllCardInfo> right)
        {
            return SubPriority2(left, right);
        }

        /// <summary>
        /// A run scores as the rank GetMinCard(list) picks, so runs are compared by that single
        /// rank.
        /// </summary>
        protected override int GetCardValue(List<AllCardInfo> cardInfos)
        {
            string minCard = GetMinCard(cardInfos);
            return CardTransfer.CARD_SCORE_MAP[minCard];
        }

        private string GetMinCard(List<AllCardInfo> cardInfos)
        {
            string mincard = cardInfos[0].readableNum;
            for (int i = 0; i < cardInfos.Count; i++)
            {
                if (SecBigger(mincard, cardInfos[i].readableNum))
                {
                    mincard = cardInfos[i].readableNum;
                }

            }
            return mincard;
        }

        /// <summary>
        /// Starts from the first top card's rank and replaces it with any topCardGroup key for
        /// which SecBigger(key, candidate) holds. GetValidTips then begins searching at the
        /// STREAKABLE index just after the result.
        /// </summary>
        private string GetMinCard()
        {
            string mincard = topCards[0].readableNum;

            foreach (var item in topCardGroup.Keys)
            {
                if (SecBigger(item, mincard))
                {
                    mincard = item;
                }

            }

            return mincard;
        }
    }

}
