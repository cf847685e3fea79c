/*
 * Suggests plays for a hand of integer card ids against a previous play. Tips groups the hand by
 * rank key, asks GetCardsValue for the key a reply must beat, then uses the previous play's type
 * number to pick one of the *TipBySort builders. Each builder returns card-id lists in a fixed
 * priority order and appends four-plus groups from GetAllZha at a set point in that order. All
 * builders share three parallel views of one hand: cardsDict (key to ids), cardsStat (key to
 * count) and cardkeys (distinct keys, sorted ascending). The run finders depend on that sort
 * order. The choice* helpers pick attachment cards on cloned views with the main group taken out,
 * and nothing is stored between calls.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System.Linq;
namespace DDZ
{
    /// <summary>
    /// Every member is static and the class keeps no state of its own. Callers pass the hand as
    /// cardsDict, cardsStat and cardkeys, built with the id-to-key rule that GetCardKey applies. A
    /// key read from one view is expected in the other two, because lookups such as cardsStat[key]
    /// throw KeyNotFoundException when the key is absent.
    /// </summary>
    public class DDZBigBangCardHelperVersion2
    {
        /// <summary>
        /// Rank keys. Ids 0 to 51 map to keys 3 through 15, and ids above 51 keep their own value
        /// as key. Rank tests such as k &gt; cardvalue treat a larger key as the higher one, and
        /// the run finders treat keys that differ by one as neighbours.
        /// </summary>
        public const int CARDKEY3 = 3;
        public const int CARDKEY4 = 4;
        public const int CARDKEY5 = 5;
        public const int CARDKEY6 = 6;
        public const int CARDKEY7 = 7;
        public const int CARDKEY8 = 8;
        public const int CARDKEY9 = 9;
        public const int CARDKEY10 = 10;
        public const int CARDKEYJ = 11;
        public const int CARDKEYQ = 12;
        /// <summary>
        /// Besides naming key 13, this value is the modulus in the id-to-key rule and the amount
        /// added to raw keys 1 and 2 to lift them to 14 and 15.
        /// </summary>
        public const int CARDKEYk = 13;
        /// <summary>
        /// Highest key a straight window may end on in GetHeliShunziKeys; GetCardsValue also
        /// returns it for type 14.
        /// </summary>
        public const int CARDKEYA = 14;
        /// <summary>
        /// Ids whose remainder mod 13 is 1 (1, 14, 27, 40) get this key. The pair, triple and
        /// four-plus run finders require a run's last key to be below it, so none of their runs
        /// includes it. CheckWangFire counts only keys above it.
        /// </summary>
        public const int CARDKEYE = 15;
        /// <summary>
        /// These keys come straight from the card id, so the same values are also the ids that tips
        /// add when they offer a CARDKEYXW or CARDKEYDW card.
        /// </summary>
        public const int CARDKEYXW = 52;
        public const int CARDKEYDW = 53;

        /// <summary>
        /// Entry point: allcards is the hand, upcards the play to beat and outedCardType its type
        /// number. The method groups the hand into the three views, computes the key to beat, then
        /// has the matching builder return candidate plays as lists of card ids, first entry first
        /// in priority. A type number with no case below, such as 4, 9, 11, 12 or 13, returns the
        /// empty list created here, as does 14.
        /// </summary>
        static public List<List<int>> Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            List<List<int>> tips = new List<List<int>>();

            // cardsDict keeps each key's ids in input order. Builders take cardsDict[k][0], [1],
            // [2] as the cards to play, so for any key the ids given earliest are offered first.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int k = 0;
            foreach (int c in allcards)
            {
                // Worked example: id 27 gives 27 % 13 + 1 = 2, which the wrap below lifts to 15.
                // Id 5 gives 6, id 13 gives 1 and then 14, and id 52 skips the formula and stays
                // 52.
                k = c % DDZBigBangCardHelperVersion2.CARDKEYk + 1;
                if (c > 51)
                {
                    k = c;
                }
                else
                {
                    k = c % DDZBigBangCardHelperVersion2.CARDKEYk + 1;
                }
                // Raw keys 1 and 2 come from remainders 0 and 1. Adding 13 moves them to 14 and
                // 15, after key 13, so the ordinary keys form the unbroken range 3 to 15.
                if (k < 3)
                {
                    k += DDZBigBangCardHelperVersion2.CARDKEYk;
                }
                if (!cardsDict.ContainsKey(k))
                {
                    cardsDict.Add(k, new List<int>());
                    cardsStat.Add(k, 0);
                    cardkeys.Add(k);
                }
                cardsDict[k].Add(c);
                cardsStat[k]++;
            }
            // Sorted ascending because every run finder tests for consecutive keys by comparing an
            // entry with the one j - 1 places later. On unsorted keys that test could miss real
            // runs or accept keys with gaps.
            cardkeys.Sort();

            // cardvalue is the key a candidate must exceed. For the run types it is the lowest key
            // of upcards (see GetCardsValue); for one-key plays it is that key.
            int cardvalue = GetCardsValue(upcards, outedCardType);
            
            QDebug.LogError("上家出牌的牌力值:---->>  "  + cardvalue.ToString());
            // The run-type builders also receive upcards.Count, because a reply must match the
            // card count as well as beat the key.
            switch (outedCardType)
            {
                case 1:
                    tips = GetDanTipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 2:
                    tips = GetDuiTipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 3:
                    tips = GetSanzhangTipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 5:
                    tips = GetSanDai2TipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 6:
                    // Example: upcards with keys 5 to 9 give cardvalue 5 and count 5. Only five-id
                    // windows starting at key 6 or higher qualify, followed by GetAllZha's groups.
                    tips = GetDanShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 7:
                    tips = GetShuangShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 8:
                    tips = GetSanShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 10:
                    // The card count lets GetFeijiDaiDuiTipBySort derive the number of triples as
                    // count / 5.
                    tips = GetFeijiDaiDuiTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                // Type 14 yields no suggestions here, although GetCardsValue gives it a value.
                case 14:
                    tips = new List<List<int>>();
                    break;
            }

            // LitJson serialises the tips only for this log line; the returned list is the same
            // object.
            QDebug.LogError("提示内容：" + JsonMapper.ToJson(tips));

            return tips;
        }

        /// <summary>
        /// Maps one card id to its key using the same rule the grouping loops use inline. Ids above
        /// 51 are their own key; others become id % 13 + 1, and 1 or 2 are lifted by 13. Examples:
        /// 13 gives 14, 40 gives 15, 12 gives 13. Builders call it to read the key of a tip's first
        /// id, or of a chosen attachment, and compare it with cardvalue or with the main key.
        /// </summary>
        static public int GetCardKey(int key)
        {
            int result = 0;
            if (key > 51)
            {
                result = key;
            }
            else
            {
                result = key % DDZBigBangCardHelperVersion2.CARDKEYk + 1;
            }
            if (result < 3)
            {
                result += DDZBigBangCardHelperVersion2.CARDKEYk;
            }
            return result;
        }

        /// <summary>
        /// Reduces the previous play to the single key a reply must beat, according to its type
        /// number. Only per-key counts are gathered; the per-type rule then picks the key that
        /// matters, such as the key of the three-card group or the lowest key of a run. Unknown
        /// types return 0. An empty allcards returns 0 for every type except 14, which returns
        /// CARDKEYA, and 6, 7 and 8, which throw from Min.
        /// </summary>
        static public int GetCardsValue(List<int> allcards, int cardType)
        {
            int value = 0;
            // cardsDict and cardkeys only record which keys were seen. The lists in cardsDict are
            // never filled here, since this method needs counts alone.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int k = 0;
            foreach (int c in allcards)
            {
                k = c % DDZBigBangCardHelperVersion2.CARDKEYk + 1;
                if (c > 51)
                {
                    k = c;
                }
                else
                {
                    k = c % DDZBigBangCardHelperVersion2.CARDKEYk + 1;
                }
                if (k < 3)
                {
                    k += DDZBigBangCardHelperVersion2.CARDKEYk;
                }
                if (!cardsDict.ContainsKey(k))
                {
                    cardsDict.Add(k, new List<int>());
                    cardsStat.Add(k, 0);
                    cardkeys.Add(k);
                }
                cardsStat[k]++;
            }
            cardkeys.Sort();
            switch (cardType)
            {
                // In a one-key play every card shares the key, so the first entry the dictionary
                // enumerates is that key. Example: a pair of ids 3 and 16 gives 3 % 13 + 1 = 4 and
                // 16 % 13 + 1 = 4, so the value is 4.
                case 1:
                case 2:
                case 3:
                case 13:
                    foreach (KeyValuePair<int, int> kp in cardsStat)
                    {
                        value = kp.Key;
                        break;
                    }
                    break;
                // Takes the key holding exactly three cards, so the attached cards never set the
                // value. Keys 9, 9, 9, 4, 4 give 9.
                case 4:
                case 5:
                    foreach (KeyValuePair<int, int> kp in cardsStat)
                    {
                        if (kp.Value == 3)
                        {
                            value = kp.Key;
                            break;
                        }
                    }
                    break;
                // Runs are compared by their lowest key. Enumerable.Min throws
                // InvalidOperationException on an empty list, so these types need a non-empty
                // upcards.
                case 6:
                case 7:
                case 8:
                    value = cardkeys.Min();
                    break;
                // Takes the first key, in dictionary enumeration order, that holds three cards and
                // has key - 1 or key + 1 present at any count. A three-card key with no neighbour
                // present is passed over.
                case 9:
                case 10:
                    foreach (KeyValuePair<int, int> kp in cardsStat)
                    {
                        if (kp.Value == 3)
                        {
                            if (cardsStat.ContainsKey(kp.Key + 1) || cardsStat.ContainsKey(kp.Key - 1))
                            {
                                value = kp.Key;
                                break;
                            }
                        }
                    }
                    break;
                // Takes the key holding four cards, so the attached cards do not set the value.
                case 11:
                case 12:
                    foreach (KeyValuePair<int, int> kp in cardsStat)
                    {
                        if (kp.Value == 4)
                        {
                            value = kp.Key;
                            break;
                        }
                    }
                    break;
                // Type 14 always reports CARDKEYA, whatever the cards are.
                case 14:
                    value = CARDKEYA;
                    break;
                // Other types leave value at 0, so any key above 0 counts as higher.
                default:
                    break;
            }
            return value;
        }

        /// <summary>
        /// Splits a list of keys, in the order given, into runs of consecutive values. For each run
        /// it also reports whether any of its keys holds four or more cards in cardsStat. Example:
        /// [3,4,5,6,7,10,11,12,13,14] becomes [[3..7],[10..14]], and if key 11 holds four cards the
        /// flags are [false, true]. Builders use the runs to order straight keys and the flags to
        /// treat runs with a four-plus key separately. An empty input gives no runs and no flags.
        /// </summary>
        static public List<List<int>> GetShunziKeyList(List<int> hlszkeys, Dictionary<int, int> cardsStat, out List<bool> zhaStateList)
        {
            List<List<int>> bhlszs = new List<List<int>>();
            zhaStateList = new List<bool>();
            // -2 is only a starting value. Because of the i != 0 test, the first key always opens
            // the first run whatever lastKey holds.
            int lastKey = -2;
            List<int> bhlsz = new List<int>();
            for (int i = 0; i < hlszkeys.Count; i++)
            {
                int key = hlszkeys[i];
                // A key that is not exactly one more than the previous one closes the current run.
                // A repeated key or a step downward therefore also starts a new run.
                if (i != 0 && key != lastKey + 1)
                {
                    bhlszs.Add(bhlsz);
                    bhlsz = new List<int>();
                }
                if (null != bhlsz)
                {
                    bhlsz.Add(key);
                    lastKey = key;
                }

                // The last key closes the open run, since no later key will trigger the split
                // above.
                if (i == hlszkeys.Count - 1)
                {
                    bhlszs.Add(bhlsz);
                }
            }

            // zhaStateList runs parallel to the returned runs: flag i belongs to run i and is true
            // when any key in that run holds four or more cards.
            for (int i = 0; i < bhlszs.Count; i++)
            {
                zhaStateList.Add(false);
                foreach (int key in bhlszs[i])
                {
                    // cardsStat must contain every key passed in; a missing key throws
                    // KeyNotFoundException.
                    if (cardsStat[key] >= 4)
                    {
                        zhaStateList[i] = true;
                    }
                }
            }
            return bhlszs;
        }

        /// <summary>
        /// Finds every window of five or more consecutive keys whose keys are all above cardvalue
        /// and which ends no higher than CARDKEYA. Each window goes into one of two lists,
        /// depending on how many of its keys hold a single card. Windows where at least half the
        /// keys (rounded up) are singles are returned, and their keys are collected into hlszkeys;
        /// the others go to bhlsz. A window is listed as the first id of each key. Longer windows
        /// come first and overlapping windows are all kept, so keys 3 to 8 yield 3..8, 3..7 and
        /// 4..8. cardKeys must be sorted ascending with no repeats.
        /// </summary>
        static public List<List<int>> GetHeliShunziKeys(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, out List<List<int>> bhlsz, out List<int> hlszkeys, int cardvalue = 0)
        {
            List<List<int>> hlszs = new List<List<int>>();
            int start = -1;
            int count = -1;
            bhlsz = new List<List<int>>();
            hlszkeys = new List<int>();
            // i is the window length, counting down from the number of distinct keys to five.
            for (int i = cardKeys.Count; i >= 5; i--)
            {
                // Stops once a window of length i starting above cardvalue would have to reach
                // CARDKEYE. With the default cardvalue of 0 this happens only with 16 or more
                // distinct keys. An early return skips both log lines, but the out lists keep what
                // was found so far.
                if (cardvalue + i - 1 >= DDZBigBangCardHelperVersion2.CARDKEYE)
                {
                    return hlszs;
                }
                for (int j = 0; j < cardKeys.Count; j++)
                {
                    // cardKeys is sorted and distinct, so the window's last key equalling its
                    // first plus i - 1 proves every key in between is present. Example: keys
                    // [3,4,5,6,7,9] with i = 5: at j = 0, cardKeys[4] = 7 equals 3 + 4, so the
                    // window is valid; at j = 1, cardKeys[5] = 9 is not 4 + 4.
                    if (cardKeys[j] > cardvalue && j + i - 1 < cardKeys.Count
                        && cardKeys[j + i - 1] == cardKeys[j] + i - 1 && cardKeys[j] + i - 1 <= DDZBigBangCardHelperVersion2.CARDKEYA)
                    {
                        // Minimum number of single-card keys, ceil(i / 2): 3 of 5, 3 of 6, 4 of 7.
                        int oneCount = Mathf.CeilToInt(i * 1.0f / 2);
                        int tempCount = 0;
                        for (int k = j; k < j + i; k++)
                        {
                            // Counts keys whose id list has exactly one entry, which matches a
                            // cardsStat count of one.
                            if (cardsDict[cardKeys[k]].Count == 1)
                            {
                                tempCount++;
                            }
                        }
                        // Example: window 3..7 with counts 1,1,2,1,3 has three singles, meeting
                        // ceil(5/2) = 3, so it goes to the returned list. Counts 1,2,2,1,3 give
                        // only two singles, so that window goes to bhlsz.
                        if (tempCount >= oneCount)
                        {
                            start = cardKeys[j];
                            count = i;
                            List<int> tempsz = new List<int>();
                            for (int k = 0; k < count; k++)
                            {
                                // start + k indexes cardsDict directly, which works because the
                                // window's keys are consecutive. Only the first id of each key is
                                // taken.
                                tempsz.Add(cardsDict[start + k][0]);
                                // hlszkeys gets each covered key once, in discovery order rather
                                // than sorted. Callers pass it to GetShunziKeyList and use it to
                                // keep straight keys out of the early tip stages.
                                if (hlszkeys.IndexOf(cardKeys[j] + k) == -1)
                                {
                                    hlszkeys.Add(cardKeys[j] + k);
                                }
                            }
                            hlszs.Add(tempsz);
                        }
                        else
                        {
                            start = cardKeys[j];
                            count = i;
                            List<int> tempsz = new List<int>();
                            for (int k = 0; k < count; k++)
                            {
                                tempsz.Add(cardsDict[start + k][0]);
                            }
                            // The same window as card ids, kept separately. GetDanShunTipBySort
                            // offers these after the returned windows and after GetAllZha's
                            // groups.
                            bhlsz.Add(tempsz);
                        }
                    }
                }
            }

            QDebug.LogError("查找合理顺子：" + JsonMapper.ToJson(hlszs));
            QDebug.LogError("查找不合理顺子：" + JsonMapper.ToJson(bhlsz));
            return hlszs;
        }

        /// <summary>
        /// Finds runs of three or more consecutive keys that each hold two or more cards. CARDKEYXW
        /// and CARDKEYDW are ignored, and each run must end below CARDKEYE. Each run is listed as
        /// the first two ids of every key, and ldkeys collects every key that appears in any run.
        /// All sub-runs are listed, longest first for each start: pairs at keys 5, 6, 7, 8 give
        /// 5..8, 5..7 and 6..8.
        /// </summary>
        static public List<List<int>> GetLianduis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> ldkeys)
        {
            ldkeys = new List<int>();
            List<int> tcardKeys = new List<int>();
            List<List<int>> lians = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                // Filtering keeps cardKeys' ascending order, which the consecutive-key test below
                // relies on.
                if (cardsStat[cardKeys[i]] >= 2 && cardKeys[i] != DDZBigBangCardHelperVersion2.CARDKEYDW && cardKeys[i] != DDZBigBangCardHelperVersion2.CARDKEYXW)
                {
                    tcardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < tcardKeys.Count; i++)
            {
                // j counts the keys in the window, down to the minimum of three.
                for (int j = tcardKeys.Count; j >= 3; j--)
                {
                    // The window's last key must be below CARDKEYE, the window must fit inside
                    // tcardKeys, and its last key must equal the first plus j - 1. With sorted,
                    // distinct keys that last test proves there is no gap.
                    if (tcardKeys[i] + j - 1 < DDZBigBangCardHelperVersion2.CARDKEYE
                        && i + j - 1 < tcardKeys.Count && tcardKeys[i + j - 1] == tcardKeys[i] + j - 1)
                    {
                        List<int> templian = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            // Takes only two ids per key, even when the key holds three or four;
                            // the rest stay in the hand.
                            templian.Add(cardsDict[tcardKeys[i] + k][0]);
                            templian.Add(cardsDict[tcardKeys[i] + k][1]);
                            // ldkeys is the key set callers use to hold back cards that belong to
                            // some pair run.
                            if (ldkeys.IndexOf(tcardKeys[i] + k) == -1)
                            {
                                ldkeys.Add(tcardKeys[i] + k);
                            }
                        }
                        lians.Add(templian);
                    }
                }
            }

            return lians;
        }

        /// <summary>
        /// Same window search as GetLianduis, but only keys holding exactly two cards are admitted,
        /// so no returned run takes cards from a larger group. GetShuangShunTipBySort offers these
        /// runs first.
        /// </summary>
        static public List<List<int>> GetLianduisJust2(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> tcardKeys = new List<int>();
            List<List<int>> lians = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 2 && cardKeys[i] != DDZBigBangCardHelperVersion2.CARDKEYDW && cardKeys[i] != DDZBigBangCardHelperVersion2.CARDKEYXW)
                {
                    tcardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < tcardKeys.Count; i++)
            {
                for (int j = tcardKeys.Count; j >= 3; j--)
                {
                    if (tcardKeys[i] + j - 1 < DDZBigBangCardHelperVersion2.CARDKEYE
                        && i + j - 1 < tcardKeys.Count && tcardKeys[i + j - 1] == tcardKeys[i] + j - 1)
                    {
                        List<int> templian = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            templian.Add(cardsDict[tcardKeys[i] + k][0]);
                            templian.Add(cardsDict[tcardKeys[i] + k][1]);
                        }
                        lians.Add(templian);
                    }
                }
            }

            return lians;
        }

        /// <summary>
        /// Same search over keys holding two or three cards, keeping only runs that include at
        /// least one three-card key; runs made only of two-card keys are left to GetLianduisJust2.
        /// Example: counts 2, 3, 2 at keys 6, 7, 8 give one run of six ids, two per key.
        /// </summary>
        static public List<List<int>> GetLianduisInclude3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> tcardKeys = new List<int>();
            List<List<int>> lians = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 2 || cardsStat[cardKeys[i]] == 3)
                {
                    if (cardKeys[i] != DDZBigBangCardHelperVersion2.CARDKEYDW && cardKeys[i] != DDZBigBangCardHelperVersion2.CARDKEYXW)
                    {
                        tcardKeys.Add(cardKeys[i]);
                    }
                }
            }

            for (int i = 0; i < tcardKeys.Count; i++)
            {
                for (int j = tcardKeys.Count; j >= 3; j--)
                {
                    if (tcardKeys[i] + j - 1 < DDZBigBangCardHelperVersion2.CARDKEYE
                        && i + j - 1 < tcardKeys.Count && tcardKeys[i + j - 1] == tcardKeys[i] + j - 1)
                    {
                        List<int> templian = new List<int>();
                        bool isin3 = false;
                        for (int k = 0; k < j; k++)
                        {
                            templian.Add(cardsDict[tcardKeys[i] + k][0]);
                            templian.Add(cardsDict[tcardKeys[i] + k][1]);
                            // Set when the key holds three cards, which is the condition for
                            // keeping the run.
                            if (cardsDict[tcardKeys[i] + k].Count == 3)
                            {
                                isin3 = true;
                            }
                        }
                        if (isin3)
                        {
                            lians.Add(templian);
                        }
                    }
                }
            }

            return lians;
        }

        /// <summary>
        /// Same search over keys with two or more cards, keeping only runs in which some key holds
        /// four or more. Every returned run therefore takes two cards from such a key. Its runs
        /// never overlap those of GetLianduisJust2 or GetLianduisInclude3.
        /// </summary>
        static public List<List<int>> GetLianduisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> tcardKeys = new List<int>();
            List<List<int>> lians = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 2 && cardKeys[i] != DDZBigBangCardHelperVersion2.CARDKEYDW && cardKeys[i] != DDZBigBangCardHelperVersion2.CARDKEYXW)
                {
                    tcardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < tcardKeys.Count; i++)
            {
                for (int j = tcardKeys.Count; j >= 3; j--)
                {
                    if (tcardKeys[i] + j - 1 < DDZBigBangCardHelperVersion2.CARDKEYE
                        && i + j - 1 < tcardKeys.Count && tcardKeys[i + j - 1] == tcardKeys[i] + j - 1)
                    {
                        List<int> templian = new List<int>();
                        bool isin3 = false;
                        for (int k = 0; k < j; k++)
                        {
                            templian.Add(cardsDict[tcardKeys[i] + k][0]);
                            templian.Add(cardsDict[tcardKeys[i] + k][1]);

                            // Set when the key holds four or more cards, which is the condition
                            // for keeping the run.
                            if (cardsDict[tcardKeys[i] + k].Count >= 4)
                            {
                                isin3 = true;
                            }
                        }
                        if (isin3)
                        {
                            lians.Add(templian);
                        }
                    }
                }
            }

            return lians;
        }

        /// <summary>
        /// Finds runs of two or more consecutive keys that each hold three or more cards and end
        /// below CARDKEYE. Each run takes the first three ids of every key, and fjkeys collects
        /// every key that appears in any run. Example: three-card keys 7, 8, 9 give 7..9, 7..8 and
        /// 8..9. Keys above 51 are not filtered by name, but no run containing one can pass the
        /// end-key test.
        /// </summary>
        static public List<List<int>> GetFeijis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> fjkeys)
        {
            fjkeys = new List<int>();
            List<int> tcardKeys = new List<int>();
            List<List<int>> feijis = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 3)
                {
                    tcardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < tcardKeys.Count; i++)
            {
                for (int j = tcardKeys.Count; j >= 2; j--)
                {
                    if (tcardKeys[i] + j - 1 < DDZBigBangCardHelperVersion2.CARDKEYE
                        && i + j - 1 < tcardKeys.Count && tcardKeys[i + j - 1] == tcardKeys[i] + j - 1)
                    {
                        List<int> tempfeiji = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            // Takes three ids per key even when the key holds four; the fourth id
                            // stays in the hand.
                            tempfeiji.Add(cardsDict[tcardKeys[i] + k][0]);
                            tempfeiji.Add(cardsDict[tcardKeys[i] + k][1]);
                            tempfeiji.Add(cardsDict[tcardKeys[i] + k][2]);
                            if (fjkeys.IndexOf(tcardKeys[i] + k) == -1)
                            {
                                fjkeys.Add(tcardKeys[i] + k);
                            }
                        }
                        feijis.Add(tempfeiji);
                    }
                }
            }

            return feijis;
        }

        /// <summary>
        /// Same as GetFeijis, but only keys holding exactly three cards are admitted, so no run
        /// takes cards from a four-plus key. GetSanShunTipBySort and the triple-run builders then
        /// check each run's outside neighbours with GetFeijiKeyNum.
        /// </summary>
        static public List<List<int>> GetFeijisJust3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> tcardKeys = new List<int>();
            List<List<int>> feijis = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 3)
                {
                    tcardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < tcardKeys.Count; i++)
            {
                for (int j = tcardKeys.Count; j >= 2; j--)
                {
                    if (tcardKeys[i] + j - 1 < DDZBigBangCardHelperVersion2.CARDKEYE
                        && i + j - 1 < tcardKeys.Count && tcardKeys[i + j - 1] == tcardKeys[i] + j - 1)
                    {
                        List<int> tempfeiji = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            tempfeiji.Add(cardsDict[tcardKeys[i] + k][0]);
                            tempfeiji.Add(cardsDict[tcardKeys[i] + k][1]);
                            tempfeiji.Add(cardsDict[tcardKeys[i] + k][2]);
                        }
                        feijis.Add(tempfeiji);
                    }
                }
            }

            return feijis;
        }

        /// <summary>
        /// Same as GetFeijis, but only runs in which some key holds four or more cards are kept.
        /// Builders offer these after GetAllZha's groups.
        /// </summary>
        static public List<List<int>> GetFeijisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> tcardKeys = new List<int>();
            List<List<int>> feijis = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 3)
                {
                    tcardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < tcardKeys.Count; i++)
            {
                for (int j = tcardKeys.Count; j >= 2; j--)
                {
                    if (tcardKeys[i] + j - 1 < DDZBigBangCardHelperVersion2.CARDKEYE
                        && i + j - 1 < tcardKeys.Count && tcardKeys[i + j - 1] == tcardKeys[i] + j - 1)
                    {
                        List<int> tempfeiji = new List<int>();
                        bool isin3 = false;
                        for (int k = 0; k < j; k++)
                        {
                            tempfeiji.Add(cardsDict[tcardKeys[i] + k][0]);
                            tempfeiji.Add(cardsDict[tcardKeys[i] + k][1]);
                            tempfeiji.Add(cardsDict[tcardKeys[i] + k][2]);
                            if (cardsDict[tcardKeys[i] + k].Count >= 4)
                            {
                                isin3 = true;
                            }
                        }
                        if (isin3)
                        {
                            feijis.Add(tempfeiji);
                        }
                    }
                }
            }

            return feijis;
        }

        /// <summary>
        /// Returns the count held for key, or 0 when the key is absent. Callers use it to check the
        /// keys just outside a run without risking KeyNotFoundException.
        /// </summary>
        static private int GetFeijiKeyNum(Dictionary<int, int> cardsStat, int key)
        {
            int re = 0;
            if (cardsStat.ContainsKey(key))
            {
                re = cardsStat[key];
            }
            return re;
        }

        /// <summary>
        /// Appends list to addTo unless addTo already holds a list of the same length with the same
        /// ids in the same order, and returns addTo itself. Order matters: [1,2] and [2,1] count as
        /// different. Builders use it so an id reached by two priority stages is offered only once.
        /// </summary>
        static public List<List<int>> AddListToList(List<List<int>> addTo, List<int> list)
        {
            bool shouldAdd = true;
            foreach (List<int> ll in addTo)
            {
                // Each comparison resets shouldAdd, so after the loop it reflects only the last
                // list checked. That is enough, because an exact match breaks out of the loop with
                // shouldAdd false.
                if (ll.Count != list.Count)
                {
                    shouldAdd = true;
                }
                else
                {
                    shouldAdd = false;
                    bool mark = true;
                    for (int i = 0; mark && i < list.Count; i++)
                    {
                        if (ll[i] != list[i])
                        {
                            shouldAdd = true;
                            break;
                        }
                    }
                    if (!shouldAdd)
                    {
                        break;
                    }
                }
            }

            if (shouldAdd)
            {
                addTo.Add(list);
            }
            return addTo;
        }

        /// <summary>
        /// Appends intnum only if it is not already present. The choice* helpers use it so an id
        /// picked by two fallback stages appears once.
        /// </summary>
        static private void AddIntNumToList(List<int> addTo, int intnum)
        {
            if (addTo.IndexOf(intnum) == -1)
            {
                addTo.Add(intnum);
            }
        }

        //单张规则
        static public List<List<int>> GetDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Builds one-card replies above cardvalue in a fixed order. First come singles outside
            // the kept straight windows, then one CARDKEYXW or CARDKEYDW card when not both are
            // held. Then one card each from: two-card keys; keys of straight runs that contain a
            // four-plus key; three-card keys; the other straight runs; pair runs; and triple runs.
            // Last come all of GetAllZha's groups. Stages after the second go through
            // AddListToList, so no id is repeated. Keys holding four or more cards appear only
            // inside GetAllZha's groups.
            List<List<int>> tips = new List<List<int>>();
            List<int> tempexceptkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhastateList = new List<bool>();
            // Only the out list is needed: tempexceptkeys receives the keys of kept straight
            // windows, and the returned card lists are discarded.
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out tempexceptkeys);
            // Groups those keys into consecutive runs, flagging each run that contains a key with
            // four or more cards.
            List<List<int>> bhShunziKeyLists = GetShunziKeyList(tempexceptkeys, cardsStat, out zhastateList);
            List<int> lianduis = new List<int>();
            // lianduis and feijis receive key sets through the out parameter; the returned card
            // lists are not kept.
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduis);
            List<int> feijis = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijis);

            bool hasWangFire;
            // True when two different keys above CARDKEYE are held. In that case neither of them
            // is offered on its own.
            hasWangFire = DDZBigBangCardHelperVersion2.CheckWangFire(cardsStat);

            foreach (int k in cardkeys)
            {
                // First stage: keys holding one card, above cardvalue, not CARDKEYXW or CARDKEYDW,
                // and outside the kept straight windows. Keys are distinct, so these are added
                // directly.
                if (k > cardvalue && k != DDZBigBangCardHelperVersion2.CARDKEYXW && k != DDZBigBangCardHelperVersion2.CARDKEYDW && 1 == cardsStat[k] && -1 == tempexceptkeys.IndexOf(k))
                {
                    List<int> onevalue = new List<int>();
                    onevalue.Add(cardsDict[k][0]);
                    tips.Add(onevalue);
                }
            }

            if (!hasWangFire)
            {
                List<int> xiaoWang = new List<int>();
                // At most one of the two is offered: CARDKEYXW when it is held, above cardvalue
                // and not a two-card key, otherwise CARDKEYDW. The key is used as the card id,
                // because ids above 51 map to themselves.
                if (DDZBigBangCardHelperVersion2.CARDKEYXW > cardvalue &&
                    cardsStat.ContainsKey(DDZBigBangCardHelperVersion2.CARDKEYXW) && cardsStat[DDZBigBangCardHelperVersion2.CARDKEYXW] != 2)
                {
                    xiaoWang.Add(DDZBigBangCardHelperVersion2.CARDKEYXW);
                    tips.Add(xiaoWang);
                }
                else if (DDZBigBangCardHelperVersion2.CARDKEYDW > cardvalue &&
                    cardsStat.ContainsKey(DDZBigBangCardHelperVersion2.CARDKEYDW) && cardsStat[DDZBigBangCardHelperVersion2.CARDKEYDW] != 2)
                {
                    xiaoWang.Add(DDZBigBangCardHelperVersion2.CARDKEYDW);
                    tips.Add(xiaoWang);
                }

            }

            foreach (int k in cardkeys)
            {
                // One card from each key holding exactly two, skipping pair-run keys and straight
                // keys. When both keys above CARDKEYE are held, those two keys are skipped as
                // well.
                if (k > cardvalue && cardsStat[k] == 2 && -1 == lianduis.IndexOf(k) && -1 == tempexceptkeys.IndexOf(k))
                {
                    if (!hasWangFire || ((k != DDZBigBangCardHelperVersion2.CARDKEYDW) && k != DDZBigBangCardHelperVersion2.CARDKEYXW))
                    {

                        List<int> pair = new List<int>();
                        pair.Add(cardsDict[k][0]);

                        AddListToList(tips, pair);
                    }
                }
            }

            //绑死的顺子(不足1个顺子的)单牌 对
            for (int nut = 0; nut < 3; nut++)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (bhlszKey > cardvalue && cardsStat[bhlszKey] == (nut + 1) && zhastateList[i])
                        {
                            List<int> bhl = new List<int>();
                            bhl.Add(cardsDict[bhlszKey][0]);
                            AddListToList(tips, bhl);
                        }
                    }
                }
            }

            foreach (int k in cardkeys)
            {
                // Three-card keys that belong to no pair run, triple run or kept straight window
                // each give one card.
                if (k > cardvalue && cardsStat[k] == 3 && -1 == lianduis.IndexOf(k) & -1 == feijis.IndexOf(k) && -1 == tempexceptkeys.IndexOf(k))
                {
                    List<int> trip = new List<int>();
                    trip.Add(cardsDict[k][0]);
                    AddListToList(tips, trip);
                }
            }

            // Unflagged straight runs come next, two-card keys before three-card keys. Their
            // one-card keys wait for the following loop.
            for (int nut = 0; nut < 2; nut++)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (bhlszKey > cardvalue && cardsStat[bhlszKey] == (nut + 2) && !zhastateList[i])
                        {
                            List<int> bhl = new List<int>();
                            bhl.Add(cardsDict[bhlszKey][0]);
                            AddListToList(tips, bhl);
                        }
                    }
                }
            }


            // Last among straight keys: the one-card keys of unflagged runs.
            for (int i = 0; i < bhShunziKeyLists.Count; i++)
            {
                foreach (int bhlszKey in bhShunziKeyLists[i])
                {
                    if (bhlszKey > cardvalue && cardsStat[bhlszKey] == 1 && !zhastateList[i])
                    {
                        List<int> bhl = new List<int>();

                        bhl.Add(cardsDict[bhlszKey][0]);
                        AddListToList(tips, bhl);
                    }
                }
            }

            // Pair-run keys follow: two-card keys first, then three-card keys, walked in lianduis
            // discovery order.
            foreach (int tKey in lianduis)
            {
                if (tKey > cardvalue && cardsStat[tKey] == 2)
                {
                    List<int> pair = new List<int>();
                    pair.Add(cardsDict[tKey][0]);
                    AddListToList(tips, pair);
                }
            }
            foreach (int tKey in lianduis)
            {
                if (tKey > cardvalue && cardsStat[tKey] == 3)
                {
                    List<int> trip = new List<int>();
                    trip.Add(cardsDict[tKey][0]);
                    AddListToList(tips, trip);
                }
            }
            //拆分三张
            foreach (int key in cardkeys)
            {
                // Keys holding exactly three cards that belong to a triple run. The walk is over
                // cardkeys, so they come in ascending key order.
                if (key > cardvalue && cardsStat[key] == 3 && feijis.IndexOf(key) != -1)
                {
                    List<int> trip = new List<int>();
                    trip.Add(cardsDict[key][0]);
                    AddListToList(tips, trip);
                }
            }

            // GetAllZha's groups are added without the cardvalue test and without AddListToList.
            // With an empty previous play GetAllZha compares against a sort value of 1, so every
            // four-plus key, every equal-count chain, and a held CARDKEYXW plus CARDKEYDW are
            // listed, lowest sort value first.
            List<List<int>> zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> ll in zhas)
            {
                tips.Add(ll);
            }



            return tips;
        }

        //对子规则
        static public List<List<int>> GetDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Builds two-card replies above cardvalue from the first two ids of a key. The order
            // is: two-card keys outside pair runs and kept straight windows; two- then three-card
            // keys of straight runs that contain a four-plus key; three-card keys outside all
            // runs; three- then two-card keys of the other straight runs; pair-run keys with two
            // and then three cards; three-card triple-run keys; and finally all of GetAllZha's
            // groups. Stages after the first use AddListToList to skip repeats.
            List<List<int>> tips = new List<List<int>>();
            List<int> tempexceptkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();

            List<bool> zhastateList = new List<bool>();
            // tempexceptkeys receives the keys of kept straight windows; the returned card lists
            // are not needed.
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out tempexceptkeys);
            List<List<int>> bhShunziKeyLists = GetShunziKeyList(tempexceptkeys, cardsStat, out zhastateList);
            List<int> lianduis = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduis);
            List<int> feijis = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijis);

            bool hasWangFire;
            hasWangFire = DDZBigBangCardHelperVersion2.CheckWangFire(cardsStat);

            foreach (int k in cardkeys)
            {
                if (k > cardvalue && cardsStat[k] == 2 && -1 == lianduis.IndexOf(k) && -1 == tempexceptkeys.IndexOf(k))
                {
                    if (!hasWangFire || ((k != DDZBigBangCardHelperVersion2.CARDKEYDW) && k != DDZBigBangCardHelperVersion2.CARDKEYXW))
                    {

                        List<int> pair = new List<int>();
                        pair.Add(cardsDict[k][0]);
                        pair.Add(cardsDict[k][1]);
                        tips.Add(pair);
                    }
                }
            }
            //绑死的顺子(不足1个顺子的)单牌 对
            foreach (List<int> shunziKeys in bhShunziKeyLists)
            {
                foreach (int bhlszKey in shunziKeys)
                {
                    // bhShunziKeyLists.IndexOf finds the run by reference, giving the index of its
                    // flag in zhastateList. Each run is a separate list object, so the index is
                    // exact.
                    if (bhlszKey > cardvalue && cardsStat[bhlszKey] == 2 && zhastateList[bhShunziKeyLists.IndexOf(shunziKeys)])
                    {
                        List<int> bhl = new List<int>();

                        bhl.Add(cardsDict[bhlszKey][0]);
                        bhl.Add(cardsDict[bhlszKey][1]);
                        AddListToList(tips, bhl);
                    }
                }
            }
            foreach (List<int> shunziKeys in bhShunziKeyLists)
            {
                foreach (int bhlszKey in shunziKeys)
                {
                    if (bhlszKey > cardvalue && cardsStat[bhlszKey] == 3 && zhastateList[bhShunziKeyLists.IndexOf(shunziKeys)])
                    {
                        List<int> bhl = new List<int>();

                        bhl.Add(cardsDict[bhlszKey][0]);
                        bhl.Add(cardsDict[bhlszKey][1]);
                        AddListToList(tips, bhl);
                    }
                }
            }


            foreach (int k in cardkeys)
            {
                // Three-card keys that belong to no pair run, triple run or kept straight window.
                if (k > cardvalue && cardsStat[k] == 3 && -1 == lianduis.IndexOf(k) && -1 == feijis.IndexOf(k) && -1 == tempexceptkeys.IndexOf(k))
                {
                    List<int> trip = new List<int>();
                    trip.Add(cardsDict[k][0]);
                    trip.Add(cardsDict[k][1]);
                    AddListToList(tips, trip);
                }
            }

            foreach (List<int> shunziKeys in bhShunziKeyLists)
            {
                foreach (int bhlszKey in shunziKeys)
                {
                    // In unflagged runs, three-card keys come before two-card keys, the reverse of
                    // the flagged-run order above.
                    if (bhlszKey > cardvalue && cardsStat[bhlszKey] == 3 && !zhastateList[bhShunziKeyLists.IndexOf(shunziKeys)])
                    {
                        List<int> bhl = new List<int>();

                        bhl.Add(cardsDict[bhlszKey][0]);
                        bhl.Add(cardsDict[bhlszKey][1]);
                        AddListToList(tips, bhl);
                    }
                }
            }
            foreach (List<int> shunziKeys in bhShunziKeyLists)
            {
                foreach (int bhlszKey in shunziKeys)
                {
                    if (bhlszKey > cardvalue && cardsStat[bhlszKey] == 2 && !zhastateList[bhShunziKeyLists.IndexOf(shunziKeys)])
                    {
                        List<int> bhl = new List<int>();

                        bhl.Add(cardsDict[bhlszKey][0]);
                        bhl.Add(cardsDict[bhlszKey][1]);
                        AddListToList(tips, bhl);
                    }
                }
            }

            // Pair-run keys: two-card keys first, then three-card keys. Both loops take the first
            // two ids.
            if (lianduis.Count > 0)
            {

                foreach (int key in lianduis)
                {
                    if (key > cardvalue && cardsStat[key] == 2)
                    {
                        List<int> pair = new List<int>();
                        pair.Add(cardsDict[key][0]);
                        pair.Add(cardsDict[key][1]);
                        AddListToList(tips, pair);
                    }
                }
                foreach (int key in lianduis)
                {
                    if (key > cardvalue && cardsStat[key] == 3)
                    {
                        List<int> trip = new List<int>();
                        trip.Add(cardsDict[key][0]);
                        trip.Add(cardsDict[key][1]);
                        AddListToList(tips, trip);
                    }
                }
            }
            // Triple-run keys, walked in fjkeys discovery order. Keys holding four are skipped by
            // the count test.
            if (feijis.Count > 0)
            {
                foreach (int key in feijis)
                {
                    if (key > cardvalue && cardsStat[key] == 3)
                    {
                        List<int> trip = new List<int>();
                        trip.Add(cardsDict[key][0]);
                        trip.Add(cardsDict[key][1]);
                        AddListToList(tips, trip);
                    }
                }
            }
            // GetAllZha's groups follow every ordinary two-card reply, as in GetDanTipBySort.
            var zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> ll in zhas)
            {
                tips.Add(ll);
            }
            return tips;
        }

        //三张规则
        static public List<List<int>> GetSanzhangTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Builds three-card replies. First every key above cardvalue that holds exactly three
            // cards, in ascending order; then all of GetAllZha's groups; then the first three ids
            // of any key above cardvalue with four or more cards.
            List<List<int>> tips = new List<List<int>>();
            List<int> tempexceptkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();

            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out tempexceptkeys);
            List<int> lianduis = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduis);
            List<int> feijis = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijis);

            foreach (int k in cardkeys)
            {
                if (k > cardvalue && cardsStat[k] == 3)
                {
                    List<int> trip = new List<int>();
                    trip.Add(cardsDict[k][0]);
                    trip.Add(cardsDict[k][1]);
                    trip.Add(cardsDict[k][2]);
                    tips.Add(trip);
                }
            }

            // GetAllZha's groups are added before the four-plus keys are split, so a full group is
            // suggested ahead of using three of its cards.
            List<List<int>> zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> ll in zhas)
            {
                tips.Add(ll);
            }
            foreach (int k in cardkeys)
            {
                // Split stage: the first three ids of a key holding four or more. AddListToList
                // skips a list only if an identical three-id list is already present.
                if (cardsStat[k] >= 4 && k > cardvalue)
                {
                    List<int> tempbomb = new List<int>();
                    tempbomb.Add(cardsDict[k][0]);
                    tempbomb.Add(cardsDict[k][1]);
                    tempbomb.Add(cardsDict[k][2]);
                    AddListToList(tips, tempbomb);
                }
            }
            return tips;
        }

        /// <summary>
        /// Chooses a two-id attachment for three cards of key _exceptCard. It works on
        /// GameUtils.Clone results, takes three ids of that key out, and recomputes straight
        /// windows, pair runs and triple runs on what is left. It then tries these stages in order:
        /// loose two-card keys; two- and three-card keys of straight runs with a four-plus key;
        /// loose three-card keys; three- and two-card keys of other straight runs; pair-run keys;
        /// and triple-run keys. It returns empty when _exceptCard holds fewer than three cards or
        /// no stage succeeds.
        /// </summary>
        static public List<int> choiceDuiForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            // count is measured in ids. Every stage adds both ids of one key, so the result holds
            // either zero or exactly two ids, always from a single key.
            int count = 2;
            List<int> dui = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone<Dictionary<int, List<int>>>(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone<Dictionary<int, int>>(_cardsStat);
            List<int> cardkeys = GameUtils.Clone<List<int>>(_cardkeys);
            // cardsStat[_exceptCard] also throws KeyNotFoundException when _exceptCard is not a
            // key of this hand.
            if (cardsStat[_exceptCard] < 3)
            {
                return dui;
            }
            // Example: with four cards of _exceptCard, the count drops to 1 and the first three
            // ids leave its list, leaving the fourth. With exactly three, the key leaves all three
            // views, so the run finders below no longer see it.
            cardsStat[_exceptCard] -= 3;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                cardsDict[_exceptCard].RemoveRange(0, 3);
            }
            List<int> excpt = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhastateList = new List<bool>();
            // Runs and windows are recomputed on the reduced hand, so they reflect the cards left
            // after the three-card group is out.
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out excpt);
            List<List<int>> bhShunziKeyLists = GetShunziKeyList(excpt, cardsStat, out zhastateList);
            List<int> lianduis = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduis);
            List<int> feijis = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijis);

            foreach (int k in cardkeys)
            {
                // Loose two-card keys: exactly two cards, outside pair runs and kept straight
                // windows, and not the group's own key.
                if (k != _exceptCard && cardsStat[k] == 2 && lianduis.IndexOf(k) == -1 && excpt.IndexOf(k) == -1)
                {
                    AddIntNumToList(dui, cardsDict[k][0]);
                    AddIntNumToList(dui, cardsDict[k][1]);
                }
                // Stops once two ids are chosen. Later stages test dui.Count first and do nothing.
                if (dui.Count == count)
                {
                    break;
                }
            }

            if (dui.Count < count)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (dui.Count == count)
                        {
                            break;
                        }
                        if (bhlszKey != _exceptCard && cardsStat[bhlszKey] == 2 && zhastateList[i])
                        {
                            AddIntNumToList(dui, cardsDict[bhlszKey][0]);
                            AddIntNumToList(dui, cardsDict[bhlszKey][1]);
                        }
                    }
                }
            }
            if (dui.Count < count)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (dui.Count == count)
                        {
                            break;
                        }
                        if (bhlszKey != _exceptCard && cardsStat[bhlszKey] == 3 && zhastateList[i])
                        {
                            AddIntNumToList(dui, cardsDict[bhlszKey][0]);
                            AddIntNumToList(dui, cardsDict[bhlszKey][1]);
                        }
                    }
                }
            }
            if (dui.Count < count)
            {
                foreach (int k in cardkeys)
                {
                    if (k != _exceptCard && cardsStat[k] == 3 && -1 == lianduis.IndexOf(k) && -1 == feijis.IndexOf(k) && -1 == excpt.IndexOf(k))
                    {
                        AddIntNumToList(dui, cardsDict[k][0]);
                        AddIntNumToList(dui, cardsDict[k][1]);
                    }
                    if (dui.Count == count)
                    {
                        break;
                    }
                }
            }
            if (dui.Count < count)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (dui.Count == count)
                        {
                            break;
                        }
                        if (cardsStat[bhlszKey] == 3 && !zhastateList[i])
                        {
                            AddIntNumToList(dui, cardsDict[bhlszKey][0]);
                            AddIntNumToList(dui, cardsDict[bhlszKey][1]);
                        }
                    }
                }
            }
            if (dui.Count < count)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (dui.Count == count)
                        {
                            break;
                        }
                        if (cardsStat[bhlszKey] == 2 && !zhastateList[i])
                        {
                            AddIntNumToList(dui, cardsDict[bhlszKey][0]);
                            AddIntNumToList(dui, cardsDict[bhlszKey][1]);
                        }
                    }
                }
            }
            if (dui.Count < count)
            {
                foreach (int k in lianduis)
                {
                    if (k != _exceptCard && cardsStat[k] == 2)
                    {
                        AddIntNumToList(dui, cardsDict[k][0]);
                        AddIntNumToList(dui, cardsDict[k][1]);
                    }
                    if (dui.Count == count)
                    {
                        break;
                    }
                }
            }
            if (dui.Count < count)
            {
                foreach (int k in lianduis)
                {
                    if (k != _exceptCard && cardsStat[k] == 3)
                    {
                        AddIntNumToList(dui, cardsDict[k][0]);
                        AddIntNumToList(dui, cardsDict[k][1]);
                    }
                    if (dui.Count == count)
                    {
                        break;
                    }
                }
            }
            // Last resort: two ids from a triple-run key that holds exactly three cards.
            if (dui.Count < count && feijis.Count > 0)
            {
                foreach (int k in feijis)
                {
                    if (k != _exceptCard && cardsStat[k] == 3)
                    {
                        AddIntNumToList(dui, cardsDict[k][0]);
                        AddIntNumToList(dui, cardsDict[k][1]);
                    }
                    if (dui.Count == count)
                    {
                        break;
                    }
                }
            }
            return dui;
        }

        //三带一规则
        static public List<List<int>> GetSanDai1TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Builds three-plus-one replies. Each three-card key above cardvalue gets one
            // attachment from choiceDanzhangForSandai, kept only when its key differs. If that
            // stage yields nothing, then after GetAllZha's groups each such three-card key is
            // paired with one id of every other four-card key. When no four-card key exists and
            // two keys above CARDKEYE are held, the CARDKEYXW id is used instead. Finally, three
            // ids of each four-card key above cardvalue are offered with an attachment.
            List<List<int>> tips = new List<List<int>>();
            List<int> other = new List<int>();

            bool hasWangFire;
            hasWangFire = DDZBigBangCardHelperVersion2.CheckWangFire(cardsStat);

            foreach (int k in cardkeys)
            {
                if (k > cardvalue && cardsStat[k] == 3)
                {
                    // choiceDanzhangForSandai returns at most one id, so each three-card key
                    // yields at most one tip here.
                    List<int> tcs = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, k);
                    foreach (int c in tcs)
                    {
                        if (k != DDZBigBangCardHelperVersion2.GetCardKey(c))
                        {
                            List<int> dz = new List<int>();
                            dz.Add(cardsDict[k][0]);
                            dz.Add(cardsDict[k][1]);
                            dz.Add(cardsDict[k][2]);
                            dz.Add(c);
                            tips.Add(dz);
                        }
                    }
                }

            }
            // Recorded before GetAllZha's groups are added, so it reflects only the first stage.
            bool shoudChaidan = tips.Count == 0;
            List<List<int>> zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> ll in zhas)
            {
                tips.Add(ll);
            }

            if (shoudChaidan)
            {
                bool hadk3 = true;
                foreach (int k in cardkeys)
                {
                    if (k > cardvalue && cardsStat[k] == 3)
                    {
                        foreach (int k1 in cardkeys)
                        {
                            // One id broken off a four-card key serves as the attachment. Every
                            // such key combines with every eligible three-card key, so two of each
                            // give four tips.
                            if (k != k1 && cardsStat[k1] == 4)
                            {
                                List<int> k3d1 = new List<int>();
                                k3d1.Add(cardsDict[k][0]);
                                k3d1.Add(cardsDict[k][1]);
                                k3d1.Add(cardsDict[k][2]);
                                k3d1.Add(cardsDict[k1][0]);
                                tips.Add(k3d1);
                                hadk3 = false;
                            }
                        }
                    }

                }
                // Used only when no four-card key served. The CARDKEYXW id goes in as the
                // attachment, since that key equals its id.
                if (hasWangFire && hadk3)
                {
                    foreach (int k in cardkeys)
                    {
                        if (k > cardvalue && cardsStat[k] == 3)
                        {
                            List<int> k3d1 = new List<int>();
                            k3d1.Add(cardsDict[k][0]);
                            k3d1.Add(cardsDict[k][1]);
                            k3d1.Add(cardsDict[k][2]);
                            k3d1.Add(DDZBigBangCardHelperVersion2.CARDKEYXW);
                            tips.Add(k3d1);
                        }
                    }
                }
            }
            foreach (int k in cardkeys)
            {
                // Takes the first three ids of a key with exactly four cards, plus an attachment
                // chosen after those three are removed. The leftover fourth id is never chosen,
                // because choiceDanzhangForSandai skips _exceptCard in each of its stages except
                // the CARDKEYXW/CARDKEYDW one.
                if (cardsStat[k] == 4 && k > cardvalue)
                {
                    List<int> tcs = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, k);
                    foreach (int c in tcs)
                    {
                        if (k != DDZBigBangCardHelperVersion2.GetCardKey(c))
                        {
                            List<int> dz = new List<int>();
                            dz.Add(cardsDict[k][0]);
                            dz.Add(cardsDict[k][1]);
                            dz.Add(cardsDict[k][2]);
                            dz.Add(c);
                            tips.Add(dz);
                        }
                    }
                }
            }

            return tips;
        }

        /// <summary>
        /// Picks one attachment id for three cards of key _exceptCard, working on clones with three
        /// ids of that key removed. It returns at the first stage that finds a card, trying in
        /// order: a loose non-CARDKEYXW/DW single outside kept straight windows; one of CARDKEYXW
        /// or CARDKEYDW when not both are held; a loose two-card key; one-, two-, then three-card
        /// keys of straight runs with a four-plus key; a loose three-card key; two-, three-, then
        /// one-card keys of the other straight runs; pair-run keys with two then three cards; and
        /// triple-run keys. It returns empty when _exceptCard has fewer than three cards or nothing
        /// qualifies.
        /// </summary>
        static public List<int> choiceDanzhangForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            List<int> dan = new List<int>();

            Dictionary<int, List<int>> cardsDict = GameUtils.Clone<Dictionary<int, List<int>>>(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone<Dictionary<int, int>>(_cardsStat);
            List<int> cardkeys = GameUtils.Clone<List<int>>(_cardkeys);
            if (cardsStat[_exceptCard] < 3)
            {
                return dan;
            }

            // The removal mirrors choiceDuiForSandai: the group's three ids leave the clone so
            // they cannot be picked as their own attachment.
            cardsStat[_exceptCard] -= 3;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                cardsDict[_exceptCard].RemoveRange(0, 3);
            }

            List<int> tempexceptkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhastateList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out tempexceptkeys);
            List<List<int>> bhShunziKeyLists = GetShunziKeyList(tempexceptkeys, cardsStat, out zhastateList);
            List<int> lianduis = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduis);
            List<int> feijis = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijis);

            bool hasWangFire;
            // When both keys above CARDKEYE are held, neither is used as the attachment.
            hasWangFire = DDZBigBangCardHelperVersion2.CheckWangFire(cardsStat);

            foreach (int k in cardkeys)
            {

                // Singles are scanned in ascending key order, so the lowest loose single wins.
                if (k != _exceptCard && k != DDZBigBangCardHelperVersion2.CARDKEYXW && k != DDZBigBangCardHelperVersion2.CARDKEYDW && cardsStat[k] == 1 && -1 == tempexceptkeys.IndexOf(k))
                {
                    dan.Add(cardsDict[k][0]);
                    return dan;
                }
            }

            if (!hasWangFire)
            {
                // CARDKEYXW is preferred when held, otherwise CARDKEYDW; the key is also the id.
                if (cardkeys.IndexOf(DDZBigBangCardHelperVersion2.CARDKEYXW) != -1)
                {
                    dan.Add(DDZBigBangCardHelperVersion2.CARDKEYXW);
                    return dan;
                }
                else if (cardkeys.IndexOf(DDZBigBangCardHelperVersion2.CARDKEYDW) != -1)
                {
                    dan.Add(DDZBigBangCardHelperVersion2.CARDKEYDW);
                    return dan;
                }
            }

            foreach (int k in cardkeys)
            {
                if (k != _exceptCard && cardsStat[k] == 2 && -1 == lianduis.IndexOf(k) && -1 == tempexceptkeys.IndexOf(k))
                {
                    dan.Add(cardsDict[k][0]);
                    return dan;
                }
            }
            // i + 1 is the card count sought, 1 to 3, in runs flagged as containing a four-plus
            // key.
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < bhShunziKeyLists.Count; j++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[j])
                    {
                        if (bhlszKey != _exceptCard && cardsStat[bhlszKey] == i + 1 && zhastateList[j])
                        {
                            dan.Add(cardsDict[bhlszKey][0]);
                            return dan;
                        }
                    }
                }
            }
            foreach (int k in cardkeys)
            {
                if (k != _exceptCard && cardsStat[k] == 3 && -1 == lianduis.IndexOf(k) && -1 == feijis.IndexOf(k) && -1 == tempexceptkeys.IndexOf(k))
                {
                    dan.Add(cardsDict[k][0]);
                    return dan;
                }

            }
            // Unflagged runs are scanned in three passes: two-card keys, then three-card keys,
            // then one-card keys.
            for (int j = 0; j < bhShunziKeyLists.Count; j++)
            {
                foreach (int bhlszKey in bhShunziKeyLists[j])
                {
                    if (bhlszKey != _exceptCard && cardsStat[bhlszKey] == 2 && !zhastateList[j])
                    {
                        dan.Add(cardsDict[bhlszKey][0]);
                        return dan;
                    }
                }
            }
            for (int j = 0; j < bhShunziKeyLists.Count; j++)
            {
                foreach (int bhlszKey in bhShunziKeyLists[j])
                {
                    if (bhlszKey != _exceptCard && cardsStat[bhlszKey] == 3 && !zhastateList[j])
                    {
                        dan.Add(cardsDict[bhlszKey][0]);
                        return dan;
                    }
                }
            }
            for (int j = 0; j < bhShunziKeyLists.Count; j++)
            {
                foreach (int bhlszKey in bhShunziKeyLists[j])
                {
                    if (bhlszKey != _exceptCard && cardsStat[bhlszKey] == 1 && !zhastateList[j])
                    {
                        dan.Add(cardsDict[bhlszKey][0]);
                        return dan;
                    }
                }
            }
            foreach (int k in lianduis)
            {
                if (k != _exceptCard && cardsStat[k] == 2)
                {
                    dan.Add(cardsDict[k][0]);
                    return dan;
                }
            }
            foreach (int k in lianduis)
            {
                if (k != _exceptCard && cardsStat[k] == 3)
                {
                    dan.Add(cardsDict[k][0]);
                    return dan;
                }
            }
            foreach (int k in cardkeys)
            {
                if (k != _exceptCard && cardsStat[k] == 3 && feijis.IndexOf(k) != -1)
                {
                    dan.Add(cardsDict[k][0]);
                    return dan;
                }
            }
            return dan;
        }

        //三带二规则
        static public List<List<int>> GetSanDai2TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Builds three-plus-two replies. First, each three-card key above cardvalue with the
            // pair from choiceDuiForSandai; then all of GetAllZha's groups. If the first stage
            // found nothing, each three-card key is combined with two ids from another key holding
            // four or more, or else with the CARDKEYXW and CARDKEYDW ids when both are held.
            // Finally, three ids of each key above cardvalue with four or more cards are offered
            // with a pair. A candidate is dropped when its pair shares the main key.
            List<List<int>> tips = new List<List<int>>();
            List<int> dui;

            bool hasWangFire;
            hasWangFire = DDZBigBangCardHelperVersion2.CheckWangFire(cardsStat);

            foreach (int k in cardkeys)
            {
                if (k > cardvalue && cardsStat[k] == 3)
                {
                    dui = choiceDuiForSandai(cardsDict, cardsStat, cardkeys, k);
                    // Checking dui[0] is enough, because choiceDuiForSandai always takes both ids
                    // from one key.
                    if (dui.Count >= 2 && k != DDZBigBangCardHelperVersion2.GetCardKey(dui[0]))
                    {
                        List<int> trip = new List<int>();
                        trip.Add(cardsDict[k][0]);
                        trip.Add(cardsDict[k][1]);
                        trip.Add(cardsDict[k][2]);
                        trip.Add(dui[0]);
                        trip.Add(dui[1]);
                        tips.Add(trip);
                    }
                }
            }
            // Captured before GetAllZha's groups are appended, so those groups do not suppress the
            // fallback below.
            bool shoudChaidui = tips.Count == 0;
            List<List<int>> zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> ll in zhas)
            {
                tips.Add(ll);
            }
            if (shoudChaidui)
            {
                bool hadk3 = true;
                foreach (int k in cardkeys)
                {
                    if (k > cardvalue && cardsStat[k] == 3)
                    {
                        foreach (int k1 in cardkeys)
                        {
                            // Two ids split from another key holding four or more form the pair.
                            // Each such key combines with each eligible three-card key.
                            if (k != k1 && cardsStat[k1] >= 4)
                            {
                                List<int> k3d1 = new List<int>();
                                k3d1.Add(cardsDict[k][0]);
                                k3d1.Add(cardsDict[k][1]);
                                k3d1.Add(cardsDict[k][2]);
                                k3d1.Add(cardsDict[k1][0]);
                                k3d1.Add(cardsDict[k1][1]);
                                tips.Add(k3d1);
                                hadk3 = false;
                            }
                        }
                    }

                }
                // With no such key, and both keys above CARDKEYE held, the pair is the CARDKEYXW
                // and CARDKEYDW ids.
                if (hasWangFire && hadk3)
                {
                    foreach (int k in cardkeys)
                    {
                        if (k > cardvalue && cardsStat[k] == 3)
                        {
                            List<int> k3d1 = new List<int>();
                            k3d1.Add(cardsDict[k][0]);
                            k3d1.Add(cardsDict[k][1]);
                            k3d1.Add(cardsDict[k][2]);
                            k3d1.Add(DDZBigBangCardHelperVersion2.CARDKEYXW);
                            k3d1.Add(DDZBigBangCardHelperVersion2.CARDKEYDW);
                            tips.Add(k3d1);
                        }
                    }
                }

            }
            foreach (int k in cardkeys)
            {
                // Keys holding four or more above cardvalue contribute their first three ids plus
                // a pair chosen with those three removed.
                if (cardsStat[k] >= 4 && k > cardvalue)
                {
                    dui = choiceDuiForSandai(cardsDict, cardsStat, cardkeys, k);
                    if (dui.Count >= 2 && k != DDZBigBangCardHelperVersion2.GetCardKey(dui[0]))
                    {
                        List<int> trip = new List<int>();
                        trip.Add(cardsDict[k][0]);
                        trip.Add(cardsDict[k][1]);
                        trip.Add(cardsDict[k][2]);
                        trip.Add(dui[0]);
                        trip.Add(dui[1]);
                        tips.Add(trip);
                    }
                }
            }

            return tips;
        }

        //单顺规则
        static public List<List<int>> GetDanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Builds straight replies of exactly outcardcount ids whose lowest key beats
            // cardvalue. Windows with at least half single-card keys come first, then all of
            // GetAllZha's groups, then the other windows from bhlsz. GetHeliShunziKeys makes every
            // window at least five keys long and ending no higher than CARDKEYA.
            List<List<int>> tips = new List<List<int>>();
            List<int> excpt = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();

            List<List<int>> hlsz = GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out excpt);
            List<int> lianduis = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduis);
            List<int> feijis = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijis);

            for (int i = 0; i < hlsz.Count; i++)
            {
                // Each window lists its ids from the lowest key up, so element 0 gives the lowest
                // key. Example: upcards keys 5 to 9 give cardvalue 5; a held five-id window 6..10
                // passes, while 4..8 does not.
                if (hlsz[i].Count == outcardcount && DDZBigBangCardHelperVersion2.GetCardKey(hlsz[i][0]) > cardvalue)
                {
                    tips.Add(hlsz[i]);
                }
            }
            List<List<int>> zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> ll in zhas)
            {
                tips.Add(ll);
            }


            // Windows with fewer than half single-card keys come after GetAllZha's groups.
            foreach (List<int> l in bhlsz)
            {
                if (l.Count == outcardcount && DDZBigBangCardHelperVersion2.GetCardKey(l[0]) > cardvalue)
                {
                    tips.Add(l);
                }
            }

            return tips;
        }

        //双顺规则
        static public List<List<int>> GetShuangShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Builds pair-run replies of exactly outcardcount ids, two per key, whose lowest key
            // is above cardvalue. The order is: runs of keys holding exactly two; runs that
            // include a three-card key; all of GetAllZha's groups; then runs that take two cards
            // from a four-plus key. The three run lists cannot overlap, because each is defined by
            // the largest count in its run. Example: against pairs at keys 5, 6, 7 (cardvalue 5,
            // six ids), held pairs at 6, 7, 8 give one six-id tip.
            List<List<int>> tips = new List<List<int>>();
            List<int> excpt = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();

            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out excpt);
            List<int> lianduis = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduis);
            List<int> feijis = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijis);

            var just2s = GetLianduisJust2(cardkeys, cardsDict, cardsStat);
            if (just2s.Count > 0)
            {
                for (int i = 0; i < just2s.Count; i++)
                {
                    // Length is compared in ids, so a three-key pair run needs Count 6.
                    if (just2s[i].Count == outcardcount && GetCardKey(just2s[i][0]) > cardvalue)
                    {
                        tips.Add(just2s[i]);
                    }
                }
            }

            var in3s = GetLianduisInclude3(cardkeys, cardsDict, cardsStat);
            if (in3s.Count > 0)
            {
                for (int i = 0; i < in3s.Count; i++)
                {
                    if (in3s[i].Count == outcardcount && GetCardKey(in3s[i][0]) > cardvalue)
                    {
                        tips.Add(in3s[i]);
                    }
                }
            }
            List<List<int>> zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> ll in zhas)
            {
                tips.Add(ll);
            }
            var in4s = GetLianduisInclude4(cardkeys, cardsDict, cardsStat);
            if (in4s.Count > 0)
            {
                for (int i = 0; i < in4s.Count; i++)
                {
                    if (in4s[i].Count == outcardcount && GetCardKey(in4s[i][0]) > cardvalue)
                    {
                        tips.Add(in4s[i]);
                    }
                }
            }

            return tips;
        }

        //三顺规则
        static public List<List<int>> GetSanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Builds triple-run replies of exactly outcardcount ids, three per key, whose lowest
            // key is above cardvalue. Runs of exactly-three keys are offered in two passes. The
            // first pass takes runs whose outside neighbours are not exactly-three keys; the
            // second takes those that cut into a longer run. Then come GetAllZha's groups, then
            // runs that take three cards from a four-plus key.
            List<List<int>> tips = new List<List<int>>();
            List<int> excpt = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();

            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out excpt);
            List<int> lianduis = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduis);
            List<int> feijis = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijis);

            var just3s = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (just3s.Count > 0)
            {
                for (int i = 0; i < just3s.Count; i++)
                {
                    // GetFeijiKeyNum checks the key just below the run, with 0 meaning absent. A
                    // count of exactly 3 there means this window is the tail of a longer
                    // exactly-three run.
                    if (just3s[i].Count == outcardcount && GetCardKey(just3s[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(just3s[i][0]) - 1) != 3)
                    {
                        // The key just above must not hold exactly three, unless it is CARDKEYE,
                        // which can never extend a run. Example for a two-key play: with
                        // three-card keys at 5 and 6 only, keys 4 and 7 are not three-card keys,
                        // so 5..6 passes here. With 5, 6 and 7, both 5..6 and 6..7 fail and are
                        // added by the next loop.
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(just3s[i][just3s[i].Count - 1]) + 1) != 3 || GetCardKey(just3s[i][just3s[i].Count - 1]) + 1 == DDZBigBangCardHelperVersion2.CARDKEYE)
                        {
                            tips.Add(just3s[i]);
                        }
                    }
                }
            }
            if (just3s.Count > 0)
            {
                for (int i = 0; i < just3s.Count; i++)
                {
                    if (just3s[i].Count == outcardcount && GetCardKey(just3s[i][0]) > cardvalue)
                    {
                        // The exact complement of the previous test, so every matching window is
                        // listed once across the two loops.
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(just3s[i][0]) - 1) == 3 || (GetFeijiKeyNum(cardsStat, GetCardKey(just3s[i][just3s[i].Count - 1]) + 1) == 3 && GetCardKey(just3s[i][just3s[i].Count - 1]) + 1 != DDZBigBangCardHelperVersion2.CARDKEYE))
                        {
                            tips.Add(just3s[i]);
                        }
                    }
                }
            }

            List<List<int>> zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> ll in zhas)
            {
                tips.Add(ll);
            }

            var in4s = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (in4s.Count > 0)
            {
                for (int i = 0; i < in4s.Count; i++)
                {
                    if (in4s[i].Count == outcardcount && GetCardKey(in4s[i][0]) > cardvalue)
                    {
                        tips.Add(in4s[i]);
                    }
                }
            }

            return tips;
        }

        //飞机带对选牌规则
        static public List<int> choiceDuiForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
        {
            // Chooses attachment pairs for a triple run, one pair per distinct key in feijiCards.
            // It works on clones with three ids of each run key removed, and returns empty if any
            // run key holds fewer than three cards. The stages follow choiceDuiForSandai, except
            // that the first one also accepts two-card keys that belong to pair runs. Every stage
            // adds both ids of one key and stops at count, so the result has an even number of
            // ids, up to count. Callers reject a shorter result.
            List<int> dui = new List<int>();
            List<int> feijiNums = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone<Dictionary<int, List<int>>>(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone<Dictionary<int, int>>(_cardsStat);
            List<int> cardkeys = GameUtils.Clone<List<int>>(_cardkeys);
            List<int> feijiKeys = new List<int>();
            // Reduces the run's ids to distinct keys; six ids for keys 7 and 8 give [7, 8].
            foreach (int fj in feijiCards)
            {
                int fjv = GetCardKey(fj);
                if (feijiKeys.IndexOf(fjv) == -1)
                {
                    feijiKeys.Add(fjv);
                }
            }
            foreach (int fjv in feijiKeys)
            {
                // Returns the still-empty list before any later key is processed.
                if (cardsStat[fjv] < 3)
                {
                    return dui;
                }
                cardsStat[fjv] -= 3;
                if (cardsStat[fjv] == 0)
                {
                    cardsDict.Remove(fjv);
                    cardkeys.Remove(fjv);
                }
                else
                {
                    cardsDict[fjv].RemoveRange(0, 3);
                }
            }
            // Two ids per run key: a two-key run needs four ids, that is, two pairs.
            int count = feijiKeys.Count * 2;
            List<int> excpt = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhastateList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out excpt);
            List<List<int>> bhShunziKeyLists = GetShunziKeyList(excpt, cardsStat, out zhastateList);
            List<int> lianduis = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduis);
            List<int> feijis = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijis);

            foreach (int k in cardkeys)
            {
                if (dui.Count == count)
                {
                    break;
                }
                // First stage: two-card keys outside the run and outside kept straight windows, in
                // ascending key order.
                if (-1 == feijiKeys.IndexOf(k) && cardsStat[k] == 2 && -1 == excpt.IndexOf(k))
                {
                    DDZBigBangCardHelperVersion2.AddIntNumToList(dui, cardsDict[k][0]);
                    DDZBigBangCardHelperVersion2.AddIntNumToList(dui, cardsDict[k][1]);
                }
            }

            if (dui.Count < count)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (dui.Count == count)
                        {
                            break;
                        }
                        if (cardsStat[bhlszKey] == 2 && zhastateList[i])
                        {
                            AddIntNumToList(dui, cardsDict[bhlszKey][0]);
                            AddIntNumToList(dui, cardsDict[bhlszKey][1]);
                        }
                    }
                }
            }
            if (dui.Count < count)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (dui.Count == count)
                        {
                            break;
                        }
                        if (cardsStat[bhlszKey] == 3 && zhastateList[i])
                        {
                            AddIntNumToList(dui, cardsDict[bhlszKey][0]);
                            AddIntNumToList(dui, cardsDict[bhlszKey][1]);
                        }
                    }
                }
            }
            if (dui.Count < count)
            {
                foreach (int k in cardkeys)
                {
                    if (dui.Count == count)
                    {
                        break;
                    }
                    // Loose three-card keys, outside the run, pair runs, triple runs and kept
                    // straight windows, give two ids each.
                    if (-1 == feijiKeys.IndexOf(k) && cardsStat[k] == 3 && -1 == lianduis.IndexOf(k) && -1 == feijis.IndexOf(k) && -1 == excpt.IndexOf(k))
                    {
                        AddIntNumToList(dui, cardsDict[k][0]);
                        AddIntNumToList(dui, cardsDict[k][1]);
                    }
                }
            }
            if (dui.Count < count)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (dui.Count == count)
                        {
                            break;
                        }
                        if (cardsStat[bhlszKey] == 3 && !zhastateList[i])
                        {
                            AddIntNumToList(dui, cardsDict[bhlszKey][0]);
                            AddIntNumToList(dui, cardsDict[bhlszKey][1]);
                        }
                    }
                }
            }
            if (dui.Count < count)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (dui.Count == count)
                        {
                            break;
                        }
                        if (cardsStat[bhlszKey] == 2 && !zhastateList[i])
                        {
                            AddIntNumToList(dui, cardsDict[bhlszKey][0]);
                            AddIntNumToList(dui, cardsDict[bhlszKey][1]);
                        }
                    }
                }
            }
            if (dui.Count < count)
            {
                foreach (int k in lianduis)
                {
                    if (dui.Count == count)
                    {
                        break;
                    }
                    if (cardsStat[k] == 2)
                    {
                        AddIntNumToList(dui, cardsDict[k][0]);
                        AddIntNumToList(dui, cardsDict[k][1]);
                    }
                }
            }
            if (dui.Count < count)
            {
                foreach (int k in lianduis)
                {
                    if (dui.Count == count)
                    {
                        break;
                    }
                    if (cardsStat[k] == 3)
                    {
                        AddIntNumToList(dui, cardsDict[k][0]);
                        AddIntNumToList(dui, cardsDict[k][1]);
                    }
                }
            }
            if (dui.Count < count && feijis.Count > 0)
            {
                foreach (int k in feijis)
                {
                    if (dui.Count == count)
                    {
                        break;
                    }
                    if (cardsStat[k] == 3)
                    {
                        AddIntNumToList(dui, cardsDict[k][0]);
                        AddIntNumToList(dui, cardsDict[k][1]);
                    }
                }
            }
            return dui;
        }

        //飞机带单选牌规则
        static public List<int> choiceDanzhangForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
        {
            // Chooses single attachments for a triple run, one per distinct run key. After
            // removing three ids of each run key from clones, it gathers every loose single that
            // is not CARDKEYXW or CARDKEYDW. When not both keys above CARDKEYE are held, it also
            // adds one of CARDKEYXW or CARDKEYDW. If that reaches the needed count, the first
            // count ids are returned. Otherwise all of them are kept and the shortfall is filled
            // stage by stage, taking one, two or three ids from a key as leftcount allows. The
            // result can be shorter than needed; callers test its length.
            List<int> dan = new List<int>();

            List<int> feijiNums = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone<Dictionary<int, List<int>>>(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone<Dictionary<int, int>>(_cardsStat);
            List<int> cardkeys = GameUtils.Clone<List<int>>(_cardkeys);
            List<int> feijiKeys = new List<int>();
            foreach (int fj in feijiCards)
            {
                int fjv = GetCardKey(fj);
                if (feijiKeys.IndexOf(fjv) == -1)
                {
                    feijiKeys.Add(fjv);
                }
            }
            foreach (int fjv in feijiKeys)
            {
                if (cardsStat[fjv] < 3)
                {
                    return dan;
                }
                cardsStat[fjv] -= 3;
                if (cardsStat[fjv] == 0)
                {
                    cardsDict.Remove(fjv);
                    cardkeys.Remove(fjv);
                }
                else
                {
                    cardsDict[fjv].RemoveRange(0, 3);
                }
            }
            // One attachment per run key: a run of keys 7 and 8 needs two.
            int count = feijiKeys.Count;
            List<int> tempexceptkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhastateList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out tempexceptkeys);
            List<List<int>> bhShunziKeyLists = GetShunziKeyList(tempexceptkeys, cardsStat, out zhastateList);
            List<int> lianduis = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduis);
            List<int> feijis = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijis);

            bool hasWangFire;

            // Read from the unreduced _cardsStat; the removal above touches only the run's keys.
            hasWangFire = DDZBigBangCardHelperVersion2.CheckWangFire(_cardsStat);

            foreach (int k in cardkeys)
            {
                // Collects every qualifying single, not just count of them. The else branch at the
                // end trims any surplus.
                if (feijiKeys.IndexOf(k) == -1 && k != DDZBigBangCardHelperVersion2.CARDKEYXW && k != DDZBigBangCardHelperVersion2.CARDKEYDW && cardsStat[k] == 1 && -1 == tempexceptkeys.IndexOf(k))
                {
                    AddIntNumToList(dan, cardsDict[k][0]);
                }
            }
            if (!hasWangFire)
            {
                if (cardkeys.IndexOf(DDZBigBangCardHelperVersion2.CARDKEYXW) != -1)
                {
                    AddIntNumToList(dan, DDZBigBangCardHelperVersion2.CARDKEYXW);
                }
                else if (cardkeys.IndexOf(DDZBigBangCardHelperVersion2.CARDKEYDW) != -1)
                {
                    AddIntNumToList(dan, DDZBigBangCardHelperVersion2.CARDKEYDW);
                }
            }
            // Shortfall path: feijiNums starts with every collected single, and leftcount tracks
            // how many more ids are wanted.
            if (dan.Count < count)
            {
                int leftcount;
                for (int i = 0; i < dan.Count; i++)
                {
                    feijiNums.Add(dan[i]);
                }
                leftcount = count - dan.Count;
                if (leftcount > 0)
                {
                    foreach (int k in cardkeys)
                    {
                        // A loose two-card key gives one id when one is missing and both when two
                        // or more are.
                        if (feijiKeys.IndexOf(k) == -1 && cardsStat[k] == 2 && -1 == lianduis.IndexOf(k) && -1 == tempexceptkeys.IndexOf(k))
                        {
                            if (leftcount == 0)
                            {
                                break;
                            }
                            else if (leftcount == 1)
                            {
                                AddIntNumToList(feijiNums, cardsDict[k][0]);
                                leftcount--;
                            }
                            else if (leftcount >= 2)
                            {
                                AddIntNumToList(feijiNums, cardsDict[k][0]);
                                AddIntNumToList(feijiNums, cardsDict[k][1]);
                                leftcount -= 2;
                            }
                        }
                    }

                    if (leftcount > 0)
                    {
                        for (int i = 0; i < bhShunziKeyLists.Count; i++)
                        {
                            foreach (int bhlszKey in bhShunziKeyLists[i])
                            {
                                // One-card keys of straight runs flagged for a four-plus key, one
                                // id each.
                                if (feijiKeys.IndexOf(bhlszKey) == -1 && leftcount > 0 && cardsStat[bhlszKey] == 1 && zhastateList[i])
                                {
                                    AddIntNumToList(feijiNums, cardsDict[bhlszKey][0]);
                                    leftcount--;
                                }
                            }
                        }
                    }
                    if (leftcount > 0)
                    {
                        for (int i = 0; i < bhShunziKeyLists.Count; i++)
                        {
                            foreach (int bhlszKey in bhShunziKeyLists[i])
                            {
                                if (feijiKeys.IndexOf(bhlszKey) == -1 && cardsStat[bhlszKey] == 2 && zhastateList[i])
                                {
                                    if (leftcount == 0)
                                    {
                                        break;
                                    }
                                    else if (leftcount == 1)
                                    {
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][0]);
                                        leftcount--;
                                    }
                                    else if (leftcount >= 2)
                                    {
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][0]);
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][1]);
                                        leftcount -= 2;
                                    }
                                }
                            }
                        }
                    }
                    if (leftcount > 0)
                    {
                        for (int i = 0; i < bhShunziKeyLists.Count; i++)
                        {
                            foreach (int bhlszKey in bhShunziKeyLists[i])
                            {
                                // Three-card keys of flagged runs can give one, two or all three
                                // ids, to match leftcount.
                                if (feijiKeys.IndexOf(bhlszKey) == -1 && cardsStat[bhlszKey] == 3 && zhastateList[i])
                                {
                                    if (leftcount == 0)
                                    {
                                        break;
                                    }
                                    else if (leftcount == 1)
                                    {
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][0]);
                                        leftcount--;
                                    }
                                    else if (leftcount == 2)
                                    {
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][0]);
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][1]);
                                        leftcount -= 2;
                                    }
                                    else if (leftcount >= 3)
                                    {
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][0]);
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][1]);
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][2]);
                                        leftcount -= 3;
                                    }
                                }
                            }
                        }
                    }
                    if (leftcount > 0)
                    {
                        foreach (int k in cardkeys)
                        {
                            // Loose three-card keys, outside the run, pair runs, triple runs and
                            // kept straight windows.
                            if (feijiKeys.IndexOf(k) == -1 && cardsStat[k] == 3 && -1 == lianduis.IndexOf(k) && -1 == feijis.IndexOf(k) && -1 == tempexceptkeys.IndexOf(k))
                            {
                                if (leftcount == 0)
                                {
                                    break;
                                }
                                else if (leftcount == 1)
                                {
                                    AddIntNumToList(feijiNums, cardsDict[k][0]);
                                    leftcount--;
                                }
                                else if (leftcount == 2)
                                {
                                    AddIntNumToList(feijiNums, cardsDict[k][0]);
                                    AddIntNumToList(feijiNums, cardsDict[k][1]);
                                    leftcount -= 2;
                                }
                                else if (leftcount >= 3)
                                {
                                    AddIntNumToList(feijiNums, cardsDict[k][0]);
                                    AddIntNumToList(feijiNums, cardsDict[k][1]);
                                    AddIntNumToList(feijiNums, cardsDict[k][2]);
                                    leftcount -= 3;
                                }
                            }

                        }
                    }
                    // Another pass over flagged runs for two-card keys, taking one or two ids as
                    // leftcount allows.
                    if (leftcount > 0)
                    {
                        for (int i = 0; i < bhShunziKeyLists.Count; i++)
                        {
                            foreach (int bhlszKey in bhShunziKeyLists[i])
                            {
                                if (feijiKeys.IndexOf(bhlszKey) == -1 && cardsStat[bhlszKey] == 2 && zhastateList[i])
                                {
                                    if (leftcount == 0)
                                    {
                                        break;
                                    }
                                    else if (leftcount == 1)
                                    {
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][0]);
                                        leftcount--;
                                    }
                                    else if (leftcount >= 2)
                                    {
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][0]);
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][1]);
                                        leftcount -= 2;
                                    }

                                }
                            }
                        }
                    }
                    if (leftcount > 0)
                    {
                        for (int i = 0; i < bhShunziKeyLists.Count; i++)
                        {
                            foreach (int bhlszKey in bhShunziKeyLists[i])
                            {
                                if (feijiKeys.IndexOf(bhlszKey) == -1 && cardsStat[bhlszKey] == 3 && zhastateList[i])
                                {
                                    if (leftcount == 0)
                                    {
                                        break;
                                    }
                                    else if (leftcount == 1)
                                    {
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][0]);
                                        leftcount--;
                                    }
                                    else if (leftcount == 2)
                                    {
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][0]);
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][1]);
                                        leftcount -= 2;
                                    }
                                    else if (leftcount >= 3)
                                    {
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][0]);
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][1]);
                                        AddIntNumToList(feijiNums, cardsDict[bhlszKey][2]);
                                        leftcount -= 3;
                                    }
                                }
                            }
                        }
                    }
                    if (leftcount > 0)
                    {
                        for (int i = 0; i < bhShunziKeyLists.Count; i++)
                        {
                            foreach (int bhlszKey in bhShunziKeyLists[i])
                            {
                                if (feijiKeys.IndexOf(bhlszKey) == -1 && leftcount > 0 && cardsStat[bhlszKey] == 1 && zhastateList[i])
                                {
                                    AddIntNumToList(feijiNums, cardsDict[bhlszKey][0]);
                                    leftcount--;
                                }
                            }
                        }
                    }
                    if (leftcount > 0)
                    {
                        // Pair-run keys holding two cards, then, in the next loop, those holding
                        // three.
                        foreach (int k in lianduis)
                        {
                            if (feijiKeys.IndexOf(k) == -1 && cardsStat[k] == 2)
                            {
                                if (leftcount == 0)
                                {
                                    break;
                                }
                                else if (leftcount == 1)
                                {
                                    AddIntNumToList(feijiNums, cardsDict[k][0]);
                                    leftcount--;
                                }
                                else if (leftcount >= 2)
                                {
                                    AddIntNumToList(feijiNums, cardsDict[k][0]);
                                    AddIntNumToList(feijiNums, cardsDict[k][1]);
                                    leftcount -= 2;
                                }
                            }
                        }
                    }
                    if (leftcount > 0)
                    {
                        foreach (int k in lianduis)
                        {
                            if (feijiKeys.IndexOf(k) == -1 && cardsStat[k] == 3)
                            {
                                if (leftcount == 0)
                                {
                                    break;
                                }
                                else if (leftcount == 1)
                                {
                                    AddIntNumToList(feijiNums, cardsDict[k][0]);
                                    leftcount--;
                                }
                                else if (leftcount == 2)
                                {
                                    AddIntNumToList(feijiNums, cardsDict[k][0]);
                                    AddIntNumToList(feijiNums, cardsDict[k][1]);
                                    leftcount -= 2;
                                }
                                else if (leftcount >= 3)
                                {
                                    AddIntNumToList(feijiNums, cardsDict[k][0]);
                                    AddIntNumToList(feijiNums, cardsDict[k][1]);
                                    AddIntNumToList(feijiNums, cardsDict[k][2]);
                                    leftcount -= 3;
                                }
                            }
                        }
                    }
                    if (leftcount > 0)
                    {
                        // Final stage: triple-run keys holding exactly three cards.
                        foreach (int k in feijis)
                        {
                            if (feijiKeys.IndexOf(k) == -1 && cardsStat[k] == 3)
                            {
                                if (leftcount == 0)
                                {
                                    break;
                                }
                                else if (leftcount == 1)
                                {
                                    AddIntNumToList(feijiNums, cardsDict[k][0]);
                                    leftcount--;
                                }
                                else if (leftcount == 2)
                                {
                                    AddIntNumToList(feijiNums, cardsDict[k][0]);
                                    AddIntNumToList(feijiNums, cardsDict[k][1]);
                                    leftcount -= 2;
                                }
                                else if (leftcount >= 3)
                                {
                                    AddIntNumToList(feijiNums, cardsDict[k][0]);
                                    AddIntNumToList(feijiNums, cardsDict[k][1]);
                                    AddIntNumToList(feijiNums, cardsDict[k][2]);
                                    leftcount -= 3;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Enough singles were found, so the first count are taken. They follow ascending
                // key order, with any CARDKEYXW or CARDKEYDW id last. Example: count 2 and singles
                // at keys 3, 9 and 11 give the ids for 3 and 9.
                for (int i = 0; i < count; i++)
                {
                    feijiNums.Add(dan[i]);
                }
            }
            return feijiNums;
        }

        //飞机带单规则
        static public List<List<int>> GetFeijiDaiDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Builds replies of a triple run plus single attachments, exactly outcardcount ids in
            // total. Each key of the run accounts for four ids, so outcardcount / 4 is both the
            // number of run keys and of attachments: eight ids means two keys and two attachments.
            // Candidate runs come from GetFeijisJust3 in the same two passes as
            // GetSanShunTipBySort, then GetAllZha's groups, then runs drawing on four-plus keys.
            // Each run gets attachments from choiceDanzhangForFeiji and is kept only with exactly
            // feijicount attachments and no id shared with the run.
            List<List<int>> tips = new List<List<int>>();
            int feijicount = outcardcount / 4;
            List<int> fj;

            List<List<int>> just3s = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (just3s.Count > 0)
            {
                for (int i = 0; i < just3s.Count; i++)
                {
                    // The length test counts ids: six run ids plus two attachments equal eight.
                    if (just3s[i].Count + feijicount == outcardcount && GetCardKey(just3s[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(just3s[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(just3s[i][just3s[i].Count - 1]) + 1) != 3 || GetCardKey(just3s[i][just3s[i].Count - 1]) + 1 == DDZBigBangCardHelperVersion2.CARDKEYE)
                        {
                            List<int> temptting = new List<int>();
                            fj = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, just3s[i]);
                            if (fj.Count == feijicount)
                            {
                                // temptting collects run ids while checking for overlap. A
                                // candidate with any overlap is dropped together with its partial
                                // list.
                                bool hascommon = false;
                                foreach (int v in just3s[i])
                                {
                                    temptting.Add(v);
                                    if (fj.IndexOf(v) != -1)
                                    {
                                        hascommon = true;
                                        break;
                                    }
                                }
                                if (!hascommon)
                                {

                                    foreach (int v in fj)
                                    {
                                        temptting.Add(v);
                                    }
                                    tips.Add(temptting);

                                }
                            }
                        }
                    }
                }

                for (int i = 0; i < just3s.Count; i++)
                {
                    if (just3s[i].Count + feijicount == outcardcount && GetCardKey(just3s[i][0]) > cardvalue)
                    {
                        // Windows that cut into a longer exactly-three run: the complement of the
                        // first pass.
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(just3s[i][0]) - 1) == 3 || (GetFeijiKeyNum(cardsStat, GetCardKey(just3s[i][just3s[i].Count - 1]) + 1) == 3 && GetCardKey(just3s[i][just3s[i].Count - 1]) + 1 != DDZBigBangCardHelperVersion2.CARDKEYE))
                        {
                            List<int> temptting = new List<int>();
                            fj = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, just3s[i]);
                            if (fj.Count == feijicount)
                            {
                                bool hascommon = false;
                                foreach (int v in just3s[i])
                                {
                                    temptting.Add(v);
                                    if (fj.IndexOf(v) != -1)
                                    {
                                        hascommon = true;
                                        break;
                                    }
                                }
                                if (!hascommon)
                                {
                                    foreach (int v in fj)
                                    {
                                        temptting.Add(v);
                                    }
                                    tips.Add(temptting);

                                }
                            }
                        }
                    }
                }
            }

            List<List<int>> zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> ll in zhas)
            {
                tips.Add(ll);
            }

            // Runs that include a four-plus key come last. choiceDanzhangForFeiji removes only
            // three of that key's ids, and its leftover id is excluded there by the run-key test.
            List<List<int>> just4s = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (just4s.Count > 0)
            {
                for (int i = 0; i < just4s.Count; i++)
                {
                    if (just4s[i].Count + feijicount == outcardcount && GetCardKey(just4s[i][0]) > cardvalue)
                    {
                        List<int> temptting = new List<int>();
                        fj = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, just4s[i]);
                        if (fj.Count == feijicount)
                        {
                            bool hascommon = false;
                            foreach (int v in just4s[i])
                            {
                                temptting.Add(v);
                                if (fj.IndexOf(v) != -1)
                                {
                                    hascommon = true;
                                    break;
                                }
                            }
                            if (!hascommon)
                            {

                                foreach (int v in fj)
                                {
                                    temptting.Add(v);
                                }
                                tips.Add(temptting);

                            }
                        }
                    }
                }
            }

            return tips;
        }

        //飞机带双规则
        static public List<List<int>> GetFeijiDaiDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Builds replies of a triple run plus attachment pairs. Each run key plus one pair is
            // five ids, so outcardcount / 5 is the number of run keys and twice that is the number
            // of attachment ids; ten ids means two keys and two pairs. The structure matches
            // GetFeijiDaiDanTipBySort, with choiceDuiForFeiji supplying the pairs.
            List<List<int>> tips = new List<List<int>>();
            int feijicount = outcardcount / 5;
            List<int> fj;

            List<List<int>> just3s = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (just3s.Count > 0)
            {
                for (int i = 0; i < just3s.Count; i++)
                {
                    // Example: two run keys give six ids, plus 2 * 2 attachment ids, for ten.
                    if (just3s[i].Count + feijicount * 2 == outcardcount && GetCardKey(just3s[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(just3s[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(just3s[i][just3s[i].Count - 1]) + 1) != 3 || GetCardKey(just3s[i][just3s[i].Count - 1]) + 1 == DDZBigBangCardHelperVersion2.CARDKEYE)
                        {
                            List<int> temptting = new List<int>();
                            fj = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, just3s[i]);
                            // choiceDuiForFeiji may return fewer ids than needed; such candidates
                            // are skipped.
                            if (fj.Count == feijicount * 2)
                            {
                                bool hascommon = false;
                                foreach (int v in just3s[i])
                                {
                                    temptting.Add(v);
                                    if (fj.IndexOf(v) != -1)
                                    {
                                        hascommon = true;
                                        break;
                                    }
                                }
                                if (!hascommon)
                                {

                                    foreach (int v in fj)
                                    {
                                        temptting.Add(v);
                                    }
                                    tips.Add(temptting);

                                }
                            }
                        }
                    }
                }

                for (int i = 0; i < just3s.Count; i++)
                {
                    if (just3s[i].Count + feijicount * 2 == outcardcount && GetCardKey(just3s[i][0]) > cardvalue)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(just3s[i][0]) - 1) == 3 || (GetFeijiKeyNum(cardsStat, GetCardKey(just3s[i][just3s[i].Count - 1]) + 1) == 3 && GetCardKey(just3s[i][just3s[i].Count - 1]) + 1 != DDZBigBangCardHelperVersion2.CARDKEYE))
                        {
                            List<int> temptting = new List<int>();
                            fj = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, just3s[i]);
                            if (fj.Count == feijicount * 2)
                            {
                                bool hascommon = false;
                                foreach (int v in just3s[i])
                                {
                                    temptting.Add(v);
                                    if (fj.IndexOf(v) != -1)
                                    {
                                        hascommon = true;
                                        break;
                                    }
                                }
                                if (!hascommon)
                                {
                                    foreach (int v in fj)
                                    {
                                        temptting.Add(v);
                                    }
                                    tips.Add(temptting);

                                }
                            }
                        }
                    }
                }
            }

            List<List<int>> zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> ll in zhas)
            {
                tips.Add(ll);
            }

            // Runs that include a four-plus key, offered after GetAllZha's groups with the same
            // attachment and overlap tests.
            List<List<int>> just4s = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (just4s.Count > 0)
            {
                for (int i = 0; i < just4s.Count; i++)
                {
                    if (just4s[i].Count + feijicount * 2 == outcardcount && GetCardKey(just4s[i][0]) > cardvalue)
                    {
                        List<int> temptting = new List<int>();
                        fj = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, just4s[i]);
                        if (fj.Count == feijicount * 2)
                        {
                            bool hascommon = false;
                            foreach (int v in just4s[i])
                            {
                                if (fj.IndexOf(v) != -1)
                                {
                                    hascommon = true;
                                    break;
                                }
                                temptting.Add(v);
                            }
                            if (!hascommon)
                            {
                                foreach (int v in fj)
                                {
                                    temptting.Add(v);
                                }
                                tips.Add(temptting);
                            }

                        }
                    }
                }
            }
            return tips;
        }

        //四带二（单）选牌规则
        static public List<int> choiceDanzhangForSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            // Chooses two attachment ids for four cards of key _exceptCard, working on clones with
            // those four removed. It first collects up to two loose singles that are not CARDKEYXW
            // or CARDKEYDW. If still short, and not both keys above CARDKEYE are held, it adds one
            // of CARDKEYXW or CARDKEYDW. Two singles found are returned as they are. One found is
            // topped up with one more id from a chain of stages. None found starts a chain that
            // prefers a whole two-card key and then adds one or two ids at a time. Returns empty
            // when _exceptCard holds fewer than four cards.
            List<int> dan = new List<int>();
            List<int> fourTemp = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone<Dictionary<int, List<int>>>(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone<Dictionary<int, int>>(_cardsStat);
            List<int> cardkeys = GameUtils.Clone<List<int>>(_cardkeys);
            // fourTemp is the result list, so this early return gives an empty list.
            if (cardsStat[_exceptCard] < 4)
            {
                return fourTemp;
            }
            cardsStat[_exceptCard] -= 4;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                cardsDict[_exceptCard].RemoveRange(0, 4);
            }

            List<int> tempexceptkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhastateList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out tempexceptkeys);
            List<List<int>> bhShunziKeyLists = GetShunziKeyList(tempexceptkeys, cardsStat, out zhastateList);
            List<int> lianduis = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduis);
            List<int> feijis = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijis);

            bool hasWangFire;

            hasWangFire = DDZBigBangCardHelperVersion2.CheckWangFire(cardsStat);

            foreach (int k in cardkeys)
            {
                if (k != _exceptCard && k != DDZBigBangCardHelperVersion2.CARDKEYXW && k != DDZBigBangCardHelperVersion2.CARDKEYDW && cardsStat[k] == 1 && -1 == tempexceptkeys.IndexOf(k))
                {
                    // Stops at two singles. The step below adds a CARDKEYXW or CARDKEYDW id only
                    // when fewer than two were found, so dan never holds more than two.
                    if (dan.Count == 2)
                    {
                        break;
                    }
                    AddIntNumToList(dan, cardsDict[k][0]);
                }
            }
            if (!hasWangFire && dan.Count < 2)
            {
                if (cardkeys.IndexOf(DDZBigBangCardHelperVersion2.CARDKEYXW) != -1)
                {
                    dan.Add(DDZBigBangCardHelperVersion2.CARDKEYXW);
                }
                else if (cardkeys.IndexOf(DDZBigBangCardHelperVersion2.CARDKEYDW) != -1)
                {
                    dan.Add(DDZBigBangCardHelperVersion2.CARDKEYDW);
                }
            }

            // No single found: look for two ids, preferring both ids of one loose two-card key.
            if (dan.Count == 0)
            {
                if (fourTemp.Count == 0)
                {
                    foreach (int k in cardkeys)
                    {
                        if (k != _exceptCard && cardsStat[k] == 2 && -1 == lianduis.IndexOf(k) && -1 == tempexceptkeys.IndexOf(k))
                        {
                            AddIntNumToList(fourTemp, cardsDict[k][0]);
                            AddIntNumToList(fourTemp, cardsDict[k][1]);
                            break;
                        }
                    }
                }
                if (fourTemp.Count == 0)
                {
                    for (int i = 0; i < bhShunziKeyLists.Count; i++)
                    {
                        foreach (int bhlszKey in bhShunziKeyLists[i])
                        {
                            if (bhlszKey != _exceptCard && fourTemp.Count < 2 && cardsStat[bhlszKey] == 1 && zhastateList[i])
                            {
                                AddIntNumToList(fourTemp, cardsDict[bhlszKey][0]);
                            }
                        }
                    }
                    // i + 2 is the count sought, two and then three. With nothing chosen yet, two
                    // ids are taken; with one already present, one more is taken.
                    for (int i = 0; i < 2; i++)
                    {
                        if (fourTemp.Count < 2)
                        {
                            for (int j = 0; j < bhShunziKeyLists.Count; j++)
                            {
                                foreach (int bhlszKey in bhShunziKeyLists[j])
                                {
                                    if (bhlszKey != _exceptCard && fourTemp.Count < 2 && cardsStat[bhlszKey] == i + 2 && zhastateList[j])
                                    {
                                        if (fourTemp.Count == 0)
                                        {
                                            AddIntNumToList(fourTemp, cardsDict[bhlszKey][0]);
                                            AddIntNumToList(fourTemp, cardsDict[bhlszKey][1]);
                                            break;
                                        }
                                        else if (fourTemp.Count == 1)
                                        {
                                            AddIntNumToList(fourTemp, cardsDict[bhlszKey][0]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (fourTemp.Count == 0)
                {
                    foreach (int k in cardkeys)
                    {
                        if (k != _exceptCard && cardsStat[k] == 3 && -1 == lianduis.IndexOf(k) && -1 == feijis.IndexOf(k) && -1 == tempexceptkeys.IndexOf(k))
                        {
                            AddIntNumToList(fourTemp, cardsDict[k][0]);
                            AddIntNumToList(fourTemp, cardsDict[k][1]);
                            break;
                        }
                    }
                }

                if (fourTemp.Count == 0)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < bhShunziKeyLists.Count; j++)
                        {
                            foreach (int bhlszKey in bhShunziKeyLists[j])
                            {
                                if (bhlszKey != _exceptCard && fourTemp.Count < 2 && cardsStat[bhlszKey] == i + 2 && !zhastateList[j])
                                {
                                    if (fourTemp.Count == 0)
                                    {
                                        AddIntNumToList(fourTemp, cardsDict[bhlszKey][0]);
                                        AddIntNumToList(fourTemp, cardsDict[bhlszKey][1]);
                                        break;
                                    }
                                    else if (fourTemp.Count == 1)
                                    {
                                        AddIntNumToList(fourTemp, cardsDict[bhlszKey][0]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    for (int i = 0; i < bhShunziKeyLists.Count; i++)
                    {
                        foreach (int bhlszKey in bhShunziKeyLists[i])
                        {
                            if (bhlszKey != _exceptCard && fourTemp.Count < 2 && cardsStat[bhlszKey] == 1 && !zhastateList[i])
                            {
                                AddIntNumToList(fourTemp, cardsDict[bhlszKey][0]);
                                break;
                            }
                        }
                    }
                }

                if (fourTemp.Count == 0)
                {
                    foreach (int k in lianduis)
                    {
                        if (k != _exceptCard && cardsStat[k] == 2)
                        {
                            AddIntNumToList(fourTemp, cardsDict[k][0]);
                            AddIntNumToList(fourTemp, cardsDict[k][1]);
                            break;
                        }
                    }
                    if (fourTemp.Count == 0)
                    {
                        foreach (int k in lianduis)
                        {
                            if (k != _exceptCard && cardsStat[k] == 3)
                            {
                                AddIntNumToList(fourTemp, cardsDict[k][0]);
                                AddIntNumToList(fourTemp, cardsDict[k][1]);
                                break;
                            }
                        }
                    }
                }
                if (fourTemp.Count == 0)
                {
                    foreach (int k in feijis)
                    {
                        if (k != _exceptCard && cardsStat[k] == 3)
                        {
                            AddIntNumToList(fourTemp, cardsDict[k][0]);
                            AddIntNumToList(fourTemp, cardsDict[k][1]);
                            break;
                        }
                    }
                }
            }
            else if (dan.Count == 1)
            {
                // One single found: it stays first, and each stage below adds one more id until
                // there are two.
                fourTemp.Add(dan[0]);
                if (fourTemp.Count == 1)
                {
                    foreach (int k in cardkeys)
                    {
                        if (k != _exceptCard && cardsStat[k] == 2 && -1 == lianduis.IndexOf(k) && -1 == tempexceptkeys.IndexOf(k))
                        {
                            AddIntNumToList(fourTemp, cardsDict[k][0]);
                            break;
                        }
                    }
                }
                if (fourTemp.Count == 1)
                {
                    for (int i = 0; i < bhShunziKeyLists.Count; i++)
                    {
                        foreach (int bhlszKey in bhShunziKeyLists[i])
                        {
                            if (bhlszKey != _exceptCard && fourTemp.Count < 2 && cardsStat[bhlszKey] == 1 && zhastateList[i])
                            {
                                AddIntNumToList(fourTemp, cardsDict[bhlszKey][0]);
                                break;
                            }
                        }
                    }
                    for (int i = 0; i < 2; i++)
                    {
                        if (fourTemp.Count == 1)
                        {
                            for (int j = 0; j < bhShunziKeyLists.Count; j++)
                            {
                                foreach (int bhlszKey in bhShunziKeyLists[j])
                                {
                                    if (bhlszKey != _exceptCard && fourTemp.Count < 2 && cardsStat[bhlszKey] == i + 2 && zhastateList[j])
                                    {
                                        AddIntNumToList(fourTemp, cardsDict[bhlszKey][0]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                if (fourTemp.Count == 1)
                {
                    foreach (int k in cardkeys)
                    {
                        if (k != _exceptCard && cardsStat[k] == 3 && -1 == lianduis.IndexOf(k) && -1 == feijis.IndexOf(k) && -1 == tempexceptkeys.IndexOf(k))
                        {
                            AddIntNumToList(fourTemp, cardsDict[k][0]);
                            break;
                        }
                    }
                }

                for (int i = 0; i < 2; i++)
                {
                    if (fourTemp.Count == 1)
                    {
                        for (int j = 0; j < bhShunziKeyLists.Count; j++)
                        {
                            foreach (int bhlszKey in bhShunziKeyLists[j])
                            {
                                if (bhlszKey != _exceptCard && fourTemp.Count < 2 && cardsStat[bhlszKey] == i + 2 && !zhastateList[j])
                                {
                                    AddIntNumToList(fourTemp, cardsDict[bhlszKey][0]);
                                    break;
                                }
                            }
                        }
                    }
                }
                if (fourTemp.Count == 1)
                {
                    for (int i = 0; i < bhShunziKeyLists.Count; i++)
                    {
                        foreach (int bhlszKey in bhShunziKeyLists[i])
                        {
                            if (bhlszKey != _exceptCard && fourTemp.Count < 2 && cardsStat[bhlszKey] == 1 && !zhastateList[i])
                            {
                                AddIntNumToList(fourTemp, cardsDict[bhlszKey][0]);
                                break;
                            }
                        }
                    }
                }

                if (fourTemp.Count == 1)
                {
                    foreach (int k in lianduis)
                    {
                        if (k != _exceptCard && cardsStat[k] == 2)
                        {
                            AddIntNumToList(fourTemp, cardsDict[k][0]);
                            break;
                        }
                    }
                    if (fourTemp.Count == 1)
                    {
                        foreach (int k in lianduis)
                        {
                            if (k != _exceptCard && cardsStat[k] == 3)
                            {
                                AddIntNumToList(fourTemp, cardsDict[k][0]);
                                break;
                            }
                        }
                    }
                }
                if (fourTemp.Count == 1)
                {
                    foreach (int k in cardkeys)
                    {
                        if (k != _exceptCard && cardsStat[k] == 3 && feijis.IndexOf(k) != -1)
                        {
                            AddIntNumToList(fourTemp, cardsDict[k][0]);
                            break;
                        }
                    }
                }
            }
            else
            {
                // Two singles found: used directly as the two attachments.
                fourTemp.Add(dan[0]);
                fourTemp.Add(dan[1]);
            }

            return fourTemp;
        }

        //四带二（单）规则
        static public List<List<int>> GetSiDai2danTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Builds replies of four ids of one key plus two attachment ids, for keys holding
            // exactly four cards above cardvalue, then appends all of GetAllZha's groups. A
            // candidate is dropped when either attachment shares the four-card key.
            List<List<int>> tips = new List<List<int>>();
            List<int> dui;
            foreach (int k in cardkeys)
            {
                if (cardsStat[k] == 4 && k > cardvalue)
                {
                    dui = choiceDanzhangForSidai(cardsDict, cardsStat, cardkeys, k);
                    // Both ids are checked, because the two attachments can come from different
                    // keys.
                    if (dui.Count >= 2 && k != GetCardKey(dui[0]) && k != GetCardKey(dui[1]))
                    {
                        List<int> trip = new List<int>();
                        trip.Add(cardsDict[k][0]);
                        trip.Add(cardsDict[k][1]);
                        trip.Add(cardsDict[k][2]);
                        trip.Add(cardsDict[k][3]);
                        trip.Add(dui[0]);
                        trip.Add(dui[1]);
                        tips.Add(trip);
                    }

                }
            }

            List<List<int>> zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> ll in zhas)
            {
                tips.Add(ll);
            }


            return tips;
        }

        //三带/四带选对规则
        static public List<int> choiceDuiForSidaiOrSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard, bool isSandai)
        {
            // Chooses attachment pairs for a group of key _exceptCard. With isSandai true it
            // removes three cards and wants one pair (two ids); otherwise it removes four cards
            // and wants two pairs (four ids). The stages follow choiceDuiForFeiji's order,
            // starting with two-card keys outside pair runs and kept straight windows. Every stage
            // adds both ids of one key, so the result holds zero, two or four ids.
            int necesNum = isSandai ? 3 : 4;
            int count = isSandai ? 2 : 4;
            List<int> dui = new List<int>();

            Dictionary<int, List<int>> cardsDict = GameUtils.Clone<Dictionary<int, List<int>>>(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone<Dictionary<int, int>>(_cardsStat);
            List<int> cardkeys = GameUtils.Clone<List<int>>(_cardkeys);
            // Returns empty when the key holds fewer cards than the group needs.
            if (cardsStat[_exceptCard] < necesNum)
            {
                return dui;
            }
            cardsStat[_exceptCard] -= necesNum;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                cardsDict[_exceptCard].RemoveRange(0, necesNum);
            }
            List<int> excpt = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhastateList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out excpt);
            List<List<int>> bhShunziKeyLists = GetShunziKeyList(excpt, cardsStat, out zhastateList);
            List<int> lianduis = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduis);
            List<int> feijis = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijis);

            foreach (int k in cardkeys)
            {
                if (dui.Count == count)
                {
                    break;
                }
                // Loose two-card keys: exactly two cards, outside pair runs and kept straight
                // windows.
                if (cardsStat[k] == 2 && -1 == lianduis.IndexOf(k) && -1 == excpt.IndexOf(k))
                {
                    AddIntNumToList(dui, cardsDict[k][0]);
                    AddIntNumToList(dui, cardsDict[k][1]);
                }
            }

            if (dui.Count < count)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (dui.Count == count)
                        {
                            break;
                        }
                        if (cardsStat[bhlszKey] == 2 && zhastateList[i])
                        {
                            AddIntNumToList(dui, cardsDict[bhlszKey][0]);
                            AddIntNumToList(dui, cardsDict[bhlszKey][1]);
                        }
                    }
                }
            }
            if (dui.Count < count)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (dui.Count == count)
                        {
                            break;
                        }
                        if (cardsStat[bhlszKey] == 3 && zhastateList[i])
                        {
                            AddIntNumToList(dui, cardsDict[bhlszKey][0]);
                            AddIntNumToList(dui, cardsDict[bhlszKey][1]);
                        }
                    }
                }
            }
            if (dui.Count < count)
            {
                foreach (int k in cardkeys)
                {
                    if (dui.Count == count)
                    {
                        break;
                    }
                    if (cardsStat[k] == 3 && -1 == lianduis.IndexOf(k) && -1 == feijis.IndexOf(k) && -1 == excpt.IndexOf(k))
                    {
                        AddIntNumToList(dui, cardsDict[k][0]);
                        AddIntNumToList(dui, cardsDict[k][1]);
                    }
                }
            }
            if (dui.Count < count)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (dui.Count == count)
                        {
                            break;
                        }
                        if (cardsStat[bhlszKey] == 3 && !zhastateList[i])
                        {
                            AddIntNumToList(dui, cardsDict[bhlszKey][0]);
                            AddIntNumToList(dui, cardsDict[bhlszKey][1]);
                        }
                    }
                }
            }
            if (dui.Count < count)
            {
                for (int i = 0; i < bhShunziKeyLists.Count; i++)
                {
                    foreach (int bhlszKey in bhShunziKeyLists[i])
                    {
                        if (dui.Count == count)
                        {
                            break;
                        }
                        if (cardsStat[bhlszKey] == 2 && !zhastateList[i])
                        {
                            AddIntNumToList(dui, cardsDict[bhlszKey][0]);
                            AddIntNumToList(dui, cardsDict[bhlszKey][1]);
                        }
                    }
                }
            }
            if (dui.Count < count)
            {
                foreach (int k in lianduis)
                {
                    if (dui.Count == count)
                    {
                        break;
                    }
                    if (cardsStat[k] == 2)
                    {
                        AddIntNumToList(dui, cardsDict[k][0]);
                        AddIntNumToList(dui, cardsDict[k][1]);
                    }
                }
            }
            if (dui.Count < count)
            {
                foreach (int k in lianduis)
                {
                    if (dui.Count == count)
                    {
                        break;
                    }
                    if (cardsStat[k] == 3)
                    {
                        AddIntNumToList(dui, cardsDict[k][0]);
                        AddIntNumToList(dui, cardsDict[k][1]);
                    }
                }
            }
            if (dui.Count < count && feijis.Count > 0)
            {
                foreach (int k in feijis)
                {
                    if (dui.Count == count)
                    {
                        break;
                    }
                    if (cardsStat[k] == 3)
                    {
                        AddIntNumToList(dui, cardsDict[k][0]);
                        AddIntNumToList(dui, cardsDict[k][1]);
                    }
                }
            }
            return dui;
        }

        //四带二（对）规则
        static public List<List<int>> GetSiDai2duiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Builds replies of four ids of one key plus two pairs, for keys holding exactly four
            // cards above cardvalue, then appends all of GetAllZha's groups.
            List<List<int>> tips = new List<List<int>>();
            List<int> dui;
            foreach (int k in cardkeys)
            {
                if (cardsStat[k] == 4 && k > cardvalue)
                {
                    dui = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, k, false);
                    // dui[0] and dui[2] are the first ids of the two pairs, and each pair comes
                    // from one key, so these two checks confirm that neither pair shares the main
                    // key.
                    if (dui.Count >= 4 && k != GetCardKey(dui[0]) && k != GetCardKey(dui[2]))
                    {
                        List<int> trip = new List<int>();
                        trip.Add(cardsDict[k][0]);
                        trip.Add(cardsDict[k][1]);
                        trip.Add(cardsDict[k][2]);
                        trip.Add(cardsDict[k][3]);
                        trip.Add(dui[0]);
                        trip.Add(dui[1]);
                        trip.Add(dui[2]);
                        trip.Add(dui[3]);
                        tips.Add(trip);
                    }

                }
            }
            List<List<int>> zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (List<int> ll in zhas)
            {
                tips.Add(ll);
            }
            return tips;
        }

        /// <summary>
        /// Lists the four-plus groups in the hand that beat upcards under GetCardSortValue. These
        /// are: each key with four or more cards, as all its ids; the ids of keys at or above
        /// CARDKEYXW, pooled into one group; and runs of two or more consecutive four-plus keys,
        /// ending below CARDKEYE, whose keys all hold the same count. Results are sorted by
        /// ascending sort value. If nothing qualifies but two or more four-plus keys exist, the
        /// method falls back to GetLianZhaChai, which trims uneven runs to the smallest count.
        /// </summary>
        static public List<List<int>> GetAllZha(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> upcards)
        {

            int needNum = 4;

            List<int> tempCardKeys = new List<int>();
            List<List<int>> tempList = new List<List<int>>();

            List<int> wangList = new List<int>();

            Dictionary<int, int> lastCardsStat;
            Dictionary<int, List<int>> lastCardsDict;

            List<int> lastCardKeys;
            // upcards are grouped on their own. An empty list scores 1, so any group scoring above
            // 1 passes.
            GetCardsInfo(upcards, out lastCardsDict, out lastCardsStat, out lastCardKeys);

            int lastCardsSortValue = GetCardSortValue(upcards, lastCardsStat);
            int tempCardSortValue = 0;
            for (int i = 0; i < cardKeys.Count; i++)
            {
                int tkey = cardKeys[i];
                if (cardsStat[tkey] >= needNum)
                {
                    tempCardKeys.Add(tkey);
                    List<int> temp = new List<int>();
                    foreach (int cc in cardsDict[tkey])
                    {
                        temp.Add(cc);
                    }
                    // temp holds all ids of the key, so its count term equals its length: four ids
                    // score 4 * 1000 + 4 * 100 + key, for example 4409 for key 9.
                    tempCardSortValue = GetCardSortValue(temp, cardsStat);
                    if (lastCardsSortValue < tempCardSortValue)
                    {
                        tempList.Add(temp);
                    }
                }
                else if (tkey >= DDZBigBangCardHelperVersion2.CARDKEYXW)
                {
                    // Keys at or above CARDKEYXW with fewer than four cards are pooled into one
                    // candidate.
                    foreach (int c in cardsDict[tkey])
                    {
                        wangList.Add(c);
                    }
                }
            }

            // The pool is scored as one group. One id gives 1 and never beats anything; two give
            // 5000. An empty pool also scores 1.
            tempCardSortValue = GetCardSortValue(wangList, cardsStat);
            if (lastCardsSortValue < tempCardSortValue)
            {
                tempList.Add(wangList);
            }


            for (int i = 0; i < tempCardKeys.Count; i++)
            {
                for (int j = tempCardKeys.Count; j >= 2; j--)
                {
                    // Chains need at least two keys, consecutive, with the last key below
                    // CARDKEYE.
                    if (tempCardKeys[i] + j - 1 < DDZBigBangCardHelperVersion2.CARDKEYE
                        && i + j - 1 < tempCardKeys.Count && tempCardKeys[i + j - 1] == tempCardKeys[i] + j - 1)
                    {
                        List<int> templian = new List<int>();
                        int cardnum = cardsDict[tempCardKeys[i]].Count;
                        // Stays true only when every key in the window holds as many ids as the
                        // first.
                        bool ishomehi = true;
                        for (int k = 0; k < j; k++)
                        {
                            if (cardnum != cardsDict[tempCardKeys[i] + k].Count)
                            {
                                ishomehi = false;
                            }
                            foreach (int c in cardsDict[tempCardKeys[i] + k])
                            {
                                templian.Add(c);
                            }
                        }
                        // Example: four ids each of keys 7 and 8 make eight ids. Key 7 does not
                        // hold eight, so the chain scores 6000 + 7 = 6007.
                        tempCardSortValue = GetCardSortValue(templian, cardsStat);
                        if (ishomehi && lastCardsSortValue < tempCardSortValue)
                        {
                            tempList.Add(templian);
                        }
                    }
                }
            }

            // Ascending sort, so the lowest-scoring qualifying group is suggested first.
            tempList.Sort((a, b) =>
            {
                int av = GetCardSortValue(a, cardsStat);
                int bv = GetCardSortValue(b, cardsStat);
                return av - bv;
            });

            // Fallback only when nothing qualified; its result replaces the empty list.
            if (tempList.Count < 1 && tempCardKeys.Count >= 2)
            {
                tempList = GetLianZhaChai(cardKeys, cardsDict, cardsStat, lastCardsSortValue);
            }
            return tempList;
        }

        /// <summary>
        /// Builds chains from every window of two or more consecutive keys with four or more cards,
        /// ending below CARDKEYE. Each key is trimmed to the smallest count in the window, so all
        /// keys contribute the same number of ids. Candidates are scored with isCaiZhaDan set, kept
        /// when above outCardsSortValue, and sorted ascending. Example: key 7 with five ids and key
        /// 8 with four give four ids of each.
        /// </summary>
        static public List<List<int>> GetLianZhaChai(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, int outCardsSortValue)
        {

            int needNum = 4;

            List<int> tempCardKeys = new List<int>();
            List<List<int>> tempList = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                int tkey = cardKeys[i];
                if (cardsStat[tkey] >= needNum)
                {
                    tempCardKeys.Add(tkey);
                }
            }

            for (int i = 0; i < tempCardKeys.Count; i++)
            {
                for (int j = tempCardKeys.Count; j >= 2; j--)
                {
                    if (tempCardKeys[i] + j - 1 < DDZBigBangCardHelperVersion2.CARDKEYE
                        && i + j - 1 < tempCardKeys.Count && tempCardKeys[i + j - 1] == tempCardKeys[i] + j - 1)
                    {
                        List<int> templian = new List<int>();
                        int cardnum = cardsDict[tempCardKeys[i]].Count;
                        for (int k = 0; k < j; k++)
                        {
                            List<int> cards = cardsDict[tempCardKeys[i] + k];
                            // cardnum ends as the smallest count across the window.
                            cardnum = cardnum > cards.Count ? cards.Count : cardnum;

                        }
                        for (int k = 0; k < j; k++)
                        {
                            for (int n = 0; n < cardnum; n++)
                            {
                                templian.Add(cardsDict[tempCardKeys[i] + k][n]);
                            }
                        }
                        // With isCaiZhaDan set, the count term uses GetStarCount, the smallest
                        // count among the group's keys, instead of the first key's count.
                        if (GetCardSortValue(templian, cardsStat, true) > outCardsSortValue)
                        {
                            tempList.Add(templian);
                        }
                    }
                }
            }
            tempList.Sort((a, b) =>
            {
                int av = GetCardSortValue(a, cardsStat, true);
                int bv = GetCardSortValue(b, cardsStat, true);
                return av - bv;
            });
            return tempList;
        }

        /// <summary>
        /// Scores a card group so groups can be compared as integers. The base value is Count *
        /// 1000 + kcount * 100 + key, where key belongs to the first id and kcount is that key's
        /// count in cardsStat, or, with isCaiZhaDan, the smallest count among the group's keys. An
        /// eight-id group scores 12500 + key if its key holds eight cards, and 6000 + key
        /// otherwise. Groups led by a key above 51 take fixed values by size: 1, 5000, 10000 or
        /// 12550. An empty group returns 1.
        /// </summary>
        static public int GetCardSortValue(List<int> i, Dictionary<int, int> cardsStat, bool isCaiZhaDan = false)
        {
            if (i.Count < 1)
            {
                return 1;
            }
            int Value = 0;
            int key = GetCardKey(i[0]);
            // cardsStat must contain the first id's key. kcount is the hand's count for that key,
            // not the group's, so callers pass groups that hold all of the key's ids or set
            // isCaiZhaDan.
            int kcount = cardsStat[key];
            if (isCaiZhaDan)
            {
                kcount = GetStarCount(i, cardsStat);
            }
            // Example: five ids of key 10 score 5000 + 500 + 10 = 5510.
            Value = i.Count * 1000 + kcount * 100 + key;
            // Eight-id example: eight ids of key 6 score 12506; four ids each of keys 6 and 7
            // score 6006.
            if (i.Count == 8)
            {
                if (cardsStat[key] == 8)
                {
                    Value = 12500 + key;
                }
                else
                {
                    Value = 6000 + key;
                }
            }
            // These fixed values override everything above. A size outside 1 to 4 keeps the
            // computed value.
            if (key > 51)
            {
                switch (i.Count)
                {
                    case 1:
                        Value = 1;
                        break;
                    case 2:
                        Value = 5000;
                        break;
                    case 3:
                        Value = 10000;
                        break;
                    case 4:
                        Value = 12550;
                        break;
                    default:
                        break;
                }
            }
            return Value;

        }

        /// <summary>
        /// Returns the smallest cardsStat count among the keys of cards. A key is looked up only
        /// when it differs from the previous card's key, so ids grouped by key are checked once per
        /// key. Counting starts at 100, which an empty list returns. Example: four ids of key 7
        /// (hand count 5) followed by four of key 8 (hand count 4) give 4.
        /// </summary>
        static public int GetStarCount(List<int> cards, Dictionary<int, int> cardsStat)
        {
            int count = 100, key = -1, tkey = -1;
            foreach (int c in cards)
            {
                tkey = GetCardKey(c);
                if (key != tkey)
                {
                    count = cardsStat[tkey] < count ? cardsStat[tkey] : count;
                    key = tkey;
                }
            }
            return count;
        }

        /// <summary>
        /// Same grouping as the loop in Tips, returned through out parameters. Unlike Tips it does
        /// not sort cardkeys, so the keys stay in first-seen order.
        /// </summary>
        static public void GetCardsInfo(List<int> allcards, out Dictionary<int, List<int>> cardsDict, out Dictionary<int, int> cardsStat, out List<int> cardkeys)
        {
            int k = 0;
            cardsDict = new Dictionary<int, List<int>>();
            cardsStat = new Dictionary<int, int>();
            cardkeys = new List<int>();
            foreach (int c in allcards)
            {
                k = c % DDZBigBangCardHelperVersion2.CARDKEYk + 1;
                if (c > 51)
                {
                    k = c;
                }
                else
                {
                    k = c % DDZBigBangCardHelperVersion2.CARDKEYk + 1;
                }
                if (k < 3)
                {
                    k += DDZBigBangCardHelperVersion2.CARDKEYk;
                }
                if (!cardsDict.ContainsKey(k))
                {
                    cardsDict.Add(k, new List<int>());
                    cardsStat.Add(k, 0);
                    cardkeys.Add(k);
                }
                cardsDict[k].Add(c);
                cardsStat[k]++;
            }
        }

        /// <summary>
        /// Counts distinct keys above CARDKEYE and returns true for two or more, for example when
        /// both CARDKEYXW and CARDKEYDW are present. Builders use it to decide whether one of those
        /// keys may be offered on its own.
        /// </summary>
        static public bool CheckWangFire(Dictionary<int, int> cardsStat)
        {
            int i = 0;
            foreach (int key in cardsStat.Keys)
            {
                if (key > CARDKEYE)
                {
                    i++;
                }
            }
            return i > 1;
        }
    }
}
