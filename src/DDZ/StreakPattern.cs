/*
 * Recognises a straight of three to STREAKABLE_MAX_LEN cards on consecutive points between
 * STREAKABLE_MIN_POINT and STREAKABLE_MAX_POINT, where wild cards fill gaps or extend either end.
 * CreateInstance puts each natural card into a slot indexed by its point, counts the gaps, and
 * works out the range of possible start points. When that range has one value the start is fixed;
 * otherwise Point stays -1 and the range is kept in MinPoint and MaxPoint. IsGreaterThan,
 * Permutation, GetRealCardValue and GetCandidates all walk the same slot list from a start point,
 * handing out wild cards in the order they were played.
 */
using System;
using System.Collections.Generic;

namespace DDZ
{
    public class StreakPattern : CardPattern
    {
        /// <summary>
        /// One slot per point from 0 to STREAKABLE_MAX_POINT. Each slot holds the natural card id
        /// at that point, or -1 where the point is empty or filled by a wild card.
        /// </summary>
        List<int> _commonCardPoints;
        int _commonCardNum;

        List<int> _wildCards;

        int _commonStartPoint;
        int _commonEndPoint;
        /// <summary>
        /// The fixed start point, or -1 while several starts are possible. Point and Score both
        /// return it.
        /// </summary>
        int _streakStartPoint;
        /// <summary>
        /// Lowest and highest possible start points.
        /// </summary>
        int _minStartPoint;
        int _maxStartPoint;
        int _holeNum;

        public StreakPattern(List<int> cards, HashSet<int> wildSet, List<int> commonCardPoints, int commonCardNum, List<int> wildCards, int holeNum, int commonStartPoint, int commonEndPoint, int streakStartPoint, int minStart, int maxStart) : base(cards, wildSet)
        {
            _commonCardPoints = commonCardPoints;
            _commonCardNum = commonCardNum;
            _wildCards = wildCards;

            _holeNum = holeNum;
            _commonStartPoint = commonStartPoint;
            _commonEndPoint = commonEndPoint;
            _streakStartPoint = streakStartPoint;

            _minStartPoint = minStart;
            _maxStartPoint = maxStart;
        }

        public override int PatternId => (int)CardPatternType.Streak;
        public override int Point => _streakStartPoint;

        public int MinPoint => _minStartPoint;
        public int MaxPoint => _maxStartPoint;
        public override long Score => _streakStartPoint;

        /// <summary>
        /// Fixes the start after creation, after which IsGreaterThan needs an exact match.
        /// </summary>
        public void SetStreakStartPoint(int point)
        {
            _streakStartPoint = point;
        }

        public override bool IsGreaterThan(CardPattern pattern)
        {
            if (!(pattern is StreakPattern))
            {
                return false;
            }

            // The other pattern's Point, which is its start point.
            var score = pattern.Point;
            var len = pattern.Len;
            if (Len != len)
            {
                return false;
            }

            // With no fixed start, this streak wins if the start one above the top's start lies in
            // [MinPoint, MaxPoint]. For example, a top starting at 5 against min 5 and max 6 gives
            // 6, which is in range, so it returns true.
            if (_streakStartPoint == -1)
            {
                var nextStart = score + 1;
                if (nextStart < MinPoint || nextStart > MaxPoint)
                {
                    return false;
                }
            }
            else
            {
                // With a fixed start, it must be exactly one above the top's start: a top at 5
                // needs a start of 6.
                if (_streakStartPoint != score + 1)
                {
                    return false;
                }
            }

            return true;
        }

        public List<int> Permutation(StreakPattern pattern)
        {
            List<int> allCards = new List<int>();
            var start = Point;
            // When the start is not fixed, the highest possible start is used.
            if (Point == -1)
            {
                start = this.MaxPoint;
            }

            int wildIndex = 0;
            // Walks Len slots from the start. An empty slot takes the next wild card in played
            // order, and a filled slot adds its own card, giving the played ids in point order.
            for (int i = start; i < start + Len; ++i)
            {
                if(_commonCardPoints[i] == -1)
                {
                    allCards.Add(_wildCards[wildIndex++]);
                }
                else {
                    allCards.Add(_commonCardPoints[i]);
                }
            }

            return allCards;
        }

        public override List<List<int>> GetRealCardValue()
        {
            List<List<int>> allCards = new List<List<int>>();
            var start = Point;
            if (Point == -1)
            {
                start = this.MaxPoint;
            }

            int wildIndex = 0;
            for (int i = start; i < start + Len; ++i)
            {
                if (_commonCardPoints[i] == -1)
                {
                    // The slot index is the point, so the wild card counts as the first card
                    // listed for that point.
                    var point = i;
                    var list = GDYCardAnalyser.GetCardsOfPoint(point);
                    allCards.Add(new List<int> { _wildCards[wildIndex++], list[0] });
                }
                else
                {
                    allCards.Add(new List<int> { _commonCardPoints[i], _commonCardPoints[i] });
                }
            }

            return allCards;
        }

