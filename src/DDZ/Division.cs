using System.Collections.Generic;
using System.Text;

namespace DDZ
{
    /// <summary>
    /// One split of a hand into patterns. patterns maps a pattern name to {"payloads": list of
    /// [pattern, cards]}; roundsCount is the number of plays the split needs and bombsCount how
    /// many of them are bombs, so roundsCount - 2 * bombsCount is the split's entropy.
    /// </summary>
    public class Division
    {
        public Dictionary<string, Dictionary<string, object>> patterns = new Dictionary<string, Dictionary<string, object>>();
        public int roundsCount;
        public int bombsCount;
        public string identity;

        /// <summary>
        /// Lower entropy first, then fewer rounds.
        /// </summary>
        public static int comp(Division a, Division b)
        {
            int entropyA = a.roundsCount - 2 * a.bombsCount;
            int entropyB = b.roundsCount - 2 * b.bombsCount;
            if (entropyA != entropyB)
            {
                return entropyA - entropyB;
            }
            return a.roundsCount - b.roundsCount;
        }

        /// <summary>
        /// getPattern gives the pattern registered under a name, isBomb says whether it is a bomb.
        /// </summary>
        protected Division(Dictionary<string, List<List<string>>> division, System.Func<string, BaseDeckPattern> getPattern, System.Func<BaseDeckPattern, bool> isBomb)
        {
            List<string> names = new List<string>(division.Keys);
            names.Sort(string.CompareOrdinal);
            StringBuilder sb = new StringBuilder();
            foreach (string name in names)
            {
                BaseDeckPattern pattern = getPattern(name);
                List<object> payloads = new List<object>();
                List<string> groups = new List<string>();
                foreach (List<string> cards in division[name])
                {
                    payloads.Add(new List<object> { pattern, cards });
                    roundsCount++;
                    if (isBomb(pattern))
                    {
                        bombsCount++;
                    }
                    groups.Add(string.Join(",", BaseDeckPattern.sortscore(new List<string>(cards))));
                }
                if (payloads.Count == 0)
                {
                    continue;
                }
                patterns[name] = new Dictionary<string, object> { { "payloads", payloads } };
                groups.Sort(string.CompareOrdinal);
                sb.Append(name).Append(':').Append(string.Join("|", groups)).Append(';');
            }
            identity = sb.ToString();
        }
    }

    /// <summary>
    /// A split made by AIMgr, with AIMgr's registered patterns.
    /// </summary>
    public class DivisionInAIMgr : Division
    {
        public List<string> deckCards;

        public DivisionInAIMgr(AIMgr mgr, Dictionary<string, List<List<string>>> division, List<string> deckCards)
            : base(division, mgr.getPatternByName, mgr.isBomb)
        {
            this.deckCards = deckCards;
        }

        public static int comp(DivisionInAIMgr a, DivisionInAIMgr b)
        {
            return Division.comp(a, b);
        }
    }
}
