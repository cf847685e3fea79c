/*
 * Classifies and orders cards for a Dou Dizhu variant that uses wild cards. Each card is an
 * integer id from 0 to 53, and two lookup tables translate between card ids and ranking points.
 * Hand sorting compares cards by point, with a special case for point 3, and breaks ties by card
 * id. GetPattern tries the single, pair and bomb factories in turn to classify a play. IsGreater
 * uses GetPattern to classify the cards on the table and asks the sent pattern whether it beats
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DDZ
{
    /// <summary>
    /// Stateless static helpers; all tables are shared, read-only references, so callers must not
    /// mutate the lists they hand out.
    /// </summary>
    public class TALVARIOCardAnalyser
    {
        /// <summary>
        /// Maps a point to the four card ids that carry it, or to the two jokers 52 and 53 for
        /// point 17; points 5 and 7 have no entry, so lookups for them find nothing.
        /// </summary>
        public static readonly Dictionary<int, List<int>> POINT_CARD_DICT = new ()
        {
            {3,
                new () {
                    2, 15, 28, 41
                }
            },
            {4,
                new() {
                    3, 16, 29, 42
                }
            },
            {6,
                new() {
                    5, 18, 31, 44
                }
            },
            {8,
                new() {
                    7, 20, 33, 46
                }
            },
            {9,
                new() {
                    8, 21, 34, 47
                }
            },
            {10,
                new() {
                    9, 22, 35, 48
                }
            },
            {11,
                new() {
                    10, 23, 36, 49
                }
            },
            {12,
                new() {
                    11, 24, 37, 50
                }
            },
            {13,
                new() {
                    12, 25, 38, 51
                }
            },
            {14,
                new() {
                    0, 13, 26, 39
                }
            },
            {15,
                new() {
                    1, 14, 27, 40
                }
            },
            {16,
                new() {
                    4, 17, 30, 43
                }
            },
            {17,
                new() {
                    52, 53
                }
            },
            {18,
                new() {
                    6, 19, 32, 45
                }
            },
        };
        /// <summary>
        /// Exact inverse of POINT_CARD_DICT: card 17 gives 16, and card 16 sits in POINT_CARD_DICT
        /// under key 16. Keep both tables in step when changing either.
        /// </summary>
        public static readonly Dictionary<int, int> CARD_POINT_DICT = new ()
        {
            {0, 14},
            {1, 15},
            {2, 3},
            {3, 4},
            {4, 16},
            {5, 6},
            {6, 18},
            {7, 8},
            {8, 9},
            {9, 10},
            {10, 11},
            {11, 12},
            {12, 13},
            {13, 14},
            {14, 15},
            {15, 3},
            {16, 4},
            {17, 16},
            {18, 6},
            {19, 18},
            {20, 8},
            {21, 9},
            {22, 10},
            {23, 11},
            {24, 12},
            {25, 13},
            {26, 14},
            {27, 15},
            {28, 3},
            {29, 4},
            {30, 16},
            {31, 6},
            {32, 18},
            {33, 8},
            {34, 9},
            {35, 10},
            {36, 11},
            {37, 12},
            {38, 13},
            {39, 14},
            {40, 15},
            {41, 3},
            {42, 4},
            {43, 16},
            {44, 6},
            {45, 18},
            {46, 8},
            {47, 9},
            {48, 10},
            {49, 11},
            {50, 12},
            {51, 13},
            {52, 17},
            {53, 17},
        };
        /// <summary>
        /// Named points referenced by pattern code; CARD_7_POINT, CARD_5_POINT, CARD_2_POINT and
        /// CARD_A_POINT equal the points that cards 6, 4, 1 and 0 map to.
        /// </summary>
        public static readonly int MAX_CARD_POINT = 21;
        public static readonly int MIN_CARD_POINT = 3;
        public static readonly int BLACK_JOKER = 52;
        public static readonly int RED_JOKER = 53;
        public static readonly int STREAKABLE_MAX_POINT = 14; 
        public static readonly int STREAKABLE_MIN_POINT = 3;
        public static readonly int STREAKABLE_MAX_LEN = 12;
        public static readonly int CARD_7_POINT = 18;
        public static readonly int CARD_5_POINT = 16;
        public static readonly int CARD_2_POINT = 15;
        public static readonly int CARD_A_POINT = 14;
        public static readonly int TMP_POINT_WILD = 56;
        // 特殊处理，赖子配牌时的排序点数
        public static readonly int WILD_3_SORT_POINT = 19;
        public static readonly int WILD_3_POINT = 3;
        public static readonly int BLACK_JOKER_POINT = 17;
        public static readonly int RED_JOKER_POINT = 17;

        /// <summary>
        /// Ids outside 0 to 53 are absent from the table, and TryGetValue leaves point at 0, so
        /// such a card yields 0 rather than throwing.
        /// </summary>
        public static int GetPointOfCard(int card)
        {
            int point = 0;
            CARD_POINT_DICT.TryGetValue(card, out point);
            return point;
        }

        /// <summary>
        /// Comparison for List.Sort: ascending by sort point, then by card id. For example, card 2
        /// (sort point 19) against card 12 (point 13) returns 1, and card 13 against card 0 (both
        /// point 14) returns 1 because 13 &gt; 0.
        /// </summary>
        public static int CmpHandCardPoint(int left, int right, int wild)
        {
            int leftPoint = GetPointOfHandCardSort(left, wild);
            int rightPoint = GetPointOfHandCardSort(right, wild);
            // 点数大者大
            if (leftPoint - rightPoint > 0)
            {
                return 1;
            }
            // 点数小者小
            if (leftPoint - rightPoint < 0)
            {
                return -1;
            }
            // 点数相同，牌大者大
            if (right > left)
            {
                return -1;
            }
            // 点数相同，牌小者小
            if (right < left)
            {
                return 1;
            }
            // 牌相同，相等
            return 0;
        }

        /// <summary>
        /// Every point-3 card (2, 15, 28, 41) sorts as 19, above the jokers' 17, so those cards
        /// land at the high end of a sorted hand.
        /// </summary>
        public static int GetPointOfHandCardSort(int card, int wild)
        {
            int point = GetPointOfCard(card);
            if (point == WILD_3_POINT)
            {
                return WILD_3_SORT_POINT;
            }
            return point;
        }

        /// <summary>
        /// Returns null for a point with no entry, such as 5 or 7, so callers must null-check;
        /// otherwise it returns the list stored in the shared table.
        /// </summary>
        public static List<int> GetCardsOfPoint(int point)
        {
            POINT_CARD_DICT.TryGetValue(point, out List<int> cards);
            return cards;
        }

        /// <summary>
        /// Counts occurrences rather than distinct cards, so a card id listed twice in cards is
        /// counted twice; an empty list returns 0.
        /// </summary>
        public static int GetWildCardNum(List<int> cards, HashSet<int> wildSet)
        {
            int wildCount = 0;
            foreach (var card in cards)
            {
                if (wildSet.Contains(card))
                {
                    ++wildCount;
                }
            }
            return wildCount;
        }

        /// <summary>
        /// Rejects a null sent pattern with a log line. It then allows any play when the table is
        /// empty. Otherwise it re-derives the top pattern with canSendWild left false and defers to
        /// IsGreaterThan.
        /// </summary>
        public static bool IsGreater(TALVARIOCardPattern sendCardPattern, List<int> sendCards, int myCardsCount, List<int> topCards, int topCardPoint, HashSet<int> wildSet)
        {
            if (sendCardPattern == null)
            {
                QDebug.Log("not pattern, cannot send cards:" + string.Join(",", sendCards) + ",top:" + string.Join(",", topCards) + ", wildSet:" + string.Join(",", wildSet));
                return false;
            }
            // 自由，无需比较，可出牌
            if (topCards.Count == 0)
            {
                return true;
            }
            // An unclassifiable top hand returns false instead of throwing.
            var topPattern = GetPattern(topCards, wildSet);
            // 最根本不可能
            if (topPattern == null)
            {
                QDebug.Log("top is not pattern, cannot send cards:" + string.Join(",", sendCards) + ",top:" + string.Join(",", topCards) + ", wildSet:" + string.Join(",", wildSet));
                return false;
            }
            bool ret = sendCardPattern.IsGreaterThan(topPattern);
            if (!ret)
            {
                QDebug.Log("no greater than top, cannot send cards:" + string.Join(",", sendCards) + ",top:" + string.Join(",", topCards) + ", wildSet:" + string.Join(",", wildSet));
                return false;
            }
            return ret;
        }

        /// <summary>
        /// Factories are tried in a fixed order and the first non-null result wins, so a card set
        /// that both the pair and bomb factories accept is classified as a pair.
        /// </summary>
        public static TALVARIOCardPattern GetPattern(List<int> cards, HashSet<int> wildSet, bool canSendWild = false)
        {
            TALVARIOCardPattern pattern = null;

            // An empty play is never a pattern.
            if (cards.Count == 0)
            {
                return null;
            }
            // The single factory is tried only for one card; if it rejects the card, the pair and
            // bomb factories still get a chance.
            if (cards.Count == 1)
            {
                pattern = TALVARIOSinglePattern.CreateInstance(cards, wildSet, canSendWild);
                if (pattern != null)
                {
                    return pattern;
                }
            }

            pattern = TALVARIOPairPattern.CreateInstance(cards, wildSet, canSendWild);
            if (pattern != null)
            {
                return pattern;
            }

            // The bomb factory's result is returned as is, so its null means no pattern matched.
            pattern = TALVARIOBombPattern.CreateInstance(cards, wildSet, canSendWild);
            return pattern;
        }
    }
}
