/*
 * Converts cards between raw indices (52 and 53 being the jokers), base ranks (2 up to 14, jokers
 * 20 and 21) and text, and works out a play's OutCardType and key card from base ranks. It also
 * lists the legal plays a hand can make. GetPossibleOutCardsIE reads the previous play to decide
 * which types GetSubCardsIE should produce, then adds a pass, bombs and the rocket. GetSubCardsIE
 * builds compound types from simpler ones through recursion, Remove and Combinations. CanSend
 * checks one play against another using GetCardsType. State is shared through static caches and
 * static list instances, and several methods sort the lists they are given in place.
 */
using System;
using System.Collections.Generic;
using DDZ;
using System.Linq;

namespace DDZ.EndGame
{
    /// <summary>
    /// Every member is static; the class holds no per-instance state.
    /// </summary>
    public class EndGameCardHelper
    {
        /// <summary>
        /// One shared instance stands for "pass" in enumerations and as an empty previous play, so
        /// no consumer may add to it.
        /// </summary>
        public static List<int> EmptyList = new List<int>();
        /// <summary>
        /// Base ranks of the two jokers. GetSubCardsIE yields this same instance for the rocket, so
        /// it must not be modified by consumers.
        /// </summary>
        public static List<int> ROCKET = new List<int>() { 20, 21 };
        /// <summary>
        /// The order the CARD_TYPE_ALL case of GetSubCardsIE walks types in: wing plays and chains
        /// come first, then kicker plays, bombs, triples and pairs, the rocket, and singles last.
        /// </summary>
        public static OutCardType[] OutCardTypesOrder = new OutCardType[]
        {
            OutCardType.CARD_TYPE_FEIJIDAI2,
            OutCardType.CARD_TYPE_FEIJIDAI1,
            OutCardType.CARD_TYPE_SIDAI2DUI,
            OutCardType.CARD_TYPE_SANSHUN,
            OutCardType.CARD_TYPE_SHUANGSHUN,
            OutCardType.CARD_TYPE_SIDAI2DAN,
            OutCardType.CARD_TYPE_DANSHUN,
            OutCardType.CARD_TYPE_SANDAI2,
            OutCardType.CARD_TYPE_SANDAI1,
            OutCardType.CARD_TYPE_ZHADAN,
            OutCardType.CARD_TYPE_SANZHANG,
            OutCardType.CARD_TYPE_DUIZI,
            OutCardType.CARD_TYPE_HUOJIAN,
            OutCardType.CARD_TYPE_DANPAI,
        };

        /// <summary>
        /// Maps a CardInfo to its ServerNum, for converting lists of CardInfo into integer card
        /// lists.
        /// </summary>
        static Converter<CardInfo, int> cardGroupConverter = delegate (CardInfo info) { return info.ServerNum; };
        /// <summary>
        /// Display names for space-separated output. Both the base ranks (13, 14, 20, 21) and the
        /// values 0, 1, 52, 53 are keys, so base ranks and ConvertBaseToNormal output print alike.
        /// Any value without a key prints as its number.
        /// </summary>
        private static Dictionary<int, string> CardNameMap = new Dictionary<int, string>
        {
             {0, "A"},
             {1, "2"},
             {2, "3"},
             {3, "4"},
             {4, "5"},
             {5, "6"},
             {6, "7"},
             {7, "8"},
             {8, "9"},
             {9, "10"},
             {10, "J"},
             {11, "Q"},
             {12, "K"},
             {13, "A"},
             {14, "2"},
                {20, "joker"},
                {21, "JOKER"},
                {52, "joker"},
                {53, "JOKER"}
        };

        /// <summary>
        /// Same names as CardNameMap except the jokers, which become Y and Z. This is the
        /// comma-separated form that ConvertDDTypeToBase reads back.
        /// </summary>
        private static Dictionary<int, string> CardNameMapDD = new Dictionary<int, string>
        {
             {0, "A"},
             {1, "2"},
             {2, "3"},
             {3, "4"},
             {4, "5"},
             {5, "6"},
             {6, "7"},
             {7, "8"},
             {8, "9"},
             {9, "10"},
             {10, "J"},
             {11, "Q"},
             {12, "K"},
             {13, "A"},
             {14, "2"},
                {20, "Y"},
                {21, "Z"},
                {52, "Y"},
                {53, "Z"}
        };

        /// <summary>
        /// Parses comma-separated tokens back to base ranks. "2" is assigned twice and the later
        /// indexer assignment wins, so "2" gives 14. No token maps to 0.
        /// </summary>
        private static Dictionary<string, int> CardNameMapDDReverse = new Dictionary<string, int>
        {
             ["2"] = 1,
             ["3"] = 2,
             ["4"] = 3,
             ["5"] = 4,
             ["6"] = 5,
             ["7"] = 6,
             ["8"] = 7,
             ["9"] = 8,
             ["10"] = 9,
             ["J"] = 10,
             ["Q"] = 11,
             ["K"] = 12,
             ["A"] = 13,
             ["2"] = 14,
                ["Y"] = 20,
                ["Z"] = 21,
        };

        /// <summary>
        /// Maps each raw card to a base rank: 52→20, 53→21, otherwise c%13, with remainders 0 and 1
        /// lifted by 13. Example: 13 gives remainder 0 → 13, 27 gives 1 → 14, 15 gives 2 → 2. Suit
        /// is discarded. The input list is not changed.
        /// </summary>
        public static List<int> ConvertToBase(List<int> cards)
        {
            var basecards = new List<int>();
            cards.ForEach(c =>
            {
                if (c == 52) basecards.Add(20);
                else if (c == 53) basecards.Add(21);
                else
                {
                    // Remainders 2..12 are ranks 3 to K and keep their value. Remainders 0 and 1
                    // become 13 and 14, so these two cards rank above K.
                    int o = c % 13;
                    if (o > 1)
                    {
                        basecards.Add(o);
                    }
                    else
                    {
                        basecards.Add(o + 13);
                    }
                }
            });
            return basecards;
        }

