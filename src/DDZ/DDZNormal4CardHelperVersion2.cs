/*
 * Builds ordered hint lists for beating cards just played, where each hint is a list of card
 * numbers taken from the hand. Tips first turns the hand into three views keyed by rank: the card
 * numbers per key, the count per key, and the distinct keys in ascending order. It then gets the
 * rank to beat from GetCardsValue and passes those views to the one GetXxxTipBySort method
 * matching the type code. Those methods share helpers that find straights, consecutive pairs and
 * consecutive triples, and they offer ordinary answers first, preferring cards that break no such
 * run, before bombs and the 52-52-53-53 group. choiceDuiForSandai and choiceDuiForFeiji pick
 * attached pairs after setting the main cards aside on cloned collections. No state is kept
 * between calls, since the class holds only constants and static methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Rank keys used everywhere: card numbers 0 to 51 become number % 13 + 1, and the results 1
    /// and 2 are raised by 13 to 14 and 15, so keys run from 3 to 15 with 14 and 15 above CARDKEYk.
    /// Card numbers 52 and 53 keep their own number as key. Every comparison with the played cards
    /// is made on these keys, so a change to the mapping has to be made in Tips, GetCardKey and
    /// GetCardsValue alike.
    /// </summary>
    public class DDZNormal4CardHelperVersion2
    {
        /// <summary>
        /// Keys 3 to 13 are the values number % 13 + 1 gives directly for remainders 2 to 12; for
        /// example card number 15 gives 15 % 13 + 1 = 3 and card number 25 gives 12 + 1 = 13.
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
        /// 13 is both the largest directly produced key and the modulus of the mapping, which is
        /// why the code writes cardnum % CARDKEYk rather than a separate literal.
        /// </summary>
        public const int CARDKEYk = 13;
        /// <summary>
        /// Keys reached by lifting: remainder 0 gives 1 + 13 = 14 and remainder 1 gives 2 + 13 =
        /// 15, so card 26 maps to 14 and card 40 maps to 15.
        /// </summary>
        public const int CARDKEYA = 14;
        /// <summary>
        /// Upper bound for the run searches: straights must end at or below CARDKEYA and
        /// consecutive pairs and planes must end below CARDKEYE, so key 15 never takes part in a
        /// run.
        /// </summary>
        public const int CARDKEYE = 15;
        /// <summary>
        /// Card numbers above 51 are used unchanged as keys, so 52 and 53 are both key and card
        /// number; the four-card group appended by each tip method is built from these constants
        /// directly. Being far above 15, these keys cannot chain to any other rank in a run search.
        /// </summary>
        public const int CARDKEYXW = 52;
        public const int CARDKEYDW = 53;

        /// <summary>
        /// allcards is the hand, upcards the cards to beat and outedCardType the shape code.
        /// Returns hints in preference order; codes missing from the switch keep the empty list
        /// created first, and code 14 also yields an empty list.
        /// </summary>
        public static List<List<int>> Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            List<List<int>> outcardList = new List<List<int>>();

            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>(); //当前牌面值统计
            List<int> cardkeys = new List<int>(); //当前牌面key从小到大排序
            int cardvalue = 0;
            int keytemp = 0;
            // cardsDict keeps card numbers in the order they appear in allcards, so index 0 of
            // each list is the first card of that rank; every picker later takes cards from the
            // front. Example: card 0 gives 0 % 13 + 1 = 1, lifted to 14; card 16 gives 16 % 13 + 1
            // = 4.
            foreach (int cardnum in allcards)
            {
                keytemp = cardnum % CARDKEYk + 1;
                if (cardnum > 51)
                {
                    keytemp = cardnum;
                }
                else
                {
                    keytemp = cardnum % CARDKEYk + 1;
                }

                // Lifts keys 1 and 2 above CARDKEYk so the highest ranks sort last; keys 52 and 53
                // are never below 3 and are left alone.
                if (keytemp < 3)
                {
                    keytemp += CARDKEYk;
                }

                // The first card of a key creates its list, its zero count and its single entry in
                // cardkeys, so cardkeys holds each key once.
                if (!cardsDict.ContainsKey(keytemp))
                {
                    cardsDict.Add(keytemp, new List<int>());
                    cardsStat.Add(keytemp, 0);
                    cardkeys.Add(keytemp);
                }

                cardsDict[keytemp].Add(cardnum);
                cardsStat[keytemp] += 1;
            }

            // Ascending, duplicate-free keys are what the run helpers rely on: they accept a
            // window when the key j - 1 places further on equals the start key plus j - 1, which
            // is only true for consecutive ranks.
            cardkeys.Sort();
            // cardvalue is the key to beat; it is 0 when upcards is empty or the code matches no
            // case in GetCardsValue, and then any key passes the key > cardvalue tests.
            cardvalue = GetCardsValue(upcards, outedCardType);
            QDebug.LogError("上家出牌的牌力值:---->>  " + cardvalue);

            // Shapes whose length varies (straights, consecutive pairs, planes, bombs) also
            // receive upcards.Count, since a hint must have the same number of cards, or for bombs
            // a size to compare.
            switch (outedCardType)
            {
                case 1:
                    outcardList = GetDanTipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 2:
                    outcardList = GetDuiTipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 3:
                    outcardList = GetSanzhangTipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 5:
                    outcardList = GetSanDai2TipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 6:
                    outcardList = GetDanShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 7:
                    outcardList = GetShuangShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 8:
                    outcardList = GetSanShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 10:
                    outcardList = GetFeijiDaiDuiTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 13:
                    outcardList = GetZhaTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 14:
                    outcardList = new List<List<int>>();
                    break;
            }


            QDebug.LogError("提示内容：" + LitJson.JsonMapper.ToJson(outcardList));
            return outcardList;
        }

        /// <summary>
        /// 欢乐斗地主规定3最小A最大
        /// </summary>
        public static int GetCardKey(int key)
        {
            // Same mapping as the loop in Tips, used to recover a rank from a card number inside a
            // hint. Example: 39 % 13 + 1 = 1, lifted to 14; 52 returns 52.
            int keytemp = 0;
            if (key > 51)
            {
                keytemp = key;
            }
            else
            {
                keytemp = key % CARDKEYk + 1;
            }

            if (keytemp < 3)
            {
                keytemp += CARDKEYk;
            }

            return keytemp;
        }

        /// <summary>
        /// 获取牌权值0 为未知（ 牌型不正确）
        /// </summary>
        public static int GetCardsValue(List<int> allcards, int cardType)
        {
            // Rebuilds counts per key for the played cards and returns the key that decides
            // comparison for the given type, or 0 when no case applies or no key qualifies.
            int cardValue = 0;
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>(); //当前牌面值统计
            List<int> cardkeys = new List<int>(); //当前牌面key从小到大排序
            int keytemp = 0;
            // cardsDict only receives empty lists here; counts and sorted keys are all this method
            // reads.
            foreach (int cardnum in allcards)
            {
                keytemp = cardnum % CARDKEYk + 1;
                if (cardnum > 51)
                {
                    keytemp = cardnum;
                }
                else
                {
                    keytemp = cardnum % CARDKEYk + 1;
                }

                if (keytemp < 3)
                {
                    keytemp += CARDKEYk;
                }

                if (!cardsDict.ContainsKey(keytemp))
                {
                    cardsDict.Add(keytemp, new List<int>());
                    cardsStat.Add(keytemp, 0);
                    cardkeys.Add(keytemp);
                }

                cardsStat[keytemp] += 1;
            }

            cardkeys.Sort();
            switch (cardType)
            {
                // For single, pair, triple and bomb, the value is the first key enumerated from
                // cardsStat, which for cards of a single rank is that rank.
                case 1:
                case 2:
                case 3:
                case 13:
                    foreach (var keyValue in cardsStat)
                    {
                        cardValue = keyValue.Key;
                        break;
                    }

                    break;
                // Triple with pair: the first key with exactly three cards decides, the pair is
                // ignored; for 7, 7, 7, 4, 4 the value is 7.
                case 5:
                    foreach (var keyValue in cardsStat)
                    {
                        if (keyValue.Value == 3)
                        {
                            cardValue = keyValue.Key;
                            break;
                        }
                    }

                    break;
                // Straights and runs use their lowest key, so 5-6-7-8-9 gives 5. On an empty list
                // Min throws InvalidOperationException, as LINQ Min does for an empty sequence of
                // int.
                case 6:
                case 7:
                case 8:
                    cardValue = cardkeys.Min();
                    break;
                // Plane with pairs: the first enumerated key holding exactly three cards, not
                // necessarily the lowest triple.
                case 10:
                    foreach (var keyValue in cardsStat)
                    {
                        if (keyValue.Value == 3)
                        {
                            cardValue = keyValue.Key;
                            break;
                        }
                    }

                    break;
                // Code 14 is given a fixed value of CARDKEYA regardless of the cards.
                case 14:
                    cardValue = CARDKEYA;
                    break;
            }

            return cardValue;
        }

        /// <summary>
        /// 获取顺子组合
        /// </summary>
        /// <param name="hlszkeys">有小于3 的 接该方法 </param>
        public static List<List<int>> GetShunziKeyList(List<int> hlszkeys, Dictionary<int, int> cardsStat,
            out List<bool> zhaStateList)
        {
            // Splits a list of straight keys, in the order given, into runs of consecutive keys,
            // and reports for each run whether any of its keys holds four or more cards. Example:
            // keys 3..7 and 10..14 give runs [3..7] and [10..14]; if key 11 has four cards the
            // flags are false, true.
            List<List<int>> shunLsit = new List<List<int>>();
            zhaStateList = new List<bool>();
            // preKey starts at -2 and the i != 0 test skips the break check, so the first key
            // always opens the first run.
            int preKey = -2;
            List<int> shunzi = new List<int>();
            for (int i = 0; i < hlszkeys.Count; i++)
            {
                var hlkey = hlszkeys[i];
                // A gap closes the current run and opens a new one; the key is then added to the
                // new run.
                if (i != 0 && hlkey != preKey + 1)
                {
                    shunLsit.Add(shunzi);
                    shunzi = new List<int>();
                }

                if (shunzi != null)
                {
                    shunzi.Add(hlkey);
                    preKey = hlkey;
                }

                // The run in progress is closed at the last key; an empty input list yields no
                // runs and no flags.
                if (i == hlszkeys.Count - 1)
                {
                    shunLsit.Add(shunzi);
                }
            }

            // One flag per run, in run order; callers index shunList and zhaStateList together, so
            // the two lists must stay the same length.
            for (int i = 0; i < shunLsit.Count; i++)
            {
                zhaStateList.Add(false);
                foreach (int hlkey in shunLsit[i])
                {
                    if (cardsStat[hlkey] >= 4)
                    {
                        zhaStateList[i] = true;
                    }
                }
            }

            return shunLsit;
        }

        /// <summary>
        /// 获取合理的顺子 并返回合理顺子的Keylist
        /// </summary>
        /// <param name="cardKeys">牌的key</param>
        /// <param name="cardsDict">牌的字典</param>
        /// <param name="bhlsz">不合理顺子</param>
        /// <returns></returns>
        public static List<List<int>> GetHeliShunziKeys(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            out List<List<int>> bhlsz, out List<int> hlszkeys, int cardvalue = 0)
        {
            // Enumerates every straight of at least five consecutive keys starting above cardvalue
            // and ending at or below CARDKEYA. Straights in which at least half the ranks are held
            // as one card go to the returned list and their keys to hlszkeys; the rest go to
            // bhlsz. Each straight uses the first card of each key.
            List<List<int>> outcardList = new List<List<int>>();
            //获取的顺子
            int shunStarKey = -1;
            int shunCount = -1;
            bhlsz = new List<List<int>>();
            hlszkeys = new List<int>();

            // Lengths are tried longest first and start positions from the lowest key, so hlszkeys
            // gains keys in that discovery order, and a run such as 3..8 yields 3..8, then 3..7
            // and 4..8.
            for (int j = cardKeys.Count; j >= 5; j--)
            {
                // If a straight of this length starting just above cardvalue would reach 15, the
                // method returns what it has, skipping the log lines. With the 0 every caller here
                // passes, j would have to reach 16, more distinct keys than the 15 possible, so it
                // does not fire.
                if (cardvalue + j - 1 >= DDZNormal4CardHelperVersion2.CARDKEYE)
                {
                    return outcardList;
                }

                for (int i = 0; i < cardKeys.Count; i++)
                {
                    // Because keys are sorted and distinct, the end-key test proves the whole
                    // window is consecutive; the CARDKEYA bound keeps 15, 52 and 53 out of
                    // straights.
                    if (cardKeys[i] > cardvalue && i + j - 1 < cardKeys.Count &&
                        cardKeys[i + j - 1] == cardKeys[i] + j - 1 &&
                        cardKeys[i] + j - 1 <= DDZNormal4CardHelperVersion2.CARDKEYA)
                    {
                        //3-5规则--------------------------------
                        int baoshu = Mathf.CeilToInt(j * 1f / 2f);
                        // baoshu is half the length rounded up (5 gives 3, 6 gives 3, 7 gives 4);
                        // dateShu counts window keys held as one card. Counts 1,1,2,2,1 over 3..7
                        // give 3 singles, so reasonable; counts 1,2,2,2,1 give 2, so not. The
                        // count comes from the list length, which equals cardsStat when the lists
                        // are built as in Tips or trimmed as in the pickers.
                        int dateShu = 0;
                        for (int m = i; m < i + j; m++)
                        {
                            if (cardsDict[cardKeys[m]].Count == 1)
                            {
                                dateShu += 1;
                            }
                        }

                        if (dateShu >= baoshu)
                        {
                            // Keys go into hlszkeys once even when several straights share them;
                            // callers use hlszkeys to keep straight ranks out of the early hint
                            // tiers.
                            shunStarKey = cardKeys[i];
                            shunCount = j;
                            List<int> shunzi = new List<int>();
                            for (int j1 = 0; j1 < shunCount; j1++)
                            {
                                shunzi.Add(cardsDict[shunStarKey + j1][0]);

                                if (hlszkeys.IndexOf(cardKeys[i] + j1) == -1)
                                {
                                    hlszkeys.Add(cardKeys[i] + j1);
                                }
                            }

                            outcardList.Add(shunzi);
                        }
                        else
                        {
                            // An unreasonable straight is still built card by card, but its keys
                            // are not recorded, so its ranks are not protected in later tiers.
                            shunStarKey = cardKeys[i];
                            shunCount = j;
                            List<int> bshunzi = new List<int>();
                            for (int j1 = 0; j1 < shunCount; j1++)
                            {
                                bshunzi.Add(cardsDict[shunStarKey + j1][0]);
                            }

                            bhlsz.Add(bshunzi);
                        }
                    }
                }
            }

            QDebug.LogError("查找合理顺子：" + LitJson.JsonMapper.ToJson(outcardList));
            QDebug.LogError("查找不合理顺子：" + LitJson.JsonMapper.ToJson(bhlsz));
            return outcardList;
        }

        /// <summary>
        /// 获取连对 并返回连对的Keylist
        /// </summary>
        /// <param name="cardKeys">牌的key</param>
        /// <param name="cardsDict">牌的字典</param>
        /// <param name="cardsStat">牌的数量</param>
        /// <param name="ldkeys">连对keylist</param>
        public static List<List<int>> GetLianduis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat, out List<int> ldkeys)
        {
            // Collects every window of three or more consecutive keys that each hold at least two
            // cards, excluding 52, 53 and any window reaching 15. Each window takes the first two
            // cards of each key, and ldkeys gathers every key used, once.
            ldkeys = new List<int>();
            List<int> duiKeys = new List<int>();
            List<List<int>> ld = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 2 && cardKeys[i] != CARDKEYDW && cardKeys[i] != CARDKEYXW)
                {
                    duiKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < duiKeys.Count; i++)
            {
                // For each start, lengths run from the number of pair keys down to 3; windows
                // running past the list end or over a gap are skipped. Pair keys 5, 6, 7, 9 give
                // only [5, 6, 7].
                for (int j = duiKeys.Count; j >= 3; j--)
                {
                    //获取连对
                    if (duiKeys[i] + j - 1 < DDZNormal4CardHelperVersion2.CARDKEYE && i + j - 1 < duiKeys.Count &&
                        duiKeys[i + j - 1] == duiKeys[i] + j - 1)
                    {
                        List<int> lddui = new List<int>();
                        for (int j1 = 0; j1 < j; j1++)
                        {
                            lddui.Add(cardsDict[duiKeys[i] + j1][0]);
                            lddui.Add(cardsDict[duiKeys[i] + j1][1]);
                            if (ldkeys.IndexOf(duiKeys[i] + j1) == -1)
                            {
                                ldkeys.Add(duiKeys[i] + j1);
                            }
                        }

                        ld.Add(lddui);
                    }
                }
            }

            return ld;
        }

        /// <summary>
        /// Same windows as GetLianduis but only from keys with exactly two cards, so no hint splits
        /// a triple or bomb; no key list is returned.
        /// </summary>
        public static List<List<int>> GetLianduisJust2(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat)
        {
            List<int> duiKeys = new List<int>();

            List<List<int>> ld = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 2 && cardKeys[i] != CARDKEYDW && cardKeys[i] != CARDKEYXW)
                {
                    duiKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < duiKeys.Count; i++)
            {
                for (int j = duiKeys.Count; j >= 3; j--)
                {
                    //获取连对
                    if (duiKeys[i] + j - 1 < DDZNormal4CardHelperVersion2.CARDKEYE && i + j - 1 < duiKeys.Count &&
                        duiKeys[i + j - 1] == duiKeys[i] + j - 1)
                    {
                        List<int> lddui = new List<int>();
                        for (int j1 = 0; j1 < j; j1++)
                        {
                            lddui.Add(cardsDict[duiKeys[i] + j1][0]);
                            lddui.Add(cardsDict[duiKeys[i] + j1][1]);
                        }

                        ld.Add(lddui);
                    }
                }
            }

            return ld;
        }

        /// <summary>
        /// Windows from keys with two or three cards, kept only when at least one key has three, so
        /// these hints are the consecutive pairs that break a triple.
        /// </summary>
        public static List<List<int>> GetLianduisInclude3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat)
        {
            List<int> duiKeys = new List<int>();

            List<List<int>> ld = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if ((cardsStat[cardKeys[i]] == 2 || cardsStat[cardKeys[i]] == 3))
                {
                    if (cardKeys[i] != CARDKEYDW && cardKeys[i] != CARDKEYXW)
                    {
                        duiKeys.Add(cardKeys[i]);
                    }
                }
            }

            for (int i = 0; i < duiKeys.Count; i++)
            {
                for (int j = duiKeys.Count; j >= 3; j--)
                {
                    //获取连对
                    if (duiKeys[i] + j - 1 < DDZNormal4CardHelperVersion2.CARDKEYE && i + j - 1 < duiKeys.Count &&
                        duiKeys[i + j - 1] == duiKeys[i] + j - 1)
                    {
                        List<int> lddui = new List<int>();
                        bool hasInclu3 = false;
                        for (int j1 = 0; j1 < j; j1++)
                        {
                            lddui.Add(cardsDict[duiKeys[i] + j1][0]);
                            lddui.Add(cardsDict[duiKeys[i] + j1][1]);
                            // The three-card test reads the list length, which equals the count
                            // for dictionaries built as in Tips.
                            if (cardsDict[duiKeys[i] + j1].Count == 3)
                            {
                                hasInclu3 = true;
                            }
                        }

                        if (hasInclu3)
                        {
                            ld.Add(lddui);
                        }
                    }
                }
            }

            return ld;
        }

        /// <summary>
        /// Windows from keys with two or more cards, kept only when some key holds four or more, so
        /// every hint here breaks a bomb; keys with three cards may be part of them too.
        /// </summary>
        public static List<List<int>> GetLianduisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat)
        {
            List<int> duiKeys = new List<int>();

            List<List<int>> ld = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 2 && cardKeys[i] != CARDKEYDW && cardKeys[i] != CARDKEYXW)
                {
                    duiKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < duiKeys.Count; i++)
            {
                for (int j = duiKeys.Count; j >= 3; j--)
                {
                    //获取连对
                    if (duiKeys[i] + j - 1 < DDZNormal4CardHelperVersion2.CARDKEYE && i + j - 1 < duiKeys.Count &&
                        duiKeys[i + j - 1] == duiKeys[i] + j - 1)
                    {
                        List<int> lddui = new List<int>();
                        bool hasInclu3 = false;
                        for (int j1 = 0; j1 < j; j1++)
                        {
                            lddui.Add(cardsDict[duiKeys[i] + j1][0]);
                            lddui.Add(cardsDict[duiKeys[i] + j1][1]);
                            if (cardsDict[duiKeys[i] + j1].Count >= 4)
                            {
                                hasInclu3 = true;
                            }
                        }

                        if (hasInclu3)
                        {
                            ld.Add(lddui);
                        }
                    }
                }
            }

            return ld;
        }

        /// <summary>
        /// 获取飞机 并返回飞机的key
        /// </summary>
        public static List<List<int>> GetFeijis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat, out List<int> fjkeys)
        {
            // Collects every window of two or more consecutive keys with at least three cards
            // each, ending below 15, taking the first three cards of each key; fjkeys gathers the
            // keys once. Triples 8, 9, 10 give [8..10], [8, 9] and [9, 10]. Keys 52 and 53 drop
            // out because 52 + j - 1 exceeds the bound.
            fjkeys = new List<int>();
            List<int> threeKeys = new List<int>();
            List<List<int>> fjs = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 3)
                {
                    threeKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < threeKeys.Count; i++)
            {
                for (int j = threeKeys.Count; j >= 2; j--)
                {
                    //获取飞机
                    if (threeKeys[i] + j - 1 < DDZNormal4CardHelperVersion2.CARDKEYE && i + j - 1 < threeKeys.Count &&
                        threeKeys[i + j - 1] == threeKeys[i] + j - 1)
                    {
                        List<int> lddui = new List<int>();
                        for (int j1 = 0; j1 < j; j1++)
                        {
                            lddui.Add(cardsDict[threeKeys[i] + j1][0]);
                            lddui.Add(cardsDict[threeKeys[i] + j1][1]);
                            lddui.Add(cardsDict[threeKeys[i] + j1][2]);
                            if (fjkeys.IndexOf(threeKeys[i] + j1) == -1)
                            {
                                fjkeys.Add(threeKeys[i] + j1);
                            }
                        }

                        fjs.Add(lddui);
                    }
                }
            }

            return fjs;
        }

        /// <summary>
        /// Plane windows from keys with exactly three cards, so none splits a bomb.
        /// </summary>
        public static List<List<int>> GetFeijisJust3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat)
        {
            List<int> threeKeys = new List<int>();
            List<List<int>> fjs = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 3)
                {
                    threeKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < threeKeys.Count; i++)
            {
                for (int j = threeKeys.Count; j >= 2; j--)
                {
                    //获取飞机
                    if (threeKeys[i] + j - 1 < DDZNormal4CardHelperVersion2.CARDKEYE && i + j - 1 < threeKeys.Count &&
                        threeKeys[i + j - 1] == threeKeys[i] + j - 1)
                    {
                        List<int> lddui = new List<int>();
                        for (int j1 = 0; j1 < j; j1++)
                        {
                            lddui.Add(cardsDict[threeKeys[i] + j1][0]);
                            lddui.Add(cardsDict[threeKeys[i] + j1][1]);
                            lddui.Add(cardsDict[threeKeys[i] + j1][2]);
                        }

                        fjs.Add(lddui);
                    }
                }
            }

            return fjs;
        }

        /// <summary>
        /// Plane windows from keys with three or more cards, kept only when some key holds four or
        /// more; each still takes three cards per key.
        /// </summary>
        public static List<List<int>> GetFeijisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat)
        {
            List<int> threeKeys = new List<int>();
            List<List<int>> fjs = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 3)
                {
                    threeKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < threeKeys.Count; i++)
            {
                for (int j = threeKeys.Count; j >= 2; j--)
                {
                    //获取飞机
                    if (threeKeys[i] + j - 1 < DDZNormal4CardHelperVersion2.CARDKEYE && i + j - 1 < threeKeys.Count &&
                        threeKeys[i + j - 1] == threeKeys[i] + j - 1)
                    {
                        List<int> lddui = new List<int>();
                        bool hasInclu3 = false;
                        for (int j1 = 0; j1 < j; j1++)
                        {
                            lddui.Add(cardsDict[threeKeys[i] + j1][0]);
                            lddui.Add(cardsDict[threeKeys[i] + j1][1]);
                            lddui.Add(cardsDict[threeKeys[i] + j1][2]);
                            if (cardsDict[threeKeys[i] + j1].Count >= 4)
                            {
                                hasInclu3 = true;
                            }
                        }

                        if (hasInclu3)
                        {
                            fjs.Add(lddui);
                        }
                    }
                }
            }

            return fjs;
        }

        /// <summary>
        /// Returns the count of a key or 0 when absent, so neighbour checks at key - 1 and key + 1
        /// cannot throw on a missing rank.
        /// </summary>
        static int GetFeijiKeyNum(Dictionary<int, int> cardsStat, int key)
        {
            int count = 0;
            if (cardsStat.ContainsKey(key))
            {
                count = cardsStat[key];
            }

            return count;
        }

        /// <summary>
        /// Appends list unless an equal list, compared element by element in order, is already
        /// present; returns the same addTo instance. Since the tiers take cardsDict[key][0] for a
        /// rank, the same rank offered by two tiers yields equal lists and appears once. Example:
        /// [[4], [17]] plus [17] is unchanged, plus [30] gains it.
        /// </summary>
        public static List<List<int>> AddListToList(List<List<int>> addTo, List<int> list)
        {
            bool repet = true;
            foreach (List<int> onelist in addTo)
            {
                // A list of another length cannot match; the loop moves on with repet still true.
                if (onelist.Count != list.Count)
                {
                    repet = true;
                }
                else
                {
                    // Same length: assumed equal until a differing element sets repet back to
                    // true.
                    repet = false;
                    bool check = true;
                    for (int i = 0; check && i < list.Count; i++)
                    {
                        if (onelist[i] != list[i])
                        {
                            repet = true;
                            break;
                        }
                    }

                    // One match is enough to skip the append.
                    if (!repet)
                    {
                        break;
                    }
                }
            }

            if (repet)
            {
                addTo.Add(list);
            }

            return addTo;
        }

        /// <summary>
        /// The pair pickers add cards two at a time. The first card of a pair is added only when it
        /// is not already present, and the second card always follows an added first card, so the
        /// same pair is never chosen twice and two identical card numbers stay together.
        /// </summary>
        static void AddIntNumToList(List<int> addTo, int intnum)
        {
            // An odd count means a first card was just added, so its partner goes in even if the
            // number is already present. Example: [] with 52 gives [52]; the count is 1, so a
            // second 52 gives [52, 52].
            if (addTo.Count % 2 == 1 || addTo.IndexOf(intnum) == -1)
            {
                addTo.Add(intnum);
            }
        }

        /// <summary>
        /// 单牌
        /// </summary>
        public static List<List<int>> GetDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {
            // Single-card hints in preference order: lone cards outside straights, one card of 52
            // or 53, ranks of plain pairs, cards from bomb-flagged straight runs, standalone
            // triples, cards from other straight runs, ranks of consecutive pairs, plane triples,
            // then bombs and the 52-52-53-53 group. AddListToList keeps one hint per rank across
            // tiers.
            List<List<int>> cardsTip = new List<List<int>>();


            //获取 
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();


            // Straights are sought with cardvalue 0 over the whole hand, so which ranks are
            // protected does not depend on the played rank; only the hint filters use cardvalue.
            DDZNormal4CardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys, 0);
            List<bool> shunZhaStateList = new List<bool>();
            // shunList groups the protected straight keys into runs, and shunZhaStateList marks
            // runs holding a rank of four or more cards.
            List<List<int>> shunList = DDZNormal4CardHelperVersion2.GetShunziKeyList(hlszkeys, cardsStat,
                out shunZhaStateList);
            //3-5 规则
            List<int> ldkeys = null;
            // Only the out key lists are used here; the returned lists of runs are discarded.
            DDZNormal4CardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjdaikeys = null;
            DDZNormal4CardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjdaikeys);
            // kingOk needs both 52 and 53 with exactly two cards each. The IndexOf tests come
            // first so the cardsStat indexer, which throws on a missing key, is reached only when
            // both keys exist.
            bool kingOk = cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYXW) != -1 &&
                          cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYDW) != -1 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYXW] == 2 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYDW] == 2;
            //先添加不在合理顺子中的单牌
            foreach (int key in cardkeys)
            {
                // First tier: ranks above cardvalue held as one card, apart from 52 and 53, that
                // are not in a reasonable straight. Keys are distinct here, so no duplicate check
                // is needed.
                if (key > cardvalue && key != DDZNormal4CardHelperVersion2.CARDKEYXW &&
                    key != DDZNormal4CardHelperVersion2.CARDKEYDW && cardsStat[key] == 1)
                {
                    if (hlszkeys.IndexOf(key) == -1)
                    {
                        List<int> single = new List<int>();
                        single.Add(cardsDict[key][0]);
                        cardsTip.Add(single);
                    }
                }
            }

            // Without the four-card group, at most one single of 52 or 53 is offered, 52 first; a
            // key held twice is left to the pair tier. For these keys the card number equals the
            // key, so the constant is the card.
            if (kingOk == false)
            {
                List<int> single = new List<int>();
                if (DDZNormal4CardHelperVersion2.CARDKEYXW > cardvalue && cardsStat.ContainsKey(CARDKEYXW) && cardsStat[CARDKEYXW] != 2)
                {
                    single.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                    cardsTip.Add(single);
                }
                else if (DDZNormal4CardHelperVersion2.CARDKEYDW > cardvalue && cardsStat.ContainsKey(CARDKEYDW) && cardsStat[CARDKEYDW] != 2)
                {
                    single.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                    cardsTip.Add(single);
                }
            }

            //先添加对牌
            foreach (int key in cardkeys)
            {
                // Plain pairs outside consecutive pairs and straights give one card; when kingOk
                // holds, 52 and 53 are kept whole for the four-card group.
                if (key > cardvalue && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1)
                {
                    if (hlszkeys.IndexOf(key) == -1)
                    {
                        //判断王炸
                        if (!kingOk || (key != CARDKEYDW && key != CARDKEYXW))
                        {
                            List<int> single = new List<int>();
                            single.Add(cardsDict[key][0]);
                            DDZNormal4CardHelperVersion2.AddListToList(cardsTip, single);
                        }
                    }
                }
            }

            //再添加合理的顺和对
            for (int i = 0; i < 3; i++)
            {
                // Runs flagged as containing a bomb rank give their cards by increasing count:
                // ranks with one card first, then two, then three.
                for (int szindex = 0; szindex < shunList.Count; szindex++)
                {
                    foreach (int shun in shunList[szindex])
                    {
                        if (shun > cardvalue && cardsStat[shun] == i + 1 && shunZhaStateList[szindex])
                        {
                            List<int> shunduizi = new List<int>();
                            shunduizi.Add(cardsDict[shun][0]);
                            DDZNormal4CardHelperVersion2.AddListToList(cardsTip, shunduizi);
                        }
                    }
                }
            }

            //先添加3不带
            foreach (int key in cardkeys)
            {
                // Triples outside consecutive pairs, planes and straights give one card.
                if (key > cardvalue && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 &&
                    fjdaikeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                {
                    List<int> single = new List<int>();
                    single.Add(cardsDict[key][0]);
                    DDZNormal4CardHelperVersion2.AddListToList(cardsTip, single);
                }
            }    
            // Unflagged straight runs give ranks with two cards, then three.
            for (int i = 0; i < 2; i++)
            {
                for (int szindex = 0; szindex < shunList.Count; szindex++)
                {
                    foreach (int shun in shunList[szindex])
                    {
                        if (shun > cardvalue && cardsStat[shun] == i + 2 && !shunZhaStateList[szindex])
                        {
                            List<int> shunduizi = new List<int>();
                            shunduizi.Add(cardsDict[shun][0]);
                            DDZNormal4CardHelperVersion2.AddListToList(cardsTip, shunduizi);
                        }
                    }
                }
            }


            // Lone cards inside unflagged straight runs come this late because taking one breaks a
            // reasonable straight.
            for (int szindex = 0; szindex < shunList.Count; szindex++)
            {
                foreach (int shun in shunList[szindex])
                {
                    if (shun > cardvalue && cardsStat[shun] == 1 && !shunZhaStateList[szindex])
                    {
                        List<int> shunduizi = new List<int>();
                        shunduizi.Add(cardsDict[shun][0]);
                        DDZNormal4CardHelperVersion2.AddListToList(cardsTip, shunduizi);
                    }
                }
            }


            // Ranks inside consecutive pairs: those with two cards, then those with three.
            foreach (int key in ldkeys)
            {
                if (key > cardvalue && cardsStat[key] == 2)
                {
                    List<int> single = new List<int>();
                    single.Add(cardsDict[key][0]);
                    DDZNormal4CardHelperVersion2.AddListToList(cardsTip, single);
                }
            }

            foreach (int key in ldkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3)
                {
                    List<int> single = new List<int>();
                    single.Add(cardsDict[key][0]);
                    DDZNormal4CardHelperVersion2.AddListToList(cardsTip, single);
                }
            }


            // Triples that belong to a plane come last among ordinary hints.
            foreach (int key in cardkeys)
            {
                //添加 三不带
                if (key > cardvalue && cardsStat[key] == 3 && fjdaikeys.IndexOf(key) != -1)
                {
                    List<int> single = new List<int>();
                    single.Add(cardsDict[key][0]);
                    DDZNormal4CardHelperVersion2.AddListToList(cardsTip, single);
                }
            }

            //最后添加炸弹和王炸
            List<List<int>> zhaTips = new List<List<int>>();
            // Bombs are gathered whatever cardvalue is, each with every card of its rank.
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] >= 4)
                {
                    List<int> zhadan = new List<int>();
                    foreach (int card in cardsDict[key])
                    {
                        zhadan.Add(card);
                    }

                    zhaTips.Add(zhadan);
                    // Re-sorted after each addition, ascending by size then by rank of the first
                    // card: four 3s, four 9s, then five 5s.
                    zhaTips.Sort((List<int> a, List<int> b) =>
                    {
                        if (a.Count != b.Count)
                        {
                            return a.Count - b.Count;
                        }

                        return DDZNormal4CardHelperVersion2.GetCardKey(a[0]) - DDZNormal4CardHelperVersion2.GetCardKey(b[0]);
                    });
                }
            }

            foreach (List<int> list in zhaTips)
            {
                cardsTip.Add(list);
            }

            // The 52-52-53-53 group is appended last, built from the key constants.
            if (kingOk)
            {
                List<int> wangzha = new List<int>();
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                cardsTip.Add(wangzha);
            }

            return cardsTip;
        }

        /// <summary>
        /// 对牌
        /// </summary>
        public static List<List<int>> GetDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {
            // Pair hints in preference order: plain pairs outside consecutive pairs and straights,
            // pairs then triples in bomb-flagged straight runs, standalone triples, triples then
            // pairs in unflagged runs, ranks of consecutive pairs, plane triples, then bombs and
            // the 52-52-53-53 group. Each hint holds the first two cards of its rank.
            List<List<int>> cardsTip = new List<List<int>>();

            //获取 
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            // Straights are found with cardvalue 0 so the protected ranks match those of the
            // single-card method.
            DDZNormal4CardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys, 0);


            List<bool> shunZhaStateList= new List<bool>();
            List<List<int>> shunList = DDZNormal4CardHelperVersion2.GetShunziKeyList(hlszkeys,cardsStat,out shunZhaStateList);


            //3-5 规则
            List<int> ldkeys = null;
            DDZNormal4CardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjdaikeys = null;
            DDZNormal4CardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjdaikeys);

            // Same two-of-each test as in the single-card method; the IndexOf checks guard the
            // cardsStat indexer.
            bool kingOk = cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYXW) != -1 &&
                          cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYDW) != -1 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYXW] == 2 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYDW] == 2;
            //先添加对子
            foreach (int key in cardkeys)
            {
                // Plain pairs go first and are added directly because each key is visited once; 52
                // or 53 held twice is offered here unless kingOk holds.
                if (key > cardvalue && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1)
                {
                    if (hlszkeys.IndexOf(key) == -1)
                    {
                        //判断王炸
                        if (!kingOk || (key != CARDKEYDW && key != CARDKEYXW))
                        {
                            List<int> single = new List<int>();
                            single.Add(cardsDict[key][0]);
                            single.Add(cardsDict[key][1]);
                            cardsTip.Add(single);
                        }
                    }
                }
            }

            //再添加合理的顺和对
            for (int szindex = 0; szindex < shunList.Count; szindex++)
            {
                // Ranks with two cards in bomb-flagged straight runs; AddListToList drops pairs
                // already offered.
                foreach (int shun in shunList[szindex])
                {
                    if (shun > cardvalue && cardsStat[shun] == 2 && shunZhaStateList[szindex])
                    {
                        List<int> shunduizi = new List<int>();
                        shunduizi.Add(cardsDict[shun][0]);
                        shunduizi.Add(cardsDict[shun][1]);
                        DDZNormal4CardHelperVersion2.AddListToList(cardsTip, shunduizi);
                    }
                }
            }

            // Then ranks with three cards in bomb-flagged runs, giving two of the three.
            for (int szindex = 0; szindex < shunList.Count; szindex++)
            {
                foreach (int shun in shunList[szindex])
                {
                    if (shun > cardvalue && cardsStat[shun] == 3 && shunZhaStateList[szindex])
                    {
                        List<int> shunduizi = new List<int>();
                        shunduizi.Add(cardsDict[shun][0]);
                        shunduizi.Add(cardsDict[shun][1]);
                        DDZNormal4CardHelperVersion2.AddListToList(cardsTip, shunduizi);
                    }
                }
            }

            // Triples outside consecutive pairs, planes and straights give two of their cards.
            foreach (int key in cardkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjdaikeys.IndexOf(key) == -1
                    && hlszkeys.IndexOf(key) == -1)
                {
                    List<int> single = new List<int>();
                    single.Add(cardsDict[key][0]);
                    single.Add(cardsDict[key][1]);
                    DDZNormal4CardHelperVersion2.AddListToList(cardsTip, single);
                }
            }

            // Unflagged straight runs come after standalone triples: their three-card ranks, then
            // below their two-card ranks.
            for (int szindex = 0; szindex < shunList.Count; szindex++)
            {
                foreach (int shun in shunList[szindex])
                {
                    if (shun > cardvalue && cardsStat[shun] == 3 && !shunZhaStateList[szindex])
                    {
                        List<int> shunduizi = new List<int>();
                        shunduizi.Add(cardsDict[shun][0]);
                        shunduizi.Add(cardsDict[shun][1]);
                        DDZNormal4CardHelperVersion2.AddListToList(cardsTip, shunduizi);
                    }
                }
            }

            for (int szindex = 0; szindex < shunList.Count; szindex++)
            {
                foreach (int shun in shunList[szindex])
                {
                    if (shun > cardvalue && cardsStat[shun] == 2 && !shunZhaStateList[szindex])
                    {
                        List<int> shunduizi = new List<int>();
                        shunduizi.Add(cardsDict[shun][0]);
                        shunduizi.Add(cardsDict[shun][1]);
                        DDZNormal4CardHelperVersion2.AddListToList(cardsTip, shunduizi);
                    }
                }
            }

            // Ranks of consecutive pairs: two-card ranks, then three-card ranks.
            if (ldkeys.Count > 0)
            {
                foreach (int key in ldkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 2)
                    {
                        List<int> single = new List<int>();
                        single.Add(cardsDict[key][0]);
                        single.Add(cardsDict[key][1]);
                        DDZNormal4CardHelperVersion2.AddListToList(cardsTip, single);
                    }
                }

                foreach (int key in ldkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 3)
                    {
                        List<int> single = new List<int>();
                        single.Add(cardsDict[key][0]);
                        single.Add(cardsDict[key][1]);
                        DDZNormal4CardHelperVersion2.AddListToList(cardsTip, single);
                    }
                }
            }

            // Plane triples give two cards and come last among ordinary hints.
            if (fjdaikeys.Count > 0)
            {
                foreach (int key in fjdaikeys)
                {
                    //添加 三牌
                    if (key > cardvalue && cardsStat[key] == 3)
                    {
                        List<int> single = new List<int>();
                        single.Add(cardsDict[key][0]);
                        single.Add(cardsDict[key][1]);
                        DDZNormal4CardHelperVersion2.AddListToList(cardsTip, single);
                    }
                }
            }

            //最后添加炸弹和王炸
            List<List<int>> zhaTips = new List<List<int>>();
            // Bombs regardless of cardvalue, sorted by size then rank, as in the single-card
            // method.
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] >= 4)
                {
                    List<int> zhadan = new List<int>();
                    foreach (int card in cardsDict[key])
                    {
                        zhadan.Add(card);
                    }

                    zhaTips.Add(zhadan);
                    zhaTips.Sort((List<int> a, List<int> b) =>
                    {
                        if (a.Count != b.Count)
                        {
                            return a.Count - b.Count;
                        }

                        return DDZNormal4CardHelperVersion2.GetCardKey(a[0]) - DDZNormal4CardHelperVersion2.GetCardKey(b[0]);
                    });
                }
            }

            foreach (List<int> list in zhaTips)
            {
                cardsTip.Add(list);
            }

            // The 52-52-53-53 group closes the list.
            if (kingOk)
            {
                List<int> wangzha = new List<int>();
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                cardsTip.Add(wangzha);
            }

            return cardsTip;
        }



        /// <summary>
        /// 三张
        /// </summary>
        public static List<List<int>> GetSanzhangTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {
            // Triple hints: every rank above cardvalue with exactly three cards, in key order,
            // then bombs, the 52-52-53-53 group, and last three cards split from ranks with four
            // or more cards above cardvalue.
            List<List<int>> cardsTip = new List<List<int>>();

            //获取 
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            DDZNormal4CardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys, 0);

            //3-5 规则
            List<int> ldkeys = null;
            DDZNormal4CardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjdaikeys = null;
            DDZNormal4CardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjdaikeys);

            bool kingOk = cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYXW) != -1 &&
                          cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYDW) != -1 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYXW] == 2 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYDW] == 2;
            foreach (int key in cardkeys)
            {
                // Only exact triples here, so no bomb is broken by the first hints.
                if (key > cardvalue && cardsStat[key] == 3)
                {
                    List<int> single = new List<int>();
                    single.Add(cardsDict[key][0]);
                    single.Add(cardsDict[key][1]);
                    single.Add(cardsDict[key][2]);
                    cardsTip.Add(single);
                }
            }

            //最后添加炸弹和王炸
            List<List<int>> zhaTips = new List<List<int>>();
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] >= 4)
                {
                    List<int> zhadan = new List<int>();
                    foreach (int card in cardsDict[key])
                    {
                        zhadan.Add(card);
                    }

                    zhaTips.Add(zhadan);
                    zhaTips.Sort((List<int> a, List<int> b) =>
                    {
                        if (a.Count != b.Count)
                        {
                            return a.Count - b.Count;
                        }

                        return DDZNormal4CardHelperVersion2.GetCardKey(a[0]) - DDZNormal4CardHelperVersion2.GetCardKey(b[0]);
                    });
                }
            }

            foreach (List<int> list in zhaTips)
            {
                cardsTip.Add(list);
            }

            if (kingOk)
            {
                List<int> wangzha = new List<int>();
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                cardsTip.Add(wangzha);
            }

            // Splitting a bomb into a triple is offered only after the bombs themselves.
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] >= 4 && key > cardvalue)
                {
                    List<int> single = new List<int>();
                    single.Add(cardsDict[key][0]);
                    single.Add(cardsDict[key][1]);
                    single.Add(cardsDict[key][2]);
                    DDZNormal4CardHelperVersion2.AddListToList(cardsTip, single);
                }
            }

            return cardsTip;
        }

        //获取对牌用来带三张
        public static List<int> choiceDuiForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat,
            List<int> _cardkeys, int _exceptCard)
        {
            // Picks the two cards attached to a triple of key _exceptCard. Tiers are tried in
            // order until two cards are held: plain pairs outside consecutive pairs and straights,
            // two-card then three-card ranks in bomb-flagged runs, standalone triples, three-card
            // then two-card ranks in unflagged runs, ranks of consecutive pairs, then plane
            // triples. The result may hold fewer than two cards.
            int duishu = 2;
            List<int> intList = new List<int>();
            // The removals below act on the clones, and runs, straights and planes are then
            // recomputed on the hand without the triple's three cards.
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            //处理所有牌 

            if (cardsStat[_exceptCard] < 3)
            {
                // A rank with fewer than three cards cannot be the triple, so an empty list is
                // returned. The key must exist in cardsStat, or the indexer throws
                // KeyNotFoundException.
                return intList;
            }

            // Three cards of the triple rank are set aside: a count of 3 removes the key, a larger
            // count drops the first three cards, so four 9s leave one 9.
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

            //获取 
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            DDZNormal4CardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys, 0);

            List<bool> shunZhaStateList = new List<bool>();
            List<List<int>> shunList =
                DDZNormal4CardHelperVersion2.GetShunziKeyList(hlszkeys, cardsStat, out shunZhaStateList);

            //3-5 规则

            List<int> ldkeys = null;
            DDZNormal4CardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjdaikeys = null;
            DDZNormal4CardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjdaikeys);

            //先添加对子
            foreach (int key in cardkeys)
            {
                // Plain pairs outside consecutive pairs and straights, skipping the triple's own
                // rank; the loop stops once two cards are held.
                if (_exceptCard != key && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 &&
                    hlszkeys.IndexOf(key) == -1)
                {
                    DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][0]);
                    DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][1]);
                }

                if (intList.Count == duishu)
                {
                    break;
                }
            }

            // Two-card ranks in bomb-flagged straight runs.
            if (intList.Count < duishu)
            {
                //再添加合理的顺和对
                for (int szindex = 0; szindex < shunList.Count; szindex++)
                {
                    foreach (int shun in shunList[szindex])
                    {
                        if (intList.Count == duishu)
                        {
                            break;
                        }

                        if (_exceptCard != shun && cardsStat[shun] == 2 && shunZhaStateList[szindex])
                        {
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][0]);
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][1]);
                        }
                    }
                }
            }

            // Three-card ranks in bomb-flagged runs, giving two of their cards.
            if (intList.Count < duishu)
            {
                for (int szindex = 0; szindex < shunList.Count; szindex++)
                {
                    foreach (int shun in shunList[szindex])
                    {
                        if (intList.Count == duishu)
                        {
                            break;
                        }

                        if (_exceptCard != shun && cardsStat[shun] == 3 && shunZhaStateList[szindex])
                        {
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][0]);
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][1]);
                        }
                    }
                }
            }

            // Triples outside consecutive pairs, planes and straights.
            if (intList.Count < duishu)
            {
                foreach (int key in cardkeys)
                {
                    if (_exceptCard != key && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 &&
                        fjdaikeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                    {
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][0]);
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][1]);
                    }

                    if (intList.Count == duishu)
                    {
                        break;
                    }
                }
            }

            // Three-card ranks in unflagged straight runs.
            if (intList.Count < duishu)
            {
                for (int szindex = 0; szindex < shunList.Count; szindex++)
                {
                    foreach (int shun in shunList[szindex])
                    {
                        if (intList.Count == duishu)
                        {
                            break;
                        }

                        if (cardsStat[shun] == 3 && !shunZhaStateList[szindex])
                        {
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][0]);
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][1]);
                        }
                    }
                }
            }

            // Two-card ranks in unflagged runs, which break a reasonable straight.
            if (intList.Count < duishu)
            {
                for (int szindex = 0; szindex < shunList.Count; szindex++)
                {
                    foreach (int shun in shunList[szindex])
                    {
                        if (intList.Count == duishu)
                        {
                            break;
                        }

                        if (cardsStat[shun] == 2 && !shunZhaStateList[szindex])
                        {
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][0]);
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][1]);
                        }
                    }
                }
            }

            // Two-card ranks inside consecutive pairs.
            if (intList.Count < duishu)
            {
                foreach (int key in ldkeys)
                {
                    if (_exceptCard != key && cardsStat[key] == 2)
                    {
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][0]);
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][1]);
                    }

                    if (intList.Count == duishu)
                    {
                        break;
                    }
                }
            }

            // Three-card ranks inside consecutive pairs.
            if (intList.Count < duishu)
            {
                foreach (int key in ldkeys)
                {
                    if (_exceptCard != key && cardsStat[key] == 3)
                    {
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][0]);
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][1]);
                    }

                    if (intList.Count == duishu)
                    {
                        break;
                    }
                }
            }

            // Plane triples as the last source.
            if (intList.Count < duishu && fjdaikeys.Count > 0)
            {
                foreach (int key in fjdaikeys)
                {
                    if (_exceptCard != key && cardsStat[key] == 3)
                    {
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][0]);
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][1]);
                    }

                    if (intList.Count == duishu)
                    {
                        break;
                    }
                }
            }

            return intList;
        }

        /// <summary>
        /// 三张带二
        /// </summary>
        public static List<List<int>> GetSanDai2TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {
            // Triple-with-pair hints: every exact triple above cardvalue with the pair
            // choiceDuiForSandai picks; then bombs and the 52-52-53-53 group; then, only if the
            // first step gave nothing, triples joined with two cards of a bomb rank or the two
            // 52s; then triples split from bomb ranks above cardvalue.
            List<List<int>> cardsTip = new List<List<int>>();
            List<int> duiList = new List<int>();

            // Same two-of-each test as the other tip methods.
            bool kingOk = cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYXW) != -1 &&
                          cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYDW) != -1 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYXW] == 2 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYDW] == 2;
            foreach (int key in cardkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3)
                {
                    duiList = DDZNormal4CardHelperVersion2.choiceDuiForSandai(cardsDict, cardsStat, cardkeys, key);
                    // Needs two cards whose rank differs from the triple's; the rank test checks
                    // the key of the first picked card.
                    if (duiList.Count >= 2 && key != DDZNormal4CardHelperVersion2.GetCardKey(duiList[0]))
                    {
                        List<int> single = new List<int>();
                        single.Add(cardsDict[key][0]);
                        single.Add(cardsDict[key][1]);
                        single.Add(cardsDict[key][2]);
                        single.Add(duiList[0]);
                        single.Add(duiList[1]);
                        cardsTip.Add(single);
                    }
                }
            }

            // Captured before bombs are appended, since after that the list is no longer empty.
            bool addOK = cardsTip.Count == 0;
            //最后添加炸弹和王炸
            List<List<int>> zhaTips = new List<List<int>>();
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] >= 4)
                {
                    List<int> zhadan = new List<int>();
                    foreach (int card in cardsDict[key])
                    {
                        zhadan.Add(card);
                    }

                    zhaTips.Add(zhadan);
                    zhaTips.Sort((List<int> a, List<int> b) =>
                    {
                        if (a.Count != b.Count)
                        {
                            return a.Count - b.Count;
                        }

                        return DDZNormal4CardHelperVersion2.GetCardKey(a[0]) - DDZNormal4CardHelperVersion2.GetCardKey(b[0]);
                    });
                }
            }

            foreach (List<int> list in zhaTips)
            {
                cardsTip.Add(list);
            }

            if (kingOk)
            {
                List<int> wangzha = new List<int>();
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                cardsTip.Add(wangzha);
            }

            if (addOK)
            {
                // Fallback: each triple above cardvalue pairs with the first two cards of every
                // other rank with four or more cards, regardless of cardvalue, giving one hint per
                // pairing; addfirst records that one was made.
                bool addfirst = true;
                foreach (int key in cardkeys)
                {
                    if (key > cardvalue && cardsStat[key] == 3)
                    {
                        foreach (int key2 in cardkeys)
                        {
                            if (key != key2 && cardsStat[key2] >= 4)
                            {
                                List<int> single = new List<int>();
                                single.Add(cardsDict[key][0]);
                                single.Add(cardsDict[key][1]);
                                single.Add(cardsDict[key][2]);
                                single.Add(cardsDict[key2][0]);
                                single.Add(cardsDict[key2][1]);
                                cardsTip.Add(single);
                                addfirst = false;
                            }
                        }
                    }
                }

                // When no bomb rank supplied a pair and kingOk holds, the two 52 cards serve as
                // the pair.
                if (kingOk && addfirst)
                {
                    foreach (int key in cardkeys)
                    {
                        if (key > cardvalue && cardsStat[key] == 3)
                        {
                            List<int> single = new List<int>();
                            single.Add(cardsDict[key][0]);
                            single.Add(cardsDict[key][1]);
                            single.Add(cardsDict[key][2]);
                            single.Add(CARDKEYXW);
                            single.Add(CARDKEYXW);
                            cardsTip.Add(single);
                        }
                    }
                }
            }

            // Triples split from ranks with four or more cards above cardvalue, the pair picked
            // after those three cards are set aside.
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] >= 4 && key > cardvalue)
                {
                    duiList = DDZNormal4CardHelperVersion2.choiceDuiForSandai(cardsDict, cardsStat, cardkeys, key);
                    if (duiList.Count >= 2 && key != DDZNormal4CardHelperVersion2.GetCardKey(duiList[0]))
                    {
                        List<int> single = new List<int>();
                        single.Add(cardsDict[key][0]);
                        single.Add(cardsDict[key][1]);
                        single.Add(cardsDict[key][2]);
                        single.Add(duiList[0]);
                        single.Add(duiList[1]);
                        cardsTip.Add(single);
                    }
                }
            }

            return cardsTip;
        }

        /// <summary>
        /// 单顺
        /// </summary>
        public static List<List<int>> GetDanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Straight hints: reasonable straights of the played length starting above cardvalue,
            // then bombs and the 52-52-53-53 group, then straights that break too many multi-card
            // ranks.
            List<List<int>> cardsTip = new List<List<int>>();

            //获取 
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            // hlsztip holds every reasonable straight of five or more, found from cardvalue 0; the
            // length and start filters are applied below.
            List<List<int>> hlsztip =
                DDZNormal4CardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys, 0);
            //3-5 规则
            List<int> ldkeys = null;
            DDZNormal4CardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjdaikeys = null;
            DDZNormal4CardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjdaikeys);


            //添加合理顺子
            for (int i = 0; i < hlsztip.Count; i++)
            {
                // The first card belongs to the lowest key because straights are built upward.
                // Example: played 6..10 gives cardvalue 6 and count 5; a hand holding 7..11 as
                // single cards offers that straight.
                if (hlsztip[i].Count == outcardcount && DDZNormal4CardHelperVersion2.GetCardKey(hlsztip[i][0]) > cardvalue)
                {
                    cardsTip.Add(hlsztip[i]);
                }
            }

            bool kingOk = cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYXW) != -1 &&
                          cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYDW) != -1 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYXW] == 2 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYDW] == 2;
            //最后添加炸弹和王炸
            List<List<int>> zhaTips = new List<List<int>>();
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] >= 4)
                {
                    List<int> zhadan = new List<int>();
                    foreach (int card in cardsDict[key])
                    {
                        zhadan.Add(card);
                    }

                    zhaTips.Add(zhadan);
                    zhaTips.Sort((List<int> a, List<int> b) =>
                    {
                        if (a.Count != b.Count)
                        {
                            return a.Count - b.Count;
                        }

                        return DDZNormal4CardHelperVersion2.GetCardKey(a[0]) - DDZNormal4CardHelperVersion2.GetCardKey(b[0]);
                    });
                }
            }

            foreach (List<int> list in zhaTips)
            {
                cardsTip.Add(list);
            }

            if (kingOk)
            {
                List<int> wangzha = new List<int>();
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                cardsTip.Add(wangzha);
            }

            //添加不符合规则的顺子
            for (int i = 0; i < bhlsz.Count; i++)
            {
                // Straights whose ranks are mostly held as multiple cards come after bombs,
                // filtered by the same length and start rule.
                if (bhlsz[i].Count == outcardcount && DDZNormal4CardHelperVersion2.GetCardKey(bhlsz[i][0]) > cardvalue)
                {
                    cardsTip.Add(bhlsz[i]);
                }
            }

            return cardsTip;
        }

        /// <summary>
        /// 双顺
        /// </summary>
        public static List<List<int>> GetShuangShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Consecutive-pair hints of the played card count starting above cardvalue: runs of
            // exact pairs first, then runs that break a triple, then bombs and the 52-52-53-53
            // group, then runs that break a bomb.
            List<List<int>> cardsTip = new List<List<int>>();

            //获取 
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            DDZNormal4CardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys, 0);
            //3-5 规则
            List<int> ldkeys = null;
            DDZNormal4CardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjdaikeys = null;
            DDZNormal4CardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjdaikeys);

            bool kingOk = cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYXW) != -1 &&
                          cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYDW) != -1 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYXW] == 2 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYDW] == 2;
            //添加连对
            List<List<int>> liandui = DDZNormal4CardHelperVersion2.GetLianduisJust2(cardkeys, cardsDict, cardsStat);

            if (liandui.Count > 0)
            {
                for (int i = 0; i < liandui.Count; i++)
                {
                    // Length is in cards, two per rank. Example: played pairs 5, 6, 7 give count 6
                    // and cardvalue 5, and held pairs 6, 7, 8 qualify with first key 6.
                    if (liandui[i].Count == outcardcount &&
                        DDZNormal4CardHelperVersion2.GetCardKey(liandui[i][0]) > cardvalue)
                    {
                        cardsTip.Add(liandui[i]);
                    }
                }
            }

            //添加带三连对
            List<List<int>> liandui3 = DDZNormal4CardHelperVersion2.GetLianduisInclude3(cardkeys, cardsDict, cardsStat);

            // Runs breaking a triple are offered before bombs.
            if (liandui3.Count > 0)
            {
                for (int i = 0; i < liandui3.Count; i++)
                {
                    if (liandui3[i].Count == outcardcount &&
                        DDZNormal4CardHelperVersion2.GetCardKey(liandui3[i][0]) > cardvalue)
                    {
                        cardsTip.Add(liandui3[i]);
                    }
                }
            }


            //最后添加炸弹和王炸
            List<List<int>> zhaTips = new List<List<int>>();
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] >= 4)
                {
                    List<int> zhadan = new List<int>();
                    foreach (int card in cardsDict[key])
                    {
                        zhadan.Add(card);
                    }

                    zhaTips.Add(zhadan);
                    zhaTips.Sort((List<int> a, List<int> b) =>
                    {
                        if (a.Count != b.Count)
                        {
                            return a.Count - b.Count;
                        }

                        return DDZNormal4CardHelperVersion2.GetCardKey(a[0]) - DDZNormal4CardHelperVersion2.GetCardKey(b[0]);
                    });
                }
            }

            foreach (List<int> list in zhaTips)
            {
                cardsTip.Add(list);
            }

            if (kingOk)
            {
                List<int> wangzha = new List<int>();
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                cardsTip.Add(wangzha);
            }

            // Runs breaking a bomb come after the bombs and the four-card group.
            List<List<int>> liandui4 = DDZNormal4CardHelperVersion2.GetLianduisInclude4(cardkeys, cardsDict, cardsStat);

            if (liandui4.Count > 0)
            {
                for (int i = 0; i < liandui4.Count; i++)
                {
                    if (liandui4[i].Count == outcardcount &&
                        DDZNormal4CardHelperVersion2.GetCardKey(liandui4[i][0]) > cardvalue)
                    {
                        cardsTip.Add(liandui4[i]);
                    }
                }
            }

            return cardsTip;
        }

        /// <summary>
        /// 三顺
        /// </summary>
        public static List<List<int>> GetSanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Consecutive-triple hints of the played card count starting above cardvalue:
            // exact-triple runs not bordered by another exact triple, then the bordered ones, then
            // bombs and the 52-52-53-53 group, then runs breaking a bomb.
            List<List<int>> cardsTip = new List<List<int>>();

            //获取 
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            DDZNormal4CardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys, 0);
            //3-5 规则
            List<int> ldkeys = null;
            DDZNormal4CardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjdaikeys = null;
            DDZNormal4CardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjdaikeys);

            bool kingOk = cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYXW) != -1 &&
                          cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYDW) != -1 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYXW] == 2 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYDW] == 2;
            //添加飞机
            List<List<int>> Feiji = DDZNormal4CardHelperVersion2.GetFeijisJust3(cardkeys, cardsDict, cardsStat);

            if (Feiji.Count > 0)
            {
                for (int j = 0; j < Feiji.Count; j++)
                {
                    // Length is in cards, three per rank: played triples 4, 5 give count 6 and
                    // cardvalue 4.
                    if (Feiji[j].Count == outcardcount && DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][0]) > cardvalue
                    )
                    {
                        int fjkeystar = DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][0]);

                        // First pass: runs with no exact triple just below and none just above, or
                        // with 15 above, which cannot join a run; these use a whole stretch of
                        // triples.
                        if (DDZNormal4CardHelperVersion2.GetFeijiKeyNum(cardsStat, fjkeystar - 1) != 3)
                        {
                            int fjkeyend = DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][Feiji[j].Count - 1]);
                            if (DDZNormal4CardHelperVersion2.GetFeijiKeyNum(cardsStat, fjkeyend + 1) != 3 ||
                                (fjkeyend + 1) == CARDKEYE)
                            {
                                cardsTip.Add(Feiji[j]);
                            }
                        }
                    }
                }
            }

            //添加完整两段飞机
            if (Feiji.Count > 0)
            {
                // Second pass, the exact complement of the first: a triple just below, or one just
                // above that is not 15. Each matching run is thus added once, whole stretches
                // first. Triples 5, 6, 7 against a 6-card play give [5, 6] and [6, 7] here.
                for (int j = 0; j < Feiji.Count; j++)
                {
                    if (Feiji[j].Count == outcardcount && DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][0]) > cardvalue
                    )
                    {
                        int fjkeystar = DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][0]);
                        if (DDZNormal4CardHelperVersion2.GetFeijiKeyNum(cardsStat, fjkeystar - 1) == 3)
                        {
                            int fjkeyend = DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][Feiji[j].Count - 1]);
                            if (DDZNormal4CardHelperVersion2.GetFeijiKeyNum(cardsStat, fjkeyend + 1) != 3 ||
                                (fjkeyend + 1) == CARDKEYE)
                            {
                                cardsTip.Add(Feiji[j]);
                            }
                            else
                            {
                                if (DDZNormal4CardHelperVersion2.GetFeijiKeyNum(cardsStat, fjkeyend + 1) == 3 &&
                                    (fjkeyend + 1) != CARDKEYE)
                                {
                                    cardsTip.Add(Feiji[j]);
                                }
                            }
                        }
                        else
                        {
                            int fjkeyend = DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][Feiji[j].Count - 1]);
                            if (DDZNormal4CardHelperVersion2.GetFeijiKeyNum(cardsStat, fjkeyend + 1) == 3 &&
                                (fjkeyend + 1) != CARDKEYE)
                            {
                                cardsTip.Add(Feiji[j]);
                            }
                        }
                    }
                }
            }

            //最后添加炸弹和王炸
            List<List<int>> zhaTips = new List<List<int>>();
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] >= 4)
                {
                    List<int> zhadan = new List<int>();
                    foreach (int card in cardsDict[key])
                    {
                        zhadan.Add(card);
                    }

                    zhaTips.Add(zhadan);
                    zhaTips.Sort((List<int> a, List<int> b) =>
                    {
                        if (a.Count != b.Count)
                        {
                            return a.Count - b.Count;
                        }

                        return DDZNormal4CardHelperVersion2.GetCardKey(a[0]) - DDZNormal4CardHelperVersion2.GetCardKey(b[0]);
                    });
                }
            }

            foreach (List<int> list in zhaTips)
            {
                cardsTip.Add(list);
            }

            if (kingOk)
            {
                List<int> wangzha = new List<int>();
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                cardsTip.Add(wangzha);
            }

            // Runs that include a rank of four or more cards are offered after the bombs, without
            // the neighbour checks.
            List<List<int>> Feiji4 = DDZNormal4CardHelperVersion2.GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (Feiji4.Count > 0)
            {
                for (int j = 0; j < Feiji4.Count; j++)
                {
                    if (Feiji4[j].Count == outcardcount && DDZNormal4CardHelperVersion2.GetCardKey(Feiji4[j][0]) > cardvalue)
                    {
                        cardsTip.Add(Feiji4[j]);
                    }
                }
            }

            return cardsTip;
        }
        
        /// <summary>
        /// Picks the attached pairs for a plane: two cards per distinct rank of feijiCards, after
        /// setting three cards of each rank aside on clones. The tiers mirror choiceDuiForSandai,
        /// except the first also accepts pairs inside consecutive pairs. May return fewer cards
        /// than needed.
        /// </summary>
        public static List<int> choiceDuiForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat,
            List<int> _cardkeys, List<int> feijiCards)
        {
            List<int> outlist = new List<int>();
            List<int> intList = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            List<int> chongfuList = new List<int>();

            // chongfuList holds each plane rank once, in card order; its size sets how many pairs
            // are needed.
            foreach (int card in feijiCards)
            {
                int key = DDZNormal4CardHelperVersion2.GetCardKey(card);
                if (chongfuList.IndexOf(key) == -1)
                {
                    chongfuList.Add(key);
                }
            }

            //处理所有牌 
            foreach (int _exceptCard in chongfuList)
            {
                if (cardsStat[_exceptCard] < 3)
                {
                    // A plane rank with fewer than three cards ends the pick with an empty list,
                    // even if earlier ranks were already trimmed on the clones.
                    return outlist;
                }
                else
                {
                    // Three cards of each plane rank are set aside: a count of 3 removes the key,
                    // a larger count drops the first three cards.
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
                }
            }

            // Two cards per plane rank: a two-rank plane needs 4.
            int duishu = chongfuList.Count * 2;
            //获取 
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            DDZNormal4CardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys, 0);

            List<bool> shunZhaStateList = new List<bool>();
            List<List<int>> shunList =
                DDZNormal4CardHelperVersion2.GetShunziKeyList(hlszkeys, cardsStat, out shunZhaStateList);
            //3-5 规则

            List<int> ldkeys = null;
            DDZNormal4CardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjdaikeys = null;
            DDZNormal4CardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjdaikeys);

            //先添加对子
            foreach (int key in cardkeys)
            {
                if (intList.Count == duishu)
                {
                    break;
                }

                // Plain pairs outside straights and outside the plane's ranks, checked against the
                // limit before each key.
                if (chongfuList.IndexOf(key) == -1 && cardsStat[key] == 2 &&
                    hlszkeys.IndexOf(key) == -1)
                {
                    DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][0]);
                    DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][1]);
                }
            }

            // Two-card ranks in bomb-flagged straight runs.
            if (intList.Count < duishu)
            {
                //再添加合理的顺和对
                for (int szindex = 0; szindex < shunList.Count; szindex++)
                {
                    foreach (int shun in shunList[szindex])
                    {
                        if (intList.Count == duishu)
                        {
                            break;
                        }

                        if (cardsStat[shun] == 2 && shunZhaStateList[szindex])
                        {
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][0]);
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][1]);
                        }
                    }
                }
            }

            // Three-card ranks in bomb-flagged runs.
            if (intList.Count < duishu)
            {
                for (int szindex = 0; szindex < shunList.Count; szindex++)
                {
                    foreach (int shun in shunList[szindex])
                    {
                        if (intList.Count == duishu)
                        {
                            break;
                        }

                        if (cardsStat[shun] == 3 && shunZhaStateList[szindex])
                        {
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][0]);
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][1]);
                        }
                    }
                }
            }

            // Triples outside consecutive pairs, planes and straights.
            if (intList.Count < duishu)
            {
                foreach (int key in cardkeys)
                {
                    if (intList.Count == duishu)
                    {
                        break;
                    }

                    if (cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjdaikeys.IndexOf(key) == -1 &&
                        hlszkeys.IndexOf(key) == -1)
                    {
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][0]);
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][1]);
                    }

                    if (intList.Count == duishu)
                    {
                        break;
                    }
                }
            }

            // Three-card ranks in unflagged straight runs.
            if (intList.Count < duishu)
            {
                for (int szindex = 0; szindex < shunList.Count; szindex++)
                {
                    foreach (int shun in shunList[szindex])
                    {
                        if (intList.Count == duishu)
                        {
                            break;
                        }

                        if (cardsStat[shun] == 3 && !shunZhaStateList[szindex])
                        {
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][0]);
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][1]);
                        }
                    }
                }
            }

            // Two-card ranks in unflagged runs.
            if (intList.Count < duishu)
            {
                for (int szindex = 0; szindex < shunList.Count; szindex++)
                {
                    foreach (int shun in shunList[szindex])
                    {
                        if (intList.Count == duishu)
                        {
                            break;
                        }

                        if (cardsStat[shun] == 2 && !shunZhaStateList[szindex])
                        {
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][0]);
                            DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[shun][1]);
                        }
                    }
                }
            }


            // Two-card ranks inside consecutive pairs.
            if (intList.Count < duishu)
            {
                foreach (int key in ldkeys)
                {
                    if (intList.Count == duishu)
                    {
                        break;
                    }

                    if (cardsStat[key] == 2)
                    {
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][0]);
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][1]);
                    }
                }
            }

            // Three-card ranks inside consecutive pairs.
            if (intList.Count < duishu)
            {
                foreach (int key in ldkeys)
                {
                    if (intList.Count == duishu)
                    {
                        break;
                    }

                    if (cardsStat[key] == 3)
                    {
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][0]);
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][1]);
                    }
                }
            }

            // Triples of other planes as the last source.
            if (intList.Count < duishu)
            {
                foreach (int key in fjdaikeys)
                {
                    if (intList.Count == duishu)
                    {
                        break;
                    }

                    if (cardsStat[key] == 3)
                    {
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][0]);
                        DDZNormal4CardHelperVersion2.AddIntNumToList(intList, cardsDict[key][1]);
                    }
                }
            }

            return intList;
        }

        /// <summary>
        /// 飞机带二
        /// </summary>
        public static List<List<int>> GetFeijiDaiDuiTipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Plane-with-pairs hints: exact-triple runs whose card count plus kicker count equals
            // the played count and whose first key beats cardvalue, in the same two passes as the
            // consecutive-triple method, each with pairs from choiceDuiForFeiji; then bombs, the
            // 52-52-53-53 group, and runs breaking a bomb with their pairs.
            List<List<int>> cardsTip = new List<List<int>>();

            bool kingOk = cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYXW) != -1 &&
                          cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYDW) != -1 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYXW] == 2 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYDW] == 2;
            // Each unit is a triple plus a pair, five cards, so played count 10 gives 2 units: a
            // 6-card run plus 4 kicker cards; 15 gives 9 plus 6.
            int autofeijicount = outcardcount / 5;

            List<int> sandui = new List<int>();
            //添加飞机
            List<List<int>> Feiji = DDZNormal4CardHelperVersion2.GetFeijisJust3(cardkeys, cardsDict, cardsStat);

            if (Feiji.Count > 0)
            {
                for (int j = 0; j < Feiji.Count; j++)
                {
                    // Only runs whose length fits the unit count pass, so a 9-card run cannot
                    // answer a 10-card play.
                    if (Feiji[j].Count + autofeijicount * 2 == outcardcount &&
                        DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][0]) > cardvalue)
                    {
                        int fjkeystar = DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][0]);

                        if (DDZNormal4CardHelperVersion2.GetFeijiKeyNum(cardsStat, fjkeystar - 1) != 3)
                        {
                            int fjkeyend = DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][Feiji[j].Count - 1]);
                            if (DDZNormal4CardHelperVersion2.GetFeijiKeyNum(cardsStat, fjkeyend + 1) != 3 ||
                                (fjkeyend + 1) == CARDKEYE)
                            {
                                List<int> single = new List<int>();

                                // Pairs are picked against the full hand; the hint is dropped
                                // unless exactly two cards per unit come back.
                                sandui = DDZNormal4CardHelperVersion2.choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, Feiji[j]);
                                if (sandui.Count == autofeijicount * 2)
                                {
                                    // A kicker card that is also a plane card voids the hint; here
                                    // the card is added before the check, in the other passes
                                    // after, but a void hint is discarded either way.
                                    bool chongfu = false;
                                    foreach (int card in Feiji[j])
                                    {
                                        single.Add(card);
                                        if (sandui.IndexOf(card) != -1)
                                        {
                                            chongfu = true;
                                            break;
                                        }
                                    }

                                    if (!chongfu)
                                    {
                                        foreach (int card in sandui)
                                        {
                                            single.Add(card);
                                        }

                                        cardsTip.Add(single);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //添加完整两段飞机
            if (Feiji.Count > 0)
            {
                // Second pass, the complement of the first as in the consecutive-triple method,
                // with the same pair picking and duplicate check.
                for (int j = 0; j < Feiji.Count; j++)
                {
                    if (Feiji[j].Count + autofeijicount * 2 == outcardcount &&
                        DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][0]) > cardvalue)
                    {
                        int fjkeystar = DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][0]);
                        if (DDZNormal4CardHelperVersion2.GetFeijiKeyNum(cardsStat, fjkeystar - 1) == 3)
                        {
                            int fjkeyend = DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][Feiji[j].Count - 1]);
                            if (DDZNormal4CardHelperVersion2.GetFeijiKeyNum(cardsStat, fjkeyend + 1) != 3 ||
                                (fjkeyend + 1) == CARDKEYE)
                            {
                                List<int> single = new List<int>();
                                sandui = DDZNormal4CardHelperVersion2.choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, Feiji[j]);
                                if (sandui.Count == autofeijicount * 2)
                                {
                                    bool chongfu = false;
                                    foreach (int card in Feiji[j])
                                    {
                                        if (sandui.IndexOf(card) != -1)
                                        {
                                            chongfu = true;
                                            break;
                                        }

                                        single.Add(card);
                                    }

                                    if (!chongfu)
                                    {
                                        foreach (int card in sandui)
                                        {
                                            single.Add(card);
                                        }

                                        cardsTip.Add(single);
                                    }
                                }
                            }
                            else
                            {
                                if (DDZNormal4CardHelperVersion2.GetFeijiKeyNum(cardsStat, fjkeyend + 1) == 3 &&
                                    (fjkeyend + 1) != CARDKEYE)
                                {
                                    List<int> single = new List<int>();
                                    sandui = DDZNormal4CardHelperVersion2.choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, Feiji[j]);
                                    if (sandui.Count == autofeijicount * 2)
                                    {
                                        bool chongfu = false;
                                        foreach (int card in Feiji[j])
                                        {
                                            if (sandui.IndexOf(card) != -1)
                                            {
                                                chongfu = true;
                                                break;
                                            }

                                            single.Add(card);
                                        }

                                        if (!chongfu)
                                        {
                                            foreach (int card in sandui)
                                            {
                                                single.Add(card);
                                            }

                                            cardsTip.Add(single);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            int fjkeyend = DDZNormal4CardHelperVersion2.GetCardKey(Feiji[j][Feiji[j].Count - 1]);
                            if (DDZNormal4CardHelperVersion2.GetFeijiKeyNum(cardsStat, fjkeyend + 1) == 3 &&
                                (fjkeyend + 1) != CARDKEYE)
                            {
                                List<int> single = new List<int>();
                                sandui = DDZNormal4CardHelperVersion2.choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, Feiji[j]);
                                if (sandui.Count == autofeijicount * 2)
                                {
                                    bool chongfu = false;
                                    foreach (int card in Feiji[j])
                                    {
                                        if (sandui.IndexOf(card) != -1)
                                        {
                                            chongfu = true;
                                            break;
                                        }

                                        single.Add(card);
                                    }

                                    if (!chongfu)
                                    {
                                        foreach (int card in sandui)
                                        {
                                            single.Add(card);
                                        }

                                        cardsTip.Add(single);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //最后添加炸弹和王炸
            List<List<int>> zhaTips = new List<List<int>>();
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] >= 4)
                {
                    List<int> zhadan = new List<int>();
                    foreach (int card in cardsDict[key])
                    {
                        zhadan.Add(card);
                    }

                    zhaTips.Add(zhadan);
                    zhaTips.Sort((List<int> a, List<int> b) =>
                    {
                        if (a.Count != b.Count)
                        {
                            return a.Count - b.Count;
                        }

                        return DDZNormal4CardHelperVersion2.GetCardKey(a[0]) - DDZNormal4CardHelperVersion2.GetCardKey(b[0]);
                    });
                }
            }

            foreach (List<int> list in zhaTips)
            {
                cardsTip.Add(list);
            }

            if (kingOk)
            {
                List<int> wangzha = new List<int>();
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                cardsTip.Add(wangzha);
            }

            // Runs breaking a bomb take kickers from what is left after three cards per rank are
            // set aside.
            List<List<int>> Feiji4 = DDZNormal4CardHelperVersion2.GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (Feiji4.Count > 0)
            {
                for (int j = 0; j < Feiji4.Count; j++)
                {
                    if (Feiji4[j].Count + autofeijicount * 2 == outcardcount &&
                        DDZNormal4CardHelperVersion2.GetCardKey(Feiji4[j][0]) > cardvalue)
                    {
                        List<int> single = new List<int>();
                        sandui = DDZNormal4CardHelperVersion2.choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, Feiji4[j]);
                        if (sandui.Count == autofeijicount * 2)
                        {
                            bool chongfu = false;
                            foreach (int card in Feiji4[j])
                            {
                                if (sandui.IndexOf(card) != -1)
                                {
                                    chongfu = true;
                                    break;
                                }

                                single.Add(card);
                            }

                            if (!chongfu)
                            {
                                foreach (int card in sandui)
                                {
                                    single.Add(card);
                                }

                                cardsTip.Add(single);
                            }
                        }
                    }
                }
            }

            return cardsTip;
        }

        /// <summary>
        /// 炸弹
        /// </summary>
        public static List<List<int>> GetZhaTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Bomb hints: ranks with four or more cards that beat the played bomb, sorted by size
            // then rank, then the 52-52-53-53 group whenever kingOk holds.
            List<List<int>> cardsTip = new List<List<int>>();

            //获取 
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            DDZNormal4CardHelperVersion2.GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys, 0);
            //3-5 规则
            List<int> ldkeys = null;
            DDZNormal4CardHelperVersion2.GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            List<int> fjdaikeys = null;
            DDZNormal4CardHelperVersion2.GetFeijis(cardkeys, cardsDict, cardsStat, out fjdaikeys);

            bool kingOk = cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYXW) != -1 &&
                          cardkeys.IndexOf(DDZNormal4CardHelperVersion2.CARDKEYDW) != -1 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYXW] == 2 &&
                          cardsStat[DDZNormal4CardHelperVersion2.CARDKEYDW] == 2;
            //最后添加炸弹和王炸
            List<List<int>> zhaTips = new List<List<int>>();
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] >= 4)
                {
                    // A larger bomb wins outright; an equal one must have a higher key. Played
                    // four 9s: four 10s and five 3s qualify, four 8s do not.
                    if (cardsStat[key] > outcardcount || (cardsStat[key] == outcardcount && key > cardvalue))
                    {
                        List<int> zhadan = new List<int>();
                        foreach (int card in cardsDict[key])
                        {
                            zhadan.Add(card);
                        }

                        zhaTips.Add(zhadan);
                        zhaTips.Sort((List<int> a, List<int> b) =>
                        {
                            if (a.Count != b.Count)
                            {
                                return a.Count - b.Count;
                            }

                            return DDZNormal4CardHelperVersion2.GetCardKey(a[0]) -
                                   DDZNormal4CardHelperVersion2.GetCardKey(b[0]);
                        });
                    }
                }
            }

            foreach (List<int> list in zhaTips)
            {
                cardsTip.Add(list);
            }

            // The four-card group is appended without comparison to the played bomb.
            if (kingOk)
            {
                List<int> wangzha = new List<int>();
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYXW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                wangzha.Add(DDZNormal4CardHelperVersion2.CARDKEYDW);
                cardsTip.Add(wangzha);
            }

            return cardsTip;
        }
    }
}
