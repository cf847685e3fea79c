using System.Collections.Generic;

namespace DDZ
{
    /// <summary>
    /// The deck patterns the wild-card follow AI reads a play with: AIMgr's patterns plus the
    /// wild-card bombs XXXX, XXYY and AAAX. Splits of the remaining hand come from AIMgr.
    /// </summary>
    public class DizhuDeckAnalyzer
    {
        public Dictionary<string, BaseDeckPattern> patterns = new Dictionary<string, BaseDeckPattern>();
        public BaseDeckPattern DP_joker_JOKER;
        public BaseDeckPattern DP_AAAA;
        public BaseDeckPattern DP_XXXX;
        public BaseDeckPattern DP_XXYY;
        public BaseDeckPattern DP_AAAX;
        public BaseDeckPattern DP_34567;
        public BaseDeckPattern DP_QQQKKK;
        public BaseDeckPattern DP_JJQQKK;
        public BaseDeckPattern DP_KKK;
        public BaseDeckPattern DP_QQ;
        public BaseDeckPattern DP_SINGLE;
        public BaseDeckPattern DP_QQQKKK45;
        public BaseDeckPattern DP_QQQKKK6677;
        public BaseDeckPattern DP_KKKQ;
        public BaseDeckPattern DP_KKKJJ;
        public BaseDeckPattern DP_AAAA45;
        public BaseDeckPattern DP_AAAA4455;

        /// <summary>
        /// Registration order is match order: bombs first, so four of a kind reads as AAAA.
        /// </summary>
        public DizhuDeckAnalyzer()
        {
            DP_joker_JOKER = registerPattern(new DeckPattern_joker_JOKER());
            DP_AAAA = registerPattern(new DeckPattern_AAAA());
            DP_XXXX = registerPattern(new DeckPattern_XXXX());
            DP_XXYY = registerPattern(new DeckPattern_XXYY());
            DP_AAAX = registerPattern(new DeckPattern_AAAX());
            DP_34567 = registerPattern(new DeckPattern_34567());
            DP_QQQKKK = registerPattern(new DeckPattern_QQQKKK());
            DP_JJQQKK = registerPattern(new DeckPattern_JJQQKK());
            DP_KKK = registerPattern(new DeckPattern_KKK());
            DP_QQ = registerPattern(new DeckPattern_QQ());
            DP_SINGLE = registerPattern(new DeckPattern_SINGLE());
            DP_QQQKKK45 = registerPattern(new DeckPattern_QQQKKK45());
            DP_QQQKKK6677 = registerPattern(new DeckPattern_QQQKKK6677());
            DP_KKKQ = registerPattern(new DeckPattern_KKKQ());
            DP_KKKJJ = registerPattern(new DeckPattern_KKKJJ());
            DP_AAAA45 = registerPattern(new DeckPattern_AAAA45());
            DP_AAAA4455 = registerPattern(new DeckPattern_AAAA4455());
        }

        private BaseDeckPattern registerPattern(BaseDeckPattern pattern)
        {
            patterns[pattern.patternName()] = pattern;
            return pattern;
        }

        public bool isBomb(BaseDeckPattern pattern)
        {
            return pattern == DP_joker_JOKER || pattern == DP_AAAA || pattern == DP_XXXX || pattern == DP_XXYY || pattern == DP_AAAX;
        }

        /// <summary>
        /// The first registered pattern that matches the cards exactly, or null. Sorts the cards
        /// in place.
        /// </summary>
        public BaseDeckPattern getPatternByCards(List<string> cards, bool assertMatch = true)
        {
            BaseDeckPattern.sortscore(cards);
            Dictionary<string, int> groups = BaseDeckPattern.groupby(cards);
            foreach (BaseDeckPattern pattern in patterns.Values)
            {
                if (pattern.preciseMatch(cards, groups))
                {
                    return pattern;
                }
            }
            if (assertMatch)
            {
                QDebug.LogError(StringTool.TransStrListToStr(cards));
            }
            return null;
        }

        /// <summary>
        /// Every distinct split of the cards, lowest entropy first.
        /// </summary>
        public List<Division> exhaustionDivision_prompt(List<string> deckCards)
        {
            return new List<Division>(MonoSingleton<AIMgr>.Instance.exhaustionDivision(deckCards));
        }
    }
}
