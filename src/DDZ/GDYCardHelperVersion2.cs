/*
 * Builds play hints for a card game. The hand and the previous play arrive as lists of integer
 * card ids, and each hint is a list of card ids. Tips groups the hand into three parallel
 * structures: rank key to ids, rank key to count, and the sorted distinct keys. It reduces the
 * previous play to one rank key with GetCardsValue and hands all of these to the builder for the
 * play type. The builders mark keys that sit in straights, pair runs and triple runs with the run
 * finders, so that they can be held back and offered late. The choice helpers pick kicker cards
 * after removing the main group from copies returned by GameUtils.Clone. Every builder also
 * appends bombs from GetAllZha, which scores and orders them with GetCardSortValue.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Linq;

namespace DDZ
{
    /// <summary>
    /// Holds no state besides the constants, so the grouped dictionaries and key list built once in
    /// Tips can be passed to several helpers in a row. Only AddListToList and AddIntNumToList
    /// change a list they are given.
    /// </summary>
    public class GDYCardHelperVersion2
    {
        /// <summary>
        /// Rank keys are derived from card ids. A plain id 0..51 becomes id % 13 + 1, and the
        /// results 1 and 2 are raised by 13 to 14 and 15, so plain keys run from 3 to 15. Ids above
        /// 51 keep their own value as key.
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
        /// This 13 is both the highest plain key before the raise and the modulus used to turn a
        /// card id into a rank key.
        /// </summary>
        public const int CARDKEYk = 13;
        public const int CARDKEYA = 14;
        /// <summary>
        /// Key 15 is the exclusive upper bound in the pair-run, triple-run and bomb-run searches,
        /// and the straight search stops at 14. Rank 15 and the jokers therefore never appear
        /// inside a run.
        /// </summary>
        public const int CARDKEYE = 15;
        /// <summary>
        /// The joker keys equal the joker card ids, so 52 and 53 can be put into a tip directly as
        /// card ids, as the joker branches below do.
        /// </summary>
        public const int CARDKEYXW = 52;
        public const int CARDKEYDW = 53;

        /// <summary>
        /// Groups the hand, values the previous play and dispatches on its type. It returns
        /// candidate plays in the order the chosen builder adds them. A bomb as the previous play
        /// yields an empty list, and so does any type without a case.
        /// </summary>
        public static List<List<int>> Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            List<List<int>> tipcards = new List<List<int>>();
            // cardsDict keeps each key's ids in hand order, cardsStat counts them, and cardKeyList
            // lists each key once. All three must agree, because the builders index cardsDict and
            // cardsStat with keys from cardKeyList and the indexer throws KeyNotFoundException on
            // a missing key.
            var cardsDict = new Dictionary<int, List<int>>();
            var cardsStat = new Dictionary<int, int>();
            var cardKeyList = new List<int>();

            int keyval = 0;
            foreach (var i in allcards)
            {
                keyval = (i % CARDKEYk) + 1;
                if (i > 51)
                {
                    // An id above 51 is used as its own key, so the two jokers become keys 52 and
                    // 53 and never collide with plain keys.
                    keyval = i;
                }
                else
                {
                    // Example: id 25 gives 25 % 13 + 1 = 13, and id 13 gives 13 % 13 + 1 = 1,
                    // which the next test raises to 14.
                    keyval = i % CARDKEYk + 1;
                }
                // Raw ranks 1 and 2 become 14 and 15. Id 14 gives 2, which becomes 15, so these
                // two ranks sort above 13.
                if (keyval < 3)
                {
                    keyval += CARDKEYk;
                }
                // The first id of a key creates its entries in all three structures, which keeps
                // them consistent; later ids of the same key only append and count.
                if (!cardsDict.ContainsKey(keyval))
                {
                    cardsDict.Add(keyval, new List<int>());
                    cardsStat.Add(keyval, 0);
                    cardKeyList.Add(keyval);
                }
                cardsDict[keyval].Add(i);
                cardsStat[keyval] += 1;
            }
            // Sorted ascending so the run finders can compare neighbouring entries, and so the
            // builders visit low keys before high ones.
            cardKeyList.Sort();
            // The previous play is reduced to one rank key; the builders offer only groups whose
            // key is strictly greater than this value.
            int value = GetCardsValue(upcards, outedCardType);
            QDebug.LogError("上家出牌的牌力值:---->>  " + value.ToString());

            switch (outedCardType)
            {
                case CardDefine.CardTypeSingle://查找单牌
                    tipcards = GetDanTipBySort(cardsDict, cardsStat, cardKeyList, value);
                    break;
                case CardDefine.CardTypeDouble://查找对牌
                    tipcards = GetDuiTipBySort(cardsDict, cardsStat, cardKeyList, value);
                    break;
                case CardDefine.CardTypeThree://查找三张
                    tipcards = GetSanzhangTipBySort(cardsDict, cardsStat, cardKeyList, value);
                    break;
                case CardDefine.CardTypeThree1Dui://查找三带二
                    tipcards = GetSanDai2TipBySort(cardsDict, cardsStat, cardKeyList, value);
                    break;
                case CardDefine.CardTypeDanShun5://查找单顺
                    // The card count of the previous play is passed as well, because a straight
                    // must match its length and not only beat its lowest key.
                    tipcards = GetDanShunTipBySort(cardsDict, cardsStat, cardKeyList, value, upcards.Count);
                    break;
                case CardDefine.CardTypeShuangShun6://查找双顺
                    tipcards = GetShuangShunTipBySort(cardsDict, cardsStat, cardKeyList, value, upcards.Count);
                    break;
                case CardDefine.CardTypeSanShun://查找三顺
                    tipcards = GetSanShunTipBySort(cardsDict, cardsStat, cardKeyList, value, upcards.Count);
                    break;
                case CardDefine.CardTypeFeijiWithTwoDui://查找飞机带对
                    // For a plane with pairs, the card count lets the builder derive how many
                    // plane keys and how many pair ids are needed.
                    tipcards = GetFeijiDaiDuiTipBySort(cardsDict, cardsStat, cardKeyList, value, upcards.Count);
                    break;
                // Nothing is offered after a bomb, not even a bigger one.
                case CardDefine.CardTypeBomb:
                    tipcards = new List<List<int>>();
                    break;
                default:
                    break;
            }
            QDebug.LogError("提示内容：" + JsonMapper.ToJson(tipcards));
            return tipcards;
        }

        /// <summary>
        /// Maps one card id to its rank key with the same rule used to group a hand. Ids of 100 or
        /// more are first reduced by 100; the grouping loops do not do this. Builders use it to
        /// read the key back from the first id of a candidate.
        /// </summary>
        public static int GetCardKey(int key)
        {
            int keyval = 0;
            // Example: 113 becomes 13, then 13 % 13 + 1 = 1, which is raised to 14. An offset id
            // therefore maps to the same key as its plain id.
            if (key >= 100)
            {
                key -= 100;
            }
            // Ids 52 and 53 stay 52 and 53 here, which is why key comparisons against cardvalue
            // also work for jokers.
            if (key > 51)
            {
                keyval = key;
            }
            else
            {
                keyval = key % CARDKEYk + 1;
            }
            if (keyval < 3)
            {
                keyval += CARDKEYk;
            }
            return keyval;
        }

        /// <summary>
        /// Reduces a play to the single rank key it is compared by. The key is chosen by play type,
        /// and an unlisted type returns 0, which every key beats. The same id-to-key rule as Tips
        /// is used.
        /// </summary>
        public static int GetCardsValue(List<int> allcards, int cardType)
        {
            int cvalue = 0;
            var cardsDict = new Dictionary<int, List<int>>();
            var cardsStat = new Dictionary<int, int>();
            var cardKeyList = new List<int>();
            int keyval = 0;
            foreach (var i in allcards)
            {
                keyval = (i % CARDKEYk) + 1;
                if (i > 51)
                {
                    keyval = i;
                }
                else
                {
                    keyval = i % CARDKEYk + 1;
                }
                if (keyval < 3)
                {
                    keyval += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(keyval))
                {
                    cardsDict.Add(keyval, new List<int>());
                    cardsStat.Add(keyval, 0);
                    cardKeyList.Add(keyval);
                }
                // Only the counts are gathered; the per-key id lists in cardsDict stay empty and
                // are never read in this method.
                cardsStat[keyval] += 1;
            }
            // The plane case needs this ascending order to find the lowest three-count key.
            cardKeyList.Sort();
            switch (cardType)
            {
                case CardDefine.CardTypeSingle:
                case CardDefine.CardTypeDouble:
                case CardDefine.CardTypeThree:
                case CardDefine.CardTypeThree2:
                    // Takes the key of the first entry the dictionary enumerates, then stops. For
                    // a play whose cards all share one key, that is the key.
                    foreach (var item in cardsStat)
                    {
                        cvalue = item.Key;
                        break;
                    }
                    break;
                case CardDefine.CardTypeThree1:
                case CardDefine.CardTypeThree1Dui:
                    // Three with one or with a pair is valued by the key held exactly three times.
                    // Example: ids 3, 16, 29, 5, 18 give keys 4, 4, 4, 6, 6, so the value is 4. If
                    // no key has three cards, the value stays 0.
                    foreach (var item in cardsStat)
                    {
                        if (item.Value == 3)
                        {
                            cvalue = item.Key;
                            break;
                        }
                    }
                    break;
                case CardDefine.CardTypeDanShun5:
                case CardDefine.CardTypeShuangShun6:
                case CardDefine.CardTypeSanShun:
                    // A straight of any width is valued by its lowest key. Min throws
                    // InvalidOperationException when the play is empty.
                    cvalue = cardKeyList.Min();
                    break;
                case CardDefine.CardTypeFeijiWithTwoCards:
                case CardDefine.CardTypeFeijiWithTwoDui:
                    // A plane is compared by the lowest rank with exactly three cards.
                    foreach (var key in cardKeyList)
                    {
                        // Example: a plane 7,7,7,8,8,8 with kickers 3,3,4,4 sorts to keys 3, 4, 7,
                        // 8, and the first key counted three times is 7.
                        if (cardsStat[key] == 3)
                        {
                            cvalue = key;
                            break;
                        }
                    }
                    break;
                case CardDefine.CardTypeFourWithTow:
                case CardDefine.CardTypeFourWithDui:
                    // Four with two is valued by the key held exactly four times; with no such key
                    // the value stays 0.
                    foreach (var item in cardsStat)
                    {
                        if (item.Value == 4)
                        {
                            cvalue = item.Key;
                            break;
                        }
                    }
                    break;
                case CardDefine.CardTypeBomb:
                    // A bomb is valued as 14 here, although Tips returns no hints after a bomb.
                    cvalue = CARDKEYA;
                    break;
            }
            return cvalue;
        }

        /// <summary>
        /// Splits the straight keys into groups of consecutive values, following list order. Each
        /// group is flagged when any of its keys is held four or more times. Example:
        /// [9,10,11,12,13,14,3,4,5,6,7] with five 5s gives groups [9..14] and [3..7] and flags
        /// [false, true]. Builders use the flag to take cards from bomb-bearing groups at a
        /// different point than from plain groups.
        /// </summary>
        public static List<List<int>> GetShunziKeyList(List<int> hlszkeys, Dictionary<int, int> cardsStat, out List<bool> zhaStateList)
        {
            var hlszlist = new List<List<int>>();
            zhaStateList = new List<bool>();
            int preValue = -2;
            List<int> tmpList = new List<int>();
            for (int i = 0; i < hlszkeys.Count; i++)
            {
                int nowValue = hlszkeys[i];
                // A new group starts whenever a key is not one above the previous one. The i != 0
                // test keeps the first key from comparing against the -2 start value.
                if (i != 0 && nowValue != preValue + 1)
                {
                    hlszlist.Add(tmpList);
                    tmpList = new List<int>();
                }
                tmpList.Add(nowValue);
                preValue = nowValue;
                // The final group is closed on the last key. An empty input produces no groups and
                // no flags, and the two outputs stay the same length.
                if (i == hlszkeys.Count - 1)
                {
                    hlszlist.Add(tmpList);
                }
            }
            // Flags are built per group in the same order, so the flag at index i belongs to group
            // i.
            for (int i = 0; i < hlszlist.Count; i++)
            {
                zhaStateList.Add(false);
                foreach (int item in hlszlist[i])
                {
                    // cardsStat must contain every key in the list, or the indexer throws. The
                    // keys come from the same hand, so they are present.
                    if (cardsStat[item] >= 4)
                    {
                        zhaStateList[i] = true;
                    }
                }
            }
            return hlszlist;
        }

        /// <summary>
        /// Finds every window of five or more consecutive keys above cardvalue whose top key is at
        /// most 14. A window is reasonable when at least half its keys, rounded up, are held
        /// exactly once. Reasonable windows are returned, and their keys are gathered into
        /// hlszkeys; the other windows go to bhlsz. Each window lists the first id of each key,
        /// lowest first, and overlapping windows are all kept.
        /// </summary>
        public static List<List<int>> GetHeliShunziKeys(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, out List<List<int>> bhlsz, out List<int> hlszkeys, int cardvalue = 0)
        {
            //找出合理顺子
            List<List<int>> hlsz = new List<List<int>>();
            int nowValue = -1;
            int nowLen = -1;
            bhlsz = new List<List<int>>();
            hlszkeys = new List<int>();
            // Lengths run from the number of distinct keys down to 5, so longer windows appear
            // before shorter ones, and each shorter window inside a longer one is listed too.
            for (int i = cardKeys.Count; i >= 5; i--)
            {
                // Returns once even a straight of this length starting just above cardvalue would
                // need key 15. With the default cardvalue of 0 this never happens, since at most
                // 15 distinct keys can exist and 0 + 15 - 1 is 14.
                if (cardvalue + i - 1 >= CARDKEYE)
                {
                    return hlsz;
                }
                for (int j = 0; j < cardKeys.Count; j++)
                {
                    // The keys are sorted and distinct, so matching end values prove that every
                    // key in between is present. Example: for keys [3,5,6,7,8,9] and i = 5, start
                    // 0 fails because index 4 holds 8, not 7, and start 1 passes with the window
                    // 5..9.
                    if (cardKeys[j] > cardvalue && (j + i - 1 < cardKeys.Count) && cardKeys[j + i - 1] == cardKeys[j] + i - 1 && cardKeys[j] + i - 1 <= CARDKEYA)
                    {
                        // Example: i = 5 gives ceil(2.5) = 3. Counts 1,1,2,1,3 contain three
                        // singles and are reasonable; counts 1,2,2,1,3 contain two and go to
                        // bhlsz.
                        int ccnt = Mathf.CeilToInt(i * 1f / 2f);
                        int cnt = 0;
                        // Reads the id lists, not cardsStat, for the single-card test; the two
                        // agree because both were filled from the same hand.
                        for (int k = j; k < j + i; k++)
                        {
                            if (cardsDict[cardKeys[k]].Count == 1)
                            {
                                cnt++;
                            }
                        }
                        if (cnt >= ccnt)
                        {
                            //顺子合理
                            nowValue = cardKeys[j];
                            nowLen = i;
                            List<int> tmpl = new List<int>();
                            for (int k = 0; k < nowLen; k++)
                            {
                                // nowValue + k is always a key in the window because the window is
                                // consecutive, so this lookup cannot miss.
                                tmpl.Add(cardsDict[nowValue + k][0]);
                                // Each key is recorded once, in discovery order. A higher window
                                // found before a lower one leaves hlszkeys unsorted, and
                                // GetShunziKeyList splits at each jump anyway.
                                if (hlszkeys.IndexOf(cardKeys[j] + k) == -1)
                                {
                                    hlszkeys.Add(cardKeys[j] + k);
                                }
                            }
                            hlsz.Add(tmpl);
                        }
                        else
                        {
                            //不合理顺子
                            nowValue = cardKeys[j];
                            nowLen = i;
                            List<int> tmpl = new List<int>();
                            for (int k = 0; k < nowLen; k++)
                            {
                                tmpl.Add(cardsDict[nowValue + k][0]);
                            }
                            // Windows with too many repeated keys are still returned through
                            // bhlsz, so straight builders can offer them after the reasonable ones
                            // and after bombs.
                            bhlsz.Add(tmpl);
                        }
                    }
                }
            }
            QDebug.LogError("查找合理顺子：" + JsonMapper.ToJson(hlsz));
            QDebug.LogError("查找不合理顺子：" + JsonMapper.ToJson(bhlsz));
            return hlsz;
        }

        /// <summary>
        /// Finds every run of three or more consecutive keys held at least twice, excluding jokers,
        /// with its top key at most 14. Each run is returned as the first two ids of each key, and
        /// ldkeys receives every key that lies in any run. Example: keys 5, 6, 7, 9 each held twice
        /// or more give one run 5..7 of six ids and ldkeys [5,6,7].
        /// </summary>
        public static List<List<int>> GetLianduis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> ldkeys)
        {
            ldkeys = new List<int>();

            List<int> zzcardkeys = new List<int>();
            List<List<int>> allldkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                // Jokers are excluded by name; they would also fail the < 15 bound in the run test
                // below.
                if (cardsStat[cardKeys[i]] >= 2 && cardKeys[i] != CARDKEYDW && cardKeys[i] != CARDKEYXW)
                {
                    zzcardkeys.Add(cardKeys[i]);
                }
            }
            for (int i = 0; i < zzcardkeys.Count; i++)
            {
                // For each start, lengths go from longest to shortest, so a start inside a long
                // run also produces each of its shorter sub-runs.
                for (int j = zzcardkeys.Count; j >= 3; j--)
                {
                    // The index bound is tested before zzcardkeys[i + j - 1] is read, and &&
                    // short-circuits, so a window past the end is rejected without an out-of-range
                    // read.
                    if (zzcardkeys[i] + j - 1 < CARDKEYE && (i + j - 1 < zzcardkeys.Count) && zzcardkeys[i + j - 1] == zzcardkeys[i] + j - 1)
                    {
                        List<int> tmpl = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            // Only the first two ids of each key are used, so a key held three or
                            // four times still gives two cards to the run.
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][0]);
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][1]);
                            // A key is listed once even when it lies in several overlapping runs;
                            // callers only test membership.
                            if (ldkeys.IndexOf(zzcardkeys[i] + k) == -1)
                            {
                                ldkeys.Add(zzcardkeys[i] + k);
                            }
                        }
                        allldkeys.Add(tmpl);
                    }
                }
            }
            return allldkeys;
        }

        /// <summary>
        /// The same search as GetLianduis, but only over keys held exactly twice, so a key held
        /// three or more times breaks a run. It returns the runs without a key list.
        /// </summary>
        public static List<List<int>> GetLianduisJust2(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> zzcardkeys = new List<int>();
            List<List<int>> allldkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                // Exactly two: pure pair runs that cost no third or fourth card.
                if (cardsStat[cardKeys[i]] == 2 && cardKeys[i] != CARDKEYDW && cardKeys[i] != CARDKEYXW)
                {
                    zzcardkeys.Add(cardKeys[i]);
                }
            }
            for (int i = 0; i < zzcardkeys.Count; i++)
            {
                for (int j = zzcardkeys.Count; j >= 3; j--)
                {
                    if (zzcardkeys[i] + j - 1 < CARDKEYE && (i + j - 1 < zzcardkeys.Count) && zzcardkeys[i + j - 1] == zzcardkeys[i] + j - 1)
                    {
                        List<int> tmpl = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][0]);
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][1]);
                        }
                        allldkeys.Add(tmpl);
                    }
                }
            }
            return allldkeys;
        }

        /// <summary>
        /// Runs over keys held two or three times, kept only when at least one key in the run has
        /// three cards. A run of pure pairs is left to GetLianduisJust2, and a key held four times
        /// breaks the run here.
        /// </summary>
        public static List<List<int>> GetLianduisInclude3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {//检查是否带有3
            List<int> zzcardkeys = new List<int>();
            List<List<int>> allldkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 2 || cardsStat[cardKeys[i]] == 3)
                {
                    if (cardKeys[i] != CARDKEYDW && cardKeys[i] != CARDKEYXW)
                    {
                        zzcardkeys.Add(cardKeys[i]);
                    }
                }
            }
            for (int i = 0; i < zzcardkeys.Count; i++)
            {
                for (int j = zzcardkeys.Count; j >= 3; j--)
                {
                    if (zzcardkeys[i] + j - 1 < CARDKEYE && (i + j - 1 < zzcardkeys.Count) && zzcardkeys[i + j - 1] == zzcardkeys[i] + j - 1)
                    {
                        List<int> tmpl = new List<int>();
                        bool have3 = false;
                        for (int k = 0; k < j; k++)
                        {
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][0]);
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][1]);
                            // The id-list count equals the cardsStat count, so this marks a run
                            // that takes two of a three-count key.
                            if (cardsDict[zzcardkeys[i] + k].Count == 3)
                            {
                                have3 = true;
                            }
                        }
                        // Runs made only of pairs are dropped, so each run is listed by at most
                        // one of the Just2 and Include3 searches.
                        if (have3)
                        {
                            allldkeys.Add(tmpl);
                        }
                    }
                }
            }
            return allldkeys;
        }

        /// <summary>
        /// Runs over keys held two or more times, kept only when some key in the run has four or
        /// more cards. These are the runs that split a bomb.
        /// </summary>
        public static List<List<int>> GetLianduisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {//检查是否带有4
            List<int> zzcardkeys = new List<int>();
            List<List<int>> allldkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                // Unlike the Include3 search, keys held four or more times stay in, which lets a
                // bomb key sit inside the run.
                if (cardsStat[cardKeys[i]] >= 2 && cardKeys[i] != CARDKEYDW && cardKeys[i] != CARDKEYXW)
                {
                    zzcardkeys.Add(cardKeys[i]);
                }
            }
            for (int i = 0; i < zzcardkeys.Count; i++)
            {
                for (int j = zzcardkeys.Count; j >= 3; j--)
                {
                    if (zzcardkeys[i] + j - 1 < CARDKEYE && (i + j - 1 < zzcardkeys.Count) && zzcardkeys[i + j - 1] == zzcardkeys[i] + j - 1)
                    {
                        List<int> tmpl = new List<int>();
                        bool have4 = false;
                        for (int k = 0; k < j; k++)
                        {
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][0]);
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][1]);
                            // A run with no bomb key is dropped, since the other two searches
                            // already cover it.
                            if (cardsDict[zzcardkeys[i] + k].Count >= 4)
                            {
                                have4 = true;
                            }
                        }
                        if (have4)
                        {
                            allldkeys.Add(tmpl);
                        }
                    }
                }
            }
            return allldkeys;
        }

        /// <summary>
        /// Finds runs of two or more consecutive keys held at least three times, with the top key
        /// at most 14. Each run is returned as the first three ids per key, and fjkeys collects
        /// every key that lies in any run.
        /// </summary>
        public static List<List<int>> GetFeijis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> fjkeys)
        {
            fjkeys = new List<int>();

            List<int> zzcardkeys = new List<int>();
            List<List<int>> allfjkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                // Jokers need no separate test: a start at 52 or 53 fails the < 15 bound.
                if (cardsStat[cardKeys[i]] >= 3)
                {
                    zzcardkeys.Add(cardKeys[i]);
                }
            }
            for (int i = 0; i < zzcardkeys.Count; i++)
            {
                for (int j = zzcardkeys.Count; j >= 2; j--)
                {
                    // Runs of two keys are enough here, unlike pair runs, which need three.
                    if (zzcardkeys[i] + j - 1 < CARDKEYE && (i + j - 1 < zzcardkeys.Count) && zzcardkeys[i + j - 1] == zzcardkeys[i] + j - 1)
                    {
                        List<int> tmpl = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            // Only the first three ids of each key are taken, so the fourth id of
                            // a bomb key stays out of the run.
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][0]);
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][1]);
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][2]);
                            if (fjkeys.IndexOf(zzcardkeys[i] + k) == -1)
                            {
                                fjkeys.Add(zzcardkeys[i] + k);
                            }
                        }
                        allfjkeys.Add(tmpl);
                    }
                }
            }
            return allfjkeys;
        }

        /// <summary>
        /// Triple runs over keys held exactly three times, so a bomb key splits the run and no bomb
        /// is broken.
        /// </summary>
        public static List<List<int>> GetFeijisJust3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> zzcardkeys = new List<int>();
            List<List<int>> allfjkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                // Exactly three: pure triple runs that leave every bomb intact.
                if (cardsStat[cardKeys[i]] == 3)
                {
                    zzcardkeys.Add(cardKeys[i]);
                }
            }
            for (int i = 0; i < zzcardkeys.Count; i++)
            {
                for (int j = zzcardkeys.Count; j >= 2; j--)
                {
                    if (zzcardkeys[i] + j - 1 < CARDKEYE && (i + j - 1 < zzcardkeys.Count) && zzcardkeys[i + j - 1] == zzcardkeys[i] + j - 1)
                    {
                        List<int> tmpl = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][0]);
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][1]);
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][2]);
                        }
                        allfjkeys.Add(tmpl);
                    }
                }
            }
            return allfjkeys;
        }

        /// <summary>
        /// Triple runs over keys held three or more times, kept only when some key in the run has
        /// four or more cards.
        /// </summary>
        public static List<List<int>> GetFeijisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> zzcardkeys = new List<int>();
            List<List<int>> allfjkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 3)
                {
                    zzcardkeys.Add(cardKeys[i]);
                }
            }
            for (int i = 0; i < zzcardkeys.Count; i++)
            {
                for (int j = zzcardkeys.Count; j >= 2; j--)
                {
                    if (zzcardkeys[i] + j - 1 < CARDKEYE && (i + j - 1 < zzcardkeys.Count) && zzcardkeys[i + j - 1] == zzcardkeys[i] + j - 1)
                    {
                        List<int> tmpl = new List<int>();
                        bool have4 = false;
                        for (int k = 0; k < j; k++)
                        {
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][0]);
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][1]);
                            tmpl.Add(cardsDict[zzcardkeys[i] + k][2]);
                            // A run without a bomb key is dropped, since GetFeijisJust3 already
                            // lists it.
                            if (cardsDict[zzcardkeys[i] + k].Count >= 4)
                            {
                                have4 = true;
                            }
                        }
                        if (have4)
                        {
                            allfjkeys.Add(tmpl);
                        }
                    }
                }
            }
            return allfjkeys;
        }

        /// <summary>
        /// Returns the count held for a key, or 0 for a key not in the hand. Callers can therefore
        /// probe the keys just outside a run, such as the key below 3 or above 14, without a lookup
        /// failure.
        /// </summary>
        private static int GetFeijiKeyNum(Dictionary<int, int> cardsStat, int key)
        {
            int count = 0;
            if (cardsStat.ContainsKey(key))
            {
                count = cardsStat[key];
            }
            return count;
        }

        /// <summary>
        /// Adds the list to tip list.
        /// </summary>
        /// <param name="addTo">Add to.</param>
        /// <param name="list">List.</param>
        public static List<List<int>> AddListToList(List<List<int>> addTo, List<int> list)
        {
            // Appends list unless addTo already holds a list of the same length with the same ids
            // in the same order. Builders use it so that a card offered by one rule is not offered
            // again by a later rule. The test is order-sensitive, so [1,2] and [2,1] both get in.
            // It changes and returns the same addTo.
            bool needadd = true;
            foreach (var tmp in addTo)
            {
                // A list of another length never matches, so the scan continues to the next entry.
                if (tmp.Count != list.Count)
                {
                    needadd = true;
                }
                else
                {
                    // Lengths match: the lists are assumed equal until an id differs.
                    needadd = false;
                    bool notsame = true;
                    for (int i = 0; notsame && i < list.Count; i++)
                    {
                        if (tmp[i] != list[i])
                        {
                            needadd = true;
                            break;
                        }
                    }
                    // A full match ends the scan with needadd false, so later entries cannot turn
                    // it back to true.
                    if (!needadd)
                    {
                        break;
                    }
                }
            }
            // With an empty addTo the loop never runs and the list is always added.
            if (needadd){
                addTo.Add(list);
            }
            return addTo;
        }

        /// <summary>
        /// Appends intnum only when it is absent. The choice helpers collect card ids through it,
        /// so a later pass over a key already taken does not add the same id twice.
        /// </summary>
        private static void AddIntNumToList(List<int> addTo, int intnum)
        {
            if (addTo.IndexOf(intnum) == -1)
            {
                addTo.Add(intnum);
            }
        }

        /// <summary>
        /// Lists single-card plays above cardvalue in this order: plain singles, one joker, one
        /// card of a plain pair, cards from bomb-flagged straight groups, one card of a plain
        /// triple, cards from other straight groups, cards from pair runs, cards from triple runs,
        /// then bombs. "Plain" means outside reasonable straights, and for pairs and triples also
        /// outside pair and triple runs. Each single tip is the key's first id.
        /// </summary>
        public static List<List<int>> GetDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            List<List<int>> cardsList = new List<List<int>>();
            //合理顺子中的牌点
            var BhlszDanpaiList = new List<int>();

            // BhlszList receives the unreasonable straights; BhlszDanpaiList receives the keys of
            // reasonable straights, which the plain rules below exclude.
            List<List<int>> BhlszList = new List<List<int>>();
            List<bool> hlszZhaStatList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out BhlszList, out BhlszDanpaiList);
            // Groups the reasonable-straight keys so the rules can tell straights that share a key
            // with a bomb from those that do not.
            List<List<int>> shunziKeyList = GetShunziKeyList(BhlszDanpaiList, cardsStat, out hlszZhaStatList);

            //检查是否带有连对
            List<int> ldkeys = new List<int>();
            // Only ldkeys is kept; a key in any pair run is held back from the plain pair rule.
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);

            //检查是否带有飞机
            List<int> fjkeys = new List<int>();
            // Only fjkeys is kept; a key in any triple run is held back from the plain triple
            // rule.
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            // True when both joker keys are held; such a hand offers no joker as a single, which
            // keeps the pair whole for the joker bomb.
            bool isWangFire = CheckWangFire(cardsStat);

            //单张提示
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // Jokers are handled separately below, and a key in a reasonable straight is held
                // back. Plain cardsList.Add is enough here because each key appears once.
                if (cardkeys[i] > cardvalue && cardkeys[i] != CARDKEYXW && cardkeys[i] != CARDKEYDW && cardsStat[cardkeys[i]] == 1 && BhlszDanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    var tmpl = new List<int>();
                    tmpl.Add(cardsDict[cardkeys[i]][0]);
                    cardsList.Add(tmpl);
                }
            }
            // At most one joker tip is added, and only when both jokers are not held together.
            if (!isWangFire)
            {
                var tmpl = new List<int>();
                // The small joker is tried first. The big joker is used only when the small one is
                // absent, is not above cardvalue, or is held twice. Example: after the small joker
                // as the previous single, cardvalue is 52, so only 53 can pass.
                if (CARDKEYXW > cardvalue && cardsStat.ContainsKey(CARDKEYXW) && cardsStat[CARDKEYXW] != 2)
                {
                    tmpl.Add(CARDKEYXW);
                    cardsList.Add(tmpl);
                }
                else if (CARDKEYDW > cardvalue && cardsStat.ContainsKey(CARDKEYDW) && cardsStat[CARDKEYDW] != 2)
                {
                    tmpl.Add(CARDKEYDW);
                    cardsList.Add(tmpl);
                }
            }

            //对子提示
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // A pair is broken for one card only when it lies outside pair runs and straights.
                if (cardkeys[i] > cardvalue && cardsStat[cardkeys[i]] == 2 && ldkeys.IndexOf(cardkeys[i]) == -1 && BhlszDanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    // When both jokers are held, joker keys are skipped even if one is held twice.
                    if (!isWangFire || (cardkeys[i] != CARDKEYDW && cardkeys[i] != CARDKEYXW))
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[cardkeys[i]][0]);
                        AddListToList(cardsList, tmpl);
                    }
                }
            }
            //带顺子中的散牌
            for (int j = 0; j < 3; j++)
            {
                // With j = 0, 1, 2, keys held once, then twice, then three times are taken from
                // bomb-flagged groups. Keys held four or more times are never taken here.
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        // The flag test restricts this pass to groups that contain a bomb key.
                        if (item > cardvalue && cardsStat[item] == (j + 1) && hlszZhaStatList[i])
                        {
                            var tmpl = new List<int>();
                            tmpl.Add(cardsDict[item][0]);
                            AddListToList(cardsList, tmpl);
                        }
                    }
                }
            }
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // Plain triples: outside pair runs, triple runs and straights. One card is
                // offered, leaving a pair behind.
                if (cardkeys[i] > cardvalue && cardsStat[cardkeys[i]] == 3 && ldkeys.IndexOf(cardkeys[i]) == -1 && fjkeys.IndexOf(cardkeys[i]) == -1 && BhlszDanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    var tmpl = new List<int>();
                    tmpl.Add(cardsDict[cardkeys[i]][0]);
                    AddListToList(cardsList, tmpl);
                }
            }
            for (int j = 0; j < 2; j++)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        // From unflagged straight groups, keys held twice and then three times
                        // come before keys held once. Taking a key held once leaves a gap in the
                        // straight.
                        if (item > cardvalue && cardsStat[item] == (j + 2) && !hlszZhaStatList[i])
                        {
                            var tmpl = new List<int>();
                            tmpl.Add(cardsDict[item][0]);
                            AddListToList(cardsList, tmpl);
                        }
                    }
                }
            }
            // Last from unflagged straights: keys held once, which breaks the straight.
            for (int i = 0; i < shunziKeyList.Count; i++)
            {
                foreach (var item in shunziKeyList[i])
                {
                    if (item > cardvalue && cardsStat[item] == 1 && !hlszZhaStatList[i])
                    {
                        var tmpl = new List<int>();
                        tmpl.Add(cardsDict[item][0]);
                        AddListToList(cardsList, tmpl);
                    }
                }
            }
            // Pair runs give up a card from a two-count key before one from a three-count key.
            for (int i = 0; i < ldkeys.Count; i++)
            {
                if (ldkeys[i] > cardvalue && cardsStat[ldkeys[i]] == 2)
                {
                    var tmpl = new List<int>();
                    tmpl.Add(cardsDict[ldkeys[i]][0]);
                    AddListToList(cardsList, tmpl);
                }
            }
            for (int i = 0; i < ldkeys.Count; i++)
            {
                if (ldkeys[i] > cardvalue && cardsStat[ldkeys[i]] == 3)
                {
                    var tmpl = new List<int>();
                    tmpl.Add(cardsDict[ldkeys[i]][0]);
                    AddListToList(cardsList, tmpl);
                }
            }
            // Triples inside triple runs are the last non-bomb source.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue && cardsStat[cardkeys[i]] == 3 && fjkeys.IndexOf(cardkeys[i]) != -1)
                {
                    var tmpl = new List<int>();
                    tmpl.Add(cardsDict[cardkeys[i]][0]);
                    AddListToList(cardsList, tmpl);
                }
            }

            // Bombs are appended without the duplicate check. Passing an empty previous play makes
            // GetAllZha compare against score 1, so every bomb qualifies, while a lone joker
            // scores 1 and is left out.
            var cardsListall = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (var item in cardsListall)
            {
                cardsList.Add(item);
            }
            return cardsList;
        }

        /// <summary>
        /// Lists pair plays above cardvalue, each as the first two ids of a key. The order is:
        /// plain pairs, two-count then three-count keys from bomb-flagged straight groups, plain
        /// triples, three-count then two-count keys from unflagged groups, pair-run keys by count 2
        /// then 3, keys in triple runs, then bombs.
        /// </summary>
        public static List<List<int>> GetDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            List<List<int>> cardsList = new List<List<int>>();
            //合理顺子中的牌点
            var BhlszDanpaiList = new List<int>();

            List<List<int>> BhlszList = new List<List<int>>();
            List<bool> hlszZhaStatList=new List<bool>();
            // The second out value holds the reasonable-straight keys, which the plain rules
            // exclude; the first holds the unreasonable windows.
            GetHeliShunziKeys(cardkeys, cardsDict, out BhlszList, out BhlszDanpaiList);
            List<List<int>> shunziKeyList = GetShunziKeyList(BhlszDanpaiList, cardsStat, out hlszZhaStatList);

            //检查是否带有连对
            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);

            //检查是否带有飞机
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys); 
            // When both jokers are held, no joker key is offered as a pair.
            bool isWangFire = CheckWangFire(cardsStat);

            // 对子提示
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // A plain pair is outside pair runs and reasonable straights; each key appears
                // once, so no duplicate check is needed.
                if (cardkeys[i] > cardvalue && cardsStat[cardkeys[i]] == 2 && ldkeys.IndexOf(cardkeys[i]) == -1 && BhlszDanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    // The joker exclusion applies only when both jokers are held, so a hand with
                    // one joker held twice can still offer it.
                    if (!isWangFire || ( cardkeys[i]!=CARDKEYDW && cardkeys[i]!=CARDKEYXW))
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[cardkeys[i]][0]);
                        tmpl.Add(cardsDict[cardkeys[i]][1]);
                        cardsList.Add(tmpl);
                    }
                }
            }
            //带顺子中的对牌
            for (int i = 0; i < shunziKeyList.Count; i++)
            {
                // Bomb-flagged straight groups give up their pairs before any plain triple is
                // split.
                foreach (var item in shunziKeyList[i])
                {
                    if (item > cardvalue && cardsStat[item] == 2 && hlszZhaStatList[i])
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[item][0]);
                        tmpl.Add(cardsDict[item][1]);
                        AddListToList(cardsList, tmpl);
                    }
                }
            }
            //带顺子中的三张
            for (int i = 0; i < shunziKeyList.Count; i++)
            {
                // Next, two ids of a three-count key from a bomb-flagged group.
                foreach (var item in shunziKeyList[i])
                {
                    if (item > cardvalue && cardsStat[item] == 3 && hlszZhaStatList[i])
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[item][0]);
                        tmpl.Add(cardsDict[item][1]);
                        AddListToList(cardsList, tmpl);
                    }
                }
            }
            // Plain triples are split to a pair only when they lie outside pair runs, triple runs
            // and straights.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue && cardsStat[cardkeys[i]] == 3 && ldkeys.IndexOf(cardkeys[i]) == -1 && fjkeys.IndexOf(cardkeys[i]) == -1 && BhlszDanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    List<int> tmpl = new List<int>();
                    tmpl.Add(cardsDict[cardkeys[i]][0]);
                    tmpl.Add(cardsDict[cardkeys[i]][1]);
                    AddListToList(cardsList, tmpl);
                }
            }
            // Unflagged straight groups give three-count keys first, which keeps one card of the
            // key in the straight.
            for (int i = 0; i < shunziKeyList.Count; i++)
            {
                foreach (var item in shunziKeyList[i])
                {
                    if (item > cardvalue && cardsStat[item] == 3 && !hlszZhaStatList[i])
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[item][0]);
                        tmpl.Add(cardsDict[item][1]);
                        AddListToList(cardsList, tmpl);
                    }

                }
            }
            // Two-count keys of unflagged groups come after three-count keys.
            for (int i = 0; i < shunziKeyList.Count; i++)
            {
                foreach (var item in shunziKeyList[i])
                {
                    if (item > cardvalue && cardsStat[item] == 2 && !hlszZhaStatList[i])
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[item][0]);
                        tmpl.Add(cardsDict[item][1]);
                        AddListToList(cardsList, tmpl);
                    }
                }
            }
            // Pair runs are broken only after every other non-bomb source; the Count test only
            // skips an empty list.
            if (ldkeys.Count > 0)
            {
                for (int i = 0; i < ldkeys.Count; i++)
                {
                    if (ldkeys[i] > cardvalue && cardsStat[ldkeys[i]] == 2)
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[ldkeys[i]][0]);
                        tmpl.Add(cardsDict[ldkeys[i]][1]);
                        AddListToList(cardsList, tmpl);
                    }
                }

                for (int i = 0; i < ldkeys.Count; i++)
                {
                    if (ldkeys[i] > cardvalue && cardsStat[ldkeys[i]] == 3)
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[ldkeys[i]][0]);
                        tmpl.Add(cardsDict[ldkeys[i]][1]);
                        AddListToList(cardsList, tmpl);
                    }
                }
            }
            // Triples inside triple runs give two ids each, as the last non-bomb source.
            if (fjkeys.Count > 0)
            {
                for (int i = 0; i < fjkeys.Count; i++)
                {
                    if (fjkeys[i] > cardvalue && cardsStat[fjkeys[i]] == 3)
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[fjkeys[i]][0]);
                        tmpl.Add(cardsDict[fjkeys[i]][1]);
                        AddListToList(cardsList, tmpl);
                    }
                }
            }
            // Bombs follow every pair tip, against score 1, as in the single builder.
            var cardsListall = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (var item in cardsListall)
            {
                cardsList.Add(item);
            }
            return cardsList;
        }


        /// <summary>
        /// Lists triple plays. First comes every key above cardvalue held exactly three times,
        /// whether or not it lies in a straight or run. Then come bombs, and then three ids split
        /// from each key held four or more times.
        /// </summary>
        public static List<List<int>> GetSanzhangTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            List<List<int>> cardsList = new List<List<int>>();
            //合理顺子中的牌点
            var BhlszDanpaiList = new List<int>();

            List<List<int>> BhlszList = new List<List<int>>();
            // The straight, pair-run and triple-run results are computed here, but the triple rule
            // below does not filter on them.
            GetHeliShunziKeys(cardkeys, cardsDict, out BhlszList, out BhlszDanpaiList);

            //检查是否带有连对
            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            //检查是否带有飞机
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            // Each key with exactly three cards gives its three ids; a key held four or more times
            // waits for the split rule.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue && cardsStat[cardkeys[i]] == 3)
                {
                    List<int> tmpl = new List<int>();
                    tmpl.Add(cardsDict[cardkeys[i]][0]);
                    tmpl.Add(cardsDict[cardkeys[i]][1]);
                    tmpl.Add(cardsDict[cardkeys[i]][2]);
                    cardsList.Add(tmpl);
                }
            }
            // Whole bombs come before split triples, so a full bomb is listed ahead of the same
            // key's three-card split.
            var cardsListall=GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach(var item in cardsListall)
            {
                cardsList.Add(item);
            }
            // 拆一层牌
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // Three of each four-or-more key are offered. AddListToList skips any exact repeat
                // of a list already present.
                if (cardsStat[cardkeys[i]] >= 4 && cardkeys[i] > cardvalue)
                {
                    var tmpl = new List<int>();
                    tmpl.Add(cardsDict[cardkeys[i]][0]);
                    tmpl.Add(cardsDict[cardkeys[i]][1]);
                    tmpl.Add(cardsDict[cardkeys[i]][2]);
                    AddListToList(cardsList, tmpl);
                }
            }
            return cardsList;
        }

        /// <summary>
        /// Picks two ids forming one pair to go with the triple of _exceptCard. The first three ids
        /// of that key are removed from the GameUtils.Clone results, and the runs and straights are
        /// recomputed on the remainder. Sources are tried in order until two ids are held: plain
        /// pair, then pair or triple from a bomb-flagged straight group, plain triple, triple or
        /// pair from an unflagged group, pair-run keys, and triples in triple runs.
        /// </summary>
        public static List<int> choiceDuiForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            int needCount = 2;
            List<int> needDanzhangs = new List<int>();
            var cardsDict = GameUtils.Clone(_cardsDict);
            var cardsStat = GameUtils.Clone(_cardsStat);
            var cardkeys = GameUtils.Clone(_cardkeys);

            //选择对子牌
            if (cardsStat[_exceptCard] < 3)
            {
                // Fewer than three cards of _exceptCard returns an empty list. A key missing from
                // the hand makes the indexer throw KeyNotFoundException.
                return needDanzhangs;
            }
            // Example: four 8s leave one 8, while three 8s remove key 8 from the dictionary and
            // the key list. The first three ids are removed, matching the ids callers put in the
            // tip.
            cardsStat[_exceptCard] -= 3;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                (cardsDict[_exceptCard]).RemoveRange(0, 3);
            }

            //合理顺子中的牌点
            var bhlszSanpaiList = new List<int>();

            List<List<int>> bhlszList = new List<List<int>>();
            List<bool> hlszZhaStatList = new List<bool>();
            // The marks are computed after the triple is removed, so a straight that needed those
            // cards is no longer counted.
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlszList, out bhlszSanpaiList);
            List<List<int>> shunziKeyList = GetShunziKeyList(bhlszSanpaiList, cardsStat, out hlszZhaStatList);
            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);

            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            //带对子
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // _exceptCard is skipped, so a leftover card of the triple key is not paired with
                // itself in this rule.
                if (_exceptCard != cardkeys[i] && cardsStat[cardkeys[i]] == 2 && ldkeys.IndexOf(cardkeys[i]) == -1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                    AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][1]);
                }
                // Each hit adds two distinct ids, so the count goes from 0 to 2 and stops exactly
                // at needCount.
                if (needDanzhangs.Count == needCount)
                {
                    break;
                }
            }

            if (needDanzhangs.Count < needCount)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        // The count is checked before adding, so once two ids are held each
                        // group's loop exits at its first item.
                        if (needDanzhangs.Count == needCount)
                        {
                            break;
                        }
                        // Bomb-flagged straight groups give up pairs before plain triples are
                        // split.
                        if (_exceptCard != item && cardsStat[item] == (2) && hlszZhaStatList[i])
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                        }
                    }
                }
            }
            //带含炸顺子中的三张牌
            if (needDanzhangs.Count < needCount)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (needDanzhangs.Count == needCount)
                        {
                            break;
                        }
                        // Two ids from a three-count key in a bomb-flagged group.
                        if (_exceptCard != item && cardsStat[item] == (3) && hlszZhaStatList[i])
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                        }
                    }
                }
            }
            //带三张
            if (needDanzhangs.Count < needCount)
            {

                // Plain triples give two of their three ids.
                for (int i = 0; i < cardkeys.Count; i++)
                {
                    if (_exceptCard != cardkeys[i] && cardsStat[cardkeys[i]] == 3 && ldkeys.IndexOf(cardkeys[i]) == -1 && fjkeys.IndexOf(cardkeys[i]) == -1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                    {
                        AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                        AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][1]);
                    }
                    if (needDanzhangs.Count == needCount)
                    {
                        break;
                    }
                }
            }
            // 拆非炸顺子牌
            if (needDanzhangs.Count < needCount)
            {
                // Unflagged straight groups give three-count keys before two-count keys.
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (needDanzhangs.Count == needCount)
                        {
                            break;
                        }
                        if (cardsStat[item] == (3) && !hlszZhaStatList[i])
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                        }
                    }
                }
            }
            if (needDanzhangs.Count < needCount)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (needDanzhangs.Count == needCount)
                        {
                            break;
                        }
                        if (cardsStat[item] == (2) && !hlszZhaStatList[i])
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                        }
                    }
                }
            }
            // 拆非炸顺子牌结束

            if (needDanzhangs.Count < needCount)
            {
                // Pair runs give a two-count key before a three-count key.
                for (int i = 0; i < ldkeys.Count; i++)
                {
                    if (_exceptCard != ldkeys[i] && cardsStat[ldkeys[i]] == 2)
                    {
                        AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                        AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][1]);
                    }
                    if (needDanzhangs.Count == needCount)
                    {
                        break;
                    }
                }
            }

            if (needDanzhangs.Count < needCount)
            {
                for (int i = 0; i < ldkeys.Count; i++)
                {
                    if (_exceptCard != ldkeys[i] && cardsStat[ldkeys[i]] == 3)
                    {
                        AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                        AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][1]);
                    }
                    if (needDanzhangs.Count == needCount)
                    {
                        break;
                    }
                }
            }
            // Keys in triple runs are the last source. The list may still hold no ids here, and
            // callers require two.
            if (needDanzhangs.Count < needCount)
            {
                for (int i = 0; i < fjkeys.Count; i++)
                {
                    if (_exceptCard != fjkeys[i] && cardsStat[fjkeys[i]] == 3)
                    {
                        AddIntNumToList(needDanzhangs, cardsDict[fjkeys[i]][0]);
                        AddIntNumToList(needDanzhangs, cardsDict[fjkeys[i]][1]);
                    }
                    if (needDanzhangs.Count == needCount)
                    {
                        break;
                    }
                }
            }
            // Returns zero or two ids.
            return needDanzhangs;
        }

        //选出3带1所需要的单张
        public static List<int> choiceDanzhangForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            // Picks one kicker id for the triple of _exceptCard and returns as soon as a source
            // yields one. The order is: plain non-joker single, a joker unless both are held, one
            // card of a plain pair, keys held once, twice, then three times in bomb-flagged
            // groups, a plain triple, unflagged group keys held twice, three times, then once,
            // pair-run keys, and triples in triple runs. The result is empty when _exceptCard has
            // fewer than three cards or nothing fits.
            List<int> needDanzhangs = new List<int>();
            var cardsDict = GameUtils.Clone(_cardsDict);
            var cardsStat = GameUtils.Clone(_cardsStat);
            var cardkeys = GameUtils.Clone(_cardkeys);

            //选择单牌
            if (cardsStat[_exceptCard] < 3)
            {
                // Not a triple: no kicker is chosen.
                return needDanzhangs;
            }
            // The first three ids are removed, matching the three ids the callers put in the tip,
            // so a fourth id stays in the remainder.
            cardsStat[_exceptCard] -= 3;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                (cardsDict[_exceptCard]).RemoveRange(0, 3);
            }

            //合理顺子中的牌点
            var bhlszSanpaiList = new List<int>();

            List<List<int>> bhlszList = new List<List<int>>();
            List<bool> hlszZhaStatList = new List<bool>();
            // Straights and runs are computed on the hand without the triple.
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlszList, out bhlszSanpaiList);
            List<List<int>> shunziKeyList = GetShunziKeyList(bhlszSanpaiList, cardsStat, out hlszZhaStatList);
            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);

            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            // Computed on the reduced counts after the triple is removed.
            bool isWangFire = CheckWangFire(cardsStat);

            // Plain single means a non-joker key held once outside reasonable straights. Its first
            // id is returned at once.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (_exceptCard != cardkeys[i] && cardkeys[i] != CARDKEYXW && cardkeys[i] != CARDKEYDW && cardsStat[cardkeys[i]] == 1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    needDanzhangs.Add(cardsDict[cardkeys[i]][0]);
                    return needDanzhangs;
                }
            }
            // Only when both jokers are not held together. The small joker is returned when
            // present, otherwise the big one.
            if (!isWangFire)
            {
                // The joker id equals its key, so the key is returned as the card. No comparison
                // with the previous play is needed for a kicker.
                if (cardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    needDanzhangs.Add(CARDKEYXW);
                    return needDanzhangs;
                }
                else if (cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    needDanzhangs.Add(CARDKEYDW);
                    return needDanzhangs;
                }
            }

            //对子
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // One card of a plain pair, outside pair runs and straights.
                if (_exceptCard != cardkeys[i] && cardsStat[cardkeys[i]] == 2 && ldkeys.IndexOf(cardkeys[i]) == -1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    needDanzhangs.Add(cardsDict[cardkeys[i]][0]);
                    return needDanzhangs;
                }
            }

            //含炸顺子中的牌
            for (int j = 0; j < 3; j++)
            {
                // Bomb-flagged groups by count 1, 2, 3; keys held four or more are never used as
                // kickers here.
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (_exceptCard != item && cardsStat[item] == (j + 1) && hlszZhaStatList[i])
                        {
                            needDanzhangs.Add(cardsDict[item][0]);
                            return needDanzhangs;
                        }
                    }
                }
            }
            // A plain triple gives one card.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (_exceptCard != cardkeys[i] && cardsStat[cardkeys[i]] == 3 && ldkeys.IndexOf(cardkeys[i]) == -1 && fjkeys.IndexOf(cardkeys[i]) == -1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    needDanzhangs.Add(cardsDict[cardkeys[i]][0]);
                    return needDanzhangs;
                }
            }


            // 拆顺子牌
            for (int i = 0; i < shunziKeyList.Count; i++)
            {
                // Unflagged groups give a two-count key, then a three-count key, then a one-count
                // key last.
                foreach (var item in shunziKeyList[i])
                {
                    if (_exceptCard != item && cardsStat[item] == (2) && !hlszZhaStatList[i])
                    {
                        needDanzhangs.Add(cardsDict[item][0]);
                        return needDanzhangs;
                    }
                }
            }
            for (int i = 0; i < shunziKeyList.Count; i++)
            {
                foreach (var item in shunziKeyList[i])
                {
                    if (_exceptCard != item && cardsStat[item] == (3) && !hlszZhaStatList[i])
                    {
                        needDanzhangs.Add(cardsDict[item][0]);
                        return needDanzhangs;
                    }
                }
            }
            for (int i = 0; i < shunziKeyList.Count; i++)
            {
                foreach (var item in shunziKeyList[i])
                {
                    if (_exceptCard != item && cardsStat[item] == (1) && !hlszZhaStatList[i])
                    {
                        needDanzhangs.Add(cardsDict[item][0]);
                        return needDanzhangs;
                    }
                }
            }
            // Pair-run keys come after all straight sources.
            for (int i = 0; i < ldkeys.Count; i++)
            {
                if (_exceptCard != ldkeys[i] && cardsStat[ldkeys[i]] == 2)
                {
                    needDanzhangs.Add(cardsDict[ldkeys[i]][0]);
                    return needDanzhangs;
                }
            }
            for (int i = 0; i < ldkeys.Count; i++)
            {
                if (_exceptCard != ldkeys[i] && cardsStat[ldkeys[i]] == 3)
                {
                    needDanzhangs.Add(cardsDict[ldkeys[i]][0]);
                    return needDanzhangs;
                }
            }
            // Triples inside triple runs are the final source.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (_exceptCard != cardkeys[i] && cardsStat[cardkeys[i]] == 3 && fjkeys.IndexOf(cardkeys[i]) != -1)
                {
                    needDanzhangs.Add(cardsDict[cardkeys[i]][0]);
                    return needDanzhangs;
                }
            }

            // Reached only when no source matched, so the list is empty.
            return needDanzhangs;
        }
        /// <summary>
        /// Lists three-with-one plays. Each key above cardvalue held exactly three times gets one
        /// kicker from choiceDanzhangForSandai. Bombs are always appended. Only when no regular tip
        /// exists are fallbacks added: the triple with one card of any four-count key, or with the
        /// small joker when both jokers are held and no four-count key was split. Last, each
        /// four-count key above cardvalue is split into three plus a chosen kicker.
        /// </summary>
        public static List<List<int>> GetSanDai1TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            List<List<int>>            cardsList = new List<List<int>>();
            var                     danzhangs = new List<int>();

            bool isWangFire = CheckWangFire(cardsStat);

            //查找3带1
            foreach (var item in cardkeys)
            {
                // Only exact triples above the previous play's key start a regular tip.
                if (item > cardvalue && cardsStat[item] == 3)
                {
                    danzhangs = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, item);
                    foreach (var key in danzhangs)
                    {
                        // A kicker of the same key would make four of a kind, so it is rejected.
                        if (item != GetCardKey(key))
                        {
                            List<int> tmpl = new List<int>();
                            tmpl.Add(cardsDict[item][0]);
                            tmpl.Add(cardsDict[item][1]);
                            tmpl.Add(cardsDict[item][2]);
                            tmpl.Add(key);
                            cardsList.Add(tmpl);
                        }
                    }
                }
            }
            // Decided before bombs are appended, so the fallbacks depend only on regular
            // three-with-one tips.
            bool needChaichai = false;
            if (cardsList.Count == 0)
            {
                needChaichai = true;
            }
            var cardsListall = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (var item in cardsListall)
            {
                cardsList.Add(item);
            }
            if (needChaichai)
            {
                // Stays true until some four-count key is split as a kicker; it gates the joker
                // fallback.
                bool hasChai4 = true;
                //三带一拆炸弹
                foreach (var item in cardkeys)
                {
                    if (item > cardvalue && cardsStat[item] == 3)
                    {
                        foreach (var key in cardkeys)
                        {
                            // Every other key held exactly four times gives its first id, one tip
                            // per triple and bomb pair.
                            if (item != key && cardsStat[key] == 4)
                            {
                                List<int> tmpl = new List<int>();
                                tmpl.Add(cardsDict[item][0]);
                                tmpl.Add(cardsDict[item][1]);
                                tmpl.Add(cardsDict[item][2]);
                                tmpl.Add(cardsDict[key][0]);
                                cardsList.Add(tmpl);
                                hasChai4 = false;
                            }
                        }
                    }
                }
                //三带一拆王炸 注意王不能单独带
                if (hasChai4 && isWangFire)
                {
                    // Reached only with both jokers held and no four-count key split.
                    foreach (var item in cardkeys)
                    {
                        if (item > cardvalue && cardsStat[item] == 3)
                        {
                            List<int> tmpl = new List<int>();
                            tmpl.Add(cardsDict[item][0]);
                            tmpl.Add(cardsDict[item][1]);
                            tmpl.Add(cardsDict[item][2]);
                            // The small joker id 52 is the kicker, and the big joker stays in
                            // hand.
                            tmpl.Add(CARDKEYXW);
                            cardsList.Add(tmpl);
                        }
                    }
                }
            }
            //三带一拆炸
            foreach (var item in cardkeys)
            {
                // Split bombs come last, after any fallbacks.
                if (cardsStat[item] == 4 && item > cardvalue)
                {
                    // The bomb key is passed as _exceptCard, so three of its four ids form the
                    // triple, and its fourth id is excluded as a kicker both there and by the key
                    // check below.
                    danzhangs = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, item);
                    foreach (var key in danzhangs)
                    {
                        if (item != GetCardKey(key))
                        {
                            List<int> tmpl = new List<int>();
                            tmpl.Add(cardsDict[item][0]);
                            tmpl.Add(cardsDict[item][1]);
                            tmpl.Add(cardsDict[item][2]);
                            tmpl.Add(key);
                            cardsList.Add(tmpl);
                        }
                    }
                }
            }
            return cardsList;
        }

        //三带对子
        public static List<List<int>> GetSanDai2TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Lists three-with-pair plays like the three-with-one builder, with two pair ids from
            // choiceDuiForSandai. The fallbacks split two ids from a key held four or more times,
            // or add both jokers. Keys held four or more times are also split into three plus a
            // pair.
            List<List<int>> cardsList = new List<List<int>>();
            var danzhangs = new List<int>();
            bool isWangFire = CheckWangFire(cardsStat);
            //查找3带2
            foreach (var item in cardkeys)
            {
                // Only exact triples above cardvalue start a regular tip.
                if (item > cardvalue && cardsStat[item] == 3)
                {
                    danzhangs = choiceDuiForSandai(cardsDict, cardsStat, cardkeys, item);
                    // Two ids are required, and only the first id's key is checked, since
                    // choiceDuiForSandai takes both ids of a pair from one key.
                    if (danzhangs.Count >= 2 && item != GetCardKey(danzhangs[0]))
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[item][0]);
                        tmpl.Add(cardsDict[item][1]);
                        tmpl.Add(cardsDict[item][2]);
                        tmpl.Add(danzhangs[0]);
                        tmpl.Add(danzhangs[1]);
                        cardsList.Add(tmpl);
                    }
                }
            }
            // Set before bombs are appended, so the fallbacks run only when no regular
            // three-with-pair tip was found.
            bool needChaichai = false;
            if (cardsList.Count == 0)
            {
                needChaichai = true;
            }
            var cardsListall = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (var item in cardsListall) //拆炸
            {
                cardsList.Add(item);
            }
            if (needChaichai)
            {
                bool hasChai4 = true;
                //三带二拆炸弹
                foreach (var item in cardkeys)
                {
                    if (item > cardvalue && cardsStat[item] == 3)
                    {
                        foreach (var key in cardkeys)
                        {
                            // Unlike the three-with-one fallback, keys held four or more times
                            // qualify, and two of their ids form the pair.
                            if (item != key && cardsStat[key] >= 4)
                            {
                                List<int> tmpl = new List<int>();
                                tmpl.Add(cardsDict[item][0]);
                                tmpl.Add(cardsDict[item][1]);
                                tmpl.Add(cardsDict[item][2]);
                                tmpl.Add(cardsDict[key][0]);
                                tmpl.Add(cardsDict[key][1]);
                                cardsList.Add(tmpl);
                                hasChai4 = false;
                            }
                        }
                    }
                }
                //三带二拆王炸 注意王不能单独带
                if (hasChai4&&isWangFire)
                {
                    // Runs only with both jokers held and no bomb split above.
                    foreach (var item in cardkeys)
                    {
                        if (item > cardvalue && cardsStat[item] == 3)
                        {
                            List<int> tmpl = new List<int>();
                            tmpl.Add(cardsDict[item][0]);
                            tmpl.Add(cardsDict[item][1]);
                            tmpl.Add(cardsDict[item][2]);
                            tmpl.Add(CARDKEYXW);
                            // Both joker ids form the pair.
                            tmpl.Add(CARDKEYDW);
                            cardsList.Add(tmpl);
                        }
                    }
                }
            }
            //三带二拆炸
            foreach (var item in cardkeys)
            {
                // Keys held four or more times above cardvalue are split: three ids plus a chosen
                // pair from the rest of the hand.
                if (cardsStat[item] >= 4 && item > cardvalue)
                {
                    danzhangs = choiceDuiForSandai(cardsDict, cardsStat, cardkeys, item);
                    if (danzhangs.Count >= 2 && item != GetCardKey(danzhangs[0]))
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[item][0]);
                        tmpl.Add(cardsDict[item][1]);
                        tmpl.Add(cardsDict[item][2]);
                        tmpl.Add(danzhangs[0]);
                        tmpl.Add(danzhangs[1]);
                        cardsList.Add(tmpl);
                    }
                }
            }
            return cardsList;
        }

        /// <summary>
        /// Lists straight plays. Reasonable straights of exactly outcardcount cards starting above
        /// cardvalue come first, then bombs, then unreasonable straights of the same length and
        /// bound. Example: a previous play with keys 6..10 gives cardvalue 6 and length 5, so a
        /// held 7..11 window qualifies.
        /// </summary>
        public static List<List<int>> GetDanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            List<List<int>> cardsList = new List<List<int>>();
            //合理顺子中的牌点
            var BhlszDanpaiList = new List<int>();

            List<List<int>> BhlszList = new List<List<int>>();
            List<List<int>> hlszList = new List<List<int>>();
            // Keeps the reasonable windows; the unreasonable ones arrive through BhlszList.
            hlszList = GetHeliShunziKeys(cardkeys, cardsDict, out BhlszList, out BhlszDanpaiList);

            //检查是否带有连对
            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            for (int i = 0; i < hlszList.Count; i++)
            {
                // Windows list the first id of each key from the lowest key up, so the first id
                // gives the straight's lowest key.
                if (hlszList[i].Count == outcardcount && GetCardKey(hlszList[i][0]) > cardvalue)
                {
                    cardsList.Add(hlszList[i]);
                }
            }
            // Bombs are placed between reasonable and unreasonable straights, so a straight that
            // breaks many repeated keys is offered after bombs.
            var cardsListall = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (var item in cardsListall)
            {
                cardsList.Add(item);
            }
            // Unreasonable windows pass the same length and lowest-key tests.
            foreach (var tipCard in BhlszList)
            {
                if (tipCard.Count == outcardcount && GetCardKey(tipCard[0]) > cardvalue)
                {
                    cardsList.Add(tipCard);
                }
            }
            return cardsList;
        }

        /// <summary>
        /// Lists pair-run plays of exactly outcardcount cards starting above cardvalue. Runs of
        /// pure pairs come first, then runs that take two cards from some three-count key, then
        /// bombs, then runs that split a bomb key. Each key gives two ids, so a six-card previous
        /// play needs a three-key run.
        /// </summary>
        public static List<List<int>> GetShuangShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            List<List<int>> cardsList = new List<List<int>>();
            //合理顺子中的牌点
            var BhlszDanpaiList = new List<int>();

            List<List<int>> BhlszList = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out BhlszList, out BhlszDanpaiList);
            //检查是否带有连对
            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            //检查是否带有飞机
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            //不带牌
            List<List<int>> ldkeys2 = GetLianduisJust2(cardkeys, cardsDict, cardsStat);

            // Pure pair runs first; they break no triple or bomb.
            if (ldkeys2.Count > 0)
            {
                for (int i = 0; i < ldkeys2.Count; i++)
                {
                    // Runs list the two ids of each key from the lowest key up, so the first id
                    // gives the run's lowest key.
                    if (ldkeys2[i].Count == outcardcount && GetCardKey(ldkeys2[i][0]) > cardvalue)
                    {
                        cardsList.Add(ldkeys2[i]);
                    }
                }
            }
            // Runs that break a triple come next.
            List<List<int>> ldkeys3 = GetLianduisInclude3(cardkeys, cardsDict, cardsStat);
            if (ldkeys3.Count > 0)
            {
                for (int i = 0; i < ldkeys3.Count; i++)
                {
                    if (ldkeys3[i].Count == outcardcount && GetCardKey(ldkeys3[i][0]) > cardvalue)
                    {
                        cardsList.Add(ldkeys3[i]);
                    }
                }
            }
            // Bombs come before runs that would split a bomb.
            var zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (var item in zhas)
            {
                cardsList.Add(item);
            }

            // Runs that take two ids from a bomb key come last.
            List<List<int>> ldkeys4 = GetLianduisInclude4(cardkeys, cardsDict, cardsStat);
            if (ldkeys4.Count > 0)
            {
                for (int i = 0; i < ldkeys4.Count; i++)
                {
                    if (ldkeys4[i].Count == outcardcount && GetCardKey(ldkeys4[i][0]) > cardvalue)
                    {
                        cardsList.Add(ldkeys4[i]);
                    }
                }
            }
            return cardsList;
        }

        /// <summary>
        /// Lists triple-run plays of outcardcount cards starting above cardvalue. Pure triple runs
        /// that do not border another exact triple come first, then the bordering ones, then bombs,
        /// then runs that split a bomb key.
        /// </summary>
        public static List<List<int>> GetSanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            List<List<int>> cardsList = new List<List<int>>();
            //合理顺子中的牌点
            var BhlszDanpaiList = new List<int>();

            List<List<int>> BhlszList = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out BhlszList, out BhlszDanpaiList);
            //检查是否带有连对
            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            //检查是否带有飞机
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            //不带牌
            List<List<int>> fjkeys2 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            // Only runs of keys held exactly three times are tried before bombs.
            if (fjkeys2.Count > 0)
            {
                for (int i = 0; i < fjkeys2.Count; i++)
                {
                    if (fjkeys2[i].Count == outcardcount && GetCardKey(fjkeys2[i][0]) > cardvalue)
                    {
                        // A run passes this first pass when the key just below it is not an exact
                        // triple, and the key just above is not one either unless that key is 15,
                        // which cannot extend a run. Example: exact triples at 5,6 and 8,9,10 with
                        // a six-card play valued 4. Run 5..6 passes; 8..9 borders 10 and 9..10
                        // borders 8, so both wait for the next pass.
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjkeys2[i][0]) - 1) != 3)
                        {
                            if (GetFeijiKeyNum(cardsStat, GetCardKey(fjkeys2[i][fjkeys2[i].Count - 1]) + 1) != 3 || GetCardKey(fjkeys2[i][fjkeys2[i].Count - 1]) + 1 == CARDKEYE)
                            {
                                cardsList.Add(fjkeys2[i]);
                            }
                        }
                    }
                }
            }
            if (fjkeys2.Count > 0)
            {
                for (int i = 0; i < fjkeys2.Count; i++)
                {
                    if (fjkeys2[i].Count == outcardcount && GetCardKey(fjkeys2[i][0]) > cardvalue)
                    {
                        // && binds tighter than ||, so this condition is the exact opposite of the
                        // two tests above, and every matching run is added once across both
                        // passes.
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjkeys2[i][0]) - 1) == 3 || GetFeijiKeyNum(cardsStat, GetCardKey(fjkeys2[i][fjkeys2[i].Count - 1]) + 1) == 3 && GetCardKey(fjkeys2[i][fjkeys2[i].Count - 1]) + 1 != CARDKEYE)
                        {
                            cardsList.Add(fjkeys2[i]);
                        }
                    }
                }
            }
            // Bombs come before runs that split a bomb.
            var zhas = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (var item in zhas)
            {
                cardsList.Add(item);
            }
            // Runs with a key held four or more times come last, each taking three of that key's
            // ids.
            List<List<int>> fjkeys4 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (fjkeys4.Count > 0)
            {
                for (int i = 0; i < fjkeys4.Count; i++)
                {
                    if (fjkeys4[i].Count == outcardcount && GetCardKey(fjkeys4[i][0]) > cardvalue)
                    {
                        cardsList.Add(fjkeys4[i]);
                    }
                }
            }
            return cardsList;
        }

        /// <summary>
        /// Picks pair ids for a plane: one pair per distinct key in feijiCards, so a two-key plane
        /// needs four ids. Three ids of each plane key are first removed from the GameUtils.Clone
        /// results. An empty list is returned if any plane key has fewer than three cards. The
        /// sources are: plain pair, pairs then triples from bomb-flagged groups, plain triple,
        /// triples then pairs from unflagged groups, pair-run pairs, pair-run triples, and triples
        /// in triple runs.
        /// </summary>
        public static List<int> choiceDuiForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
        {
            List<int> needDanzhangs = new List<int>();
            List<int> needDuis = new List<int>();
            var cardsDict = GameUtils.Clone(_cardsDict);
            var cardsStat = GameUtils.Clone(_cardsStat);
            var cardkeys = GameUtils.Clone(_cardkeys);
            var feijiKeys = new List<int>();

            //选择对子牌
            foreach (var t in feijiCards)
            {
                // Plane ids are reduced to distinct keys, so the nine ids of a three-key plane
                // give three keys.
                int tkey = GetCardKey(t);
                if (feijiKeys.IndexOf(tkey) == -1)
                {
                    feijiKeys.Add(tkey);
                }
            }
            foreach (var key in feijiKeys)
            {
                // A plane key without three cards aborts the whole pick with an empty list.
                if (cardsStat[key] < 3)
                {
                    return needDanzhangs;
                }

                // Each plane key loses its first three ids. A key held four times is left with one
                // card, and a key held exactly three times disappears.
                cardsStat[key] -= 3;
                if (cardsStat[key] == 0)
                {
                    cardsDict.Remove(key);
                    cardkeys.Remove(key);
                }
                else
                {
                    cardsDict[key].RemoveRange(0, 3);
                }
            }

            // Two ids per plane key. Each hit adds two, so the count moves in steps of two and
            // stops at this even target.
            int needcount = feijiKeys.Count * 2;
            //合理顺子中的牌点
            var BhlszDanpaiList = new List<int>();

            List<List<int>> bhlszList = new List<List<int>>();
            List<bool> hlszZhaStatList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlszList, out BhlszDanpaiList);
            List<List<int>> shunziKeyList = GetShunziKeyList(BhlszDanpaiList, cardsStat, out hlszZhaStatList);
            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            // The target check comes before each add, so the loop stops as soon as enough pairs
            // are held.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (needDuis.Count == needcount)
                    break;
                // Plane keys are skipped, so a key held five times, left with two cards, is not
                // paired with its own plane.
                if (feijiKeys.IndexOf(cardkeys[i]) == -1 && cardsStat[cardkeys[i]] == 2 && BhlszDanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    AddIntNumToList(needDuis, cardsDict[cardkeys[i]][0]);
                    AddIntNumToList(needDuis, cardsDict[cardkeys[i]][1]);
                }
            }
            // Bomb-flagged straight groups give pairs, then three-count keys, before plain
            // triples.
            if (needDuis.Count < needcount)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (needDuis.Count == needcount)
                            break;
                        if (cardsStat[item] == (2) && hlszZhaStatList[i])
                        {
                            AddIntNumToList(needDuis, cardsDict[item][0]);
                            AddIntNumToList(needDuis, cardsDict[item][1]);
                        }
                    }
                }
            }
            if (needDuis.Count < needcount)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (needDuis.Count == needcount)
                            break;
                        if (cardsStat[item] == (3) && hlszZhaStatList[i])
                        {
                            AddIntNumToList(needDuis, cardsDict[item][0]);
                            AddIntNumToList(needDuis, cardsDict[item][1]);
                        }
                    }
                }
            }
            // Plain triples outside pair runs, triple runs and straights give two ids.
            if (needDuis.Count < needcount)
            {
                for (int i = 0; i < cardkeys.Count; i++)
                {
                    if (needDuis.Count == needcount)
                        break;
                    if (cardsStat[cardkeys[i]] == 3 && ldkeys.IndexOf(cardkeys[i]) == -1 && fjkeys.IndexOf(cardkeys[i]) == -1 && BhlszDanpaiList.IndexOf(cardkeys[i]) == -1)
                    {
                        AddIntNumToList(needDuis, cardsDict[cardkeys[i]][0]);
                        AddIntNumToList(needDuis, cardsDict[cardkeys[i]][1]);
                    }
                }
            }
            // Unflagged groups give three-count keys before two-count keys.
            if (needDuis.Count < needcount)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (needDuis.Count == needcount)
                            break;
                        if (cardsStat[item] == (3) && !hlszZhaStatList[i])
                        {
                            AddIntNumToList(needDuis, cardsDict[item][0]);
                            AddIntNumToList(needDuis, cardsDict[item][1]);
                        }
                    }
                }
            }
            if (needDuis.Count < needcount)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (needDuis.Count == needcount)
                            break;
                        if (cardsStat[item] == (2) && !hlszZhaStatList[i])
                        {
                            AddIntNumToList(needDuis, cardsDict[item][0]);
                            AddIntNumToList(needDuis, cardsDict[item][1]);
                        }
                    }
                }
            }
            // Pair runs give two-count keys, then three-count keys.
            if (needDuis.Count < needcount)
            {
                for (int i = 0; i < ldkeys.Count; i++)
                {
                    if (needDuis.Count == needcount)
                        break;
                    if (cardsStat[ldkeys[i]] == 2)
                    {
                        AddIntNumToList(needDuis, cardsDict[ldkeys[i]][0]);
                        AddIntNumToList(needDuis, cardsDict[ldkeys[i]][1]);
                    }
                }
            }
            if (needDuis.Count < needcount)
            {
                for (int i = 0; i < ldkeys.Count; i++)
                {
                    if (needDuis.Count == needcount)
                        break;
                    if (cardsStat[ldkeys[i]] == 3)
                    {
                        AddIntNumToList(needDuis, cardsDict[ldkeys[i]][0]);
                        AddIntNumToList(needDuis, cardsDict[ldkeys[i]][1]);
                    }
                }
            }
            // Keys in triple runs of the remainder are the last source.
            if (needDuis.Count < needcount)
            {
                for (int i = 0; i < fjkeys.Count; i++)
                {
                    if (needDuis.Count == needcount)
                        break;
                    if (cardsStat[fjkeys[i]] == 3)
                    {
                        AddIntNumToList(needDuis, cardsDict[fjkeys[i]][0]);
                        AddIntNumToList(needDuis, cardsDict[fjkeys[i]][1]);
                    }
                }
            }
            // May hold fewer ids than needed; callers compare the length with the pairs they
            // require.
            return needDuis;
        }

        //选出飞机所需要的单张
        public static List<int> choiceDanzhangForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
        {
            // Picks one kicker id per distinct plane key. Plain singles and at most one joker are
            // gathered first, and if they are enough, the first needcount of them are used.
            // Otherwise all of them are taken and the remaining count is filled from pairs,
            // bomb-flagged straight groups, plain triples, pair runs and triple runs. Each source
            // gives as many ids as are still missing, up to its count.
            List<int> needDanzhangs = new List<int>();
            List<int> needDanzhangsCopy = new List<int>();
            var cardsDict = GameUtils.Clone(_cardsDict);
            var cardsStat = GameUtils.Clone(_cardsStat);
            var cardkeys = GameUtils.Clone(_cardkeys);
            var feijiKeys = new List<int>();

            //选择飞机牌
            foreach (var t in feijiCards)
            {
                // Plane ids are reduced to distinct keys, and each must have three cards left to
                // remove.
                int tkey = GetCardKey(t);
                if (feijiKeys.IndexOf(tkey) == -1)
                {
                    feijiKeys.Add(tkey);
                }
            }
            // The first three ids of each plane key are removed from the clones, as in the pair
            // picker.
            foreach (var key in feijiKeys)
            {
                if (cardsStat[key] < 3)
                {
                    return needDanzhangs;
                }
                cardsStat[key] -= 3;
                if (cardsStat[key] == 0)
                {
                    cardsDict.Remove(key);
                    cardkeys.Remove(key);
                }
                else
                {
                    cardsDict[key].RemoveRange(0, 3);
                }
            }

            // One kicker per plane key; a two-key plane needs two ids.
            int needcount = feijiKeys.Count;
            //合理顺子中的牌点
            var bhlszSanpaiList = new List<int>();

            List<List<int>> bhlszList = new List<List<int>>();
            List<bool> hlszZhaStatList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlszList, out bhlszSanpaiList);
            List<List<int>> shunziKeyList = GetShunziKeyList(bhlszSanpaiList, cardsStat, out hlszZhaStatList);
            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            // Unlike the other helpers, the joker test reads the original counts, _cardsStat, not
            // the reduced ones.
            bool isWangFire = CheckWangFire(_cardsStat);
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // Plain singles exclude plane keys, so a plane key left with one card is not used
                // as its own kicker.
                if (feijiKeys.IndexOf(cardkeys[i]) == -1 && cardkeys[i] != CARDKEYXW && cardkeys[i] != CARDKEYDW && cardsStat[cardkeys[i]] == 1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    AddIntNumToList(needDanzhangsCopy, cardsDict[cardkeys[i]][0]);
                }
            }
            if (!isWangFire)
            {
                // The joker id is its key. The small joker is gathered when present, otherwise the
                // big one, and only one is taken.
                if(cardkeys.IndexOf(CARDKEYXW)!=-1)
                {
                    AddIntNumToList(needDanzhangsCopy, CARDKEYXW);
                }
                else if (cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    AddIntNumToList(needDanzhangsCopy, CARDKEYDW);
                }
            }
            // Example: a three-key plane needs 3 kickers. With one plain single gathered, the
            // other two come from one plain pair, both ids.
            if (needDanzhangsCopy.Count < needcount)
            {
                for (int i = 0; i < needDanzhangsCopy.Count; i++)
                {
                    needDanzhangs.Add(needDanzhangsCopy[i]);
                }
                // How many ids are still missing after every gathered single and joker is taken.
                int needdanzhangCnt = needcount - needDanzhangsCopy.Count;
                if (needdanzhangCnt > 0)
                {
                    for (int i = 0; i < cardkeys.Count; i++)
                    {
                        // Plain pairs outside pair runs and straights are tried first for the
                        // missing ids.
                        if (feijiKeys.IndexOf(cardkeys[i]) == -1 && cardsStat[cardkeys[i]] == 2 && ldkeys.IndexOf(cardkeys[i]) == -1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                        {
                            // The missing count decides how much a pair gives: one id when one is
                            // missing, both when two or more are missing.
                            if (needdanzhangCnt == 0)
                                break;
                            else if (needdanzhangCnt == 1)
                            {
                                AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                                needdanzhangCnt--;
                            }
                            else if (needdanzhangCnt >= 2)
                            {
                                AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                                AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][1]);
                                needdanzhangCnt -= 2;
                            }
                        }
                    }
                    if (needdanzhangCnt > 0)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                // Keys held once in bomb-flagged straight groups, one id each,
                                // while ids are still missing.
                                if (feijiKeys.IndexOf(item) == -1 && needdanzhangCnt > 0 && cardsStat[item] == 1 && hlszZhaStatList[i])
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                    needdanzhangCnt--;
                                }
                            }
                        }
                    }
                    // Then keys held twice in bomb-flagged groups, giving one or two ids.
                    if (needdanzhangCnt > 0)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (feijiKeys.IndexOf(item) == -1 && cardsStat[item] == 2 && hlszZhaStatList[i])
                                {
                                    if (needdanzhangCnt == 0)
                                        break;
                                    else if (needdanzhangCnt == 1)
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        needdanzhangCnt--;
                                    }
                                    else if (needdanzhangCnt >= 2)
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                                        needdanzhangCnt -= 2;
                                    }
                                }
                            }
                        }
                    }
                    if (needdanzhangCnt > 0)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                // A three-count key in a bomb-flagged group can give up to all
                                // three of its ids.
                                if (feijiKeys.IndexOf(item) == -1 && cardsStat[item] == 3 && hlszZhaStatList[i])
                                {
                                    if (needdanzhangCnt == 0)
                                        break;
                                    else if (needdanzhangCnt == 1)
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        needdanzhangCnt--;
                                    }
                                    else if (needdanzhangCnt == 2)
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                                        needdanzhangCnt -= 2;
                                    }
                                    else if (needdanzhangCnt >= 3)
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                                        AddIntNumToList(needDanzhangs, cardsDict[item][2]);
                                        needdanzhangCnt -= 3;
                                    }
                                }
                            }
                        }
                    }
                    // Plain triples outside runs and straights give one to three ids, depending on
                    // how many are missing.
                    if (needdanzhangCnt > 0)
                    {
                        for (int i = 0; i < cardkeys.Count; i++)
                        {
                            if (feijiKeys.IndexOf(cardkeys[i]) == -1 && cardsStat[cardkeys[i]] == 3 && ldkeys.IndexOf(cardkeys[i]) == -1 && fjkeys.IndexOf(cardkeys[i]) == -1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                            {
                                if (needdanzhangCnt == 0)
                                    break;
                                else if (needdanzhangCnt == 1)
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                                    needdanzhangCnt--;
                                }
                                else if (needdanzhangCnt == 2)
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                                    AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][1]);
                                    needdanzhangCnt -= 2;
                                }
                                else if (needdanzhangCnt >= 3)
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                                    AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][1]);
                                    AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][2]);
                                    needdanzhangCnt -= 3;
                                }
                            }
                        }
                    }
                    // The later passes repeat the bomb-flagged conditions before turning to pair
                    // runs.
                    if (needdanzhangCnt > 0)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (feijiKeys.IndexOf(item) == -1 && cardsStat[item] == 2 && hlszZhaStatList[i])
                                {
                                    if (needdanzhangCnt == 0)
                                        break;
                                    else if (needdanzhangCnt == 1)
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        needdanzhangCnt--;
                                    }
                                    else if (needdanzhangCnt >= 2)
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                                        needdanzhangCnt -= 2;
                                    }
                                }
                            }
                        }
                    }
                    if (needdanzhangCnt > 0)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (feijiKeys.IndexOf(item) == -1 && cardsStat[item] == 3 && hlszZhaStatList[i])
                                {
                                    if (needdanzhangCnt == 0)
                                        break;
                                    else if (needdanzhangCnt == 1)
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        needdanzhangCnt--;
                                    }
                                    else if (needdanzhangCnt == 2)
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                                        needdanzhangCnt -= 2;
                                    }
                                    else if (needdanzhangCnt >= 3)
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                                        AddIntNumToList(needDanzhangs, cardsDict[item][2]);
                                        needdanzhangCnt -= 3;
                                    }
                                }
                            }
                        }
                    }
                    if (needdanzhangCnt > 0)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (feijiKeys.IndexOf(item) == -1 && needdanzhangCnt > 0 && cardsStat[item] == 1 && hlszZhaStatList[i])
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                    needdanzhangCnt--;
                                }
                            }
                        }
                    }
                    // Pair-run keys held twice give one or two ids.
                    if (needdanzhangCnt > 0)
                    {
                        for (int i = 0; i < ldkeys.Count; i++)
                        {
                            if (feijiKeys.IndexOf(ldkeys[i]) == -1 && cardsStat[ldkeys[i]] == 2)
                            {
                                if (needdanzhangCnt == 0)
                                    break;
                                else if (needdanzhangCnt == 1)
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                                    needdanzhangCnt--;
                                }
                                else if (needdanzhangCnt >= 2)
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                                    AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][1]);
                                    needdanzhangCnt -= 2;
                                }
                            }
                        }
                    }
                    // Pair-run keys held three times give up to three ids.
                    if (needdanzhangCnt > 0)
                    {
                        for (int i = 0; i < ldkeys.Count; i++)
                        {
                            if (feijiKeys.IndexOf(ldkeys[i]) == -1 && cardsStat[ldkeys[i]] == 3)
                            {
                                if (needdanzhangCnt == 0)
                                    break;
                                else if (needdanzhangCnt == 1)
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                                    needdanzhangCnt--;
                                }
                                else if (needdanzhangCnt == 2)
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                                    AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][1]);
                                    needdanzhangCnt -= 2;
                                }
                                else if (needdanzhangCnt >= 3)
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                                    AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][1]);
                                    AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][2]);
                                    needdanzhangCnt -= 3;
                                }
                            }
                        }
                    }
                    // Keys in triple runs are the last source, giving up to three ids.
                    if (needdanzhangCnt > 0)
                    {
                        for (int i = 0; i < fjkeys.Count; i++)
                        {
                            if (feijiKeys.IndexOf(fjkeys[i]) == -1 && cardsStat[fjkeys[i]] == 3)
                            {
                                if (needdanzhangCnt == 0)
                                    break;
                                else if (needdanzhangCnt == 1)
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[fjkeys[i]][0]);
                                    needdanzhangCnt--;
                                }
                                else if (needdanzhangCnt == 2)
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[fjkeys[i]][0]);
                                    AddIntNumToList(needDanzhangs, cardsDict[fjkeys[i]][1]);
                                    needdanzhangCnt -= 2;
                                }
                                else if (needdanzhangCnt >= 3)
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[fjkeys[i]][0]);
                                    AddIntNumToList(needDanzhangs, cardsDict[fjkeys[i]][1]);
                                    AddIntNumToList(needDanzhangs, cardsDict[fjkeys[i]][2]);
                                    needdanzhangCnt -= 3;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Enough singles and jokers were gathered: the first needcount are taken in
                // gathering order, lowest key first and the joker last.
                for (int k = 0; k < needcount; k++)
                {
                    needDanzhangs.Add(needDanzhangsCopy[k]);
                }
            }
            return needDanzhangs;
        }

        //飞机带单或飞机有时优先拆三，如果有可以直接用的不正确的写法
        public static List<List<int>> GetFeijiDaiDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Lists plane-with-singles plays. Pure triple runs of the right size are tried
            // unbordered first, then bordered, each with kickers from choiceDanzhangForFeiji.
            // Bombs follow, then runs that split a bomb key.
            List<List<int>> cardsList = new List<List<int>>();
            // Each unit is three cards plus one kicker, so an eight-card play gives 8 / 4 = 2
            // kickers and a two-key plane.
            int danzhangcnt = outcardcount / 4;
            var danzhangs = new List<int>();

            var fjkeys3 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (fjkeys3.Count > 0)
            {
                for (int i = 0; i < fjkeys3.Count; i++)
                {
                    // A run of three ids per key plus the kickers must equal the previous play's
                    // size; with outcardcount 8 only a six-id, two-key run passes. The key below
                    // the run must not be an exact triple.
                    if (fjkeys3[i].Count + danzhangcnt == outcardcount && GetCardKey(fjkeys3[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(fjkeys3[i][0]) - 1) != 3)
                    {
                        // The key above must not be an exact triple either, unless it is 15, which
                        // cannot extend a run.
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjkeys3[i][fjkeys3[i].Count - 1]) + 1) != 3 || GetCardKey(fjkeys3[i][fjkeys3[i].Count - 1]) + 1 == CARDKEYE)
                        {
                            var cards = new List<int>();
                            // Kickers are chosen from the rest of the hand with this run's cards
                            // removed.
                            danzhangs = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fjkeys3[i]);
                            // A plane with too few kickers is skipped.
                            if (danzhangs.Count == danzhangcnt)
                            {
                                // A tip is dropped when any plane id was also chosen as a kicker;
                                // cards is built fresh for each run.
                                bool have4 = false;
                                foreach (var item in fjkeys3[i])
                                {
                                    cards.Add(item);
                                    if (danzhangs.IndexOf(item) != -1)
                                    {
                                        have4 = true;
                                        break;
                                    }
                                }
                                if (!have4)
                                {
                                    foreach (var item in danzhangs)
                                    {
                                        cards.Add(item);
                                    }
                                    cardsList.Add(cards);
                                }
                            }
                        }
                    }
                }
                // Second pass: runs bordering another exact triple, the complement of the test
                // above.
                for (int i = 0; i < fjkeys3.Count; i++)
                {
                    if (fjkeys3[i].Count + danzhangcnt == outcardcount && GetCardKey(fjkeys3[i][0]) > cardvalue)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjkeys3[i][0]) - 1) == 3 || GetFeijiKeyNum(cardsStat, GetCardKey(fjkeys3[i][fjkeys3[i].Count - 1]) + 1) == 3 && GetCardKey(fjkeys3[i][fjkeys3[i].Count - 1]) + 1 != CARDKEYE)
                        {
                            var cards = new List<int>();
                            danzhangs = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fjkeys3[i]);
                            if (danzhangs.Count == danzhangcnt)
                            {
                                bool have4 = false;
                                foreach (var item in fjkeys3[i])
                                {
                                    cards.Add(item);
                                    if (danzhangs.IndexOf(item) != -1)
                                    {
                                        have4 = true;
                                        break;
                                    }
                                }
                                if (!have4)
                                {
                                    foreach (var item in danzhangs)
                                    {
                                        cards.Add(item);
                                    }
                                    cardsList.Add(cards);
                                }
                            }
                        }
                    }
                }
            }
            // Bombs come after every pure-triple plane.
            var cardsListall = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (var item in cardsListall)
            {
                cardsList.Add(item);
            }
            // Planes that split a bomb key come last, with the same size and kicker checks.
            var fjkeys4 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (fjkeys4.Count > 0)
            {
                for (int i = 0; i < fjkeys4.Count; i++)
                {
                    if (fjkeys4[i].Count + danzhangcnt == outcardcount && GetCardKey(fjkeys4[i][0]) > cardvalue)
                    {

                        var cards = new List<int>();
                        danzhangs = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fjkeys4[i]);
                        if (danzhangs.Count == danzhangcnt)
                        {
                            bool have4 = false;
                            foreach (var item in fjkeys4[i])
                            {
                                cards.Add(item);
                                if (danzhangs.IndexOf(item) != -1)
                                {
                                    have4 = true;
                                    break;
                                }
                            }
                            if (!have4)
                            {
                                foreach (var item in danzhangs)
                                {
                                    cards.Add(item);
                                }
                                cardsList.Add(cards);
                            }
                        }
                    }
                }
            }
            return cardsList;
        }

        //飞机带对子或飞机有时优先拆三，如果有可以直接用的不正确的写法
        public static List<List<int>> GetFeijiDaiDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Lists plane-with-pairs plays in the same order as the single-kicker plane builder,
            // with pair ids from choiceDuiForFeiji.
            List<List<int>> cardsList = new List<List<int>>();
            // Each unit is three cards plus a pair, so a ten-card play gives 10 / 5 = 2 plane keys
            // and needs four pair ids.
            int danzhangcnt = outcardcount / 5;
            var danzhangs = new List<int>();

            var fjkeys3 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (fjkeys3.Count > 0)
            {
                for (int i = 0; i < fjkeys3.Count; i++)
                {
                    // Six plane ids plus 2 * 2 pair ids must equal 10 for that example. The key
                    // below the run must not be an exact triple.
                    if ((fjkeys3[i].Count + danzhangcnt * 2 == outcardcount) && GetCardKey(fjkeys3[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(fjkeys3[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjkeys3[i][fjkeys3[i].Count - 1]) + 1) != 3 || GetCardKey(fjkeys3[i][fjkeys3[i].Count - 1]) + 1 == CARDKEYE)
                        {
                            var cards = new List<int>();
                            // Pairs are chosen after this run's ids are removed from a copy of the
                            // hand.
                            danzhangs = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fjkeys3[i]);
                            // Exactly two ids per plane key are required, or the run is skipped.
                            if (danzhangs.Count == danzhangcnt * 2)
                            {
                                // The tip is dropped if a plane id was picked again as a pair id.
                                bool have4 = false;
                                foreach (var item in fjkeys3[i])
                                {
                                    cards.Add(item);
                                    if (danzhangs.IndexOf(item) != -1)
                                    {
                                        have4 = true;
                                        break;
                                    }
                                }
                                if (!have4)
                                {
                                    foreach (var item in danzhangs)
                                    {
                                        cards.Add(item);
                                    }
                                    cardsList.Add(cards);
                                }
                            }
                        }
                    }
                }
                // Second pass over the runs that border another exact triple.
                for (int i = 0; i < fjkeys3.Count; i++)
                {
                    if ((fjkeys3[i].Count + danzhangcnt * 2 == outcardcount) && GetCardKey(fjkeys3[i][0]) > cardvalue)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjkeys3[i][0]) - 1) == 3 || GetFeijiKeyNum(cardsStat, GetCardKey(fjkeys3[i][fjkeys3[i].Count - 1]) + 1) == 3 && GetCardKey(fjkeys3[i][fjkeys3[i].Count - 1]) + 1 != CARDKEYE)
                        {
                            var cards = new List<int>();
                            danzhangs = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fjkeys3[i]);
                            if (danzhangs.Count == danzhangcnt * 2)
                            {
                                bool have4 = false;
                                foreach (var item in fjkeys3[i])
                                {
                                    cards.Add(item);
                                    if (danzhangs.IndexOf(item) != -1)
                                    {
                                        have4 = true;
                                        break;
                                    }
                                }
                                if (!have4)
                                {
                                    foreach (var item in danzhangs)
                                    {
                                        cards.Add(item);
                                    }
                                    cardsList.Add(cards);
                                }
                            }
                        }
                    }
                }
            }
            // Bombs follow the pure-triple planes.
            var cardsListall = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (var item in cardsListall)
            {
                cardsList.Add(item);
            }
            // Planes containing a bomb key come last.
            var fjkeys4 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (fjkeys4.Count > 0)
            {
                for (int i = 0; i < fjkeys4.Count; i++)
                {
                    if ((fjkeys4[i].Count + danzhangcnt * 2 == outcardcount) && GetCardKey(fjkeys4[i][0]) > cardvalue)
                    {

                        var cards = new List<int>();
                        danzhangs = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fjkeys4[i]);
                        if (danzhangs.Count == danzhangcnt * 2)
                        {
                            // Here each plane id is checked before it is added; the list is
                            // discarded on a match either way.
                            bool have4 = false;
                            foreach (var item in fjkeys4[i])
                            {
                                if (danzhangs.IndexOf(item) != -1)
                                {
                                    have4 = true;
                                    break;
                                }
                                cards.Add(item);
                            }
                            if (!have4)
                            {
                                foreach (var item in danzhangs)
                                {
                                    cards.Add(item);
                                }
                                cardsList.Add(cards);
                            }
                        }
                    }
                }
            }
            return cardsList;
        }
        /// <summary>
        /// Picks two kicker ids for four of _exceptCard after removing those four from the
        /// GameUtils.Clone results. Up to two plain singles are gathered, plus one joker when still
        /// short and both jokers are not held. The branches below complete the kickers by how many
        /// were found. Fewer than two ids can be returned, and callers reject such a result.
        /// </summary>
        public static List<int> choiceDanzhangForSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            List<int> needDanzhangs = new List<int>();
            List<int> needDanzhangsCopy = new List<int>();
            var cardsDict = GameUtils.Clone(_cardsDict);
            var cardsStat = GameUtils.Clone(_cardsStat);
            var cardkeys = GameUtils.Clone(_cardkeys);

            //选择4带牌
            if (cardsStat[_exceptCard] < 4)
            {
                // Fewer than four cards of _exceptCard gives no kickers.
                return needDanzhangs;
            }
            // Example: five 9s leave one 9 after the first four ids are removed; four 9s remove
            // key 9 entirely.
            cardsStat[_exceptCard] -= 4;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                (cardsDict[_exceptCard]).RemoveRange(0, 4);
            }

            //合理顺子中的牌点
            var bhlszSanpaiList = new List<int>();

            List<List<int>> bhlszList = new List<List<int>>();
            List<bool> hlszZhaStatList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlszList, out bhlszSanpaiList);
            List<List<int>> shunziKeyList = GetShunziKeyList(bhlszSanpaiList, cardsStat, out hlszZhaStatList);
            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);

            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            // Computed on the reduced counts.
            bool isWangFire = CheckWangFire(cardsStat);

            // _exceptCard is skipped, so the leftover card of a five-card key is not its own
            // kicker.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] != _exceptCard &&  cardkeys[i]!= CARDKEYXW && cardkeys[i]!=CARDKEYDW && cardsStat[cardkeys[i]] == 1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    // Stops at two singles; the check runs before each add.
                    if (needDanzhangsCopy.Count == 2)
                    {
                        break;
                    }
                    AddIntNumToList(needDanzhangsCopy, cardsDict[cardkeys[i]][0]);
                }
            }
            // One joker fills a gap only when both jokers are not held.
            if (!isWangFire && needDanzhangsCopy.Count < 2)
            {
                if(cardkeys.IndexOf(CARDKEYXW) !=-1)
                {
                    needDanzhangsCopy.Add(CARDKEYXW);
                }
                else if (cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    needDanzhangsCopy.Add(CARDKEYDW);
                }
            }
            // No single found: both ids of one plain pair are preferred, so both kickers come from
            // one key.
            if (needDanzhangsCopy.Count == 0)
            {
                if (needDanzhangs.Count == 0)
                {
                    for (int i = 0; i < cardkeys.Count; i++)
                    {
                        if (cardkeys[i] != _exceptCard && cardsStat[cardkeys[i]] == 2 && ldkeys.IndexOf(cardkeys[i]) == -1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][1]);
                            break;
                        }
                    }
                }
                // If no pair is found, bomb-flagged straight groups are tried: singles first, then
                // two- and three-count keys fill the rest.
                if (needDanzhangs.Count == 0)
                {
                    for (int i = 0; i < shunziKeyList.Count; i++)
                    {
                        foreach (var item in shunziKeyList[i])
                        {
                            if (item != _exceptCard && needDanzhangs.Count < 2 && cardsStat[item] == 1 && hlszZhaStatList[i])
                            {
                                AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                            }
                        }
                    }
                    // k = 0 takes two-count keys, k = 1 takes three-count keys. An empty list
                    // takes two ids of a key, and a list of one takes one id.
                    for (int k = 0; k < 2; k++)
                    {
                        if (needDanzhangs.Count < 2)
                        {
                            for (int i = 0; i < shunziKeyList.Count; i++)
                            {
                                foreach (var item in shunziKeyList[i])
                                {
                                    if (item != _exceptCard && needDanzhangs.Count < 2 && cardsStat[item] == (k + 2) && hlszZhaStatList[i])
                                    {
                                        if (needDanzhangs.Count == 0)
                                        {
                                            AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                            AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                                            break;
                                        }
                                        else if (needDanzhangs.Count == 1)
                                        {
                                            AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Each later stage runs only while nothing is chosen, so a stage that yields one
                // id leaves the result at one.
                if (needDanzhangs.Count == 0)
                {
                    for (int i = 0; i < cardkeys.Count; i++)
                    {
                        if (cardkeys[i] != _exceptCard && cardsStat[cardkeys[i]] == 3 && ldkeys.IndexOf(cardkeys[i]) == -1 && fjkeys.IndexOf(cardkeys[i]) == -1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][1]);
                            break;
                        }
                    }
                }
                // Unflagged groups give two- and three-count keys, then single-count keys.
                if (needDanzhangs.Count == 0)
                {
                    for (int k = 0; k < 2; k++)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (item != _exceptCard && needDanzhangs.Count < 2 && cardsStat[item] == (k + 2) && !hlszZhaStatList[i])
                                {
                                    if (needDanzhangs.Count == 0)
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                                        break;
                                    }
                                    else if (needDanzhangs.Count == 1)
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    for (int i = 0; i < shunziKeyList.Count; i++)
                    {
                        foreach (var item in shunziKeyList[i])
                        {
                            if (item != _exceptCard && needDanzhangs.Count < 2 && cardsStat[item] == (1) && !hlszZhaStatList[i])
                            {
                                AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                break;
                            }
                        }
                    }
                }

                // Pair runs, then triples in runs, are the last sources for an empty list.
                if (needDanzhangs.Count == 0)
                {
                    for (int i = 0; i < ldkeys.Count; i++)
                    {
                        if (ldkeys[i] != _exceptCard && cardsStat[ldkeys[i]] == 2)
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][1]);
                            break;
                        }
                    }
                }
                if (needDanzhangs.Count == 0)
                {
                    for (int i = 0; i < ldkeys.Count; i++)
                    {
                        if (ldkeys[i] != _exceptCard && cardsStat[ldkeys[i]] == 3)
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][1]);
                            break;
                        }
                    }
                }
                if (needDanzhangs.Count == 0)
                {
                    for (int i = 0; i < cardkeys.Count; i++)
                    {
                        if (cardkeys[i] != _exceptCard && cardsStat[cardkeys[i]] == 3 && fjkeys.IndexOf(cardkeys[i]) != -1)
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][1]);
                            break;
                        }
                    }
                }
            }
            else if (needDanzhangsCopy.Count == 1)
            {
                // One single found: the second kicker is one id taken from the next source that
                // matches.
                needDanzhangs.Add(needDanzhangsCopy[0]);
                // A plain pair gives one of its ids.
                if (needDanzhangs.Count == 1)
                {
                    for (int i = 0; i < cardkeys.Count; i++)
                    {
                        if (cardkeys[i] != _exceptCard && cardsStat[cardkeys[i]] == 2 && ldkeys.IndexOf(cardkeys[i]) == -1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                            break;
                        }
                    }
                }
                if (needDanzhangs.Count == 1)
                {
                    for (int i = 0; i < shunziKeyList.Count; i++)
                    {
                        foreach (var item in shunziKeyList[i])
                        {
                            if (item != _exceptCard && needDanzhangs.Count < 2 && cardsStat[item] == 1 && hlszZhaStatList[i])
                            {
                                AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                break;
                            }
                        }
                    }
                    // i = 0 takes two-count keys and i = 1 takes three-count keys from
                    // bomb-flagged groups, one id each.
                    for (int i = 0; i < 2; i++)
                    {
                        if (needDanzhangs.Count == 1)
                        {
                            for (int j = 0; j < shunziKeyList.Count; j++)
                            {
                                foreach (var item in shunziKeyList[j])
                                {
                                    if (item != _exceptCard && needDanzhangs.Count < 2 && cardsStat[item] == (i + 2) && hlszZhaStatList[j])
                                    {
                                        AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                if (needDanzhangs.Count == 1)
                {
                    for (int i = 0; i < cardkeys.Count; i++)
                    {
                        if (cardkeys[i] != _exceptCard && cardsStat[cardkeys[i]] == 3 && ldkeys.IndexOf(cardkeys[i]) == -1 && fjkeys.IndexOf(cardkeys[i]) == -1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                            break;
                        }
                    }
                }
                // Unflagged groups: two-count, then three-count keys, then single-count keys.
                for (int j = 0; j < 2; j++)
                {
                    if (needDanzhangs.Count == 1)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (item != _exceptCard && needDanzhangs.Count < 2 && cardsStat[item] == (j + 2) && !hlszZhaStatList[i])
                                {
                                    AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                    break;
                                }
                            }
                        }
                    }
                }
                if (needDanzhangs.Count == 1)
                {
                    for (int i = 0; i < shunziKeyList.Count; i++)
                    {
                        foreach (var item in shunziKeyList[i])
                        {
                            if (item != _exceptCard && needDanzhangs.Count < 2 && cardsStat[item] == (1) && !hlszZhaStatList[i])
                            {
                                AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                                break;
                            }
                        }
                    }
                }
                // Pair runs give a two-count key first, then a three-count key.
                if (needDanzhangs.Count == 1)
                {
                    for (int i = 0; i < ldkeys.Count; i++)
                    {
                        if (ldkeys[i] != _exceptCard && cardsStat[ldkeys[i]] == 2)
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                            break;
                        }
                    }
                    if (needDanzhangs.Count == 1)
                    {
                        for (int i = 0; i < ldkeys.Count; i++)
                        {
                            if (ldkeys[i] != _exceptCard && cardsStat[ldkeys[i]] == 3)
                            {
                                AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                                break;
                            }
                        }
                    }
                }
                // Triples in triple runs are the last source for the second kicker.
                if (needDanzhangs.Count == 1)
                {
                    for (int i = 0; i < cardkeys.Count; i++)
                    {
                        if (cardkeys[i] != _exceptCard && cardsStat[cardkeys[i]] == 3 && fjkeys.IndexOf(cardkeys[i]) != -1)
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                            break;
                        }
                    }
                }
            }
            else
            {
                // Two singles, or one single plus a joker, are used directly.
                needDanzhangs.Add(needDanzhangsCopy[0]);
                needDanzhangs.Add(needDanzhangsCopy[1]);
            }
            return needDanzhangs;
        }


        //四带二单张
        public static List<List<int>> GetSiDai2danTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Lists four-with-two-singles plays. Each key above cardvalue held exactly four times
            // is joined by two kickers whose keys both differ from it, giving six ids; bombs
            // follow.
            List<List<int>> cardsList = new List<List<int>>();
            var danzhangs = new List<int>();
            //查找4带2
            foreach (var item in cardkeys)
            {
                // Only exact four-count keys; larger bombs are not split here.
                if (cardsStat[item] == 4 && item > cardvalue)
                {
                    danzhangs = choiceDanzhangForSidai(cardsDict, cardsStat, cardkeys, item);
                    // Both kicker keys are checked, since the two singles may come from different
                    // keys.
                    if (danzhangs.Count >= 2 && item != GetCardKey(danzhangs[0]) && item != GetCardKey(danzhangs[1]))
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[item][0]);
                        tmpl.Add(cardsDict[item][1]);
                        tmpl.Add(cardsDict[item][2]);
                        tmpl.Add(cardsDict[item][3]);
                        tmpl.Add(danzhangs[0]);
                        tmpl.Add(danzhangs[1]);
                        cardsList.Add(tmpl);
                    }
                }
            }
            var cardsListall = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (var item in cardsListall)
            {
                cardsList.Add(item);
            }
            return cardsList;
        }

        /// <summary>
        /// Pair picker for three-with-pair when isSandai is true and four-with-two-pairs otherwise.
        /// Three ids are removed and two pair ids are needed, or four removed and four needed.
        /// Sources are not filtered by _exceptCard. The order is: plain pair, bomb-flagged group
        /// pairs then triples, plain triple, unflagged group triples then pairs, pair-run pairs,
        /// pair-run triples, and triples in triple runs.
        /// </summary>
        public static List<int> choiceDuiForSidaiOrSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard, bool isSandai)
        {
            // needCount is how many ids of _exceptCard are removed before choosing.
            int needCount = isSandai ? 3 : 4;
            // needDuiCount is how many pair ids are wanted: one pair for three-with-pair, two
            // pairs for four-with-two.
            int needDuiCount = isSandai ? 2 : 4;
            List<int> needDanzhangs = new List<int>();
            var cardsDict = GameUtils.Clone(_cardsDict);
            var cardsStat = GameUtils.Clone(_cardsStat);
            var cardkeys = GameUtils.Clone(_cardkeys);

            //选择对子牌
            if (cardsStat[_exceptCard] < needCount)
            {
                // Too few cards of _exceptCard gives an empty list.
                return needDanzhangs;
            }
            // Example: six 9s with isSandai false leave two 9s. Those can still be picked as a
            // pair, and GetSiDai2duiTipBySort rejects that through its key checks.
            cardsStat[_exceptCard] -= needCount;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                (cardsDict[_exceptCard]).RemoveRange(0, needCount);
            }

            //合理顺子中的牌点
            var bhlszSanpaiList = new List<int>();

            List<List<int>> bhlszList = new List<List<int>>();
            List<bool> hlszZhaStatList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlszList, out bhlszSanpaiList);
            List<List<int>> shunziKeyList = GetShunziKeyList(bhlszSanpaiList, cardsStat, out hlszZhaStatList);
            List<int> ldkeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);

            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            //带对子
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // The target is tested before each add, and each add brings two ids, so the count
                // stops exactly at the target.
                if (needDanzhangs.Count == needDuiCount)
                    break;
                // Plain pairs outside pair runs and straights come first.
                if (cardsStat[cardkeys[i]] == 2 && ldkeys.IndexOf(cardkeys[i]) == -1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                {
                    AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                    AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][1]);
                }
            }

            if (needDanzhangs.Count < needDuiCount)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (needDanzhangs.Count == needDuiCount)
                            break;
                        if (cardsStat[item] == (2) && hlszZhaStatList[i])
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                        }
                    }
                }
            }

            if (needDanzhangs.Count < needDuiCount)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (needDanzhangs.Count == needDuiCount)
                            break;
                        if (cardsStat[item] == (3) && hlszZhaStatList[i])
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                        }
                    }
                }
            }
            if (needDanzhangs.Count < needDuiCount)
            {
                for (int i = 0; i < cardkeys.Count; i++)
                {
                    if (needDanzhangs.Count == needDuiCount)
                        break;
                    if (cardsStat[cardkeys[i]] == 3 && ldkeys.IndexOf(cardkeys[i]) == -1 && fjkeys.IndexOf(cardkeys[i]) == -1 && bhlszSanpaiList.IndexOf(cardkeys[i]) == -1)
                    {
                        AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][0]);
                        AddIntNumToList(needDanzhangs, cardsDict[cardkeys[i]][1]);
                    }
                }
            }
            if (needDanzhangs.Count < needDuiCount)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (needDanzhangs.Count == needDuiCount)
                            break;
                        if (cardsStat[item] == (3) && !hlszZhaStatList[i])
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                        }
                    }
                }
            }
            if (needDanzhangs.Count < needDuiCount)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (needDanzhangs.Count == needDuiCount)
                            break;
                        if (cardsStat[item] == (2) && !hlszZhaStatList[i])
                        {
                            AddIntNumToList(needDanzhangs, cardsDict[item][0]);
                            AddIntNumToList(needDanzhangs, cardsDict[item][1]);
                        }
                    }
                }
            }
            if (needDanzhangs.Count < needDuiCount)
            {
                for (int i = 0; i < ldkeys.Count; i++)
                {
                    if (needDanzhangs.Count == needDuiCount)
                        break;
                    if (cardsStat[ldkeys[i]] == 2)
                    {
                        AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                        AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][1]);
                    }
                }
            }
            if (needDanzhangs.Count < needDuiCount)
            {
                for (int i = 0; i < ldkeys.Count; i++)
                {
                    if (needDanzhangs.Count == needDuiCount)
                        break;
                    if (cardsStat[ldkeys[i]] == 3)
                    {
                        AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][0]);
                        AddIntNumToList(needDanzhangs, cardsDict[ldkeys[i]][1]);
                    }
                }
            }
            // Triples in triple runs are the last source; the extra Count test only skips an empty
            // list.
            if (needDanzhangs.Count < needDuiCount && fjkeys.Count > 0)
            {
                for (int i = 0; i < fjkeys.Count; i++)
                {
                    if (needDanzhangs.Count == needDuiCount)
                        break;
                    if (cardsStat[fjkeys[i]] == 3)
                    {
                        AddIntNumToList(needDanzhangs, cardsDict[fjkeys[i]][0]);
                        AddIntNumToList(needDanzhangs, cardsDict[fjkeys[i]][1]);
                    }
                }
            }
            return needDanzhangs;
        }

        //4带二对
        public static List<List<int>> GetSiDai2duiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Lists four-with-two-pairs plays. Each key above cardvalue held exactly four times is
            // joined by four pair ids, and bombs follow.
            List<List<int>> cardsList = new List<List<int>>();
            var danzhangs = new List<int>();
            //查找4带2对
            foreach (var item in cardkeys)
            {
                if (cardsStat[item] == 4 && item > cardvalue)
                {
                    danzhangs = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, item, false);
                    // Each pair takes two consecutive slots, so ids 0 and 2 cover the keys of both
                    // pairs.
                    if (danzhangs.Count >= 4 && item != GetCardKey(danzhangs[0]) && item != GetCardKey(danzhangs[2]))
                    {
                        List<int> tmpl = new List<int>();
                        tmpl.Add(cardsDict[item][0]);
                        tmpl.Add(cardsDict[item][1]);
                        tmpl.Add(cardsDict[item][2]);
                        tmpl.Add(cardsDict[item][3]);
                        tmpl.Add(danzhangs[0]);
                        tmpl.Add(danzhangs[1]);
                        tmpl.Add(danzhangs[2]);
                        tmpl.Add(danzhangs[3]);
                        cardsList.Add(tmpl);
                    }
                }
            }
            var cardsListall = GetAllZha(cardkeys, cardsDict, cardsStat, new List<int>());
            foreach (var item in cardsListall)
            {
                cardsList.Add(item);
            }
            return cardsList;
        }

        /// <summary>
        /// Lists every bomb that scores above upcards under GetCardSortValue. A key held four or
        /// more times gives all its ids, the jokers are pooled as one play, and runs of two or more
        /// consecutive bomb keys with equal counts are added whole. Results are sorted weakest
        /// first. If none qualifies and at least two bomb keys exist, the list from GetLianZhaChai
        /// is returned instead.
        /// </summary>
        public static List<List<int>> GetAllZha(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> upcards)
        {
            // A key needs at least four ids to count as a bomb.
            int zhacount = 4;
            var zhakeylist = new List<int>();
            var zhalist = new List<List<int>>();
            var wangzhalist = new List<int>();

            Dictionary<int, List<int>> upcardsDict;
            Dictionary<int, int> upcardsStat;
            List<int> upcardkeys;
            var upcardValue = 0;
            var cardValue = 0;

            // Upcards are grouped for their own counts; the key list is not sorted, but only the
            // counts and the first id are used.
            GetCardsInfo(upcards, out upcardsDict, out upcardsStat, out upcardkeys);
            // An empty upcards scores 1. Any bomb beats it, while an empty or single-joker pool
            // scores 1 and does not.
            upcardValue = GetCardSortValue(upcards, upcardsStat);
            
            for (int i = 0; i < cardKeys.Count; i++)
            {
                int key = cardKeys[i];
                // A bomb key is recorded for the run search even when it does not beat upcards
                // alone.
                if (cardsStat[key] >= zhacount)
                {
                    zhakeylist.Add(key);
                    List<int> tmpl = new List<int>();
                    foreach (var item in cardsDict[key])
                    {
                        tmpl.Add(item);
                    }
                    // Scored against the hand's counts. Example: four 7s score 4 * 1000 + 4 * 100
                    // + 7 = 4407.
                    cardValue = GetCardSortValue(tmpl, cardsStat);                    
                    if (upcardValue<cardValue)
                    {
                        zhalist.Add(tmpl);
                    }
                }
                else if(key>=CARDKEYXW)
                {
                    // Keys of 52 or above held fewer than four times are pooled; their joker ids
                    // go into one list.
                    foreach (var item in cardsDict[key])
                    {
                        wangzhalist.Add(item);
                    }
                }
            }
            // Example: both jokers score 5000, above a four-card bomb such as 4407 for 7s but
            // below a five-card bomb such as 5509 for five 9s.
            cardValue = GetCardSortValue(wangzhalist, cardsStat);
            if(upcardValue<cardValue)
            {
                zhalist.Add(wangzhalist);
            }
            // Runs must be consecutive keys with top below 15, tried from longest to shortest for
            // each start.
            for (int i = 0; i < zhakeylist.Count; i++)
            {
                for (int j = zhakeylist.Count; j >= 2; j--)
                {
                    if (zhakeylist[i] + j - 1 < CARDKEYE && (i + j - 1 < zhakeylist.Count) && zhakeylist[i + j - 1] == zhakeylist[i] + j - 1)
                    {
                        List<int> tmpl = new List<int>();
                        var cardsCnt = cardsDict[zhakeylist[i]].Count;
                        // All bombs in a run must hold the same count, or the run is not offered
                        // here.
                        bool dangxuan = true; //连炸一样大
                        for (int k = 0; k < j; k++)
                        {
                            if(cardsCnt != cardsDict[zhakeylist[i] + k].Count)
                            {
                                dangxuan = false;
                            }
                            foreach (var item in cardsDict[zhakeylist[i] + k])
                            {
                                tmpl.Add(item);
                            }
                        }
                        // A run of two four-card bombs is eight ids and scores 6000 + its lowest
                        // key.
                        cardValue = GetCardSortValue(tmpl, cardsStat);
                        if (dangxuan && upcardValue < cardValue)
                        {
                            zhalist.Add(tmpl);
                        }
                    }
                }
            }
            // Ascending score puts the smallest winning bomb first.
            zhalist.Sort((a, b) =>
            {
                int aVal = GetCardSortValue(a, cardsStat);
                int bVal = GetCardSortValue(b, cardsStat);
                return aVal - bVal;
            });

            // Used only when nothing at all beats the previous play and runs are possible.
            if(zhalist.Count<1 && zhakeylist.Count >= 2)
            {
                zhalist = GetLianZhaChai(cardKeys, cardsDict, cardsStat, upcardValue);

            }
            return zhalist;
        }


        /// <summary>
        /// Builds runs of two or more consecutive keys held four or more times, with the top key
        /// below 15. Each key is trimmed to the smallest count in the run, so every key gives the
        /// same number of ids. Runs scoring above outCardsSortValue by the min-count rule are
        /// returned, sorted ascending. Example: five 7s and four 8s give 7,7,7,7,8,8,8,8.
        /// </summary>
        public static List<List<int>> GetLianZhaChai(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, int outCardsSortValue)
        {
            int zhacount = 4;
            var zhalist = new List<List<int>>();
            var zhakeylist = new List<int>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                int key = cardKeys[i];
                // Keys come from the caller's sorted list, so a key list in ascending order keeps
                // the run test valid.
                if (cardsStat[key] >= zhacount)
                {
                    zhakeylist.Add(key);
                }
            }            
            for (int i = 0; i < zhakeylist.Count; i++)
            {
                for (int j = zhakeylist.Count; j >= 2; j--)
                {
                    // Same consecutive-run test as the bomb and run searches above.
                    if (zhakeylist[i] + j - 1 < CARDKEYE && (i + j - 1 < zhakeylist.Count) && zhakeylist[i + j - 1] == zhakeylist[i] + j - 1)
                    {
                        // Starts at the first key's count; the loop lowers it to the smallest
                        // count in the run.
                        var minImpossibleHave = cardsDict[zhakeylist[i]].Count;
                        List<int> tmpl = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            List<int> every = cardsDict[zhakeylist[i] + k];
                            minImpossibleHave = minImpossibleHave > every.Count ? every.Count : minImpossibleHave;
                        }
                        // Takes that many ids from the front of each key's list.
                        for (int k = 0; k < j; k++)
                        {
                            for (int m = 0; m < minImpossibleHave; m++)
                            {
                                tmpl.Add(cardsDict[zhakeylist[i] + k][m]);
                            }
                        }
                        // Scored with the min-count rule so that an uneven run is valued by its
                        // weakest key.
                        if(GetCardSortValue(tmpl, cardsStat, true) > outCardsSortValue)
                            zhalist.Add(tmpl);
                    }
                }
            }
            // Weakest qualifying run first.
            zhalist.Sort((a, b) =>
            {
                int aVal = GetCardSortValue(a, cardsStat, true);
                int bVal = GetCardSortValue(b, cardsStat, true);
                return aVal - bVal;
            });
            return zhalist;
        }

        /// <summary>
        /// Scores a play for bomb comparison as cards * 1000 + count * 100 + key. The key comes
        /// from the first id, and the count is that key's hand count, or the smallest hand count
        /// across its keys when isCaiZhaDan is set. Eight-card plays and joker plays get fixed
        /// scores instead. An empty list scores 1.
        /// </summary>
        public static int GetCardSortValue(List<int> i, Dictionary<int, int> cardsStat, bool isCaiZhaDan=false)
        {
            // The 1 is the lowest score, so an empty list never beats anything.
            if (i.Count < 1)
            {
                return 1;
            }
            int value = 0;
            // cardsStat must contain the first id's key, or the indexer throws.
            int keyval = GetCardKey(i[0]);
            int cnt = cardsStat[keyval];
            // Example: keys 7, 8, 9 held 5, 4, 4 times, twelve ids. The flag gives 12000 + 400 + 7
            // = 12407, without it 12507.
            if (isCaiZhaDan)
                cnt = GetStarCount(i, cardsStat);
            // Card count dominates: any five-card play outscores any four-card play, whatever the
            // key.
            value = i.Count * 1000 +cnt * 100 + keyval;
            // Eight ids of one key score 12500 + key. Eight ids spread over keys, such as 7777
            // 8888, score 6000 + 7 = 6007, below a six-card bomb such as 6606 for six 6s.
            if(i.Count==8)
            {
                if(cardsStat[keyval] == 8)
                {
                    value = 12500 + keyval;
                }
                else
                {
                    value = 6000 + keyval;
                }
            }
            // Joker plays are scored by size: 1 for one, 5000 for two, 10000 for three, 12550 for
            // four. The last is above 12500 + key for any key up to 15.
            if (keyval > 51)
            {
                switch (i.Count)
                {
                    case 1:
                        value = 1;
                        break;
                    case 2:
                        value = 5000;
                        break;
                    case 3:
                        value = 10000;
                        break;
                    case 4:
                        value = 12550;
                        break;
                    default:
                        break;
                }
            }
            return value;
        }

        /// <summary>
        /// Returns the smallest hand count among the keys in cards, or 100 for an empty list. A key
        /// is looked up only when it differs from the previous id's key, which covers every key
        /// when ids are grouped by key as built here.
        /// </summary>
        public static int GetStarCount(List<int> cards, Dictionary<int, int> cardsStat)
        {
            int minStar = 100;
            int keyBefore = -1;
            int keyNow = -1;
            foreach (var i in cards)
            {
                keyNow = GetCardKey(i);
                // Example: ids of keys 7, 7, 8, 8 with counts 5 and 4 are looked up twice and give
                // 4.
                if (keyBefore != keyNow)
                {
                    minStar = cardsStat[keyNow] < minStar ? cardsStat[keyNow] : minStar;
                    keyBefore = keyNow;
                }
            }
            return minStar;
        }

        /// <summary>
        /// Uses the same grouping as Tips but returns the three structures through out parameters.
        /// Keys appear in first-seen order and are not sorted here.
        /// </summary>
        public static void GetCardsInfo(List<int> allcards, out Dictionary<int, List<int>> cardsDict, out Dictionary<int, int> cardsStat, out List<int> cardkeys)
        {
            int keyval = 0;
            cardsDict = new Dictionary<int, List<int>>();
            cardsStat = new Dictionary<int, int>();
            cardkeys = new List<int>();
            // An empty list leaves all three outputs empty.
            foreach (var i in allcards)
            {
                keyval = (i % CARDKEYk) + 1;
                if (i > 51)
                {
                    keyval = i;
                }
                else
                {
                    keyval = i % CARDKEYk + 1;
                }
                if (keyval < 3)
                {
                    keyval += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(keyval))
                {
                    cardsDict.Add(keyval, new List<int>());
                    cardsStat.Add(keyval, 0);
                    cardkeys.Add(keyval);
                }
                cardsDict[keyval].Add(i);
                cardsStat[keyval] += 1;
            }

        }

        /// <summary>
        /// Returns true when cardsStat has more than one distinct key of 52 or above, such as 52
        /// and 53. Two copies of one joker id share one key and do not count twice.
        /// </summary>
        public static bool CheckWangFire(Dictionary<int, int> cardsStat)
        {
            int cnt = 0;
            foreach(var kv in cardsStat)
            {
                // Joker keys are the only keys at 52 or above, since plain keys stop at 15.
                if (kv.Key >= CARDKEYXW)
                    cnt++;
            }
            return cnt > 1;
        }
    }
}
