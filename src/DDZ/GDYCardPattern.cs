/*
 * Classifies played cards into patterns and decides whether one pattern beats another. Each
 * concrete pattern's static CreateInstance returns an instance, or null when the cards do not fit.
 * wildSet holds the card values that count as wild. Points come from GDYCardAnalyser, and
 * IsGreaterThan only compares a pattern with one of its own type. GetRealCardValue pairs each
 * played card with the value it stands for.
 */
using System;
using System.Collections.Generic;

namespace DDZ
{
    #region pattern
    // 出牌的类型
    public abstract class CardPattern
    {
        /// <summary>
        /// The list is stored by reference, not copied. PatternCards returns a copy, so changing
        /// that copy does not affect the pattern.
        /// </summary>
        protected readonly List<int> Cards;
        protected HashSet<int> WildSet;

        public CardPattern(List<int> cards, HashSet<int> wildSet)
        {
            Cards = cards;
            WildSet = wildSet;
        }

        // 出牌类型
        public abstract int PatternId
        {
            get;
        }

        // 牌的点数，用以比较
        public abstract int Point
        {
            get;
        }

        public int Len
        {
            get { return Cards.Count; }
        }

        public List<int> PatternCards
        {
            get { return new List<int>(Cards); }
        }

        public abstract long Score
        {
            get;
        }

        public virtual int BombStar
        {
            get { return 0; }
        }

        public abstract bool IsGreaterThan(CardPattern pattern);

        /// <summary>
        /// Each entry is [played card, value it counts as]. In the base version every card counts
        /// as itself; for example, cards [5, 9] give [[5,5],[9,9]].
        /// </summary>
        public virtual List<List<int>> GetRealCardValue()
        {
            List<List<int>> cards = new List<List<int>>();
            for (int i = 0; i < Cards.Count; i++)
            {
                cards.Add(new List<int>() { Cards[i], Cards[i] });
            }
            return cards;
        }

    }

    // 单
    public class SinglePattern : CardPattern
    {
        public int Card
        {
            get { return Cards[0]; }
        }

        public SinglePattern(List<int> cards, HashSet<int> wildSet)
            : base(cards, wildSet)
        {
        }


        public override int PatternId
        {
            get { return 1; }
        }

        // 单的Point就是其牌的值
        public override int Point
        {
            get { return GDYCardAnalyser.GetPointOfCard(Card); }
        }

        public override long Score
        {
            get
            {
                return Point;
            }
        }

        /// <summary>
        /// A single beats another single only if it is exactly one point higher, or if it is a 2
        /// and the other card is not a 2. For example, point 7 beats 6 but not 5, and nothing beats
        /// a 2. Any non-single pattern returns false.
        /// </summary>
        public override bool IsGreaterThan(CardPattern pattern)
        {
            if (pattern is SinglePattern)
            {
                // 对方出2时无法压制
                if (pattern.Point == GDYCardAnalyser.CARD_2_POINT)
                {
                    return false;
                }

                // 2可以压制所有其它牌
                if (Point == GDYCardAnalyser.CARD_2_POINT)
                {
                    return true;
                }

                return Point == (pattern.Point + 1);
            }
            return false;
        }

        public static SinglePattern CreateInstance(List<int> cards, HashSet<int> wildSet)
        {
            // A wild card on its own is never a single.
            if (cards.Count == 1 && !wildSet.Contains(cards[0]))
            {
                return new SinglePattern(cards, wildSet);
            }
            else
            {
                return null;
            }
        }
    }

    // 对子
    public class PairPattern : CardPattern
    {
        private List<List<int>> realCards = new List<List<int>>();

        public PairPattern(List<int> cards, HashSet<int> wildSet, List<List<int>> rlCards)
            : base(cards, wildSet)
        {
            realCards = rlCards;
        }
        public override int PatternId
        {
            get { return 2; }
        }

        // 形成对子的牌的Point，有一个筛子的话，返回另一张牌的Point
        public override int Point
        {
            // CreateInstance allows at most one wild card, so at least one card is natural and the
            // pair's point is that card's point.
            get
            {
                if (WildSet.Contains(Cards[0]))
                {
                    return GDYCardAnalyser.GetPointOfCard(Cards[1]);
                }
                else
                {
                    return GDYCardAnalyser.GetPointOfCard(Cards[0]);
                }
            }
        }

        public override long Score
        {
            get
            {
                return Point;
            }
        }

        /// <summary>
        /// Uses the same rules as singles, applied to pair points: a pair beats only the pair
        /// exactly one point lower, and a pair of 2s beats every other pair.
        /// </summary>
        public override bool IsGreaterThan(CardPattern pattern)
        {
            if (pattern is PairPattern)
            {
                // 对方出2时无法压制
                if (pattern.Point == GDYCardAnalyser.CARD_2_POINT)
                {
                    return false;
                }

                // 2可以压制所有其它牌
                if (Point == GDYCardAnalyser.CARD_2_POINT)
                {
                    return true;
                }

                return Point == (pattern.Point + 1);
            }
            return false;
        }

        public static PairPattern CreateInstance(List<int> cards, HashSet<int> wildSet)
        {
            // A pair needs exactly two cards, at most one of them wild, and either equal points or
            // one wild card. The wild card is recorded as standing for the other card. For
            // example, [w, 8] with w wild gives realCards [[w,8],[8,8]], and [8, w] gives
            // [[8,8],[w,8]].
            if (cards.Count != 2)
            {
                return null;
            }
            else
            {
                // 必须是对子或者只有一个筛子。
                int n = GDYCardAnalyser.GetWildCardNum(cards, wildSet);
                if (n > 1)
                {
                    return null;
                }
                if (GDYCardAnalyser.GetPointOfCard(cards[0]) == GDYCardAnalyser.GetPointOfCard(cards[1]) || n == 1)
                {
                    List<List<int>> cds = new List<List<int>>();
                    if (n == 1)
                    {
                        if (wildSet.Contains(cards[0]))
                        {
                            cds.Add(new List<int>() { cards[0], cards[1] });
                            cds.Add(new List<int>() { cards[1], cards[1] });
                        }
                        else
                        {
                            cds.Add(new List<int>() { cards[0], cards[0] });
                            cds.Add(new List<int>() { cards[1], cards[0] });
                        }
                    }
                    else
                    {
                        cds.Add(new List<int>() { cards[0], cards[0] });
                        cds.Add(new List<int>() { cards[1], cards[1] });
                    }
                    return new PairPattern(cards, wildSet, cds);
                    
                }
            }
            return null;
        }

        public override List<List<int>> GetRealCardValue()
        {
            return realCards;
        }

    }
    #endregion
}
