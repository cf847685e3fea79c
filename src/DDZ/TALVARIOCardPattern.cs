/*
 * Models the playable card patterns (single, pair and bomb) over lists of card values that may
 * include wild cards from a given wild set. Each concrete type has a static CreateInstance that
 * checks a card list and returns null when it does not fit. Otherwise it builds the pattern along
 * with a per-card mapping from each played card to the value it stands for. Point and Score feed
 * IsGreaterThan, which decides whether a pattern may be played on the previous one. A previous
 * single or pair whose point is CARD_7_POINT can be beaten only by a bomb, and bombs always beat
 * singles and pairs.
 */
using System.Collections.Generic;
using System.Numerics;

namespace DDZ
{
    /// <summary>
    /// Base for all patterns. It keeps the played list and the wild set by reference; subclasses
    /// supply the id, point, score and comparison.
    /// </summary>
    public abstract class TALVARIOCardPattern
    {
        protected readonly List<int> Cards;        //按扑克牌数值从小到大 可能包含赖子的数组
        protected System.Collections.Generic.HashSet<int> WildSet = null;

        /// <summary>
        /// 牌型ID
        /// </summary>
        public abstract int PatternId { get; }
        /// <summary>
        /// 牌点
        /// </summary>
        public abstract int Point { get; }
        /// <summary>
        /// 得分
        /// </summary>
        public abstract long Score { get; }

        /// <summary>
        /// Counts every played card, wilds included; BombStar builds on it.
        /// </summary>
        public int Len
        {
            get
            {
                return Cards.Count;
            }
        }

        /// <summary>
        /// 是否打的过前一个
        /// </summary>
        public abstract bool IsGreaterThan(TALVARIOCardPattern pattern);

        public List<int> PatternCards
        {
            get
            {
                // Returns a new list, so callers can change it without touching Cards.
                return new List<int>(Cards);
            }
        }

        /// <summary>
        /// 炸弹x星
        /// </summary>
        public virtual int BombStar
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取每张牌和真实牌值对应,下标和cards需要对应
        /// 而Cards可能是包含赖子
        /// </summary>
        public virtual List<List<int>> GetRealCardValue()
        {
            // Default mapping for patterns without wild substitution: each entry is {played card,
            // same card}, in the order of Cards.
            var result = new List<List<int>>();
            for (int i = 0; i < Cards.Count; i++)
            {
                result.Add(new List<int>() { Cards[i], Cards[i] });
            }
            return result;
        }

        public TALVARIOCardPattern(List<int> cards, System.Collections.Generic.HashSet<int> wildSet)
        {
            Cards = cards;
            WildSet = wildSet;
        }
    }

    /// <summary>
    /// 单张
    /// </summary>
    public class TALVARIOSinglePattern : TALVARIOCardPattern
    {
        /// <summary>
        /// Reads the first element; CreateInstance only builds singles from one-card lists.
        /// </summary>
        public int Card
        {
            get
            {
                return Cards[0];
            }
        }

        public TALVARIOSinglePattern(List<int> cards, System.Collections.Generic.HashSet<int> wildSet) : base(cards, wildSet)
        {

        }

        /// <summary>
        /// 是否打的过前一个
        /// </summary>
        public override bool IsGreaterThan(TALVARIOCardPattern pattern)
        {
            // Against a single, an equal or higher point wins: point 9 beats both 9 and 8. This
            // fails whenever the previous point is CARD_7_POINT.
            if (pattern is TALVARIOSinglePattern)
            {
                if (pattern.Point == TALVARIOCardAnalyser.CARD_7_POINT)
                {
                    return false;
                }
                return Point >= pattern.Point;
            }
            // A single beats a pair or a bomb only with exactly the same point.
            if (pattern is TALVARIOPairPattern)
            {
                if (pattern.Point == TALVARIOCardAnalyser.CARD_7_POINT)
                {
                    return false;
                }
                return Point == pattern.Point;
            }
            if (pattern is TALVARIOBombPattern)
            {
                if (pattern.Point == TALVARIOCardAnalyser.CARD_7_POINT)
                {
                    return false;
                }
                // A bomb with point 20 is the two-card joker bomb; a single answers it only with
                // BLACK_JOKER_POINT.
                if (pattern.Point == 20)
                {
                    //20炸只会败于20炸弹
                    return Point == TALVARIOCardAnalyser.BLACK_JOKER_POINT;
                }
                return Point == pattern.Point;
            }
            // Any other previous pattern type counts as beaten.
            return true;
        }

