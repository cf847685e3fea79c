/*
 * Works on integer card codes for a card game. It removes an offset of 10000 from a code and reads
 * suit and rank from the remainder (0-51 suited, 52 and 53 jokers), then compares or scores cards.
 * Tips and GetCardType both turn a hand into weights (3-15, jokers 52 and 53), group the original
 * codes by weight and count them. They then try the finders in a fixed order (bombs, planes,
 * consecutive pairs, straights, triples, pairs, singles) and stop at the first hit. The finders
 * read the shared weight→count dictionary, and some sort the caller's key list in place.
 * GetCardTypeStr and GetCardTypeStrByGroup map GetCardType's type codes to a display label or to
 * one of four groups.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

namespace DDZ
{
    /// <summary>
    /// Every member is static; the only state is allTips, which Tips clears and refills on each
    /// call.
    /// </summary>
    public class DarkCardHelper
    {
        /// <summary>
        /// IsEyeCard treats codes at or above this offset as eye cards. Every other helper removes
        /// it with a modulo before reading suit or rank, so 10021 and 21 name the same card face.
        /// </summary>
        public static int              MCARDDELTAVALUE = 10000;     //游戏卡牌值偏移
        /// <summary>
        /// Shared result of Tips: each call clears and refills this same list and returns it, so a
        /// caller holding an earlier result sees it change on the next call.
        /// </summary>
        public static List<List<int>>  allTips         = new List<List<int>>();

        /// <summary>
        /// These are weights used by the hand analysis. The grouping loops and GetCardKey map rank
        /// index 2..12 to 3..13, rank index 0 to 14 and rank index 1 to 15, so weights compare by
        /// strength directly.
        /// </summary>
        public const int               CARDKEY1        = 1;        // 牌类型为1
        public const int               CARDKEY2        = 2;        // 牌类型为2
        public const int               CARDKEY3        = 3;        // 牌类型为3
        public const int               CARDKEY4        = 4;        // 牌类型为4
        public const int               CARDKEY5        = 5;        // 牌类型为5
        public const int               CARDKEY6        = 6;        // 牌类型为6
        public const int               CARDKEY7        = 7;        // 牌类型为7
        public const int               CARDKEY8        = 8;        // 牌类型为8
        public const int               CARDKEY9        = 9;        // 牌类型为9
        public const int               CARDKEY10       = 10;       // 牌类型为10
        public const int               CARDKEYJ        = 11;       // 牌类型为11
        public const int               CARDKEYQ        = 12;       // 牌类型为12
        /// <summary>
        /// Also used as the number of ranks per suit: it splits a code 0-51 into suit (code / 13)
        /// and rank index (code % 13).
        /// </summary>
        public const int               CARDKEYK        = 13;       // 牌类型为13
        public const int               CARDKEYA        = 14;       // 牌类型为14
        public const int               CARDKEYE        = 15;       // 牌类型为15
        /// <summary>
        /// Joker codes sit just above the 52 suited codes. They are kept unchanged as their own
        /// weights, so they always rank above 15.
        /// </summary>
        public const int               CARDKEYXW       = 52;       // 小王
        public const int               CARDKEYDW       = 53;       // 大王

        /// <summary>
        /// Jokers carrying the eye offset, such as 10053, also count, because the offset is removed
        /// first.
        /// </summary>
        public static bool IsJoker(int cardNum)
        {
            return IsBigJoker(cardNum) || IsLittleJoker(cardNum);
        }

        public static bool IsBigJoker(int cardNum)
        {
            return GetCardValue(cardNum) == CARDKEYDW;
        }

        public static bool IsLittleJoker(int cardNum)
        {
            return GetCardValue(cardNum) == CARDKEYXW;
        }

        /// <summary>
        /// Only compares the raw code with the offset; the card face is not read.
        /// </summary>
        public static bool IsEyeCard(int cardNum)
        {
            int cardKey = cardNum;
            return cardKey >= MCARDDELTAVALUE;
        }

        /// <summary>
        /// Example: 10021 → 21. Codes below 10000 come back unchanged.
        /// </summary>
        public static int GetCardValue(int cardNum)
        {
            return cardNum % MCARDDELTAVALUE;
        }

        // 获取牌花色, 0,1,2,3, 大小王返回-1
        public static int GetCardColor(int cardNum)
        {
            if (IsJoker(cardNum))
            {
                return -1;
            }

            // Suit is the block of 13 the code falls in: 27 / 13 = 2, 51 / 13 = 3.
            return GetCardValue(cardNum) / CARDKEYK;
        }
        /// <summary>
        /// 获取去除花色后的牌值 0-12, 大小王为52,53
        /// </summary>
        /// <param name="cardNum">1,10021  (其中10021是一张牌，有0载，也有带1的)</param>
        /// <returns></returns>
        public static int GetCardValueWithoutColor(int cardNum)
        {
            int cardVal = GetCardValue(cardNum);
            if (IsJoker(cardNum))
            {
                return cardVal;
            }

            // Rank index inside the suit, e.g. 27 → 1 and 10021 → 21 → 8. Jokers return before
            // this step because 52 % 13 and 53 % 13 would fold them to 0 and 1.
            return cardVal % CARDKEYK;
        }

        // 按真实权值比较, 大小王最大，花色次之, 相等返回0，a大则-1，a小则1
        public static int CompareByRealVal(int a, int b)
        {
            // Codes that are equal once the eye offset is removed keep 0, so 21 and 10021 compare
            // as equal.
            int compareResult = 0;
            int cardValA = GetCardValue(a);
            int cardValB = GetCardValue(b);
            if (cardValA != cardValB)
            {
                // A joker beats any suited card, and the big joker (53) beats the little one (52),
                // by plain code comparison.
                if (cardValA >= CARDKEYXW || cardValB >= CARDKEYXW)
                {
                    compareResult = (cardValA > cardValB) ? -1 : 1;
                }
                else
                {
                    int cardKeyA = cardValA % CARDKEYK; // 0-12
                    int cardColorA = cardValA / CARDKEYK;
                    int cardKeyB = cardValB % CARDKEYK; // 0-12
                    int cardColorB = cardValB / CARDKEYK;

                    // Rank indexes 0 and 1 become 13 and 14, above K at 12. Example: a=13 (index
                    // 0, suit 1) against b=12 (K, suit 0) gives 13 > 12, so the result is -1.
                    if (cardKeyA < 2) cardKeyA += CARDKEYK; // 小于2的牌都要提到K之上
                    if (cardKeyB < 2) cardKeyB += CARDKEYK; // 小于2的牌都要提到K之上

                    // Same rank in different suits: the higher suit number ranks higher.
                    if (cardKeyA == cardKeyB)
                    {
                        if (cardColorA == cardColorB)
                            compareResult = (a > b) ? -1 : 1;
                        else
                            compareResult = (cardColorA > cardColorB) ? -1 : 1;
                    }
                    else
                    {
                        compareResult = (cardKeyA > cardKeyB) ? -1 : 1;
                    }
                }

            }
            // Because a stronger a returns -1, List.Sort with this comparer orders cards strongest
            // first.
            return compareResult;
        }

        /// <summary>
        /// 计算一个牌列表的总得分
        /// </summary>
        /// <param name="cards">卡牌列表</param>
        /// <param name="cardsRate">卡牌的分数配置</param>
        /// <returns></returns>
        public static int GetCardsTotalScore(List<int> cards, Dictionary<string, int> cardsRate)
        {
            // Null or empty input on either side scores 0.
            if (cards == null || cardsRate == null || cards.Count == 0 || cardsRate.Count == 0)
            {
                return 0;
            }

            int score = 0;
            for (int i = 0; i < cards.Count; i++)
            {
                // Scores are looked up by the suit-less rank index written as a string, "0" to
                // "12", or "52"/"53" for jokers. Example: cards 5 and 18 both map to "5", so a
                // rate of 2 for "5" adds 4. Ranks missing from cardsRate add nothing.
                int cardVal = GetCardValueWithoutColor(cards[i]);
                if (cardsRate.ContainsKey(cardVal.ToString()))
                {
                    score += cardsRate[cardVal.ToString()];
                }
            }

            return score;
        }

        /// <summary>
        /// 查找当前值牌的统计信息列表中是否有炸弹
        /// </summary>
        /// <param name="cardsStat">统计信息</param>
        /// <returns></returns>
        static List<int> FindZhadan(Dictionary<int, int> cardsStat)
        {
            // cardsStat is keyed by weight (3-15, 52, 53), as built by Tips and GetCardType. The
            // result lists bomb weights strongest first, and any joker bomb is represented by the
            // single key 52.
            int jokeCount = 0;
            int bigJokerCount = 0;
            List<int> zhadanKys = new List<int>();

            if(cardsStat.ContainsKey(CARDKEYXW))//小王牌码
            {
                jokeCount = cardsStat[CARDKEYXW];
            }

            if (cardsStat.ContainsKey(CARDKEYDW))//大王牌码
            {
                bigJokerCount = cardsStat[CARDKEYDW];
            }
            // Any weight holding four or more cards is a bomb, including one joker key that
            // reaches four.
            foreach (KeyValuePair<int, int> item in cardsStat)
            {
                if (item.Value >= 4)
                {
                    zhadanKys.Add(item.Key);
                }
            }
            //对查找到的炸弹列表进行排序 张数越多越靠前，张数相同牌值大的靠前
	        zhadanKys.Sort( (a, b) => { return cardsStat[a] != cardsStat[b] ? cardsStat[b] - cardsStat[a] : b - a; } );
            //增加王炸
            if (jokeCount + bigJokerCount == 2)
            {
                // Two jokers rank like a 4-card bomb: they go ahead of the first 4-card bomb, but
                // behind any bomb of five or more cards.
                InsertZhadan(4, CARDKEYXW);
            }
            if(jokeCount + bigJokerCount == 3)
            {
                // Three jokers go ahead of the first bomb with at most 6 cards, e.g. [7 (5 cards),
                // 9 (4 cards)] becomes [52, 7, 9].
                InsertZhadan(6, CARDKEYXW);//三王
            }
            if(jokeCount + bigJokerCount == 4)
            {
                // Four jokers always go first, ahead of every ordinary bomb.
                zhadanKys.Insert(0, CARDKEYXW);//四王
            }
            return zhadanKys;

            // Must run after the sort above. It scans the ordered list for the first bomb whose
            // card count is at most zhaCount and inserts the card there, or appends when every
            // bomb is longer. Example: [7 (5 cards), 9 (4 cards)] with zhaCount 4 gives index 1
            // and [7, 52, 9].
            void InsertZhadan(int zhaCount,int card)
            {
                int findIndex = -1;
                for (int i = 0; i < zhadanKys.Count; i++)
                {
                    if (cardsStat[zhadanKys[i]] <= zhaCount)
                    {
                        findIndex = i;
                        break;
                    }
                }
                if (findIndex < 0)
                {
                    zhadanKys.Add(card);
                }
                else
                {
                    zhadanKys.Insert(findIndex, card);
                }
            }
        }

        /// <summary>
        /// 查找当前手牌中是否有飞机
        /// </summary>
        /// <param name="cardsStat">手牌</param>
        /// <param name="cardkeys">手牌数字排序OK列表</param>
        /// <returns></returns>
        static List<int> FindFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys)
        {
     
            // Returns the weights of the longest run of consecutive weights from 3 to 14 that each
            // hold at least three cards, if that run is at least two weights long. Otherwise it
            // returns an empty list.
            List<int> retlist = new List<int>();
            if (cardkeys.Count < 2)
            {
                return retlist;
            }
            // Sorts the caller's list in place, so the later finders in Tips and GetCardType also
            // see it in ascending order.
            cardkeys.Sort();
            int continueCount = 1; // 连续的数字统计
            int maxContinueCount = 1;          // 最大的连续统计
            int startIndex = 0;
            int maxStartIndex = 0;
            int maxEndIndex = 0;
            // Weight 15 and the jokers fail the range test, so they never join a run. In the
            // ascending list they only appear at the end, so skipping them does not break a run in
            // progress.
            for (int i = 1; i < cardkeys.Count; i++)
            {
                // 只在3到A之间查找连续的三张
                if (cardkeys[i] != cardkeys[i - 1] && cardkeys[i - 1] >= CARDKEY3 && cardkeys[i] <= CARDKEYA)
                {
                    // A step that is not +1, or where either side has fewer than three cards,
                    // restarts the run at i.
                    if ((cardkeys[i] == cardkeys[i - 1] + 1 && cardsStat[cardkeys[i]] >= 3 && cardsStat[cardkeys[i - 1]] >= 3))
                    {
                        continueCount++;
                        // Using >= lets a later run of equal length replace an earlier one, e.g.
                        // triples at 3,4 and at 8,9 give [8, 9].
                        if (continueCount >= maxContinueCount)
                        {
                            maxContinueCount = continueCount;
                            maxStartIndex = startIndex;
                            maxEndIndex = i;
                        }
                        continue;
                    }
                    else
                    {
                        startIndex = i;
                        continueCount = 1;
                    }
                }
            }

            // With no run, both indexes stay 0 and the length is 1, so nothing is added.
            if (maxEndIndex - maxStartIndex + 1 >= 2)
            {
                // 加入最长的顺子
                for (int i = maxStartIndex; i <= maxEndIndex; i++)
                {
                    retlist.Add(cardkeys[i]);
                }
            }
            //对找到的飞机结果进行牌值排序
            retlist.Sort();
            return retlist;
        }

        /// <summary>
        /// 查找当前手牌是否有连对
        /// </summary>
        /// <param name="cardsStat">牌统计数组</param>
        /// <param name="cardkeys">手牌</param>
        /// <returns></returns>
        static List<int> FindLianDui(Dictionary<int, int> cardsStat, List<int> cardkeys)
        {
            // Uses the same scan as FindFeiji, but needs at least two cards per weight and a run
            // of three or more weights; triples also count as pairs here. Example: counts 5:2,
            // 6:3, 7:2 give [5, 6, 7].
            List<int> retlist = new List<int>();
            if (cardkeys.Count < 3)
            {
                return retlist;
            }
            cardkeys.Sort();
            int continueCount = 1; // 连续的数字统计
            int maxContinueCount = 1;          // 最大的连续统计
            int startIndex = 0;
            int maxStartIndex = 0;
            int maxEndIndex = 0;
            for (int i = 1; i < cardkeys.Count; i++)
            {
                // Same 3-14 window as FindFeiji, so pairs of weight 15 never join a run.
                if (cardkeys[i] != cardkeys[i - 1] && cardkeys[i - 1] >= 3 && cardkeys[i] <= 14)
                {
                    if ((cardkeys[i] == cardkeys[i - 1] + 1 && cardsStat[cardkeys[i]] >= 2 && cardsStat[cardkeys[i - 1]] >= 2))
                    {
                        continueCount++;
                        if (continueCount >= maxContinueCount)
                        {
                            maxContinueCount = continueCount;
                            maxStartIndex = startIndex;
                            maxEndIndex = i;
                        }
                        continue;
                    }
                    else
                    {
                        startIndex = i;
                        continueCount = 1;
                    }
                }
            }

            if (maxEndIndex - maxStartIndex + 1 >= 3)
            {
                // 加入最长的顺子
                for (int i = maxStartIndex; i <= maxEndIndex; i++)
                {
                    retlist.Add(cardkeys[i]);
                }
            }

            retlist.Sort();
            return retlist;
        }

        static List<int> FindShunzi(List<int> cardkeys)
        {
            // Finds the longest run of five or more consecutive weights from 3 to 14, whatever
            // their counts. Example: weights 3,4,5,6,7,9 give [3..7]. Weights 10 through 14 form a
            // valid run, but 15 cannot join one.
            List<int> retlist = new List<int>();
            if (cardkeys.Count < 5)
            {
                return retlist;
            }
            cardkeys.Sort();
            int continueCount = 1; // 连续的数字统计
            int maxContinueCount = 1;          // 最大的连续统计
            int startIndex = 0;
            int maxStartIndex = 0;
            int maxEndIndex = 0;
            for (int i = 1; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] != cardkeys[i - 1] && cardkeys[i - 1] >= 3 && cardkeys[i] <= 14)
                {
                    if ((cardkeys[i] == cardkeys[i - 1] + 1))
                    {
                        continueCount++;
                        if (continueCount >= maxContinueCount)
                        {
                            maxContinueCount = continueCount;
                            maxStartIndex = startIndex;
                            maxEndIndex = i;
                        }
                        continue;
                    }
                    else
                    {
                        startIndex = i;
                        continueCount = 1;
                    }
                }
            }

            if (maxEndIndex - maxStartIndex + 1 >= 5)
            {
                // 加入最长的顺子
                for (int i = maxStartIndex; i <= maxEndIndex; i++)
                {
                    retlist.Add(cardkeys[i]);
                }
            }

            retlist.Sort();
            return retlist;
        }

        /// <summary>
        /// 查找当前手牌是否有三带
        /// </summary>
        /// <param name="cardsStat">牌统计数组</param>
        /// <returns></returns>
        static List<int> FindSandai(Dictionary<int, int> cardsStat)
        {
            List<int> retlist = new List<int>();
            foreach (var item in cardsStat)
            {
                // Needs exactly three cards: larger counts are left to FindZhadan, and jokers are
                // excluded by the key test.
                if (item.Key < 52 && item.Value == 3)
                {
                    retlist.Add(item.Key);
                }
            }

            // Highest weight comes first, so callers taking index 0 get the strongest triple.
            retlist.Sort((a, b) => { return b - a; });
            return retlist;
        }

        static List<int> FindDui(Dictionary<int, int> cardsStat)
        {
            List<int> retlist = new List<int>();
            foreach (var item in cardsStat)
            {
                // Needs exactly two non-joker cards. Jokers are excluded here because two jokers
                // already count as a bomb in FindZhadan.
                if (item.Key < 52 && item.Value == 2)
                {
                    retlist.Add(item.Key);
                }
            }

            retlist.Sort((a, b) => { return b - a; });
            return retlist;
        }

        static List<int> FindDan(Dictionary<int, int> cardsStat)
        {
            List<int> retlist = new List<int>();
            foreach (var item in cardsStat)
            {
                // Unlike the other finders, this keeps jokers, so a lone big joker (53) sorts to
                // the front and becomes the single the callers choose.
                if (item.Value == 1)
                {
                    retlist.Add(item.Key);
                }
            }

            retlist.Sort((a, b) => { return b - a; });
            return retlist;
        }

        /// <summary>
        /// 在当前手牌牌组里 按照牌型进行搜索，依次返回炸弹、飞机、连对、顺子、三张、对子、单牌中最先找到的牌型
        /// </summary>
        /// <param name="allcards">手牌</param>
        public static List<List<int>> Tips(List<int> allcards)
        {
            // Clears the shared list first, and always returns allTips holding at most one
            // candidate play.
            allTips.Clear();
            // dickeyCardsValue groups the original codes (offset kept) by weight, cardsStat counts
            // them, and cardKeys lists each distinct weight once.
            Dictionary<int, List<int>> dickeyCardsValue = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();  // 存储每个权值的张数
            List<int> cardKeys = new List<int>();

            int cardval = 0;
            for (int i = 0; i < allcards.Count; i++)
            {
                int card = allcards[i];
                int tempCard = card % MCARDDELTAVALUE; // 大小王：52 53
                if (tempCard > 51)
                {
                    cardval = tempCard;
                }
                else
                {
                    // Rank index + 1 gives 1..13, and the next step moves 1 and 2 up to 14 and 15.
                    // Example: code 14 → 14 % 13 + 1 = 2 → 15; code 15 → 3.
                    cardval = tempCard % CARDKEYK + 1;
                    // 转换权值 A和2需要提到K之上
                    // A: 14, 2: 15, K: 13, ..
                    
                }

                if (cardval < 3) /// 此时2是最大的
                {
                    cardval += CARDKEYK;
                }

                if (!dickeyCardsValue.ContainsKey(cardval))
                {
                    dickeyCardsValue.Add(cardval, new List<int>());
                    cardsStat.Add(cardval, 0);
                    cardKeys.Add(cardval);
                }

                dickeyCardsValue[cardval].Add(card);
                cardsStat[cardval] += 1;
            }

            cardKeys.Sort(); // 现在是从小到大的排序了

            foreach (var item in dickeyCardsValue)
            {
                // Each group is sorted ascending by raw code, so indexing [0] or [j] below picks
                // the lowest codes. Eye-offset codes come after plain codes of the same weight.
                item.Value.Sort(); // 小到大排序
            }

            // Once a bomb is found, no other type is tried. So any weight with four cards, or two
            // or more jokers in total, always produces a bomb tip.
            List<int> zhadanCardKeys = FindZhadan(cardsStat);
            if (zhadanCardKeys.Count > 0)
            {
                int zhadanCardkey = zhadanCardKeys[0];
                List<int> zoutList = new List<int>();
                if(zhadanCardkey == CARDKEYXW)//王炸 也是炸特殊处理
                {
                    if (dickeyCardsValue.ContainsKey(CARDKEYXW))
                    {
                        // A joker bomb takes every joker in the hand, little ones first and then
                        // big ones.
                        zoutList = zoutList.Concat(dickeyCardsValue[CARDKEYXW]).ToList();
                    }
                    if (dickeyCardsValue.ContainsKey(CARDKEYDW))
                    {
                        zoutList = zoutList.Concat(dickeyCardsValue[CARDKEYDW]).ToList();
                    }
                }
                else
                {
                    // An ordinary bomb offers every card of that weight, e.g. all five 7s.
                    zoutList = dickeyCardsValue[zhadanCardkey];
                }
                allTips.Add(zoutList);
                return allTips;
            }

            // Reaching here means no weight holds four or more cards and at most one joker is
            // present, so every plane weight holds exactly three cards.
            List<int> feijiCardKeys = FindFeiji(cardsStat, cardKeys);

            if (feijiCardKeys.Count > 0)
            {
                List<int> zoutlist = new List<int>();

                for (int i = 0; i < feijiCardKeys.Count; i++)
                {
                    int keyinfo = feijiCardKeys[i];
                    for (int j = 0; j < 3; j++)
                    {
                        // Takes the three lowest codes of each plane weight.
                        zoutlist.Add(dickeyCardsValue[keyinfo][j]);
                    }
                }

                allTips.Add(zoutlist);
                return allTips;
            }

            List<int> liandui = FindLianDui(cardsStat, cardKeys);

            if (liandui.Count > 0)
            {
                List<int> zoutlist = new List<int>();
                for (int i = 0; i < liandui.Count; i++)
                {
                    int linfo = liandui[i];
                    for (int j = 0; j < 2; j++)
                    {
                        zoutlist.Add(dickeyCardsValue[linfo][j]);
                    }
                }

                allTips.Add(zoutlist);
                return allTips;
            }

            List<int> shunzi = FindShunzi(cardKeys);

            if (shunzi.Count > 0)
            {
                List<int> zoutlist = new List<int>();
                for (int i = 0; i < shunzi.Count; i++)
                {
                    int linfo = shunzi[i];
                    // A straight uses one card per weight: the lowest code in each group.
                    zoutlist.Add(dickeyCardsValue[linfo][0]);
                }

                allTips.Add(zoutlist);
                return allTips;
            }

            List<int> sandai = FindSandai(cardsStat);

            if (sandai.Count > 0)
            {
                // Only the strongest triple is offered, with no extra cards attached.
                int linfo = sandai[0];
                List<int> zoutlist = new List<int>();
                for (int j = 0; j < 3; j++)
                {
                    zoutlist.Add(dickeyCardsValue[linfo][j]);
                }

                allTips.Add(zoutlist);
                return allTips;
            }

            List<int> dui = FindDui(cardsStat);

            if (dui.Count > 0)
            {
                int linfo = dui[0];
                List<int> zoutlist = new List<int>();
                for (int j = 0; j < 2; j++)
                {
                    zoutlist.Add(dickeyCardsValue[linfo][j]);
                }

                allTips.Add(zoutlist);
                return allTips;
            }

            List<int> dan = FindDan(cardsStat);

            if (dan.Count > 0)
            {
                int linfo = dan[0];
                List<int> zoutlist = new List<int>
                {
                    dickeyCardsValue[linfo][0]
                };
                allTips.Add(zoutlist);
                return allTips;
            }
            // An empty hand leaves every finder empty and returns the cleared list.
            return allTips;

        }

        // 获取牌的权值 3-15, 大小王为52,53
        public static int GetCardKey(int cardNum)
        {
            // Uses the same weight mapping as Tips. Examples: 0 → 1 → 14, 14 → 2 → 15, 15 → 3,
            // 10012 → 12 → 13. Codes above 51 (52, 53) come back as they are.
            int cardVal = cardNum % MCARDDELTAVALUE;
            int cardKey = 0;

            if (cardVal > (CARDKEYK*4 - 1)) {
                cardKey = cardVal;
            } else {
                cardKey = cardVal % CARDKEYK + 1;
            }

            if (cardKey < CARDKEY3) {
                cardKey = cardKey + CARDKEYK;
            }
            return cardKey;
        }

        public static Dictionary<int, List<int>> FindZhadanList(List<int> allcards)
        {
            // Groups codes by the same weight mapping as Tips and returns each weight holding four
            // or more cards, with its codes in input order. The two jokers are keyed separately as
            // 52 and 53, so, unlike FindZhadan, a mixed joker pair or trio is not returned here.
            Dictionary<int, List<int>> dickeyCardsValue = new Dictionary<int, List<int>>();
            List<int> cardKeys = new List<int>();

            int cardval = 0;
            for (int i = 0; i < allcards.Count; i++)
            {
                int card = allcards[i];
                int tempCard = card % MCARDDELTAVALUE;
                if (tempCard > 51)
                {
                    cardval = tempCard;
                }
                else
                {
                    cardval = tempCard % CARDKEYK + 1;
                }

                if (cardval < 3) /// 此时2是最大的
                {
                    cardval += CARDKEYK;
                }

                if (!dickeyCardsValue.ContainsKey(cardval))
                {
                    dickeyCardsValue.Add(cardval, new List<int>());
                    cardKeys.Add(cardval);
                }

                dickeyCardsValue[cardval].Add(card);
            }

            Dictionary<int, List<int>> ret = new Dictionary<int, List<int>>();

            foreach (var item in dickeyCardsValue.Keys)
            {
                if (dickeyCardsValue[item].Count >= 4)
                {
                    ret.Add(item, dickeyCardsValue[item]);
                }
            }

            return ret;
        }

        /// <summary>
        /// 查找当前手牌牌组里 按照牌型进行搜索
        /// </summary>
        /// <param name="cards">手牌</param>
        /// <param name="cardTypeList">返回值的cardTypeList</param>
        public static string GetCardType(List<int> cards, out List<int> cardTypeList)
        {
            // The out list is always assigned, even on the empty-hand early return.
            cardTypeList = new List<int>(); // result

            if (cards == null || cards.Count == 0)
            {
                return "";
            }

            // Same grouping as Tips, except the groups are not sorted. The cards picked below are
            // therefore the first ones in input order for each weight.
            Dictionary<int, List<int>> dickeyCardsValue = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();  // 存储每个权值的张数
            List<int> cardKeys = new List<int>();

            int cardval = 0;
            for (int i = 0; i < cards.Count; i++)
            {
                int card = cards[i];
                int tempCard = GetCardValue(card); //去除偏移后的牌值
                if (tempCard > 51)
                {
                    cardval = tempCard;
                }
                else
                {
                    cardval = tempCard % CARDKEYK + 1;
                    // 转换权值 A和2需要提到K之上
                    // A: 14, 2: 15, K: 13, ..
                }

                if (cardval < 3) /// 此时2是最大的
                {
                    cardval += CARDKEYK;
                }

                if (!dickeyCardsValue.ContainsKey(cardval))
                {
                    dickeyCardsValue.Add(cardval, new List<int>());
                    cardsStat.Add(cardval, 0);
                    cardKeys.Add(cardval);
                }

                dickeyCardsValue[cardval].Add(card);
                cardsStat[cardval] += 1;
            }

            cardKeys.Sort(); // 现在是从小到大的排序了

            // ----------通过牌数量巡查是否是炸相关牌型 ----------
            List<int> zhadanCardKeys = FindZhadan(cardsStat);
            if (zhadanCardKeys.Count > 0)
            {
                int zhadanCardkey = zhadanCardKeys[0];
                if (zhadanCardkey == CARDKEYXW)//王炸 也是炸特殊处理
                {
                    if (dickeyCardsValue.ContainsKey(CARDKEYXW))
                    {
                        cardTypeList = cardTypeList.Concat(dickeyCardsValue[CARDKEYXW]).ToList();
                    }
                    if (dickeyCardsValue.ContainsKey(CARDKEYDW))
                    {
                        cardTypeList = cardTypeList.Concat(dickeyCardsValue[CARDKEYDW]).ToList();
                    }
                }
                else
                {
                    cardTypeList = dickeyCardsValue[zhadanCardkey];
                }
                // The type follows the card count of the chosen bomb, e.g. five 9s give
                // wuxingzhadan. Four cards are siwangzhadan only when the chosen key is the joker
                // marker 52.
                if (cardTypeList.Count == 8) return "baxingzhadan"; // 八星炸
                if (cardTypeList.Count == 7) return "qixingzhadan"; // 七星炸
                if (cardTypeList.Count == 6) return "liuxingzhadan"; // 六星炸
                if (cardTypeList.Count == 5) return "wuxingzhadan"; // 五星炸
                if (cardTypeList.Count == 4) return zhadanCardkey == CARDKEYXW ? "siwangzhadan" : "zhadan";
                // Three or two cards can only come from the joker insertions in FindZhadan, since
                // ordinary bombs need four.
                if (cardTypeList.Count == 3) return "sanwangzhadan";
                if (cardTypeList.Count == 2) return "shuangwangzhadan";
                // Reached for nine or more cards of one weight; the case is logged and still
                // reported as zhadan.
                GameCommon.ColorDebug($"devuser say 查找炸弹出现问题");
                return "zhadan";
            }

            // ----------通过牌K数量巡查是否是飞机牌型 ----------
            List<int> feijiCardKeys = FindFeiji(cardsStat, cardKeys);
            if (feijiCardKeys.Count > 0)
            {
                for (int i = 0; i < feijiCardKeys.Count; i++)
                {
                    int keyinfo = feijiCardKeys[i];
                    for (int j = 0; j < 3; j++)
                    {
                        cardTypeList.Add(dickeyCardsValue[keyinfo][j]);
                    }
                }
                
                // The out list holds three cards per plane weight, which lets GetCardTypeStr
                // recover the number of triples by dividing by 3.
                return "feiji";
            }

            // ----------通过牌K数量巡查是否是连对牌型 ----------
            List<int> liandui = FindLianDui(cardsStat, cardKeys);
            if (liandui.Count > 0)
            {
                for (int i = 0; i < liandui.Count; i++)
                {
                    int linfo = liandui[i];
                    for (int j = 0; j < 2; j++)
                    {
                        cardTypeList.Add(dickeyCardsValue[linfo][j]);
                    }
                }

                // Two cards per weight, so the count divided by 2 is the number of pairs.
                return "liandui";
            }

            // ----------通过牌K数量巡查是否是顺子牌型 ----------
            List<int> shunzi = FindShunzi(cardKeys);
            if (shunzi.Count > 0)
            {
                for (int i = 0; i < shunzi.Count; i++)
                {
                    int linfo = shunzi[i];
                    cardTypeList.Add(dickeyCardsValue[linfo][0]);
                }
                return "shunzi";
            }

            // ----------通过牌K数量巡查是否是三带一牌型 对子 单牌 ----------
            List<int> sandai = FindSandai(cardsStat);
            if (sandai.Count > 0)
            {
                int linfo = sandai[0];
                for (int j = 0; j < 3; j++)
                {
                    cardTypeList.Add(dickeyCardsValue[linfo][j]);
                }

                // Reported without extra cards, even though the type name is sandai.
                return "sandai";
            }

            List<int> dui = FindDui(cardsStat);
            if (dui.Count > 0)
            {
                int linfo = dui[0];
                for (int j = 0; j < 2; j++)
                {
                    cardTypeList.Add(dickeyCardsValue[linfo][j]);
                }

                return "duizi";
            }

            List<int> dan = FindDan(cardsStat);
            if (dan.Count > 0)
            {
                int linfo = dan[0];
                cardTypeList.Add(dickeyCardsValue[linfo][0]);

                return "danpai";
            }

            return "";
        }

        /// <summary>
        /// 根据卡牌牌型获取卡牌牌型中文
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public static string GetCardTypeStr(string cardType, List<int> cardTypeList)
        {
            string fontName = "";

            // fontSize is the card count of the list GetCardType filled, or 0 for null. Planes
            // over 6 cards get the number of triples as a prefix (9 cards → 三飞机), consecutive
            // pairs over 6 get the number of pairs (8 → 四连对), and straights over 5 get the card
            // count (6 → 六顺子). Shorter ones keep the plain label.
            int fontSize = cardTypeList?.Count ?? 0;
            if (cardType == "baxingzhadan") // 八星炸
            {
                fontName = "八星炸";
            }
            else if (cardType == "qixingzhadan") // 七星炸
            {
                fontName = "七星炸";
            }
            else if (cardType == "liuxingzhadan") // 六星炸
            {
                fontName = "六星炸";
            }
            else if (cardType == "wuxingzhadan") // 五星炸
            {
                fontName = "五星炸";
            }
            else if (cardType == "siwangzhadan")
            {
                fontName = "四王炸";
            }
            else if (cardType == "sanwangzhadan")
            {
                fontName = "三王炸";
            }
            else if (cardType == "shuangwangzhadan")
            {
                fontName = "王炸";
            }
            else if (cardType == "zhadan")
            {
                fontName = "炸弹";
            }
            else if (cardType == "feiji")
            {
                //飞机牌型 三张组数大于2 "X飞机" 否则为 飞机
                if (fontSize > 6)
                    fontName = GetStringByNumber(fontSize/3) + "飞机";
                else
                    fontName = "飞机";
            }
            else if (cardType == "liandui")
            {
                //连对 对子对数大于3 "X连对" 否则为 连对
                if (fontSize > 6)
                    fontName = GetStringByNumber(fontSize / 2) + "连对";
                else
                    fontName = "连对";
            }
            else if (cardType == "shunzi")
            {
                //顺子 顺子数量大于5 "X顺子" 否则为 顺子
                if (fontSize > 5)
                    fontName = GetStringByNumber(fontSize) + "顺子";
                else
                    fontName = "顺子";
            }
            else if (cardType == "sandai")
            {
                fontName = "三带";
            }
            else if (cardType == "duizi")
            {
                fontName = "对子";
            }
            else if (cardType == "danpai")
            {
                fontName = "单牌";
            }
            // Unknown type codes, including the empty string, return an empty label after this log
            // line.
            GameCommon.ColorDebug("devuser say fontName:" + fontName);
            return fontName;
        }

        public static string GetStringByNumber(int number)
        {
            // Numbers outside 1-15 return an empty string, so GetCardTypeStr then shows only the
            // bare suffix.
            string ret = "";
            switch (number)
            {
                case 1 : ret = "一";break;
                case 2 : ret = "二";break;
                case 3 : ret = "三";break;
                case 4 : ret = "四";break;
                case 5 : ret = "五";break;
                case 6 : ret = "六";break;
                case 7 : ret = "七";break;
                case 8 : ret = "八";break;
                case 9 : ret = "九";break;
                case 10: ret = "十";break;
                case 11: ret = "十一";break;
                case 12: ret = "十二";break;
                case 13: ret = "十三";break;
                case 14: ret = "十四";break;
                case 15: ret = "十五";break;
            }

            return ret;
        }

        /// <summary>
        /// 根据卡牌牌型获取卡牌牌型分组
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns></returns>
        public static string GetCardTypeStrByGroup(string cardType)
        {
            // Collapses type codes into four groups: every bomb becomes zhadan, planes join
            // triples, consecutive pairs join pairs, and straights join singles. Any other code
            // gives an empty string.
            string fontName = "";

            if (cardType == "baxingzhadan" // 八星炸
                || cardType == "qixingzhadan" // 七星炸
                || cardType == "liuxingzhadan" // 六星炸
                || cardType == "wuxingzhadan" // 五星炸
                || cardType == "siwangzhadan" || cardType == "sanwangzhadan" 
                || cardType == "shuangwangzhadan" || cardType == "zhadan")
            {
                fontName = "zhadan";
            }
            else if (cardType == "feiji" || cardType == "sandai")
            {
                fontName = "sandai";
            }
            else if (cardType == "liandui" || cardType == "duizi")
            {
                fontName = "duizi";
            }
            else if (cardType == "shunzi" || cardType == "danpai")
            {
                fontName = "danpai";
            }
            return fontName;
        }
    }
}
