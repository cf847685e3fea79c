using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// Base of the card-type rules in CardRules and CardSort. myCardGroup and topCardGroup map a
    /// readable rank to the cards of that rank in the hand and in the last play; wangCard holds
    /// the hand's jokers. A rule lists the plays that beat topCards (GetValidTips), rates a play
    /// (GetCardValue) and orders two plays (Priority4).
    /// </summary>
    public class CardTypeBase
    {
        public Dictionary<string, List<AllCardInfo>> myCardGroup = new Dictionary<string, List<AllCardInfo>>();
        public Dictionary<string, List<AllCardInfo>> topCardGroup = new Dictionary<string, List<AllCardInfo>>();
        public List<AllCardInfo> topCards = new List<AllCardInfo>();
        public List<AllCardInfo> wangCard = new List<AllCardInfo>();

        /// <summary>
        /// Only bombs and the rocket beat a type with no rule of its own.
        /// </summary>
        protected virtual List<List<AllCardInfo>> GetValidTips()
        {
            return GetBombAndRocket();
        }

        protected virtual int Priority4(List<AllCardInfo> left, List<AllCardInfo> right)
        {
            return SortOnValueCommon(left, right);
        }

        protected virtual int GetCardValue(List<AllCardInfo> cardInfos)
        {
            return CardTransfer.CARD_SCORE_MAP[cardInfos[0].readableNum];
        }

        protected int GetLaiziCount(List<AllCardInfo> cardInfos)
        {
            int count = 0;
            foreach (var card in cardInfos)
            {
                if (card.isLaizi)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Every four of a kind in the hand, then both jokers when the hand holds them.
        /// </summary>
        protected List<List<AllCardInfo>> GetBombAndRocket()
        {
            List<List<AllCardInfo>> result = new List<List<AllCardInfo>>();
            foreach (var item in myCardGroup.Values)
            {
                if (item.Count == 4)
                {
                    result.Add(item);
                }
            }
            if (wangCard.Count == 2)
            {
                result.Add(wangCard);
            }
            return result;
        }

        protected int SortOnValueCommon(List<AllCardInfo> left, List<AllCardInfo> right)
        {
            return GetCardValue(left) - GetCardValue(right);
        }

        /// <summary>
        /// Fewer wild cards first, then the lower value.
        /// </summary>
        protected int SubPriority2(List<AllCardInfo> left, List<AllCardInfo> right)
        {
            int laizi = GetLaiziCount(left) - GetLaiziCount(right);
            return laizi != 0 ? laizi : SortOnValueCommon(left, right);
        }

        /// <summary>
        /// Whether the second rank is the higher one.
        /// </summary>
        protected bool SecBigger(string first, string second)
        {
            return CardTransfer.CARD_SCORE_MAP[second] > CardTransfer.CARD_SCORE_MAP[first];
        }
    }
}