        /// <summary>
        /// Reverses ConvertToBase's rank fold only: 20/21 go back to 52/53 and 13/14 drop to 0/1.
        /// Suit was lost, so the result always lies in 0..12 or 52..53, not the original raw card.
        /// </summary>
        public static List<int> ConvertBaseToNormal(List<int> basecards)
        {
            var cards = new List<int>();
            basecards.ForEach(c =>
            {
                if (c == 20)
                {
                    cards.Add(52);
                }
                else if (c == 21)
                {
                    cards.Add(53);
                }
                else if (c > 12) cards.Add(c - 13);
                else cards.Add(c);
            });
            return cards;
        }

        /// <summary>
        /// Joins the display names with single spaces; an empty list gives an empty string.
        /// </summary>
        public static string ConvertBaseToString(List<int> cards)
        {
            return string.Join(" ", cards.ConvertAll(delegate (int x) { return CardNameMap.ContainsKey(x) ? CardNameMap[x] : x.ToString(); }).ToArray());
        }

        public static string ConvertBaseToDDType(List<int> cards)
        {
            return string.Join(",", cards.ConvertAll(delegate (int x) { return CardNameMapDD.ContainsKey(x) ? CardNameMapDD[x] : x.ToString(); }).ToArray());
        }

        /// <summary>
        /// Null or empty input gives an empty list. Otherwise each comma-separated token is looked
        /// up and unknown tokens become 0. Example: "3,Y" → [2, 20].
        /// </summary>
        public static List<int> ConvertDDTypeToBase(string cardstr)
        {
            if (string.IsNullOrEmpty(cardstr)) return new List<int>();
            return cardstr.Split(',').ToList().ConvertAll(delegate (string x)
            { return CardNameMapDDReverse.ContainsKey(x) ? CardNameMapDDReverse[x] : 0; });
        }

