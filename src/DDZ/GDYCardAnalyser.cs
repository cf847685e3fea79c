/*
 * Holds the card-id lookup tables and the entry points for classifying and comparing plays.
 * GetPattern tries each pattern factory in a fixed order and returns the first match. IsGreater
 * uses GetPattern to classify the play on the table, then asks the sent pattern's IsGreaterThan
 * whether it beats that play. The other helpers map between card ids and points, count wild cards,
 * and order hand cards for sorting.
 */
using QFramework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DDZ{
    public class GDYCardAnalyser
    {
        /// <summary>
        /// Maps each point to every card id with that point. Callers take element [0] as the card
        /// that a wild card stands for.
        /// </summary>
        public static readonly Dictionary<int, List<int>> POINT_CARD_DICT = new Dictionary<int, List<int>>()
        {
            {3, new List<int>(){2, 15, 28, 41}},
            {4, new List<int>(){3, 16, 29, 42}},
            {5, new List<int>(){4, 17, 30, 43, 104, 117, 130, 143 }},
            {6, new List<int>(){5, 18, 31, 44, 105, 118, 131, 144 }},
            {7, new List<int>(){6, 19, 32, 45, 106, 119, 132, 145 }},
            {8, new List<int>(){7, 20, 33, 46, 107, 120, 133, 146 }},
            {9, new List<int>(){8, 21, 34, 47, 108, 121, 134, 147 }},
            {10, new List<int>(){9, 22, 35, 48, 109, 122, 135, 148 }},
            {11, new List<int>(){10, 23, 36, 49, 110, 123, 136, 149 }},
            {12, new List<int>(){11, 24, 37, 50, 111, 124, 137, 150 }},
            {13, new List<int>(){12, 25, 38, 51, 112, 125, 138, 151 }},
            {14, new List<int>(){0, 13, 26, 39, 100, 113, 126, 139}},
            {17, new List<int>(){1, 14, 27, 40, 101, 114, 127, 140 }},
            {20, new List<int>(){52}},
            {21, new List<int>(){53}},
        };

        /// <summary>
        /// The reverse table, from card id to point, read through GetPointOfCard.
        /// </summary>
        public static readonly Dictionary<int, int> CARD_POINT_DICT = new Dictionary<int, int>()
        {
            {0, 14}, {15, 3}, {28, 3}, {41, 3},
            {1, 17}, {16, 4}, {29, 4}, {42, 4},
            {2, 3}, {17, 5}, {30, 5}, {43, 5},
            {3, 4}, {18, 6}, {31, 6}, {44, 6},
            {4, 5}, {19, 7}, {32, 7}, {45, 7},
            {5, 6}, {20, 8}, {33, 8}, {46, 8},
            {6, 7}, {21, 9}, {34, 9}, {47, 9},
            {7, 8}, {22, 10}, {35, 10}, {48, 10},
            {8, 9}, {23, 11}, {36, 11}, {49, 11},
            {9, 10}, {24, 12}, {37, 12}, {50, 12},
            {10, 11}, {25, 13}, {38, 13}, {51, 13},
            {11, 12}, {26, 14}, {39, 14}, {52, 20},
            {12, 13}, {27, 17}, {40, 17}, {53, 21},
            {13, 14}, {14, 17},

            {100, 14}, {113, 14}, {126, 14}, {139, 14},
            {101, 17}, {114, 17}, {127, 17}, {140, 17},
            {104, 5}, {117, 5}, {130, 5}, {143, 5},
            {105, 6}, {118, 6}, {131, 6}, {144, 6},
            {106, 7}, {119, 7}, {132, 7}, {145, 7},
            {107, 8}, {120, 8}, {133, 8}, {146, 8},
            {108, 9}, {121, 9}, {134, 9}, {147, 9},
            {109, 10}, {122, 10}, {135, 10}, {148, 10},
            {110, 11}, {123, 11}, {136, 11}, {149, 11},
            {111, 12}, {124, 12}, {137, 12}, {150, 12},
            {112, 13}, {125, 13}, {138, 13}, {151, 13},
            {115, 3}, {128, 3}, {141, 3},
            {116, 4}, {129, 4}, {142, 4},
        };

        public static readonly int MAX_CARD_POINT = 21;
        public static readonly int MIN_CARD_POINT = 3;

        public static readonly int BLACK_JOKER = 52;
        public static readonly int RED_JOKER = 53;

        public static readonly int STREAKABLE_MAX_POINT = 14;
        public static readonly int STREAKABLE_MIN_POINT = 3;
        public static readonly int STREAKABLE_MAX_LEN = 12;

        public static readonly int CARD_2_POINT = 17;

        public static readonly int TMP_POINT_WILD = 56;

        /// <summary>
        /// Sort-only points for cards whose real point is WILD_3_POINT or WILD_4_POINT. At 18 and
        /// 19, such cards sort above CARD_2_POINT (17) and below the joker points 20 and 21.
        /// </summary>
        public static readonly int WILD_3_SORT_POINT = 18;
        public static readonly int WILD_4_SORT_POINT = 19;

        public static readonly int WILD_3_POINT = 3;
        public static readonly int WILD_4_POINT = 4;

        public static readonly int BLACK_JOKER_POINT = 20;
        public static readonly int RED_JOKER_POINT = 21;

        public static int GetPointOfCard(int card)
        {
            int point;
            // TryGetValue leaves point at 0 for an id missing from the table, so such an id ranks
            // below every listed point.
            CARD_POINT_DICT.TryGetValue(card, out point);
            return point;
        }

        /// <summary>
        /// A comparer returning -1, 0 or 1. It orders cards first by sort point, then by id with
        /// 100 removed from ids of 100 or more, then by raw id.
        /// </summary>
        public static int CmpHandCardPoint(int left, int right, int wild)
        {
            var lp = GetPointOfHandCardSort(left, wild);
            var rp = GetPointOfHandCardSort(right, wild);

            if(lp - rp > 0)
            {
                return 1;
            }
            else if(lp - rp < 0)
            {
                return -1;
            }
            else
            {
                var lrp = left;
                var rrp = right;
                // For example, left 4 and right 104 both have point 5. After the subtraction both
                // ids are 4, so the raw ids decide: 104 > 4, which gives -1 and puts left first.
                if(rrp >= 100)
                {
                    rrp -= 100;
                }
                if(lrp >= 100)
                {
                    lrp -= 100;
                }
                if(rrp > lrp)
                {
                    return -1;
                }
                else if(rrp < lrp)
                {
                    return 1;
                }
                else
                {
                    if(right > left)
                    {
                        return -1;
                    }else if(right < left)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                    
                }
            }
        }

        public static int GetPointOfHandCardSort(int card, int wild)
        {
            var point = GetPointOfCard(card);
            // For example, card 2 has point 3, so it gets sort point 18 and lands above a point-17
            // card.
            if(point == WILD_3_POINT)
            {
                return WILD_3_SORT_POINT;
            }
            else if(point == WILD_4_POINT)
            {
                return WILD_4_SORT_POINT;
            }

            return point;
        }

        public static List<int> GetCardsOfPoint(int point)
        {
            List<int> cards;
            // A point not in the table leaves the result null.
            POINT_CARD_DICT.TryGetValue(point, out cards);
            return cards;
        }

        public static int GetWildCardNum(List<int> cards, HashSet<int> wildSet)
        {
            var wildCount = 0;
            foreach(var card in cards)
            {
                if (wildSet.Contains(card))
                {
                    wildCount++;
                }
            }
            return wildCount;
        }

        public static bool IsGreater(CardPattern sendCardPattern, List<int> sendCards, int myCardsCount, List<int> topCards, int topCardPoint, HashSet<int> wildSet)
        {
            if (sendCardPattern == null)
            {
                QDebug.Log("not pattern, cannot send cards:" + string.Join(",", sendCards) + ",top:" + string.Join(",", topCards) + ", wildSet:" + string.Join(",", wildSet));
                return false;
            }

            // An all-wild play is allowed only when its length equals the number of cards in the
            // hand, so it must empty the hand.
            if (sendCardPattern is AllWildPattern)
            {
                if(sendCardPattern.Len != myCardsCount)
                {
                    QDebug.Log("all wild, cannot send cards:" + string.Join(",", sendCards) + ",top:" + string.Join(",", topCards) + ", wildSet:" + string.Join(",", wildSet));
                    return false;
                }
            }

            // With nothing on the table, any recognised pattern may be played.
            if (topCards.Count == 0)
            {
                return true;
            }

            // topCardPoint is passed on as the streak start, so a top streak with several possible
            // starts is read with that single start.
            var topPattern = GetPattern(topCards, wildSet, topCardPoint);
            if(topPattern == null)
            {
                QDebug.Log("top is not pattern, cannot send cards:" + string.Join(",", sendCards) + ",top:" + string.Join(",", topCards) + ", wildSet:" + string.Join(",", wildSet));
                return false;
            }

            var ret = sendCardPattern.IsGreaterThan(topPattern);
            if (!ret)
            {
                QDebug.Log("no greater than top, cannot send cards:" + string.Join(",", sendCards) + ",top:" + string.Join(",", topCards) + ", wildSet:" + string.Join(",", wildSet));
            }
            return ret;
        }

        public static CardPattern GetPattern(List<int> cards, HashSet<int> wildSet, int patternPoint = -1)
        {
            // An empty wild set, or an empty play, gives null for any cards.
            if(wildSet.Count <= 0)
            {
                return null;
            }

            CardPattern pattern = null;
            if(cards.Count == 0)
            {
                return null;
            }

            // SinglePattern is tried only for one card. If it fails, the later factories still
            // run, so a single wild card can end up as an AllWildPattern.
            if(cards.Count == 1)
            {
                pattern = SinglePattern.CreateInstance(cards, wildSet);
                if (pattern != null)
                {
                    return pattern;
                }
            }

            // The first factory that accepts the cards wins. For example, a natural 5 with two
            // wild cards passes both the bomb and the streak checks, and it becomes a bomb because
            // that check runs first.
            pattern = PairPattern.CreateInstance(cards, wildSet);
            if (pattern != null)
            {
                return pattern;
            }

            pattern = BombPattern.CreateInstance(cards, wildSet);
            if (pattern != null)
            {
                return pattern;
            }

            pattern = StreakPattern.CreateInstance(cards, wildSet, patternPoint);
            if(pattern != null)
            {
                return pattern;
            }

            // AllWildPattern runs last, so it only types plays that no earlier factory accepted.
            pattern = AllWildPattern.CreateInstance(cards, wildSet);
            return pattern;
        }
    }
}