        public List<List<(int, int)>> GetCandidates(int maxNum)
        {
            List<List<(int, int)>> allCardLists = new List<List<(int, int)>>();
            // Keeps at most maxNum of the highest starts, and never goes below _minStartPoint. For
            // min 3 and max 8, maxNum 2 gives starts 7 and 8, while maxNum 10 gives 3 to 8.
            var startPointEnd = _maxStartPoint - maxNum + 1;
            if (startPointEnd < _minStartPoint)
            {
                startPointEnd = _minStartPoint;
            }

            for (int startPoint = startPointEnd; startPoint <= _maxStartPoint; ++startPoint)
            {
                var wildIndex = 0;
                var list = new List<(int, int)>();
                for (int point = startPoint; point < startPoint + Len; ++point)
                {
                    // Each tuple is (played card, card it counts as), built the same way as in
                    // GetRealCardValue.
                    if(_commonCardPoints[point] == -1)
                    {
                        var realValue = GDYCardAnalyser.GetCardsOfPoint(point)[0];
                        list.Add((_wildCards[wildIndex], realValue));
                        ++wildIndex;
                    }
                    else
                    {
                        list.Add((_commonCardPoints[point], _commonCardPoints[point]));
                    }
                }
                allCardLists.Add(list);
            }

            return allCardLists;
        }

        public static StreakPattern CreateInstance(List<int> cards, HashSet<int> wildSet, int streakStart = -1)
        {
            // 最大长度 12（3~A）
            var len = cards.Count;
            if (len < 3 || len > GDYCardAnalyser.STREAKABLE_MAX_LEN)
            {
                return null;
            }

            var wildCards = new List<int>();
            var commonCardPoints = new List<int>();
            // Indices run from 0 to STREAKABLE_MAX_POINT so a point can index its slot directly.
            // Slots below STREAKABLE_MIN_POINT stay -1.
            for (int i = 0; i <= GDYCardAnalyser.STREAKABLE_MAX_POINT; ++i)
            {
                commonCardPoints.Add(-1);
            }

            int commonCardCnt = 0;

            foreach (var card in cards)
            {
                if (wildSet.Contains(card))
                {
                    wildCards.Add(card);
                    continue;
                }

                var point = GDYCardAnalyser.GetPointOfCard(card);
                // A natural card outside the streak range, such as point 17 or a joker, rejects
                // the play.
                if (point > GDYCardAnalyser.STREAKABLE_MAX_POINT || point < GDYCardAnalyser.STREAKABLE_MIN_POINT)
                {
                    return null;
                }

                // Two natural cards of the same point reject the play.
                if (commonCardPoints[point] != -1)
                {
                    return null;
                }

                commonCardPoints[point] = card;
                ++commonCardCnt;
            }

            if(commonCardCnt == 0)
            {
                return null;
            }

            var wildCardCnt = wildCards.Count;
            var holeNum = 0;
            var leftPoint = -1;
            var rightPoint = -1;
            // Scans points upward. holeNum adds up the empty points between each pair of
            // neighbouring natural cards, so naturals at 5 and 8 add 8 - 5 - 1 = 2.
            for (int point = GDYCardAnalyser.STREAKABLE_MIN_POINT; point <= GDYCardAnalyser.STREAKABLE_MAX_POINT; ++point)
            {
                if (commonCardPoints[point] == -1)
                {
                    continue;
                }

                if (leftPoint == -1)
                {
                    leftPoint = point;
                }
                else
                {
                    if (point != rightPoint + 1)
                    {
                        holeNum += point - rightPoint - 1;
                    }
                }

                rightPoint = point;
            }

            // Wild cards must cover every hole. Any left over extend the run at either end.
            if(holeNum > wildCardCnt)
            {
                return null;
            }

            int startPointStart;
            int startPointEnd;
            if (streakStart == -1)
            {
                // The highest start is leftPoint, with the spare wild cards placed above it. It is
                // lowered when the run would pass the top point: naturals 13 and 14 plus one wild
                // give 14 - 13 + 1 = 2 < 3, so the highest start becomes 12.
                startPointEnd = leftPoint;
                if (GDYCardAnalyser.STREAKABLE_MAX_POINT - startPointEnd + 1 < len)
                {
                    startPointEnd -= len - (GDYCardAnalyser.STREAKABLE_MAX_POINT - startPointEnd + 1);
                }

                // The lowest start is leftPoint minus the spare wild cards, floored at the minimum
                // point. Naturals 6 and 7 plus one wild give 5 to 6, so the start stays -1: the
                // play reads as 5-6-7 or 6-7-8.
                startPointStart = leftPoint - (wildCardCnt - holeNum);
                if(startPointStart < GDYCardAnalyser.STREAKABLE_MIN_POINT)
                {
                    startPointStart = GDYCardAnalyser.STREAKABLE_MIN_POINT;
                }

                if(startPointStart == startPointEnd)
                {
                    streakStart = startPointStart;
                }
            }
            else
            {
                // A given start must not lie above leftPoint, the spare wild cards must cover the
                // points below leftPoint, and the run must fit. With naturals 6 and 7 plus one
                // wild, a start of 5 needs 1 spare and passes, while a start of 4 needs 2 and
                // returns null.
                if(streakStart > leftPoint)
                {
                    return null;
                }
                if(leftPoint - streakStart > wildCardCnt - holeNum)
                {
                    return null;
                }
                if(GDYCardAnalyser.STREAKABLE_MAX_POINT - streakStart + 1 < len)
                {
                    return null;
                }
                // Both bounds are set to the given start, so the range has a single value.
                startPointStart = streakStart;
                startPointEnd = streakStart;
            }

            var instance = new StreakPattern(cards, wildSet, commonCardPoints, commonCardCnt, wildCards, holeNum, leftPoint, rightPoint, streakStart, startPointStart, startPointEnd);
            return instance;
        }
    }
}