        /// <summary>
        /// Sorts cards in place, so callers see their list reordered. Checks run from fixed sizes
        /// (1–8 cards) to the chain and wing shapes, and the first match returns. keycard is the
        /// rank later compared by CanSend and GetSubCardsIE, and it is 0 when the type is
        /// CARD_TYPE_NULL.
        /// </summary>
        public static OutCardType GetCardsType(List<int> cards, out int keycard)
        {
            cards.Sort();
            if (cards.Count == 0)
            {
                keycard = 0;
                return OutCardType.CARD_TYPE_NULL;
            }   

            if (cards.Count == 1)
            {
                keycard = cards[0];
                return OutCardType.CARD_TYPE_DANPAI;
            }
            if (cards.Count == 2)
            {
                // After sorting, a lower card of 20 or 21 means both cards are joker ranks.
                if (cards[0] == 20 || cards[0] == 21)
                {
                    keycard = cards[0];
                    return OutCardType.CARD_TYPE_HUOJIAN;
                }
                if (cards[0] == cards[1])
                {
                    keycard = cards[0];
                    return OutCardType.CARD_TYPE_DUIZI;
                }
                keycard = 0;
                return OutCardType.CARD_TYPE_NULL;
            }
            // Distinct ranks. Comparing this count to cards.Count tells the pattern: all equal,
            // all different, or a fixed mix.
            var hashcards = new HashSet<int>(cards);
            if (cards.Count == 3 && hashcards.Count == 1)
            {
                keycard = cards[0];
                return OutCardType.CARD_TYPE_SANZHANG;
            }
            if (cards.Count == 4)
            {
                if (hashcards.Count == 1)
                {
                    keycard = cards[0];
                    return OutCardType.CARD_TYPE_ZHADAN;
                }
                if (hashcards.Count == 2)
                {
                    // With two ranks in four cards, counts of 1 or 3 mean a triple plus a single;
                    // counts of 2 and 2 fall through unmatched. Example: [3,5,5,5] has count 1 for
                    // 3, so keycard is cards[1]=5.
                    int count = cards.Count(x => x == cards[0]);
                    if (count == 1 || count == 3)
                    {
                        keycard = (count == 3) ? cards[0] : cards[1];
                        return OutCardType.CARD_TYPE_SANDAI1;
                    }
                }
            }
            if (cards.Count == 5)
            {
                // Five distinct consecutive ranks whose top is not 14 form a straight.
                if (hashcards.Count == 5)
                {
                    if (cards[4] != 14)
                    {
                        bool isShunZi = true;
                        for (int i = 1; i < cards.Count; ++i)
                        {
                            if (cards[i] - cards[i - 1] != 1)
                            {
                                isShunZi = false;
                                break;
                            }
                        }
                        if (isShunZi)
                        {
                            keycard = cards[0];
                            return OutCardType.CARD_TYPE_DANSHUN;
                        }
                    }
                }
                else if (hashcards.Count == 2)
                {
                    // Five cards with two ranks are 3+2 when the first rank appears 2 or 3 times;
                    // 4+1 falls through. Example: [4,4,9,9,9] has count 2, so keycard is
                    // cards[2]=9.
                    int count = cards.Count(x => x == cards[0]);
                    if (count == 2 || count == 3)
                    {
                        keycard = (count == 3) ? cards[0] : cards[2];
                        return OutCardType.CARD_TYPE_SANDAI2;
                    }
                }
            }
            if (cards.Count == 6)
            {
                // Six cards containing any rank four times count as four-with-two, and that rank
                // is the key. Two kickers of one rank also qualify here.
                foreach (int c in hashcards)
                {
                    if (cards.Count(x => x == c) == 4)
                    {
                        keycard = c;
                        return OutCardType.CARD_TYPE_SIDAI2DAN;
                    }
                }
            }
            if (cards.Count == 8)
            {
                // Two ranks in eight cards: whichever rank shows four times is the key, which
                // covers two bombs played together.
                if (hashcards.Count == 2)
                {
                    foreach (int c in hashcards)
                    {
                        if (cards.Count(x => x == c) == 4)
                        {
                            keycard = c;
                            return OutCardType.CARD_TYPE_SIDAI2DUI;
                        }
                    }
                }
                else if (hashcards.Count == 3)
                {
                    // Three ranks in eight cards must split as 4+2+2. keycard starts at cards[0]
                    // and is replaced by the four-times rank.
                    keycard = cards[0];
                    bool isSiDai2Dui = true;
                    foreach (int c in hashcards)
                    {
                        int count = cards.Count(x => x == c);
                        if (count != 4 && count != 2)
                        {
                            isSiDai2Dui = false;
                            break;
                        }
                        if (count == 4)
                        {
                            keycard = c;
                        }
                    }

                    if (isSiDai2Dui)
                    {
                        return OutCardType.CARD_TYPE_SIDAI2DUI;
                    }
                }
            }
            // A general straight. Five cards are excluded here because the 5-card block above
            // already accepted or rejected them, and 14 may not end the run.
            if (cards.Count == hashcards.Count && cards.Count > 4)
            {
                bool isShunZi = true;
                for (int i = 1; i < cards.Count; ++i)
                {
                    if (cards[i] - cards[i - 1] != 1)
                    {
                        isShunZi = false;
                        break;
                    }
                }
                if (isShunZi && cards.Count != 5 && cards[cards.Count - 1] != 14)
                {
                    keycard = cards[0];
                    return OutCardType.CARD_TYPE_DANSHUN;
                }
            }
            // A pair chain needs at least 6 cards, every rank exactly twice, sorted steps of only
            // 0 or 1, at least 3 ranks and no 14. Example: [5,5,6,6,7,7] → keycard 5.
            if (cards.Count == hashcards.Count * 2 && cards.Count > 5)
            {
                bool isShuangShun = true;
                foreach (int c in hashcards)
                {
                    if (cards.Count(x => x == c) != 2)
                    {
                        isShuangShun = false;
                        break;
                    }
                }
                if (isShuangShun)
                {
                    for (int i = 1; i < cards.Count; ++i)
                    {
                        if (cards[i] - cards[i - 1] != 1 && cards[i] - cards[i - 1] != 0)
                        {
                            isShuangShun = false;
                            break;
                        }
                    }
                }
                if (isShuangShun && hashcards.Count >= 3 && cards[cards.Count - 1] != 14)
                {
                    keycard = cards[0];
                    return OutCardType.CARD_TYPE_SHUANGSHUN;
                }
            }
            // By this point the earlier sizes have returned, so two or more consecutive triples
            // with no 14 form a triple chain keyed on its lowest rank.
            if (isFeiji(cards) && cards[cards.Count - 1] != 14)
            {
                keycard = cards[0];
                return OutCardType.CARD_TYPE_SANSHUN;
            }

            List<int> sanzhang = new List<int>();
            // Triples with one single each use 4 cards per triple. Ranks seen exactly three times
            // are gathered in the order the set yields them.
            if (cards.Count % 4 == 0)
            {
                foreach (int c in hashcards)
                {
                    if (cards.Count(x => x == c) == 3)
                    {
                        sanzhang.Add(c);
                    }
                }

                // For n cards there are n/4 kickers and (n - n/4)/3 triples. Example: n=8 →
                // (8-2)/3 = 2 triples needed.
                int shunzilength = (cards.Count - cards.Count / 4) / 3;
                if (sanzhang.Count >= shunzilength)
                {
                    // lianxu counts steps in the current run of neighbouring triple ranks and
                    // resets at a gap; keycard follows the start of that run. Example: sanzhang
                    // [5,6] gives lianxu 1 ≥ 2-1, key 5.
                    int lianxu = 0;
                    keycard = sanzhang[0];
                    for (int i = 1; i < sanzhang.Count; ++i)
                    {
                        if (sanzhang[i] - sanzhang[i - 1] != 1)
                        {
                            lianxu = 0;
                            keycard = sanzhang[i];
                        }
                        else
                        {
                            lianxu++;
                        }
                    }

                    if (lianxu >= shunzilength - 1)
                    {
                        return OutCardType.CARD_TYPE_FEIJIDAI1;
                    }
                }
            }
            // Triples with a pair each use 5 cards per triple. Triples collected here are added to
            // whatever the 4-card block already put in sanzhang.
            if (cards.Count % 5 == 0)
            {
                foreach (int c in hashcards)
                {
                    if (cards.Count(x => x == c) == 3)
                    {
                        sanzhang.Add(c);
                    }
                }

                // counter2 is the number of kicker cards and shunzilength the number of triples.
                // Example: n=10 → counter2 = 4 and (10-4)/3 = 2.
                int counter2 = cards.Count / 5 * 2;
                int shunzilength = (cards.Count - counter2) / 3;
                if (sanzhang.Count >= shunzilength)
                {
                    int lianxu = 0;
                    keycard = sanzhang[0];
                    for (int i = 1; i < sanzhang.Count; ++i)
                    {
                        if (sanzhang[i] - sanzhang[i - 1] != 1)
                        {
                            lianxu = 0;
                            keycard = sanzhang[i];
                        }
                        else
                        {
                            lianxu++;
                        }
                    }

                    // A run that is too short returns CARD_TYPE_NULL straight away instead of
                    // reaching the final fallback.
                    if (lianxu < shunzilength - 1)
                    {
                        return OutCardType.CARD_TYPE_NULL;
                    }

                    // Counts kicker pairs: a rank with 2 copies adds one pair and a rank with 4
                    // copies adds two, and the total must be n/5. Example: [5,5,5,6,6,6,8,8,9,9]
                    // gives 2 = 4/2.
                    int equal2len = 0;

                    foreach (int c in hashcards)
                    {
                        switch (cards.Count(x => x == c))
                        {
                            case 2:
                                ++equal2len;
                                break;
                            case 4:
                                equal2len += 2;
                                break;
                        }
                    }
                    if (equal2len == counter2 / 2)
                    {
                        return OutCardType.CARD_TYPE_FEIJIDAI2;
                    }
                }
            }

            keycard = 0;
            return OutCardType.CARD_TYPE_NULL;

        }