        public override int PatternId
        {
            get
            {
                return 1;
            }
        }
        public override int Point
        {
            get
            {
                // Point comes straight from the card, so a wild sent alone under canSendWild takes
                // its own point.
                return TALVARIOCardAnalyser.GetPointOfCard(Card);
            }
        }
        public override long Score
        {
            get
            {
                return Point;
            }
        }

        public static TALVARIOSinglePattern CreateInstance(List<int> cards, System.Collections.Generic.HashSet<int> wildSet, bool canSendWild = false)
        {
            // With canSendWild any one card is accepted, wild included. Otherwise a lone wild is
            // rejected.
            if (canSendWild)
            {
                //山西推大,赖子可以不算进去
                if (cards.Count != 1)
                {
                    return null;
                }
                return new TALVARIOSinglePattern(cards, wildSet);
            }
            if (cards.Count != 1 || wildSet.Contains(cards[0]))
            {
                return null;
            }
            return new TALVARIOSinglePattern(cards, wildSet);
        }
    }

    /// <summary>
    /// 对子
    /// </summary>
    public class TALVARIOPairPattern : TALVARIOCardPattern
    {
        /// <summary>
        /// Maps each played card to the card it represents; built in CreateInstance.
        /// </summary>
        private List<List<int>> realCards;

        public TALVARIOPairPattern(List<int> cards, System.Collections.Generic.HashSet<int> wildSet, List<List<int>> rlCards) : base(cards, wildSet)
        {
            realCards = rlCards;
        }

        public override int PatternId
        {
            get
            {
                return 2;
            }
        }

