/*
 * Solves a two-player card endgame by exhaustive minimax. The max side plays from maxcards and the
 * min side plays from mincards. max_search and min_search call each other in turn. Each side lists
 * its legal plays against the last play (outcards), removes each play from its hand, and stops at
 * once when a hand empties or a winning line is found. Results are memoised in two static LRU
 * caches keyed by a hash of both hands and the last play. When the max side cannot win,
 * ChoiseFailedPath still picks a play to report. The caches, count and forceStop are static and
 * shared by every search.
 */
using System;
using System.Collections.Generic;

namespace DDZ.EndGame
{
    [Serializable]
    public class MinMaxNode
    {
        /// <summary>
        /// On a min node, value 0 likewise means the min side wins.
        /// </summary>
        public int value;       // 1 win / 0 lose
        public int nodeType;    // -1 no choice, 0 for max, 1 for min
        public float winrate;
        public int win;
        public int total;
        /// <summary>
        /// The play made at this node, where an empty list is a pass; lastcards is the play it
        /// answered.
        /// </summary>
        public List<int> cards;
        public List<int> lastcards;
        public List<MinMaxNode> children;
        public override string ToString()
        {
            if (cards.Count > 0)
            {
                return string.Format("Node v:{0} t:{1} r:{2} w/t:{3}/{4} out:[{5}]", value, nodeType, winrate, win, total, string.Join(",", cards));
            }
            return string.Format("Node v:{0} t:{1} r:{2} w/t:{3}/{4} out:{5}", value, nodeType, winrate, win, total, "Pass");
        }

        public string ToJson()
        {
            return string.Format("{{\"v\":{0},\"t\":{1},\"r\":{2:F2},\"w\":{3}," +
                                 "\"a\":{4},\"c\":[{5}],\"o\":[{6}],\"ch\":[{7}]}}",
                                 value, nodeType, winrate, win,
                                 total, string.Join(",", cards), string.Join(",", lastcards),
                                 string.Join(",", children.ConvertAll(x => x.ToJson())));
        }
    }

    public class MinMaxEngine
    {
        /// <summary>
        /// Holds up to 65536 nodes per side. The caches persist between searches until entries are
        /// evicted.
        /// </summary>
        public static LRUCache<long, MinMaxNode> lruCacheOfMax = new LRUCache<long, MinMaxNode>(65536);
        public static LRUCache<long, MinMaxNode> lruCacheOfMin = new LRUCache<long, MinMaxNode>(65536);

        public static bool isDebug = false;
        /// <summary>
        /// Incremented only when a side empties its hand, never on a cache hit.
        /// </summary>
        public static long count = 0L;

        /// <summary>
        /// Set from outside the search. The next max_search entry clears it and throws, which
        /// unwinds the whole recursion, so the caller must catch the exception.
        /// </summary>
        public static bool forceStop = false;

        public static List<int> getRestCards(List<int> handcards, List<int> outcards)
        {
            return EndGameCardHelper.Remove(handcards, outcards);
        }

        public static MinMaxNode max_search(List<int> maxcards, List<int> mincards, List<int> outcards, int depth = 0)
        {
            if(forceStop)
            {
                forceStop = false;
                throw new AggregateException("Force Stop.");
            }

            // min_search builds its key with the same argument order, but the two caches stay
            // separate because the side to move differs.
            var hashcode = EndGameCardHelper.CombineHashCodes(maxcards, mincards, outcards);
            lruCacheOfMax.TryGet(hashcode, out var value);
            if (value != null)
            {
                return value;
            }

            var children = new List<MinMaxNode>();
            var emptyOuts = new List<int>();
            int win = 0, total = 0;
            // Passing true when outcards is empty marks a free lead.
            foreach (var possible in EndGameCardHelper.GetPossibleOutCards(maxcards, outcards, outcards.Count == 0))
            {
                var rest = getRestCards(maxcards, possible);
                // Emptying the hand is an immediate win, counted as win 1 of total 1.
                if (rest.Count.Equals(0))
                {
                    value = new MinMaxNode
                    {
                        value = 1,
                        nodeType = -1,
                        cards = possible,
                        lastcards = outcards,
                        win = 1,
                        total = 1,
                        winrate = 1f,
                        children = children
                    };
                    lruCacheOfMax.Set(hashcode, value);
                    count += 1;
                    return value;
                }
                // The possible play becomes the last play that the opponent must answer.
                var result = min_search(rest, mincards, possible, depth + 1);
                children.Add(result);
                win += result.win;
                total += result.total;
                // The first winning play cuts off the loop, so win and total cover only the plays
                // examined so far. For example, a losing child with 1 win out of 3 followed by a
                // winning child with 2 of 2 gives 3/5, a winrate of 0.6.
                if (result.value.Equals(1))
                {
                    value = new MinMaxNode
                    {
                        value = 1,
                        nodeType = 0,
                        cards = possible,
                        lastcards = outcards,
                        win = win,
                        total = total,
                        winrate = total == 0 ? 0 : 1f * win / total,
                        children = children
                    };
                    lruCacheOfMax.Set(hashcode, value);
                    return value;
                }
            }
            // Every play loses, so cards starts empty and ChoiseFailedPath then fills it with a
            // chosen play.
            value = new MinMaxNode
            {
                value = 0,
                nodeType = 0,
                cards = emptyOuts,
                lastcards = outcards,
                win = win,
                total = total,
                winrate = total == 0 ? 0 : 1f * win / total,
                children = children
            };
            lruCacheOfMax.Set(hashcode, value);
            ChoiseFailedPath(value);
            // At the root the children are discarded after selection, so only the chosen cards and
            // the counts are returned.
            if (depth == 0)
            {
                value.children = new List<MinMaxNode>();
            }
            return value;
        }

