/*
 * Builds the list of card combinations a hand can play to beat the cards on the table, where up to
 * two laizi card names may fill in for missing cards. AI_promptCards turns integer cards into
 * readable names. _doGetAllPrompts then picks the top pattern (or a forced bomb type), runs the
 * funcMap handler for that pattern name together with _getAvailableBombs, and orders the hints by
 * how many held laizi cards they spend. The hints are then mapped back to the caller's integer
 * cards. Each handler returns dictionaries with mismatch, main, sub and cards keys, built from
 * BaseDeckPattern.groupby counts of the hand and from the topScore values. A second group of
 * helpers (_getTipsData, _resortOnKeys, _getTipsScore) scores hints by what the hand would keep
 * after playing them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class DizhuPromptAI_LaiziFollow_V1
    {
        /// <summary>
        /// Supplies the pattern singletons that this class compares by reference (DP_XXXX, DP_AAAA,
        /// DP_AAAX and others), the pattern detection for a list of names, and the hand splitting
        /// used when scoring what remains.
        /// </summary>
        private DizhuDeckAnalyzer deckAnalyzer;

        /// <summary>
        /// Keyed by patternName() of the top pattern. _doGetAllPrompts indexes it directly, so a
        /// non-bomb top whose name has no entry here makes the lookup throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, CardsTypeFollow> funcMap;

        /// <summary>
        /// Rank strength from 1 for 3 up to 15 for JOKER. Only the tip scoring (_getTipsScore,
        /// _getTailsValue) reads it; building and sorting hints use CardTransfer.CARD_SCORE_MAP
        /// instead. A card name missing from this table throws when scored.
        /// </summary>
        private Dictionary<string, int> _cardpowers;

        /// <summary>
        /// Registers handlers for twelve pattern names, six of which share one handler. Bomb tops
        /// never reach funcMap, because _doGetAllPrompts returns the bomb list before the lookup.
        /// </summary>
        public DizhuPromptAI_LaiziFollow_V1()
        {
            deckAnalyzer = new DizhuDeckAnalyzer();
            funcMap = new Dictionary<string, CardsTypeFollow>();
            // These plain patterns need no kicker logic, so they share one handler that defers to
            // the pattern's own allFollowableLaizi.
            funcMap[deckAnalyzer.DP_SINGLE.patternName()] = _drudgery_DP_SIMPLE;
            funcMap[deckAnalyzer.DP_QQ.patternName()] = _drudgery_DP_SIMPLE;
            funcMap[deckAnalyzer.DP_KKK.patternName()] = _drudgery_DP_SIMPLE;
            funcMap[deckAnalyzer.DP_34567.patternName()] = _drudgery_DP_SIMPLE;
            funcMap[deckAnalyzer.DP_JJQQKK.patternName()] = _drudgery_DP_SIMPLE;
            funcMap[deckAnalyzer.DP_QQQKKK.patternName()] = _drudgery_DP_SIMPLE;

            // Patterns with attached cards each get a handler that first picks a main group,
            // filled out with laizi cards where short, and then enumerates kickers from the rest
            // of the hand.
            funcMap[deckAnalyzer.DP_KKKQ.patternName()] = _drudgery_DP_KKKQ;
            funcMap[deckAnalyzer.DP_KKKJJ.patternName()] = _drudgery_DP_KKKJJ;
            funcMap[deckAnalyzer.DP_AAAA45.patternName()] = _drudgery_DP_AAAA45;
            funcMap[deckAnalyzer.DP_AAAA4455.patternName()] = _drudgery_DP_AAAA4455;

            funcMap[deckAnalyzer.DP_QQQKKK45.patternName()] = _drudgery_DP_QQQKKK45;
            funcMap[deckAnalyzer.DP_QQQKKK6677.patternName()] = _drudgery_DP_QQQKKK6677;

            // Powers rise by one per rank. For example, a simple hint led by 10 scores 8 and one
            // led by 2 scores 13 in the low-priority branch of _getTipsScore.
            _cardpowers = new Dictionary<string, int>() {
                {"3", 1},
                {"4", 2},
                {"5", 3},
                {"6", 4},
                {"7", 5},
                {"8", 6},
                {"9", 7},
                {"10", 8},
                {"J", 9},
                {"Q", 10},
                {"K", 11},
                {"A", 12},
                {"2", 13},
                {"joker", 14},
                {"JOKER", 15}
            };
        }

        /// <summary>
        /// Converts integer card codes to names such as "10" or "joker" through
        /// HumanReadableCardHelper; all matching and grouping in this class works on these names.
        /// </summary>
        public List<string> _transToReadableCards(List<int> intCards)
        {
            return HumanReadableCardHelper.readableList(intCards);
        }

        /// <summary>
        /// Entry point for follow hints. A laiziBompType above zero forces the top cards to be read
        /// as one of three laizi bomb patterns. laiziMode 1 raises the mixed bomb size limit to 12
        /// and disables the laizi-only main and the all-laizi pair in the three-with-pair handler.
        /// An empty list, never null, comes back when nothing can be played.
        /// </summary>
        public List<List<int>> AI_promptCards(List<int> topCards, List<int> myDeckCards, List<int> laiziCards, int laiziBompType = 0, int laiziMode = 0)
        {
            // The end-of-call log subtracts this shared stamp, so the logged time covers
            // conversion, search and mapping back.
            TimeRecorder.startTime = DateTime.Now;
            QDebug.Log("topCards:" + arrayToString(topCards));
            QDebug.Log("myDeckCards:" + arrayToString(myDeckCards));
            QDebug.Log("laiziCards:" + arrayToString(laiziCards));
            List<string> _topCards = _transToReadableCards(topCards);
            List<string> _myDeckCards = _transToReadableCards(myDeckCards);
            List<string> _laiziCards = _transToReadableCards(laiziCards);

            // Null comes back when the top cards form no known pattern or are the joker pair; the
            // check below turns both cases into an empty result.
            List<List<string>> result = _doGetAllPrompts(_topCards, _myDeckCards, _laiziCards, laiziBompType, laiziMode);
            List<List<int>> _result = new List<List<int>>();
            if (result != null && result.Count != 0)
            {
                foreach (var item in result)
                {
                    // Each readable hint is mapped back to concrete integers from myDeckCards. The
                    // mapping restarts for every hint, so two hints may name the same physical
                    // card.
                    _result.Add(_transToIntCards(myDeckCards, item));
                }
                QDebug.Log("$$$$$$$$FindFollowTips End:" + (DateTime.Now - TimeRecorder.startTime).TotalMilliseconds.ToString());
            }
            else
            {
                QDebug.Log("$$$$$$$$FindFollowTips End:" + (DateTime.Now - TimeRecorder.startTime).TotalMilliseconds.ToString());
            }
            // The result is stored on the AIMgr singleton and read back from it, so the caller and
            // any other reader of AiTipResultList get the same list instance.
            MonoSingleton<AIMgr>.Instance.AiTipResultList = _result;
            return MonoSingleton<AIMgr>.Instance.AiTipResultList;
        }

        /// <summary>
        /// Runs the same pipeline as AI_promptCards. It also logs CardTipsTransfer.IsLaiziBompTest
        /// for the top cards and returns a fresh list without touching AIMgr.AiTipResultList.
        /// </summary>
        public List<List<int>> AI_promptCards_Test(List<int> topCards, List<int> myDeckCards, List<int> laiziCards, int laiziBompType = 0, int laiziMode = 0)
        {
            // The detected value is only logged; the laiziBompType argument still decides the
            // pattern.
            int ccc = CardTipsTransfer.IsLaiziBompTest(topCards);
            QDebug.Log("CardTipsTransfer.IsLaiziBompTest:" + ccc);
            TimeRecorder.startTime = DateTime.Now;
            QDebug.Log("topCards:" + arrayToString(topCards));
            QDebug.Log("myDeckCards:" + arrayToString(myDeckCards));
            QDebug.Log("laiziCards:" + arrayToString(laiziCards));

            List<string> _topCards = _transToReadableCards(topCards);
            List<string> _myDeckCards = _transToReadableCards(myDeckCards);
            List<string> _laiziCards = _transToReadableCards(laiziCards);
            List<List<string>> result = _doGetAllPrompts(_topCards, _myDeckCards, _laiziCards, laiziBompType, laiziMode);

            // Unlike AI_promptCards, the list of integer hints is built only when there is
            // something to return.
            if (result != null && result.Count != 0)
            {
                List<List<int>> _result = new List<List<int>>();
                foreach (var item in result)
                {
                    _result.Add(_transToIntCards(myDeckCards, item));
                }
                QDebug.Log("$$$$$$$$FindFollowTips End:" + (DateTime.Now - TimeRecorder.startTime).TotalMilliseconds.ToString());
                return _result;
            }
            else
            {
                QDebug.Log("$$$$$$$$FindFollowTips End:" + (DateTime.Now - TimeRecorder.startTime).TotalMilliseconds.ToString());
                return new List<List<int>>();
            }
        }

        /// <summary>
        /// Joins with commas for the log lines: [3, 14, 52] gives "3,14,52", and an empty list
        /// gives an empty string.
        /// </summary>
        public string arrayToString(List<int> array)
        {
            string sb = "";
            foreach (var t in array)
            {
                // The empty check decides whether a separator is needed, so the first element gets
                // no leading comma.
                if (sb != "")
                {
                    sb += "," + t;
                }
                else
                {
                    sb += t;
                }
            }
            return sb;
        }

        /// <summary>
        /// Works entirely on card names. Returns null when no pattern is found or the top is the
        /// joker pair. Against a bomb top it returns only bombs. Otherwise it returns the handler
        /// hints followed by bombs, deduplicated and ordered by laizi usage.
        /// </summary>
        public List<List<string>> _doGetAllPrompts(List<string> topCards, List<string> myDeckCards, List<string> laiziCards, int laiziBompType = 0, int laiziMode = 0)
        {
            // Distinct laizi names in groupby key order; only the first two are ever looked at
            // below.
            List<string> laiziCardName = new List<string>(BaseDeckPattern.groupby(laiziCards).Keys);
            Dictionary<string, int> groups = BaseDeckPattern.groupby(topCards);
            BaseDeckPattern pattern;
            // A positive laiziBompType skips detection: 3 selects DP_XXXX, 2 selects DP_XXYY and
            // any other positive value selects DP_AAAX.
            if (laiziBompType > 0)
            {
                if (laiziBompType == 3)
                {
                    pattern = deckAnalyzer.DP_XXXX;
                }
                else if (laiziBompType == 2)
                {
                    pattern = deckAnalyzer.DP_XXYY;
                }
                else
                {
                    pattern = deckAnalyzer.DP_AAAX;
                }
            }
            else
            {
                pattern = deckAnalyzer.getPatternByCards(topCards, false);
            }
            if (pattern == null)
            {
                return null;
            }
            else if (deckAnalyzer.DP_joker_JOKER == pattern)
            {
                return null;
            }
            // topScore carries the numbers the handlers compare against. They read "value" against
            // CARD_SCORE_MAP of candidate ranks and, for the plane patterns, "condition" as the
            // number of consecutive triples to build.
            Dictionary<string, System.Object> topScore = pattern.patternScore(topCards);

            Dictionary<string, int> subGroup = BaseDeckPattern.groupby(myDeckCards);
            // laiziCard1 and laiziCard2 stay empty unless that laizi name is in the hand, so the
            // ordering below counts only laizi cards the player holds. With three or more laizi
            // names configured, both stay empty.
            string laiziCard1 = "";
            string laiziCard2 = "";
            if (laiziCardName.Count == 1)
            {
                if (subGroup.ContainsKey(laiziCardName[0]))
                {
                    laiziCard1 = laiziCardName[0];
                }
            }
            else if (laiziCardName.Count == 2)
            {
                if (subGroup.ContainsKey(laiziCardName[0]))
                {
                    laiziCard1 = laiziCardName[0];
                }
                if (subGroup.ContainsKey(laiziCardName[1]))
                {
                    laiziCard2 = laiziCardName[1];
                }
            }

            // Bombs are computed before the bomb check because they are the only answer to a bomb
            // and are also appended after ordinary hints.
            List<List<string>> bombs = _getAvailableBombs(topCards, subGroup, topScore, pattern, laiziCardName, laiziMode);

            List<List<string>> tips = new List<List<string>>();
            // Against a bomb, the list is returned as built, without the per-hint sorting,
            // deduplication or laizi ordering applied below.
            if (deckAnalyzer.isBomb(pattern))
            {
                return bombs;
            }
            // Only each dictionary's "cards" list is used here; its mismatch, main and sub values
            // are ignored by this method.
            foreach (var item in funcMap[pattern.patternName()](pattern, topCards, topScore, myDeckCards, laiziCardName, laiziMode))
            {
                List<string> stage = (List<string>)item["cards"];
                // Sorting in place by CARD_SCORE_MAP gives every hint one canonical order. That
                // lets _unique recognise the same cards produced by different handler paths, e.g.
                // [9,5,5,5] and [5,5,5,9].
                stage.Sort((left, right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });
                tips.Add(stage);
            }
            // Bomb lists are not re-sorted, so they keep their real-cards-then-laizi order.
            tips.AddRange(bombs);
            // Duplicates are dropped keeping the first occurrence, so a handler hint wins over an
            // identical bomb appended after it.
            tips = _unique(tips);
            // Orders hints by how many held laizi cards they use, fewest first; ties go to the
            // lower total score of those laizi cards. For example, with laizi 7 held, [8,8,8,9]
            // with no laizi sorts before [7,8,8,9] with one. List.Sort is not stable, so hints
            // with equal count and power may swap places.
            tips.Sort((left, right) =>
            {
                int lCount = 0, lPower = 0;
                // Each comparison regroups both hints, so the cost of a groupby is paid on every
                // comparison.
                Dictionary<string, int> lGroup = BaseDeckPattern.groupby(left);
                if (lGroup.ContainsKey(laiziCard1))
                {
                    lCount = lGroup[laiziCard1];
                    lPower = CardTransfer.CARD_SCORE_MAP[laiziCard1] * lGroup[laiziCard1];
                }
                if (lGroup.ContainsKey(laiziCard2))
                {
                    lCount += lGroup[laiziCard2];
                    lPower += CardTransfer.CARD_SCORE_MAP[laiziCard2] * lGroup[laiziCard2];
                }

                int rCount = 0, rPower = 0;
                Dictionary<string, int> rGroup = BaseDeckPattern.groupby(right);
                if (rGroup.ContainsKey(laiziCard1))
                {
                    rCount = rGroup[laiziCard1];
                    rPower = CardTransfer.CARD_SCORE_MAP[laiziCard1] * rGroup[laiziCard1];
                }
                if (rGroup.ContainsKey(laiziCard2))
                {
                    rCount += rGroup[laiziCard2];
                    rPower += CardTransfer.CARD_SCORE_MAP[laiziCard2] * rGroup[laiziCard2];
                }
                // Only when the counts tie does the weighted laizi score decide.
                if (lCount == rCount)
                {
                    return lPower - rPower;
                }
                return lCount - rCount;
            });
            return tips;
        }

        /// <summary>
        /// groups holds the hand's name counts. The result lists mixed bombs (a real rank plus
        /// laizi cards) by rank, then plain fours of non-laizi ranks by rank, then fours of a laizi
        /// name, and finally the joker pair when both jokers are held.
        /// </summary>
        private List<List<string>> _getAvailableBombs(List<string> topCards, Dictionary<string, int> groups, Dictionary<string, System.Object> topScore, BaseDeckPattern topPattern, List<string> laiziCardsAfterGroup, int laiziMode)
        {
            int CardCount = 0;
            int laiziCard1Count = 0;
            int laiziCard2Count = 0;
            string laiziCard1 = "";
            string laiziCard2 = "";
            // CardCount becomes the total number of held laizi cards. A laizi name absent from the
            // hand leaves its name empty and its count zero.
            if (laiziCardsAfterGroup.Count == 1)
            {
                if (groups.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    CardCount = groups[laiziCardsAfterGroup[0]];
                    laiziCard1Count = groups[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
            }
            else if (laiziCardsAfterGroup.Count == 2)
            {
                if (groups.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    CardCount += groups[laiziCardsAfterGroup[0]];
                    laiziCard1Count = groups[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
                if (groups.ContainsKey(laiziCardsAfterGroup[1]))
                {
                    CardCount += groups[laiziCardsAfterGroup[1]];
                    laiziCard2Count = groups[laiziCardsAfterGroup[1]];
                    laiziCard2 = laiziCardsAfterGroup[1];
                }
            }
            List<List<string>> laiziBoms = new List<List<string>>();
            List<List<string>> bigBoms = new List<List<string>>();
            List<List<string>> firstBigBoms = new List<List<string>>();
            List<List<string>> firstFaceBoms = new List<List<string>>();
            // laiziBoms gathers lists made only of the two laizi names, when both names are
            // configured and at least four such cards are held. Sizes start at 4, at 5 against
            // DP_XXXX, at one more than the top against DP_XXYY and at the top's size against
            // DP_AAAX, and run up to 8.
            if (CardCount >= 4 && laiziCardsAfterGroup.Count == 2)
            {
                int cardCount = 4;
                if (topPattern == deckAnalyzer.DP_XXXX)
                {
                    cardCount = 5;
                }
                if (topPattern == deckAnalyzer.DP_XXYY)
                {
                    cardCount = topCards.Count + 1;
                }
                if (deckAnalyzer.DP_AAAX == topPattern)
                {
                    cardCount = topCards.Count;
                }
                while (cardCount <= 8)
                {
                    if (cardCount <= CardCount)
                    {
                        // Every split with at least one laiziCard1 is tried. With 2 of laiziCard1
                        // and 3 of laiziCard2, size 4 gives [c1,c2,c2,c2] and [c1,c1,c2,c2], and
                        // size 5 gives only [c1,c1,c2,c2,c2].
                        for (int i = 1; i <= laiziCard1Count; i++)
                        {
                            if (laiziCard2Count >= cardCount - i)
                            {
                                List<string> listData = new List<string>();
                                for (int iJ = 0; iJ < i; iJ++)
                                {
                                    listData.Add(laiziCard1);
                                }
                                for (int iJ = 0; iJ < cardCount - i; iJ++)
                                {
                                    listData.Add(laiziCard2);
                                }
                                laiziBoms.Add(listData);
                            }
                        }
                    }
                    cardCount++;
                }
            }

            // Mixed bombs: each held rank other than the laizi names and the jokers is extended
            // with laizi cards, and only when at least one laizi card is held.
            foreach (string key in groups.Keys)
            {
                if (key != laiziCard1 && key != laiziCard2 && key != "joker" && key != "JOKER" && CardCount > 0)
                {
                    // The start size is the smallest bomb tried against the top. It is 5 against
                    // DP_XXXX or a plain DP_AAAA, and one card more than the top against DP_XXYY.
                    // Against DP_AAAX it matches the top's size when this rank scores above the
                    // top's value, and is one card more otherwise.
                    int cardCount = 4;
                    if (topPattern == deckAnalyzer.DP_XXXX || deckAnalyzer.DP_AAAA == topPattern)
                    {
                        cardCount = 5;
                    }
                    if (topPattern == deckAnalyzer.DP_XXYY)
                    {
                        cardCount = topCards.Count + 1;
                    }
                    if (deckAnalyzer.DP_AAAX == topPattern && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"])
                    {
                        cardCount = topCards.Count;
                    }
                    if (deckAnalyzer.DP_AAAX == topPattern && CardTransfer.CARD_SCORE_MAP[key] <= (int)topScore["value"])
                    {
                        cardCount = topCards.Count + 1;
                    }
                    // Mixed bombs stop at 4 cards unless laiziMode is 1, where they may reach 12.
                    // In mode 0, any top that pushes the start size above 4, such as DP_XXXX or
                    // DP_AAAA, produces nothing here.
                    int cardCountLimit = 4;
                    if (1 == laiziMode)
                    {
                        cardCountLimit = 12;
                    }
                    while (cardCount <= cardCountLimit)
                    {
                        // A size is tried only if real and laizi cards together can cover it.
                        if (cardCount <= CardCount + groups[key])
                        {
                            // i counts the real cards of the rank used, at least one; laiziCount
                            // fills the rest and is split between the two names in every feasible
                            // way. Example: rank 9 held twice, one of each laizi name, size 4. i=1
                            // needs 3 laizi but only 2 are held, so it fails. i=2 needs 2, and
                            // only iJ=1 fits, giving [9,9,c1,c2].
                            for (int i = 1; i <= groups[key]; i++)
                            {
                                if (CardCount >= cardCount - i)
                                {
                                    int laiziCount = cardCount - i;
                                    // When i equals the size, laiziCount is zero and the only
                                    // split is iJ=0, so a rank with enough copies also yields a
                                    // plain bomb from this loop.
                                    for (int iJ = 0; iJ <= laiziCard1Count; iJ++)
                                    {
                                        if (laiziCount >= iJ && laiziCard2Count >= laiziCount - iJ)
                                        {
                                            List<string> listData = new List<string>();
                                            for (int iK = 0; iK < i; iK++)
                                            {
                                                listData.Add(key);
                                            }
                                            for (int iK = 0; iK < iJ; iK++)
                                            {
                                                listData.Add(laiziCard1);
                                            }
                                            for (int iK = 0; iK < laiziCount - iJ; iK++)
                                            {
                                                listData.Add(laiziCard2);
                                            }
                                            bigBoms.Add(listData);
                                        }
                                    }
                                }
                            }
                        }
                        cardCount++;
                    }
                }
                // Any name held exactly four times, laizi names included, is also checked as a
                // plain four against the top. Whether it qualifies depends on the top pattern.
                // Laizi-name fours go to firstFaceBoms and other ranks to firstBigBoms.
                if (4 == groups[key])
                {
                    // Against DP_AAAX, a four is offered only when the top has exactly four cards,
                    // whatever the rank.
                    if (deckAnalyzer.DP_AAAX == topPattern)
                    {
                        if (4 == topCards.Count)
                        {
                            if (key == laiziCard1 || key == laiziCard2)
                            {
                                firstFaceBoms.Add(new List<string> { key, key, key, key });
                            }
                            else
                            {
                                firstBigBoms.Add(new List<string> { key, key, key, key });
                            }
                        }
                    }
                    else if (deckAnalyzer.DP_AAAA == topPattern)
                    {
                        if (key == laiziCard1 || key == laiziCard2)
                        {
                            firstFaceBoms.Add(new List<string> { key, key, key, key });
                        }
                        else if (CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"])
                        {
                            firstBigBoms.Add(new List<string> { key, key, key, key });
                        }
                    }
                    else if (deckAnalyzer.DP_XXXX == topPattern)
                    {
                        if ((key == laiziCard1 || key == laiziCard2) && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"])
                        {
                            firstFaceBoms.Add(new List<string> { key, key, key, key });
                        }
                    }
                    else if (deckAnalyzer.DP_XXYY == topPattern)
                    {
                        if (4 == topCards.Count && (key == laiziCard1 || key == laiziCard2))
                        {
                            firstFaceBoms.Add(new List<string> { key, key, key, key });
                        }
                    }
                    else
                    {
                        if (key == laiziCard1 || key == laiziCard2)
                        {
                            firstFaceBoms.Add(new List<string> { key, key, key, key });
                        }
                        else
                        {
                            firstBigBoms.Add(new List<string> { key, key, key, key });
                        }
                    }
                }
            }

            // Both lists are ordered by the score of their first card, which in mixed bombs is the
            // real rank, so weaker ranks come first. The laizi-name fours keep dictionary order.
            bigBoms.Sort((left, right) =>
            {
                return CardTransfer.CARD_SCORE_MAP[left[0]] - CardTransfer.CARD_SCORE_MAP[right[0]];
            });
            firstBigBoms.Sort((left, right) =>
            {
                return CardTransfer.CARD_SCORE_MAP[left[0]] - CardTransfer.CARD_SCORE_MAP[right[0]];
            });

            List<List<string>> result = new List<List<string>>();
            result.AddRange(bigBoms);
            result.AddRange(firstBigBoms);
            result.AddRange(firstFaceBoms);
            // The joker pair is added whenever both jokers are held, regardless of the top.
            if (groups.ContainsKey("joker") && groups.ContainsKey("JOKER"))
            {
                result.Add(new List<string> { "joker", "JOKER" });
            }
            return result;
        }

        /// <summary>
        /// Picks the best hints by what would remain in hand. remainDataMap is keyed by hint index
        /// as a string, as _getTipsData builds it, and tips must be the list those indices refer
        /// to. Every hint at the lowest entropy and at lowest+1 is kept; higher levels are used
        /// only to top the result up to three.
        /// </summary>
        private List<List<string>> _resortOnKeys(Dictionary<string, Dictionary<string, int>> remainDataMap, List<List<string>> tips)
        {
            List<string> keysList = new List<string>(remainDataMap.Keys);
            int minEntropy = 9999;
            int maxEntropy = -1;
            // Min and max start from the first entry, so an empty map throws here. A missing
            // "entropy" key reads as 0 through TryGetValue.
            remainDataMap[keysList[0]].TryGetValue("entropy", out minEntropy);
            remainDataMap[keysList[0]].TryGetValue("entropy", out maxEntropy);
            for (int i = 0; i < keysList.Count; i++)
            {
                int entropy = 9999;
                int maxE = -1;
                remainDataMap[keysList[i]].TryGetValue("entropy", out entropy);
                remainDataMap[keysList[i]].TryGetValue("entropy", out maxE);
                if (entropy < minEntropy)
                {
                    minEntropy = entropy;
                }
                if (maxE > maxEntropy)
                {
                    maxEntropy = maxE;
                }
            }

            List<string> firstList = new List<string>();
            List<string> secondList = new List<string>();

            // Example with entropies {"0":3, "1":3, "2":5, "3":6}: min is 3 and max is 6.
            // firstList gets 0 and 1, secondList stays empty, and one slot is left, which level 5
            // fills with "2". The result is tips[0], tips[1] and tips[2].
            for (int i = 0; i < keysList.Count; i++)
            {
                int entropy = -1;
                remainDataMap[keysList[i]].TryGetValue("entropy", out entropy);
                if (minEntropy == entropy)
                {
                    firstList.Add(keysList[i]);
                }
                if (minEntropy + 1 == entropy)
                {
                    secondList.Add(keysList[i]);
                }
            }

            // Within each kept level, order comes from bombs kept, then bombs broken, then
            // tipsValue.
            SortRemainDataKey(remainDataMap, firstList);
            SortRemainDataKey(remainDataMap, secondList);
            List<string> firstTips = new List<string>(firstList);
            firstTips.AddRange(secondList);
            // The first two levels are never cut, so the result can exceed three hints; the top-up
            // runs only when they give fewer than three.
            int thirdCnt = 3 - firstTips.Count;
            if (thirdCnt > 0)
            {
                List<string> thirdTips = new List<string>();
                int deltaEntropy = 2;
                // Levels are scanned upward from min+2, and each pass adds every entry at that
                // level. The list can therefore overshoot, and it is trimmed to thirdCnt after
                // sorting.
                while (thirdCnt - thirdTips.Count > 0 && minEntropy + deltaEntropy <= maxEntropy)
                {
                    foreach (var item in keysList)
                    {
                        // The indexer is used here instead of TryGetValue, so an entry without
                        // "entropy" throws at this point.
                        if (remainDataMap[item]["entropy"] == minEntropy + deltaEntropy)
                        {
                            thirdTips.Add(item);
                        }
                    }
                    deltaEntropy++;
                }

                // This sort ignores entropy. When several levels were gathered, a hint from a
                // higher level can sort ahead and survive the trim.
                SortRemainDataKey(remainDataMap, thirdTips);

                List<string> resultThird = new List<string>();
                for (int i = 0; i < thirdCnt; i++)
                {
                    if (i < thirdTips.Count)
                    {
                        resultThird.Add(thirdTips[i]);
                    }
                }
                thirdTips = resultThird;

                firstTips.AddRange(thirdTips);
            }
            List<List<string>> eTips = new List<List<string>>();
            foreach (var item in firstTips)
            {
                // Keys are indices written by _getTipsData, so int.Parse recovers the position in
                // tips.
                eTips.Add(tips[int.Parse(item)]);
            }
            return eTips;
        }

        /// <summary>
        /// Orders keys by more bombs kept first, then fewer broken bombs, then lower tipsValue.
        /// maxBombs 1 beats maxBombs 0 whatever the other two fields hold.
        /// </summary>
        private void SortRemainDataKey(Dictionary<string, Dictionary<string, int>> remainDataMap, List<string> keyList)
        {
            keyList.Sort((left, right) =>
            {
                if (remainDataMap[left]["maxBombs"] == remainDataMap[right]["maxBombs"])
                {
                    if (remainDataMap[left]["bombBreak"] == remainDataMap[right]["bombBreak"])
                    {
                        return remainDataMap[left]["tipsValue"] - remainDataMap[right]["tipsValue"];
                    }
                    return remainDataMap[left]["bombBreak"] - remainDataMap[right]["bombBreak"];
                }
                return remainDataMap[right]["maxBombs"] - remainDataMap[left]["maxBombs"];
            });
        }

        /// <summary>
        /// For each hint, removes its cards from a copy of the hand and splits the remainder with
        /// exhaustionDivision_prompt. It records maxBombs, entropy, tipsValue and bombBreak under
        /// the hint's index as a string, which _resortOnKeys parses back.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> _getTipsData(List<string> myDeckCards, List<List<string>> results, BaseDeckPattern pattern, List<List<string>> bombsList)
        {
            Dictionary<string, Dictionary<string, int>> remainDataMap = new Dictionary<string, Dictionary<string, int>>();
            for (int i = 0; i < results.Count; i++)
            {
                // The copy matters because _deckSubtract removes cards from the very list it is
                // given.
                List<string> deck = new List<string>(myDeckCards);
                List<string> remainCards = _deckSubtract(deck, results[i]);
                remainDataMap[i.ToString()] = new Dictionary<string, int>();
                // Each Division in the returned list supplies the roundsCount and bombsCount that
                // the two helpers below reduce to one number.
                List<Division> divisionList = deckAnalyzer.exhaustionDivision_prompt(remainCards);
                SetDefaultDicValue(remainDataMap[i.ToString()], "maxBombs", _bombsCountInMinRounds(divisionList));
                SetDefaultDicValue(remainDataMap[i.ToString()], "entropy", _getMinEntroy(divisionList));
                SetDefaultDicValue(remainDataMap[i.ToString()], "tipsValue", _getTipsScore(results[i], pattern));
                SetDefaultDicValue(remainDataMap[i.ToString()], "bombBreak", _bombBrokenCheck(results[i], bombsList));
            }
            return remainDataMap;
        }

        /// <summary>
        /// Writes only when the key is absent; every map in _getTipsData is new, so each value is
        /// written exactly once.
        /// </summary>
        private void SetDefaultDicValue(Dictionary<string, int> dic, string key, int val)
        {
            if (!dic.ContainsKey(key))
            {
                dic[key] = val;
            }
        }

        /// <summary>
        /// Uses the same entropy as _getMinEntroy, rounds minus twice the bombs, and returns the
        /// largest bomb count among splits reaching the minimum. Splits (rounds 5, bombs 1), (4, 0)
        /// and (7, 2) give entropies 3, 4 and 3, so the answer is 2. An empty list gives 0.
        /// </summary>
        private int _bombsCountInMinRounds(List<Division> divisionList)
        {
            int entropy = 9999;
            int maxBombsCount = 0;
            foreach (var item in divisionList)
            {
                int tEntropy = item.roundsCount - (2 * item.bombsCount);
                if (tEntropy < entropy)
                {
                    entropy = tEntropy;
                    maxBombsCount = item.bombsCount;
                }
                // This also runs right after a new minimum is set, when it only compares the count
                // with itself, so only true ties can raise it.
                if (entropy == tEntropy)
                {
                    maxBombsCount = Mathf.Max(maxBombsCount, item.bombsCount);
                }
            }
            return maxBombsCount;
        }

        /// <summary>
        /// Lowest rounds minus twice the bombs over all splits, so each bomb offsets two rounds; 6
        /// rounds with 1 bomb give 4. An empty list returns 9999.
        /// </summary>
        public int _getMinEntroy(List<Division> divisionList)
        {
            int minEntropy = 9999;
            foreach (var item in divisionList)
            {
                int entropy = item.roundsCount - (2 * item.bombsCount);
                if (entropy < minEntropy)
                {
                    minEntropy = entropy;
                }
            }
            return minEntropy;
        }

        /// <summary>
        /// Ranks a hint in numeric bands, using the top pattern in pattern and the hint's own shape
        /// in subPattern. Bands are 5000000 for a hint that is itself a plain four or the joker
        /// pair, 3000000 for planes, 2000000 for four-with-kickers and 1000000 for
        /// three-with-kicker. Simple patterns get their plain power. Any other top pattern scores
        /// 0.
        /// </summary>
        public int _getTipsScore(List<string> tips, BaseDeckPattern pattern)
        {
            BaseDeckPattern subPattern = deckAnalyzer.getPatternByCards(tips, false);
            // Patterns are compared by reference against the analyzer's singletons.
            List<BaseDeckPattern> lowPriority = new List<BaseDeckPattern> { deckAnalyzer.DP_QQQKKK, deckAnalyzer.DP_KKK, deckAnalyzer.DP_34567, deckAnalyzer.DP_JJQQKK, deckAnalyzer.DP_QQ, deckAnalyzer.DP_SINGLE };
            List<BaseDeckPattern> normalPriority = new List<BaseDeckPattern> { deckAnalyzer.DP_QQQKKK6677, deckAnalyzer.DP_QQQKKK45, deckAnalyzer.DP_KKKJJ, deckAnalyzer.DP_KKKQ, deckAnalyzer.DP_AAAA4455, deckAnalyzer.DP_AAAA45 };
            List<BaseDeckPattern> priority = new List<BaseDeckPattern> { deckAnalyzer.DP_AAAA, deckAnalyzer.DP_joker_JOKER };
            if (priority.Contains(subPattern))
            {
                // [joker, JOKER] scores 5000000 + 14 = 5000014, since joker is listed first.
                return 5000000 + _cardpowers[tips[0]];
            }
            if (lowPriority.Contains(pattern) && !priority.Contains(subPattern))
            {
                // Simple hints score the power of their first card, which after the ascending sort
                // is the lowest: the streak [8,9,10,J,Q] scores 6.
                return _cardpowers[tips[0]];
            }
            if (normalPriority.Contains(pattern) && !priority.Contains(subPattern))
            {
                if (deckAnalyzer.DP_QQQKKK45 == pattern || deckAnalyzer.DP_QQQKKK6677 == pattern)
                {
                    // Example plane [5,5,5,6,6,6,3,4]: the lowest triple 5 adds power 3, and tails
                    // [3,4] add 100^2*1 + 100*2 = 10200, for a total of 3010203.
                    int tikpsValue = 3000000;
                    Dictionary<string, int> tipGroup = BaseDeckPattern.groupby(tips);
                    List<string> maincards = new List<string>();
                    foreach (var item in tipGroup.Keys)
                    {
                        if (3 == tipGroup[item])
                        {
                            maincards.Add(item);
                        }
                    }
                    maincards.Sort((left, right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });
                    tikpsValue += _cardpowers[maincards[0]];
                    List<string> tailCards = _getTails(tipGroup, 3);
                    tikpsValue += _getTailsValue(tailCards);
                    return tikpsValue;
                }
                else if (deckAnalyzer.DP_KKKJJ == pattern || deckAnalyzer.DP_KKKQ == pattern)
                {
                    // The triple's rank adds its power and the other rank adds its power times
                    // 100: [K,K,K,Q,Q] gives 1000000 + 11 + 1000 = 1001011. If several non-triple
                    // ranks appear, only the last one seen is kept.
                    int tikpsValue = 1000000;
                    Dictionary<string, int> tipGroup = BaseDeckPattern.groupby(tips);
                    string maincard = "";
                    string tailcard = "";
                    foreach (var item in tipGroup.Keys)
                    {
                        if (3 == tipGroup[item])
                        {
                            maincard = item;
                        }
                        else
                        {
                            tailcard = item;
                        }
                    }
                    tikpsValue += _cardpowers[maincard];
                    tikpsValue += _cardpowers[tailcard] * 100;
                    return tikpsValue;
                }
                else if (deckAnalyzer.DP_AAAA45 == pattern || deckAnalyzer.DP_AAAA4455 == pattern)
                {
                    int tikpsValue = 2000000;
                    Dictionary<string, int> tipGroup = BaseDeckPattern.groupby(tips);
                    List<string> maincards = new List<string>();
                    foreach (var item in tipGroup.Keys)
                    {
                        // This counts ranks seen three or more times, so a true four of a kind
                        // is included as the main rank.
                        if (3 <= tipGroup[item])
                        {
                            maincards.Add(item);
                        }
                    }
                    maincards.Sort((left, right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });
                    tikpsValue += _cardpowers[maincards[0]];
                    // Tails are ranks appearing fewer than four times in the hint: [9,9,9,9,3,5]
                    // scores 2000000 + 7 + 100^2*1 + 100*3 = 2010307.
                    List<string> tailCards = _getTails(tipGroup, 4);
                    tikpsValue += _getTailsValue(tailCards);
                    return tikpsValue;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns 1 when any card name in the hint appears in any of the given bomb lists, and 0
        /// otherwise. A hint that is itself a plain four or the joker pair always counts as 0. Hint
        /// [5,5,5,9] against bombs containing [9,9,9,9] gives 1.
        /// </summary>
        public int _bombBrokenCheck(List<string> tips, List<List<string>> bombsList)
        {
            int bombBroken = 0;
            BaseDeckPattern tipPattern = deckAnalyzer.getPatternByCards(tips, false);
            if (deckAnalyzer.DP_AAAA == tipPattern || deckAnalyzer.DP_joker_JOKER == tipPattern)
            {
                return 0;
            }
            foreach (var items in bombsList)
            {
                bool canBreak = false;
                foreach (var item in tips)
                {
                    if (items.Contains(item))
                    {
                        bombBroken = 1;
                        canBreak = true;
                        break;
                    }
                }
                if (canBreak)
                {
                    break;
                }
            }
            return bombBroken;
        }

        /// <summary>
        /// Removes one occurrence per listed card from deckCards itself and returns that same list.
        /// Cards not in the deck are skipped because List.Remove just returns false. [5,5,9] minus
        /// [5] leaves [5,9].
        /// </summary>
        public List<string> _deckSubtract(List<string> deckCards, List<string> toremove)
        {
            foreach (var item in toremove)
            {
                deckCards.Remove(item);
            }
            return deckCards;
        }

        /// <summary>
        /// Shared handler signature. Each handler returns one dictionary per hint, holding integer
        /// "mismatch", "main" and "sub" plus a "cards" list of names. topScore supplies "value"
        /// and, for planes, "condition"; laiziCardsAfterGroup holds the distinct laizi names.
        /// </summary>
        public delegate List<Dictionary<string, object>> CardsTypeFollow(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, System.Object> topScore, List<string> myDeckCards, List<string> laiziCardsAfterGroup, int laiziMode);

        //普通牌型出牌集合 "S", "H", "PP", "KKK", "34567", "JJQQKK", "QQQKKK"
        public List<Dictionary<string, System.Object>> _drudgery_DP_SIMPLE(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, System.Object> topScore, List<string> myDeckCards, List<string> laiziCardsAfterGroup, int laiziMode)
        {
            // allFollowableLaizi does the matching for these patterns. This wrapper only sets
            // "main" to the score of each hint's first card and leaves mismatch and sub at zero.
            List<List<string>> allPrompts = topPattern.allFollowableLaizi(topCards, myDeckCards, laiziCardsAfterGroup);
            List<Dictionary<string, System.Object>> result = new List<Dictionary<string, System.Object>>();
            for (int i = 0; i < allPrompts.Count; i++)
            {
                result.Add(new Dictionary<string, System.Object> {
                    {"mismatch", 0},
                    {"main", CardTransfer.CARD_SCORE_MAP[allPrompts[i][0]]},
                    {"sub", 0},
                    {"cards", allPrompts[i]}
                });
            }
            return result;
        }

        //三代二 "KKKQ"
        public List<Dictionary<string, System.Object>> _drudgery_DP_KKKQ(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, System.Object> topScore, List<string> myDeckCards, List<string> laiziCardsAfterGroup, int laiziMode)
        {
            // Three with one kicker. A main rank above the top's value qualifies if held three or
            // more times. A non-laizi rank also qualifies when held twice with one laizi card
            // available, or once (jokers excluded) with two. The kicker is any other rank that is
            // not a laizi name and not reserved.
            List<Dictionary<string, System.Object>> result = new List<Dictionary<string, System.Object>>();
            Dictionary<string, int> subGroup = BaseDeckPattern.groupby(myDeckCards);
            int laiziCount = 0;
            int laiziCard1Count = 0;
            int laiziCard2Count = 0;
            string laiziCard1 = "";
            string laiziCard2 = "";
            // Counts the held cards of each laizi name; laiziCount is their total, and a name not
            // held stays empty with count zero.
            if (laiziCardsAfterGroup.Count == 1)
            {
                if (subGroup.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    laiziCount = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1Count = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
            }
            else if (laiziCardsAfterGroup.Count == 2)
            {
                if (subGroup.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    laiziCount += subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1Count = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
                if (subGroup.ContainsKey(laiziCardsAfterGroup[1]))
                {
                    laiziCount += subGroup[laiziCardsAfterGroup[1]];
                    laiziCard2Count = subGroup[laiziCardsAfterGroup[1]];
                    laiziCard2 = laiziCardsAfterGroup[1];
                }
            }

            List<string> maincards = new List<string>();
            foreach (var key in subGroup.Keys)
            {
                int count = subGroup[key];
                // This branch does not exclude laizi names, so three or more cards of a laizi name
                // can serve as the main rank.
                if (3 <= count && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"])
                {
                    maincards.Add(key);
                }

                // laiziCount checks only the total here; the exact split between the two names is
                // checked when hints are built.
                if (2 == count && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"] && key != laiziCard1 && key != laiziCard2 && (laiziCount) >= 1)
                {
                    maincards.Add(key);
                }
                if (1 == count && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"] && key != laiziCard1 && key != laiziCard2 && (laiziCount) >= 2 && key != "joker" && key != "JOKER")
                {
                    maincards.Add(key);
                }
            }
            // Every main is combined with every eligible kicker and every feasible laizi split, so
            // the hint count grows as their product.
            foreach (var maincard in maincards)
            {
                foreach (string key in subGroup.Keys)
                {
                    int count = subGroup[key];
                    if (key == maincard)
                    {
                        continue;
                    }
                    // A kicker reserved under both names is either a joker while both jokers are
                    // held or a rank held four or more times that is neither laizi name. Keeping
                    // these out avoids splitting a bomb.
                    if (_isReserveCard(key, count, myDeckCards, laiziCard1) && _isReserveCard(key, count, myDeckCards, laiziCard2))
                    {
                        continue;
                    }
                    // Laizi names are never kickers in this handler.
                    if (key == laiziCard1 || key == laiziCard2)
                    {
                        continue;
                    }

                    {
                        // Only a main held exactly 1, 2 or 3 times matches here, so a main rank
                        // held four times yields no hint in this handler.
                        for (int i = 1; i <= 3; i++)
                        {
                            if (subGroup[maincard] == i)
                            {
                                {
                                    // needLaiziCount is split across the two names in every
                                    // feasible way. Example: main 7 held twice, one L1, kicker 9.
                                    // Need is 1; iJ=0 fails with no laiziCard2, and iJ=1 gives
                                    // [7,7,L1,9].
                                    int needLaiziCount = 3 - i;
                                    for (int iJ = 0; iJ <= laiziCard1Count; iJ++)
                                    {
                                        if (needLaiziCount >= iJ && laiziCard2Count >= needLaiziCount - iJ)
                                        {
                                            List<string> listData = new List<string>();
                                            for (int iK = 0; iK < i; iK++)
                                            {
                                                listData.Add(maincard);
                                            }
                                            for (int iK = 0; iK < iJ; iK++)
                                            {
                                                listData.Add(laiziCard1);
                                            }
                                            for (int iK = 0; iK < needLaiziCount - iJ; iK++)
                                            {
                                                listData.Add(laiziCard2);
                                            }
                                            listData.Add(key);
                                            // mismatch costs 5 for each copy of the kicker rank
                                            // left in hand: a kicker taken from a pair costs 5 and
                                            // one from a triple costs 10.
                                            result.Add(new Dictionary<string, System.Object>{
                                                { "mismatch", (count - 1) * 5 },
                                                { "main", CardTransfer.CARD_SCORE_MAP[maincard] },
                                                { "sub", CardTransfer.CARD_SCORE_MAP[key] },
                                                { "cards", listData }
                                            });
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        //三带一对 "KKKJJ"
        public List<Dictionary<string, System.Object>> _drudgery_DP_KKKJJ(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, System.Object> topScore, List<string> myDeckCards, List<string> laiziCardsAfterGroup, int laiziMode)
        {
            // Three with a pair. Laizi names are removed from the counts once counted, so they
            // never act as an ordinary main or pair rank. They fill in missing cards, and in mode
            // 0 they can also form a laizi-only main or an all-laizi pair.
            List<Dictionary<string, System.Object>> result = new List<Dictionary<string, System.Object>>();
            Dictionary<string, int> subGroup = BaseDeckPattern.groupby(myDeckCards);
            int laiziCount = 0;
            int laiziCard1Count = 0;
            int laiziCard2Count = 0;
            string laiziCard1 = "";
            string laiziCard2 = "";
            if (laiziCardsAfterGroup.Count == 1)
            {
                if (subGroup.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    laiziCount = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1Count = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
            }
            else if (laiziCardsAfterGroup.Count == 2)
            {
                if (subGroup.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    laiziCount += subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1Count = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
                if (subGroup.ContainsKey(laiziCardsAfterGroup[1]))
                {
                    laiziCount += subGroup[laiziCardsAfterGroup[1]];
                    laiziCard2Count = subGroup[laiziCardsAfterGroup[1]];
                    laiziCard2 = laiziCardsAfterGroup[1];
                }
            }


            // Remove with an empty name does nothing when that laizi name was never set.
            subGroup.Remove(laiziCard1);
            subGroup.Remove(laiziCard2);

            List<Dictionary<string, System.Object>> maincards = new List<Dictionary<string, System.Object>>();
            // A laizi-only main needs mode 0, at least three cards of laiziCard1 and a score above
            // the top's value; laiziCard2 alone never becomes a main here.
            if (laiziMode == 0 && laiziCard1Count >= 3 && CardTransfer.CARD_SCORE_MAP[laiziCard1] > (int)topScore["value"]) // laiziMode == 1 癞子癞子不可被AAAAA继承，癞子癞子也不能做主牌
            {
                maincards.Add(new Dictionary<string, System.Object>{
                    { "mainCard", laiziCard1 },
                    { "useLaiziNum", 3 }
                });
            }
            foreach (var key in subGroup.Keys)
            {
                int count = subGroup[key];
                // These three conditions overlap. A rank held three times with two laizi cards
                // available produces three mains, using 0, 1 and 2 laizi cards, and each yields
                // its own hints.
                if (3 <= count && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"])
                {
                    maincards.Add(new Dictionary<string, System.Object>{
                        { "mainCard", key },
                        { "useLaiziNum", 0 }
                    });
                }

                if (2 <= count && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"] && laiziCount >= 1)
                {
                    maincards.Add(new Dictionary<string, System.Object>{
                        { "mainCard", key },
                        { "useLaiziNum", 1 }
                    });
                }
                if (1 <= count && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"] && laiziCount >= 2 && key != "joker" && key != "JOKER")
                {
                    maincards.Add(new Dictionary<string, System.Object>{
                        { "mainCard", key },
                        { "useLaiziNum", 2 }
                    });
                }
            }


            foreach (var item in maincards)
            {
                // In laiziMode 0, with two wildcards left over, the pair may be made of wildcards;
                // these lists take the first wildcard name before the second.
                if (laiziMode == 0 && laiziCount - (int)item["useLaiziNum"] >= 2)
                {
                    List<string> listData = new List<string>();
                    for (int iK = 0; iK < 3 - (int)item["useLaiziNum"]; iK++)
                    {
                        listData.Add((string)item["mainCard"]);
                    }
                    // Example: main 6 held twice with one laizi used, and three L1 held. The hint
                    // is [6,6,L1,L1,L1] with mismatch 3 - 2 = 1, and sub is the score of L1.
                    for (int iK = 0; iK < (int)item["useLaiziNum"] + 2; iK++)
                    {
                        listData.Add(iK < laiziCard1Count ? laiziCard1 : laiziCard2);
                    }
                    result.Add(new Dictionary<string, System.Object>{
                        { "mismatch", laiziCount - 2 },
                        { "main", CardTransfer.CARD_SCORE_MAP[(string)item["mainCard"]] },
                        { "sub", CardTransfer.CARD_SCORE_MAP[listData[listData.Count - 1]] },
                        { "cards", listData }
                    });
                }

                foreach (string key in subGroup.Keys)
                {
                    int count = subGroup[key];
                    if (key == (string)item["mainCard"])
                    {
                        continue;
                    }
                    // A single kicker needs a laizi card left after the main to pair with; without
                    // one it is skipped.
                    if (count < 2 && laiziCount - (int)item["useLaiziNum"] == 0)
                    {
                        continue;
                    }
                    // With no laizi argument, this excludes jokers while both are held and any
                    // rank held four or more times.
                    if (_isReserveCard(key, count, myDeckCards))
                    {
                        continue;
                    }

                    // Only the iteration matching the main's useLaiziNum runs, and its
                    // needLaiziCount is then split across the two names.
                    for (int i = 0; i <= 3; i++)
                    {
                        if ((int)item["useLaiziNum"] == i)
                        {
                            int needLaiziCount = i;
                            for (int iJ = 0; iJ <= laiziCard1Count; iJ++)
                            {
                                if (needLaiziCount >= iJ && laiziCard2Count >= needLaiziCount - iJ)
                                {
                                    List<string> listData = new List<string>();
                                    for (int iK = 0; iK < 3 - i; iK++)
                                    {
                                        listData.Add((string)item["mainCard"]);
                                    }
                                    for (int iK = 0; iK < iJ; iK++)
                                    {
                                        listData.Add(laiziCard1);
                                    }
                                    for (int iK = 0; iK < needLaiziCount - iJ; iK++)
                                    {
                                        listData.Add(laiziCard2);
                                    }
                                    listData.Add(key);
                                    // A kicker held twice or more supplies two real cards. A
                                    // single one is paired with a leftover laizi card, taken from
                                    // laiziCard1 first.
                                    if (count >= 2)
                                    {
                                        listData.Add(key);
                                    }
                                    else if (1 == count)
                                    {
                                        if (laiziCount - needLaiziCount > 0)
                                        {
                                            if (laiziCard1Count - iJ > 0)
                                            {
                                                listData.Add(laiziCard1);
                                            }
                                            else if (laiziCard2Count - (needLaiziCount - iJ) > 0)
                                            {
                                                listData.Add(laiziCard2);
                                            }
                                        }
                                    }
                                    // mismatch is count minus 2: -1 for a single completed with
                                    // laizi, 0 for an exact pair, 1 for a pair taken from a
                                    // triple.
                                    result.Add(new Dictionary<string, System.Object>{
                                        { "mismatch", (count - 2) },
                                        { "main", CardTransfer.CARD_SCORE_MAP[(string)item["mainCard"]] },
                                        { "sub", CardTransfer.CARD_SCORE_MAP[key] },
                                        { "cards", listData }
                                    });
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        //四带二单牌 "AAAA45"
        public List<Dictionary<string, System.Object>> _drudgery_DP_AAAA45(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, System.Object> topScore, List<string> myDeckCards, List<string> laiziCardsAfterGroup, int laiziMode)
        {
            // Four with two single kickers. Mains are every way to reach four cards of a rank
            // above the top's value from real cards plus laizi. Kickers are any two cards from the
            // rest of the hand, leftover laizi cards included.
            List<Dictionary<string, System.Object>> result = new List<Dictionary<string, System.Object>>();
            Dictionary<string, int> subGroup = BaseDeckPattern.groupby(myDeckCards);
            int laiziCount = 0;
            int laiziCard1Count = 0;
            int laiziCard2Count = 0;
            string laiziCard1 = "";
            string laiziCard2 = "";
            if (laiziCardsAfterGroup.Count == 1)
            {
                if (subGroup.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    laiziCount = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1Count = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
            }
            else if (laiziCardsAfterGroup.Count == 2)
            {
                if (subGroup.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    laiziCount += subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1Count = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
                if (subGroup.ContainsKey(laiziCardsAfterGroup[1]))
                {
                    laiziCount += subGroup[laiziCardsAfterGroup[1]];
                    laiziCard2Count = subGroup[laiziCardsAfterGroup[1]];
                    laiziCard2 = laiziCardsAfterGroup[1];
                }
            }

            List<Dictionary<string, System.Object>> maincards = new List<Dictionary<string, System.Object>>();
            foreach (var key in subGroup.Keys)
            {
                int count = subGroup[key];
                // Each i from 1 to the held count is tried, so a rank held three times gives mains
                // using 3, 2 and 1 real cards, each with every feasible laizi split. Example: 8
                // held three times with one L1. i=3 needs one laizi and gives 8,8,8,L1; i=2 and
                // i=1 need more laizi than are held.
                for (int i = 1; i <= 4; i++)
                {
                    if (count >= i)
                    {
                        // A laizi name can be the main only with four of its own cards, all
                        // counted against that name.
                        if (key == laiziCard1 || key == laiziCard2)
                        {
                            if (i == 4 && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"])
                            {
                                if (key == laiziCard1)
                                {
                                    maincards.Add(new Dictionary<string, System.Object>{
                                        { "mainCard", key },
                                        { "useLaizi1Num", 4 },
                                        { "useLaizi2Num", 0 }
                                    });
                                }
                                else if (key == laiziCard2)
                                {
                                    maincards.Add(new Dictionary<string, System.Object>{
                                        { "mainCard", key },
                                        { "useLaizi1Num", 0 },
                                        { "useLaizi2Num", 4 }
                                    });
                                }
                            }
                        }
                        else if (key != "joker" && key != "JOKER" && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"])
                        {
                            int laiziCount_4 = 4 - i;
                            // Every split of laiziCount_4 between the two names that the held
                            // counts allow becomes its own main.
                            for (int iK = 0; iK <= laiziCard1Count; iK++)
                            {
                                if (laiziCount_4 >= iK && laiziCard2Count >= laiziCount_4 - iK)
                                {
                                    maincards.Add(new Dictionary<string, System.Object>{
                                        { "mainCard", key },
                                        { "useLaizi1Num", iK },
                                        { "useLaizi2Num", laiziCount_4 - iK }
                                    });
                                }
                            }
                        }
                    }
                }
            }

            foreach (var item in maincards)
            {
                List<string> subName = new List<string>();
                // The kicker pool lists every remaining card, so ranks appear once per copy. Laizi
                // names contribute only the copies the main did not use.
                foreach (string key in subGroup.Keys)
                {
                    int count = subGroup[key];
                    if (key == (string)item["mainCard"])
                    {
                        continue;
                    }

                    // Ranks held four or more times that are not laizi names, and jokers while
                    // both are held, stay out of the pool.
                    if ((_isReserveCard(key, count, myDeckCards, laiziCard1) && _isReserveCard(key, count, myDeckCards, laiziCard2)))
                    {
                        continue;
                    }

                    // Other ranks, single jokers included, go in with all their copies.
                    if (key != laiziCard1 && key != laiziCard2)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            subName.Add(key);
                        }
                    }
                    if (key == laiziCard1)
                    {
                        for (int iJ = 0; iJ < laiziCard1Count - (int)item["useLaizi1Num"]; iJ++)
                        {
                            subName.Add(key);
                        }
                    }
                    if (key == laiziCard2)
                    {
                        for (int iJ = 0; iJ < laiziCard2Count - (int)item["useLaizi2Num"]; iJ++)
                        {
                            subName.Add(key);
                        }
                    }
                }

                if (subName.Count >= 2)
                {
                    // Get2EleFromList yields ordered pairs of pool positions, so each pair comes
                    // twice and two copies of one rank can pair. After the kickers are sorted
                    // these repeats are identical, and _unique in _doGetAllPrompts drops them.
                    foreach (var itemSub in Get2EleFromList(subName))
                    {
                        int mismatch;
                        // Pairing a rank with itself costs 5 per further copy left behind, plus 1.
                        // Two different ranks each cost 5 per copy left behind. Using both copies
                        // of 5 held twice gives 1; 5 held once and 9 held twice give 0 + 5 = 5.
                        if (itemSub[0] == itemSub[1])
                        {
                            mismatch = (subGroup[itemSub[0]] - 2) * 5;
                            mismatch++;
                        }
                        else
                        {
                            mismatch = (subGroup[itemSub[0]] - 1) * 5;
                            mismatch += (subGroup[itemSub[1]] - 1) * 5;
                        }
                        List<string> foundNotSort = new List<string> { itemSub[0], itemSub[1] };
                        foundNotSort.Sort((left, right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });

                        List<string> found = new List<string>();
                        // The hint lists the real main cards first, then laiziCard1 and laiziCard2
                        // filling the four, then the two kickers in score order.
                        for (int i = 0; i < 4 - (int)item["useLaizi1Num"] - (int)item["useLaizi2Num"]; i++)
                        {
                            found.Add((string)item["mainCard"]);
                        }
                        for (int i = 0; i < (int)item["useLaizi1Num"]; i++)
                        {
                            found.Add(laiziCard1);
                        }
                        for (int i = 0; i < (int)item["useLaizi2Num"]; i++)
                        {
                            found.Add(laiziCard2);
                        }
                        found.AddRange(foundNotSort);
                        // sub weighs the higher kicker ten times and adds both: kicker scores 3
                        // and 7 give 7*10 + 10 = 80.
                        result.Add(new Dictionary<string, System.Object>{
                            { "mismatch", mismatch },
                            { "main", CardTransfer.CARD_SCORE_MAP[(string)item["mainCard"]] },
                            { "sub", Mathf.Max(CardTransfer.CARD_SCORE_MAP[itemSub[0]], CardTransfer.CARD_SCORE_MAP[itemSub[1]]) * 10 +
                            CardTransfer.CARD_SCORE_MAP[itemSub[0]] + CardTransfer.CARD_SCORE_MAP[itemSub[1]] },
                            { "cards", found }
                        });
                    }
                }
            }
            return result;
        }

        //四带两对 "AAAA4455"
        public List<Dictionary<string, System.Object>> _drudgery_DP_AAAA4455(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, System.Object> topScore, List<string> myDeckCards, List<string> laiziCardsAfterGroup, int laiziMode)
        {
            // Four with two pairs. Mains are found as in _drudgery_DP_AAAA45. Each pair rank is
            // taken once from the rest of the hand and, when held only once, is completed with a
            // leftover laizi card.
            List<Dictionary<string, System.Object>> result = new List<Dictionary<string, System.Object>>(); //返回结果集
            Dictionary<string, int> subGroup = BaseDeckPattern.groupby(myDeckCards); //我的牌根据名称分组
            int laiziCount = 0;
            int laiziCard1Count = 0;
            int laiziCard2Count = 0;
            string laiziCard1 = "";
            string laiziCard2 = "";
            if (laiziCardsAfterGroup.Count == 1)
            {
                if (subGroup.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    laiziCount = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1Count = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
            }
            else if (laiziCardsAfterGroup.Count == 2)
            {
                if (subGroup.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    laiziCount += subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1Count = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
                if (subGroup.ContainsKey(laiziCardsAfterGroup[1]))
                {
                    laiziCount += subGroup[laiziCardsAfterGroup[1]];
                    laiziCard2Count = subGroup[laiziCardsAfterGroup[1]];
                    laiziCard2 = laiziCardsAfterGroup[1];
                }
            }

            List<Dictionary<string, System.Object>> maincards = new List<Dictionary<string, System.Object>>();//主牌列表
            foreach (var key in subGroup.Keys)
            {
                int count = subGroup[key];
                for (int i = 1; i <= 4; i++)
                {
                    if (count >= i)
                    {
                        if (key == laiziCard1 || key == laiziCard2)
                        {
                            if (i == 4 && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"])
                            {
                                if (key == laiziCard1)
                                {
                                    maincards.Add(new Dictionary<string, System.Object>{
                                        { "mainCard", key },
                                        { "useLaizi1Num", 4 },
                                        { "useLaizi2Num", 0 }
                                    });
                                }
                                else if (key == laiziCard2)
                                {
                                    maincards.Add(new Dictionary<string, System.Object>{
                                        { "mainCard", key },
                                        { "useLaizi1Num", 0 },
                                        { "useLaizi2Num", 4 }
                                    });
                                }
                            }
                        }
                        else if (key != "joker" && key != "JOKER" && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"])
                        {
                            int laiziCount_4 = 4 - i;
                            for (int iK = 0; iK <= laiziCard1Count; iK++)
                            {
                                if (laiziCount_4 >= iK && laiziCard2Count >= laiziCount_4 - iK)
                                {
                                    maincards.Add(new Dictionary<string, System.Object>{
                                        { "mainCard", key },
                                        { "useLaizi1Num", iK },
                                        { "useLaizi2Num", laiziCount_4 - iK }
                                    });
                                }
                            }
                        }
                    }
                }
            }


            foreach (var item in maincards)
            {
                List<string> subName = new List<string>();
                foreach (string key in subGroup.Keys)
                {
                    int count = subGroup[key];
                    if (key == (string)item["mainCard"])
                    {
                        continue;
                    }

                    // A laizi name can be a pair rank only if at least two of its cards remain
                    // after the main.
                    if (key == laiziCard1)
                    {
                        if (laiziCard1Count - (int)item["useLaizi1Num"] <= 1)
                        {
                            continue;
                        }
                    }
                    if (key == laiziCard2)
                    {
                        if (laiziCard2Count - (int)item["useLaizi2Num"] <= 1)
                        {
                            continue;
                        }
                    }

                    // Single ranks need a laizi card left after the main; without one they cannot
                    // form a pair.
                    if (count < 2 && laiziCount - (int)item["useLaizi1Num"] - (int)item["useLaizi2Num"] == 0)
                    {
                        continue;
                    }
                    if ((_isReserveCard(key, count, myDeckCards, laiziCard1) && _isReserveCard(key, count, myDeckCards, laiziCard2)))
                    {
                        continue;
                    }

                    subName.Add(key);
                }

                // Pairs come from two different pool ranks, each pair in both orders.
                if (subName.Count >= 2)
                {
                    foreach (var itemSub in Get2EleFromList(subName))
                    {
                        // mismatch is 5 per copy beyond two for each pair rank, and -5 for a rank
                        // held only once.
                        int mismatch = (subGroup[itemSub[0]] - 2) * 5;
                        mismatch += (subGroup[itemSub[1]] - 2) * 5;
                        List<string> foundNotSort = new List<string> { itemSub[0], itemSub[1] };
                        // These hold the laizi cards left after the main. A single-held pair rank
                        // takes one of them, from laiziCard1 first.
                        int laiziCard1Count_Left = laiziCard1Count - (int)item["useLaizi1Num"];
                        int laiziCard2Count_Left = laiziCard2Count - (int)item["useLaizi2Num"];
                        if (subGroup[itemSub[0]] < 2)
                        {
                            if (laiziCard1Count_Left > 0)
                            {
                                laiziCard1Count_Left--;
                                foundNotSort.Add(laiziCard1);
                            }
                            else if (laiziCard2Count_Left > 0)
                            {
                                laiziCard2Count_Left--;
                                foundNotSort.Add(laiziCard2);
                            }
                        }
                        else
                        {
                            foundNotSort.Add(itemSub[0]);
                        }

                        // When the second pair rank is single and no laizi card is left, this
                        // pairing is skipped.
                        if (subGroup[itemSub[1]] < 2)
                        {
                            if (laiziCard1Count_Left > 0)
                            {
                                laiziCard1Count_Left--;
                                foundNotSort.Add(laiziCard1);
                            }
                            else if (laiziCard2Count_Left > 0)
                            {
                                laiziCard2Count_Left--;
                                foundNotSort.Add(laiziCard2);
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            foundNotSort.Add(itemSub[1]);
                        }

                        List<string> found = new List<string>();
                        for (int i = 0; i < 4 - (int)item["useLaizi1Num"] - (int)item["useLaizi2Num"]; i++)
                        {
                            found.Add((string)item["mainCard"]);
                        }
                        for (int i = 0; i < (int)item["useLaizi1Num"]; i++)
                        {
                            found.Add(laiziCard1);
                        }
                        for (int i = 0; i < (int)item["useLaizi2Num"]; i++)
                        {
                            found.Add(laiziCard2);
                        }
                        found.AddRange(foundNotSort);
                        // Drops a hint whose total use of a laizi name, main plus pairs, exceeds
                        // what is held, e.g. when a laizi name is itself a pair rank and also
                        // fills in elsewhere.
                        Dictionary<string, int> foundGroup = BaseDeckPattern.groupby(found);
                        if (foundGroup.ContainsKey(laiziCard1) && foundGroup[laiziCard1] > laiziCard1Count)
                        {
                            continue;
                        }
                        if (foundGroup.ContainsKey(laiziCard2) && foundGroup[laiziCard2] > laiziCard2Count)
                        {
                            continue;
                        }
                        result.Add(new Dictionary<string, System.Object>{
                            { "mismatch", mismatch },
                            { "main", CardTransfer.CARD_SCORE_MAP[(string)item["mainCard"]] },
                            { "sub", Mathf.Max(CardTransfer.CARD_SCORE_MAP[itemSub[0]], CardTransfer.CARD_SCORE_MAP[itemSub[1]]) * 10 +
                            CardTransfer.CARD_SCORE_MAP[itemSub[0]] + CardTransfer.CARD_SCORE_MAP[itemSub[1]] },
                            { "cards", found }
                        });
                    }
                }
            }
            return result;
        }

        //三飞带二 "QQQKKK45"
        public List<Dictionary<string, System.Object>> _drudgery_DP_QQQKKK45(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, System.Object> topScore, List<string> myDeckCards, List<string> laiziCardsAfterGroup, int laiziMode)
        {
            // Plane with single kickers. For each rank above the top's value in
            // CardTransfer.STREAKABLE, it tries to build topScore["condition"] consecutive triples
            // starting there. Gaps are filled with laizi cards from laiziCard1 first. Kickers are
            // then every combination of that many cards from the rest of the hand.
            List<Dictionary<string, System.Object>> result = new List<Dictionary<string, System.Object>>(); //返回结果集
            Dictionary<string, int> subGroup = BaseDeckPattern.groupby(myDeckCards); //我的牌根据名称分组
            int laiziCount = 0;
            int laiziCard1Count = 0;
            int laiziCard2Count = 0;
            string laiziCard1 = "";
            string laiziCard2 = "";
            if (laiziCardsAfterGroup.Count == 1)
            {
                if (subGroup.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    laiziCount = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1Count = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
            }
            else if (laiziCardsAfterGroup.Count == 2)
            {
                if (subGroup.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    laiziCount += subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1Count = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
                if (subGroup.ContainsKey(laiziCardsAfterGroup[1]))
                {
                    laiziCount += subGroup[laiziCardsAfterGroup[1]];
                    laiziCard2Count = subGroup[laiziCardsAfterGroup[1]];
                    laiziCard2 = laiziCardsAfterGroup[1];
                }
            }
            // Plane candidates, at most one per starting rank; the laizi counts each plane
            // consumed are kept in parallel lists.
            List<List<Dictionary<string, System.Object>>> maincards = new List<List<Dictionary<string, System.Object>>>();
            List<int> laizi1CountList = new List<int>();
            List<int> laizi2CountList = new List<int>();
            foreach (var key in subGroup.Keys)
            {
                int count = subGroup[key];
                if (CardTransfer.STREAKABLE.Contains(key) && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"])
                {
                    List<Dictionary<string, System.Object>> maincardsItem = new List<Dictionary<string, System.Object>>();
                    bool judgeData = false;
                    // Exactly one i matches: the held count when it is 1 or 2, or 3 when three or
                    // more are held. The need is 3 - i.
                    for (int i = 1; i <= 3; i++)
                    {
                        if (i < 3 && count == i || i == 3 && count >= i)
                        {
                            // A laizi name can start a plane only with three of its own cards.
                            if (key == laiziCard1 || key == laiziCard2)
                            {
                                if (i == 3)
                                {
                                    if (key == laiziCard1)
                                    {
                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                        { "mainCard", key },
                                        { "useLaizi1Num", 3 },
                                        { "useLaizi2Num", 0 }
                                    });
                                        judgeData = true;
                                    }
                                    else if (key == laiziCard2)
                                    {
                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                        { "mainCard", key },
                                        { "useLaizi1Num", 0 },
                                        { "useLaizi2Num", 3 }
                                    });
                                        judgeData = true;
                                    }
                                }
                            }
                            else
                            {
                                int mainCardNeedLaiziCount = 3 - i;
                                if (laiziCount >= mainCardNeedLaiziCount)
                                {
                                    // Laizi cards are taken greedily from laiziCard1, and
                                    // laiziCard2 makes up the rest, so each start rank yields a
                                    // single plane shape.
                                    if (laiziCard1Count >= mainCardNeedLaiziCount)
                                    {
                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                        { "mainCard", key },
                                        { "useLaizi1Num", mainCardNeedLaiziCount },
                                        { "useLaizi2Num", 0 }
                                    });
                                        judgeData = true;
                                    }
                                    else
                                    {
                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                        { "mainCard", key },
                                        { "useLaizi1Num", laiziCard1Count },
                                        { "useLaizi2Num", mainCardNeedLaiziCount - laiziCard1Count }
                                    });
                                        judgeData = true;
                                    }
                                }
                            }
                        }
                    }
                    if (judgeData)//找到满足当前连续条件的牌
                    {
                        bool judgeStreakable = true; //判断当前牌是否是3连的牌
                        int useLaizi1Num = (int)maincardsItem[0]["useLaizi1Num"];
                        int useLaizi2Num = (int)maincardsItem[0]["useLaizi2Num"];
                        // Checks the next condition - 1 ranks in STREAKABLE order. Each must be
                        // held at least once and be completable from the unused laizi, or the
                        // plane is rejected. Example: condition 2, hand 8,8,8,9,9 plus one L1. The
                        // start 8 uses no laizi, and 9 needs one and takes L1, giving [8,8,8] and
                        // [9,9,L1] with useLaizi1Num 1.
                        for (int i = 0; i < (int)topScore["condition"] - 1; i++)
                        {
                            int index = CardTransfer.STREAKABLE.IndexOf(key) + i + 1;
                            // Running past the end of STREAKABLE also rejects the plane.
                            if (index < CardTransfer.STREAKABLE.Count)
                            {
                                string judgeStreakableKey = CardTransfer.STREAKABLE[index];
                                if (subGroup.ContainsKey(judgeStreakableKey))
                                {
                                    // Laizi cards still free for this rank, after the triples
                                    // already built.
                                    int judgeStreakableKeyLaiziCount = laiziCount - (useLaizi1Num + useLaizi2Num);
                                    int judgeStreakableKeyCount = subGroup[judgeStreakableKey];
                                    bool bItem = false;
                                    //索引的牌可以是连续的飞机
                                    for (int iJ = 1; iJ <= 3; iJ++)
                                    {
                                        if (iJ < 3 && judgeStreakableKeyCount == iJ || iJ == 3 && judgeStreakableKeyCount >= iJ)
                                        {
                                            if (judgeStreakableKey == laiziCard1 || judgeStreakableKey == laiziCard2)
                                            {
                                                if (iJ == 3)
                                                {
                                                    // A laizi name in the middle of a plane needs three
                                                    // of its own cards still unused.
                                                    if (judgeStreakableKey == laiziCard1 && laiziCard1Count - useLaizi1Num >= 3)
                                                    {
                                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                                            { "mainCard", judgeStreakableKey },
                                                            { "useLaizi1Num",3 },
                                                            { "useLaizi2Num",0 }
                                                        });
                                                        bItem = true;
                                                        useLaizi1Num = useLaizi1Num + 3;
                                                    }
                                                    else if (judgeStreakableKey == laiziCard2 && laiziCard2Count - useLaizi2Num >= 3)
                                                    {
                                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                                            { "mainCard", judgeStreakableKey },
                                                            { "useLaizi1Num",0 },
                                                            { "useLaizi2Num",3 }
                                                        });
                                                        bItem = true;
                                                        useLaizi2Num = useLaizi2Num + 3;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                int mainCardNeedLaiziCount = 3 - iJ;
                                                if (judgeStreakableKeyLaiziCount >= mainCardNeedLaiziCount)
                                                {
                                                    if (laiziCard1Count - useLaizi1Num >= mainCardNeedLaiziCount)
                                                    {
                                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                                        { "mainCard", judgeStreakableKey },
                                                        { "useLaizi1Num",mainCardNeedLaiziCount },
                                                        { "useLaizi2Num",0 }
                                                    });
                                                        bItem = true;
                                                        useLaizi1Num = useLaizi1Num + mainCardNeedLaiziCount;
                                                    }
                                                    else
                                                    {
                                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                                        { "mainCard", judgeStreakableKey },
                                                        { "useLaizi1Num",laiziCard1Count - useLaizi1Num },
                                                        { "useLaizi2Num",mainCardNeedLaiziCount-(laiziCard1Count - useLaizi1Num) }
                                                    });
                                                        bItem = true;
                                                        // This must run before useLaizi1Num is overwritten,
                                                        // because it reads the old value.
                                                        useLaizi2Num = useLaizi2Num + mainCardNeedLaiziCount - (laiziCard1Count - useLaizi1Num);
                                                        useLaizi1Num = laiziCard1Count;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (bItem)
                                    {
                                        // continue moves on to the next rank; falling through to
                                        // the lines below rejects the whole plane.
                                        continue;
                                    }
                                }
                            }
                            judgeStreakable = false;
                            break;
                        }
                        //如果牌真的是三连
                        if (judgeStreakable)
                        {
                            // The three lists stay index-aligned: the plane's triples, the
                            // laiziCard1 cards used and the laiziCard2 cards used.
                            maincards.Add(maincardsItem);
                            laizi1CountList.Add(useLaizi1Num);
                            laizi2CountList.Add(useLaizi2Num);
                        }
                    }
                }
            }
            for (int i = 0; i < maincards.Count; i++)
            {
                List<Dictionary<string, System.Object>> mainCard = maincards[i];
                int useLaizi1Num = laizi1CountList[i];
                int useLaizi2Num = laizi2CountList[i];
                List<string> subName = new List<string>();
                // Kicker pool: all copies of ranks outside the plane, except reserved ones, plus
                // the laizi cards the plane did not use.
                foreach (string key in subGroup.Keys)
                {
                    int count = subGroup[key];
                    bool judgeSub = false;
                    for (int iJ = 0; iJ < mainCard.Count; iJ++)
                    {
                        if ((string)mainCard[iJ]["mainCard"] == key)
                        {
                            judgeSub = true;
                        }
                    }

                    if (judgeSub)
                    {
                        continue;
                    }

                    if ((_isReserveCard(key, count, myDeckCards, laiziCard1) && _isReserveCard(key, count, myDeckCards, laiziCard2)))
                    {
                        continue;
                    }

                    if (key != laiziCard1 && key != laiziCard2)
                    {
                        for (int iJ = 0; iJ < count; iJ++)
                        {
                            subName.Add(key);
                        }
                    }
                    if (key == laiziCard1)
                    {
                        for (int iJ = 0; iJ < laiziCard1Count - useLaizi1Num; iJ++)
                        {
                            subName.Add(key);
                        }
                    }
                    if (key == laiziCard2)
                    {
                        for (int iJ = 0; iJ < laiziCard2Count - useLaizi2Num; iJ++)
                        {
                            subName.Add(key);
                        }
                    }
                }

                // At least one pool card per triple is needed.
                if (subName.Count >= mainCard.Count)
                {
                    // GetCombination draws mainCard.Count cards from the pool, one kicker per
                    // triple.
                    List<string[]> allitems = PermutationAndCombination<string>.GetCombination(subName.ToArray(), mainCard.Count);
                    foreach (var itemSub in allitems)
                    {
                        int mismatch = 0;
                        // The cost is computed per picked card, so a rank picked twice is counted
                        // twice. Each pick adds 5 per copy left in hand, plus 1 if the rank was
                        // picked twice or 2 if three times. Picking both copies of 5 held twice
                        // gives 1 per pick, 2 in total.
                        foreach (var itemSubSingle in itemSub)
                        {
                            int eleCountInList = GetEleCountInList(itemSub, itemSubSingle);
                            mismatch += (subGroup[itemSubSingle] - eleCountInList) * 5;
                            if (2 == eleCountInList)
                            {
                                mismatch++;
                            }
                            else if (3 == eleCountInList)
                            {
                                mismatch += 2;
                            }
                        }

                        List<string> foundNotSort = new List<string>(itemSub);
                        foundNotSort.Sort((left, right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });

                        // Triples are laid out in plane order, each as real cards, then
                        // laiziCard1, then laiziCard2, followed by the sorted kickers.
                        List<string> found = new List<string>();
                        for (int iJ = 0; iJ < mainCard.Count; iJ++)
                        {
                            for (int iK = 0; iK < 3 - (int)mainCard[iJ]["useLaizi1Num"] - (int)mainCard[iJ]["useLaizi2Num"]; iK++)
                            {
                                found.Add((string)mainCard[iJ]["mainCard"]);
                            }
                            for (int iK = 0; iK < (int)mainCard[iJ]["useLaizi1Num"]; iK++)
                            {
                                found.Add(laiziCard1);
                            }
                            for (int iK = 0; iK < (int)mainCard[iJ]["useLaizi2Num"]; iK++)
                            {
                                found.Add(laiziCard2);
                            }
                        }
                        found.AddRange(foundNotSort);

                        // Drops a combination whose total use of a laizi name, plane plus kickers,
                        // exceeds what is held.
                        Dictionary<string, int> foundGroup = BaseDeckPattern.groupby(found);
                        if (foundGroup.ContainsKey(laiziCard1) && foundGroup[laiziCard1] > laiziCard1Count)
                        {
                            continue;
                        }
                        if (foundGroup.ContainsKey(laiziCard2) && foundGroup[laiziCard2] > laiziCard2Count)
                        {
                            continue;
                        }
                        // max covers all kickers but sum starts from the second, so for two
                        // kickers scoring a ≤ b, sub is b*10 + b.
                        int max = CardTransfer.CARD_SCORE_MAP[foundNotSort[0]];
                        int sum = 0;
                        for (int iJ = 1; iJ < foundNotSort.Count; iJ++)
                        {
                            sum += CardTransfer.CARD_SCORE_MAP[foundNotSort[iJ]];
                            if (max < CardTransfer.CARD_SCORE_MAP[foundNotSort[iJ]])
                            {
                                max = CardTransfer.CARD_SCORE_MAP[foundNotSort[iJ]];
                            }
                        }
                        // main is the score of the plane's lowest rank.
                        result.Add(new Dictionary<string, System.Object>{
                            { "mismatch", mismatch },
                            { "main", CardTransfer.CARD_SCORE_MAP[(string)mainCard[0]["mainCard"]] },
                            { "sub", max * 10 + sum },
                            { "cards", found }
                        });
                    }
                }
            }
            return result;
        }

        //三飞带二对 "QQQKKK6677"
        public List<Dictionary<string, System.Object>> _drudgery_DP_QQQKKK6677(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, System.Object> topScore, List<string> myDeckCards, List<string> laiziCardsAfterGroup, int laiziMode)
        {
            // Plane with pairs. The plane search is the same as in _drudgery_DP_QQQKKK45. Kickers
            // are distinct ranks, one per triple, each taken as a real pair or completed with a
            // leftover laizi card.
            List<Dictionary<string, System.Object>> result = new List<Dictionary<string, System.Object>>();
            Dictionary<string, int> subGroup = BaseDeckPattern.groupby(myDeckCards);
            int laiziCount = 0;
            int laiziCard1Count = 0;
            int laiziCard2Count = 0;
            string laiziCard1 = "";
            string laiziCard2 = "";
            if (laiziCardsAfterGroup.Count == 1)
            {
                if (subGroup.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    laiziCount = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1Count = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
            }
            else if (laiziCardsAfterGroup.Count == 2)
            {
                if (subGroup.ContainsKey(laiziCardsAfterGroup[0]))
                {
                    laiziCount += subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1Count = subGroup[laiziCardsAfterGroup[0]];
                    laiziCard1 = laiziCardsAfterGroup[0];
                }
                if (subGroup.ContainsKey(laiziCardsAfterGroup[1]))
                {
                    laiziCount += subGroup[laiziCardsAfterGroup[1]];
                    laiziCard2Count = subGroup[laiziCardsAfterGroup[1]];
                    laiziCard2 = laiziCardsAfterGroup[1];
                }
            }
            List<List<Dictionary<string, System.Object>>> maincards = new List<List<Dictionary<string, System.Object>>>();
            List<int> laizi1CountList = new List<int>();
            List<int> laizi2CountList = new List<int>();
            foreach (var key in subGroup.Keys)
            {
                int count = subGroup[key];
                if (CardTransfer.STREAKABLE.Contains(key) && CardTransfer.CARD_SCORE_MAP[key] > (int)topScore["value"])
                {
                    List<Dictionary<string, System.Object>> maincardsItem = new List<Dictionary<string, System.Object>>();
                    bool judgeData = false;
                    for (int i = 1; i <= 3; i++)
                    {
                        if (i < 3 && count == i || i == 3 && count >= i)
                        {
                            if (key == laiziCard1 || key == laiziCard2)
                            {
                                if (i == 3)
                                {
                                    if (key == laiziCard1)
                                    {
                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                            { "mainCard", key },
                                            { "useLaizi1Num", 3 },
                                            { "useLaizi2Num", 0 }
                                        });
                                        judgeData = true;
                                    }
                                    else if (key == laiziCard2)
                                    {
                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                            { "mainCard", key },
                                            { "useLaizi1Num", 0 },
                                            { "useLaizi2Num", 3 }
                                        });
                                        judgeData = true;
                                    }
                                }
                            }
                            else
                            {
                                int mainCardNeedLaiziCount = 3 - i;
                                if (laiziCount >= mainCardNeedLaiziCount)
                                {
                                    if (laiziCard1Count >= mainCardNeedLaiziCount)
                                    {
                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                            { "mainCard", key },
                                            { "useLaizi1Num", mainCardNeedLaiziCount },
                                            { "useLaizi2Num", 0 }
                                        });
                                        judgeData = true;
                                    }
                                    else
                                    {
                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                            { "mainCard", key },
                                            { "useLaizi1Num", laiziCard1Count },
                                            { "useLaizi2Num", mainCardNeedLaiziCount - laiziCard1Count }
                                        });
                                        judgeData = true;
                                    }
                                }
                            }
                        }
                    }
                    if (judgeData)//找到满足当前连续条件的牌
                    {
                        bool judgeStreakable = true; //判断当前牌是否是3连的牌
                        int useLaizi1Num = (int)maincardsItem[0]["useLaizi1Num"];
                        int useLaizi2Num = (int)maincardsItem[0]["useLaizi2Num"];
                        for (int i = 0; i < (int)topScore["condition"] - 1; i++)
                        {
                            int index = CardTransfer.STREAKABLE.IndexOf(key) + i + 1;
                            if (index < CardTransfer.STREAKABLE.Count)
                            {
                                string judgeStreakableKey = CardTransfer.STREAKABLE[index];
                                if (subGroup.ContainsKey(judgeStreakableKey))
                                {
                                    int judgeStreakableKeyLaiziCount = laiziCount - (useLaizi1Num + useLaizi2Num);
                                    int judgeStreakableKeyCount = subGroup[judgeStreakableKey];
                                    bool bItem = false;
                                    //索引的牌可以是连续的飞机
                                    for (int iJ = 1; iJ <= 3; iJ++)
                                    {
                                        if (iJ < 3 && judgeStreakableKeyCount == iJ || iJ == 3 && judgeStreakableKeyCount >= iJ)
                                        {
                                            if (judgeStreakableKey == laiziCard1 || judgeStreakableKey == laiziCard2)
                                            {
                                                if (iJ == 3)
                                                {
                                                    if (judgeStreakableKey == laiziCard1 && laiziCard1Count - useLaizi1Num >= 3)
                                                    {
                                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                                            { "mainCard", judgeStreakableKey },
                                                            { "useLaizi1Num",3 },
                                                            { "useLaizi2Num",0 }
                                                        });
                                                        bItem = true;
                                                        useLaizi1Num = useLaizi1Num + 3;
                                                    }
                                                    else if (judgeStreakableKey == laiziCard2 && laiziCard2Count - useLaizi2Num >= 3)
                                                    {
                                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                                            { "mainCard", judgeStreakableKey },
                                                            { "useLaizi1Num",0 },
                                                            { "useLaizi2Num",3 }
                                                        });
                                                        bItem = true;
                                                        useLaizi2Num = useLaizi2Num + 3;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                int mainCardNeedLaiziCount = 3 - iJ;
                                                if (judgeStreakableKeyLaiziCount >= mainCardNeedLaiziCount)
                                                {
                                                    if (laiziCard1Count - useLaizi1Num >= mainCardNeedLaiziCount)
                                                    {
                                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                                            { "mainCard", judgeStreakableKey },
                                                            { "useLaizi1Num",mainCardNeedLaiziCount },
                                                            { "useLaizi2Num",0 }
                                                        });
                                                        bItem = true;
                                                        useLaizi1Num = useLaizi1Num + mainCardNeedLaiziCount;
                                                    }
                                                    else
                                                    {
                                                        maincardsItem.Add(new Dictionary<string, System.Object>{
                                                            { "mainCard", judgeStreakableKey },
                                                            { "useLaizi1Num",laiziCard1Count - useLaizi1Num },
                                                            { "useLaizi2Num",mainCardNeedLaiziCount-(laiziCard1Count - useLaizi1Num) }
                                                        });
                                                        bItem = true;
                                                        useLaizi2Num = useLaizi2Num + mainCardNeedLaiziCount - (laiziCard1Count - useLaizi1Num);
                                                        useLaizi1Num = laiziCard1Count;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (bItem)
                                    {
                                        continue;
                                    }
                                }
                            }
                            judgeStreakable = false;
                            break;
                        }
                        //如果牌真的是三连
                        if (judgeStreakable)
                        {
                            maincards.Add(maincardsItem);
                            laizi1CountList.Add(useLaizi1Num);
                            laizi2CountList.Add(useLaizi2Num);
                        }
                    }
                }
            }
            for (int i = 0; i < maincards.Count; i++)
            {
                List<Dictionary<string, System.Object>> mainCard = maincards[i];
                int useLaizi1Num = laizi1CountList[i];
                int useLaizi2Num = laizi2CountList[i];

                List<string> subName = new List<string>();
                foreach (string key in subGroup.Keys)
                {
                    int count = subGroup[key];
                    bool judgeSub = false;
                    for (int iJ = 0; iJ < mainCard.Count; iJ++)
                    {
                        if ((string)mainCard[iJ]["mainCard"] == key)
                        {
                            judgeSub = true;
                        }
                    }

                    if (judgeSub)
                    {
                        continue;
                    }

                    // A laizi name can be a pair rank only if two or more of its cards remain
                    // after the plane.
                    if (key == laiziCard1)
                    {
                        if (laiziCard1Count - useLaizi1Num <= 1)
                        {
                            continue;
                        }
                    }
                    if (key == laiziCard2)
                    {
                        if (laiziCard2Count - useLaizi2Num <= 1)
                        {
                            continue;
                        }
                    }

                    // Single ranks are useless as pairs when the plane left no laizi card over.
                    if (count < 2 && laiziCount - useLaizi1Num - useLaizi2Num == 0)
                    {
                        continue;
                    }
                    if ((_isReserveCard(key, count, myDeckCards, laiziCard1) && _isReserveCard(key, count, myDeckCards, laiziCard2)))
                    {
                        continue;
                    }
                    subName.Add(key);
                }

                // Pool entries are distinct ranks; GetCombination picks mainCard.Count of them,
                // one per triple.
                if (subName.Count >= mainCard.Count)
                {
                    List<string[]> allitems = PermutationAndCombination<string>.GetCombination(subName.ToArray(), mainCard.Count);
                    foreach (var itemSub in allitems)
                    {
                        int mismatch = 0;
                        foreach (var itemSubSingle in itemSub)
                        {
                            // 5 per copy beyond two for each chosen rank, and -5 for a rank held
                            // only once.
                            mismatch += (subGroup[itemSubSingle] - 2) * 5;
                        }

                        // Leftover laizi cards after the plane, used up as single ranks need
                        // partners.
                        int laiziCard1Count_Left = laiziCard1Count - useLaizi1Num;
                        int laiziCard2Count_Left = laiziCard2Count - useLaizi2Num;

                        List<string> foundNotSort = new List<string>();
                        bool pairShort = false;
                        for (int iJ = 0; iJ < mainCard.Count; iJ++)
                        {
                            foundNotSort.Add(itemSub[iJ]);
                            // A single is paired with a free wildcard, first name before second;
                            // with none left, the hint is dropped.
                            if (subGroup[itemSub[iJ]] < 2)
                            {
                                if (laiziCard1Count_Left > 0)
                                {
                                    laiziCard1Count_Left--;
                                    foundNotSort.Add(laiziCard1);
                                }
                                else if (laiziCard2Count_Left > 0)
                                {
                                    laiziCard2Count_Left--;
                                    foundNotSort.Add(laiziCard2);
                                }
                                else
                                {
                                    pairShort = true;
                                }
                            }
                            else
                            {
                                foundNotSort.Add(itemSub[iJ]);
                            }
                        }
                        if (pairShort)
                        {
                            continue;
                        }
                        // The pairs are sorted by score before being appended after the triples.
                        foundNotSort.Sort((left, right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });

                        List<string> found = new List<string>();

                        for (int iJ = 0; iJ < mainCard.Count; iJ++)
                        {
                            for (int iK = 0; iK < 3 - (int)mainCard[iJ]["useLaizi1Num"] - (int)mainCard[iJ]["useLaizi2Num"]; iK++)
                            {
                                found.Add((string)mainCard[iJ]["mainCard"]);
                            }
                            for (int iK = 0; iK < (int)mainCard[iJ]["useLaizi1Num"]; iK++)
                            {
                                found.Add(laiziCard1);
                            }
                            for (int iK = 0; iK < (int)mainCard[iJ]["useLaizi2Num"]; iK++)
                            {
                                found.Add(laiziCard2);
                            }
                        }
                        found.AddRange(foundNotSort);

                        // Same over-use check as in the single-kicker plane.
                        Dictionary<string, int> foundGroup = BaseDeckPattern.groupby(found);
                        if (foundGroup.ContainsKey(laiziCard1) && foundGroup[laiziCard1] > laiziCard1Count)
                        {
                            continue;
                        }
                        if (foundGroup.ContainsKey(laiziCard2) && foundGroup[laiziCard2] > laiziCard2Count)
                        {
                            continue;
                        }
                        // As in the single-kicker plane, sum skips the first card. Pairs sit side
                        // by side, so pairs scoring a ≤ b give b*10 + a + 2b.
                        int max = CardTransfer.CARD_SCORE_MAP[foundNotSort[0]];
                        int sum = 0;
                        for (int iJ = 1; iJ < foundNotSort.Count; iJ++)
                        {
                            sum += CardTransfer.CARD_SCORE_MAP[foundNotSort[iJ]];
                            if (max < CardTransfer.CARD_SCORE_MAP[foundNotSort[iJ]])
                            {
                                max = CardTransfer.CARD_SCORE_MAP[foundNotSort[iJ]];
                            }
                        }
                        result.Add(new Dictionary<string, System.Object>{
                            { "mismatch", mismatch },
                            { "main", CardTransfer.CARD_SCORE_MAP[(string)mainCard[0]["mainCard"]] },
                            { "sub", max * 10 + sum },
                            { "cards", found }
                        });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Counts entries equal to ele; the single-kicker plane uses it to price repeated kicker
        /// ranks.
        /// </summary>
        private int GetEleCountInList(string[] strList, string ele)
        {
            int result = 0;
            for (int i = 0; i < strList.Length; i++)
            {
                if (ele == strList[i])
                {
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// All ordered pairs of distinct positions, n*(n-1) of them: [a,b,c] gives ab, ac, ba, bc,
        /// ca and cb. Equal names at different positions still pair, which is how two copies of one
        /// rank become a kicker pair.
        /// </summary>
        private List<List<string>> Get2EleFromList(List<string> strL)
        {
            List<List<string>> muCardList = new List<List<string>>();
            for (int i = 0; i < strL.Count; i++)
            {
                for (int j = 0; j < strL.Count; j++)
                {
                    if (j != i)
                    {
                        muCardList.Add(new List<string> {
                        strL[i],
                        strL[j]
                    });
                    }
                }
            }
            return muCardList;
        }

        /// <summary>
        /// True for either joker while the hand holds both, and for any card held four or more
        /// times unless it equals laiziCard. Handlers call it once per laizi name and skip a card
        /// only when both calls agree, so a laizi name is never held back by its count.
        /// </summary>
        private bool _isReserveCard(string card, int count, List<string> myDeckCards, string laiziCard = "")
        {
            if (myDeckCards.Contains("joker") && myDeckCards.Contains("JOKER"))
            {
                if ("joker" == card || "JOKER" == card)
                {
                    return true;
                }
            }
            if (count >= 4 && card != laiziCard)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Comparison for handler dictionaries: lower mismatch first, then lower main, then lower
        /// sub; it fits List.Sort. mismatch 0 with main 5 comes before mismatch 5 with main 1.
        /// </summary>
        public static int _promptCmp(Dictionary<string, object> lhr, Dictionary<string, object> rhr)
        {
            if ((int)lhr["mismatch"] != (int)rhr["mismatch"]) return (int)lhr["mismatch"] - (int)rhr["mismatch"];
            if ((int)lhr["main"] != (int)rhr["main"]) return (int)lhr["main"] - (int)rhr["main"];
            return (int)lhr["sub"] - (int)rhr["sub"];
        }

        /// <summary>
        /// Recomputes a kicker score from a finished hint's cards, for the patterns with attached
        /// cards. 9999 marks a hint where no kicker rank is found, and patterns without kickers
        /// give 0.
        /// </summary>
        public int _getSubScore(BaseDeckPattern pattern, List<string> cards)
        {
            if (deckAnalyzer.DP_KKKQ == pattern || deckAnalyzer.DP_KKKJJ == pattern)
            {
                Dictionary<string, int> tipGroup = BaseDeckPattern.groupby(cards); //提示的牌根据名称分组
                // Returns the first rank appearing at most twice, in dictionary order, which in a
                // three-with-kicker hint is the kicker.
                foreach (var key in tipGroup.Keys)
                {
                    if (tipGroup[key] <= 2)
                    {
                        return CardTransfer.CARD_SCORE_MAP[key];
                    }
                }
            }
            else if (deckAnalyzer.DP_AAAA45 == pattern || deckAnalyzer.DP_AAAA4455 == pattern)
            {
                Dictionary<string, int> tipGroup = BaseDeckPattern.groupby(cards); //提示的牌根据名称分组
                List<string> left = new List<string>();
                foreach (var key in tipGroup.Keys)
                {
                    if (tipGroup[key] <= 2)
                    {
                        left.Add(key);
                    }
                }
                // Two kicker ranks use the same max*10 + sum as _drudgery_DP_AAAA45. One rank used
                // twice gives 12 times its score, which is that formula with both kickers equal.
                if (2 == left.Count)
                {
                    int val1 = CardTransfer.CARD_SCORE_MAP[left[0]];
                    int val2 = CardTransfer.CARD_SCORE_MAP[left[1]];
                    return Mathf.Max(val1, val2) * 10 + val1 + val2;
                }
                else if (1 == left.Count)
                {
                    return CardTransfer.CARD_SCORE_MAP[left[0]] * 12;
                }
                else
                {
                    return 9999;
                }
            }
            else if (deckAnalyzer.DP_QQQKKK45 == pattern)
            {
                Dictionary<string, int> tipGroup = BaseDeckPattern.groupby(cards); //提示的牌根据名称分组
                List<string> left = new List<string>();
                foreach (var key in tipGroup.Keys)
                {
                    if (tipGroup[key] < 3)
                    {
                        left.Add(key);
                    }
                }
                // As in the plane handlers, sum skips the first rank; here each rank is counted
                // once, in dictionary order.
                if (left.Count > 0)
                {
                    int max = CardTransfer.CARD_SCORE_MAP[left[0]];
                    int sum = 0;
                    for (int iJ = 1; iJ < left.Count; iJ++)
                    {
                        sum += CardTransfer.CARD_SCORE_MAP[left[iJ]];
                        if (max < CardTransfer.CARD_SCORE_MAP[left[iJ]])
                        {
                            max = CardTransfer.CARD_SCORE_MAP[left[iJ]];
                        }
                    }
                    return max * 10 + sum;
                }
                else
                {
                    return 9999;
                }
            }
            else if (deckAnalyzer.DP_QQQKKK6677 == pattern)
            {
                Dictionary<string, int> tipGroup = BaseDeckPattern.groupby(cards); //提示的牌根据名称分组
                List<string> left = new List<string>();
                foreach (var key in tipGroup.Keys)
                {
                    if (2 == tipGroup[key])
                    {
                        left.Add(key);
                    }
                }
                // Only ranks appearing exactly twice count as pairs, and the same max*10 + sum
                // rule applies with the first rank left out of the sum.
                if (left.Count > 0)
                {
                    int max = CardTransfer.CARD_SCORE_MAP[left[0]];
                    int sum = 0;
                    for (int iJ = 1; iJ < left.Count; iJ++)
                    {
                        sum += CardTransfer.CARD_SCORE_MAP[left[iJ]];
                        if (max < CardTransfer.CARD_SCORE_MAP[left[iJ]])
                        {
                            max = CardTransfer.CARD_SCORE_MAP[left[iJ]];
                        }
                    }
                    return max * 10 + sum;
                }
                else
                {
                    return 9999;
                }
            }
            return 0;
        }

        /// <summary>
        /// Maps readable names back to the caller's integers: each name takes the first unused
        /// integer with that name, in intCards order. Hand names 5,5,9 and hint [5,9,5] give the
        /// first 5, the 9, then the second 5. A name the hand lacks makes the dictionary lookup
        /// throw, and one used more times than held makes the index lookup throw.
        /// </summary>
        public List<int> _transToIntCards(List<int> intCards, List<string> readableCards)
        {
            // Buckets the hand's integers by readable name, keeping their input order.
            Dictionary<string, List<int>> _sourceMap = new Dictionary<string, List<int>>();
            foreach (int crd in intCards)
            {
                string _rc = HumanReadableCardHelper.readableOne(crd);
                if (_sourceMap.ContainsKey(_rc))
                {
                    _sourceMap[_rc].Add(crd);
                }
                else
                {
                    _sourceMap[_rc] = new List<int> { crd };
                }
            }

            List<int> result = new List<int>();
            foreach (var item in readableCards)
            {
                result.Add(_sourceMap[item][0]);
                _sourceMap[item].RemoveAt(0);
            }
            return result;
        }

        /// <summary>
        /// Removes exact duplicates, keeping first occurrences in order. Matching depends on card
        /// order, so hints must already be sorted for equal card sets to merge.
        /// </summary>
        private List<List<string>> _unique(List<List<string>> prompts)
        {
            List<string> listData = new List<string>();
            for (int i = 0; i < prompts.Count; i++)
            {
                // String.Join with "-" turns each hint into one comparable key, which Split turns
                // back into a list below.
                listData.Add(String.Join("-", prompts[i]));
            }
            List<string> result = new List<string>();
            for (int i = 0; i < listData.Count; i++)
            {
                if (!result.Contains(listData[i]))
                {
                    result.Add(listData[i]);
                }
            }
            List<List<string>> result_List = new List<List<string>>();
            for (int i = 0; i < result.Count; i++)
            {
                result_List.Add(new List<string>(result[i].Split('-')));
            }
            return result_List;
        }

        /// <summary>
        /// Collects every card of ranks appearing fewer than mainLen times in the hint, once per
        /// copy, sorted by score. groups {9:4, 3:1, 5:2} with mainLen 4 give [3,5,5].
        /// </summary>
        private List<string> _getTails(Dictionary<string, int> groups, int mainLen)
        {
            List<string> tails = new List<string>();
            foreach (var key in groups.Keys)
            {
                int count = groups[key];
                if (count < mainLen)
                {
                    if (count > 1)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            tails.Add(key);
                        }

                    }
                    else
                    {
                        tails.Add(key);
                    }
                }
            }
            tails.Sort((left, right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });
            return tails;
        }

        /// <summary>
        /// Weights tails by position with powers of 100, the first and lowest tail getting the
        /// largest weight: n tails get weights 100^n down to 100. [3,4] gives 100^2*1 + 100*2 =
        /// 10200, so hints compare mainly by their lowest tail.
        /// </summary>
        private int _getTailsValue(List<string> tails)
        {
            int val = 0;
            for (int i = 0; i < tails.Count; i++)
            {
                // Mathf.Pow returns a float, which is cast back to int for each term.
                val += (int)Mathf.Pow(100, tails.Count - i) * _cardpowers[tails[i]];
            }
            return val;
        }
    }
}