        public override int Point
        {
            get
            {
                // In a one-wild pair, a wild in position 0 takes its point from Cards[1]. When
                // Cards[0] is the real card, its point is used directly.
                if (WildSet.Contains(Cards[0]))
                {
                    return TALVARIOCardAnalyser.GetPointOfCard(Cards[1]);
                }
                else
                {
                    return TALVARIOCardAnalyser.GetPointOfCard(Cards[0]);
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
        /// 是否打的过前一个
        /// </summary>
        public override bool IsGreaterThan(TALVARIOCardPattern pattern)
        {
            if (pattern is TALVARIOPairPattern)
            {
                if (pattern.Point == TALVARIOCardAnalyser.CARD_7_POINT)
                {
                    return false;
                }
                // Pair on pair: an equal or higher point wins, unless the previous pair is
                // CARD_7_POINT.
                return Point >= pattern.Point;
            }
            // Against a single or a bomb, only an equal point wins, and never against
            // CARD_7_POINT.
            if (pattern is TALVARIOSinglePattern)
            {
                if (pattern.Point == TALVARIOCardAnalyser.CARD_7_POINT)
                {
                    return false;
                }
                return Point == pattern.Point;
            }
            if (pattern is TALVARIOBombPattern)
            {
                if (pattern.Point == TALVARIOCardAnalyser.CARD_7_POINT)
                {
                    return false;
                }
                return Point == pattern.Point;
            }
            return true;
        }

        public static TALVARIOPairPattern CreateInstance(List<int> cards, System.Collections.Generic.HashSet<int> wildSet, bool canSendWild = false)
        {
            if (cards.Count != 2)
            {
                return null;
            }
            // Two wilds are allowed only with canSendWild. Exactly one wild lets the two points
            // differ, because the wild takes the other card's value. Jokers can never form a pair,
            // even with a wild.
            int wildNum = TALVARIOCardAnalyser.GetWildCardNum(cards, wildSet);
            if (!canSendWild && wildNum > 1)
            {
                return null;
            }
            //山西推大 非赖子的牌点数不相等
            if (TALVARIOCardAnalyser.GetPointOfCard(cards[0]) != TALVARIOCardAnalyser.GetPointOfCard(cards[1]) && wildNum != 1)
            {
                return null;
            }
            //大小王和不能出对
            if (TALVARIOCardAnalyser.GetPointOfCard(cards[0]) == TALVARIOCardAnalyser.RED_JOKER_POINT ||
                TALVARIOCardAnalyser.GetPointOfCard(cards[1]) == TALVARIOCardAnalyser.RED_JOKER_POINT ||
                TALVARIOCardAnalyser.GetPointOfCard(cards[0]) == TALVARIOCardAnalyser.BLACK_JOKER_POINT ||
                TALVARIOCardAnalyser.GetPointOfCard(cards[1]) == TALVARIOCardAnalyser.BLACK_JOKER_POINT
                )
            {
                return null;
            }
            // Worked case, with w wild: [w, 9] gives {{w,9},{9,9}} and [9, w] gives {{9,9},{w,9}}.
            // Without a wild, each card maps to itself.
            List<List<int>> realCards = new List<List<int>>();
            if (wildNum == 1)
            {
                if (wildSet.Contains(cards[0]))
                {
                    realCards.Add(new List<int>() { cards[0], cards[1] });
                    realCards.Add(new List<int>() { cards[1], cards[1] });
                }
                else
                {
                    realCards.Add(new List<int>() { cards[0], cards[0] });
                    realCards.Add(new List<int>() { cards[1], cards[0] });
                }
            }
            else
            {
                realCards.Add(new List<int> { cards[0], cards[0] });
                realCards.Add(new List<int>() { cards[1], cards[1] });
            }
            return new TALVARIOPairPattern(cards, wildSet, realCards);
        }

        public override List<List<int>> GetRealCardValue()
        {
            return realCards;
        }
    }

    /// <summary>
    /// 炸弹 
    /// </summary>
    public class TALVARIOBombPattern : TALVARIOCardPattern
    {
        /// <summary>
        /// Shared point of the non-wild cards. It is also 20 for joker bombs, WILD_3_POINT for
        /// all-wild bombs and 3000 for the five-card bomb.
        /// </summary>
        private int _commonCardsPoint;//普通牌的点数 如果是王炸的话是20
        /// <summary>
        /// CreateInstance sets this to the bomb's total length (2, 3, 4 or 5), not the count of
        /// non-wild cards; Score uses it as an exponent.
        /// </summary>
        private int _commonCardNum;
        private List<int> _wildCards;
        private List<List<int>> realCards;

        public int CommonCardNum
        {
            get
            {
                return _commonCardNum;
            }
        }

        public int WildCardNum
        {
            get
            {
                // Counts the wilds recorded at creation. Joker bombs that use a wild record none,
                // so this is 0 for them.
                return _wildCards.Count;
            }
        }

        public TALVARIOBombPattern(List<int> cards, System.Collections.Generic.HashSet<int> wildSet, int commonCardsPoint, int commonCardNum, List<int> wildCards, List<List<int>> rlCards) : base(cards, wildSet)
        {
            _commonCardsPoint = commonCardsPoint;
            _commonCardNum = commonCardNum;
            _wildCards = wildCards;
            realCards = rlCards;
        }

        public override int PatternId
        {
            get
            {
                return 4;
            }
        }
        public override int Point
        {
            get
            {
                return _commonCardsPoint;
            }
        }
        public override long Score
        {
            get
            {
                //王炸直接返回200
                if (Point == 20)
                {
                    return 200;
                }
                if(Point == 3000) //5星纯7炸
                {
                    return 3001;
                }
                // Score = Point × 10^(CommonCardNum−2). Three cards of point 9 give 90 and four
                // give 900, so a four-card bomb outranks any three-card bomb whose point is at
                // most ten times its own.
                return Point * (long)System.Math.Pow(10, CommonCardNum - 2);
            }
        }

        public override int BombStar
        {
            get
            {
                // Stars equal the card count capped at 5: joker bomb 2, three-card 3, four-card 4,
                // five-card 5.
                int star = Len;
                //5星以上按5星算
                if (star > 5)
                {
                    star = 5;
                }
                return star;
            }
        }


        /// <summary>
        /// 是否打的过前一个
        /// </summary>
        public override bool IsGreaterThan(TALVARIOCardPattern pattern)
        {
            if (pattern is TALVARIOBombPattern)
            {
                // At equal points the new bomb wins, unless both are CARD_7_POINT. At different
                // points the higher Score wins, and a tie goes to the new bomb.
                if (pattern.Point == Point)
                {
                    //7炸
                    if (Point == TALVARIOCardAnalyser.CARD_7_POINT)
                    {
                        return false;
                    }
                    return true;
                }
                return Score >= pattern.Score;
            }
            if (pattern is TALVARIOSinglePattern)
            {
                return true;
            }
            if (pattern is TALVARIOPairPattern)
            {
                return true;
            }
            // A bomb never beats any pattern type other than bomb, single or pair.
            return false;
        }

        public static TALVARIOBombPattern CreateInstance(List<int> cards, System.Collections.Generic.HashSet<int> wildSet, bool canSendWild = false)
        {
            // Two cards form a bomb only as both jokers, or as one wild plus one joker; both cases
            // get point 20.
            if (cards.Count == 2)
            {
                //王炸
                if (cards.Contains(TALVARIOCardAnalyser.RED_JOKER) && cards.Contains(TALVARIOCardAnalyser.BLACK_JOKER))
                {
                    var realCards = new List<List<int>>();
                    realCards.Add(new List<int>() { cards[0], cards[0] });
                    realCards.Add(new List<int>() { cards[1], cards[1] });
                    return new TALVARIOBombPattern(cards, wildSet, 20, 2, new List<int>(), realCards);
                }
                // realCardsValue ends as the joker the wild stands in for, the opposite of the
                // non-wild joker. For example, [RED_JOKER, w] maps to
                // {{RED_JOKER,RED_JOKER},{w,BLACK_JOKER}}.
                int realCardsValue = TALVARIOCardAnalyser.RED_JOKER;
                List<int> wildCards = new List<int>();
                foreach (var item in cards)
                {
                    if (wildSet.Contains(item))
                    {
                        wildCards.Add(item);
                    }
                    else
                    {
                        if (item == TALVARIOCardAnalyser.RED_JOKER)
                        {
                            realCardsValue = TALVARIOCardAnalyser.BLACK_JOKER;
                        }
                        else
                        {
                            realCardsValue = TALVARIOCardAnalyser.RED_JOKER;
                        }
                    }
                }
                if (wildCards.Count == 1)
                {
                    if (cards.Contains(TALVARIOCardAnalyser.RED_JOKER) || cards.Contains(TALVARIOCardAnalyser.BLACK_JOKER))
                    {
                        List<List<int>> realCards = new List<List<int>>();
                        if (cards[0] == TALVARIOCardAnalyser.RED_JOKER || cards[0] == TALVARIOCardAnalyser.BLACK_JOKER)
                        {
                            realCards.Add(new List<int>() { cards[0], cards[0] });
                            realCards.Add(new List<int>() { cards[1], realCardsValue });
                        }
                        else
                        {
                            realCards.Add(new List<int>() { cards[0], realCardsValue });
                            realCards.Add(new List<int>() { cards[1], cards[1] });
                        }
                        return new TALVARIOBombPattern(cards, wildSet, 20, 2, new List<int>(), realCards);
                    }

                }
                return null;
            }
            // Three cards: every non-wild card must share one point, and jokers are refused.
            if (cards.Count == 3)
            {
                //上限 检测3张牌能否构成炸弹
                List<int> wildCards = new List<int>();
                int commonCardsPoint = -1;
                int commonCardNum = 0;
                foreach (var item in cards)
                {
                    if (wildSet.Contains(item))
                    {
                        wildCards.Add(item);
                    }
                    else
                    {
                        int itemPoint = TALVARIOCardAnalyser.GetPointOfCard(item);
                        if(itemPoint == TALVARIOCardAnalyser.RED_JOKER_POINT || itemPoint == TALVARIOCardAnalyser.BLACK_JOKER_POINT)
                        {
                            //王炸只可能是2张
                            return null;
                        }
                        if (commonCardsPoint != -1)
                        {
                            if (itemPoint != commonCardsPoint)
                            {
                                return null;
                            }
                        }
                        else
                        {
                            commonCardsPoint = itemPoint;
                        }
                        commonCardNum++;
                    }
                }
                //是否允许赖子作为炸弹的一环
                if (!canSendWild)
                {
                    // The list always holds 3 cards, so this test in effect requires at least one
                    // non-wild card.
                    if (commonCardNum == 0 || commonCardNum + wildCards.Count < 3)
                    {
                        return null;
                    }
                }
                else
                {
                    // With canSendWild all three cards must be wild, and the bomb takes
                    // WILD_3_POINT as its point.
                    if (wildCards.Count < 3)
                    {
                        return null;
                    }
                    //全部赖子的时候用赖子3炸弹
                    commonCardsPoint = TALVARIOCardAnalyser.WILD_3_POINT;
                }
                // Wilds map to points[0], the first card GetCardsOfPoint returns for the shared
                // point. Under canSendWild every card maps to itself.
                var points = TALVARIOCardAnalyser.GetCardsOfPoint(commonCardsPoint);
                var realCards = new List<List<int>>();
                for (int i = 0; i < cards.Count; i++)
                {
                    if (!canSendWild && wildSet.Contains(cards[i]))
                    {
                        realCards.Add(new List<int>() { cards[i], points[0] });
                    }
                    else
                    {
                        realCards.Add(new List<int>() { cards[i], cards[i] });
                    }
                }

                // Length 3 is passed as CommonCardNum, giving a Score of Point × 10.
                return new TALVARIOBombPattern(cards, wildSet, commonCardsPoint, 3, wildCards, realCards);
            }
            // Four cards follow the same rules as three, with all four counted.
            if (cards.Count == 4)
            {
                List<int> wildCards = new List<int>();
                int commonCardsPoint = -1;
                int commonCardNum = 0;
                foreach (var item in cards)
                {
                    if (wildSet.Contains(item))
                    {
                        wildCards.Add(item);
                    }
                    else
                    {
                        int itemPoint = TALVARIOCardAnalyser.GetPointOfCard(item);
                        if (itemPoint == TALVARIOCardAnalyser.RED_JOKER_POINT || itemPoint == TALVARIOCardAnalyser.BLACK_JOKER_POINT)
                        {
                            return null;
                        }
                        if (commonCardsPoint != -1)
                        {
                            if (itemPoint != commonCardsPoint)
                            {
                                return null;
                            }
                        }
                        else
                        {
                            commonCardsPoint = itemPoint;
                        }
                        commonCardNum++;
                    }
                }
                if (!canSendWild)
                {
                    if (commonCardNum == 0 || commonCardNum + wildCards.Count < 4)
                    {
                        return null;
                    }
                }
                else
                {
                    if (wildCards.Count < 4)
                    {
                        return null;
                    }
                    commonCardsPoint = TALVARIOCardAnalyser.WILD_3_POINT;
                }
                var points = TALVARIOCardAnalyser.GetCardsOfPoint(commonCardsPoint);
                var realCards = new List<List<int>>();
                for (int i = 0; i < cards.Count; i++)
                {
                    if (!canSendWild && wildSet.Contains(cards[i]))
                    {
                        realCards.Add(new List<int>() { cards[i], points[0] });
                    }
                    else
                    {
                        realCards.Add(new List<int>() { cards[i], cards[i] });
                    }
                }

                // Length 4 gives a Score of Point × 100.
                return new TALVARIOBombPattern(cards, wildSet, commonCardsPoint, 4, wildCards, realCards);
            }

            if (cards.Count == 5)
            {
                //纯7炸
                List<int> wildCards = new List<int>();
                // Holds distinct points, but only BLACK_JOKER_POINT, CARD_7_POINT, 16 and 15; any
                // other non-wild point is not recorded.
                List<int> normalCards = new List<int>();
                foreach (var item in cards)
                {
                    if (wildSet.Contains(item))
                    {
                        wildCards.Add(item);
                    }
                    else
                    {
                        var point = TALVARIOCardAnalyser.GetPointOfCard(item);
                        if (point == TALVARIOCardAnalyser.BLACK_JOKER_POINT && !normalCards.Contains(TALVARIOCardAnalyser.BLACK_JOKER_POINT))
                        {
                            normalCards.Add(point);
                        }
                        if (point == TALVARIOCardAnalyser.CARD_7_POINT && !normalCards.Contains(point))
                        {
                            normalCards.Add(point);
                        }
                        if (point == 16 && !normalCards.Contains(point))
                        {
                            normalCards.Add(point);
                        }
                        if (point == 15 && !normalCards.Contains(point))
                        {
                            normalCards.Add(point);
                        }
                    }
                }

                // Forms only with exactly one wild and all four of those points present, so the
                // four non-wild cards must be one of each.
                if (wildCards.Count == 1 && normalCards.Count == 4)
                {
                    var realCards = new List<List<int>>();

                    for (int i = 0; i < cards.Count; i++)
                    {
                        realCards.Add(new List<int>() { cards[i], cards[i] });
                    }
                    // Point 3000 with length 5 gives a Score of 3001 and 5 stars; every card maps
                    // to itself.
                    return new TALVARIOBombPattern(cards, wildSet, 3000, 5, wildCards, realCards);
                }
            }
            // Any other length, or a five-card list that fails the check, is not a bomb.
            return null;
        }

        public override List<List<int>> GetRealCardValue()
        {
            return realCards;
        }
    }
}
