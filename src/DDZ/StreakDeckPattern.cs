/*
 * Recognises, scores, splits out and answers runs of consecutive ranks. The three subclasses at
 * the end fix only the stack size and the minimum length. preciseMatch checks that a grouped hand
 * is exactly one run, and greedyMatch carves runs out of a hand, longest first. allFollowableLaizi
 * lists every higher run of the same length the hand can make, topping up gaps with wild cards.
 * Rank order always comes from CardTransfer.STREAKABLE, so a rank missing from that list can never
 * join a run.
 */
using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// A run of consecutive ranks from 3 to A, each rank stackCount times and at least minLength
    /// ranks long: straights, runs of pairs and runs of triples. The score's condition is the run
    /// length and its value the score of the lowest rank, as DeckPattern_QQQKKK45 scores.
    /// </summary>
    public class DeckPatternStreak : DeckPatternBasic
    {
        /// <summary>
        /// Copies of each rank a run needs: 1, 2 or 3 in the subclasses below.
        /// </summary>
        public int stackCount;
        /// <summary>
        /// Fewest ranks a run may span. preciseMatch and greedyMatch reject shorter runs, while
        /// allFollowableLaizi takes its length from the play being followed instead.
        /// </summary>
        public int minLength;

        public DeckPatternStreak(int stackCount, int minLength)
        {
            this.stackCount = stackCount;
            this.minLength = minLength;
        }

        public override Dictionary<string, object> patternScore(List<string> cards)
        {
            // cards must not be empty, since sorted[0] is read. sortscore gets a new list, so the
            // caller's list is left as it was.
            List<string> sorted = sortscore(new List<string>(cards));
            Dictionary<string, object> resultDict = new Dictionary<string, object>();
            // Integer division gives the number of ranks: six cards of pairs give 3, and seven
            // cards of a straight give 7.
            resultDict.Add("condition", cards.Count / stackCount);
            resultDict.Add("value", CardTransfer.CARD_SCORE_MAP[sorted[0]]);
            return resultDict;
        }

        public override bool preciseMatch(List<string> deckCards, Dictionary<string, int> deckGroups)
        {
            // A hand with fewer distinct ranks than minLength fails at once, for example a 4-rank
            // straight when minLength is 5.
            if (deckGroups.Count < minLength)
            {
                return false;
            }
            List<int> idx = new List<int>();
            foreach (KeyValuePair<string, int> kvp in deckGroups)
            {
                // Every rank must appear exactly stackCount times, so 33 444 fails as a run of
                // pairs. Any rank outside STREAKABLE fails the whole hand.
                if (kvp.Value != stackCount || !CardTransfer.STREAKABLE.Contains(kvp.Key))
                {
                    return false;
                }
                idx.Add(CardTransfer.STREAKABLE.IndexOf(kvp.Key));
            }
            idx.Sort();
            // Dictionary keys are distinct, so the indices are distinct too, and they are
            // consecutive exactly when the span equals count minus one. Indices 4, 5, 6 give 6 - 4
            // = 2 = 3 - 1, while 4, 5, 7 give 3 and fail.
            return idx[idx.Count - 1] - idx[0] == idx.Count - 1;
        }

        /// <summary>
        /// Takes the longest run the hand holds, then the longest of what is left, while a run of
        /// minLength remains.
        /// </summary>
        public override List<List<string>> greedyMatch(List<string> deckCards, Dictionary<string, int> deckGroups)
        {
            // The counts are copied so that subtracting taken runs leaves the caller's dictionary
            // unchanged.
            Dictionary<string, int> groups = new Dictionary<string, int>(deckGroups);
            List<List<string>> result = new List<List<string>>();
            while (true)
            {
                int bestStart = -1, bestLen = 0, start = 0;
                // i runs one step past the end. That extra step counts as a missing rank, which
                // closes a run that reaches the last STREAKABLE rank.
                for (int i = 0; i <= CardTransfer.STREAKABLE.Count; i++)
                {
                    int count;
                    bool has = i < CardTransfer.STREAKABLE.Count && groups.TryGetValue(CardTransfer.STREAKABLE[i], out count) && count >= stackCount;
                    if (has)
                    {
                        continue;
                    }
                    // The strict > keeps the earliest run when two runs are equally long.
                    if (i - start > bestLen)
                    {
                        bestStart = start;
                        bestLen = i - start;
                    }
                    start = i + 1;
                }
                // Each pass removes cards from the counts, so runs eventually fall below minLength
                // and the loop returns.
                if (bestLen < minLength)
                {
                    return result;
                }
                List<string> run = new List<string>();
                for (int i = bestStart; i < bestStart + bestLen; i++)
                {
                    string card = CardTransfer.STREAKABLE[i];
                    for (int k = 0; k < stackCount; k++)
                    {
                        run.Add(card);
                    }
                    // Only stackCount copies are removed, so any extra copies of a rank stay
                    // available to a later run. For example, three 5s in a pairs streak leave one
                    // 5 behind.
                    groups[card] -= stackCount;
                }
                result.Add(run);
            }
        }

        public override List<List<string>> allFollowable(List<string> patternCards, List<string> deckCards)
        {
            // With no wild ranks the pool is empty, so only runs the hand fully holds are
            // returned.
            return allFollowableLaizi(patternCards, deckCards, new List<string>());
        }

        /// <summary>
        /// Every run of the same length starting above the last play's lowest rank. Missing cards
        /// are filled with the wild cards (named by laiziCardsAfterGroup) when there are enough.
        /// </summary>
        public override List<List<string>> allFollowableLaizi(List<string> patternCards, List<string> deckCards, List<string> laiziCardsAfterGroup)
        {
            List<List<string>> result = new List<List<string>>();
            Dictionary<string, int> deckGroups = groupby(deckCards);
            // Every copy held of each wild rank goes into the pool.
            List<string> laiziPool = new List<string>();
            foreach (string laizi in laiziCardsAfterGroup)
            {
                int count;
                if (deckGroups.TryGetValue(laizi, out count))
                {
                    for (int i = 0; i < count; i++)
                    {
                        laiziPool.Add(laizi);
                    }
                }
            }
            int length = patternCards.Count / stackCount;
            // Candidates begin one rank above the followed play's lowest rank in STREAKABLE order.
            // The loop bound keeps the whole run inside the list.
            int topStart = CardTransfer.STREAKABLE.IndexOf(sortscore(new List<string>(patternCards))[0]);
            for (int start = topStart + 1; start + length <= CardTransfer.STREAKABLE.Count; start++)
            {
                List<string> run = new List<string>();
                int missing = 0;
                for (int i = start; i < start + length; i++)
                {
                    string card = CardTransfer.STREAKABLE[i];
                    int count;
                    // A held wild rank is never counted as its own rank, and at most stackCount
                    // natural copies of a rank are taken.
                    int natural = laiziCardsAfterGroup.Contains(card) || !deckGroups.TryGetValue(card, out count) ? 0 : System.Math.Min(count, stackCount);
                    for (int k = 0; k < natural; k++)
                    {
                        run.Add(card);
                    }
                    missing += stackCount - natural;
                }
                // Every candidate draws from the start of the same pool, so pooled cards are never
                // spent across candidates, and wild cards go at the end of the run. Example: pairs
                // following 33 44 55, with 66 7 88 and one wild in hand. Runs 4-6 and 5-7 lack
                // more than one card, and run 6-7-8 lacks one, so it returns 66 7 88 plus the
                // wild.
                if (missing <= laiziPool.Count)
                {
                    run.AddRange(laiziPool.GetRange(0, missing));
                    result.Add(run);
                }
            }
            return result;
        }
    }

    //顺子
    public class DeckPattern_34567 : DeckPatternStreak
    {
        public DeckPattern_34567() : base(1, 5)
        {
        }

        public override string patternName()
        {
            return "34567";
        }
    }

    //连对
    public class DeckPattern_JJQQKK : DeckPatternStreak
    {
        public DeckPattern_JJQQKK() : base(2, 3)
        {
        }

        public override string patternName()
        {
            return "JJQQKK";
        }
    }

    //飞机
    public class DeckPattern_QQQKKK : DeckPatternStreak
    {
        public DeckPattern_QQQKKK() : base(3, 2)
        {
        }

        public override string patternName()
        {
            return "QQQKKK";
        }
    }
}
