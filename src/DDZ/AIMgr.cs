using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Keeps one instance of every deck pattern and compares patterns by reference against those
    /// fields. cards2PatternMap caches card-to-pattern lookups across calls and is never cleared in
    /// this class.
    /// </summary>
    public class AIMgr : MonoSingleton<AIMgr>
    {
        /// <summary>
        /// Signature of a follow generator: given the play to beat, its score and the hand, it
        /// returns dictionaries with "mismatch", "main", "sub" and "cards" entries. "cards" holds
        /// the answer; the other three are ranking numbers that _promptCmp compares in that order.
        /// </summary>
        public delegate List<Dictionary<string, object>> CardsTypeFollow(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, object> topScore, List<string> myDeckCards);
        public delegate void DoGetAllPromptsFreely_callback(List<List<string>> results);
        public delegate void DoGetAllPrompts_callback(List<List<string>> results);
        /// <summary>
        /// tipIndex echoes the index given to the division coroutine, so a callback can file its
        /// result under the right candidate even when several coroutines finish in a different
        /// order.
        /// </summary>
        public delegate void ExhaustionDivision_prompt_callback(List<DivisionInAIMgr> divisionList, int tipIndex);
        /// <summary>
        /// Receives one dictionary per candidate index (as a string), holding the integer metrics
        /// "maxBombs", "entropy", "tipsValue" and "bombBreak".
        /// </summary>
        public delegate void GetFollowTipsData_callback(Dictionary<string, Dictionary<string, int>> tipsValueMap);
        /// <summary>
        /// Receives one dictionary per surviving candidate index, holding "tipsValue", "entropy"
        /// and the boxed list of divisions under "divisions".
        /// </summary>
        public delegate void GetTipsData_callback(Dictionary<string, Dictionary<string, object>> tipsValueMap);
        /// <summary>
        /// Chosen by the tableType argument of the follow overload. NORMAL4 and T2V2 add bombs of
        /// five to eight cards of one rank and four jokers, and T2V2 also treats two- and
        /// three-joker sets as bombs.
        /// </summary>
        public enum TableType
        {
            NORMAL3 = 0,
            NORMAL4 = 1,
            T2V2 = 2
        }
        /// <summary>
        /// Output of both prompt entry points. Each callback replaces the whole list, and each
        /// inner list holds integer card ids taken from the hand the caller passed in.
        /// </summary>
        public List<List<int>> AiTipResultList;
        public bool _VERBOSE;
        public bool _VERBOSE1;
        /// <summary>
        /// Time budget in milliseconds. When more than this has passed since lastTimeCheckPoint, a
        /// coroutine yields one frame and restarts the clock.
        /// </summary>
        public static int OPERATION_MAX_TIME = 15;
        /// <summary>
        /// Generators for opening plays, keyed by pattern name. funcMap2 entries take reference
        /// cards, funcMap3 entries take a pattern score, and both also receive the hand and the
        /// single and pair lists.
        /// </summary>
        Dictionary<string, CardsType1> funcMap1;

        Dictionary<string, CardsType2> funcMap2;

        Dictionary<string, CardsType3> funcMap3;

        /// <summary>
        /// Ranks 3 through A in rising order. Positions in this list decide what counts as
        /// consecutive, so 2 and the jokers can never be part of a chain built from it.
        /// </summary>
        List<string> streakable;

        /// <summary>
        /// Shared by every running coroutine. Entry points reset it, and each coroutine that yields
        /// resets it again, so the budget counts time since the last yield by any of them.
        /// </summary>
        DateTime lastTimeCheckPoint;
        /// <summary>
        /// Follow generators keyed by the name of the top play's pattern. Every registered non-bomb
        /// pattern has an entry. Bombs never reach this map because _doGetAllPrompts handles them
        /// on their own.
        /// </summary>
        Dictionary<string, CardsTypeFollow> funcMap;

        /// <summary>
        /// Rank strengths from 1 for "3" up to 15 for "JOKER". Follow-tip scores and kicker weights
        /// use these values, while the opening path uses CardTransfer.CARD_SCORE_MAP.
        /// </summary>
        Dictionary<string, int> _cardpowers;
        /// <summary>
        /// Set by the follow overload of AI_promptCards and left as it is between calls. It steers
        /// getPatternByCards, bomb collection and follow scoring.
        /// </summary>
        public TableType currentTableType = TableType.NORMAL3;

        /// <summary>
        /// Every registered pattern by name. _cards2Pattern searches it, and a second registration
        /// under the same name replaces the first.
        /// </summary>
        public Dictionary<string, BaseDeckPattern> patterns;
        /// <summary>
        /// Cache of card lists to patterns, keyed by the sorted card text plus the table type.
        /// Lists that matched no pattern are also stored, as null.
        /// </summary>
        public Dictionary<string, BaseDeckPattern> cards2PatternMap;
        /// <summary>
        /// Pattern singletons assigned in Init. Code throughout compares against them with ==, so
        /// they must be the same instances that registerPattern put in patterns.
        /// </summary>
        public BaseDeckPattern DP_joker_JOKER;
        public BaseDeckPattern DP_joker_joker_JOKER_JOKER;
        public BaseDeckPattern DP_joker_JOKER_JOKER;
        public BaseDeckPattern DP_joker_joker_JOKER;
        public BaseDeckPattern DP_JOKER_JOKER;
        public BaseDeckPattern DP_joker_joker;
        public BaseDeckPattern DP_AAAA;
        public BaseDeckPattern DP_AAAAA;
        public BaseDeckPattern DP_AAAAAA;
        public BaseDeckPattern DP_AAAAAAA;
        public BaseDeckPattern DP_AAAAAAAA;
        public BaseDeckPattern DP_34567;
        public BaseDeckPattern DP_QQQKKK;
        public BaseDeckPattern DP_JJQQKK;
        public BaseDeckPattern DP_KKK;
        public BaseDeckPattern DP_QQ;
        public BaseDeckPattern DP_SINGLE;
        /// <summary>
        /// Order that elementaryDivision uses when no order is given: larger structures (joker
        /// pair, quads, triple chains, chains, triples, pair chains) before pairs and singles, so
        /// the greedy match claims them first.
        /// </summary>
        public List<BaseDeckPattern> defaultPatternSeq;
        public BaseDeckPattern DP_QQQKKK45;
        public BaseDeckPattern DP_QQQKKK6677;
        public BaseDeckPattern DP_KKKQ;
        public BaseDeckPattern DP_KKKJJ;
        public BaseDeckPattern DP_AAAA45;
        public BaseDeckPattern DP_AAAA4455;
        public AIMgr()
        {
            streakable = new List<string>
            {
                "3",
                "4",
                "5",
                "6",
                "7",
                "8",
                "9",
                "10",
                "J",
                "Q",
                "K",
                "A"
            };
        }
        /// <summary>
        /// Register every pattern before building the name-keyed maps, because those keys come from
        /// patternName() on the registered instances.
        /// </summary>
        protected override void Init()
        {
            patterns = new Dictionary<string, BaseDeckPattern>();
            cards2PatternMap = new Dictionary<string, BaseDeckPattern>();
            DP_joker_JOKER = registerPattern(new DeckPattern_joker_JOKER());
            DP_joker_joker_JOKER_JOKER = registerPattern(new DeckPattern_joker_joker_JOKER_JOKER());
            DP_joker_JOKER_JOKER = registerPattern(new DeckPattern_joker_JOKER_JOKER());
            DP_joker_joker_JOKER = registerPattern(new DeckPattern_joker_joker_JOKER());
            DP_JOKER_JOKER = registerPattern(new DeckPattern_JOKER_JOKER());
            DP_joker_joker = registerPattern(new DeckPattern_joker_joker());
            DP_AAAA = registerPattern(new DeckPattern_AAAA());
            DP_AAAAA = registerPattern(new DeckPattern_AAAAA());
            DP_AAAAAA = registerPattern(new DeckPattern_AAAAAA());
            DP_AAAAAAA = registerPattern(new DeckPattern_AAAAAAA());
            DP_AAAAAAAA = registerPattern(new DeckPattern_AAAAAAAA());
            DP_34567 = registerPattern(new DeckPattern_34567());
            DP_QQQKKK = registerPattern(new DeckPattern_QQQKKK());
            DP_JJQQKK = registerPattern(new DeckPattern_JJQQKK());
            DP_KKK = registerPattern(new DeckPattern_KKK());
            DP_QQ = registerPattern(new DeckPattern_QQ());
            DP_SINGLE = registerPattern(new DeckPattern_SINGLE());
            defaultPatternSeq = new List<BaseDeckPattern>
            {
                DP_joker_JOKER,
                DP_AAAA,
                DP_QQQKKK,
                DP_34567,
                DP_KKK,
                DP_JJQQKK,
                DP_QQ,
                DP_SINGLE
            };
            // Patterns with attached cards are registered so they can be recognised and can key
            // funcMap. They are left out of defaultPatternSeq because aggressiveDivision builds
            // them later by attaching singles or pairs.
            DP_QQQKKK45 = registerPattern(new DeckPattern_QQQKKK45());
            DP_QQQKKK6677 = registerPattern(new DeckPattern_QQQKKK6677());
            DP_KKKQ = registerPattern(new DeckPattern_KKKQ());
            DP_KKKJJ = registerPattern(new DeckPattern_KKKJJ());
            DP_AAAA45 = registerPattern(new DeckPattern_AAAA45());
            DP_AAAA4455 = registerPattern(new DeckPattern_AAAA4455());
            // Opening-play generators. The overloads chosen here are the ones that match each
            // map's delegate type, not the follow versions with the same names.
            funcMap1 = new Dictionary<string, CardsType1>();
            funcMap2 = new Dictionary<string, CardsType2>();
            funcMap3 = new Dictionary<string, CardsType3>();
            funcMap1[DP_34567.patternName()] = _drudgery_DP_34567;
            funcMap2[DP_JJQQKK.patternName()] = _drudgery_DP_JJQQKK;
            funcMap2[DP_QQQKKK.patternName()] = _drudgery_DP_QQQKKK;
            funcMap3[DP_KKKQ.patternName()] = _drudgery_DP_KKKQ;
            funcMap3[DP_KKKJJ.patternName()] = _drudgery_DP_KKKJJ;
            funcMap3[DP_QQQKKK45.patternName()] = _drudgery_DP_QQQKKK45;
            funcMap3[DP_QQQKKK6677.patternName()] = _drudgery_DP_QQQKKK6677;
            funcMap = new Dictionary<string, CardsTypeFollow>();

            // Every plain pattern shares _drudgery_DP_SIMPLE, which hands the work to the
            // pattern's own allFollowable.
            funcMap[DP_SINGLE.patternName()] = _drudgery_DP_SIMPLE;
            funcMap[DP_QQ.patternName()] = _drudgery_DP_SIMPLE;
            funcMap[DP_KKK.patternName()] = _drudgery_DP_SIMPLE;
            funcMap[DP_34567.patternName()] = _drudgery_DP_SIMPLE;
            funcMap[DP_JJQQKK.patternName()] = _drudgery_DP_SIMPLE;
            funcMap[DP_QQQKKK.patternName()] = _drudgery_DP_SIMPLE;

            // Patterns with attached cards need their own generators, because the kicker choice
            // and its mismatch penalty depend on the shape.
            funcMap[DP_KKKQ.patternName()] = _drudgery_DP_KKKQ;
            funcMap[DP_KKKJJ.patternName()] = _drudgery_DP_KKKJJ;
            funcMap[DP_AAAA45.patternName()] = _drudgery_DP_AAAA45;
            funcMap[DP_AAAA4455.patternName()] = _drudgery_DP_AAAA4455;
            funcMap[DP_QQQKKK45.patternName()] = _drudgery_DP_QQQKKK45;
            funcMap[DP_QQQKKK6677.patternName()] = _drudgery_DP_QQQKKK6677;

            // Strength table for follow scoring. For example, a 9 is 7 and an A is 12, and the big
            // joker is the top at 15.
            _cardpowers = new Dictionary<string, int>
            {
                { "3",  1 },
                { "4",  2 },
                { "5",  3 },
                { "6",  4 },
                { "7",  5 },
                { "8",  6 },
                { "9",  7 },
                { "10", 8 },
                { "J",  9 },
                { "Q",  10 },
                { "K",  11 },
                { "A",  12 },
                { "2",  13 },
                { "joker" , 14 },
                { "JOKER" , 15 },
            };
        }
        /// <summary>
        /// Entry point for opening plays. It records the start time for the final log line and
        /// turns integer ids into readable ranks. An empty hand returns at once and leaves
        /// AiTipResultList as it was.
        /// </summary>
        public void AI_promptCards(List<int> myDeckCards)
        {
            TimeRecorder.startTime = DateTime.Now;

            List<string> readableMyDeckCards = _transToReadableCards(myDeckCards);
            if (readableMyDeckCards.Count == 0)
            {
                return;
            }
            // Runs when the whole search is done. Each readable tip is mapped back to ids by
            // _transToIntCards, which takes a different id for each copy of a rank.
            AIMgr.DoGetAllPromptsFreely_callback callback = (List<List<string>> results) =>
            {


                List<List<int>> intResults = new List<List<int>>();
                foreach (List<string> result in results)
                {
                    List<int> intResult = _transToIntCards(myDeckCards, result);
                    intResults.Add(intResult);
                }
                AiTipResultList = intResults;
                QDebug.Log("$$$$$$$$FindFreeOutTips End:" + (DateTime.Now - TimeRecorder.startTime).TotalMilliseconds.ToString());
            };
            // Starts the two-stage search. The results arrive later through callback, not as a
            // return value.
            _doGetAllPromptsFreely(readableMyDeckCards, callback);
        }
        /// <summary>
        /// Turns a card list into bracketed text. HasThisBomb compares these strings, so two lists
        /// are equal here only if their texts match.
        /// </summary>
        private string TransStrListToStr(List<string> strL)
        {
            System.Text.StringBuilder resStr = new System.Text.StringBuilder("[");
            int index = 0;
            foreach (string s in strL)
            {
                resStr.Append(s);
                if (index != strL.Count - 1)
                {
                    resStr.Append(", ");
                }
            }

            resStr.Append("]");
            return resStr.ToString();
        }
        /// <summary>
        /// Checks whether thisbomb already appears in bombs by comparing text forms. The comparison
        /// depends on order, so both lists must be sorted the same way.
        /// </summary>
        bool HasThisBomb(List<List<string>> bombs, List<string> thisbomb)
        {
            string thisbombstr = TransStrListToStr(thisbomb);
            foreach (var item in bombs)
            {
                if (thisbombstr == TransStrListToStr(item))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Stage one divides the whole hand and gathers candidate groups. Stage two (inside cb1)
        /// re-divides what each candidate would leave and keeps the best. Both stages run as
        /// coroutines, and callback is invoked from inside them.
        /// </summary>
        public void _doGetAllPromptsFreely(List<string> myDeckCards, AIMgr.DoGetAllPromptsFreely_callback callback)
        {
            // Restarts the shared clock so that the yield budget counts from the start of this
            // search.
            lastTimeCheckPoint = DateTime.Now;
            // cb1 receives every division of the full hand. It uses only those at the lowest
            // entropy to gather candidate tips.
            AIMgr.ExhaustionDivision_prompt_callback cb1 = delegate (List<DivisionInAIMgr> divisionList, int tipIndex)
            {
                // Divisions above this entropy contribute nothing, and the same value plus one is
                // the bar a remainder must meet in stage two.
                int minEntroy = _getMinEntroy(divisionList);
                // _getAllPrimaryElements removes joker keys from this local grouping, which is why
                // it is built here rather than shared.
                Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
                CardsTypeContainer myElements = _getAllPrimaryElements(groups);
                List<List<string>> singles = myElements.singles;
                List<List<string>> pairs = myElements.pairs;
                List<List<string>> bombs = myElements.bombs;
                List<List<string>> tipsResults = new List<List<string>>();
                List<List<string>> shunzi = new List<List<string>>();
                foreach (DivisionInAIMgr div in divisionList)
                {
                    if (_getEntropy(div) <= minEntroy)
                    {
                        foreach (string patternName in div.patterns.Keys)
                        {
                            // Each payload is a two-item list: the BaseDeckPattern at position 0
                            // and the card list at position 1.
                            foreach (List<object> pattern in (List<object>)div.patterns[patternName]["payloads"])
                            {
                                // Groups equal to a bomb are left out here, because the bomb list
                                // is appended once at the end.
                                if (!HasThisBomb(bombs, (List<string>)pattern[1]))
                                {
                                    tipsResults.Add((List<string>)pattern[1]);
                                }
                                // Chains are also kept apart in shunzi, so stage two can test
                                // whether a chain still fits in each remainder. Singles and pairs
                                // from the divisions are added on top of the raw-count lists, and
                                // _unique below removes the repeats.
                                if (DP_34567 == (BaseDeckPattern)pattern[0])
                                {
                                    shunzi.Add((List<string>)pattern[1]);
                                }
                                else if (DP_SINGLE == (BaseDeckPattern)pattern[0])
                                {
                                    singles.Add((List<string>)pattern[1]);
                                }
                                else if (DP_QQ == (BaseDeckPattern)pattern[0])
                                {
                                    pairs.Add((List<string>)pattern[1]);
                                }
                            }
                        }
                    }
                }
                // _unique sorts each inner list in place and merges lists that become identical,
                // so "5-3" and "3-5" end up as one entry.
                singles = _unique(singles);
                pairs = _unique(pairs);
                shunzi = _unique(shunzi);
                tipsResults.AddRange(singles);
                tipsResults.AddRange(pairs);
                // Adds groups with attachments built against the lowest possible reference, using
                // the merged single and pair lists as kickers.
                tipsResults.AddRange(_exhaustionMatchPatterns(myDeckCards, singles, pairs));
                if (tipsResults.Count == 0 && bombs.Count == 0)
                {
                    callback(new List<List<string>>());
                }
                // Every tip is sorted by CARD_SCORE_MAP so that _unique and later text comparisons
                // see one canonical order.
                if (tipsResults.Count != 0)
                {
                    foreach (List<string> tip in tipsResults)
                    {
                        tip.Sort(CardSortFunc);
                    }
                    tipsResults = _unique(tipsResults);
                }
                // Bombs go in after deduplication, so each stays as one entry at the end of the
                // list.
                if (bombs.Count != 0)
                {
                    tipsResults.AddRange(bombs);
                }
                // With zero or one candidate there is nothing to rank, so the list is returned as
                // it is.
                if (tipsResults.Count <= 1)
                {
                    callback(tipsResults);
                    return;
                }
                // cb2 receives the remainder statistics. It keeps the candidates at the best
                // remainder entropy, orders them by _getTipsScore and then drops those that would
                // split a bomb.
                AIMgr.GetTipsData_callback cb2 = delegate (Dictionary<string, Dictionary<string, object>> tipValueMap)
                {
                    tipsResults = _resortOnTipsEntroyAndValue(tipValueMap, tipsResults);
                    if (tipsResults != null && tipsResults.Count != 0)
                    {
                        foreach (List<string> tip in tipsResults)
                        {
                            tip.Sort(CardSortFunc);
                            tipsResults = _unique(tipsResults);
                        }
                    }
                    // Ascending score puts low ranks and simple shapes first. For example, a
                    // single scores rank×10,000,000 and a pair of the same rank adds 1,000,000, so
                    // the single comes before the pair.
                    tipsResults.Sort((left, right) => { return _getTipsScore(left) - _getTipsScore(right); });
                    if (bombs != null && bombs.Count != 0)
                    {
                        // Runs only when the hand holds bombs, since otherwise nothing can be
                        // broken.
                        tipsResults = _removeBreakBombCards(tipsResults, bombs);
                    }
                    callback(tipsResults);
                    return;
                };
                // minEntroy + 1 is passed as the bar: a candidate is recorded only if its
                // remainder can be divided with at most one more round than the best division of
                // the full hand.
                StartCoroutine(_getTipsData(tipsResults, myDeckCards, minEntroy + 1, shunzi, cb2));
            };
            StartCoroutine(ExhaustionDivision_prompt(myDeckCards, cb1));
        }

        /// <summary>
        /// Keeps, in their original order, only the tips for which _bombBrokenCheck reports zero.
        /// The caller's list is not changed.
        /// </summary>
        public List<List<string>> _removeBreakBombCards(List<List<string>> tipsResults, List<List<string>> bombs)
        {
            List<List<string>> resultsTips = new List<List<string>>();
            foreach (var item in tipsResults)
            {
                int bombBreakCount = _bombBrokenCheck(item, tipsResults, bombs);
                if (0 == bombBreakCount)
                {
                    resultsTips.Add(item);
                }
            }
            tipsResults = resultsTips;
            return tipsResults;
        }
        /// <summary>
        /// Membership test by text form through StringTool, so it depends on order like
        /// HasThisBomb.
        /// </summary>
        bool LLHasL(List<List<string>> strLL, List<string> strL)
        {
            string target = StringTool.TransStrListToStr(strL);
            foreach (var item in strLL)
            {
                if (target == StringTool.TransStrListToStr(item))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Opening-path bomb check. A plain quad or the joker pair is never counted as breaking a
        /// bomb. Otherwise the result is 1 when a bomb that is itself among the tips shares a rank
        /// with this tip.
        /// </summary>
        public int _bombBrokenCheck(List<string> tips, List<List<string>> tipsResults, List<List<string>> bombsList)
        {
            BaseDeckPattern tipPattern = getPatternByCards(tips, false, TableType.NORMAL3);
            if (DP_AAAA == tipPattern || DP_joker_JOKER == tipPattern)
            {
                return 0;
            }
            foreach (List<string> bombs in bombsList)
            {
                // A bomb counts only when it is also offered as a tip on its own. For example,
                // with 8888 offered, the tip 8885 breaks it, but without 8888 among the tips it
                // does not.
                bool bombsInTipsResults = LLHasL(tipsResults, bombs);

                foreach (string bomb in tips)
                {
                    if (bombsInTipsResults && bombs.Contains(bomb))
                    {
                        return 1;
                    }

                    // Quads with attached cards are refused whenever the hand has any bomb and the
                    // tip has cards, because this test fires on the first inner pass.
                    if (DP_AAAA4455 == tipPattern || DP_AAAA45 == tipPattern)
                    {
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Sorts ranks by raw count: one copy is a single, two a pair, four a bomb. Ranks with
        /// three copies or more than four are not listed here, because triples come from the
        /// divisions.
        /// </summary>
        public CardsTypeContainer _getAllPrimaryElements(Dictionary<string, int> groups)
        {
            List<List<string>> singles = new List<List<string>>();
            List<List<string>> pairs = new List<List<string>>();
            List<List<string>> bombs = new List<List<string>>();
            // Holding both jokers makes one two-card bomb. Their keys are then removed from the
            // caller's grouping, so they are not also listed as singles.
            if (groups.ContainsKey("joker") && groups.ContainsKey("JOKER"))
            {
                bombs.Add(new List<string>
                {
                    "joker",
                    "JOKER"
                });
                groups.Remove("joker");
                groups.Remove("JOKER");
            }
            foreach (string cardStr in groups.Keys)
            {
                if (1 == groups[cardStr])
                {
                    singles.Add(new List<string>
                    {
                        cardStr
                    });
                }
                else if (2 == groups[cardStr])
                {
                    pairs.Add(new List<string>
                    {
                        cardStr,
                        cardStr
                    });
                }
                else if (4 == groups[cardStr])
                {
                    bombs.Add(new List<string>
                {
                    cardStr,
                    cardStr,
                    cardStr,
                    cardStr
                });
                }
            }
            return new CardsTypeContainer(singles, pairs, bombs);
        }
        /// <summary>
        /// Builds groups with attached cards for an opening play by running the generators against
        /// the lowest reference groups, so every qualifying rank is accepted. Hands under four
        /// cards get none.
        /// </summary>
        public List<List<string>> _exhaustionMatchPatterns(List<string> myDeckCards, List<List<string>> singles, List<List<string>> pairs)
        {
            if (myDeckCards.Count < 4)
            {
                return new List<List<string>>();
            }
            List<List<string>> tipResults = new List<List<string>>();
            List<BaseDeckPattern> DP_seq = new List<BaseDeckPattern>
        {
            DP_KKKQ,
            DP_KKKJJ,
            DP_JJQQKK,
            DP_QQQKKK,
            DP_QQQKKK45,
            DP_QQQKKK6677
        };
            List<BaseDeckPattern> DP_search_seq = new List<BaseDeckPattern>();
            int startPos = 0;
            int endPos = 0;
            // Hand size decides how many shapes from DP_seq are tried. Four cards try only KKKQ,
            // five add KKKJJ, six add pair and triple chains, seven or eight add triple chains
            // with singles, and nine or more try all six. For example, seven cards give endPos 5.
            if (myDeckCards.Count < 5)
            {
                endPos = 1;
            }
            else if (myDeckCards.Count < 6)
            {
                endPos = 2;
            }
            else if (myDeckCards.Count < 7)
            {
                endPos = 4;
            }
            else if (myDeckCards.Count < 9)
            {
                endPos = 5;
            }
            else
            {
                endPos = DP_seq.Count;
            }
            for (int i = startPos; i < endPos; i++)
            {
                DP_search_seq.Add(DP_seq[i]);
            }
            foreach (BaseDeckPattern pattern in DP_search_seq)
            {
                if (pattern == DP_QQQKKK)
                {
                    // 333444 is the lowest triple chain, so the search starts at index 0 of
                    // streakable and considers every run.
                    List<string> topCards = new List<string>
                {
                    "3",
                    "3",
                    "3",
                    "4",
                    "4",
                    "4"
                };
                    CardsType2 cbfunc = funcMap2[pattern.patternName()];
                    tipResults.AddRange(cbfunc(topCards, myDeckCards, singles, pairs));
                }
                else if (pattern == DP_JJQQKK)
                {
                    // 334455 is the lowest pair chain. Its first card sets the starting index at
                    // the bottom of the rank order.
                    List<string> topCards = new List<string>
                {
                    "3",
                    "3",
                    "4",
                    "4",
                    "5",
                    "5"
                };
                    CardsType2 cbfunc = funcMap2[pattern.patternName()];
                    tipResults.AddRange(cbfunc(topCards, myDeckCards, singles, pairs));
                }
                else if (pattern == DP_QQQKKK45)
                {
                    List<string> topCards = new List<string>
                {
                    "3",
                    "3",
                    "3",
                    "4",
                    "4",
                    "4",
                    "6",
                    "7"
                };
                    // Scores the reference cards to get the "value" (and "condition") that the
                    // generators use as a lower bound. The free generators accept ranks at or
                    // above that value.
                    Dictionary<string, object> topScore = pattern.patternScore(topCards);
                    CardsType3 cbfunc = funcMap3[pattern.patternName()];
                    List<List<string>> tmp = cbfunc(topScore, myDeckCards, singles, pairs);
                    tipResults.AddRange(tmp);
                }
                else if (pattern == DP_QQQKKK6677)
                {
                    List<string> topCards = new List<string>
                {
                    "3",
                    "3",
                    "3",
                    "4",
                    "4",
                    "4",
                    "6",
                    "6",
                    "7",
                    "7"
                };
                    Dictionary<string, object> topScore = pattern.patternScore(topCards);
                    CardsType3 cbfunc = funcMap3[pattern.patternName()];
                    tipResults.AddRange(cbfunc(topScore, myDeckCards, singles, pairs));
                }
                else if (pattern == DP_KKKJJ)
                {
                    List<string> topCards = new List<string>
                {
                    "3",
                    "3",
                    "3",
                    "4",
                    "4"
                };
                    Dictionary<string, object> topScore = pattern.patternScore(topCards);
                    CardsType3 cbfunc = funcMap3[pattern.patternName()];
                    tipResults.AddRange(cbfunc(topScore, myDeckCards, singles, pairs));
                }
                else if (pattern == DP_KKKQ)
                {
                    List<string> topCards = new List<string> { "3","3","3","4"};
                    Dictionary<string, object> topScore = pattern.patternScore(topCards);
                    CardsType3 cbfunc = funcMap3[pattern.patternName()];
                    tipResults.AddRange(cbfunc(topScore, myDeckCards, singles, pairs));
                }
            }
            return tipResults;
        }
        /// <summary>
        /// Keys of tipsValueMap are candidate indexes as strings, and only candidates that passed
        /// the bar in _getTipsData are present. The method returns those at the lowest remainder
        /// entropy. After them come the groups of every division that reaches that entropy.
        /// </summary>
        public List<List<string>> _resortOnTipsEntroyAndValue(Dictionary<string, Dictionary<string, object>> tipsValueMap, List<List<string>> tips)
        {
            List<PopUpTipsItem> popUpItems = new List<PopUpTipsItem>();
            foreach (string tipsIdx in tipsValueMap.Keys)
            {
                popUpItems.Add(new PopUpTipsItem(tipsIdx, tipsValueMap[tipsIdx]));
            }
            // Groups appended later get indexes from originCount onward, so their keys point past
            // the original candidates.
            int originCount = tips.Count;
            int? minEntroy = null;
            // If no candidate was recorded, minEntroy stays null, no equality test below succeeds,
            // and the result is empty.
            foreach (PopUpTipsItem item in popUpItems)
            {
                int entroy = (int)item.itemValue["entropy"];
                if (!minEntroy.HasValue)
                {
                    minEntroy = entroy;
                }
                else
                {
                    if (minEntroy > entroy)
                    {
                        minEntroy = entroy;
                    }
                }
            }
            List<PopUpTipsItem> reorderArray = new List<PopUpTipsItem>();
            foreach (PopUpTipsItem item in popUpItems)
            {
                int value = (int)item.itemValue["entropy"];
                if (value == minEntroy)
                {
                    reorderArray.Add(item);
                }
            }
            // Every group of a best remainder division is appended to tips, which changes the
            // caller's list. For example, with five original tips, the first appended group is
            // looked up under key "5".
            int tipsIndex = 0;
            foreach (string tipsIdx in tipsValueMap.Keys)
            {
                foreach (DivisionInAIMgr div in (List<DivisionInAIMgr>)tipsValueMap[tipsIdx]["divisions"])
                {
                    int value = div.roundsCount - 2 * div.bombsCount;
                    if (value == minEntroy)
                    {
                        foreach (string patternName in div.patterns.Keys)
                        {
                            foreach (List<object> pattern in (List<object>)div.patterns[patternName]["payloads"])
                            {
                                tips.Add((List<string>)pattern[1]);
                                reorderArray.Add(new PopUpTipsItem((originCount + tipsIndex).ToString(), null));
                                tipsIndex++;
                            }
                        }
                    }
                }
            }
            // Output order is the reorderArray order: the winning candidates in dictionary key
            // order, then the appended groups.
            List<List<string>> reorderedTips = new List<List<string>>();
            foreach (PopUpTipsItem item in reorderArray)
            {
                reorderedTips.Add(tips[int.Parse(item.itemKey)]);
            }
            return reorderedTips;
        }
        /// <summary>
        /// Starts one division coroutine per candidate on a copy of the hand minus that candidate.
        /// A candidate is recorded only when its remainder's best entropy is at most ret. callback
        /// fires once the counter of finished divisions reaches the number of candidates.
        /// </summary>
        public IEnumerator _getTipsData(List<List<string>> results, List<string> myDeckCards, int ret,
            List<List<string>> shunzi, AIMgr.GetTipsData_callback callback)
        {
            // Gives the frame back before starting if the budget from earlier work is already used
            // up.
            if ((DateTime.Now - lastTimeCheckPoint).TotalMilliseconds > OPERATION_MAX_TIME)
            {
                yield return null;
                lastTimeCheckPoint = DateTime.Now;
            }
            Dictionary<string, Dictionary<string, object>> tipsValueMap = new Dictionary<string, Dictionary<string, object>>();
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            int callbackReturnCount = 0;
            int resultCount = results.Count;
            for (int tipsIdx = 0; tipsIdx < resultCount; tipsIdx++)
            {
                // Each candidate works on its own copy, because _deckSubtract changes the list it
                // is given.
                List<string> drudgeCards = CopyTool.CopyStrList(myDeckCards);
                List<string> drudgeDeckCards = _deckSubtract(drudgeCards, results[tipsIdx]);
                // Keeps only chain combinations that still fit in the remainder. When none fit,
                // the general division search is used. Otherwise ExhaustionDivision_removeShunzi
                // tries those combinations directly.
                List<List<List<string>>> validShunzi = _updateShunzi(results[tipsIdx], shunzi, groups);
                if (validShunzi.Count == 0)
                {
                    AIMgr.ExhaustionDivision_prompt_callback cb1 = delegate (List<DivisionInAIMgr> divisionList, int theTipIndex)
                    {
                        // The counter is shared by every callback in this call, so whichever
                        // remainder finishes last triggers callback. With no candidates the loop
                        // never runs and callback never fires.
                        int callBackResultIndex = callbackReturnCount++;
                        int minEntroy = _getMinEntroy(divisionList);
                        if (minEntroy <= ret)
                        {
                            // Index keys follow theTipIndex rather than the loop variable, because
                            // the callbacks may arrive in any order.
                            tipsValueMap[theTipIndex.ToString()] = new Dictionary<string, object>();
                            tipsValueMap[theTipIndex.ToString()]["tipsValue"] = _getTipsScore(results[theTipIndex]);
                            tipsValueMap[theTipIndex.ToString()]["entropy"] = minEntroy;
                            tipsValueMap[theTipIndex.ToString()]["divisions"] = divisionList;
                        }
                        if (callbackReturnCount == resultCount)
                        {
                            callback(tipsValueMap);
                        }
                    };
                    StartCoroutine(ExhaustionDivision_prompt(drudgeDeckCards, cb1, tipsIdx));
                    if ((DateTime.Now - lastTimeCheckPoint).TotalMilliseconds > OPERATION_MAX_TIME)
                    {
                        yield return null;
                        lastTimeCheckPoint = DateTime.Now;
                    }
                }
                else
                {
                    AIMgr.ExhaustionDivision_prompt_callback cb = delegate (List<DivisionInAIMgr> divisionList, int theTipIndex)
                    {
                        int callBackResultIndex = callbackReturnCount++;
                        int minEntroy = _getMinEntroy(divisionList);
                        if (minEntroy <= ret)
                        {
                            tipsValueMap[theTipIndex.ToString()] = new Dictionary<string, object>();
                            tipsValueMap[theTipIndex.ToString()]["tipsValue"] = _getTipsScore(results[theTipIndex]);
                            tipsValueMap[theTipIndex.ToString()]["entropy"] = minEntroy;
                            tipsValueMap[theTipIndex.ToString()]["divisions"] = divisionList;

                        }
                        if (callbackReturnCount == resultCount)
                        {
                            callback(tipsValueMap);
                        }
                    };
                    StartCoroutine(ExhaustionDivision_removeShunzi(drudgeDeckCards, validShunzi, cb, tipsIdx));
                    if ((DateTime.Now - lastTimeCheckPoint).TotalMilliseconds > OPERATION_MAX_TIME)
                    {
                        yield return null;
                        lastTimeCheckPoint = DateTime.Now;
                    }
                }
            }
        }
        /// <summary>
        /// Removes one copy of each card in toremove from deckCards and returns that same list.
        /// Cards that are not present are ignored. For example, [5,5,6] minus [5] leaves [5,6].
        /// </summary>
        public List<string> _deckSubtract(List<string> deckCards, List<string> toremove)
        {
            foreach (string card in toremove)
            {
                deckCards.Remove(card);
            }
            return deckCards;
        }
        /// <summary>
        /// 剥除牌组中的牌和更新，当前牌组中合法的顺子
        /// </summary>
        public List<List<List<string>>> _updateShunzi(List<string> tips, List<List<string>> shunzi, Dictionary<string, int> groups)
        {
            // Takes the tip's rank counts away from a copy of the hand's grouping. A tip rank
            // missing from groups raises KeyNotFoundException, so tips must come from that hand.
            Dictionary<string, int> tipsGroup = BaseDeckPattern.groupby(tips);
            Dictionary<string, int> dupGroup = new Dictionary<string, int>(groups);
            foreach (string tipCard in tipsGroup.Keys)
            {
                if (dupGroup[tipCard] != 0)
                {
                    dupGroup[tipCard] = dupGroup[tipCard] - tipsGroup[tipCard];
                    if (dupGroup[tipCard] <= 0)
                    {
                        dupGroup.Remove(tipCard);
                    }
                }
            }
            List<List<List<string>>> finalShunzi = new List<List<List<string>>>();
            List<List<string>> nextdrugdeShunzi = new List<List<string>>();
            // A chain survives only if each of its ranks still has at least one copy after the tip
            // is removed.
            foreach (List<string> linkShunzi in shunzi)
            {
                bool okay = true;
                foreach (string joint in linkShunzi)
                {
                    if (!dupGroup.ContainsKey(joint))
                    {
                        okay = false;
                        break;
                    }
                }
                if (okay)
                {
                    nextdrugdeShunzi.Add(linkShunzi);
                }
            }
            // Each surviving chain in turn seeds a combination. Other chains join only where their
            // shared ranks still have a copy left after everything already linked. A chain can
            // join its own seed when every one of its ranks has a second copy.
            for (int shunzi_idx1 = 0; shunzi_idx1 < nextdrugdeShunzi.Count; shunzi_idx1++)
            {
                Dictionary<string, int> reducedGropu = new Dictionary<string, int>(dupGroup);
                List<List<string>> linked = new List<List<string>> { nextdrugdeShunzi[shunzi_idx1] };
                foreach (string card2 in nextdrugdeShunzi[shunzi_idx1])
                {
                    reducedGropu[card2] -= 1;
                }
                for (int shunzi_idx2 = 0; shunzi_idx2 < nextdrugdeShunzi.Count; shunzi_idx2++)
                {
                    bool isPure = true;
                    for (int lkIdx = 0; lkIdx < linked.Count; lkIdx++)
                    {
                        List<string> intersection = CopyTool.StrListIntersection(CopyTool.TransStrListToSet(linked[lkIdx]), CopyTool.TransStrListToSet(nextdrugdeShunzi[shunzi_idx2]));
                        if (intersection != null && intersection.Count != 0)
                        {
                            foreach (string joint in intersection)
                            {
                                if (reducedGropu[joint] < 1)
                                {
                                    isPure = false;
                                    break;
                                }
                            }
                        }
                        if (!isPure)
                        {
                            break;
                        }
                    }
                    if (isPure)
                    {
                        linked.Add(nextdrugdeShunzi[shunzi_idx2]);
                        foreach (string card3 in nextdrugdeShunzi[shunzi_idx2])
                        {
                            reducedGropu[card3] -= 1;
                        }
                    }
                }

                finalShunzi.Add(linked);
            }
            return finalShunzi;
        }
        /// <summary>
        /// Ordering score for opening tips, lower first. Rank×10,000,000 dominates, and pattern
        /// bands add 1,000,000 steps (pair 1, triple-with-single 2, triple-with-pair 3, triple 4,
        /// chain 5, pair chain 6, planes 7, triple chain 8). Bombs score above 150,000,000, and
        /// unrecognised tips score 160,000,000.
        /// </summary>
        public int _getTipsScore(List<string> tips)
        {
            Dictionary<string, int> groups = BaseDeckPattern.groupby(tips);
            // Recognition always uses NORMAL3 rules, whatever currentTableType holds.
            BaseDeckPattern pattern = getPatternByCards(tips, false, TableType.NORMAL3);
            int enTropy = 160000000;
            if (DP_SINGLE == pattern)
            {
                enTropy = CardTransfer.CARD_SCORE_MAP[tips[0]] * 10000000;
            }
            else if (DP_QQ == pattern)
            {
                string card = tips[0];
                int value = CardTransfer.CARD_SCORE_MAP[tips[0]];
                enTropy = CardTransfer.CARD_SCORE_MAP[tips[0]] * 10000000 + 1000000;
            }
            else if (DP_KKKQ == pattern)
            {
                string mainCard1 = "";
                string mainCard2 = "";
                // The triple rank becomes the main card and the other rank the kicker. For
                // example, 9994 scores score(9)×10,000,000 + score(4)×10,000 + 2,000,000.
                foreach (string card in groups.Keys)
                {
                    if (3 == groups[card])
                    {
                        mainCard1 = card;
                    }
                    else if (groups[card] < 3)
                    {
                        mainCard2 = card;
                    }
                }
                enTropy = CardTransfer.CARD_SCORE_MAP[mainCard1] * 10000000 + CardTransfer.CARD_SCORE_MAP[mainCard2] * 10000
                    + 2000000;
            }
            else if (DP_KKKJJ == pattern)
            {
                string mainCard1 = "";
                string mainCard2 = "";
                foreach (string card in groups.Keys)
                {
                    if (3 == groups[card])
                    {
                        mainCard1 = card;
                    }
                    else if (groups[card] < 3)
                    {
                        mainCard2 = card;
                    }
                }
                enTropy = CardTransfer.CARD_SCORE_MAP[mainCard1] * 10000000 + CardTransfer.CARD_SCORE_MAP[mainCard2] * 10000
                    + CardTransfer.CARD_SCORE_MAP[mainCard2] * 100 + 3000000;
            }
            else if (DP_KKK == pattern)
            {
                enTropy = CardTransfer.CARD_SCORE_MAP[tips[0]] * 10000000 + 4000000;
            }
            else if (DP_34567 == pattern)
            {
                // A chain is keyed by its lowest card, so among chains starting at the same rank
                // the shorter one sorts first through the length×10,000 term.
                string tmp = tips[0];
                int tmpValue = CardTransfer.CARD_SCORE_MAP[tips[0]];
                for (int i = 0; i < tips.Count; i++)
                {
                    if (CardTransfer.CARD_SCORE_MAP[tips[i]] < tmpValue)
                    {
                        tmp = tips[i];
                        tmpValue = CardTransfer.CARD_SCORE_MAP[tips[i]];
                    }
                }
                enTropy = CardTransfer.CARD_SCORE_MAP[tmp] * 10000000 + tips.Count * 10000 + 5000000;
            }
            else if (DP_JJQQKK == pattern)
            {
                string tmp = tips[0];
                int tmpValue = CardTransfer.CARD_SCORE_MAP[tips[0]];
                for (int i = 0; i < tips.Count; i++)
                {
                    if (CardTransfer.CARD_SCORE_MAP[tips[i]] < tmpValue)
                    {
                        tmp = tips[i];
                        tmpValue = CardTransfer.CARD_SCORE_MAP[tips[i]];
                    }
                }
                enTropy = CardTransfer.CARD_SCORE_MAP[tmp] * 10000000 + tips.Count / 2 * 10000 + 6000000;

            }
            else if (DP_QQQKKK45 == pattern)
            {
                // The main is the lowest triple rank. A rank with four copies counts as both main
                // and kicker, and every kicker rank adds one to mismatch.
                List<string> mains = new List<string>();
                List<string> subs = new List<string>();
                int mismatch = 0;
                foreach (string s in groups.Keys)
                {
                    if (3 == groups[s])
                    {
                        mains.Add(s);
                    }
                    else if (4 == groups[s])
                    {
                        mains.Add(s);
                        subs.Add(s);
                        mismatch++;
                    }
                    else if (groups[s] < 3)
                    {
                        subs.Add(s);
                        mismatch++;
                    }
                }
                subs.Sort(CardSortFunc);
                string tmp = mains[0];
                int tmpValue = CardTransfer.CARD_SCORE_MAP[mains[0]];
                for (int i = 0; i < mains.Count; i++)
                {
                    if (CardTransfer.CARD_SCORE_MAP[mains[i]] < tmpValue)
                    {
                        tmp = mains[i];
                        tmpValue = CardTransfer.CARD_SCORE_MAP[mains[i]];
                    }
                }
                enTropy = CardTransfer.CARD_SCORE_MAP[tmp] * 10000000 + CardTransfer.CARD_SCORE_MAP[subs[0]] * 10000
                    + CardTransfer.CARD_SCORE_MAP[subs[1]] * 100 + mismatch + 7000000;
            }
            else if (DP_QQQKKK6677 == pattern)
            {
                List<string> mains = new List<string>();
                List<string> subs = new List<string>();
                int mismatch = 0;
                foreach (string s in groups.Keys)
                {
                    if (3 == groups[s])
                    {
                        mains.Add(s);
                    }
                    else if (groups[s] < 3)
                    {
                        subs.Add(s);
                        mismatch++;
                    }
                }
                subs.Sort(CardSortFunc);
                string tmp = mains[0];
                int tmpValue = CardTransfer.CARD_SCORE_MAP[mains[0]];
                for (int i = 0; i < mains.Count; i++)
                {
                    if (CardTransfer.CARD_SCORE_MAP[mains[i]] < tmpValue)
                    {
                        tmp = mains[i];
                        tmpValue = CardTransfer.CARD_SCORE_MAP[mains[i]];
                    }
                }
                enTropy = CardTransfer.CARD_SCORE_MAP[tmp] * 10000000 + CardTransfer.CARD_SCORE_MAP[subs[0]] * 10000
                    + CardTransfer.CARD_SCORE_MAP[subs[1]] * 100 + mismatch + 7000000;
            }
            else if (DP_QQQKKK == pattern)
            {
                string tmp = tips[0];
                int tmpValue = CardTransfer.CARD_SCORE_MAP[tips[0]];
                for (int i = 0; i < tips.Count; i++)
                {
                    if (CardTransfer.CARD_SCORE_MAP[tips[i]] < tmpValue)
                    {
                        tmp = tips[i];
                        tmpValue = CardTransfer.CARD_SCORE_MAP[tips[i]];
                    }
                }
                // tips.Count / 3 is the number of triples, so longer triple chains with the same
                // lowest rank sort slightly later.
                enTropy = CardTransfer.CARD_SCORE_MAP[tmp] * 10000000 + tips.Count / 3 + 8000000;
            }
            else if (DP_AAAA == pattern)
            {
                enTropy = CardTransfer.CARD_SCORE_MAP[tips[0]] + 150000000;
            }
            else if (DP_joker_JOKER == pattern)
            {
                enTropy = CardTransfer.CARD_SCORE_MAP[tips[0]] + 150000000;
            }
            else
            {
                enTropy = 160000000;
            }
            return enTropy;
        }
        /// <summary>
        /// Rounds the division needs, with each bomb taking off two. For example, six rounds with
        /// one bomb give 4.
        /// </summary>
        public int _getEntropy(DivisionInAIMgr div)
        {
            return div.roundsCount - 2 * div.bombsCount;
        }
        /// <summary>
        /// Lowest entropy in the list, or 9999 when the list is empty.
        /// </summary>
        public int _getMinEntroy(List<DivisionInAIMgr> divisionList)
        {
            int minEntroy = 9999;
            foreach (DivisionInAIMgr div in divisionList)
            {

                int tmpEntroy = div.roundsCount - 2 * div.bombsCount;
                if (tmpEntroy < minEntroy)
                {
                    minEntroy = tmpEntroy;
                }
            }
            return minEntroy;
        }
        public List<string> _transToReadableCards(List<int> intCards)
        {
            return HumanReadableCardHelper.readableList(intCards);
        }
        /// <summary>
        /// Buckets the hand's ids by readable rank, then takes the first unused id for each
        /// readable card, so two 5s map to two different ids. Each readable card must exist in the
        /// hand with enough copies, or the lookup throws.
        /// </summary>
        public List<int> _transToIntCards(List<int> intCards, List<string> readableCards)
        {
            Dictionary<string, List<int>> readableIntCardsMap = new Dictionary<string, List<int>>();
            foreach (int card in intCards)
            {
                string readableCard = HumanReadableCardHelper.readableOne(card);
                if (readableIntCardsMap.ContainsKey(readableCard))
                {
                    readableIntCardsMap[readableCard].Add(card);
                }
                else
                {
                    readableIntCardsMap[readableCard] = new List<int>
                {
                    card
                };
                }
            }
            List<int> results = new List<int>();
            foreach (string readableCard in readableCards)
            {
                results.Add(readableIntCardsMap[readableCard][0]);
                readableIntCardsMap[readableCard].RemoveAt(0);
            }
            return results;
        }
        /// <summary>
        /// Sorts each inner list in place (changing the caller's lists), joins it with "-",
        /// deduplicates through CopyTool.TransStrListToSet and splits the text back apart. Rank
        /// strings contain no "-", so splitting restores them exactly.
        /// </summary>
        public List<List<string>> _unique(List<List<string>> prompts)
        {
            List<string> tmplist = new List<string>();
            foreach (List<string> prompt in prompts)
            {
                prompt.Sort(CardSortFunc);
                tmplist.Add(string.Join("-", prompt));
            }
            List<string> dedup = CopyTool.TransStrListToSet(tmplist);
            List<List<string>> results = new List<List<string>>();
            foreach (string item in dedup)
            {
                results.Add(new List<string>(item.Split('-')));
            }
            return results;
        }
        /// <summary>
        /// Opening chain search of the reference's length. Windows start at the reference's first
        /// rank, and every rank in a window must have exactly one copy, so ranks held as pairs or
        /// more are skipped.
        /// </summary>
        public List<List<string>> _drudgery_DP_34567(List<string> topCards, List<string> myDeckCards)
        {
            List<List<string>> results = new List<List<string>>();
            int n = topCards.Count;
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            int sidx = GetStreakableIndex(topCards[0]);
            // Last start index that leaves room for n ranks. For example, 12 ranks and n = 5 give
            // 7, so windows can start from 3 up to 10.
            int eidx = streakable.Count - n;
            if (eidx < sidx)
            {
                return results;
            }
            for (int i = sidx; i < eidx + 1; i++)
            {
                bool isStreak = true;
                for (int j = 0; j < n; j++)
                {
                    if (!groups.ContainsKey(streakable[i + j]))
                    {
                        isStreak = false;
                        break;
                    }
                    else if (1 != groups[streakable[i + j]])
                    {
                        isStreak = false;
                        break;
                    }
                }

                if (isStreak)
                {
                    results.Add(new List<string>());
                    for (int j = 0; j < n; j++)
                    {
                        for (int k = 0; k < 1; k++)
                        {
                            results[results.Count - 1].Add(streakable[i + j]);
                        }
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Tries pair chains of 3 to 8 pairs, each rank with at least two copies. A longer length
        /// cannot fit once a shorter one could not, so the search returns at the first length that
        /// fails.
        /// </summary>
        public List<List<string>> _drudgery_DP_JJQQKK(List<string> topCards, List<string> myDeckCards, List<List<string>> singles, List<List<string>> pairs)
        {
            List<List<string>> results = new List<List<string>>();
            List<int> ns1 = new List<int>
        {
            3,
            4,
            5,
            6,
            7,
            8
        };
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            int sidx = GetStreakableIndex(topCards[0]);
            foreach (int n in ns1)
            {
                // For example, starting at index 0 with n = 8 gives eidx 4, so windows can start
                // from 3 up to 7.
                int eidx = streakable.Count - n;
                if (eidx < sidx)
                {
                    return results;
                }
                for (int i = sidx; i < eidx + 1; i++)
                {
                    bool isStreak = true;
                    for (int j = 0; j < n; j++)
                    {
                        if (!groups.ContainsKey(streakable[i + j]))
                        {
                            isStreak = false;
                            break;
                        }
                        else if (groups[streakable[i + j]] < 2)
                        {
                            isStreak = false;
                            break;
                        }
                    }

                    if (isStreak)
                    {
                        results.Add(new List<string>());
                        for (int j = 0; j < n; j++)
                        {
                            for (int k = 0; k < 2; k++)
                            {
                                results[results.Count - 1].Add(streakable[i + j]);
                            }
                        }
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Triple chains of 2 to 6 ranks. The count must be exactly three, so a rank held four
        /// times never becomes part of a chain here.
        /// </summary>
        public List<List<string>> _drudgery_DP_QQQKKK(List<string> topCards, List<string> myDeckCards, List<List<string>> singles, List<List<string>> pairs)
        {
            List<List<string>> results = new List<List<string>>();
            List<int> ns2 = new List<int>
        {
            2,
            3,
            4,
            5,
            6
        };
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            int sidx = GetStreakableIndex(topCards[0]);
            foreach (int n in ns2)
            {
                int eidx = streakable.Count - n;
                if (eidx < sidx)
                {
                    return results;
                }
                for (int i = sidx; i < eidx + 1; i++)
                {
                    bool isStreak = true;
                    for (int j = 0; j < n; j++)
                    {
                        if (!groups.ContainsKey(streakable[i + j]))
                        {
                            isStreak = false;
                            break;
                        }
                        else if (3 != groups[streakable[i + j]])
                        {
                            isStreak = false;
                            break;
                        }
                    }
                    if (isStreak)
                    {
                        results.Add(new List<string>());
                        for (int j = 0; j < n; j++)
                        {
                            for (int k = 0; k < 3; k++)
                            {
                                results[results.Count - 1].Add(streakable[i + j]);
                            }
                        }
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Every rank with exactly three copies and a score at or above the reference is paired
        /// with every single whose rank differs from it.
        /// </summary>
        public List<List<string>> _drudgery_DP_KKKQ(Dictionary<string, object> topScore, List<string> myDeckCards, List<List<string>> singles, List<List<string>> pairs)
        {
            List<List<string>> results = new List<List<string>>();
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            List<string> mains = new List<string>();
            foreach (KeyValuePair<string, int> group in groups)
            {
                string cardStr1 = group.Key;
                int occurs1 = group.Value;
                if (3 == occurs1 && CardTransfer.CARD_SCORE_MAP[cardStr1] >= (int)topScore["value"])
                {
                    mains.Add(cardStr1);
                }
            }
            foreach (string mainStr in mains)
            {
                foreach (List<string> strL in singles)
                {
                    if (!(strL[0] == mainStr))
                    {
                        results.Add(new List<string>
                        {
                            mainStr,
                            mainStr,
                            mainStr,
                            strL[0]
                        });
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Same as the single-kicker search, but the kicker comes from the pair list, and both
        /// copies of it are added.
        /// </summary>
        public List<List<string>> _drudgery_DP_KKKJJ(Dictionary<string, object> topScore, List<string> myDeckCards, List<List<string>> singles, List<List<string>> pairs)
        {
            List<List<string>> results = new List<List<string>>();
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            List<string> mains = new List<string>();
            foreach (KeyValuePair<string, int> group in groups)
            {
                string cardStr1 = group.Key;
                int occurs1 = group.Value;
                if (3 == occurs1 && CardTransfer.CARD_SCORE_MAP[cardStr1] >= (int)topScore["value"])
                {
                    mains.Add(cardStr1);
                }
            }
            foreach (string mainStr in mains)
            {
                foreach (List<string> strL in pairs)
                {
                    if (!(strL[0] == mainStr))
                    {
                        results.Add(new List<string>
                        {
                            mainStr,
                            mainStr,
                            mainStr,
                            strL[0],
                            strL[0]
                        });
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// For each rank with exactly three copies that may start a chain, tries run lengths 2 to 6
        /// upward while each next rank has three or more copies. It then attaches one distinct
        /// single per triple.
        /// </summary>
        public List<List<string>> _drudgery_DP_QQQKKK45(Dictionary<string, object> topScore, List<string> myDeckCards, List<List<string>> singles, List<List<string>> pairs)
        {
            List<List<string>> results = new List<List<string>>();
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            List<List<string>> mains = new List<List<string>>();

            List<int> ns2 = new List<int>
        {
            2,
            3,
            4,
            5,
            6
        };
            foreach (KeyValuePair<string, int> group in groups)
            {
                string cardStr1 = group.Key;
                int occurs1 = group.Value;
                if (3 == occurs1 && CardTransfer.STREAKABLE.Contains(cardStr1) && CardTransfer.CARD_SCORE_MAP[cardStr1] >= (int)topScore["value"])
                {
                    foreach (int n in ns2)
                    {
                        bool isLegal = true;
                        List<string> streakeds = new List<string> { cardStr1 };
                        // The run stops being legal as soon as a rank is missing, has fewer than
                        // three copies or lies past A. For example, with 333 444 and no 5s, n = 2
                        // passes and n = 3 fails.
                        for (int i = 0; i < n - 1; i++)
                        {
                            int idx = GetStreakableIndex(cardStr1) + i + 1;
                            if (idx < streakable.Count)
                            {
                                string cardStr2 = streakable[idx];
                                if (groups.ContainsKey(cardStr2) && groups[cardStr2] >= 3)
                                {
                                    streakeds.Add(cardStr2);
                                    continue;
                                }
                            }

                            isLegal = false;
                            break;
                        }

                        if (isLegal)
                        {
                            mains.Add(streakeds);
                        }
                    }
                }
            }
            List<string> attachables = new List<string>();
            foreach (List<string> strL in singles)
            {
                attachables.Add(strL[0]);
            }
            // GetCombination needs at least as many singles as the run has triples. For example, a
            // run 333444 with singles 8, 9 and J gives the combinations {8,9}, {8,J} and {9,J}.
            foreach (List<string> main in mains)
            {
                if (attachables.Count >= main.Count)
                {
                    List<string[]> maybers = PermutationAndCombination<string>.GetCombination(attachables.ToArray(), main.Count);
                    List<List<string>> maybers2 = new List<List<string>>();
                    foreach (string[] maybe in maybers)
                    {
                        maybers2.Add(new List<string>(maybe));
                    }
                    foreach (List<string> maybe in maybers2)
                    {
                        List<string> result = new List<string>();
                        foreach (string card in main)
                        {
                            result.Add(card);
                            result.Add(card);
                            result.Add(card);
                        }
                        List<string> dupMaybe = CopyTool.CopyStrList(maybe);
                        List<string> dupResult = CopyTool.TransStrListToSet(result);
                        // A combination is rejected if it shares a rank with the run, so an
                        // attached card never repeats a triple rank.
                        List<string> intRet = CopyTool.StrListIntersection(CopyTool.TransStrListToSet(dupMaybe), dupResult);
                        if (intRet == null || intRet.Count == 0)
                        {
                            dupMaybe.Sort(CardSortFunc);
                            result.AddRange(dupMaybe);
                            results.Add(result);
                        }
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Triple chains with one pair per triple. The run length comes from topScore["condition"],
        /// and each chosen pair rank is added twice.
        /// </summary>
        public List<List<string>> _drudgery_DP_QQQKKK6677(Dictionary<string, object> topScore, List<string> myDeckCards, List<List<string>> singles, List<List<string>> pairs)
        {
            List<List<string>> results = new List<List<string>>();
            List<int> attachedPairRange = new List<int>
        {
            2,
            3,
            4,
            5,
            6
        };
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            List<List<string>> mains = new List<List<string>>();
            foreach (KeyValuePair<string, int> group in groups)
            {
                string cardStr1 = group.Key;
                int occurs1 = group.Value;
                if (3 == occurs1 && CardTransfer.STREAKABLE.Contains(cardStr1) && CardTransfer.CARD_SCORE_MAP[cardStr1] >= (int)topScore["value"])
                {
                    foreach (int n in attachedPairRange)
                    {
                        bool isLegal = true;
                        List<string> streakeds = new List<string> { cardStr1 };
                        for (int i = 0; i < (int)topScore["condition"] - 1; i++)
                        {
                            int idx = GetStreakableIndex(cardStr1) + i + 1;
                            if (idx < streakable.Count)
                            {
                                string cardStr2 = streakable[idx];
                                if (groups.ContainsKey(cardStr2) && groups[cardStr2] >= 3)
                                {
                                    streakeds.Add(cardStr2);
                                    continue;
                                }
                            }

                            isLegal = false;
                            break;
                        }

                        if (isLegal)
                        {
                            mains.Add(streakeds);
                        }
                    }
                }
            }
            List<string> attachables = new List<string>();
            foreach (List<string> strL in pairs)
            {
                attachables.Add(strL[0]);
            }
            foreach (List<string> main in mains)
            {
                // GetCombination picks distinct pair ranks, and the AddRange below doubles each
                // pick so every kicker becomes a full pair.
                if (attachables.Count >= main.Count)
                {
                    List<string[]> maybers = PermutationAndCombination<string>.GetCombination(attachables.ToArray(), main.Count);
                    List<List<string>> maybers2 = new List<List<string>>();
                    foreach (string[] maybe in maybers)
                    {
                        maybers2.Add(new List<string>(maybe));
                    }
                    foreach (List<string> maybe in maybers2)
                    {
                        List<string> result = new List<string>();
                        foreach (string card in main)
                        {
                            result.Add(card);
                            result.Add(card);
                            result.Add(card);
                        }
                        List<string> dupMaybe = CopyTool.CopyStrList(maybe);
                        List<string> intRet = CopyTool.StrListIntersection(CopyTool.TransStrListToSet(dupMaybe), CopyTool.TransStrListToSet(result));
                        if (intRet == null || intRet.Count == 0)
                        {
                            dupMaybe.AddRange(CopyTool.CopyStrList(maybe));
                            dupMaybe.Sort(CardSortFunc);
                            result.AddRange(dupMaybe);
                            results.Add(result);
                        }
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Position in streakable, or -1 for 2, the jokers or any other string.
        /// </summary>
        private int GetStreakableIndex(string str)
        {
            for (int i = 0; i < streakable.Count; i++)
            {
                if (str == streakable[i])
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Ascending comparison by CARD_SCORE_MAP. A string missing from that map throws.
        /// </summary>
        private int CardSortFunc(string left, string right)
        {
            return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right];
        }



        /// <summary>
        /// Entry point for answering a play. tableType 0, 1 and 2 select NORMAL3, NORMAL4 and T2V2,
        /// and any other value keeps the previous table. An empty top play or hand returns at once
        /// and leaves AiTipResultList as it was.
        /// </summary>
        public void AI_promptCards(List<int> topCards, List<int> myDeckCards, int tableType = 0)
        {
            TimeRecorder.startTime = DateTime.Now;

            List<string> readableTopCards = _transToReadableCards(topCards);
            List<string> readableMyDeckCards = _transToReadableCards(myDeckCards);

            if (readableTopCards.Count == 0 || readableMyDeckCards.Count == 0)
            {
                return;
            }

            if (tableType == 0)
            {
                currentTableType = TableType.NORMAL3;
            }
            else if (tableType == 1)
            {
                currentTableType = TableType.NORMAL4;
            }
            else if (tableType == 2)
            {
                currentTableType = TableType.T2V2;
            }

            // A null or empty answer list still replaces AiTipResultList, with an empty list, so
            // the previous result does not remain.
            AIMgr.DoGetAllPrompts_callback callback = (List<List<string>> strRet) =>
            {

                List<List<int>> intRet = new List<List<int>>();
                if (strRet != null && strRet.Count != 0)
                {
                    foreach (List<string> item in strRet)
                    {
                        intRet.Add(_transToIntCards(myDeckCards, item));
                    }
                }
                AiTipResultList = intRet;
                QDebug.Log("$$$$$$$$FindFollowTips End:" + (DateTime.Now - TimeRecorder.startTime).TotalMilliseconds.ToString());
            };
            StartCoroutine(_doGetAllPrompts(readableTopCards, readableMyDeckCards, callback));

        }

        /// <summary>
        /// Identifies the top play, collects bombs that beat it and runs the pattern's generator.
        /// With more than one answer, it re-divides each remainder and ranks the answers by entropy
        /// before calling back.
        /// </summary>
        public IEnumerator _doGetAllPrompts(List<string> topCards, List<string> myDeckCards, AIMgr.DoGetAllPrompts_callback callback)
        {
            lastTimeCheckPoint = DateTime.Now;

            // getPatternByCards sorts topCards in place and caches the result under the current
            // table type.
            BaseDeckPattern topPattern = getPatternByCards(topCards, false, currentTableType);
            if (topPattern == null)
            {
                QDebug.LogError("不认识的牌型直接返回");
                callback(null);
                yield break;
            }

            // The top play is the highest bomb for its table (the joker pair under NORMAL3, four
            // jokers otherwise), so nothing can beat it and the callback gets null.
            if (TableType.NORMAL3 == currentTableType && DP_joker_JOKER == topPattern)
            {
                callback(null);
                yield break;
            }

            if (currentTableType == TableType.NORMAL4 || currentTableType == TableType.T2V2)
            {
                if (DP_joker_joker_JOKER_JOKER == topPattern)
                {
                    callback(null);
                    yield break;
                }
            }

            Dictionary<string, object> topScore = topPattern.patternScore(topCards);
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);

            // Bombs that beat the top play. A bomb of the same kind must have a higher "value"
            // than it.
            List<List<string>> bombs = _getAvailableBombs(groups, topScore, topPattern);

            List<List<string>> tipsResults = new List<List<string>>();

            // Bombs are ordered by the CARD_SCORE_MAP of their first card, so lower bombs are
            // offered first.
            bombs.Sort((left, right) => { return CardTransfer.CARD_SCORE_MAP[left[0]] - CardTransfer.CARD_SCORE_MAP[right[0]]; });
            // When the top play is a bomb, only bombs can answer, so the pattern generators are
            // skipped.
            if (isBomb(topPattern))
            {
                callback(bombs);
            }
            else
            {
                // Only the "cards" entries are kept. The mismatch, main and sub numbers are
                // dropped here because ranking uses remainder entropy instead.
                foreach (Dictionary<string, object> item in funcMap[topPattern.patternName()](topPattern, topCards, topScore, myDeckCards))
                {
                    tipsResults.Add((List<string>)item["cards"]);
                }
                // _unique2 keeps the first-seen order and does not sort, so the generator's output
                // order survives.
                tipsResults = _unique2(tipsResults);
            }


            tipsResults.AddRange(bombs);
            if (tipsResults.Count > 1)
            {
                // Yields before the heavier division stage if this frame's budget is spent.
                if ((DateTime.Now - lastTimeCheckPoint).TotalMilliseconds > OPERATION_MAX_TIME)
                {
                    yield return null;
                    lastTimeCheckPoint = DateTime.Now;
                }
                AIMgr.GetFollowTipsData_callback cb = delegate (Dictionary<string, Dictionary<string, int>> remainDataMap)
                {
                    tipsResults = _resortOnKeys(remainDataMap, tipsResults);
                    callback(tipsResults);
                };
                StartCoroutine(_getFollowTipsData(myDeckCards, tipsResults, topPattern, bombs, cb));
                yield break;
            }
            callback(tipsResults);
        }
        /// <summary>
        /// Keys are candidate indexes. Keeps every candidate at the lowest remainder entropy and at
        /// one above it, each group ordered by SortRemainDataKey, then tops up to three with the
        /// next entropy levels. remainDataMap must not be empty.
        /// </summary>
        List<List<string>> _resortOnKeys(Dictionary<string, Dictionary<string, int>> remainDataMap, List<List<string>> tips)
        {
            List<string> sortableResults = new List<string>(remainDataMap.Keys);
            int minEntroy = 9999;
            int maxEntroy = -1;
            remainDataMap[sortableResults[0]].TryGetValue("entropy", out minEntroy);
            remainDataMap[sortableResults[0]].TryGetValue("entropy", out maxEntroy);
            for (int i = 0; i < sortableResults.Count; i++)
            {
                int tmpMinEntroy = 9999;
                int tmpMaxEntroy = -1;

                remainDataMap[sortableResults[i]].TryGetValue("entropy", out tmpMinEntroy);
                remainDataMap[sortableResults[i]].TryGetValue("entropy", out tmpMaxEntroy);
                if (tmpMinEntroy < minEntroy)
                {
                    minEntroy = tmpMinEntroy;
                }
                if (tmpMaxEntroy > maxEntroy)
                {
                    maxEntroy = tmpMaxEntroy;
                }
            }
            // For example, with entropies {0:4, 1:6, 2:7, 3:4}, minE is [0,3] and minE1 is empty.
            // remainLen is 1, level 4+2 = 6 adds key 1, and the result is [0,3,1].
            List<string> minE = new List<string>();
            List<string> minE1 = new List<string>();
            for (int i = 0; i < sortableResults.Count; i++)
            {
                int entroy = -1;
                remainDataMap[sortableResults[i]].TryGetValue("entropy", out entroy);
                if (minEntroy == entroy)
                {
                    minE.Add(sortableResults[i]);
                }
                if (minEntroy + 1 == entroy)
                {
                    minE1.Add(sortableResults[i]);
                }
            }
            SortRemainDataKey(remainDataMap, minE);
            SortRemainDataKey(remainDataMap, minE1);
            List<string> finalHints = new List<string>(minE);
            finalHints.AddRange(minE1);
            int remainLen = 3 - finalHints.Count;
            if (remainLen > 0)
            {
                List<string> more = new List<string>();
                // Climbs one entropy level at a time until enough extras are found or the highest
                // level is passed. A level may add more keys than needed, and the loop below trims
                // the list to remainLen.
                for (int n = 2; remainLen - more.Count > 0 && minEntroy + n <= maxEntroy; n++)
                {
                    for (int j = 0; j < sortableResults.Count; j++)
                    {
                        if (remainDataMap[sortableResults[j]]["entropy"] == minEntroy + n)
                        {
                            more.Add(sortableResults[j]);
                        }
                    }
                }
                SortRemainDataKey(remainDataMap, more);
                List<string> retsf = new List<string>();
                for (int i = 0; i < remainLen; i++)
                {
                    if (i < more.Count)
                    {
                        retsf.Add(more[i]);
                    }
                }
                more = retsf;
                finalHints.AddRange(more);
            }
            List<List<string>> results = new List<List<string>>();
            foreach (var item in finalHints)
            {
                results.Add(tips[int.Parse(item)]);
            }
            return results;
        }
        /// <summary>
        /// Orders keys so that more bombs kept in the best remainder come first, then fewer broken
        /// bombs, then a lower tipsValue.
        /// </summary>
        void SortRemainDataKey(Dictionary<string, Dictionary<string, int>> remainDataMap, List<string> keyList)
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
        /// Same fan-out as _getTipsData, but every answer is recorded and no chains are reused.
        /// Each finished division fills four metrics for its candidate, and callback fires when the
        /// last one arrives.
        /// </summary>
        private IEnumerator _getFollowTipsData(List<string> myDeckCards, List<List<string>> results, BaseDeckPattern pattern, List<List<string>> bombsList, AIMgr.GetFollowTipsData_callback callback)
        {
            Dictionary<string, Dictionary<string, int>> remainDataMap = new Dictionary<string, Dictionary<string, int>>();
            int callbackReturnCount = 0;
            int resultCount = results.Count;
            for (int tipsIdx = 0; tipsIdx < resultCount; tipsIdx++)
            {
                List<string> drudgeCards = new List<string>(myDeckCards);
                List<string> drudgeDeckCards = _deckSubtract(drudgeCards, results[tipsIdx]);
                AIMgr.ExhaustionDivision_prompt_callback cb = delegate (List<DivisionInAIMgr> divisionList, int theTipIndex)
                {
                    int callBackResultIndex = callbackReturnCount++;
                    remainDataMap[theTipIndex.ToString()] = new Dictionary<string, int>();
                    // maxBombs is the largest bomb count among the best remainder divisions.
                    // entropy is their rounds minus twice the bombs.
                    SetDefaultDicValue(remainDataMap[theTipIndex.ToString()], "maxBombs", _bombsCountInMinRounds(divisionList));
                    SetDefaultDicValue(remainDataMap[theTipIndex.ToString()], "entropy", _getMinEntroy(divisionList));
                    SetDefaultDicValue(remainDataMap[theTipIndex.ToString()], "tipsValue", _getTipsScore(results[theTipIndex], pattern));
                    SetDefaultDicValue(remainDataMap[theTipIndex.ToString()], "bombBreak", _bombBrokenCheck(results[theTipIndex], bombsList));

                    if (callbackReturnCount == resultCount)
                    {
                        callback(remainDataMap);
                    }
                };
                StartCoroutine(ExhaustionDivision_prompt(drudgeDeckCards, cb, tipsIdx));
                if ((DateTime.Now - lastTimeCheckPoint).TotalMilliseconds > OPERATION_MAX_TIME)
                {
                    yield return null;
                    lastTimeCheckPoint = DateTime.Now;
                }
            }
        }
        /// <summary>
        /// Writes only when the key is absent, so an existing value is never overwritten.
        /// </summary>
        void SetDefaultDicValue(Dictionary<string, int> dic, string key, int val)
        {
            if (!dic.ContainsKey(key))
                dic[key] = val;
        }
        /// <summary>
        /// Among the divisions at the lowest entropy, returns the largest bomb count. For example,
        /// (rounds, bombs) of (5,1), (3,0) and (7,2) all reach 3, and the result is 2.
        /// </summary>
        private int _bombsCountInMinRounds(List<DivisionInAIMgr> divisionList)
        {
            int minEntroy = 9999;
            int bombsCount = 0;
            foreach (DivisionInAIMgr div in divisionList)
            {
                int tmpEntroy = div.roundsCount - 2 * div.bombsCount;
                if (tmpEntroy < minEntroy)
                {
                    minEntroy = tmpEntroy;
                    bombsCount = div.bombsCount;
                }
                if (minEntroy == tmpEntroy)
                {
                    bombsCount = Mathf.Max(bombsCount, div.bombsCount);
                }
            }
            return bombsCount;
        }
        public int _getMinEntroy(List<Division> divisionList)
        {
            int minEntroy = 9999;
            foreach (Division div in divisionList)
            {
                int tmpEntroy = div.roundsCount - 2 * div.bombsCount;
                if (tmpEntroy < minEntroy)
                {
                    minEntroy = tmpEntroy;
                }
            }
            return minEntroy;
        }

        /// <summary>
        /// Follow-tip score, lower first. Plain shapes use the power of the first card, and
        /// attached shapes fall into bands: triple-with from 1,000,000, quad-with from 2,000,000,
        /// planes from 3,000,000. Bombs score 5,000,000 plus the power of the first card. For
        /// example, 99944 scores 1,000,000 + 7 + 2×100 = 1,000,207.
        /// </summary>
        public int _getTipsScore(List<string> tips, BaseDeckPattern pattern)
        {
            BaseDeckPattern tipPattern = getPatternByCards(tips, false, currentTableType);
            List<BaseDeckPattern> normalPattenMatchTypeList = new List<BaseDeckPattern>
        {
            DP_QQQKKK,
            DP_KKK,
            DP_34567,
            DP_JJQQKK,
            DP_QQ,
           DP_SINGLE
        };
            List<BaseDeckPattern> concact = new List<BaseDeckPattern>
        {
            DP_QQQKKK6677,
            DP_QQQKKK45,
            DP_KKKJJ,
            DP_KKKQ,
            DP_AAAA4455,
            DP_AAAA45
        };
            List<BaseDeckPattern> bombList = new List<BaseDeckPattern>
        {
            DP_AAAA,
            DP_joker_JOKER
        };
            // Which shapes count as bombs depends on the table. This list must agree with isBomb
            // and _getAvailableBombs for the same table.
            if (currentTableType == TableType.T2V2)
            {
                bombList.Add(DP_joker_joker);
                bombList.Add(DP_JOKER_JOKER);

                bombList.Add(DP_joker_JOKER_JOKER);
                bombList.Add(DP_joker_joker_JOKER);
            }

            if (currentTableType == TableType.T2V2 || currentTableType == TableType.NORMAL4)
            {
                bombList.Add(DP_joker_joker_JOKER_JOKER);
                bombList.Add(DP_AAAAA);
                bombList.Add(DP_AAAAAA);
                bombList.Add(DP_AAAAAAA);
                bombList.Add(DP_AAAAAAAA);
            }
            if (bombList.Contains(tipPattern))
            {
                return 5000000 + _cardpowers[tips[0]];
            }
            if (normalPattenMatchTypeList.Contains(pattern) && !bombList.Contains(tipPattern))
            {
                return _cardpowers[tips[0]];
            }
            if (concact.Contains(pattern) && !bombList.Contains(tipPattern))
            {
                if (DP_QQQKKK45 == pattern || DP_QQQKKK6677 == pattern)
                {
                    int entroy = 3000000;
                    Dictionary<string, int> groups = BaseDeckPattern.groupby(tips);
                    List<string> mains = new List<string>();
                    foreach (string s in groups.Keys)
                    {
                        if (3 == groups[s])
                        {
                            mains.Add(s);
                        }
                    }
                    mains.Sort((string left, string right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });
                    entroy += _cardpowers[mains[0]];

                    // Kickers are weighted by position, so the lowest kicker matters most. See
                    // _getTailsValue.
                    List<string> tails = _getTails(groups, 3);
                    entroy += _getTailsValue(tails);
                    return entroy;
                }
                else if (DP_KKKJJ == pattern || DP_KKKQ == pattern)
                {
                    int entroy = 1000000;
                    Dictionary<string, int> groups = BaseDeckPattern.groupby(tips);
                    string mainStr = "";
                    string subStr = "";
                    foreach (string s in groups.Keys)
                    {
                        if (3 == groups[s])
                        {
                            mainStr = s;
                        }
                        else
                        {
                            subStr = s;
                        }
                    }
                    entroy += _cardpowers[mainStr];
                    entroy += _cardpowers[subStr] * 100;
                    return entroy;
                }
                else if (DP_AAAA45 == pattern || DP_AAAA4455 == pattern)
                {
                    int entroy = 2000000;
                    Dictionary<string, int> groups = BaseDeckPattern.groupby(tips);
                    List<string> mains = new List<string>();
                    foreach (string s in groups.Keys)
                    {
                        if (4 == groups[s])
                        {
                            mains.Add(s);
                        }
                    }
                    mains.Sort((string left, string right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });
                    entroy += _cardpowers[mains[0]];
                    List<string> tails = _getTails(groups, 4);
                    entroy += _getTailsValue(tails);
                    return entroy;

                }
            }
            return 0;
        }
        /// <summary>
        /// Follow-path bomb check. It returns 1 when any card of the tip shares a rank with any
        /// bomb held. Only DP_AAAA and DP_joker_JOKER tips are exempt. For example, with 7777 held,
        /// the answer 77 gives 1.
        /// </summary>
        public int _bombBrokenCheck(List<string> tips, List<List<string>> bombsList)
        {
            int bombBroken = 0;
            BaseDeckPattern tipPattern = getPatternByCards(tips, false, currentTableType);
            if (DP_AAAA == tipPattern || DP_joker_JOKER == tipPattern)
                return 0;
            foreach (List<string> myBombs in bombsList)
            {
                bool entered = false;
                foreach (string tip in tips)
                {
                    if (myBombs.Contains(tip))
                    {
                        bombBroken = 1;
                        entered = true;
                        break;
                    }
                }
                if (entered)
                    break;
            }
            return bombBroken;
        }
        /// <summary>
        /// Lists every bomb in the hand that beats the top play under the current table. A rank
        /// yields only the bomb of its exact count, so five 9s give 99999 and not 9999 as well.
        /// </summary>
        private List<List<string>> _getAvailableBombs(Dictionary<string, int> groups, Dictionary<string, object> topScore, BaseDeckPattern topPattern)
        {
            List<List<string>> bombs = new List<List<string>>();
            if (currentTableType == TableType.NORMAL3)
            {
                foreach (string cardStr in groups.Keys)
                {
                    if (4 == groups[cardStr])
                    {
                        // Under NORMAL3 any quad beats a non-bomb, and against a quad only a
                        // higher rank qualifies.
                        if (DP_AAAA != topPattern || CardTransfer.CARD_SCORE_MAP[cardStr] > (int)topScore["value"])
                        {
                            bombs.Add(new List<string>
                        {
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr
                        });
                        }
                    }
                }
                if (groups.ContainsKey("joker") && groups.ContainsKey("JOKER"))
                {
                    bombs.Add(new List<string>
                {
                    "joker",
                    "JOKER"
                });
                }
            }
            // In larger tables, each bomb kind is skipped when the top play is a kind listed as
            // stronger. Eight of a rank beats everything except a higher eight, and four of a rank
            // loses to every longer run of one rank and to every joker set.
            if (currentTableType == TableType.NORMAL4 || currentTableType == TableType.T2V2)
            {
                foreach (string cardStr in groups.Keys)
                {
                    if (groups[cardStr] == 8)
                    {
                        if (DP_AAAAAAAA != topPattern ||
                            CardTransfer.CARD_SCORE_MAP[cardStr] > (int)topScore["value"])
                        {
                            bombs.Add(new List<string>
                        {
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr
                        });
                        }
                    }
                    if (groups[cardStr] == 7)
                    {
                        if (DP_AAAAAAAA != topPattern)
                        {
                            if (DP_AAAAAAA != topPattern ||
                                CardTransfer.CARD_SCORE_MAP[cardStr] > (int)topScore["value"])
                            {
                                bombs.Add(new List<string>
                        {
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr
                        });
                            }
                        }
                    }
                    if (groups[cardStr] == 6)
                    {

                        if (DP_AAAAAAAA != topPattern && DP_AAAAAAA != topPattern
                            && DP_joker_JOKER_JOKER != topPattern && DP_joker_joker_JOKER != topPattern)
                        {
                            if (DP_AAAAAA != topPattern ||
                                (DP_AAAAAA == topPattern && CardTransfer.CARD_SCORE_MAP[cardStr] > (int)topScore["value"]))
                            {
                                bombs.Add(new List<string>
                        {
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr
                        });
                            }
                        }
                    }
                    if (groups[cardStr] == 5)
                    {

                        if (DP_AAAAAAAA != topPattern && DP_AAAAAAA != topPattern && DP_AAAAAA != topPattern
                            && DP_joker_JOKER_JOKER != topPattern && DP_joker_joker_JOKER != topPattern)
                        {
                            if (DP_AAAAA != topPattern ||
                                (DP_AAAAA == topPattern && CardTransfer.CARD_SCORE_MAP[cardStr] > (int)topScore["value"]))
                            {
                                bombs.Add(new List<string>
                        {
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr,
                            cardStr
                        });
                            }
                        }
                    }
                    if (groups[cardStr] == 4)
                    {
                        if (DP_AAAAAAAA != topPattern && DP_AAAAAAA != topPattern && DP_AAAAAA != topPattern
                            && DP_AAAAA != topPattern && DP_joker_JOKER_JOKER != topPattern
                            && DP_joker_joker_JOKER != topPattern && DP_joker_joker != topPattern)
                        {
                            if (DP_JOKER_JOKER != topPattern && DP_joker_JOKER != topPattern)
                            {
                                if (DP_AAAA != topPattern ||
                                    (DP_AAAA == topPattern && CardTransfer.CARD_SCORE_MAP[cardStr] > (int)topScore["value"]))
                                {
                                    bombs.Add(new List<string>
                            {
                                cardStr,
                                cardStr,
                                cardStr,
                                cardStr
                            });
                                }
                            }
                        }
                    }
                }
                // Joker sets other than four jokers are bombs only under T2V2. Each one is allowed
                // unless the top play is one of the kinds listed as stronger.
                if (currentTableType == TableType.T2V2)
                {
                    if (groups.ContainsKey("joker") && groups.ContainsKey("JOKER") && groups["joker"] == 1 && groups["JOKER"] == 2)
                    {
                        if (DP_AAAAAAAA != topPattern && DP_AAAAAAA != topPattern)
                        {
                            bombs.Add(new List<string>
                            {
                                "joker",
                                "JOKER",
                                "JOKER"
                            });
                        }
                    }

                    if (groups.ContainsKey("joker") && groups.ContainsKey("JOKER") && groups["joker"] == 2 && groups["JOKER"] == 1)
                    {
                        if (DP_AAAAAAAA != topPattern && DP_AAAAAAA != topPattern
                            && DP_joker_JOKER_JOKER != topPattern)
                        {
                            bombs.Add(new List<string>
                            {
                                "joker",
                                "joker",
                                "JOKER"
                            });
                        }
                    }

                    if (!groups.ContainsKey("joker") && groups.ContainsKey("JOKER") && groups["JOKER"] == 2)
                    {
                        if (DP_AAAAAAAA != topPattern && DP_AAAAAAA != topPattern
                            && DP_AAAAAA != topPattern
                            && DP_AAAAA != topPattern && DP_joker_JOKER_JOKER != topPattern
                            && DP_joker_joker_JOKER != topPattern)
                        {
                            bombs.Add(new List<string>
                            {
                                "JOKER",
                                "JOKER"
                            });
                        }
                    }

                    if (groups.ContainsKey("joker") && groups.ContainsKey("JOKER") && groups["joker"] == 1 && groups["JOKER"] == 1)
                    {
                        if (DP_AAAAAAAA != topPattern && DP_AAAAAAA != topPattern
            && DP_AAAAAA != topPattern
            && DP_AAAAA != topPattern
                            && DP_joker_JOKER_JOKER != topPattern
                            && DP_joker_joker_JOKER != topPattern
                            && DP_JOKER_JOKER != topPattern
                            && DP_joker_JOKER != topPattern
                            )

                        {
                            bombs.Add(new List<string>
                            {
                                "joker",
                                "JOKER"
                            });
                        }
                    }

                    if (groups.ContainsKey("joker") && !groups.ContainsKey("JOKER") && groups["joker"] == 2)
                    {
                        if (DP_AAAAAAAA != topPattern && DP_AAAAAAA != topPattern
            && DP_AAAAAA != topPattern
            && DP_AAAAA != topPattern
                            && DP_joker_JOKER_JOKER != topPattern
                            && DP_joker_joker_JOKER != topPattern
                            && DP_JOKER_JOKER != topPattern
                            && DP_joker_JOKER != topPattern
                            )
                        {
                            bombs.Add(new List<string>
                            {
                                "joker",
                                "joker"
                            });
                        }
                    }
                }
                // Four jokers are added in NORMAL4 and T2V2 without checking the top play.
                if (groups.ContainsKey("joker") && groups.ContainsKey("JOKER") && groups["joker"] == 2 && groups["JOKER"] == 2)
                {
                    bombs.Add(new List<string>
                    {
                        "joker",
                        "joker",
                        "JOKER",
                        "JOKER"
                    });
                }
            }
            return bombs;
        }
        /// <summary>
        /// 根据牌和自己的牌跑AI
        /// </summary>
        public List<Dictionary<string, object>> _drudgery_DP_SIMPLE(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, object> topScore, List<string> myDeckCards)
        {
            // Plain shapes need no kicker choice. Each answer gets mismatch 0, sub 0 and main
            // equal to the score of its first card.
            List<List<string>> followables = topPattern.allFollowable(topCards, myDeckCards);
            List<Dictionary<string, object>> results = new List<Dictionary<string, object>>();
            for (int i = 0; i < followables.Count; i++)
            {
                results.Add(new Dictionary<string, object>
                {
                    {
                        "mismatch",
                        0
                    },
                    {
                        "main",
                        CardTransfer.CARD_SCORE_MAP[followables[i][0]]
                    },
                    {
                        "sub",
                        0
                    },
                    {
                        "cards",
                        followables[i]
                    }
                });
            }
            return results;
        }
        /// <summary>
        /// Triples strictly above the top value, including ranks held four times, take one kicker
        /// of any other rank. mismatch (count−1)×5 penalises kickers that split a larger group, so
        /// a kicker taken from a pair scores 5.
        /// </summary>
        public List<Dictionary<string, object>> _drudgery_DP_KKKQ(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, object> topScore, List<string> myDeckCards)
        {
            List<Dictionary<string, object>> results = new List<Dictionary<string, object>>();
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            List<string> mains = new List<string>();
            foreach (string s in groups.Keys)
            {
                if (groups[s] >= 3 && CardTransfer.CARD_SCORE_MAP[s] > (int)topScore["value"])
                {
                    mains.Add(s);
                }
            }
            foreach (string main in mains)
            {
                foreach (string s in groups.Keys)
                {

                    int count = groups[s];
                    if (!(s == main))
                    {
                        results.Add(new Dictionary<string, object>
                        {
                            {
                                "mismatch",
                                (count - 1) * 5
                            },
                            {
                                "main",
                                CardTransfer.CARD_SCORE_MAP[main]
                            },
                            {
                                "sub",
                                CardTransfer.CARD_SCORE_MAP[s]
                            },
                            {
                                "cards",
                                new List<string>
                                {
                                    main,
                                    main,
                                    main,
                                    s
                                }
                            }
                        });
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Kickers need at least two copies. Reserve ranks (both jokers when both are held, and any
        /// rank with four or more) are skipped, and so are jokers under T2V2. mismatch is count−2,
        /// so it is 0 or 1.
        /// </summary>
        public List<Dictionary<string, object>> _drudgery_DP_KKKJJ(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, object> topScore, List<string> myDeckCards)
        {
            List<Dictionary<string, object>> results = new List<Dictionary<string, object>>();

            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            List<string> mains = new List<string>();

            foreach (string s in groups.Keys)
            {
                if (groups[s] >= 3 && CardTransfer.CARD_SCORE_MAP[s] > (int)topScore["value"])
                {
                    mains.Add(s);
                }
            }
            foreach (string main in mains)
            {
                foreach (string s in groups.Keys)
                {
                    bool resveCard = _isReserveCard(s, groups[s], myDeckCards);
                    int count = groups[s];
                    if (!(s == main) && count >= 2)
                    {
                        if (currentTableType == TableType.T2V2 && (s == "joker" || s == "JOKER"))
                        {
                            continue;
                        }
                        if (resveCard)
                        {
                            continue;
                        }
                        results.Add(new Dictionary<string, object>
                        {
                            {
                                "mismatch",
                                count - 2
                            },
                            {
                                "main",
                                CardTransfer.CARD_SCORE_MAP[main]
                            },
                            {
                                "sub",
                                CardTransfer.CARD_SCORE_MAP[s]
                            },
                            {
                                "cards",
                                new List<string>
                                {
                                    main,
                                    main,
                                    main,
                                    s,
                                    s
                                }
                            }
                        });
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Quads of exactly four copies strictly above the top value take two kicker cards. The
        /// kickers are drawn from every copy of the non-reserve ranks, so a pair can supply both.
        /// </summary>
        public List<Dictionary<string, object>> _drudgery_DP_AAAA45(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, object> topScore, List<string> myDeckCards)
        {
            List<Dictionary<string, object>> results = new List<Dictionary<string, object>>();
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            List<string> mains = new List<string>();

            foreach (string cardStr in groups.Keys)
            {
                int occurs = groups[cardStr];
                if (4 == occurs && CardTransfer.CARD_SCORE_MAP[cardStr] > (int)topScore["value"])
                {
                    mains.Add(cardStr);
                }
            }
            foreach (string main in mains)
            {
                List<string> attachables = new List<string>();
                foreach (string cardStr2 in groups.Keys)
                {
                    int occurs2 = groups[cardStr2];
                    if (!(cardStr2 == main))
                    {
                        if (currentTableType == TableType.T2V2 && (cardStr2 == "joker" || cardStr2 == "JOKER") && occurs2 == 2)
                        {
                            continue;
                        }
                        if (_isReserveCard(cardStr2, occurs2, myDeckCards))
                        {
                            continue;
                        }
                        for (int i = 0; i < occurs2; i++)
                        {
                            attachables.Add(cardStr2);
                        }
                    }
                }
                if (attachables.Count >= 2)
                {
                    // Get2EleFromList gives ordered pairs, so every kicker combination appears in
                    // both orders. Sorting tails makes the card lists match, and _unique2 later
                    // drops the repeats.
                    List<List<string>> maybers = Get2EleFromList(attachables);
                    foreach (List<string> maybe in maybers)
                    {
                        int mismatch = 0;
                        // Same-rank kickers cost 5 for each leftover copy plus 1. Mixed kickers
                        // cost 5 per leftover copy of each rank. For example, single 5 and single
                        // 9 cost 0.
                        if (maybe[0] == maybe[1])
                        {
                            mismatch = (groups[maybe[0]] - 2) * 5;
                            mismatch++;
                        }
                        else
                        {
                            mismatch = (groups[maybe[0]] - 1) * 5;
                            mismatch += (groups[maybe[1]] - 1) * 5;
                        }
                        List<string> tails = new List<string>
                    {
                        maybe[0],
                        maybe[1]
                    };
                        tails.Sort((string left, string right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });
                        List<string> results2 = new List<string>
                    {
                        main,
                        main,
                        main,
                        main
                    };
                        results2.AddRange(tails);
                        results.Add(new Dictionary<string, object>
                    {
                        {
                            "mismatch",
                            mismatch
                        },
                        {
                            "main",
                            CardTransfer.CARD_SCORE_MAP[main]
                        },
                        {
                            "sub",
                            Mathf.Max(CardTransfer.CARD_SCORE_MAP[maybe[0]], CardTransfer.CARD_SCORE_MAP[maybe[1]]) * 10 + CardTransfer.CARD_SCORE_MAP[maybe[0]] + CardTransfer.CARD_SCORE_MAP[maybe[1]]
                        },
                        {
                            "cards",
                            results2
                        }
                    });
                    }
                }
            }

            return results;
        }
        /// <summary>
        /// Quads with two kicker pairs. Kicker ranks need at least two copies and must not be
        /// reserve ranks. Each pair costs 5 for every copy left over.
        /// </summary>
        public List<Dictionary<string, object>> _drudgery_DP_AAAA4455(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, object> topScore, List<string> myDeckCards)
        {
            List<Dictionary<string, object>> results = new List<Dictionary<string, object>>();
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            List<string> mains = new List<string>();

            foreach (string cardStr in groups.Keys)
            {
                int occurs = groups[cardStr];
                if (4 == occurs && CardTransfer.CARD_SCORE_MAP[cardStr] > (int)topScore["value"])
                {
                    mains.Add(cardStr);
                }
            }
            foreach (string main in mains)
            {
                List<string> attachables = new List<string>();
                foreach (string cardStr2 in groups.Keys)
                {
                    int occurs2 = groups[cardStr2];
                    if (!(cardStr2 == main) && occurs2 >= 2)
                    {
                        if (currentTableType == TableType.T2V2 && (cardStr2 == "joker" || cardStr2 == "JOKER") && occurs2 == 2)
                        {
                            continue;
                        }
                        if (_isReserveCard(cardStr2, occurs2, myDeckCards))
                        {
                            continue;
                        }
                        attachables.Add(cardStr2);
                    }
                }
                if (attachables.Count >= 2)
                {
                    List<List<string>> maybers = Get2EleFromList(attachables);
                    foreach (List<string> maybe in maybers)
                    {
                        int mismatch = (groups[maybe[0]] - 2) * 5;
                        mismatch += (groups[maybe[1]] - 2) * 5;
                        List<string> tails = new List<string>
                    {
                        maybe[0],
                        maybe[0],
                        maybe[1],
                        maybe[1]
                    };
                        tails.Sort((string left, string right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });
                        List<string> results2 = new List<string>
                    {
                        main,
                        main,
                        main,
                        main
                    };
                        results2.AddRange(tails);
                        results.Add(new Dictionary<string, object>
                    {
                        {
                            "mismatch",
                            mismatch
                        },
                        {
                            "main",
                            CardTransfer.CARD_SCORE_MAP[main]
                        },
                        {
                            "sub",
                            Mathf.Max(CardTransfer.CARD_SCORE_MAP[maybe[0]], CardTransfer.CARD_SCORE_MAP[maybe[1]]) * 10 + CardTransfer.CARD_SCORE_MAP[maybe[0]] + CardTransfer.CARD_SCORE_MAP[maybe[1]]
                        },
                        {
                            "cards",
                            results2
                        }
                    });
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Triple chains of the top's length that start strictly above its value. Each step needs
        /// three or more copies, and the chain takes as many kickers as it has triples, drawn from
        /// all copies of the other ranks.
        /// </summary>
        public List<Dictionary<string, object>> _drudgery_DP_QQQKKK45(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, object> topScore, List<string> myDeckCards)
        {
            List<Dictionary<string, object>> results = new List<Dictionary<string, object>>();

            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            List<List<string>> mains = new List<List<string>>();

            foreach (string cardStr in groups.Keys)
            {
                if (groups[cardStr] >= 3 && CardTransfer.STREAKABLE.Contains(cardStr) && CardTransfer.CARD_SCORE_MAP[cardStr] > (int)topScore["value"])
                {
                    bool isLegal = true;
                    List<string> streakeds = new List<string>();
                    streakeds.Add(cardStr);
                    for (int i = 0; i < (int)topScore["condition"] - 1; i++)
                    {
                        int idx = CardTransfer.STREAKABLE.IndexOf(cardStr) + i + 1;
                        if (idx < CardTransfer.STREAKABLE.Count)
                        {
                            string cardStr2 = CardTransfer.STREAKABLE[idx];
                            if (groups.ContainsKey(cardStr2) && 3 <= groups[cardStr2])
                            {
                                streakeds.Add(cardStr2);
                                continue;
                            }
                        }

                        isLegal = false;
                        break;
                    }

                    if (isLegal)
                    {
                        mains.Add(streakeds);
                    }
                }
            }
            foreach (List<string> main in mains)
            {
                List<string> attachables = new List<string>();
                foreach (KeyValuePair<string, int> group2 in groups)
                {
                    string cardStr2 = group2.Key;
                    int occurs2 = group2.Value;
                    if (!main.Contains(cardStr2))
                    {
                        if (currentTableType == TableType.T2V2 && (cardStr2 == "joker" || cardStr2 == "JOKER") && occurs2 == 2)
                        {
                            continue;
                        }
                        if (_isReserveCard(cardStr2, occurs2, myDeckCards))
                        {
                            continue;
                        }
                        for (int j = 0; j < occurs2; j++)
                        {
                            attachables.Add(cardStr2);
                        }
                    }
                }
                if (attachables.Count >= main.Count)
                {
                    List<string[]> maybers = PermutationAndCombination<string>.GetCombination(attachables.ToArray(), main.Count);
                    foreach (string[] maybe in maybers)
                    {
                        int mismatch = 0;
                        // The cost runs once per chosen card: 5 per copy of its rank left unused,
                        // plus 1 if the rank was chosen twice or 2 if three times. For example,
                        // two 8s taken from three cost (1×5+1)×2 = 12.
                        foreach (string cardStr3 in maybe)
                        {
                            int count = GetEleCountInList(maybe, cardStr3);
                            mismatch += (groups[cardStr3] - count) * 5;
                            if (2 == count)
                            {
                                mismatch++;
                            }
                            else if (3 == count)
                            {
                                mismatch += 2;
                            }
                        }

                        List<string> tmp = new List<string>(maybe);
                        tmp.Sort((string left, string right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });
                        List<string> results2 = new List<string>();
                        foreach (string s in main)
                        {
                            results2.Add(s);
                            results2.Add(s);
                            results2.Add(s);
                        }
                        results2.AddRange(tmp);
                        // sub is the highest kicker score×10 plus the sum of every kicker except
                        // the lowest, because the loop starts after the first sorted card.
                        int maxValue = CardTransfer.CARD_SCORE_MAP[tmp[0]];
                        int sum = 0;
                        for (int i = 1; i < tmp.Count; i++)
                        {
                            sum += CardTransfer.CARD_SCORE_MAP[tmp[i]];
                            if (maxValue < CardTransfer.CARD_SCORE_MAP[tmp[i]])
                            {
                                maxValue = CardTransfer.CARD_SCORE_MAP[tmp[i]];
                            }
                        }

                        results.Add(new Dictionary<string, object>
                    {
                        {
                            "mismatch",
                            mismatch
                        },
                        {
                            "main",
                            CardTransfer.CARD_SCORE_MAP[main[0]]
                        },
                        {
                            "sub",
                            maxValue * 10 + sum
                        },
                        {
                            "cards",
                            results2
                        }
                    });
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Triple chains that take one kicker pair per triple. Kicker ranks need at least two
        /// copies and must not be reserve ranks. Each chosen rank is doubled, and its leftover
        /// copies cost 5 each.
        /// </summary>
        public List<Dictionary<string, object>> _drudgery_DP_QQQKKK6677(BaseDeckPattern topPattern, List<string> topCards, Dictionary<string, object> topScore, List<string> myDeckCards)
        {
            List<Dictionary<string, object>> results = new List<Dictionary<string, object>>();
            Dictionary<string, int> groups = BaseDeckPattern.groupby(myDeckCards);
            List<List<string>> mains = new List<List<string>>();
            foreach (string cardStr in groups.Keys)
            {
                if (groups[cardStr] >= 3 && CardTransfer.STREAKABLE.Contains(cardStr) && CardTransfer.CARD_SCORE_MAP[cardStr] > (int)topScore["value"])
                {
                    bool isLegal = true;
                    List<string> streakeds = new List<string>();
                    streakeds.Add(cardStr);
                    for (int i = 0; i < (int)topScore["condition"] - 1; i++)
                    {
                        int idx = CardTransfer.STREAKABLE.IndexOf(cardStr) + i + 1;
                        if (idx < CardTransfer.STREAKABLE.Count)
                        {
                            string cardStr2 = CardTransfer.STREAKABLE[idx];
                            if (groups.ContainsKey(cardStr2) && 3 <= groups[cardStr2])
                            {
                                streakeds.Add(cardStr2);
                                continue;
                            }
                        }

                        isLegal = false;
                        break;
                    }

                    if (isLegal)
                    {
                        mains.Add(streakeds);
                    }
                }
            }
            foreach (List<string> main in mains)
            {
                List<string> attachables = new List<string>();
                foreach (KeyValuePair<string, int> group2 in groups)
                {
                    string cardStr2 = group2.Key;
                    int occurs2 = group2.Value;
                    if (!main.Contains(cardStr2) && occurs2 >= 2)
                    {
                        if (currentTableType == TableType.T2V2 && (cardStr2 == "joker" || cardStr2 == "JOKER") && occurs2 == 2)
                        {
                            continue;
                        }
                        if (_isReserveCard(cardStr2, occurs2, myDeckCards))
                        {
                            continue;
                        }
                        attachables.Add(cardStr2);
                    }
                }
                if (attachables.Count >= main.Count)
                {
                    List<string[]> maybers = PermutationAndCombination<string>.GetCombination(attachables.ToArray(), main.Count);
                    foreach (string[] maybe in maybers)
                    {
                        int mismatch = 0;
                        foreach (string cardStr3 in maybe)
                        {
                            mismatch += (groups[cardStr3] - 2) * 5;
                        }
                        List<string> tmp = new List<string>(maybe);
                        tmp.AddRange(new List<string>(maybe));
                        tmp.Sort((string left, string right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });
                        List<string> results2 = new List<string>();
                        foreach (string s in main)
                        {
                            results2.Add(s);
                            results2.Add(s);
                            results2.Add(s);
                        }
                        results2.AddRange(tmp);
                        int maxValue = CardTransfer.CARD_SCORE_MAP[tmp[0]];
                        int sum = 0;
                        for (int i = 1; i < tmp.Count; i++)
                        {
                            sum += CardTransfer.CARD_SCORE_MAP[tmp[i]];
                            if (maxValue < CardTransfer.CARD_SCORE_MAP[tmp[i]])
                            {
                                maxValue = CardTransfer.CARD_SCORE_MAP[tmp[i]];
                            }
                        }

                        results.Add(new Dictionary<string, object>
                    {
                        {
                            "mismatch",
                            mismatch
                        },
                        {
                            "main",
                            CardTransfer.CARD_SCORE_MAP[main[0]]
                        },
                        {
                            "sub",
                            maxValue * 10 + sum
                        },
                        {
                            "cards",
                            results2
                        }
                    });
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Counts how many entries equal ele.
        /// </summary>
        private int GetEleCountInList(string[] strList, string ele)
        {
            int count = 0;
            for (int i = 0; i < strList.Length; i++)
            {
                if (ele == strList[i])
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// Every ordered pair of different positions, so n items give n×(n−1) pairs. For example,
        /// [5,5,9] gives six pairs, including (5,5) twice.
        /// </summary>
        private List<List<string>> Get2EleFromList(List<string> strL)
        {
            List<List<string>> results = new List<List<string>>();
            for (int i = 0; i < strL.Count; i++)
            {
                for (int j = 0; j < strL.Count; j++)
                {
                    if (j != i)
                    {
                        results.Add(new List<string>
                    {
                        strL[i],
                        strL[j]
                    });
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Ranks that kicker searches must not use: both jokers when the hand holds both, and any
        /// rank with four or more copies. This keeps attachments from splitting a bomb.
        /// </summary>
        private bool _isReserveCard(string card, int count, List<string> myDeckCards)
        {
            if (myDeckCards.Contains("joker") && myDeckCards.Contains("JOKER"))
            {
                if ("joker" == card || "JOKER" == card)
                {
                    return true;
                }
            }

            if (count >= 4)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 对于cards1[primary, sub]和cards2[primary, sub]，如果mismatch小的更小，如果相等primary小的更小，
        /// 如果还是相等sub小的更小
        /// </summary>
        public static int _promptCmp(Dictionary<string, object> lhr, Dictionary<string, object> rhr)
        {
            if ((int)lhr["mismatch"] != (int)rhr["mismatch"])
            {
                return (int)lhr["mismatch"] - (int)rhr["mismatch"];
            }
            if ((int)lhr["main"] != (int)rhr["main"])
            {
                return (int)lhr["main"] - (int)rhr["main"];
            }
            return (int)lhr["sub"] - (int)rhr["sub"];
        }
        /// <summary>
        /// Kicker score for a shape with attached cards. Triple-with returns the score of the first
        /// rank with at most two copies. Quad-with combines two kicker ranks as max×10 + both, or
        /// uses score×12 for one rank. Planes use max×10 plus all but the first kicker rank found.
        /// Other patterns give 0.
        /// </summary>
        public int _getSubScore(BaseDeckPattern pattern, List<string> cards)
        {
            if (DP_KKKQ == pattern || DP_KKKJJ == pattern)
            {
                Dictionary<string, int> groups = BaseDeckPattern.groupby(cards);
                foreach (string cardStr in groups.Keys)
                {
                    if (groups[cardStr] <= 2)
                    {
                        return CardTransfer.CARD_SCORE_MAP[cardStr];
                    }
                }
            }
            else if (DP_AAAA45 == pattern || DP_AAAA4455 == pattern)
            {
                Dictionary<string, int> groups = BaseDeckPattern.groupby(cards);
                List<string> singles = new List<string>();
                foreach (string cardStr in groups.Keys)
                {
                    if (groups[cardStr] <= 2)
                    {
                        singles.Add(cardStr);
                    }
                }
                if (2 == singles.Count)
                {
                    int v1 = CardTransfer.CARD_SCORE_MAP[singles[0]];
                    int v2 = CardTransfer.CARD_SCORE_MAP[singles[1]];
                    return Mathf.Max(v1, v2) * 10 + v1 + v2;
                }
                else if (1 == singles.Count)
                {
                    return CardTransfer.CARD_SCORE_MAP[singles[0]] * 12;
                }
                else
                {
                    return 9999;
                }
            }
            else if (DP_QQQKKK45 == pattern)
            {
                Dictionary<string, int> groups = BaseDeckPattern.groupby(cards);
                List<string> singles = new List<string>();
                foreach (string cardStr in groups.Keys)
                {
                    if (groups[cardStr] < 3)
                    {
                        singles.Add(cardStr);
                    }
                }
                if (singles.Count > 0)
                {
                    int maxValue = CardTransfer.CARD_SCORE_MAP[singles[0]];
                    int sum = 0;
                    for (int i = 1; i < singles.Count; i++)
                    {
                        sum += CardTransfer.CARD_SCORE_MAP[singles[i]];
                        if (maxValue < CardTransfer.CARD_SCORE_MAP[singles[i]])
                        {
                            maxValue = CardTransfer.CARD_SCORE_MAP[singles[i]];
                        }
                    }

                    return maxValue * 10 + sum;
                }

                return 9999;
            }
            else if (DP_QQQKKK6677 == pattern)
            {
                Dictionary<string, int> groups = BaseDeckPattern.groupby(cards);
                List<string> pairs = new List<string>();
                foreach (string cardStr in groups.Keys)
                {
                    if (2 == groups[cardStr])
                    {
                        pairs.Add(cardStr);
                    }
                }
                if (pairs.Count > 0)
                {
                    int maxValue = CardTransfer.CARD_SCORE_MAP[pairs[0]];
                    int sum = 0;
                    for (int i = 1; i < pairs.Count; i++)
                    {
                        sum += CardTransfer.CARD_SCORE_MAP[pairs[i]];
                        if (maxValue < CardTransfer.CARD_SCORE_MAP[pairs[i]])
                        {
                            maxValue = CardTransfer.CARD_SCORE_MAP[pairs[i]];
                        }
                    }

                    return maxValue * 10 + sum;
                }

                return 9999;
            }
            return 0;
        }
        /// <summary>
        /// Deduplicates by text while keeping the first-seen order and the original card order.
        /// </summary>
        private List<List<string>> _unique2(List<List<string>> prompts)
        {
            List<string> realStrL = new List<string>();
            for (int i = 0; i < prompts.Count; i++)
            {
                realStrL.Add(string.Join("-", prompts[i]));
            }

            List<string> realDedup = new List<string>();
            for (int i = 0; i < realStrL.Count; i++)
            {
                if (!realDedup.Contains(realStrL[i]))
                {
                    realDedup.Add(realStrL[i]);
                }
            }

            List<List<string>> realResults = new List<List<string>>();
            for (int i = 0; i < realDedup.Count; i++)
            {
                realResults.Add(new List<string>(realDedup[i].Split('-')));
            }

            return realResults;
        }
        /// <summary>
        /// Every card of the ranks with fewer than mainLen copies, in ascending score order. For
        /// example, {9:3, 4:2, 7:1} with mainLen 3 gives 4, 4, 7.
        /// </summary>
        private List<string> _getTails(Dictionary<string, int> groups, int mainLen)
        {
            List<string> tails = new List<string>();
            foreach (string cardStr in groups.Keys)
            {
                int occurs = groups[cardStr];
                if (occurs < mainLen)
                {
                    if (occurs > 1)
                    {
                        for (int i1 = 0; i1 < occurs; i1++)
                        {
                            tails.Add(cardStr);
                        }
                    }
                    else
                    {
                        tails.Add(cardStr);
                    }
                }
            }
            tails.Sort((string left, string right) => { return CardTransfer.CARD_SCORE_MAP[left] - CardTransfer.CARD_SCORE_MAP[right]; });

            return tails;
        }
        /// <summary>
        /// Weights kicker i by 100^(count−i), so the first (lowest) kicker weighs most. For
        /// example, powers 2, 2 and 5 give 2×1,000,000 + 2×10,000 + 5×100 = 2,020,500.
        /// </summary>
        private int _getTailsValue(List<string> tails)
        {
            int tailsValue = 0;
            for (int i = 0; i < tails.Count; i++)
            {
                tailsValue += (int)Mathf.Pow(100, tails.Count - i) * _cardpowers[tails[i]];
            }

            return tailsValue;
        }
        /// <summary>
        /// Stores the pattern under its name and returns it, so Init can assign the field in the
        /// same statement.
        /// </summary>
        private BaseDeckPattern registerPattern(BaseDeckPattern patternCls)
        {
            patterns[patternCls.patternName()] = patternCls;
            return patternCls;
        }
        /// <summary>
        /// Looks up a registered pattern by name. An unknown name throws KeyNotFoundException.
        /// </summary>
        public BaseDeckPattern getPatternByName(string name)
        {
            return patterns[name];
        }
        /// <summary>
        /// Sorts cards in place, so the caller's list comes back in score order. When assertMatch
        /// is set and nothing matches, the cards are only logged, and the method still returns
        /// null.
        /// </summary>
        public BaseDeckPattern getPatternByCards(List<string> cards, bool assertMatch = true, TableType tableType = TableType.NORMAL3)
        {
            BaseDeckPattern.sortscore(cards);
            string sortedCardsStr = StringTool.TransStrListToStr(cards) + "|" + tableType.ToString();
            // The cache key includes tableType, so each table type keeps its own answer.
            if (cards2PatternMap.ContainsKey(sortedCardsStr))
            {
                return cards2PatternMap[sortedCardsStr];
            }
            BaseDeckPattern pattern = _cards2Pattern(cards, tableType);
            if (assertMatch && pattern == null)
            {
                QDebug.LogError(StringTool.TransStrListToStr(cards));
            }
            cards2PatternMap[sortedCardsStr] = pattern;
            return pattern;
        }
        /// <summary>
        /// True for all eleven bomb shapes. It does not check whether the current table allows a
        /// given joker set.
        /// </summary>
        public bool isBomb(BaseDeckPattern pattern)
        {
            return DP_AAAA == pattern || DP_joker_JOKER == pattern || DP_AAAAAAAA == pattern ||
                DP_AAAAAAA == pattern || DP_AAAAAA == pattern || DP_AAAAA == pattern ||
                DP_joker_joker_JOKER_JOKER == pattern ||
                DP_joker_JOKER_JOKER == pattern || DP_joker_joker_JOKER == pattern ||
                DP_JOKER_JOKER == pattern || DP_joker_joker == pattern;
        }
        /// <summary>
        /// Without "condition", a higher value wins. With it, both conditions must be equal, so
        /// chains of different lengths never compare as greater. containEqual lets an equal value
        /// count.
        /// </summary>
        public bool isGreaterPatternScore(Dictionary<string, object> smaller, Dictionary<string, object> greater, bool containEqual = false)
        {
            if (!smaller.ContainsKey("condition"))
            {
                return (int)greater["value"] > (int)smaller["value"];
            }
            if ((int)greater["condition"] == (int)smaller["condition"])
            {
                if (containEqual)
                {
                    if ((int)greater["value"] >= (int)smaller["value"])
                    {
                        return true;
                    }
                }
                else if ((int)greater["value"] > (int)smaller["value"])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Sorts each chain set in place (by first card score, then length), turns it into text
        /// with "-" within a chain and "#" between chains, removes duplicates and parses back. The
        /// empty set becomes "" and returns as an empty list.
        /// </summary>
        public List<List<List<string>>> _uniqueShunzi(List<List<List<string>>> exhaustion)
        {
            List<List<List<string>>> results = new List<List<List<string>>>();
            List<string> resultStrL = new List<string>();
            foreach (List<List<string>> result in exhaustion)
            {
                result.Sort((left, right) =>
                {
                    if (left[0] == right[0])
                    {
                        return left.Count - right.Count;
                    }
                    return CardTransfer.CARD_SCORE_MAP[left[0]] - CardTransfer.CARD_SCORE_MAP[right[0]];
                });
                List<string> subResultStrL = new List<string>();
                foreach (List<string> strL in result)
                {
                    subResultStrL.Add(string.Join("-", strL));
                }
                resultStrL.Add(string.Join("#", subResultStrL));
            }

            List<string> uniqueResults = CopyTool.TransStrListToSet(resultStrL);
            List<List<string>> transResults = new List<List<string>>();
            foreach (string uniqueResult in uniqueResults)
            {
                transResults.Add(new List<string>(uniqueResult.Split('#')));
            }

            foreach (List<string> transResult in transResults)
            {
                List<List<string>> tmp = new List<List<string>>();
                foreach (string unique in transResult)
                {
                    if (unique != null && "" != unique)
                    {
                        List<string> item = new List<string>(unique.Split('-'));
                        tmp.Add(item);
                    }
                }
                results.Add(tmp);
            }
            return results;
        }
        
        /// <summary>
        /// Runs the division search without yielding. For each chain combination, it removes the
        /// chains, divides the rest greedily, puts the chains back, merges them, and tries
        /// aggressiveDivision with bombs kept and broken. Divisions are deduplicated by identity
        /// and sorted.
        /// </summary>
        public List<DivisionInAIMgr> exhaustionDivision(List<string> deckCards)
        {
            List<BaseDeckPattern> dpPoll = new List<BaseDeckPattern>
        {
            DP_joker_JOKER,
            DP_AAAA,
            DP_QQQKKK,
            DP_KKK,
            DP_JJQQKK,
            DP_QQQKKK,
            DP_SINGLE
        };
            Dictionary<string, int> groups = BaseDeckPattern.groupby(deckCards);
            List<List<List<string>>> exhaustion = _uniqueShunzi(_streakExhaustion(groups));
            List<DivisionInAIMgr> allDivisions = new List<DivisionInAIMgr>();
            foreach (List<List<string>> streakings in exhaustion)
            {
                List<string> _deckCards = new List<string>(deckCards);
                BaseDeckPattern.sortscore(_deckCards);
                if (streakings != null && streakings.Count != 0)
                {
                    foreach (List<string> streaking in streakings)
                    {
                        foreach (string joint in streaking)
                        {
                            _deckCards.Remove(joint);
                        }
                    }
                }
                Dictionary<string, List<List<string>>> division = elementaryDivision(_deckCards, dpPoll);
                if (streakings != null && streakings.Count != 0)
                {
                    foreach (List<string> streaking in streakings)
                    {
                        if (!division.ContainsKey(DP_34567.patternName()))
                        {
                            division[DP_34567.patternName()] = new List<List<string>>();
                        }
                        division[DP_34567.patternName()].Add(new List<string>(streaking));
                    }
                }

                // Merging runs after the chains are put back, so equal chains can become pair or
                // triple chains.
                _greedyMerge(division);
                List<bool> keepBombsSeq = new List<bool>
            {
                true,
                false
            };
                foreach (bool keepBombs in keepBombsSeq)
                {
                    PatternDickAndRounds patternDickAndRounds = aggressiveDivision(division, keepBombs);
                    Dictionary<string, List<List<string>>> _division = patternDickAndRounds.division;
                    List<List<string>> _round = patternDickAndRounds.rounds;
                    DivisionInAIMgr div = new DivisionInAIMgr(this, _division, deckCards);
                    bool dup = false;
                    foreach (DivisionInAIMgr allDiv in allDivisions)
                    {
                        if (div.identity == allDiv.identity)
                        {
                            dup = true;
                            break;
                        }
                    }
                    if (!dup)
                    {
                        allDivisions.Add(div);
                    }
                }
            }
            allDivisions.Sort(DivisionInAIMgr.comp);
            return allDivisions;
        }
        /// <summary>
        /// For each pattern it builds one list starting with that pattern and appends the others.
        /// The same list object goes into results once per appended pattern, and
        /// _uniqueElementaryDivision later collapses divisions that come out the same.
        /// </summary>
        private List<List<BaseDeckPattern>> GetDPComb(List<BaseDeckPattern> dpL)
        {
            List<List<BaseDeckPattern>> results = new List<List<BaseDeckPattern>>();
            for (int i = 0; i < dpL.Count; ++i)
            {
                List<BaseDeckPattern> result = new List<BaseDeckPattern>
            {
                dpL[i]
            };
                for (int j = 0; j < dpL.Count; ++j)
                {
                    if (i != j)
                    {
                        result.Add(dpL[j]);
                        results.Add(result);
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Coroutine form of the division search. Every division found is sent to callback together
        /// with tipIndex. All the work runs before the single optional yield, which happens only if
        /// the budget is already spent.
        /// </summary>
        public IEnumerator ExhaustionDivision_prompt(List<string> deckCards, AIMgr.ExhaustionDivision_prompt_callback callback, int tipIndex = 0)
        {
            List<List<BaseDeckPattern>> dpPolls = new List<List<BaseDeckPattern>>();
            Dictionary<string, int> groups = BaseDeckPattern.groupby(deckCards);
            List<List<List<string>>> streakingExhaustion = _uniqueShunzi(_streakExhaustion(groups));
            // With many chain combinations or a large hand, only one pattern order is tried to
            // limit the work. Otherwise the triple-chain, triple and pair-chain patterns are tried
            // in several orders, between the bombs and the pairs and singles.
            if (streakingExhaustion.Count > 10 || deckCards.Count > 17)
            {
                List<BaseDeckPattern> allDP = new List<BaseDeckPattern>
            {
                DP_joker_JOKER,
                DP_AAAA,
                DP_QQQKKK,
                DP_KKK,
                DP_JJQQKK,
                DP_QQ,
                DP_SINGLE
            };
                dpPolls.Add(allDP);
            }
            else
            {
                List<BaseDeckPattern> dps2 = new List<BaseDeckPattern>
            {
                DP_QQQKKK,
                DP_KKK,
                DP_JJQQKK
            };
                foreach (List<BaseDeckPattern> result in GetDPComb(dps2))
                {
                    List<BaseDeckPattern> result2 = new List<BaseDeckPattern>
                {
                    DP_joker_JOKER,
                    DP_AAAA
                };
                    result2.AddRange(new List<BaseDeckPattern>(result));
                    result2.AddRange(new List<BaseDeckPattern>
                {
                    DP_QQ,
                    DP_SINGLE
                });
                    dpPolls.Add(result2);
                }
            }
            List<DivisionInAIMgr> allDivisions = new List<DivisionInAIMgr>();
            int entroy = 9999;
            // Each chain combination, including the empty one, gives a separate remainder to
            // divide.
            foreach (List<List<string>> streakingResult in streakingExhaustion)
            {
                List<string> _deckCards = CopyTool.CopyStrList(deckCards);
                _deckCards = BaseDeckPattern.sortscore(_deckCards);
                if (streakingResult != null && streakingResult.Count != 0)
                {
                    foreach (List<string> streaking in streakingResult)
                    {
                        foreach (string joint in streaking)
                        {
                            _deckCards.Remove(joint);
                        }
                    }
                }
                List<Dictionary<string, List<List<string>>>> divisions = new List<Dictionary<string, List<List<string>>>>();
                foreach (List<BaseDeckPattern> dpPoll in dpPolls)
                {
                    Dictionary<string, List<List<string>>> division = elementaryDivision(_deckCards, dpPoll);
                    divisions.Add(division);
                }
                // Different pattern orders often produce the same split, so duplicates are removed
                // before the costly steps that follow.
                divisions = _uniqueElementaryDivision(divisions);
                foreach (Dictionary<string, List<List<string>>> division2 in divisions)
                {
                    if (streakingResult != null && streakingResult.Count != 0)
                    {
                        foreach (List<string> streaking in streakingResult)
                        {
                            if (division2.ContainsKey(DP_34567.patternName()))
                            {
                                division2[DP_34567.patternName()].Add(CopyTool.CopyStrList(streaking));
                            }
                            else
                            {
                                division2[DP_34567.patternName()] = new List<List<string>>
                            {
                                CopyTool.CopyStrList(streaking)
                            };
                            }
                        }
                    }
                    _greedyMerge(division2);
                    List<bool> keepBombsSeq = new List<bool>
                {
                    true,
                    false
                };
                    foreach (bool keepBombs in keepBombsSeq)
                    {
                        PatternDickAndRounds patternDickAndRounds = aggressiveDivision(division2, keepBombs);
                        Dictionary<string, List<List<string>>> _division = patternDickAndRounds.division;
                        List<List<string>> _round = patternDickAndRounds.rounds;
                        DivisionInAIMgr div = new DivisionInAIMgr(this, _division, deckCards);
                        int tmpEntroy = _getEntropy(div);
                        // Keeps a division when it ties or beats the best so far. Divisions kept
                        // earlier with a worse entropy stay in the list, so callers filter with
                        // _getMinEntroy.
                        if (tmpEntroy <= entroy)
                        {
                            entroy = tmpEntroy;
                            bool dup = false;
                            foreach (DivisionInAIMgr allDiv in allDivisions)
                            {
                                if (div.identity == allDiv.identity)
                                {
                                    dup = true;
                                    break;
                                }
                            }
                            if (!dup)
                            {
                                allDivisions.Add(div);
                            }
                        }
                    }
                }
            }
            allDivisions.Sort(DivisionInAIMgr.comp);
            if ((DateTime.Now - lastTimeCheckPoint).TotalMilliseconds > OPERATION_MAX_TIME)
            {
                yield return null;
                lastTimeCheckPoint = DateTime.Now;
            }
            callback(allDivisions, tipIndex);
        }
        /// <summary>
        /// Every ordering of three distinct patterns, so three inputs give six orders.
        /// </summary>
        private List<List<BaseDeckPattern>> GetCombine3to3Bdk(List<BaseDeckPattern> pattenList)
        {
            List<List<BaseDeckPattern>> results = new List<List<BaseDeckPattern>>();
            foreach (BaseDeckPattern ptn1 in pattenList)
            {
                foreach (BaseDeckPattern ptn2 in pattenList)
                {
                    foreach (BaseDeckPattern ptn3 in pattenList)
                    {
                        if (ptn1 != ptn2 && ptn1 != ptn3 && ptn2 != ptn3)
                        {
                            List<BaseDeckPattern> tmp = new List<BaseDeckPattern>
                        {
                            ptn1,
                            ptn2,
                            ptn3
                        };
                            results.Add(tmp);
                        }
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Like ExhaustionDivision_prompt, but the chain combinations come from the caller and
        /// every order of the three middle patterns is tried. It sorts deckCards and appends to
        /// shunzi, so both caller lists are changed.
        /// </summary>
        public IEnumerator ExhaustionDivision_removeShunzi(List<string> deckCards, List<List<List<string>>> shunzi, AIMgr.ExhaustionDivision_prompt_callback callback, int tipIndex = 0)
        {
            deckCards.Sort();
            List<List<BaseDeckPattern>> dpPolls = new List<List<BaseDeckPattern>>();
            List<BaseDeckPattern> dps = new List<BaseDeckPattern>
        {
            DP_QQQKKK,
            DP_KKK,
            DP_JJQQKK
        };
            foreach (List<BaseDeckPattern> result in GetCombine3to3Bdk(dps))
            {
                List<BaseDeckPattern> dpPoll = new List<BaseDeckPattern>
            {
                DP_joker_JOKER,
                DP_AAAA
            };
                dpPoll.AddRange(new List<BaseDeckPattern>(result));
                dpPoll.AddRange(new List<BaseDeckPattern>
            {
                DP_QQ,
                DP_SINGLE
            });
                dpPolls.Add(dpPoll);
            }
            // Adding an empty combination makes sure the case without chains is also tried.
            shunzi.AddRange(new List<List<List<string>>>
        {
            new List<List<string>>()
        });
            List<List<List<string>>> batchQuats = _uniqueShunzi(shunzi);
            List<DivisionInAIMgr> allDivisions = new List<DivisionInAIMgr>();
            int entroy = 9999;
            foreach (List<List<string>> quats in batchQuats)
            {
                List<string> _deckCards = CopyTool.CopyStrList(deckCards);
                BaseDeckPattern.sortscore(_deckCards);
                if (quats != null && quats.Count != 0)
                {
                    foreach (List<string> quat in quats)
                    {
                        foreach (string joint in quat)
                        {
                            _deckCards.Remove(joint);
                        }
                    }
                }
                List<Dictionary<string, List<List<string>>>> divisions = new List<Dictionary<string, List<List<string>>>>();
                foreach (List<BaseDeckPattern> dpPoll in dpPolls)
                {
                    divisions.Add(elementaryDivision(_deckCards, dpPoll));
                }
                divisions = _uniqueElementaryDivision(divisions);
                foreach (Dictionary<string, List<List<string>>> division in divisions)
                {
                    if (quats != null && quats.Count != 0)
                    {
                        foreach (List<string> quat in quats)
                        {
                            if (division.ContainsKey(DP_34567.patternName()))
                            {
                                division[DP_34567.patternName()].Add(CopyTool.CopyStrList(quat));
                            }
                            else
                            {
                                division[DP_34567.patternName()] = new List<List<string>>
                            {
                                quat
                            };
                            }
                        }
                    }
                    _greedyMerge(division);
                    List<bool> keepBombsSeq = new List<bool>
                {
                    true,
                    false
                };
                    foreach (bool keepBombs in keepBombsSeq)
                    {
                        PatternDickAndRounds patternDickAndRounds = aggressiveDivision(division, keepBombs);
                        Dictionary<string, List<List<string>>> _division = patternDickAndRounds.division;
                        List<List<string>> _round = patternDickAndRounds.rounds;
                        DivisionInAIMgr div = new DivisionInAIMgr(this, _division, deckCards);
                        int tmpEntroy = _getEntropy(div);
                        if (tmpEntroy <= entroy)
                        {
                            entroy = tmpEntroy;
                            bool dup = false;
                            foreach (DivisionInAIMgr allDiv in allDivisions)
                            {
                                if (div.identity == allDiv.identity)
                                {
                                    dup = true;
                                    break;
                                }
                            }
                            if (!dup)
                            {
                                allDivisions.Add(div);
                            }
                        }
                    }
                }
            }
            allDivisions.Sort(DivisionInAIMgr.comp);
            if ((DateTime.Now - lastTimeCheckPoint).TotalMilliseconds > OPERATION_MAX_TIME)
            {
                yield return null;
                lastTimeCheckPoint = DateTime.Now;
            }
            callback(allDivisions, tipIndex);
        }
        /// <summary>
        /// Builds one text key per division: pattern names sorted, each group joined with "-",
        /// groups sorted and joined with "#", then a JSON dump. The first division seen for each
        /// key is kept.
        /// </summary>
        public List<Dictionary<string, List<List<string>>>> _uniqueElementaryDivision(List<Dictionary<string, List<List<string>>>> elementaryList)
        {
            Dictionary<string, Dictionary<string, List<List<string>>>> key2divisionMap = new Dictionary<string, Dictionary<string, List<List<string>>>>();
            foreach (Dictionary<string, List<List<string>>> division in elementaryList)
            {
                Dictionary<string, string> subDiv2 = new Dictionary<string, string>();
                List<string> patterns = new List<string>(division.Keys);
                patterns.Sort();
                foreach (string pattern in patterns)
                {
                    List<string> strL = new List<string>();
                    foreach (List<string> singleSubStrL in division[pattern])
                    {
                        strL.Add(string.Join("-", singleSubStrL));
                    }
                    strL.Sort();
                    subDiv2[pattern] = string.Join("#", strL);
                }
                string divMapStr = StringTool.JsonDumpsStrStrDcit(subDiv2);
                if (!key2divisionMap.ContainsKey(divMapStr))
                {
                    key2divisionMap[divMapStr] = division;
                }
            }
            List<Dictionary<string, List<List<string>>>> dedupList = new List<Dictionary<string, List<List<string>>>>();
            foreach (Dictionary<string, List<List<string>>> nodup in key2divisionMap.Values)
            {
                dedupList.Add(nodup);
            }
            return dedupList;
        }
        /// <summary>
        /// Lists every way to pull chains of five or more out of the grouping, always including the
        /// empty choice. It finds the lowest run of present ranks spanning at least five, tries
        /// every window of it, and repeats on what each window leaves.
        /// </summary>
        public List<List<List<string>>> _streakExhaustion(Dictionary<string, int> groups)
        {
            List<bool> cards2Check = new List<bool>();
            for (int i = 0; i < CardTransfer.STREAKABLE.Count; i++)
            {
                cards2Check.Add(groups.ContainsKey(CardTransfer.STREAKABLE[i]));
            }
            int lastTrueIdx = -1;
            int finalTrueIdx = -1;
            for (int i2 = 0; i2 < cards2Check.Count; i2++)
            {
                if (cards2Check[i2])
                {
                    if (-1 == lastTrueIdx)
                    {
                        lastTrueIdx = i2;
                    }
                    finalTrueIdx = i2;
                    continue;
                }
                if (-1 != lastTrueIdx && -1 != finalTrueIdx && finalTrueIdx - lastTrueIdx >= 4)
                {
                    break;
                }
                lastTrueIdx = (finalTrueIdx = -1);
            }
            // The empty combination is always first, so "no chains" is a candidate even when
            // chains exist.
            List<List<List<string>>> results = new List<List<List<string>>>
        {
            new List<List<string>>()
        };
            if (-1 == lastTrueIdx || -1 == finalTrueIdx || finalTrueIdx - lastTrueIdx < 4)
            {
                return results;
            }
            List<List<string>> outStreaks = new List<List<string>>();
            // For example, single 3 through 8 form a run of six, giving windows 3-7, 4-8 and 3-8.
            // Each leaves no run behind, so the result is [], [3-7], [4-8], [3-8].
            int iLowerBound = 5;
            for (int i2 = iLowerBound; i2 < finalTrueIdx - lastTrueIdx + 1 + 1; i2++)
            {
                for (int j = 0; j < finalTrueIdx - lastTrueIdx + 1 - i2 + 1; j++)
                {
                    int start = lastTrueIdx + j;
                    int end = lastTrueIdx + j + i2;
                    List<string> strL = new List<string>();
                    for (int k = start; k < end; k++)
                    {
                        strL.Add(CardTransfer.STREAKABLE[k]);
                    }
                    outStreaks.Add(strL);
                }
            }
            foreach (List<string> outStreak in outStreaks)
            {
                // One copy of each window rank is removed on a copy, and ranks that drop to zero
                // are removed. This lets a second copy of a rank still feed another chain in the
                // recursive call.
                Dictionary<string, int> dupGroup = new Dictionary<string, int>(groups);
                foreach (string cardStr in outStreak)
                {
                    dupGroup[cardStr] -= 1;
                    if (dupGroup[cardStr] == 0)
                    {
                        dupGroup.Remove(cardStr);
                    }
                }

                foreach (List<List<string>> streakingResult in _streakExhaustion(dupGroup))
                {
                    streakingResult.Add(outStreak);
                    results.Add(streakingResult);
                }
            }
            return results;
        }
        /// <summary>
        /// Each pattern in turn claims its greedy matches from what earlier patterns left. The
        /// order therefore decides the result, and the caller's list is not changed. Chains are
        /// merged at the end.
        /// </summary>
        public Dictionary<string, List<List<string>>> elementaryDivision(List<string> _deckCards, List<BaseDeckPattern> patternSeq = null)
        {
            if (patternSeq == null)
            {
                patternSeq = defaultPatternSeq;
            }
            List<string> deckCards = new List<string>(_deckCards);
            Dictionary<string, int> groups = BaseDeckPattern.groupby(deckCards);
            Dictionary<string, List<List<string>>> result = new Dictionary<string, List<List<string>>>();
            foreach (BaseDeckPattern pattern in patternSeq)
            {
                // groups is passed in and updated below as cards are claimed, so each pattern sees
                // only the remaining counts.
                List<List<string>> lst = pattern.greedyMatch(deckCards, groups);
                if (lst == null || lst.Count == 0)
                {
                    continue;
                }
                result[pattern.patternName()] = lst;
                foreach (List<string> cardStrL in lst)
                {
                    foreach (string cardStr in cardStrL)
                    {
                        deckCards.Remove(cardStr);
                        groups[cardStr] -= 1;
                        if (groups[cardStr] == 0)
                        {
                            groups.Remove(cardStr);
                        }
                    }
                }
            }
            _greedyMerge(result);
            return result;
        }
        /// <summary>
        /// Removes only the first list whose joined text equals strL.
        /// </summary>
        private void RemoveStrLFromStrLL(List<List<string>> strLL, List<string> strL)
        {
            string target = string.Join("-", strL);
            int position = -1;
            for (int i = 0; i < strLL.Count; i++)
            {
                string tmp = string.Join("-", strLL[i]);
                if (target == tmp)
                {
                    position = i;
                    break;
                }
            }
            if (-1 != position)
            {
                strLL.RemoveAt(position);
            }
        }
        /// <summary>
        /// Works on a copy and turns loose cards into fewer rounds: singles that overlap a chain
        /// become a pair chain, triple chains take kickers, triples take one single or pair, and
        /// quads take two kickers only when keepBombs is false. It returns the new division and its
        /// groups in one list.
        /// </summary>
        public PatternDickAndRounds aggressiveDivision(Dictionary<string, List<List<string>>> _division, bool keepBombs = false)
        {
            // The copy matters because kickers are appended to the group lists, and callers run
            // this twice on the same division.
            Dictionary<string, List<List<string>>> division = CopyDivision(_division);
            List<List<string>> singleList = new List<List<string>>();
            List<List<string>> pairList = new List<List<string>>();
            List<List<string>> shunzi = new List<List<string>>();

            if (division.ContainsKey(DP_SINGLE.patternName()))
            {
                singleList = division[DP_SINGLE.patternName()];
            }
            if (division.ContainsKey(DP_QQ.patternName()))
            {
                pairList = division[DP_QQ.patternName()];
            }
            if (division.ContainsKey(DP_34567.patternName()))
            {
                shunzi = division[DP_34567.patternName()];
            }

            if (division.ContainsKey(DP_34567.patternName()))
            {
                List<List<int>> chains = _checkPotentialChain(singleList);

                for (int i = 0; i < chains.Count; i++)
                {
                    for (int straightLength = 0; straightLength < shunzi.Count; straightLength++)
                    {
                        List<string> straightUp = shunzi[shunzi.Count - straightLength - 1];
                        List<string> chain = HumanReadableCardHelper.readableList(chains[chains.Count - i - 1]);
                        List<string> intList = StrListIntersection(CopyTool.TransStrListToSet(straightUp), chain);
                        // Accepted when the overlap is not empty and at most two chain cards lie
                        // outside it. For example, a 3-to-7 chain sharing 5, 6 and 7 with the
                        // singles sends 3 and 4 back to the singles and turns 5, 6, 7 into a pair
                        // chain.
                        if (intList.Count != 0 && straightUp.Count - intList.Count <= 2 && straightUp.Count - intList.Count <= 2)
                        {
                            List<List<string>> newSingleL = new List<List<string>>();
                            foreach (string seq in straightUp)
                            {
                                if (!intList.Contains(seq))
                                {
                                    newSingleL.Add(new List<string> { seq });
                                }
                            }

                            singleList.AddRange(newSingleL);
                            foreach (string i2 in intList)
                            {
                                RemoveStrLFromStrLL(singleList, new List<string> { i2 });
                            }

                            RemoveStrLFromStrLL(shunzi, straightUp);

                            // Doubling the overlap list in place makes a pair of each overlapping
                            // rank.
                            intList.AddRange(intList);
                            if (division.ContainsKey(DP_JJQQKK.patternName()))
                            {
                                division[DP_JJQQKK.patternName()].Add(intList);
                                // Only the inner loop is left, so each run found among the singles
                                // can change at most one chain.
                                break;
                            }

                            division[DP_JJQQKK.patternName()] = new List<List<string>> { intList };
                            break;
                        }
                    }
                }
            }

            // Each triple chain needs one kicker per triple. Singles are used if enough are left,
            // otherwise pairs. If neither suffices, the remaining triple chains stay without
            // kickers. For example, 333444 with singles 9 and J becomes 333444 9 J.
            if (division.ContainsKey(DP_QQQKKK.patternName()))
            {
                List<List<string>> tripleNormal = division[DP_QQQKKK.patternName()];
                while (tripleNormal.Count != 0 && tripleNormal != null)
                {
                    List<string> target = tripleNormal[0];
                    int blowUp = target.Count / 3;
                    if (singleList.Count >= blowUp)
                    {
                        for (int j = 0; j < blowUp; j++)
                        {
                            target.AddRange(singleList[j]);
                        }
                        if (division.ContainsKey(DP_QQQKKK45.patternName()))
                        {
                            division[DP_QQQKKK45.patternName()].Add(target);
                        }
                        else
                        {
                            division[DP_QQQKKK45.patternName()] = new List<List<string>> { target };
                        }

                        tripleNormal.RemoveAt(0);
                        List<List<string>> newSingleL2 = new List<List<string>>();
                        for (int k = blowUp; k < singleList.Count; k++)
                        {
                            newSingleL2.Add(singleList[k]);
                        }
                        singleList = newSingleL2;
                        continue;
                    }
                    if (pairList.Count < blowUp)
                    {
                        break;
                    }

                    for (int l = 0; l < blowUp; l++)
                    {
                        target.AddRange(pairList[l]);
                    }
                    if (division.ContainsKey(DP_QQQKKK6677.patternName()))
                    {
                        division[DP_QQQKKK6677.patternName()].Add(target);
                    }
                    else
                    {
                        division[DP_QQQKKK6677.patternName()] = new List<List<string>> { target };
                    }

                    tripleNormal.RemoveAt(0);
                    List<List<string>> newPairL = new List<List<string>>();
                    for (int m = blowUp; m < pairList.Count; m++)
                    {
                        newPairL.Add(pairList[m]);
                    }
                    pairList = newPairL;
                }
            }

            // When both singles and pairs remain, a single is used if there are no more singles
            // than pairs, otherwise a pair. For example, one single and two pairs give a single.
            // With neither left, the triples stay bare.
            if (division.ContainsKey(DP_KKK.patternName()))
            {
                List<List<string>> tripleNormal2 = division[DP_KKK.patternName()];
                while (tripleNormal2.Count != 0 && tripleNormal2 != null)
                {
                    List<string> target2 = tripleNormal2[0];
                    if (singleList.Count != 0 && singleList != null && pairList.Count != 0 && pairList != null)
                    {
                        if (singleList.Count <= pairList.Count)
                        {
                            target2.AddRange(singleList[0]);
                            if (division.ContainsKey(DP_KKKQ.patternName()))
                            {
                                division[DP_KKKQ.patternName()].Add(target2);
                            }
                            else
                            {
                                division[DP_KKKQ.patternName()] = new List<List<string>> { target2 };
                            }

                            tripleNormal2.RemoveAt(0);
                            List<List<string>> newSL = new List<List<string>>();
                            for (int j = 1; j < singleList.Count; j++)
                            {
                                newSL.Add(singleList[j]);
                            }
                            singleList = newSL;
                        }
                        else
                        {
                            target2.AddRange(pairList[0]);
                            if (division.ContainsKey(DP_KKKJJ.patternName()))
                            {
                                division[DP_KKKJJ.patternName()].Add(target2);
                            }
                            else
                            {
                                division[DP_KKKJJ.patternName()] = new List<List<string>> { target2 };
                            }

                            tripleNormal2.RemoveAt(0);
                            List<List<string>> newPL = new List<List<string>>();
                            for (int k = 1; k < pairList.Count; k++)
                            {
                                newPL.Add(pairList[k]);
                            }
                            pairList = newPL;
                        }
                    }
                    else if (singleList != null && singleList.Count != 0)
                    {
                        target2.AddRange(singleList[0]);
                        if (division.ContainsKey(DP_KKKQ.patternName()))
                        {
                            division[DP_KKKQ.patternName()].Add(target2);
                        }
                        else
                        {
                            division[DP_KKKQ.patternName()] = new List<List<string>> { target2 };
                        }

                        tripleNormal2.RemoveAt(0);
                        List<List<string>> newSL2 = new List<List<string>>();
                        for (int l = 1; l < singleList.Count; l++)
                        {
                            newSL2.Add(singleList[l]);
                        }
                        singleList = newSL2;
                    }
                    else
                    {
                        if (pairList == null || pairList.Count == 0)
                        {
                            break;
                        }

                        target2.AddRange(pairList[0]);
                        if (division.ContainsKey(DP_KKKJJ.patternName()))
                        {
                            division[DP_KKKJJ.patternName()].Add(target2);
                        }
                        else
                        {
                            division[DP_KKKJJ.patternName()] = new List<List<string>> { target2 };
                        }

                        tripleNormal2.RemoveAt(0);
                        List<List<string>> newPL2 = new List<List<string>>();
                        for (int m = 1; m < pairList.Count; m++)
                        {
                            newPL2.Add(pairList[m]);
                        }
                        pairList = newPL2;
                    }
                }
            }

            // Quads stay whole when keepBombs is true. Otherwise each quad takes two singles, or
            // two pairs when fewer than two singles remain, and stops when neither is possible.
            if (!keepBombs && division.ContainsKey(DP_AAAA.patternName()))
            {
                List<List<string>> aaaa = division[DP_AAAA.patternName()];
                while (aaaa.Count != 0 && aaaa != null)
                {
                    List<string> target3 = aaaa[0];
                    if (singleList.Count >= 2)
                    {
                        target3.AddRange(singleList[0]);
                        target3.AddRange(singleList[1]);
                        if (division.ContainsKey(DP_AAAA45.patternName()))
                        {
                            division[DP_AAAA45.patternName()].Add(target3);
                        }
                        else
                        {
                            division[DP_AAAA45.patternName()] = new List<List<string>> { target3 };
                        }

                        aaaa.RemoveAt(0);
                        List<List<string>> newSL3 = new List<List<string>>();
                        for (int i = 2; i < singleList.Count; i++)
                        {
                            newSL3.Add(singleList[i]);
                        }
                        singleList = newSL3;
                    }
                    else
                    {
                        if (pairList.Count < 2)
                        {
                            break;
                        }

                        target3.AddRange(pairList[0]);
                        target3.AddRange(pairList[1]);
                        if (division.ContainsKey(DP_AAAA4455.patternName()))
                        {
                            division[DP_AAAA4455.patternName()].Add(target3);
                        }
                        else
                        {
                            division[DP_AAAA4455.patternName()] = new List<List<string>> { target3 };
                        }

                        aaaa.RemoveAt(0);
                        List<List<string>> newPL3 = new List<List<string>>();
                        for (int j = 2; j < pairList.Count; j++)
                        {
                            newPL3.Add(pairList[j]);
                        }
                        pairList = newPL3;
                    }
                }
            }

            // Writes the reduced lists back, since the local variables were replaced by new lists
            // along the way. Empty patterns are then removed and every group is flattened into
            // rounds.
            division[DP_SINGLE.patternName()] = singleList;
            division[DP_QQ.patternName()] = pairList;
            division[DP_34567.patternName()] = shunzi;
            division = _clearEmptyPattern(division);
            List<List<string>> rounds = new List<List<string>>();
            foreach (string key in division.Keys)
            {
                rounds.AddRange(division[key]);
            }

            return new PatternDickAndRounds(division, rounds);
        }
        /// <summary>
        /// Items of sL1 that also appear in sL2, in the order of sL1 and with the repeats of sL1
        /// kept.
        /// </summary>
        private List<string> StrListIntersection(List<string> sL1, List<string> sL2)
        {
            List<string> results = new List<string>();
            foreach (string s in sL1)
            {
                if (sL2.Contains(s))
                {
                    results.Add(s);
                }
            }

            return results;
        }
        /// <summary>
        /// Copies two levels deep, so appending cards to a copied group leaves the original
        /// division unchanged.
        /// </summary>
        private Dictionary<string, List<List<string>>> CopyDivision(Dictionary<string, List<List<string>>> division)
        {
            Dictionary<string, List<List<string>>> divisionCopy = new Dictionary<string, List<List<string>>>();
            foreach (string patternStr in division.Keys)
            {
                divisionCopy[patternStr] = new List<List<string>>();
                foreach (List<string> cardL in division[patternStr])
                {
                    divisionCopy[patternStr].Add(new List<string>(cardL));
                }
            }

            return divisionCopy;
        }
        /// <summary>
        /// 对于3-A的单牌合并成顺子找所有可能性
        /// </summary>
        public List<List<int>> _checkPotentialChain(List<List<string>> singleList)
        {
            List<string> readableSingleList = new List<string>();
            foreach (List<string> strL in singleList)
            {
                foreach (string str in strL)
                {
                    readableSingleList.Add(str);
                }
            }

            Dictionary<string, int> SINGLE_ORDER = new Dictionary<string, int>
        {
            {
                "3",
                2
            },
            {
                "4",
                3
            },
            {
                "5",
                4
            },
            {
                "6",
                5
            },
            {
                "7",
                6
            },
            {
                "8",
                7
            },
            {
                "9",
                8
            },
            {
                "10",
                9
            },
            {
                "J",
                10
            },
            {
                "Q",
                11
            },
            {
                "K",
                12
            },
            {
                "A",
                13
            }
        };
            List<int> intList = new List<int>();
            foreach (string readableSingle in readableSingleList)
            {
                if (SINGLE_ORDER.ContainsKey(readableSingle))
                {
                    intList.Add(SINGLE_ORDER[readableSingle]);
                }
            }

            List<List<int>> results = new List<List<int>>();
            List<int> intList2 = new List<int>(intList);
            foreach (int i in intList)
            {
                List<int> result = new List<int>();
                int offset = 1;
                bool proceed = true;
                result.Add(i);
                while (proceed)
                {
                    if (intList2.Contains(i + offset))
                    {
                        result.Add(i + offset);
                        intList2.Remove(i + offset);
                        offset++;
                        continue;
                    }

                    if (result.Count >= 3)
                    {
                        results.Add(result);
                    }

                    proceed = false;
                }
            }

            return results;
        }
        /// <summary>
        /// Searches for v from startIndex onward.
        /// </summary>
        private bool InIntList(List<int> intList, int v, int startIndex)
        {
            for (int i = startIndex; i < intList.Count; i++)
            {
                if (v == intList[i])
                {
                    return true;
                }

            }

            return false;
        }
        /// <summary>
        /// Returns a new dictionary without patterns whose list is null or empty. The group lists
        /// themselves are shared, not copied.
        /// </summary>
        private Dictionary<string, List<List<string>>> _clearEmptyPattern(Dictionary<string, List<List<string>>> division)
        {
            Dictionary<string, List<List<string>>> result = new Dictionary<string, List<List<string>>>();
            foreach (KeyValuePair<string, List<List<string>>> kp in division)
            {
                string pattern = kp.Key;
                List<List<string>> IlsStrLL = kp.Value;
                if (IlsStrLL != null && IlsStrLL.Count != 0)
                {
                    result[pattern] = IlsStrLL;
                }
            }

            return result;
        }
        /// <summary>
        /// First pass: when there are two or more chains, two chains of equal length with the same
        /// first card merge into a pair chain. Second pass: when both kinds exist, a pair chain
        /// twice as long as a chain with the same first card merges into a triple chain. Unmatched
        /// groups stay under their original kind.
        /// </summary>
        public void _greedyMerge(Dictionary<string, List<List<string>>> division)
        {
            if (!division.ContainsKey(DP_34567.patternName()))
            {
                return;
            }
            List<List<string>> plane = division[DP_34567.patternName()];
            // Sorting by length places chains of the same length next to each other, though the
            // matching still scans the whole list.
            plane.Sort((left, right) => { return left.Count - right.Count; });
            List<List<string>> thinPlane = new List<List<string>>();

            if (plane.Count >= 2)
            {
                division.Remove(DP_34567.patternName());
                while (plane.Count != 0)
                {
                    bool plug = false;
                    for (int i = 1; i < plane.Count; i++)
                    {
                        if (plane[0].Count == plane[i].Count && plane[0][0] == plane[i][0])
                        {
                            List<string> I1sstr = plane[i];
                            plane.RemoveAt(i);
                            I1sstr.AddRange(plane[0]);
                            plane.RemoveAt(0);
                            BaseDeckPattern.sortscore(I1sstr);
                            thinPlane.Add(I1sstr);
                            plug = true;
                            break;
                        }
                    }

                    if (!plug)
                    {
                        List<string> leftionPlane = plane[0];
                        plane.RemoveAt(0);
                        if (division.ContainsKey(DP_34567.patternName()))
                        {
                            division[DP_34567.patternName()].Add(leftionPlane);
                            continue;
                        }


                        division[DP_34567.patternName()] = new List<List<string>> { leftionPlane };
                    }
                }
            }
            if (null != thinPlane && thinPlane.Count != 0)
            {
                if (division.ContainsKey(DP_JJQQKK.patternName()))
                {
                    division[DP_JJQQKK.patternName()].AddRange(thinPlane);
                }
                else
                {
                    division[DP_JJQQKK.patternName()] = new List<List<string>>(thinPlane);
                }
            }
            if (!division.ContainsKey(DP_34567.patternName()) || !division.ContainsKey(DP_JJQQKK.patternName()))
            {
                return;
            }
            thinPlane = new List<List<string>>();
            plane = division[DP_34567.patternName()];
            plane.Sort((left, right) => { return left.Count - right.Count; });
            division.Remove(DP_34567.patternName());
            List<List<string>> thinPlane2 = division[DP_JJQQKK.patternName()];
            thinPlane2.Sort((left, right) => { return left.Count - right.Count; });
            division.Remove(DP_JJQQKK.patternName());
            while (thinPlane2.Count != 0)
            {
                bool plug2 = false;
                for (int j = 0; j < plane.Count; j++)
                {
                    // For example, 3344556677 (ten cards) with the chain 34567 (five cards)
                    // becomes a triple chain of 3 through 7.
                    if (2 * plane[j].Count == thinPlane2[0].Count && thinPlane2[0][0] == plane[j][0])
                    {
                        List<string> I1sstr = thinPlane2[0];
                        thinPlane2.RemoveAt(0);
                        List<string> I1sStr2 = plane[j];
                        plane.RemoveAt(j);
                        I1sstr.AddRange(I1sStr2);
                        BaseDeckPattern.sortscore(I1sstr);
                        thinPlane.Add(I1sstr);
                        plug2 = true;
                        break;
                    }
                }

                if (!plug2)
                {
                    List<string> leftThinPlane = thinPlane2[0];
                    thinPlane2.RemoveAt(0);
                    if (division.ContainsKey(DP_JJQQKK.patternName()))
                    {
                        division[DP_JJQQKK.patternName()].Add(leftThinPlane);
                        continue;
                    }


                    division[DP_JJQQKK.patternName()] = new List<List<string>> { leftThinPlane };
                }
            }
            if (null != plane && plane.Count != 0)
            {
                division[DP_34567.patternName()] = plane;
            }
            if (null != thinPlane && thinPlane.Count != 0)
            {
                if (division.ContainsKey(DP_QQQKKK.patternName()))
                {
                    division[DP_QQQKKK.patternName()].AddRange(thinPlane);
                }
                else
                {
                    division[DP_QQQKKK.patternName()] = new List<List<string>>(thinPlane);
                }
            }
        }
        /// <summary>
        /// Returns the first registered pattern whose preciseMatch accepts the cards, or null.
        /// Under NORMAL4 the two joker-pair bombs are skipped and the search continues. Under T2V2,
        /// DP_QQ is skipped for a joker pair so a joker bomb pattern is found instead.
        /// </summary>
        public BaseDeckPattern _cards2Pattern(List<string> cards, TableType tableType = TableType.NORMAL3)
        {
            Dictionary<string, int> groups = BaseDeckPattern.groupby(cards);
            foreach (KeyValuePair<string, BaseDeckPattern> kp in patterns)
            {
                BaseDeckPattern pattern = kp.Value;
                if (pattern.preciseMatch(cards, groups))
                {
                    if (tableType == TableType.NORMAL4)
                    {
                        if (pattern == DP_joker_joker || pattern == DP_JOKER_JOKER)
                        {
                            continue;
                        }
                    }
                    if (tableType == TableType.T2V2)
                    {
                        if (pattern == DP_QQ && (DP_joker_joker.preciseMatch(cards, groups) || DP_JOKER_JOKER.preciseMatch(cards, groups)))
                        {
                            continue;
                        }
                    }
                    return pattern;
                }
            }

            return null;
        }
    }
}
