/*
 * Recognises bombs: three or more cards of one point, where cards in wildSet stand in for that
 * point, plus the two-joker pair as a special case. CreateInstance checks the play and records,
 * for each card, which card it counts as. Score folds point and length into one number that
 * IsGreaterThan compares. BombStar grades a bomb by its length.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DDZ
{

    public class BombPattern : CardPattern
    {
        int _commonCardsPoint;
        int _commonCardNum;
        List<int> _wildCards;

        /// <summary>
        /// One [played card, counted-as card] entry per played card.
        /// </summary>
        List<List<int>> _realCards;

        public BombPattern(List<int> cards, HashSet<int> wildSet, int commonCardsPoint, int commonCardNum, List<int> wildCards, List<List<int>> rlCards = null) : base(cards, wildSet)
        {
            _commonCardsPoint = commonCardsPoint;
            _commonCardNum = commonCardNum;
            _wildCards = wildCards;
            // The joker-pair path passes no list, so the base class's real values are used
            // instead.
            if (rlCards == null)
            {
                _realCards = base.GetRealCardValue();
            }
            else
            {
                _realCards = rlCards;
            }
            
        }

        public int CommonCardNum => _commonCardNum;
        public int WildCardNum => _wildCards.Count;

        public override int PatternId => (int)CardPatternType.Bomb;
        public override int Point => _commonCardsPoint;
        public override long Score
        {
            get
            {
                // The joker pair has a fixed score of 2000. Four cards at point 17 give 1700 and
                // lose to it, while five cards at point 3 give 3000 and beat it.
                if (Point == 20)
                {
                    return 2000;
                }
                // Point times 10 to the power of (Len - 2): three 8s give 80, and four 8s give
                // 800.
                return (long)(Point * Math.Pow(10, Len - 2));
            }
        }

        public override int BombStar
        {
            get
            {
                // The joker pair (Len 2) gets 5 stars. Other bombs get their length, capped at 5,
                // so 3 cards give 3 stars and 6 cards give 5.
                int star = Len == 2 ? 5 : Len;
                if (star > 5)
                {
                    star = 5;
                }
                return star;
            }
        }

        public override bool IsGreaterThan(CardPattern pattern)
        {
            // A bomb beats any pattern that is neither a bomb nor all-wild. Against those two
            // kinds it needs a strictly higher Score, so equal scores lose.
            if (!(pattern is BombPattern || pattern is AllWildPattern))
            {
                return true;
            }
            else if (Score > pattern.Score)
            {
                return true;
            }

            return false;
        }

        public static BombPattern CreateInstance(List<int> cards, HashSet<int> wildSet)
        {
            // Both jokers form a bomb only as exactly two cards. Point 20 is what Score checks for
            // its fixed value.
            if(cards.Count == 2)
            {
                if(cards.Contains(GDYCardAnalyser.RED_JOKER) && cards.Contains(GDYCardAnalyser.BLACK_JOKER))
                {
                    return new BombPattern(cards, wildSet, 20, 2, new List<int>());
                }
            }

            if (cards.Count < 3)
            {
                return null;
            }

            List<int> wildCards = new List<int>();
            var point = -1;
            int commonCardNum = 0;
            // Wild cards are set aside. Every other card must share the point of the first
            // non-wild card seen, with -1 meaning none seen yet, so a mix such as 5, 5, 6 returns
            // null.
            foreach (var card in cards)
            {
                if (wildSet.Contains(card))
                {
                    wildCards.Add(card);
                    continue;
                }

                int index = GDYCardAnalyser.GetPointOfCard(card);
                if (point != -1)
                {
                    if (index != point)
                    {
                        return null;
                    }
                }
                else
                {
                    point = index;
                }
                commonCardNum++;
            }

            // At least one non-wild card is needed to fix the bomb's point, so plays made only of
            // wild cards are left to AllWildPattern.
            if (commonCardNum == 0 || (commonCardNum + wildCards.Count) < 3)
            {
                return null;
            }

            // Each wild card counts as the first card listed for the bomb's point, and each
            // non-wild card counts as itself.
            var card2 = GDYCardAnalyser.GetCardsOfPoint(point)[0];
            List<List<int>> rlCards = new List<List<int>>();
            for (int i = 0; i < cards.Count; i++)
            {
                if (wildSet.Contains(cards[i]))
                {
                    rlCards.Add(new List<int>() { cards[i], card2 });
                }
                else
                {
                    rlCards.Add(new List<int>() { cards[i], cards[i] });
                }
            }

            var instance = new BombPattern(cards, wildSet, point, commonCardNum, wildCards, rlCards);

            return instance;
        }

        public override List<List<int>> GetRealCardValue()
        {
            return _realCards;
        }
    }
}
