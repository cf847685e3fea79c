/*
 * Recognises a play made only of cards in the wild set plus at most one joker, and ranks it as a
 * single, a pair or, from three cards up, a bomb. CreateInstance screens the cards and pairs each
 * played card with the card it counts as. The constructor keeps the wild cards sorted highest
 * point first. Point, Score, BombStar and IsGreaterThan then work from Len and that first card.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace DDZ
{
    public class AllWildPattern : CardPattern
    {
        int _redJoker;
        int _blackJoker;
        List<int> _commonCards;
        /// <summary>
        /// One entry per played card, holding the played card and the card it counts as;
        /// GetRealCardValue returns it as is.
        /// </summary>
        List<List<int>> _realCards = new List<List<int>>();

        public AllWildPattern(List<int> cards, HashSet<int> wildSet, int redJoker, int blackJoker, List<int> commonCards, List<List<int>> rlCards) : base(cards, wildSet)
        {
            _redJoker = redJoker;
            _blackJoker = blackJoker;
            // Sorted by point, highest first, so index 0 is the card Point reads for any play
            // longer than one card.
            _commonCards = commonCards.OrderByDescending(c => GDYCardAnalyser.GetPointOfCard(c)).ToList();
            _realCards = rlCards;
        }

        public override int PatternId => (int)CardPatternType.AllWild;
        public override int Point
        {
            get
            {
                // A single card keeps its own point, so a lone joker is ranked at its joker point
                // rather than by a wild card.
                if(Len == 1)
                {
                    return GDYCardAnalyser.GetPointOfCard(Cards[0]);
                }
                return GDYCardAnalyser.GetPointOfCard(_commonCards[0]);
            }
        }

        public override long Score
        {
            get
            {
                if(Len <= 2)
                {
                    return Point;
                }

                // Each extra card multiplies by ten, so a longer bomb outscores a shorter one:
                // three cards at point 21 give 210, while four cards at point 3 give 300.
                return (long)(Point * Math.Pow(10, Len - 2));
            }
        }

        public override int BombStar
        {
            get
            {
                if (!IsBomb)
                {
                    return 0;
                }
                // The star count is the length capped at 5; for example, 4 cards give 4 stars and
                // 7 cards give 5.
                int star = Len == 2 ? 5 : Len;
                if (star > 5)
                {
                    star = 5;
                }
                return star;
            }
        }

        public bool IsSingle => Len == 1;
        public bool IsPair => Len == 2;
        public bool IsBomb => Len >= 3;

        public override bool IsGreaterThan(CardPattern pattern)
        {
            if(IsSingle && pattern is SinglePattern)
            {
                // A joker single beats any single of lower point. Any other single must be exactly
                // one point above the top single: a 6 beats a 5, but not a 4.
                if (Point == GDYCardAnalyser.RED_JOKER_POINT || Point == GDYCardAnalyser.BLACK_JOKER_POINT)
                {
                    return Point > pattern.Point;
                }
                return Point == pattern.Point + 1;
            }
            else if (IsPair && pattern is PairPattern)
            {
                // Pairs follow the same exact-step rule, so the pair must be one point above the
                // top pair.
                return Point == pattern.Point + 1;
            }

            if (IsBomb)
            {
                // Against a bomb, or an all-wild play of three or more cards, the higher Score
                // wins and a tie loses. Against anything else, including an all-wild single or
                // pair, the bomb always wins.
                if(pattern is BombPattern)
                {
                    return Score > pattern.Score;
                }
                else if(pattern is AllWildPattern)
                {
                    if (((AllWildPattern)pattern).IsBomb)
                    {
                        return Score > pattern.Score;
                    }
                }
                return true;
            }

            // A single or pair facing a pattern of another kind cannot beat it.
            return false;

        }

        public static AllWildPattern CreateInstance(List<int> cards, HashSet<int> wildSet)
        {
            if(cards.Count < 1)
            {
                return null;
            }

            int redJoker = 0;
            int blackJoker = 0;
            List<int> commonCards = new List<int>();
            // Every card must be a joker or in wildSet, and any other card rejects the whole play.
            // The jokers only set a flag, so they are not counted.
            foreach (var c in cards)
            {
                if(c == GDYCardAnalyser.RED_JOKER)
                {
                    redJoker = 1;
                }
                else if(c == GDYCardAnalyser.BLACK_JOKER)
                {
                    blackJoker = 1;
                }
                else
                {
                    if (wildSet.Contains(c))
                    {
                        commonCards.Add(c);
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            // A play holding both jokers is not an all-wild pattern and yields null.
            if((redJoker + blackJoker) == 2)
            {
                return null;
            }
            
            commonCards = commonCards.OrderByDescending(c => GDYCardAnalyser.GetPointOfCard(c)).ToList();
            List<List<int>> rlCards = new List<List<int>>();
            // Each played card, jokers included, is paired with the highest-point wild card. When
            // there are no wild cards, as with a lone joker, the card is paired with itself.
            for (int i = 0; i < cards.Count; i++)
            {
                if (commonCards.Count == 0)
                {
                    rlCards.Add(new List<int> { cards[i], cards[i] });
                }
                else {
                    rlCards.Add(new List<int>() { cards[i], commonCards[0] });
                }
            }

            return new AllWildPattern(cards, wildSet, redJoker, blackJoker, commonCards, rlCards);
        }

        public override List<List<int>> GetRealCardValue()
        {
            return _realCards;
        }
    }
}