        /// <summary>
        /// True when every rank appears exactly three times and the sorted ranks step by 0 or 1.
        /// This needs cards already sorted, as GetCardsType ensures, and an empty list returns
        /// true.
        /// </summary>
        public static bool isFeiji(List<int> cards)
        {
            foreach (int c in new HashSet<int>(cards))
            {
                int count = cards.Count(x => x == c);
                if (count != 3)
                {
                    return false;
                }
            }
            for (int i = 1; i < cards.Count; ++i)
            {
                if (cards[i] - cards[i - 1] != 1 && cards[i] - cards[i - 1] != 0)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool isBomb()
        {
            return true;
        }
        /// <summary>
        /// Results are cached under a hash of the hand, the previous play and isPass. The cache is
        /// only written if the caller enumerates to the end; a
        /// partial enumeration stores nothing.
        /// </summary>
        public static System.Collections.Generic.IEnumerator<List<int>> GetPossibleOutCardsIEWithCache(List<int> allcards, List<int> upcards, bool isPass = false)
        {
            // The cache key encodes hand, previous play and the pass flag as a third one-element
            // list. This uses CombineHashCodes, so list order matters.
            var hashparams = CombineHashCodes(allcards, upcards, new List<int> { isPass ? 1 : 0 });
            List<int>[] cards;
            lruCacheOfCards.TryGet(hashparams, out cards);
            // On a hit, the same stored list instances are replayed, so consumers share them with
            // later hits and must not change them.
            if (cards != null)
            {
                for (int i = 0; i < cards.Length; ++i)
                {
                    yield return cards[i];
                }
                yield break;
            }
            // On a miss, each play is recorded as it is yielded. The Set after the loop only runs
            // when the caller drains the enumerator.
            var ie = GetPossibleOutCardsIE(allcards, upcards, isPass);
            List<List<int>> cache = new List<List<int>>();
            while (ie.MoveNext())
            {
                cache.Add(ie.Current);
                yield return ie.Current;
            }
            lruCacheOfCards.Set(hashparams, cache.ToArray());
        }
        /// <summary>
        /// Same sequence as GetPossibleOutCardsIE, without the cache.
        /// </summary>
        public static System.Collections.Generic.IEnumerator<List<int>> GetPossibleOutCards(List<int> allcards, List<int> upcards, bool isPass = false)
        {
            return GetPossibleOutCardsIE(allcards, upcards, isPass);
        }
        /// <summary>
        /// Yields candidate plays for a hand. allcards and upcards are used as given (base ranks),
        /// and upcards is sorted in place by GetCardsType unless isPass is set.
        /// </summary>
        public static System.Collections.Generic.IEnumerator<List<int>> GetPossibleOutCardsIE(List<int> allcards, List<int> upcards, bool isPass = false)
        {
            List<int> basecards = allcards;
            List<int> baseupcards = upcards;
            // With isPass, every type in OutCardTypesOrder is offered. They are still filtered
            // against upcards whenever that list is non-empty, since GetSubCardsIE only treats an
            // empty upcards as a lead.
            if (isPass)
            {
                var subs = GetSubCardsIE(basecards, baseupcards, OutCardType.CARD_TYPE_ALL);
                while (subs.MoveNext()) yield return subs.Current;
                yield break;
            }

            int keycard = 0;
            OutCardType outedCardType = GetCardsType(upcards, out keycard);
            // After a rocket, a pass is offered first; the later steps can still add the rocket
            // and a second pass.
            if (outedCardType == OutCardType.CARD_TYPE_HUOJIAN)
            {
                yield return EmptyList;
            }

            // An unrecognised or empty previous play widens the search to every type. With empty
            // upcards, GetSubCardsIE treats this as a lead.
            if (outedCardType == OutCardType.CARD_TYPE_NULL)
            {
                outedCardType = OutCardType.CARD_TYPE_ALL;
            }

            var subsall = GetSubCardsIE(basecards, baseupcards, outedCardType);
            while (subsall.MoveNext()) yield return subsall.Current;

            yield return EmptyList; //因为此时可以选择不出或者出 炸弹和火箭 ，出了炸弹或者火箭，那就可以出牌了，所以要展示不出
            // Against an ordinary play, bombs are produced against EmptyList so any bomb in hand
            // qualifies. Against a bomb or rocket, only bombs above its key appear. After a rocket
            // the key is 20, which no rank up to 14 beats.
            if (outedCardType != OutCardType.CARD_TYPE_ZHADAN && outedCardType != OutCardType.CARD_TYPE_HUOJIAN)
            {
                var subs = GetSubCardsIE(basecards, EmptyList, OutCardType.CARD_TYPE_ZHADAN);
                while (subs.MoveNext()) yield return subs.Current;
            }
            else
            {
                var subs = GetSubCardsIE(basecards, baseupcards, OutCardType.CARD_TYPE_ZHADAN);
                while (subs.MoveNext()) yield return subs.Current;
            }



            {
                // The rocket is offered last in every non-pass case, whenever the hand holds both
                // 20 and 21.
                var subs = GetSubCardsIE(basecards, baseupcards, OutCardType.CARD_TYPE_HUOJIAN);
                while (subs.MoveNext()) yield return subs.Current;
            }


        }
        /// <summary>
        /// Yields plays of one type from allcards. An empty upcards means a lead, where any such
        /// play is allowed; otherwise only plays beating upcards are yielded. upcards[0] is its
        /// lowest card once sorted. Ranks are visited in HashSet order, so output order across
        /// ranks is not defined. Compound types reuse simpler cases recursively.
        /// </summary>
        public static System.Collections.Generic.IEnumerator<List<int>> GetSubCardsIE(List<int> allcards, List<int> upcards, OutCardType outedCardType)
        {
            var hashcards = new HashSet<int>(allcards);
            bool isFirst = false;
            if (upcards.Count == 0)
            {
                isFirst = true;
            }
            switch (outedCardType)
            {
                case OutCardType.CARD_TYPE_NULL:
                    break;
                case OutCardType.CARD_TYPE_DANPAI:
                    foreach (int c in hashcards)
                    {
                        if (!isFirst && c <= upcards[0])
                        {
                            continue;
                        }
                        // GetCardList(c, n) gives n copies of rank c.
                        yield return GetCardList(c, 1);
                    }
                    break;
                case OutCardType.CARD_TYPE_DUIZI:
                    foreach (int c in hashcards)
                    {
                        // Jokers never form a pair, a triple or a chain here.
                        if (c == 20 || c == 21)//王
                        {
                            continue;
                        }
                        if (!isFirst && c <= upcards[0])
                        {
                            continue;
                        }
                        if (allcards.Count(x => c.Equals(x)) < 2)
                        {
                            continue;
                        }
                        yield return GetCardList(c, 2);
                    }
                    break;
                case OutCardType.CARD_TYPE_SANZHANG:
                    // The key is the rank held three times. Following [3,7,7,7], for example, only
                    // triples above 7 qualify, not triples above 3.
                    int outKeyZhang = (isFirst)?0:GetKeyCard(upcards, OutCardType.CARD_TYPE_SANZHANG);
                    foreach (int c in hashcards)
                    {
                        if (c == 20 || c == 21)//王
                        {
                            continue;
                        }
                        if (!isFirst && c <= outKeyZhang)
                        {
                            continue;
                        }
                        if (allcards.Count(x => c.Equals(x)) < 3)
                        {
                            continue;
                        }
                        yield return GetCardList(c, 3);
                    }
                    break;
                case OutCardType.CARD_TYPE_SANDAI1:
                    // Each triple above the previous key is paired with every single rank left in
                    // hand, jokers included. Kickers are found against EmptyList, so their rank is
                    // not compared with the previous play.
                    var subs = GetSubCardsIE(allcards, upcards, OutCardType.CARD_TYPE_SANZHANG);
                    while (subs.MoveNext())
                    {
                        var threecards = subs.Current;
                        var restcard = Remove(allcards, threecards);
                        var subrests = GetSubCardsIE(restcard, EmptyList, OutCardType.CARD_TYPE_DANPAI);
                        while (subrests.MoveNext())
                        {
                            var destcards = subrests.Current;
                            // Skips a kicker of the triple's own rank, which would turn the play
                            // into four of a kind.
                            if (destcards[0].Equals(threecards[0]))
                            {
                                continue;
                            }
                            List<int> subscards = new List<int>(threecards);
                            subscards.AddRange(destcards);
                            yield return subscards;
                        }
                    }
                    break;
                case OutCardType.CARD_TYPE_SANDAI2:
                    subs = GetSubCardsIE(allcards, upcards, OutCardType.CARD_TYPE_SANZHANG);
                    while (subs.MoveNext())
                    {
                        var threecards = subs.Current;
                        var restcard = Remove(allcards, threecards);
                        // Same as three-with-one, but the kicker is any pair rank left after
                        // removing the triple.
                        var subrests = GetSubCardsIE(restcard, EmptyList, OutCardType.CARD_TYPE_DUIZI);
                        while (subrests.MoveNext())
                        {
                            var destcards = subrests.Current;
                            if (destcards[0].Equals(threecards[0]))
                            {
                                continue;
                            }
                            List<int> subscards = new List<int>(threecards);
                            subscards.AddRange(destcards);
                            yield return subscards;
                        }
                    }
                    break;
                case OutCardType.CARD_TYPE_DANSHUN:
                    int minnumberofcards = 5;
                    foreach (int c in hashcards)
                    {
                        int nums = 1;
                        // nums is how many consecutive ranks the hand holds starting at c. It
                        // stops before 14, so 13 can end a straight. Example: ranks 2..8 held and
                        // c=2 gives nums 7.
                        while (hashcards.Contains((c + nums)) && (c + nums) < 14)
                        {
                            ++nums;
                        }
                        if (nums < minnumberofcards)
                        {
                            continue;
                        }
                        // When following a play, a straight of the same length is offered for
                        // every start c above the previous lowest card, cut from the run at c.
                        if (!isFirst && nums >= upcards.Count && c > upcards[0])
                        {
                            // Example: previous [6,7,8,9,10], hand run from c=8 of length 6:
                            // yields [8,9,10,11,12].
                            List<int> temp = new List<int>();
                            for (int i = 0; i < upcards.Count; ++i)
                            {
                                temp.Add(c + i);
                            }
                            yield return temp;
                            continue;
                        }

                        // On a lead, every length from 5 up to nums starting at c is offered. Runs
                        // from different starts overlap, so the same ranks appear in several
                        // offers.
                        if (isFirst)
                        {
                            //开始
                            for (int i = minnumberofcards; i <= nums; ++i)
                            {
                                List<int> temp = new List<int>();
                                for (int j = 0; j < i; ++j)
                                {
                                    temp.Add(c + j);
                                }
                                yield return temp;
                            }
                        }
                    }
                    break;
                case OutCardType.CARD_TYPE_SHUANGSHUN:
                    minnumberofcards = 3;
                    foreach (int c in hashcards)
                    {
                        if (allcards.Count(x => x.Equals(c)) < 2)
                        {
                            continue;
                        }
                        int curlen = 1;
                        // curlen counts pair ranks in a row from c, each needing at least two
                        // copies.
                        while (allcards.Count(x => x.Equals((c + curlen))) >= 2 && (c + curlen) < 14)
                        {
                            ++curlen;
                        }
                        if (curlen < minnumberofcards)
                        {
                            continue;
                        }
                        // This offers the first upcards.Count/2 pairs starting at c. Like single
                        // straights, the pair run stops before 14.
                        if (!isFirst && curlen * 2 >= upcards.Count && c > upcards[0])
                        {
                            List<int> temp = new List<int>();
                            for (int i = 0; i < upcards.Count / 2; ++i)
                            {
                                temp.Add(c + i);
                                temp.Add(c + i);
                            }
                            yield return temp;
                            continue;
                        }

                        // On a lead, chains of 3 up to curlen pairs starting at c are offered.
                        if (isFirst)
                        {
                            //开始
                            for (int i = minnumberofcards; i <= curlen; ++i)
                            {
                                List<int> temp = new List<int>();
                                for (int j = 0; j < i; ++j)
                                {
                                    temp.Add(c + j);
                                    temp.Add(c + j);
                                }
                                yield return temp;
                            }
                        }
                    }
                    break;
                case OutCardType.CARD_TYPE_SANSHUN:
                    minnumberofcards = 2;
                    // outKeySan is the lowest rank held three times in the previous play.
                    // outSanLen is how many triples it had: wing plays count 4 or 5 cards per
                    // triple, a plain chain 3.
                    int outKeySan = (isFirst)?0:GetKeyCard(upcards, OutCardType.CARD_TYPE_SANSHUN);
                    int outSanKey;
                    OutCardType outSanType = (isFirst)?OutCardType.CARD_TYPE_NULL:GetCardsType(upcards, out outSanKey);
                    // Example: previous [5,5,5,6,6,6,9,10] is CARD_TYPE_FEIJIDAI1, so outSanLen =
                    // 8/4 = 2 and outKeySan = 5.
                    int outSanLen = (outSanType == OutCardType.CARD_TYPE_FEIJIDAI1) ? upcards.Count / 4 : (outSanType == OutCardType.CARD_TYPE_FEIJIDAI2) ? upcards.Count / 5 : upcards.Count / 3;
                    foreach (int c in hashcards)
                    {
                        if (allcards.Count(x => x.Equals(c)) < 3)
                        {
                            continue;
                        }
                        int curlen = 1;
                        while (allcards.Count(x => x.Equals((c + curlen))) >= 3 && (c + curlen) < 14)
                        {
                            ++curlen;
                        }
                        if (curlen < minnumberofcards)
                        {
                            continue;
                        }
                        // When following, the answer has exactly outSanLen triples starting at c,
                        // taken from a run at least that long.
                        if (!isFirst && curlen >= outSanLen && c > outKeySan)
                        {
                            List<int> temp = new List<int>();
                            for (int i = 0; i < outSanLen; ++i)
                            {
                                temp.Add(c + i);
                                temp.Add(c + i);
                                temp.Add(c + i);
                            }
                            yield return temp;
                            continue;
                        }

                        // On a lead, chains of 2 up to curlen triples starting at c are offered.
                        if (isFirst)
                        {
                            //开始
                            for (int i = minnumberofcards; i <= curlen; ++i)
                            {
                                List<int> temp = new List<int>();
                                for (int j = 0; j < i; ++j)
                                {
                                    temp.Add(c + j);
                                    temp.Add(c + j);
                                    temp.Add(c + j);
                                }
                                yield return temp;
                            }
                        }
                    }
                    break;
                case OutCardType.CARD_TYPE_FEIJIDAI1:
                    // Each triple chain gets as many single kickers as it has triples, chosen from
                    // the rest of the hand.
                    subs = GetSubCardsIE(allcards, upcards, OutCardType.CARD_TYPE_SANSHUN);
                    while (subs.MoveNext())
                    {
                        var sancards = subs.Current;
                        int hasshunzilength = sancards.Count / 3;
                        var restcards = Remove(allcards, sancards);
                        var sancardsset = new HashSet<int>(sancards);
                        // Combinations keeps values strictly increasing, so each kicker set holds
                        // distinct values. Repeated values in restcards make the same set appear
                        // more than once.
                        var subscombs = Combinations(restcards, hasshunzilength);
                        var subscombsIE = subscombs.GetEnumerator();
                        while (subscombsIE.MoveNext())
                        {
                            var comb = subscombsIE.Current;
                            var incomb = false;
                            foreach (var e in comb)
                            {
                                // Rejects kicker sets that touch a rank of the chain, since that
                                // card would extend a triple.
                                if (sancardsset.Contains(e))
                                {
                                    incomb = true;
                                    break;
                                }
                            }
                            if (incomb)
                            {
                                continue;
                            }
                            var list = comb.ToList();
                            list.Sort();
                            List<int> sasads = new List<int>(sancards);
                            sasads.AddRange(list);
                            yield return sasads;
                        }
                    }
                    break;
                case OutCardType.CARD_TYPE_FEIJIDAI2:
                    subs = GetSubCardsIE(allcards, upcards, OutCardType.CARD_TYPE_SANSHUN);
                    while (subs.MoveNext())
                    {
                        var sancards = subs.Current;
                        int hasshunzilength = sancards.Count / 3;
                        var restcards = Remove(allcards, sancards);
                        // Kicker pairs come from the distinct pair ranks left after removing the
                        // chain; each chosen rank is doubled.
                        var dancardcount = GetSubCardsIE(restcards, EmptyList, OutCardType.CARD_TYPE_DUIZI);
                        var dancards = new List<int>();
                        while (dancardcount.MoveNext())
                        {
                            var r = dancardcount.Current;
                            dancards.Add(r[0]);
                        }
                        var subscombs = Combinations(dancards, hasshunzilength);
                        var subscombsIE = subscombs.GetEnumerator();
                        while (subscombsIE.MoveNext())
                        {
                            var comb = subscombsIE.Current;
                            var list = comb.ToList();
                            list.AddRange(comb);
                            list.Sort();
                            List<int> sasads = new List<int>(sancards);
                            sasads.AddRange(list);
                            yield return sasads;
                        }
                    }
                    break;
                case OutCardType.CARD_TYPE_SIDAI2DAN:
                    // Each bomb above the previous key gets either two distinct kicker ranks from
                    // the distinct remaining ranks, or one remaining rank taken twice.
                    subs = GetSubCardsIE(allcards, upcards, OutCardType.CARD_TYPE_ZHADAN);
                    while (subs.MoveNext())
                    {
                        var bomb = subs.Current;
                        var rest = Remove(allcards, bomb);
                        var restlist = new HashSet<int>(rest).ToList();
                        var subscombs = Combinations(restlist, 2);
                        var subscombsIE = subscombs.GetEnumerator();
                        while (subscombsIE.MoveNext())
                        {
                            var comb = subscombsIE.Current;
                            List<int> sasads = new List<int>(bomb);
                            sasads.AddRange(comb.ToList());
                            yield return sasads;
                        }
                        foreach (int sg in restlist)
                        {
                            if (rest.Count(x => x == sg) < 2)
                            {
                                continue;
                            }
                            List<int> sasads = new List<int>(bomb);
                            sasads.Add(sg);
                            sasads.Add(sg);
                            yield return sasads;
                        }
                    }
                    break;
                case OutCardType.CARD_TYPE_SIDAI2DUI:
                    subs = GetSubCardsIE(allcards, upcards, OutCardType.CARD_TYPE_ZHADAN);
                    // excep collects bomb ranks already used as the main bomb. A second bomb used
                    // as the "two pairs" is skipped if already in excep, so each pair of bombs is
                    // offered once. Example: bombs 5 and 9 give 5+9 only.
                    HashSet<int> excep = new HashSet<int>();
                    while (subs.MoveNext())
                    {
                        var bomb = subs.Current;
                        excep.Add(bomb[0]);
                        var rest = Remove(allcards, bomb);
                        // A rank with four copies left in rest also counts as a pair rank here.
                        var restdans = GetSubCardsIE(rest, EmptyList, OutCardType.CARD_TYPE_DUIZI);
                        var restdanslist = new List<int>();
                        while (restdans.MoveNext())
                        {
                            var r = restdans.Current;
                            restdanslist.Add(r[0]);
                        }
                        var subscombs = Combinations(restdanslist, 2);
                        var subscombsIE = subscombs.GetEnumerator();
                        while (subscombsIE.MoveNext())
                        {
                            var comb = subscombsIE.Current;
                            var list = comb.ToList();
                            list.AddRange(comb);
                            list.Sort();
                            List<int> sasads = new List<int>(bomb);
                            sasads.AddRange(list);
                            yield return sasads;
                        }
                        // A second bomb stands in for the two kicker pairs.
                        var restbombs = GetSubCardsIE(rest, EmptyList, OutCardType.CARD_TYPE_ZHADAN);
                        while (restbombs.MoveNext())
                        {
                            var r = restbombs.Current;
                            if (excep.Contains(r[0]))
                            {
                                continue;
                            }
                            List<int> sasads = new List<int>(bomb);
                            sasads.AddRange(r);
                            yield return sasads;
                        }
                    }
                    break;
                case OutCardType.CARD_TYPE_ZHADAN:
                    // Only bombs with a rank above the previous play's four-times rank qualify. A
                    // rocket's key falls back to its first card, 20.
                    int outKeyBomb = (isFirst)?0:GetKeyCard(upcards, OutCardType.CARD_TYPE_ZHADAN);
                    foreach (int c in hashcards)
                    {
                        if (!isFirst && c <= outKeyBomb)
                        {
                            continue;
                        }
                        if (allcards.Count(x => c.Equals(x)) < 4)
                        {
                            continue;
                        }
                        yield return GetCardList(c, 4);
                    }
                    break;

                case OutCardType.CARD_TYPE_HUOJIAN:

                    // The shared ROCKET instance is yielded, not a copy.
                    if (allcards.Contains(20) && allcards.Contains(21))
                    {
                        yield return ROCKET;
                    }
                    break;
                case OutCardType.CARD_TYPE_ALL:
                    // Each type is tried against the same upcards, in the order of
                    // OutCardTypesOrder.
                    foreach (var i in OutCardTypesOrder)
                    {
                        var ie = GetSubCardsIE(allcards, upcards, i);
                        while (ie.MoveNext()) yield return ie.Current;
                    }
                    break;

            }

        }


        /// <summary>
        /// Yields length-element selections whose values rise strictly, built one element at a time
        /// by appending any larger value. The recursion ends only at length 1, so callers pass 1 or
        /// more; a length above the number of distinct values yields nothing. Example: [3,4,5] with
        /// length 2 → [3,4],[3,5],[4,5].
        /// </summary>
        public static System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<T>> Combinations<T>(
                System.Collections.Generic.IEnumerable<T> list, int length) where T : System.IComparable
        {
            if (length == 1) return list.Select(t => new T[] { t });
            return Combinations(list, length - 1)
            .SelectMany(t => list.Where(o => o.CompareTo(t.Last()) > 0),
                (t1, t2) => t1.Concat(new T[] { t2 }));
        }
        /// <summary>
        /// Both lists are sorted in place through GetCardsType.
        /// </summary>
        public static bool CanSend(List<int> outCards, List<int> lastOutCards)
        {
            if (lastOutCards.Count > 0)
            {
                List<int> now = outCards;
                List<int> before = lastOutCards;
                int keynow = 0;
                int keybefore = 0;
                var typenow = GetCardsType(now, out keynow);
                var typebefore = GetCardsType(before, out keybefore);

                // Different types: an empty play (pass) is accepted, a rocket beats anything, and
                // a bomb beats anything except a rocket. Any other mix is refused at the final
                // return.
                if (typenow != typebefore)
                {
                    if (now.Count == 0)
                    {
                        //不出
                        return true;
                    }
                    if (typenow == OutCardType.CARD_TYPE_HUOJIAN)
                    {
                        return true;
                    }

                    if (typebefore != OutCardType.CARD_TYPE_HUOJIAN && typenow == OutCardType.CARD_TYPE_ZHADAN)
                    {
                        return true;
                    }

                }
                else
                {
                    // Same type: equal card counts and a higher key are both required. Example:
                    // previous [5,5,5,9] key 5; [7,7,7,3] sorts to [3,7,7,7] with key 7, so it can
                    // be sent.
                    return outCards.Count == lastOutCards.Count && keynow > keybefore;
                }


                //不同类型只有在火箭或者炸弹的时候才会压他
                //在相同类型的前提下比较keycard的大小
            }
            else
            {
                // On a lead, any recognised type may be played; an empty or invalid play is
                // refused.
                List<int> now = outCards;
                int keynow = 0;
                var typenow = GetCardsType(now, out keynow);
                if (typenow != OutCardType.CARD_TYPE_NULL)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Multiset difference on a copy: each element of except removes one matching occurrence,
        /// and elements not present are ignored. Example: [5,5,5,7] minus [5,5,5] → [7]. src is not
        /// changed.
        /// </summary>
        public static List<T> Remove<T>(List<T> src, List<T> except)
        {
            var dst = new List<T>(src);
            foreach (var e in except)
            {
                if (dst.Contains(e))
                {
                    dst.Remove(e);
                }
            }
            return dst;
        }

        /// <summary>
        /// 获取关键牌，用于比牌。
        /// </summary>
        public static int GetKeyCard(List<int> a, OutCardType type)
        {
            // An empty list has key 0. Types without a special case use the first element, which
            // is the lowest card when the list was sorted by GetCardsType.
            if (a.Count == 0)
            {
                return 0;
            }
            switch (type)
            {
                case OutCardType.CARD_TYPE_SANZHANG:
                    {
                        foreach (var n in a)
                        {
                            if (a.Count(x => n.Equals(x)) == 3)
                            {
                                return n;
                            }
                        }
                    }
                    break;
                case OutCardType.CARD_TYPE_SANSHUN:
                    {
                        // Sorts a in place, then returns the lowest rank held exactly three times.
                        // When no rank has three copies, the highest card is returned.
                        a.Sort();
                        int max = a[a.Count - 1];
                        foreach (var n in a)
                        {
                            if (a.Count(x => n.Equals(x)) == 3)
                            {
                                max = Math.Min(max, n);
                            }
                        }
                        return max;
                    }
                case OutCardType.CARD_TYPE_ZHADAN:
                    {
                        foreach (var n in a)
                        {
                            if (a.Count(x => n.Equals(x)) == 4)
                            {
                                return n;
                            }
                        }
                    }
                    break;
                default:
                    return a[0];
            }

            return a[0];
        }


        /// <summary>
        /// Joins the two lists as "a|b" with commas and hashes the string with EndGameAI.BKDRHash.
        /// </summary>
        public static int GetHashCode(List<int> a, List<int> b)
        {
            var ret = string.Join(",", a) + "|" + string.Join(",", b);
            return EndGameAI.BKDRHash(ret);
        }

        /// <summary>
        /// Polynomial hash in base 131 over every value, with 61 added after each list so [1],[2]
        /// and [1,2] give different keys. Example: [2],[3] → 2, 323, 42316, 5543457. Overflow wraps
        /// in the default unchecked context.
        /// </summary>
        public static long CombineHashCodes(params List<int>[] hashCodesParams)
        {
            long p = 131;
            long hash = 0;
            foreach (var x in hashCodesParams)
            {
                foreach (var y in x)
                {
                    hash = hash * p + y;
                }
                hash = hash * p + 61;
            }
            return hash;
        }
        public static void LogCombineHash(List<int>[] hashCodesParams)
        {
            UnityEngine.Debug.Log("LogCombineHash:");
            for (int i = 0; i < hashCodesParams.Length; ++i)
            {
                UnityEngine.Debug.Log(string.Format("[{0}]", string.Join(",", hashCodesParams[i])));

            }
        }
        /// <summary>
        /// Order-sensitive equality: same length and equal values at every index.
        /// </summary>
        public static bool Compare(List<int> a, List<int> b)
        {
            if (a.Count() != b.Count())
            {
                return false;
            }
            else
            {
                for (int i = 0; i < a.Count(); i++)
                {
                    if (a[i] != b[i])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// nums[0] is the rank and nums[1] the copy count. The lookup uses the array as a key, and
        /// on a miss TryGetValue leaves list null, so a fresh list is built.
        /// </summary>
        public static List<int> GetCardList(params int[] nums)
        {
            var list = new List<int>();
            CardListCache.TryGetValue(nums, out list);
            if (list == null)
            {
                list = new List<int>();
                for (int i = 0; i < nums[1]; ++i)
                {
                    list.Add(nums[0]);
                }
            }
            return list;
        }

        public static void LogList(string tag, List<int> obj)
        {
            UnityEngine.Debug.Log(string.Format("{0}:[{1}]", tag, string.Join(",", obj)));
        }
        public static void LogList(string tag, MinMaxNode obj)
        {
            UnityEngine.Debug.Log(string.Format("{0}:[{1}]", tag, obj.ToString()));
        }

        /// <summary>
        /// Gets the difficulty.
        /// </summary>
        public static float GetDifficulty(int orivalue)
        {
            // Natural log scaled by 0.25, so orivalue 1 gives 0 and about 54.6 (e to the 4th)
            // gives 1. Zero gives negative infinity and negatives give NaN, per Math.Log.
            return (float)Math.Log(orivalue, Math.E) * 0.25f;

        }
        /// <summary>
        /// Gets the ddz win difficulty.
        /// </summary>
        public static float GetDifficulty(long orivalue)
        {
            // Same scaling as the int overload, for long values.
            return (float)Math.Log(orivalue, Math.E) * 0.25f;

        }

        /// <summary>
        /// Enumeration results keyed by CombineHashCodes output, created with capacity 65536.
        /// Cached lists are shared by every later reader.
        /// </summary>
        public static LRUCache<long, List<int>[]> lruCacheOfCards = new LRUCache<long, List<int>[]>(65536);
        public static IDictionary<long, List<int>[]> _collusionMap = new Dictionary<long, List<int>[]>();
        /// <summary>
        /// Consulted by GetCardList, keyed by int arrays.
        /// </summary>
        public static Dictionary<int[], List<int>> CardListCache = new Dictionary<int[], List<int>>();
    }
}