        public static MinMaxNode min_search(List<int> maxcards, List<int> mincards, List<int> outcards, int depth = 0)
        {
            var hashcode = EndGameCardHelper.CombineHashCodes(maxcards, mincards, outcards);
            lruCacheOfMin.TryGet(hashcode, out var value);
            if (value != null)
            {
                return value;
            }

            var children = new List<MinMaxNode>();
            var emptyOuts = new List<int>();
            int win = 0, total = 0;
            foreach (var possible in EndGameCardHelper.GetPossibleOutCards(mincards, outcards, outcards.Count == 0))
            {
                var rest = getRestCards(mincards, possible);
                if (rest.Count.Equals(0))
                {
                    value = new MinMaxNode
                    {
                        value = 0,
                        nodeType = -1,
                        cards = possible,
                        lastcards = outcards,
                        win = 0,
                        total = 1,
                        winrate = 0,
                        children = children
                    };
                    lruCacheOfMin.Set(hashcode, value);
                    count += 1;
                    return value;
                }
                var result = max_search(maxcards, rest, possible, depth + 1);
                // Children are recorded only when min_search itself is the entry call at depth 0.
                if (depth == 0)
                {
                    children.Add(result);
                }
                win += result.win;
                total += result.total;
                // The min side stops at the first reply that leaves the max side losing.
                if (result.value.Equals(0))
                {
                    value = new MinMaxNode
                    {
                        value = 0,
                        nodeType = 1,
                        cards = possible,
                        lastcards = outcards,
                        win = win,
                        total = total,
                        winrate = total == 0 ? 0 : 1f * win / total,
                        children = children
                    }; ;
                    lruCacheOfMin.Set(hashcode, value);
                    return value;
                }
            }
            // No reply beats the max side, so this node counts as a max win.
            value = new MinMaxNode
            {
                value = 1,
                nodeType = 1,
                cards = emptyOuts,
                lastcards = outcards,
                win = win,
                total = total,
                winrate = total == 0 ? 0 : 1f * win / total,
                children = children
            };
            lruCacheOfMin.Set(hashcode, value);
            return value;
        }

        public static void ChoiseFailedPath(MinMaxNode result)
        {
            // Acts only on a losing node that has explored outcomes. Each child's lastcards is the
            // max play that led to it.
            if (result.total != 0 && result.value == 0)
            {
                if (result.children != null && result.children.Count > 0)
                {
                    if (result.children.Count == 1)
                    {
                        result.cards = result.children[0].lastcards;
                    }
                    else
                    {
                        var max_rate = 0f;
                        var max_log = -1.0;
                        MinMaxNode selected = null;

                        var all_fail = true;
                        
                        foreach (var child in result.children)
                        {
                            if (child.win > 0)
                            {
                                all_fail = false;
                                break;
                            }
                        }

                        // Each child is scored by child_log, the log10 of its win count, or of its
                        // total when it has no wins. Its child_rate is win/total.
                        foreach (var child in result.children)
                        {
                            var child_rate = 0f;
                            var child_log = 0.0;
                            if (child.win == 0 && child.total != 0)
                            {
                                child_log = Math.Log10(child.total);
                            }
                            else if (child.win != 0)
                            {
                                child_log = Math.Log10(child.win);
                                child_rate = 1f * child.win / child.total;
                            }
                            // A child whose reply was a pass has its score halved when it has
                            // fewer than 100 outcomes or when no child wins at all.
                            if (child.cards.Count == 0 && (child_log < 2 || all_fail))
                            {
                                child_log *= 0.5; // 最保守打法 过牌 是一种保守的打发
                            }
                            // While the best rate is 0, any child with a positive rate or a higher
                            // log is taken. The first child always replaces the initial -1.
                            bool select = false;
                            if (max_rate == 0)
                            {
                                if (child_rate > 0 || child_log > max_log)
                                {
                                    select = true;
                                }
                            }
                            else if (child_rate > 0f)
                            {
                                // Since log10(2) ≈ 0.301, a child with a positive rate is
                                // preferred once it has about double the count of the best child.
                                if (child_log - max_log > 0.30)
                                {
                                    select = true;
                                }
                                else if (child_rate - max_rate > -1 * (child_log - max_log))
                                {
                                    select = true;
                                }
                            }
                            if (select)
                            {
                                max_rate = child_rate;
                                max_log = child_log;
                                selected = child;
                            }
                        }
                        if (selected == null)
                        {
                            var random = new Random();
                            var selected_index = random.Next(result.children.Count - 1);
                            while(result.children[selected_index].lastcards.Count==0)
                            {
                                selected_index = random.Next(result.children.Count - 1);
                            }
                            selected = result.children[selected_index];
                        }
                        if (selected != null)
                        {
                            result.cards = selected.lastcards;
                        }
                    }
                }
            }
       }

        /// <summary>
        /// Clears only the terminal counter and leaves both caches filled.
        /// </summary>
        public static void  ResetCount()
        {
            count = 0;
        }
    }
}
