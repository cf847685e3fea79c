/*
 * Builds ordered lists of hint plays that a hand can use to answer the previous play in a card
 * game with singles, pairs, triples, straights, runs of pairs and of triples, bombs and a joker
 * pair. Tips turns raw card ids into rank keys and rates the previous play with GetCardsValue. It
 * then hands three shared structures (card ids per key, count per key, sorted keys) to the builder
 * for the played type. Each builder ranks candidates by how little they break up the rest of the
 * hand, using the run finders to mark ranks inside reasonable straights, runs of pairs and runs of
 * triples, then appends bombs and the joker pair. Kicker pickers take the main cards out of the
 * hand, rebuild those run sets on what is left and choose kickers in a fixed priority.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// All members are static or constant, and each public method rebuilds its working dictionaries
    /// from its arguments, so nothing is kept between calls. Card ids 0–51 map to rank keys as id %
    /// 13 + 1, lifted by 13 when below 3. Ids with remainder 2..12 give keys 3..13, remainder 0
    /// gives 14 and remainder 1 gives 15. Ids 52 and 53 are the jokers and keep their id as key,
    /// which is why CARDKEYXW and CARDKEYDW also serve as card ids when a joker is put into a play.
    /// </summary>
    public class DDZJDCardHelperVersion2
    {
        #region 牌力值算法 提炼提示

        //3
        public const int CARDKEY3 = 3;

        //4
        public const int CARDKEY4 = 4;

        //5
        public const int CARDKEY5 = 5;

        //6
        public const int CARDKEY6 = 6;

        //7
        public const int CARDKEY7 = 7;

        //8
        public const int CARDKEY8 = 8;

        //9
        public const int CARDKEY9 = 9;

        //10
        public const int CARDKEY10 = 10;

        //11
        public const int CARDKEYJ = 11;

        //12
        public const int CARDKEYQ = 12;

        //13
        public const int CARDKEYk = 13;

        //14
        public const int CARDKEYA = 14;

        //2比A大一点点的值
        public const int CARDKEYE = 15;

        //小王
        public const int CARDKEYXW = 52;

        //大王
        public const int CARDKEYDW = 53;


        /// <summary>
        /// 提炼所有牌型(顺子：长度8以上只提炼5张顺子，连对8个对子以上提炼5对，飞机8个3以上提炼5个飞机)        
        /// </summary>
        /// <param name="allcards"></param>
        /// <param name="upcards"></param>
        /// <param name="outedCardType"></param>
        /// <returns></returns>
        public static List<List<int>> Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            // Stays empty for type 14 and for any type number outside 1–14, which the switch
            // leaves untouched, so callers always get a list, never null.
            List<List<int>> tipall = new List<List<int>>();
            // These three structures are shared by every builder. cardsDict holds each key's card
            // ids in the order they appear in allcards, cardsStat holds the number of cards per
            // key, and cardkeys holds each distinct key once.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            foreach (var item in allcards)
            {
                // Joker ids keep their own value as key. Every other id takes id % 13 + 1, so id 5
                // gives 6 and id 13 gives 1 before the lift below.
                key = item % CARDKEYk + 1;
                if (item > 51)
                {
                    key = item;
                }
                else
                {
                    key = item % CARDKEYk + 1;
                }
                // Keys 1 and 2 are lifted to 14 and 15 so that aces and twos outrank the king
                // (13). Ids 0 and 13 become 14, and ids 1 and 14 become 15. Jokers are far above 3
                // and are never lifted.
                if (key < 3)
                {
                    key += CARDKEYk;
                }
                // The first card of a rank creates its entry in all three structures. This keeps
                // cardkeys free of duplicates, and it means cardsDict[key] and cardsStat[key]
                // exist for every key in cardkeys, which the builders index without checking.
                if (!cardsDict.ContainsKey(key))
                {
                    cardsDict.Add(key, new List<int>());
                    cardsStat.Add(key, 0);
                    cardkeys.Add(key);
                }
                cardsDict[key].Add(item);
                cardsStat[key] += 1;
            }
            // Ascending order matters: builders scan lowest ranks first, so weaker candidates lead
            // each tier. The run finders also detect consecutive ranks by comparing positions in a
            // sorted list.
            cardkeys.Sort();
            // The previous play is reduced to one rank key. Builders offer ordinary candidates
            // only when their key is strictly greater. Every builder except GetNormalBombTipBySort
            // adds bombs without comparing, and all of them add the joker pair unconditionally.
            int cardvalue = GetCardsValue(upcards, outedCardType);
            QDebug.LogError("上家出牌的牌力值:---->>  " + cardvalue.ToString());


            // Type numbers as the builders treat them: 1 single, 2 pair, 3 triple, 4 triple with
            // one, 5 triple with a pair, 6 straight, 7 run of pairs, 8 run of triples, 9 and 10
            // triple runs with single or pair kickers, 11 and 12 four with two singles or two
            // pairs, 13 bomb.
            switch (outedCardType)
            {
                case 1:
                    tipall = GetDanTipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 2:
                    tipall = GetDuiTipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 3:
                    tipall = GetSanzhangTipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 4:
                    tipall = GetSanDai1TipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 5:
                    tipall = GetSanDai2TipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 6:
                    // Sequence types also need the exact length played, because a run only answers
                    // a run of the same size. upcards.Count gives that length in cards, not in
                    // ranks: three pairs give 6.
                    tipall = GetDanShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 7:
                    tipall = GetShuangShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 8:
                    tipall = GetSanShunTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 9:
                    tipall = GetFeijiDaiDanTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 10:
                    tipall = GetFeijiDaiDuiTipBySort(cardsDict, cardsStat, cardkeys, cardvalue, upcards.Count);
                    break;
                case 11:
                    tipall = GetSiDai2danTipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 12:
                    tipall = GetSiDai2duiTipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                case 13:
                    tipall = GetNormalBombTipBySort(cardsDict, cardsStat, cardkeys, cardvalue);
                    break;
                // Type 14 gets no tips at all, not even bombs, although GetCardsValue still rates
                // it as an ace.
                case 14:
                    tipall = new List<List<int>>();
                    break;
                default:
                    break;
            }
            // Logs the chosen tips serialized with LitJson's JsonMapper; tipall itself is returned
            // as built.
            QDebug.LogError("提示内容：" + JsonMapper.ToJson(tipall));
            return tipall;
        }

        /// <summary>
        /// Applies the same mapping as the loop in Tips to a single card id. 27 % 13 + 1 = 2,
        /// lifted to 15; 39 gives 1, lifted to 14; 52 stays 52. Builders use it to turn a
        /// candidate's first id or a chosen kicker back into a rank for comparison.
        /// </summary>
        public static int GetCardKey(int key)
        {
            int retKey = 0;
            if (key > 51)
            {
                retKey = key;
            }
            else
            {
                retKey = key % CARDKEYk + 1;
            }
            if (retKey < 3)
            {
                retKey += CARDKEYk;
            }
            return retKey;
        }

        /// <summary>
        /// 获取指定牌型中的牌力值
        /// </summary>
        /// <returns></returns>
        public static int GetCardsValue(List<int> allcards, int cardType)
        {
            // val stays 0 for an unknown type or when the expected shape is not found. Because 0
            // is below every key, such a previous play is beaten by any candidate.
            int val = 0;
            // Only cardsStat and the sorted cardkeys feed the result; the lists placed in
            // cardsDict here stay empty.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            foreach (var item in allcards)
            {
                key = item % CARDKEYk + 1;
                if (item > 51)
                {
                    key = item;
                }
                else
                {
                    key = item % CARDKEYk + 1;
                }

                if (key < 3)
                {
                    key += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(key))
                {
                    cardsDict.Add(key, new List<int>());
                    cardsStat.Add(key, 0);
                    cardkeys.Add(key);
                }

                cardsStat[key] += 1;
            }

            cardkeys.Sort();
            switch (cardType)
            {
                case 1:
                case 2:
                case 3:
                case 13:
                    // When all played cards share one rank, as in a single, pair, triple or bomb,
                    // cardsStat has one entry and the loop takes its key on the first pass.
                    foreach (var item in cardsStat)
                    {
                        val = item.Key;
                        break;
                    }

                    break;
                case 4:
                case 5:
                    // The rank of a triple with kickers is the rank held three times. Kickers hold
                    // one or two cards and are passed over. Example: 8,8,8,5 gives 8.
                    foreach (var item in cardsStat)
                    {
                        if (item.Value == 3)
                        {
                            val = item.Key;
                            break;
                        }
                    }

                    break;
                case 6:
                case 7:
                case 8:
                    // A run is ranked by its lowest key: 5-6-7-8-9 gives 5. Enumerable.Min throws
                    // InvalidOperationException on an empty list, so these types expect a
                    // non-empty play.
                    val = cardkeys.Min();
                    break;
                case 9:
                    // Takes the first three-card rank met in cardsStat's enumeration whose key has
                    // a played key directly below or above it. A triple rank with no neighbour
                    // among the played keys is passed over.
                    foreach (var item in cardsStat)
                    {
                        if (item.Value == 3)
                        {
                            if (cardsStat.ContainsKey(item.Key + 1) || cardsStat.ContainsKey(item.Key - 1))
                            {
                                val = item.Key;
                                break;
                            }
                        }
                    }

                    break;
                case 10:
                    // Keys are visited in ascending order here, so the lowest three-card rank
                    // wins. Example: 5,5,5,6,6,6,9,J gives 5.
                    foreach (var item in cardsStat.OrderBy(p => p.Key))
                    {
                        if (item.Value == 3)
                        {
                            val = item.Key;
                            break;
                        }
                    }

                    break;
                case 11:
                case 12:
                    // Keeps the highest four-card rank seen. If a play held both 6666 and 9999 the
                    // result would be 9; val starts at 0, so a play with no four-card rank rates
                    // 0.
                    foreach (var item in cardsStat)
                    {
                        if (item.Value == 4)
                        {
                            val = item.Key > val ? item.Key : val;
                        }
                    }

                    break;
                case 14:
                    // Type 14 is always rated as an ace (14), whatever cards were played.
                    val = CARDKEYA;
                    break;
                default:
                    break;
            }

            return val;
        }

        /// <summary>
        /// 将合理顺子的key按连续分组
        /// </summary>
        /// <param name="hlszkeys">合理顺子的key集</param>
        /// <param name="cardsStat">当前玩家手牌每个key的张数</param>
        /// <param name="zhaStateList">每组是否含有炸弹</param>
        /// <returns></returns>
        public static List<List<int>> GetShunziKeyList(List<int> hlszkeys, Dictionary<int, int> cardsStat,
            out List<bool> zhaStateList)
        {
            // Splits hlszkeys into runs of consecutive keys in list order, without sorting, and
            // flags each run that holds a bomb. Example: [3,4,5,7,8] gives [[3,4,5],[7,8]]; if
            // cardsStat[7] is 4, zhaStateList is [false, true]. An empty hlszkeys gives two empty
            // lists, and the output lists always have equal length.
            List<List<int>> retlist = new List<List<int>>();
            zhaStateList = new List<bool>();
            int lastkey = -2;
            List<int> row = new List<int>();
            for (int i = 0; i < hlszkeys.Count; i++)
            {
                int currkey = hlszkeys[i];
                // A new group starts whenever a key is not exactly one above the previous one. The
                // first key never triggers a split, so lastkey's starting value of -2 is never
                // compared.
                if (i != 0 && currkey != lastkey + 1)
                {
                    retlist.Add(row);
                    row = new List<int>();
                }

                if (row != null)
                {
                    row.Add(currkey);
                    lastkey = currkey;
                }

                // The final group is pushed after the last key, since the split above only pushes
                // a group when the next one begins.
                if (i == hlszkeys.Count - 1)
                {
                    retlist.Add(row);
                }
            }

            // A group is flagged when any of its keys holds four or more cards. Every key has to
            // be present in cardsStat, which holds when hlszkeys was built from the same hand.
            for (int i = 0; i < retlist.Count; i++)
            {
                zhaStateList.Add(false);
                foreach (var item in retlist[i])
                {
                    if (cardsStat[item] >= 4)
                    {
                        zhaStateList[i] = true;
                    }
                }
            }

            return retlist;
        }

        /// <summary>
        ///   获取顺子
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="bhlsz"></param>
        /// <param name="hlszkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        public static List<List<int>> GetHeliShunziKeys(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            out List<List<int>> bhlsz, out List<int> hlszkeys, int cardvalue = 0)
        {
            // Enumerates every straight window of five or more consecutive keys up to the ace
            // (14), longest first and then by starting key, taking one card per key. A window is
            // reasonable when at least half its keys, rounded up, are held as a single card.
            // Reasonable windows go to the return value and their keys to hlszkeys; the rest go to
            // bhlsz. Overlapping windows are all listed: keys 3–9 give one window of 7, two of 6
            // and three of 5.
            List<List<int>> currkeys = new List<List<int>>();
            int start = -1;
            int length = -1;
            bhlsz = new List<List<int>>();
            hlszkeys = new List<int>();
            // Lengths run from the number of distinct keys down to 5, the shortest straight
            // searched.
            for (int i = cardKeys.Count; i >= 5; i--)
            {
                // Ends the whole search once a run of length i starting above cardvalue would
                // reach key 15. With the default cardvalue of 0, which every call in this class
                // uses, i would have to reach 16. A hand has at most 15 distinct keys, so this
                // return never fires from these calls.
                if (cardvalue + i - 1 >= CARDKEYE)
                {
                    return currkeys;
                }

                for (int j = 0; j < cardKeys.Count; j++)
                {
                    // Window j..j+i-1 must fit in cardKeys, and its last key must equal the first
                    // plus i-1, which for sorted distinct keys means no gap. It must also end at
                    // the ace or lower, keeping 2 (15) and the jokers out. Example: keys
                    // 3,4,5,6,7,9 with i = 5: j = 0 has cardKeys[4] = 7 = 3 + 4, accepted; j = 1
                    // has cardKeys[5] = 9 but 4 + 4 = 8, rejected.
                    if (cardKeys[j] > cardvalue && j + i - 1 < cardKeys.Count &&
                        cardKeys[j + i - 1] == cardKeys[j] + i - 1 && cardKeys[j] + i - 1 <= CARDKEYA)
                    {
                        // Half the window, rounded up: windows of 5 and 6 keys need 3 single-card
                        // keys, and a window of 7 needs 4.
                        int limitnum = Mathf.CeilToInt(i * 1.0f / 2);
                        int cardnum1 = 0;
                        for (int k = j; k < j + i; k++)
                        {
                            if (cardsDict[cardKeys[k]].Count == 1)
                            {
                                cardnum1++;
                            }
                        }

                        // Example: keys 3–7 with counts 1,1,2,1,3 have three single-card keys
                        // against a limit of 3, so the window is reasonable. Counts 2,2,1,2,1 have
                        // only two and go to bhlsz.
                        if (cardnum1 >= limitnum)
                        {
                            start = cardKeys[j];
                            length = i;
                            List<int> tempsz = new List<int>();
                            for (int k = 0; k < length; k++)
                            {
                                // Each key contributes its first card id. start + k is a valid key
                                // because the window has no gaps.
                                tempsz.Add(cardsDict[start + k][0]);
                                // hlszkeys gathers each key once, in the order windows are found,
                                // so it is not necessarily sorted. GetShunziKeyList groups it in
                                // that order.
                                if (hlszkeys.IndexOf(cardKeys[j] + k) == -1)
                                {
                                    hlszkeys.Add(cardKeys[j] + k);
                                }
                            }

                            currkeys.Add(tempsz);
                        }
                        else
                        {
                            // Windows with too many multi-card keys are kept aside in bhlsz. Their
                            // keys are not added to hlszkeys, so the builders do not treat those
                            // cards as reserved for a straight.
                            start = cardKeys[j];
                            length = i;
                            List<int> tempsz = new List<int>();
                            for (int k = 0; k < length; k++)
                            {
                                tempsz.Add(cardsDict[start + k][0]);
                            }

                            bhlsz.Add(tempsz);
                        }
                    }
                }
            }

            return currkeys;
        }

        /// <summary>
        /// 获取连对
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="ldkeys"></param>
        /// <returns></returns>
        public static List<List<int>> GetLianduis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat, out List<int> ldkeys)
        {
            // Lists every run of three or more consecutive keys below 2 in which each key holds at
            // least two cards, as two card ids per key, and reports every key used by any run in
            // ldkeys. Runs of all lengths and starts are listed: pair-holding keys 5,6,7,8 give
            // 5–8, 5–7 and 6–8.
            ldkeys = new List<int>();
            List<int> noHalfNineCardKeys = new List<int>();
            List<List<int>> currkeys = new List<List<int>>();
            // The filtered key list keeps cardKeys' ascending order, so gaps can be detected by
            // position just as in GetHeliShunziKeys.
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 2)
                {
                    noHalfNineCardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < noHalfNineCardKeys.Count; i++)
            {
                for (int j = noHalfNineCardKeys.Count; j >= 3; j--)
                {
                    // The top key must be below 15, so 2s and jokers never join a run. The index
                    // check keeps i + j - 1 inside the filtered list, and first key plus length
                    // matching the last key means the keys are consecutive.
                    if (noHalfNineCardKeys[i] + j - 1 < CARDKEYE && i + j - 1 < noHalfNineCardKeys.Count &&
                        noHalfNineCardKeys[i + j - 1] == noHalfNineCardKeys[i] + j - 1)
                    {
                        List<int> templd = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            // Only the first two ids of each key are taken, even from a key
                            // holding three or four cards.
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][0]);
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][1]);
                            // ldkeys records each rank once however many runs include it; the
                            // builders use it to treat those ranks as reserved for a run of pairs.
                            if (ldkeys.IndexOf(noHalfNineCardKeys[i] + k) == -1)
                            {
                                ldkeys.Add(noHalfNineCardKeys[i] + k);
                            }
                        }

                        currkeys.Add(templd);
                    }
                }
            }

            return currkeys;
        }

        /// <summary>
        /// 获取2连对
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetLianduisJust2(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat)
        {
            // Same run search as GetLianduis, restricted to keys holding exactly two cards, so no
            // run here breaks a triple or a bomb.
            List<int> noHalfNineCardKeys = new List<int>();
            List<List<int>> currkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 2)
                {
                    noHalfNineCardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < noHalfNineCardKeys.Count; i++)
            {
                for (int j = noHalfNineCardKeys.Count; j >= 3; j--)
                {
                    if (noHalfNineCardKeys[i] + j - 1 < CARDKEYE && i + j - 1 < noHalfNineCardKeys.Count &&
                        noHalfNineCardKeys[i + j - 1] == noHalfNineCardKeys[i] + j - 1)
                    {
                        List<int> templd = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][0]);
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][1]);
                        }

                        currkeys.Add(templd);
                    }
                }
            }

            return currkeys;
        }

        /// <summary>
        /// 获取含3连对
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetLianduisInclude3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat)
        {
            // Runs over keys holding two or three cards, kept only if at least one key holds
            // three. Runs made only of exact pairs are left to GetLianduisJust2, so the two lists
            // never share a run.
            List<int> noHalfNineCardKeys = new List<int>();
            List<List<int>> currkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 2 || cardsStat[cardKeys[i]] == 3)
                {
                    noHalfNineCardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < noHalfNineCardKeys.Count; i++)
            {
                for (int j = noHalfNineCardKeys.Count; j >= 3; j--)
                {
                    if (noHalfNineCardKeys[i] + j - 1 < CARDKEYE && i + j - 1 < noHalfNineCardKeys.Count &&
                        noHalfNineCardKeys[i + j - 1] == noHalfNineCardKeys[i] + j - 1)
                    {
                        List<int> templd = new List<int>();
                        bool have3 = false;
                        for (int k = 0; k < j; k++)
                        {
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][0]);
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][1]);
                            // cardsDict's list length equals cardsStat's count, so this flags a
                            // key that has to be split from a triple to supply its pair.
                            if (cardsDict[noHalfNineCardKeys[i] + k].Count == 3)
                            {
                                have3 = true;
                            }
                        }

                        if (have3)
                        {
                            currkeys.Add(templd);
                        }
                    }
                }
            }

            return currkeys;
        }

        /// <summary>
        /// 获取含4连对
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetLianduisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat)
        {
            // Runs over keys holding two or more cards, kept only if some key holds four, that is,
            // a run that splits a bomb. GetLianduisJust2 and GetLianduisInclude3 exclude four-card
            // keys, so these runs appear in neither of them.
            List<int> noHalfNineCardKeys = new List<int>();
            List<List<int>> currkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 2)
                {
                    noHalfNineCardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < noHalfNineCardKeys.Count; i++)
            {
                for (int j = noHalfNineCardKeys.Count; j >= 3; j--)
                {
                    if (noHalfNineCardKeys[i] + j - 1 < CARDKEYE && i + j - 1 < noHalfNineCardKeys.Count &&
                        noHalfNineCardKeys[i + j - 1] == noHalfNineCardKeys[i] + j - 1)
                    {
                        List<int> templd = new List<int>();
                        bool have4 = false;
                        for (int k = 0; k < j; k++)
                        {
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][0]);
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][1]);
                            if (cardsDict[noHalfNineCardKeys[i] + k].Count == 4)
                            {
                                have4 = true;
                            }
                        }

                        if (have4)
                        {
                            currkeys.Add(templd);
                        }
                    }
                }
            }

            return currkeys;
        }

        /// <summary>
        ///  获取飞机 
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="fjkeys"></param>
        /// <returns></returns>
        public static List<List<int>> GetFeijis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat, out List<int> fjkeys)
        {
            // Run search like GetLianduis for keys holding three or more cards, with two or more
            // keys per run and three card ids per key; fjkeys collects every key used. Example:
            // triples at 8, 9 and 10 give 8–10, 8–9 and 9–10.
            fjkeys = new List<int>();
            List<int> noHalfNineCardKeys = new List<int>();
            List<List<int>> currkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 3)
                {
                    noHalfNineCardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < noHalfNineCardKeys.Count; i++)
            {
                // The minimum here is 2 keys, not 3, so two consecutive triples already count as a
                // run.
                for (int j = noHalfNineCardKeys.Count; j >= 2; j--)
                {
                    if (noHalfNineCardKeys[i] + j - 1 < CARDKEYE && i + j - 1 < noHalfNineCardKeys.Count &&
                        noHalfNineCardKeys[i + j - 1] == noHalfNineCardKeys[i] + j - 1)
                    {
                        List<int> tempff = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            // Takes the first three ids of each key, leaving a four-card key's
                            // last id in the hand.
                            tempff.Add(cardsDict[noHalfNineCardKeys[i] + k][0]);
                            tempff.Add(cardsDict[noHalfNineCardKeys[i] + k][1]);
                            tempff.Add(cardsDict[noHalfNineCardKeys[i] + k][2]);
                            if (fjkeys.IndexOf(noHalfNineCardKeys[i] + k) == -1)
                            {
                                fjkeys.Add(noHalfNineCardKeys[i] + k);
                            }
                        }

                        currkeys.Add(tempff);
                    }
                }
            }

            return currkeys;
        }

        /// <summary>
        /// 获取刚好3飞机
        /// </summary>
        /// <param name="cardKeys"></param>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <returns></returns>
        public static List<List<int>> GetFeijisJust3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat)
        {
            // Runs of keys holding exactly three cards, so none of them breaks a bomb.
            List<int> noHalfNineCardKeys = new List<int>();
            List<List<int>> currkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 3)
                {
                    noHalfNineCardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < noHalfNineCardKeys.Count; i++)
            {
                for (int j = noHalfNineCardKeys.Count; j >= 2; j--)
                {
                    if (noHalfNineCardKeys[i] + j - 1 < CARDKEYE && i + j - 1 < noHalfNineCardKeys.Count &&
                        noHalfNineCardKeys[i + j - 1] == noHalfNineCardKeys[i] + j - 1)
                    {
                        List<int> templd = new List<int>();
                        for (int k = 0; k < j; k++)
                        {
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][0]);
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][1]);
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][2]);
                        }

                        currkeys.Add(templd);
                    }
                }
            }

            return currkeys;
        }

        /// <summary>
        /// 获取带4的飞机
        /// </summary>
        public static List<List<int>> GetFeijisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat)
        {
            // Runs over keys with three or more cards that include a four-card key. With no key
            // above four cards they never overlap GetFeijisJust3's runs, and between them the two
            // lists cover every run GetFeijis finds.
            List<int> noHalfNineCardKeys = new List<int>();
            List<List<int>> currkeys = new List<List<int>>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 3)
                {
                    noHalfNineCardKeys.Add(cardKeys[i]);
                }
            }

            for (int i = 0; i < noHalfNineCardKeys.Count; i++)
            {
                for (int j = noHalfNineCardKeys.Count; j >= 2; j--)
                {
                    if (noHalfNineCardKeys[i] + j - 1 < CARDKEYE && i + j - 1 < noHalfNineCardKeys.Count &&
                        noHalfNineCardKeys[i + j - 1] == noHalfNineCardKeys[i] + j - 1)
                    {
                        List<int> templd = new List<int>();
                        bool have4 = false;
                        for (int k = 0; k < j; k++)
                        {
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][0]);
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][1]);
                            templd.Add(cardsDict[noHalfNineCardKeys[i] + k][2]);
                            if (cardsDict[noHalfNineCardKeys[i] + k].Count == 4)
                            {
                                have4 = true;
                            }
                        }

                        if (have4)
                        {
                            currkeys.Add(templd);
                        }
                    }
                }
            }

            return currkeys;
        }

        /// <summary>
        /// Returns 0 for a key not in the hand, so probes one rank below or above a run never fail
        /// on a missing key.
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
        /// 列表中没有相同内容时才添加
        /// </summary>
        /// <param name="addTo"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<List<int>> AddListToList(List<List<int>> addTo, List<int> list)
        {
            // Appends list unless addTo already holds a list of the same length with the same ids
            // in the same order. addTo is changed in place and also returned. Example: with addTo
            // [[5]], adding [5] leaves it unchanged and adding [7] appends. Builders rely on this
            // to skip a card already offered by an earlier, higher-priority step.
            bool toadd = true;
            foreach (var item in addTo)
            {
                if (item.Count != list.Count)
                {
                    toadd = true;
                    continue;
                }

                // Same length: assume a match until an element differs.
                toadd = false;
                bool isSame = true;
                for (int i = 0; isSame && i < list.Count; i++)
                {
                    if (item[i] != list[i])
                    {
                        toadd = true;
                        break;
                    }
                }

                // A full match stops the scan with toadd false, so the list is skipped.
                if (!toadd)
                {
                    break;
                }
            }

            if (toadd)
            {
                addTo.Add(list);
            }

            return addTo;
        }

        /// <summary>
        /// Appends a card id only if it is absent. The kicker pickers use it so that a rank reached
        /// again in a later stage adds no id twice.
        /// </summary>
        private static void AddIntNumToList(List<int> addTo, int intnum)
        {
            if (addTo.IndexOf(intnum) == -1)
            {
                addTo.Add(intnum);
            }
        }

        #endregion

        //原提示方法
        #region 正常规则 提炼提示

        /// <summary>
        /// 单张的所有提示
        /// </summary>
        /// <returns>The dan tip by sort.</returns>
        /// <param name="cardsDict">Cards dict.</param>
        /// <param name="cardsStat">Cards stat.</param>
        /// <param name="cardkeys">Cardkeys.</param>
        /// <param name="cardvalue">Cardvalue.</param>
        public static List<List<int>> GetDanTipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Offers single cards ranked above cardvalue, ordered by how little they disturb the
            // rest of the hand. The order is: loose singles, a lone joker, a card split from a
            // pair, then cards from straights that hold a bomb, standalone triples, other
            // straights, runs of pairs and runs of triples, and finally every bomb and the joker
            // pair. Each single play uses the key's first id, so a key reached again later is
            // dropped by AddListToList.
            List<List<int>> currKeys = new List<List<int>>();
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhaStateList = new List<bool>();
            // Only the out values are read here. hlszkeys marks ranks inside a reasonable
            // straight, lianduikeys marks ranks in a run of pairs, and feijikeys marks ranks in a
            // run of triples; the returned candidate lists are discarded.
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<List<int>> shunziKeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> lianduikeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduikeys);
            List<int> feijikeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);
            // True only when both jokers are held. The pair is then kept whole and offered at the
            // end rather than split into single cards.
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Step 1: ranks held as one card and not needed by a straight. Jokers are handled
            // separately below.
            foreach (var item in cardkeys)
            {
                if (item > cardvalue && item != CARDKEYXW && item != CARDKEYDW && cardsStat[item] == 1 &&
                    hlszkeys.IndexOf(item) == -1)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    currKeys.Add(play);
                }
            }

            // With only one joker held, it is offered when it beats cardvalue, checking the small
            // joker (52) first. Only one of the two can be present here, so at most one play is
            // added. Example: cardvalue 52 with the big joker held gives [53].
            if (!isNoSeperateDW)
            {
                List<int> play = new List<int>();
                if (CARDKEYXW > cardvalue && cardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    play.Add(CARDKEYXW);
                    currKeys.Add(play);
                }
                else if (CARDKEYDW > cardvalue && cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    play.Add(CARDKEYDW);
                    currKeys.Add(play);
                }
            }

            // Step 3: one card split from a pair that is part of neither a run of pairs nor a
            // straight.
            foreach (var item in cardkeys)
            {
                if (item > cardvalue && cardsStat[item] == 2 && lianduikeys.IndexOf(item) == -1 &&
                    hlszkeys.IndexOf(item) == -1)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    AddListToList(currKeys, play);
                }
            }

            // Step 4: keys inside straight groups that contain a bomb, taking keys with one card,
            // then two, then three (i + 1). The four-card key itself is never split here.
            if (shunziKeyList.Count > 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < shunziKeyList.Count; j++)
                    {
                        foreach (var item in shunziKeyList[j])
                        {
                            if (item > cardvalue && cardsStat[item] == i + 1 && zhaStateList[j])
                            {
                                List<int> play = new List<int>();
                                play.Add(cardsDict[item][0]);
                                AddListToList(currKeys, play);
                            }
                        }
                    }
                }
            }

            // Step 5: a card from a triple that belongs to no run of pairs, run of triples or
            // straight.
            foreach (var item in cardkeys)
            {
                if (item > cardvalue && cardsStat[item] == 3 && lianduikeys.IndexOf(item) == -1 &&
                    feijikeys.IndexOf(item) == -1 && hlszkeys.IndexOf(item) == -1)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    AddListToList(currKeys, play);
                }
            }

            // Steps 6–8 cover straight groups without a bomb: pairs are split first, then triples,
            // then the straight's own single cards, which break the run.
            if (shunziKeyList.Count > 0)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (item > cardvalue && cardsStat[item] == 2 && !zhaStateList[i])
                        {
                            List<int> play = new List<int> { cardsDict[item][0] };
                            AddListToList(currKeys, play);
                        }
                    }
                }
            }

            if (shunziKeyList.Count > 0)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (item > cardvalue && cardsStat[item] == 3 && !zhaStateList[i])
                        {
                            List<int> play = new List<int> { cardsDict[item][0] };
                            AddListToList(currKeys, play);
                        }
                    }
                }
            }

            if (shunziKeyList.Count > 0)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (item > cardvalue && cardsStat[item] == 1 && !zhaStateList[i])
                        {
                            List<int> play = new List<int> { cardsDict[item][0] };
                            AddListToList(currKeys, play);
                        }
                    }
                }
            }

            // Steps 9–10: keys used by runs of pairs, pairs before triples. Keys already offered
            // from a straight produce the same one-id list and are skipped by AddListToList.
            if (lianduikeys.Count > 0)
            {
                foreach (var item in lianduikeys)
                {
                    if (item > cardvalue && cardsStat[item] == 2)
                    {
                        List<int> play = new List<int>();
                        play.Add(cardsDict[item][0]);
                        AddListToList(currKeys, play);
                    }
                }
            }

            if (lianduikeys.Count > 0)
            {
                foreach (var item in lianduikeys)
                {
                    if (item > cardvalue && cardsStat[item] == 3)
                    {
                        List<int> play = new List<int>();
                        play.Add(cardsDict[item][0]);
                        AddListToList(currKeys, play);
                    }
                }
            }

            // Step 11: triples that belong to a run of triples, in ascending order because
            // cardkeys is scanned rather than feijikeys.
            if (feijikeys.Count > 0)
            {
                foreach (var item in cardkeys)
                {
                    if (item > cardvalue && cardsStat[item] == 3 && feijikeys.IndexOf(item) != -1)
                    {
                        List<int> play = new List<int>();
                        play.Add(cardsDict[item][0]);
                        AddListToList(currKeys, play);
                    }
                }
            }

            // Every bomb is offered whatever cardvalue is, as four card ids. Add is used directly
            // because no earlier step produces a four-card play.
            foreach (int item in cardkeys)
            {
                if (cardsStat[item] == 4)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            //将王炸放到最后--解决喷：一手超级长的顺子里包含7，8，玩家要出7，8，也弹出了王炸
            if (isNoSeperateDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            return currKeys;
        }

        /// <summary>
        /// 对子的所有提示
        /// </summary>
        public static List<List<int>> GetDuiTipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {
            // Offers pairs above cardvalue in a fixed priority. First come pairs outside any run,
            // then pairs and split triples inside straight groups holding a bomb, then standalone
            // triples, then triples and pairs in other straight groups. After those come pairs and
            // triples used by runs of pairs, triples in runs of triples, every bomb and the joker
            // pair. Each pair is the key's first two ids, so AddListToList drops a key seen again.
            List<List<int>> currKeys = new List<List<int>>();
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhaStateList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<List<int>> shunziKeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> lianduikeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduikeys);
            List<int> feijikeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);
            // Jokers are one card per key, so they never form a pair; this flag only decides
            // whether the joker pair is added at the end.
            bool isNoSeperatedDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Step 1: exact pairs that belong to no run of pairs and no straight, added directly
            // since nothing precedes them.
            foreach (var item in cardkeys)
            {
                if (item > cardvalue && cardsStat[item] == 2 && lianduikeys.IndexOf(item) == -1 &&
                    hlszkeys.IndexOf(item) == -1)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    currKeys.Add(play);
                }
            }

            // Pairs, and in the next block triples, split from straight groups flagged as holding
            // a bomb.
            if (shunziKeyList.Count > 0)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (item > cardvalue && cardsStat[item] == 2 && zhaStateList[i])
                        {
                            List<int> play = new List<int>();
                            play.Add(cardsDict[item][0]);
                            play.Add(cardsDict[item][1]);
                            AddListToList(currKeys, play);
                        }
                    }
                }
            }

            if (shunziKeyList.Count > 0)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (item > cardvalue && cardsStat[item] == 3 && zhaStateList[i])
                        {
                            List<int> play = new List<int>();
                            play.Add(cardsDict[item][0]);
                            play.Add(cardsDict[item][1]);
                            AddListToList(currKeys, play);
                        }
                    }
                }
            }

            // Standalone triples, cut down to their first two cards.
            foreach (var item in cardkeys)
            {
                if (item > cardvalue && cardsStat[item] == 3 && lianduikeys.IndexOf(item) == -1 &&
                    feijikeys.IndexOf(item) == -1 && hlszkeys.IndexOf(item) == -1)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    AddListToList(currKeys, play);
                }
            }

            // Straight groups without a bomb: triples are split before pairs here, the reverse of
            // the single-card order.
            if (shunziKeyList.Count > 0)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (item > cardvalue && cardsStat[item] == 3 && !zhaStateList[i])
                        {
                            List<int> play = new List<int>();
                            play.Add(cardsDict[item][0]);
                            play.Add(cardsDict[item][1]);
                            AddListToList(currKeys, play);
                        }
                    }
                }
            }

            if (shunziKeyList.Count > 0)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (item > cardvalue && cardsStat[item] == 2 && !zhaStateList[i])
                        {
                            List<int> play = new List<int>();
                            play.Add(cardsDict[item][0]);
                            play.Add(cardsDict[item][1]);
                            AddListToList(currKeys, play);
                        }
                    }
                }
            }

            // Keys used by runs of pairs, exact pairs before triples.
            if (lianduikeys.Count > 0)
            {
                foreach (var item in lianduikeys)
                {
                    if (item > cardvalue && cardsStat[item] == 2)
                    {
                        List<int> play = new List<int>();
                        play.Add(cardsDict[item][0]);
                        play.Add(cardsDict[item][1]);
                        AddListToList(currKeys, play);
                    }
                }
            }

            if (lianduikeys.Count > 0)
            {
                foreach (var item in lianduikeys)
                {
                    if (item > cardvalue && cardsStat[item] == 3)
                    {
                        List<int> play = new List<int>();
                        play.Add(cardsDict[item][0]);
                        play.Add(cardsDict[item][1]);
                        AddListToList(currKeys, play);
                    }
                }
            }

            // Triples from runs of triples, in the order feijikeys was filled rather than by
            // sorted rank.
            if (feijikeys.Count > 0)
            {
                foreach (var item in feijikeys)
                {
                    if (item > cardvalue && cardsStat[item] == 3)
                    {
                        List<int> play = new List<int>();
                        play.Add(cardsDict[item][0]);
                        play.Add(cardsDict[item][1]);
                        AddListToList(currKeys, play);
                    }
                }
            }

            // Every bomb regardless of cardvalue, followed by the joker pair.
            foreach (int item in cardkeys)
            {
                if (cardsStat[item] == 4)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            //将王炸放到最后--解决喷：一手超级长的顺子里包含7，8，玩家要出7，8，也弹出了王炸
            if (isNoSeperatedDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            return currKeys;
        }


        /// <summary>
        /// 三张提示算法，能带炸弹带
        /// </summary>
        /// <returns>The sanzhang tip by sort.</returns>
        /// <param name="cardsDict">Cards dict.</param>
        /// <param name="cardsStat">Cards stat.</param>
        /// <param name="cardkeys">Cardkeys.</param>
        /// <param name="cardvalue">Cardvalue.</param>
        public static List<List<int>> GetSanzhangTipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {
            // Offers triples above cardvalue, then every bomb and the joker pair. Last come three
            // cards split from a bomb above cardvalue.
            List<List<int>> currKeys = new List<List<int>>();
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<int> lianduikeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduikeys);
            List<int> feijikeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);

            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;

            // Only keys with exactly three cards; four-card keys are handled at the end.
            foreach (var item in cardkeys)
            {
                if (item > cardvalue && cardsStat[item] == 3)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    currKeys.Add(play);
                }
            }

            foreach (int item in cardkeys)
            {
                if (cardsStat[item] == 4)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            if (isNoSeperateDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            // A bomb split into a triple comes after the intact bombs. AddListToList never drops
            // it, since its three ids match neither a four-id bomb nor another rank's triple.
            foreach (var item in cardkeys)
            {
                if (cardsStat[item] == 4 && item > cardvalue)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    AddListToList(currKeys, play);
                }
            }

            return currKeys;
        }

        /// <summary>
        /// 三带一（从三张上拆），不考虑带牌数量不足情况
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="_exceptCard">e.g.  333,345,567,TJJQK,被除的牌null</param>
        /// <returns></returns>
        public static List<int> choiceDanzhangForSandai(Dictionary<int, List<int>> _cardsDict,
            Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            // Picks one kicker card for a triple of rank _exceptCard. It removes the triple and
            // takes the cheapest card left, in the same order as GetDanTipBySort but without any
            // rank comparison. Returns at most one id, or an empty list when _exceptCard holds
            // fewer than three cards or nothing fits.
            List<int> ret = new List<int>();
            // cardsDict, cardsStat and cardkeys below are the values GameUtils.Clone returns;
            // every removal in this method acts on them, not on the underscore parameters.
            var cardsDict = GameUtils.Clone(_cardsDict);
            var cardsStat = GameUtils.Clone(_cardsStat);
            var cardkeys = GameUtils.Clone(_cardkeys);
            // A rank with fewer than three cards cannot form the triple, so no kicker is chosen.
            if (cardsStat[_exceptCard] < 3)
            {
                return ret;
            }

            // Takes the triple out of the hand. A three-card rank disappears entirely; a four-card
            // rank loses its first three ids and keeps one, which then counts as a single.
            // Example: key 9 with ids [8,21,34,47] keeps [47] with count 1.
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

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhaStateList = new List<bool>();
            // The straight, pair-run and triple-run sets are rebuilt on the reduced hand, so a
            // rank that only formed a run together with the triple is no longer protected.
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<List<int>> shunziKeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> lianduikeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduikeys);
            List<int> feijikeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // First preference is a non-joker single outside any straight; the first match in
            // ascending order is returned at once. The _exceptCard check keeps the card left over
            // from a four-card rank from being chosen.
            foreach (var item in cardkeys)
            {
                if (item != _exceptCard && item != CARDKEYXW && item != CARDKEYDW && cardsStat[item] == 1 &&
                    hlszkeys.IndexOf(item) == -1)
                {
                    ret.Add((cardsDict[item][0]));
                    return ret;
                }
            }

            // A lone joker comes next. When both jokers are held neither is used, keeping the
            // joker pair intact.
            if (!isNoSeperateDW)
            {
                if (cardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    ret.Add((CARDKEYXW));
                    return ret;
                }
                else if (cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    ret.Add((CARDKEYDW));
                    return ret;
                }
            }

            // Then one card of a pair that belongs to no run of pairs and no straight.
            foreach (var item in cardkeys)
            {
                if (item != _exceptCard && cardsStat[item] == 2 && lianduikeys.IndexOf(item) == -1 &&
                    hlszkeys.IndexOf(item) == -1)
                {
                    ret.Add((cardsDict[item][0]));
                    return ret;
                }
            }

            // Then keys with one, two or three cards inside straight groups that hold a bomb.
            if (shunziKeyList.Count > 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < shunziKeyList.Count; j++)
                    {
                        foreach (var item in shunziKeyList[j])
                        {
                            if (item != _exceptCard && cardsStat[item] == i + 1 && zhaStateList[j])
                            {
                                ret.Add((cardsDict[item][0]));
                                return ret;
                            }
                        }
                    }
                }
            }

            // Then one card of a standalone triple.
            foreach (var item in cardkeys)
            {
                if (item != _exceptCard && cardsStat[item] == 3 && lianduikeys.IndexOf(item) == -1 &&
                    feijikeys.IndexOf(item) == -1 && hlszkeys.IndexOf(item) == -1)
                {
                    ret.Add((cardsDict[item][0]));
                    return ret;
                }
            }

            // Then straight groups without a bomb: pairs here, triples and single cards in the
            // next two blocks.
            if (shunziKeyList.Count > 0)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (item != _exceptCard && cardsStat[item] == 2 && !zhaStateList[i])
                        {
                            ret.Add((cardsDict[item][0]));
                            return ret;
                        }
                    }
                }
            }

            if (shunziKeyList.Count > 0)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (item != _exceptCard && cardsStat[item] == 3 && !zhaStateList[i])
                        {
                            ret.Add((cardsDict[item][0]));
                            return ret;
                        }
                    }
                }
            }

            if (shunziKeyList.Count > 0)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (item != _exceptCard && cardsStat[item] == 1 && !zhaStateList[i])
                        {
                            ret.Add((cardsDict[item][0]));
                            return ret;
                        }
                    }
                }
            }

            // Then ranks used by runs of pairs, pairs before triples.
            if (lianduikeys.Count > 0)
            {
                foreach (var item in lianduikeys)
                {
                    if (item != _exceptCard && cardsStat[item] == 2)
                    {
                        ret.Add((cardsDict[item][0]));
                        return ret;
                    }
                }
            }

            if (lianduikeys.Count > 0)
            {
                foreach (var item in lianduikeys)
                {
                    if (item != _exceptCard && cardsStat[item] == 3)
                    {
                        ret.Add((cardsDict[item][0]));
                        return ret;
                    }
                }
            }

            // Last, a triple that is part of a run of triples.
            if (feijikeys.Count > 0)
            {
                foreach (var item in cardkeys)
                {
                    if (item != _exceptCard && cardsStat[item] == 3 && feijikeys.IndexOf(item) != -1)
                    {
                        ret.Add((cardsDict[item][0]));
                        return ret;
                    }
                }
            }

            // Empty when the reduced hand has nothing in these categories. For example, only a
            // bomb or only the joker pair may be left, since both are kept whole.
            return ret;
        }

        /// <summary>
        /// 从三张上拆单（带炸弹）
        /// </summary>
        /// <returns>The san dai1 tip by sort.</returns>
        /// <param name="cardsDict">Cards dict.</param>
        /// <param name="cardsStat">Cards stat.</param>
        /// <param name="cardkeys">Cardkeys.</param>
        /// <param name="cardvalue">Cardvalue.</param>
        public static List<List<int>> GetSanDai1TipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {
            // Offers triple-with-one plays. Each triple above cardvalue gets the kicker from
            // choiceDanzhangForSandai, followed by every bomb and the joker pair. When no ordinary
            // kicker was found, triples are matched with one card of a bomb or with the small
            // joker. Last, three cards of a bomb above cardvalue get a kicker.
            List<List<int>> currKeys = new List<List<int>>();
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;

            foreach (var item in cardkeys)
            {
                if (item > cardvalue && cardsStat[item] == 3)
                {
                    var temp = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, item);
                    foreach (var remain in temp)
                    {
                        // Skips a kicker of the triple's own rank, so a play is never four cards
                        // of one rank.
                        if (item != GetCardKey(remain))
                        {
                            List<int> play = new List<int>();
                            play.Add(cardsDict[item][0]);
                            play.Add(cardsDict[item][1]);
                            play.Add(cardsDict[item][2]);
                            play.Add(remain);
                            currKeys.Add(play);
                        }
                    }
                }
            }

            // True when no triple got an ordinary kicker, including when no triple beats
            // cardvalue. Only then does the fallback below take a kicker from a bomb or the
            // jokers.
            var canDai1FromSandai = currKeys.Count == 0;

            foreach (var item in cardkeys)
            {
                if (cardsStat[item] == 4)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            if (isNoSeperateDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            //如果是三带一但是又没有对子五连对什么的，那么带一张的就带炸弹吧

            if (canDai1FromSandai)
            {
                // Stays true until some triple is matched with a bomb card; the small joker is
                // used only when no bomb supplied a kicker. Example: hand 3,3,3,5,5,5,5 gets no
                // ordinary kicker for 333 because only the bomb is left, so 3,3,3 plus the first 5
                // is offered.
                bool couldDai4 = true;
                foreach (var item in cardkeys)
                {
                    if (item > cardvalue && cardsStat[item] == 3)
                    {
                        foreach (var boomkey in cardkeys)
                        {
                            // One play per other bomb rank, using that bomb's first card.
                            if (item != boomkey && cardsStat[boomkey] == 4)
                            {
                                List<int> play = new List<int>();
                                play.Add(cardsDict[item][0]);
                                play.Add(cardsDict[item][1]);
                                play.Add(cardsDict[item][2]);
                                play.Add(cardsDict[boomkey][0]);
                                currKeys.Add(play);
                                couldDai4 = false;
                            }
                        }
                    }
                }

                // With no bomb to draw from but both jokers held, each triple above cardvalue
                // takes the small joker (52) as kicker.
                if (couldDai4 && isNoSeperateDW)
                {
                    foreach (var item in cardkeys)
                    {
                        if (item > cardvalue && cardsStat[item] == 3)
                        {
                            List<int> play = new List<int>();
                            play.Add(cardsDict[item][0]);
                            play.Add(cardsDict[item][1]);
                            play.Add(cardsDict[item][2]);
                            play.Add(CARDKEYXW);
                            currKeys.Add(play);
                        }
                    }
                }
            }
            // Three cards of a bomb serve as the triple. The fourth card stays in the hand, its
            // rank is excluded by choiceDanzhangForSandai, and the kicker comes from another rank.
            // Example: 3,3,3,5,5,5,5 yields 5,5,5 plus a 3.
            foreach (var item in cardkeys)
            {
                if (cardsStat[item] == 4 && item > cardvalue)
                {
                    var temp = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, item);
                    foreach (var remain in temp)
                    {
                        if (item != GetCardKey(remain))
                        {
                            List<int> play = new List<int>();
                            play.Add(cardsDict[item][0]);
                            play.Add(cardsDict[item][1]);
                            play.Add(cardsDict[item][2]);
                            play.Add(remain);
                            currKeys.Add(play);
                        }
                    }
                }
            }

            return currKeys;
        }

        /// <summary>
        /// 为三带二(isSandai=true)或四带二对(isSandai=false)选择对子
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="_exceptCard"></param>
        /// <param name="isSandai"></param>
        /// <returns></returns>
        public static List<int> choiceDuiForSidaiOrSidai(Dictionary<int, List<int>> _cardsDict,
            Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard, bool isSandai)
        {
            // Picks two cards for a triple with a pair (isSandai true, removing three cards of
            // _exceptCard) or four cards for four with two pairs (false, removing four). Cards are
            // taken as whole pairs in this order: pairs outside runs, then pairs and triples in
            // bomb-holding straight groups, standalone triples, triples and pairs in other
            // straight groups, pairs and triples from runs of pairs, and triples from runs of
            // triples. The result may be shorter than asked.
            int exceptNum = isSandai ? 3 : 4;
            int choiceNum = isSandai ? 2 : 4;
            List<int> ret = new List<int>();
            var cardsDict = GameUtils.Clone(_cardsDict);
            var cardsStat = GameUtils.Clone(_cardsStat);
            var cardkeys = GameUtils.Clone(_cardkeys);
            // Too few cards for the main group means no kickers; callers check the returned count.
            if (cardsStat[_exceptCard] < exceptNum)
            {
                return ret;
            }

            // Same removal as choiceDanzhangForSandai, with exceptNum cards. For a four-card rank
            // with isSandai true one card is left, and with count 1 it is never taken as part of a
            // pair.
            cardsStat[_exceptCard] -= exceptNum;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                cardsDict[_exceptCard].RemoveRange(0, exceptNum);
            }

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhaStateList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<List<int>> shunziKeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> lianduikeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduikeys);
            List<int> feijikeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);
            // Every stage checks for a full result before each candidate. Each hit adds a rank's
            // two ids, so ret.Count stays even and stops exactly at choiceNum, giving pairs at
            // positions 0–1 and 2–3.
            foreach (var item in cardkeys)
            {
                if (ret.Count == choiceNum)
                {
                    break;
                }

                if (cardsStat[item] == 2 && lianduikeys.IndexOf(item) == -1 && hlszkeys.IndexOf(item) == -1)
                {
                    // AddIntNumToList makes a rank reached again in a later stage add nothing,
                    // since both its ids are already present.
                    AddIntNumToList(ret, cardsDict[item][0]);
                    AddIntNumToList(ret, cardsDict[item][1]);
                }
            }

            // Stage 2: exact pairs, then in the next block triples, inside straight groups flagged
            // as holding a bomb.
            if (ret.Count < choiceNum)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (ret.Count == choiceNum)
                        {
                            break;
                        }

                        if (cardsStat[item] == 2 && zhaStateList[i])
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);
                        }
                    }
                }
            }

            if (ret.Count < choiceNum)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (ret.Count == choiceNum)
                        {
                            break;
                        }

                        if (cardsStat[item] == 3 && zhaStateList[i])
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);
                        }
                    }
                }
            }

            // Standalone triples give up two of their three cards.
            if (ret.Count < choiceNum)
            {
                foreach (var item in cardkeys)
                {
                    if (ret.Count == choiceNum)
                    {
                        break;
                    }

                    if (cardsStat[item] == 3 && lianduikeys.IndexOf(item) == -1 && feijikeys.IndexOf(item) == -1 &&
                        hlszkeys.IndexOf(item) == -1)
                    {
                        AddIntNumToList(ret, cardsDict[item][0]);
                        AddIntNumToList(ret, cardsDict[item][1]);
                    }
                }
            }

            // Straight groups without a bomb: triples here, pairs in the next block.
            if (ret.Count < choiceNum)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (ret.Count == choiceNum)
                        {
                            break;
                        }

                        if (cardsStat[item] == 3 && !zhaStateList[i])
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);
                        }
                    }
                }
            }

            if (ret.Count < choiceNum)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (ret.Count == choiceNum)
                        {
                            break;
                        }

                        if (cardsStat[item] == 2 && !zhaStateList[i])
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);
                        }
                    }
                }
            }

            // Ranks used by runs of pairs, exact pairs before triples.
            if (ret.Count < choiceNum)
            {
                foreach (var item in lianduikeys)
                {
                    if (ret.Count == choiceNum)
                    {
                        break;
                    }

                    if (cardsStat[item] == 2)
                    {
                        AddIntNumToList(ret, cardsDict[item][0]);
                        AddIntNumToList(ret, cardsDict[item][1]);
                    }
                }
            }

            if (ret.Count < choiceNum)
            {
                foreach (var item in lianduikeys)
                {
                    if (ret.Count == choiceNum)
                    {
                        break;
                    }

                    if (cardsStat[item] == 3)
                    {
                        AddIntNumToList(ret, cardsDict[item][0]);
                        AddIntNumToList(ret, cardsDict[item][1]);
                    }
                }
            }

            // Last, triples from runs of triples, in feijikeys order.
            if (ret.Count < choiceNum && feijikeys.Count > 0)
            {
                foreach (var item in feijikeys)
                {
                    if (ret.Count == choiceNum)
                    {
                        break;
                    }

                    if (cardsStat[item] == 3)
                    {
                        AddIntNumToList(ret, cardsDict[item][0]);
                        AddIntNumToList(ret, cardsDict[item][1]);
                    }
                }
            }

            // May hold fewer than choiceNum ids, even none, when the reduced hand lacks enough
            // pairs. GetSanDai2TipBySort needs 2 and GetSiDai2duiTipBySort needs 4.
            return ret;
        }

        /// <summary>
        /// 获取三带二的提示 不考虑带牌数量不足情况
        /// </summary>
        /// <returns>The san dai2 tip by sort.</returns>
        /// <param name="cardsDict">Cards dict.</param>
        /// <param name="cardsStat">Cards stat.</param>
        /// <param name="cardkeys">Cardkeys.</param>
        /// <param name="cardvalue">Cardvalue.</param>
        public static List<List<int>> GetSanDai2TipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {
            // Offers triple-with-pair plays. Each triple above cardvalue gets the pair from
            // choiceDuiForSidaiOrSidai, followed by every bomb and the joker pair. When no triple
            // got an ordinary pair, two cards of a bomb serve as the pair. Last, three cards of a
            // bomb above cardvalue get a pair.
            List<List<int>> currKeys = new List<List<int>>();
            List<int> showCards = new List<int>();
            bool isNoSeperatedDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;

            foreach (var item in cardkeys)
            {
                if (item > cardvalue && cardsStat[item] == 3)
                {
                    showCards = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, item, true);
                    // Needs a full pair whose rank differs from the triple's. showCards[0] and [1]
                    // come from one rank because the first hit fills the pair.
                    if (showCards.Count >= 2 && item != GetCardKey(showCards[0]))
                    {
                        List<int> play = new List<int>();
                        play.Add(cardsDict[item][0]);
                        play.Add(cardsDict[item][1]);
                        play.Add(cardsDict[item][2]);
                        play.Add(showCards[0]);
                        play.Add(showCards[1]);
                        currKeys.Add(play);
                    }
                }
            }

            // True when no triple got an ordinary pair, including when no triple beats cardvalue;
            // only then is a bomb split for the pair below.
            var canDai2FromSandai = currKeys.Count == 0;

            foreach (int item in cardkeys)
            {
                if (cardsStat[item] == 4)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            if (isNoSeperatedDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            //如果不能3带2，就从炸弹上拆一对来带
            if (canDai2FromSandai)
            {
                // Fallback: each triple above cardvalue takes the first two cards of every other
                // bomb rank, one play per bomb. Jokers cannot serve as a pair here.
                foreach (var item in cardkeys)
                {
                    if (item > cardvalue && cardsStat[item] == 3)
                    {
                        foreach (var item2 in cardkeys)
                        {
                            if (item != item2 && cardsStat[item2] == 4)
                            {
                                List<int> play = new List<int>();
                                play.Add(cardsDict[item][0]);
                                play.Add(cardsDict[item][1]);
                                play.Add(cardsDict[item][2]);
                                play.Add(cardsDict[item2][0]);
                                play.Add(cardsDict[item2][1]);
                                currKeys.Add(play);
                            }
                        }
                    }
                }
            }

            // A bomb above cardvalue is split into a triple plus a pair from another rank. Its
            // fourth card is left with count 1 and is never picked as part of the pair.
            foreach (var item in cardkeys)
            {
                if (cardsStat[item] == 4 && item > cardvalue)
                {
                    showCards = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, item, true);
                    if (showCards.Count >= 2 && item != GetCardKey(showCards[0]))
                    {
                        List<int> play = new List<int>();
                        play.Add(cardsDict[item][0]);
                        play.Add(cardsDict[item][1]);
                        play.Add(cardsDict[item][2]);
                        play.Add(showCards[0]);
                        play.Add(showCards[1]);
                        currKeys.Add(play);
                    }
                }
            }

            return currKeys;
        }

        /// <summary>
        /// 四带二：选择两张带出的单牌
        /// </summary>
        /// <returns>The dan zhang for sidai.</returns>
        /// <param name="_cardsDict">Cards dict.</param>
        /// <param name="_cardsStat">Cards stat.</param>
        /// <param name="_cardkeys">Cardkeys.</param>
        /// <param name="_exceptCard">Except card.</param>
        public static List<int> choiceDanzhangForSidai(Dictionary<int, List<int>> _cardsDict,
            Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            // Picks two kicker cards for the four cards of rank _exceptCard, after removing all
            // four. Loose single cards, plus a lone joker, are collected in temp first. With two
            // of them the result is those two; with one, the second card comes from the cheapest
            // split in the usual order; with none, both come from the cheapest source, possibly
            // both cards of one rank. The result can have fewer than two ids.
            List<int> ret = new List<int>();
            List<int> temp = new List<int>();
            var cardsDict = GameUtils.Clone(_cardsDict);
            var cardsStat = GameUtils.Clone(_cardsStat);
            var cardkeys = GameUtils.Clone(_cardkeys);
            // A rank with fewer than four cards cannot be the four, so nothing is chosen.
            if (cardsStat[_exceptCard] < 4)
            {
                return ret;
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

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhaStateList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<List<int>> shunziKeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> lianduikeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduikeys);
            List<int> feijikeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Loose non-joker singles outside straights, lowest rank first; collection stops once
            // two are held.
            foreach (var item in cardkeys)
            {
                if (item != _exceptCard && item != CARDKEYXW && item != CARDKEYDW && cardsStat[item] == 1 &&
                    hlszkeys.IndexOf(item) == -1)
                {
                    // Checked before adding, so temp never exceeds two.
                    if (temp.Count == 2)
                    {
                        break;
                    }

                    AddIntNumToList(temp, cardsDict[item][0]);
                }
            }

            // A lone joker is added only if fewer than two singles were found; with both jokers
            // held neither is used.
            if (!isNoSeperateDW && temp.Count < 2)
            {
                if (cardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    temp.Add((CARDKEYXW));
                }
                else if (cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    temp.Add((CARDKEYDW));
                }
            }

            // No loose single was found, so both kickers are chosen in this branch.
            if (temp.Count == 0)
            {
                if (ret.Count == 0)
                {
                    // First choice: both cards of a pair outside any run, used as the two singles.
                    foreach (var item in cardkeys)
                    {
                        if (item != _exceptCard && cardsStat[item] == 2 && lianduikeys.IndexOf(item) == -1 &&
                            hlszkeys.IndexOf(item) == -1)
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);

                            break;
                        }
                    }
                }

                if (ret.Count == 0)
                {
                    // Next, within straight groups holding a bomb, single-card keys are taken
                    // first, up to two of them.
                    for (int i = 0; i < shunziKeyList.Count; i++)
                    {
                        foreach (var item in shunziKeyList[i])
                        {
                            if (item != _exceptCard && ret.Count < 2 && cardsStat[item] == 1 && zhaStateList[i])
                            {
                                AddIntNumToList(ret, cardsDict[item][0]);
                            }
                        }
                    }

                    // Then keys with two (q = 0) or three (q = 1) cards in those groups. With
                    // nothing chosen yet, two cards of that key are taken; with one chosen, one
                    // card completes the kickers. The break only leaves the current group, and the
                    // ret.Count < 2 check stops the rest.
                    for (int q = 0; q < 2; q++)
                    {
                        if (ret.Count < 2)
                        {
                            for (int i = 0; i < shunziKeyList.Count; i++)
                            {
                                foreach (var item in shunziKeyList[i])
                                {
                                    if (item != _exceptCard && ret.Count < 2 && cardsStat[item] == q + 2 &&
                                        zhaStateList[i])
                                    {
                                        if (ret.Count == 0)
                                        {
                                            AddIntNumToList(ret, cardsDict[item][0]);
                                            AddIntNumToList(ret, cardsDict[item][1]);

                                            break;
                                        }
                                        else if (ret.Count == 1)
                                        {
                                            AddIntNumToList(ret, cardsDict[item][0]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Then two cards of a standalone triple.
                if (ret.Count == 0)
                {
                    foreach (var item in cardkeys)
                    {
                        if (item != _exceptCard && cardsStat[item] == 3 && lianduikeys.IndexOf(item) == -1 &&
                            feijikeys.IndexOf(item) == -1 && hlszkeys.IndexOf(item) == -1)
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);

                            break;
                        }
                    }
                }

                // Then straight groups without a bomb, keys with two then three cards, by the same
                // rule as above.
                if (ret.Count == 0)
                {
                    for (int q = 0; q < 2; q++)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (item != _exceptCard && ret.Count < 2 && cardsStat[item] == q + 2 &&
                                    !zhaStateList[i])
                                {
                                    if (ret.Count == 0)
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        AddIntNumToList(ret, cardsDict[item][1]);

                                        break;
                                    }
                                    else if (ret.Count == 1)
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Then single-card keys of straight groups without a bomb, at most one per
                    // group because of the break.
                    for (int i = 0; i < shunziKeyList.Count; i++)
                    {
                        foreach (var item in shunziKeyList[i])
                        {
                            if (item != _exceptCard && ret.Count < 2 && cardsStat[item] == 1 && !zhaStateList[i])
                            {
                                AddIntNumToList(ret, cardsDict[item][0]);
                                break;
                            }
                        }
                    }
                }

                // Then ranks used by runs of pairs, exact pairs before triples, then triples from
                // runs of triples, each giving two cards.
                if (ret.Count == 0)
                {
                    foreach (var item in lianduikeys)
                    {
                        if (item != _exceptCard && cardsStat[item] == 2)
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);

                            break;
                        }
                    }
                }

                if (ret.Count == 0)
                {
                    foreach (var item in lianduikeys)
                    {
                        if (item != _exceptCard && cardsStat[item] == 3)
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);
                            break;
                        }
                    }
                }

                if (ret.Count == 0)
                {
                    foreach (var item in feijikeys)
                    {
                        if (item != _exceptCard && cardsStat[item] == 3)
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);
                            break;
                        }
                    }
                }
            }
            else if (temp.Count == 1)
            {
                // One loose single is used; the blocks below only need one more card.
                ret.Add((temp[0]));
                if (ret.Count == 1)
                {
                    // The second card is preferably one card of a pair outside any run; the other
                    // card stays in hand.
                    foreach (var item in cardkeys)
                    {
                        if (item != _exceptCard && cardsStat[item] == 2 && lianduikeys.IndexOf(item) == -1 &&
                            hlszkeys.IndexOf(item) == -1)
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            break;
                        }
                    }
                }

                // Then single-card keys, then two- and three-card keys, inside straight groups
                // holding a bomb.
                if (ret.Count == 1)
                {
                    for (int i = 0; i < shunziKeyList.Count; i++)
                    {
                        foreach (var item in shunziKeyList[i])
                        {
                            if (item != _exceptCard && ret.Count < 2 && cardsStat[item] == 1 && zhaStateList[i])
                            {
                                AddIntNumToList(ret, cardsDict[item][0]);
                                break;
                            }
                        }
                    }

                    for (int q = 0; q < 2; q++)
                    {
                        if (ret.Count == 1)
                        {
                            for (int i = 0; i < shunziKeyList.Count; i++)
                            {
                                foreach (var item in shunziKeyList[i])
                                {
                                    if (item != _exceptCard && ret.Count < 2 && cardsStat[item] == q + 2 &&
                                        zhaStateList[i])
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Then one card of a standalone triple.
                if (ret.Count == 1)
                {
                    foreach (var item in cardkeys)
                    {
                        if (item != _exceptCard && cardsStat[item] == 3 && lianduikeys.IndexOf(item) == -1 &&
                            feijikeys.IndexOf(item) == -1 && hlszkeys.IndexOf(item) == -1)
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            break;
                        }
                    }
                }

                // Then two- and three-card keys of straight groups without a bomb; the inner
                // ret.Count check stops after one card.
                for (int q = 0; q < 2; q++)
                {
                    if (ret.Count == 1)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (item != _exceptCard && ret.Count < 2 && cardsStat[item] == q + 2 &&
                                    !zhaStateList[i])
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    break;
                                }
                            }
                        }
                    }
                }

                // Then single-card keys of straight groups without a bomb.
                if (ret.Count == 1)
                {
                    for (int i = 0; i < shunziKeyList.Count; i++)
                    {
                        foreach (var item in shunziKeyList[i])
                        {
                            if (item != _exceptCard && ret.Count < 2 && cardsStat[item] == 1 && !zhaStateList[i])
                            {
                                AddIntNumToList(ret, cardsDict[item][0]);
                                break;
                            }
                        }
                    }
                }

                // Then ranks used by runs of pairs, exact pairs before triples.
                if (ret.Count == 1)
                {
                    foreach (var item in lianduikeys)
                    {
                        if (item != _exceptCard && cardsStat[item] == 2)
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            break;
                        }
                    }

                    if (ret.Count == 1)
                    {
                        foreach (var item in lianduikeys)
                        {
                            if (item != _exceptCard && cardsStat[item] == 3)
                            {
                                AddIntNumToList(ret, cardsDict[item][0]);
                                break;
                            }
                        }
                    }
                }

                // Last, a triple that is part of a run of triples, in ascending order.
                if (ret.Count == 1)
                {
                    foreach (var item in cardkeys)
                    {
                        if (item != _exceptCard && cardsStat[item] == 3 && feijikeys.IndexOf(item) != -1)
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            break;
                        }
                    }
                }
            }
            else
            {
                // Two loose singles were found and are used as they are.
                ret.Add((temp[0]));
                ret.Add((temp[1]));
            }

            return ret;
        }

        /// <summary>
        /// 四带二单牌提示
        /// </summary>
        /// <returns>The si dai2danTip by sort.</returns>
        /// <param name="cardsDict">Cards dict.</param>
        /// <param name="cardsStat">Cards stat.</param>
        /// <param name="cardkeys">Cardkeys.</param>
        /// <param name="cardvalue">Cardvalue.</param>
        public static List<List<int>> GetSiDai2danTipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Offers four-with-two-singles plays: each bomb above cardvalue with two kickers from
            // choiceDanzhangForSidai, then every bomb and the joker pair.
            List<List<int>> currKeys = new List<List<int>>();
            List<int> showCards = new List<int>();
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            foreach (var item in cardkeys)
            {
                if (cardsStat[item] == 4 && item > cardvalue)
                {
                    showCards = choiceDanzhangForSidai(cardsDict, cardsStat, cardkeys, item);
                    // Both kickers must be present and of another rank than the four. Joker ids
                    // keep their own value under GetCardKey, so a joker kicker never matches the
                    // bomb rank.
                    if (showCards.Count >= 2 && item != GetCardKey(showCards[0]) && item != GetCardKey(showCards[1]))
                    {
                        List<int> play = new List<int>();
                        play.Add(cardsDict[item][0]);
                        play.Add(cardsDict[item][1]);
                        play.Add(cardsDict[item][2]);
                        play.Add(cardsDict[item][3]);
                        play.Add(showCards[0]);
                        play.Add(showCards[1]);
                        currKeys.Add(play);
                    }
                }
            }
            // Plain bombs follow the four-with-two plays, so a bomb above cardvalue appears both
            // with kickers and alone.
            foreach (int item in cardkeys)
            {
                if (cardsStat[item] == 4)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            if (isNoSeperateDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            return currKeys;
        }

        /// <summary>
        /// 四带二对
        /// </summary>
        /// <returns>The si dai2dui tip by sort.</returns>
        /// <param name="cardsDict">Cards dict.</param>
        /// <param name="cardsStat">Cards stat.</param>
        /// <param name="cardkeys">Cardkeys.</param>
        /// <param name="cardvalue">Cardvalue.</param>
        public static List<List<int>> GetSiDai2duiTipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {
            // Same shape as the four-with-two-singles tips, with two pairs chosen by
            // choiceDuiForSidaiOrSidai in place of two singles.
            List<List<int>> currKeys = new List<List<int>>();
            List<int> showCards = new List<int>();
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            foreach (var item in cardkeys)
            {
                if (cardsStat[item] == 4 && item > cardvalue)
                {
                    showCards = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, item, false);
                    // Positions 0 and 2 start the two pairs, since choiceDuiForSidaiOrSidai adds
                    // ids two at a time per rank; checking them covers both pair ranks.
                    if (showCards.Count >= 4 && item != GetCardKey(showCards[0]) && item != GetCardKey(showCards[2]))
                    {
                        List<int> play = new List<int>();
                        play.Add(cardsDict[item][0]);
                        play.Add(cardsDict[item][1]);
                        play.Add(cardsDict[item][2]);
                        play.Add(cardsDict[item][3]);
                        play.Add(showCards[0]);
                        play.Add(showCards[1]);
                        play.Add(showCards[2]);
                        play.Add(showCards[3]);
                        currKeys.Add(play);
                    }
                }
            }
            foreach (int item in cardkeys)
            {
                if (cardsStat[item] == 4)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            if (isNoSeperateDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            return currKeys;
        }

        /// <summary>
        /// 炸弹TIP
        /// </summary>
        /// <returns>The bomb tip by sort.</returns>
        /// <param name="cardsDict">Cards dict.</param>
        /// <param name="cardsStat">Cards stat.</param>
        /// <param name="cardkeys">Cardkeys.</param>
        /// <param name="cardvalue">Cardvalue.</param>
        public static List<List<int>> GetNormalBombTipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {
            // Offers bombs that outrank cardvalue, the previous bomb's rank, and then the joker
            // pair, which is offered whatever bomb was played.
            List<List<int>> currKeys = new List<List<int>>();
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<int> lianduikeys, feijikeys;
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduikeys);
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Unlike the other builders, bombs here must beat cardvalue; equal or lower bombs are
            // left out.
            foreach (var item in cardkeys)
            {
                if (cardsStat[item] == 4 && item > cardvalue)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            if (isNoSeperateDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            return currKeys;
        }

        /// <summary>
        /// 单顺提示
        /// </summary>
        /// <returns>The dan shun tip by sort.</returns>
        /// <param name="cardsDict">Cards dict.</param>
        /// <param name="cardsStat">Cards stat.</param>
        /// <param name="cardkeys">Cardkeys.</param>
        /// <param name="cardvalue">Cardvalue.</param>
        /// <param name="outcardcount">Outcardcount.</param>
        public static List<List<int>> GetDanShunTipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Offers straights of exactly outcardcount cards whose lowest card outranks cardvalue.
            // Reasonable straights come first, then every bomb and the joker pair. Only after
            // those come straights that would break up pairs or triples (bhlsz).
            List<List<int>> currKeys = new List<List<int>>();
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            // The return value here is the list of reasonable windows. Each window's first id
            // belongs to its lowest key, since windows are built upward from their start.
            List<List<int>> shunziList = GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<int> lianduikeys, feijikeys;
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduikeys);
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            for (int i = 0; i < shunziList.Count; i++)
            {
                // Example: a previous 5-6-7-8-9 gives cardvalue 5 and outcardcount 5. A held
                // 6-7-8-9-10 window qualifies; a 4-8 window or a six-card window does not.
                if (shunziList[i].Count == outcardcount && GetCardKey(shunziList[i][0]) > cardvalue)
                {
                    currKeys.Add(shunziList[i]);
                }
            }

            foreach (int item in cardkeys)
            {
                if (cardsStat[item] == 4)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            if (isNoSeperateDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            // Windows with fewer single-card keys than half their length come last, after the
            // bombs.
            foreach (var item in bhlsz)
            {
                if (item.Count == outcardcount && GetCardKey(item[0]) > cardvalue)
                {
                    currKeys.Add(item);
                }
            }

            return currKeys;
        }

        /// <summary>
        /// 双顺提示
        /// </summary>
        /// <returns>The shuang shun tip by sort.</returns>
        /// <param name="cardsDict">Cards dict.</param>
        /// <param name="cardsStat">Cards stat.</param>
        /// <param name="cardkeys">Cardkeys.</param>
        /// <param name="cardvalue">Cardvalue.</param>
        /// <param name="outcardcount">Outcardcount.</param>
        public static List<List<int>> GetShuangShunTipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Offers runs of pairs with the same card count and a higher lowest rank, in tiers by
            // what they break. Runs of exact pairs come first, then runs that split a triple, then
            // bombs and the joker pair, and last runs that split a bomb. The three run lists are
            // disjoint, so no run appears twice.
            List<List<int>> currKeys = new List<List<int>>();
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<int> lianduikeys, feijikeys;
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduikeys);
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Only the run lists built by the three dedicated helpers below are offered.
            List<List<int>> justliandui = GetLianduisJust2(cardkeys, cardsDict, cardsStat);
            if (justliandui.Count > 0)
            {
                for (int i = 0; i < justliandui.Count; i++)
                {
                    // outcardcount counts cards: three pairs played give 6, matched by a three-key
                    // run of two ids each.
                    if (justliandui[i].Count == outcardcount && GetCardKey(justliandui[i][0]) > cardvalue)
                    {
                        currKeys.Add(justliandui[i]);
                    }
                }
            }

            // Runs that split a triple come after runs of exact pairs but before the bombs.
            List<List<int>> have3Liandui = GetLianduisInclude3(cardkeys, cardsDict, cardsStat);
            if (have3Liandui.Count > 0)
            {
                for (int i = 0; i < have3Liandui.Count; i++)
                {
                    if (have3Liandui[i].Count == outcardcount && GetCardKey(have3Liandui[i][0]) > cardvalue)
                    {
                        currKeys.Add(have3Liandui[i]);
                    }
                }
            }

            foreach (int item in cardkeys)
            {
                if (cardsStat[item] == 4)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            if (isNoSeperateDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            // Runs that split a bomb come last, after the intact bombs and the joker pair.
            List<List<int>> have4Liandui = GetLianduisInclude4(cardkeys, cardsDict, cardsStat);
            if (have4Liandui.Count > 0)
            {
                for (int i = 0; i < have4Liandui.Count; i++)
                {
                    if (have4Liandui[i].Count == outcardcount && GetCardKey(have4Liandui[i][0]) > cardvalue)
                    {
                        currKeys.Add(have4Liandui[i]);
                    }
                }
            }

            return currKeys;
        }

        /// <summary>
        /// 三顺提示
        /// </summary>
        /// <returns>The san shun tip by sort.</returns>
        /// <param name="cardsDict">Cards dict.</param>
        /// <param name="cardsStat">Cards stat.</param>
        /// <param name="cardkeys">Cardkeys.</param>
        /// <param name="cardvalue">Cardvalue.</param>
        /// <param name="outcardcount">Outcardcount.</param>
        public static List<List<int>> GetSanShunTipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Offers runs of triples of the same card count with a higher lowest rank. Runs of
            // exact triples that are not a slice of a longer held run come first, then those that
            // are, then bombs and the joker pair, then runs that split a bomb.
            List<List<int>> currKeys = new List<List<int>>();
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<int> lianduikeys, feijikeys;
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduikeys);
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Runs of exact triples, all lengths and starts, as built by GetFeijisJust3.
            List<List<int>> justFeiji = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (justFeiji.Count > 0)
            {
                for (int i = 0; i < justFeiji.Count; i++)
                {
                    // First pass: the key just below the run must not hold exactly three cards,
                    // and neither may the key just above unless it is 15 (the 2), which cannot
                    // extend a run. Example: triples at K, A and 2 give only the run K–A, because
                    // 14 is the highest allowed top key. Its upper neighbour is 15, so K–A counts
                    // as standalone.
                    if (justFeiji[i].Count == outcardcount && GetCardKey(justFeiji[i][0]) > cardvalue &&
                        GetFeijiKeyNum(cardsStat, GetCardKey(justFeiji[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(justFeiji[i][justFeiji[i].Count - 1]) + 1) != 3 ||
                            GetCardKey(justFeiji[i][justFeiji[i].Count - 1]) + 1 == CARDKEYE)
                        {
                            currKeys.Add(justFeiji[i]);
                        }
                    }
                }
            }

            if (justFeiji.Count > 0)
            {
                for (int i = 0; i < justFeiji.Count; i++)
                {
                    // The second pass takes exactly the runs the first pass rejected, so every
                    // matching run is offered once. Example: triples at 7, 8 and 9 with
                    // outcardcount 6 give runs 7–8 and 8–9; each has a three-card neighbour, so
                    // both land here.
                    if (justFeiji[i].Count == outcardcount && GetCardKey(justFeiji[i][0]) > cardvalue &&
                        (GetFeijiKeyNum(cardsStat, GetCardKey(justFeiji[i][0]) - 1) == 3 ||
                         GetFeijiKeyNum(cardsStat, GetCardKey(justFeiji[i][justFeiji[i].Count - 1]) + 1) == 3 &&
                         GetCardKey(justFeiji[i][justFeiji[i].Count - 1]) + 1 != CARDKEYE))
                    {
                        currKeys.Add(justFeiji[i]);
                    }
                }
            }

            foreach (int item in cardkeys)
            {
                if (cardsStat[item] == 4)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            if (isNoSeperateDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            // Runs that split a bomb come last, after the intact bombs and the joker pair.
            List<List<int>> have4Feiji = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (have4Feiji.Count > 0)
            {
                for (int i = 0; i < have4Feiji.Count; i++)
                {
                    if (have4Feiji[i].Count == outcardcount && GetCardKey(have4Feiji[i][0]) > cardvalue)
                    {
                        currKeys.Add(have4Feiji[i]);
                    }
                }
            }

            return currKeys;
        }

        /// <summary>
        /// 飞机带单
        /// </summary>
        /// <param name="_cardsDict"></param>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="feijiCards"></param>
        /// <returns></returns>
        public static List<int> choiceDanzhangForFeiji(Dictionary<int, List<int>> _cardsDict,
            Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
        {
            // Chooses one kicker card per rank of the triple run feijiCards, after taking three
            // cards of each of those ranks out of the hand. Loose singles, plus a lone joker, are
            // used first. Any shortfall is filled from pairs, straight groups holding a bomb,
            // standalone triples, other straight groups, runs of pairs and runs of triples, in
            // that order. Kickers never come from the run's own ranks.
            List<int> ret = new List<int>();
            List<int> temp = new List<int>();
            // The removals below act on the values GameUtils.Clone returns, not on the underscore
            // parameters.
            var cardsDict = GameUtils.Clone(_cardsDict);
            var cardsStat = GameUtils.Clone(_cardsStat);
            var cardkeys = GameUtils.Clone(_cardkeys);
            // Distinct ranks of the run, in the order met: 7,7,7,8,8,8 gives [7, 8].
            List<int> feiOneList = new List<int>();
            foreach (var item in feijiCards)
            {
                int key = GetCardKey(item);
                if (feiOneList.IndexOf(key) == -1)
                {
                    feiOneList.Add(key);
                }
            }

            // Any run rank with fewer than three cards ends the call with no kickers.
            foreach (var item in feiOneList)
            {
                if (cardsStat[item] < 3)
                {
                    return ret;
                }

                cardsStat[item] -= 3;
                if (cardsStat[item] == 0)
                {
                    cardsDict.Remove(item);
                    cardkeys.Remove(item);
                }
                else
                {
                    cardsDict[item].RemoveRange(0, 3);
                }
            }

            // One kicker per rank, so a two-rank run needs two cards.
            int needPlayCardNum = feiOneList.Count;
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhaStateList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<List<int>> shunziKeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> lianduikeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduikeys);
            List<int> feijikeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Collects every loose non-joker single outside straights and outside the run, in
            // ascending rank.
            foreach (var item in cardkeys)
            {
                if (feiOneList.IndexOf(item) == -1 && item != CARDKEYXW && item != CARDKEYDW && cardsStat[item] == 1 &&
                    hlszkeys.IndexOf(item) == -1)
                {
                    AddIntNumToList(temp, cardsDict[item][0]);
                }
            }

            // A lone joker goes after the singles; with both jokers held neither is used.
            if (!isNoSeperateDW)
            {
                if (cardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    AddIntNumToList(temp, CARDKEYXW);
                }
                else if (cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    AddIntNumToList(temp, CARDKEYDW);
                }
            }

            // Not enough loose singles: keep them all and fill the rest from the stages below.
            if (temp.Count < needPlayCardNum)
            {
                for (int i = 0; i < temp.Count; i++)
                {
                    ret.Add(temp[i]);
                }

                // needXCard counts the cards still missing after the loose singles.
                int needXCard = needPlayCardNum - temp.Count;
                if (needXCard > 0)
                {
                    // Pairs outside runs give both cards while two or more are needed, and one
                    // card when only one is needed.
                    foreach (var item in cardkeys)
                    {
                        if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 2 && lianduikeys.IndexOf(item) == -1 &&
                            hlszkeys.IndexOf(item) == -1)
                        {
                            if (needXCard == 0)
                            {
                                break;
                            }

                            if (needXCard == 1)
                            {
                                AddIntNumToList(ret, cardsDict[item][0]);
                                needXCard--;
                            }
                            else if (needXCard >= 2)
                            {
                                AddIntNumToList(ret, cardsDict[item][0]);
                                AddIntNumToList(ret, cardsDict[item][1]);
                                needXCard -= 2;
                            }
                        }
                    }

                    // Then single-card keys inside straight groups holding a bomb, one card each.
                    if (needXCard > 0)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (feiOneList.IndexOf(item) == -1 && needXCard > 0 && cardsStat[item] == 1 &&
                                    zhaStateList[i])
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    needXCard -= 1;
                                }
                            }
                        }
                    }

                    // Then pairs inside straight groups holding a bomb, one or two cards as
                    // needed.
                    if (needXCard > 0)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 2 && zhaStateList[i])
                                {
                                    if (needXCard == 0)
                                    {
                                        break;
                                    }

                                    if (needXCard == 1)
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        needXCard--;
                                    }
                                    else if (needXCard >= 2)
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        AddIntNumToList(ret, cardsDict[item][1]);
                                        needXCard -= 2;
                                    }
                                }
                            }
                        }
                    }

                    // Triples in bomb-holding straight groups give up to three cards, as many as
                    // are still needed.
                    if (needXCard > 0)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 3 && zhaStateList[i])
                                {
                                    if (needXCard == 0)
                                    {
                                        break;
                                    }

                                    if (needXCard == 1)
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        needXCard--;
                                    }
                                    else if (needXCard == 2)
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        AddIntNumToList(ret, cardsDict[item][1]);
                                        needXCard -= 2;
                                    }
                                    else if (needXCard >= 3)
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        AddIntNumToList(ret, cardsDict[item][1]);
                                        AddIntNumToList(ret, cardsDict[item][2]);
                                        needXCard -= 3;
                                    }
                                }
                            }
                        }
                    }

                    // Then standalone triples, again up to three cards each.
                    if (needXCard > 0)
                    {
                        foreach (var item in cardkeys)
                        {
                            if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 3 &&
                                lianduikeys.IndexOf(item) == -1 && feijikeys.IndexOf(item) == -1 &&
                                hlszkeys.IndexOf(item) == -1)
                            {
                                if (needXCard == 0)
                                {
                                    break;
                                }

                                if (needXCard == 1)
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    needXCard -= 1;
                                }
                                else if (needXCard == 2)
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    AddIntNumToList(ret, cardsDict[item][1]);
                                    needXCard -= 2;
                                }
                                else if (needXCard >= 3)
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    AddIntNumToList(ret, cardsDict[item][1]);
                                    AddIntNumToList(ret, cardsDict[item][2]);
                                    needXCard -= 3;
                                }
                            }
                        }
                    }

                    // Then straight groups without a bomb: pairs here, triples and single cards in
                    // the next two blocks.
                    if (needXCard > 0)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 2 && !zhaStateList[i])
                                {
                                    if (needXCard == 0)
                                    {
                                        break;
                                    }

                                    if (needXCard == 1)
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        needXCard -= 1;
                                    }
                                    else if (needXCard >= 2)
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        AddIntNumToList(ret, cardsDict[item][1]);
                                        needXCard -= 2;
                                    }
                                }
                            }
                        }
                    }

                    if (needXCard > 0)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 3 && !zhaStateList[i])
                                {
                                    if (needXCard == 0)
                                    {
                                        break;
                                    }

                                    if (needXCard == 1)
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        needXCard -= 1;
                                    }
                                    else if (needXCard == 2)
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        AddIntNumToList(ret, cardsDict[item][1]);
                                        needXCard -= 2;
                                    }
                                    else if (needXCard >= 3)
                                    {
                                        AddIntNumToList(ret, cardsDict[item][0]);
                                        AddIntNumToList(ret, cardsDict[item][1]);
                                        AddIntNumToList(ret, cardsDict[item][2]);
                                        needXCard -= 3;
                                    }
                                }
                            }
                        }
                    }

                    // Single-card keys of straight groups without a bomb, which break the
                    // straight, come after its pairs and triples.
                    if (needXCard > 0)
                    {
                        for (int i = 0; i < shunziKeyList.Count; i++)
                        {
                            foreach (var item in shunziKeyList[i])
                            {
                                if (feiOneList.IndexOf(item) == -1 && needXCard > 0 && cardsStat[item] == 1 &&
                                    !zhaStateList[i])
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    needXCard--;
                                }
                            }
                        }
                    }

                    // Then ranks used by runs of pairs, pairs before triples.
                    if (needXCard > 0)
                    {
                        foreach (var item in lianduikeys)
                        {
                            if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 2)
                            {
                                if (needXCard == 0)
                                {
                                    break;
                                }

                                if (needXCard == 1)
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    needXCard -= 1;
                                }
                                else if (needXCard >= 2)
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    AddIntNumToList(ret, cardsDict[item][1]);
                                    needXCard -= 2;
                                }
                            }
                        }
                    }

                    if (needXCard > 0)
                    {
                        foreach (var item in lianduikeys)
                        {
                            if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 3)
                            {
                                if (needXCard == 0)
                                {
                                    break;
                                }

                                if (needXCard == 1)
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    needXCard -= 1;
                                }
                                else if (needXCard == 2)
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    AddIntNumToList(ret, cardsDict[item][1]);
                                    needXCard -= 2;
                                }
                                else if (needXCard >= 3)
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    AddIntNumToList(ret, cardsDict[item][1]);
                                    AddIntNumToList(ret, cardsDict[item][2]);
                                    needXCard -= 3;
                                }
                            }
                        }
                    }

                    // Last, triples of other runs of triples, up to three cards each.
                    if (needXCard > 0)
                    {
                        foreach (var item in feijikeys)
                        {
                            if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 3)
                            {
                                if (needXCard == 0)
                                {
                                    break;
                                }

                                if (needXCard == 1)
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    needXCard -= 1;
                                }
                                else if (needXCard == 2)
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    AddIntNumToList(ret, cardsDict[item][1]);
                                    needXCard -= 2;
                                }
                                else if (needXCard >= 3)
                                {
                                    AddIntNumToList(ret, cardsDict[item][0]);
                                    AddIntNumToList(ret, cardsDict[item][1]);
                                    AddIntNumToList(ret, cardsDict[item][2]);
                                    needXCard -= 3;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Enough loose singles: the first needPlayCardNum of temp are taken, so a lone
                // joker, which sits after all singles, is used only when the singles run out.
                for (int i = 0; i < needPlayCardNum; i++)
                {
                    ret.Add(temp[i]);
                }
            }

            return ret;
        }

        /// <summary>
        /// 飞机带单
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <param name="outcardcount"></param>
        /// <returns></returns>
        public static List<List<int>> GetFeijiDaiDanTipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Offers runs of triples with one kicker per triple, matching the previous play's
            // length. Exact-triple runs that are not slices of a longer run come first, then
            // slices, then every bomb and the joker pair, then runs that split a bomb.
            List<List<int>> currKeys = new List<List<int>>();
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Each triple with its kicker is four cards, so eight cards played means two triples
            // and two kickers.
            int daicardnum = outcardcount / 4;
            List<int> showCards = new List<int>();
            List<List<int>> justFeiji = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (justFeiji.Count > 0)
            {
                for (int i = 0; i < justFeiji.Count; i++)
                {
                    // The run has to supply the rest: 6 run cards + 2 kickers = 8. The neighbour
                    // checks are the same as in GetSanShunTipBySort.
                    if (justFeiji[i].Count + daicardnum == outcardcount && GetCardKey(justFeiji[i][0]) > cardvalue &&
                        GetFeijiKeyNum(cardsStat, GetCardKey(justFeiji[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(justFeiji[i][justFeiji[i].Count - 1]) + 1) != 3 ||
                            GetCardKey(justFeiji[i][justFeiji[i].Count - 1]) + 1 == CARDKEYE)
                        {
                            List<int> play = new List<int>();
                            // Kickers are chosen per candidate run, and a run is dropped if fewer
                            // than daicardnum can be found.
                            showCards = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, justFeiji[i]);
                            if (showCards.Count == daicardnum)
                            {
                                // The candidate is also dropped if any run card shows up among the
                                // kickers, so no card is used twice.
                                bool isJumpOut = false;
                                foreach (var item in justFeiji[i])
                                {
                                    play.Add(item);
                                    if (showCards.IndexOf(item) != -1)
                                    {
                                        isJumpOut = true;
                                        break;
                                    }
                                }

                                if (!isJumpOut)
                                {
                                    foreach (var item in showCards)
                                    {
                                        play.Add(item);
                                    }

                                    currKeys.Add(play);
                                }
                            }
                        }
                    }
                }
            }

            // Second pass over the runs the first pass rejected, with the same kicker handling.
            if (justFeiji.Count > 0)
            {
                for (int i = 0; i < justFeiji.Count; i++)
                {
                    if (justFeiji[i].Count + daicardnum == outcardcount && GetCardKey(justFeiji[i][0]) > cardvalue &&
                        (GetFeijiKeyNum(cardsStat, GetCardKey(justFeiji[i][0]) - 1) == 3 ||
                         GetFeijiKeyNum(cardsStat, GetCardKey(justFeiji[i][justFeiji[i].Count - 1]) + 1) == 3 &&
                         GetCardKey(justFeiji[i][justFeiji[i].Count - 1]) + 1 != CARDKEYE))
                    {
                        List<int> play = new List<int>();
                        showCards = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, justFeiji[i]);
                        if (showCards.Count == daicardnum)
                        {
                            bool isJumpOut = false;
                            foreach (var item in justFeiji[i])
                            {
                                play.Add(item);
                                if (showCards.IndexOf(item) != -1)
                                {
                                    isJumpOut = true;
                                    break;
                                }
                            }

                            if (!isJumpOut)
                            {
                                foreach (var item in showCards)
                                {
                                    play.Add(item);
                                }

                                currKeys.Add(play);
                            }
                        }
                    }
                }
            }

            // Every bomb regardless of cardvalue, followed by the joker pair.
            foreach (int item in cardkeys)
            {
                if (cardsStat[item] == 4)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            if (isNoSeperateDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            // Runs that split a bomb come last. Here the overlap check runs before each run card
            // is added, with the same outcome.
            List<List<int>> have4Feiji = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (have4Feiji.Count > 0)
            {
                for (int i = 0; i < have4Feiji.Count; i++)
                {
                    if (have4Feiji[i].Count + daicardnum == outcardcount && GetCardKey(have4Feiji[i][0]) > cardvalue)
                    {
                        List<int> play = new List<int>();
                        showCards = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, have4Feiji[i]);
                        if (showCards.Count == daicardnum)
                        {
                            bool isJumpOut = false;
                            foreach (var item in have4Feiji[i])
                            {
                                if (showCards.IndexOf(item) != -1)
                                {
                                    isJumpOut = true;
                                    break;
                                }

                                play.Add(item);
                            }

                            if (!isJumpOut)
                            {
                                foreach (var item in showCards)
                                {
                                    play.Add(item);
                                }

                                currKeys.Add(play);
                            }
                        }
                    }
                }
            }

            return currKeys;
        }

        /// <summary>
        /// 选择飞机对
        /// </summary>
        /// <returns>The dui for feiji.</returns>
        /// <param name="_cardsDict">Cards dict.</param>
        /// <param name="_cardsStat">Cards stat.</param>
        /// <param name="_cardkeys">Cardkeys.</param>
        /// <param name="feijiCards">Feiji cards.</param>
        public static List<int> choiceDuiForFeiji(Dictionary<int, List<int>> _cardsDict,
            Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
        {
            // Chooses one pair per rank of the triple run, after taking three cards of each run
            // rank out of the hand. Pairs are drawn in order: pairs outside straights, pairs then
            // triples in bomb-holding straight groups, standalone triples, triples then pairs in
            // other straight groups, pairs then triples from runs of pairs, and triples from runs
            // of triples. Each hit adds a rank's first two ids, and the result may be short.
            List<int> ret = new List<int>();
            List<int> temp = new List<int>();
            var cardsDict = GameUtils.Clone(_cardsDict);
            var cardsStat = GameUtils.Clone(_cardsStat);
            var cardkeys = GameUtils.Clone(_cardkeys);
            List<int> feiOneList = new List<int>();
            foreach (var item in feijiCards)
            {
                int key = GetCardKey(item);
                if (feiOneList.IndexOf(key) == -1)
                {
                    feiOneList.Add(key);
                }
            }

            foreach (var item in feiOneList)
            {
                if (cardsStat[item] < 3)
                {
                    return ret;
                }

                cardsStat[item] -= 3;
                if (cardsStat[item] == 0)
                {
                    cardsDict.Remove(item);
                    cardkeys.Remove(item);
                }
                else
                {
                    cardsDict[item].RemoveRange(0, 3);
                }
            }

            // Two cards per run rank: 777888 needs four.
            int needPlayCardNum = feiOneList.Count * 2;
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlsz = new List<List<int>>();
            List<bool> zhaStateList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlsz, out hlszkeys);
            List<List<int>> shunziKeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            List<int> lianduikeys = new List<int>();
            GetLianduis(cardkeys, cardsDict, cardsStat, out lianduikeys);
            List<int> feijikeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);

            // Checked before each candidate; since each hit adds two ids, the count never passes
            // needPlayCardNum.
            foreach (var item in cardkeys)
            {
                if (ret.Count == needPlayCardNum)
                {
                    break;
                }

                // Unlike the other pickers, this first stage does not skip ranks used by runs of
                // pairs; only straight ranks and the run's own ranks are excluded.
                if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 2 && hlszkeys.IndexOf(item) == -1)
                {
                    AddIntNumToList(ret, cardsDict[item][0]);
                    AddIntNumToList(ret, cardsDict[item][1]);
                }
            }

            // Then exact pairs, and in the next block triples, inside straight groups holding a
            // bomb.
            if (ret.Count < needPlayCardNum)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (ret.Count == needPlayCardNum)
                        {
                            break;
                        }

                        if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 2 && zhaStateList[i])
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);
                        }
                    }
                }
            }

            if (ret.Count < needPlayCardNum)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (ret.Count == needPlayCardNum)
                        {
                            break;
                        }

                        if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 3 && zhaStateList[i])
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);
                        }
                    }
                }
            }

            // Then standalone triples, cut to two cards.
            if (ret.Count < needPlayCardNum)
            {
                foreach (var item in cardkeys)
                {
                    if (ret.Count == needPlayCardNum)
                    {
                        break;
                    }

                    if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 3 && lianduikeys.IndexOf(item) == -1 &&
                        feijikeys.IndexOf(item) == -1 && hlszkeys.IndexOf(item) == -1)
                    {
                        AddIntNumToList(ret, cardsDict[item][0]);
                        AddIntNumToList(ret, cardsDict[item][1]);
                    }
                }
            }

            // Then straight groups without a bomb, triples before pairs.
            if (ret.Count < needPlayCardNum)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (ret.Count == needPlayCardNum)
                        {
                            break;
                        }

                        if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 3 && !zhaStateList[i])
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);
                        }
                    }
                }
            }

            if (ret.Count < needPlayCardNum)
            {
                for (int i = 0; i < shunziKeyList.Count; i++)
                {
                    foreach (var item in shunziKeyList[i])
                    {
                        if (ret.Count == needPlayCardNum)
                        {
                            break;
                        }

                        if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 2 && !zhaStateList[i])
                        {
                            AddIntNumToList(ret, cardsDict[item][0]);
                            AddIntNumToList(ret, cardsDict[item][1]);
                        }
                    }
                }
            }

            // Then ranks used by runs of pairs, exact pairs before triples.
            if (ret.Count < needPlayCardNum)
            {
                foreach (var item in lianduikeys)
                {
                    if (ret.Count == needPlayCardNum)
                    {
                        break;
                    }

                    if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 2)
                    {
                        AddIntNumToList(ret, cardsDict[item][0]);
                        AddIntNumToList(ret, cardsDict[item][1]);
                    }
                }
            }

            if (ret.Count < needPlayCardNum)
            {
                foreach (var item in lianduikeys)
                {
                    if (ret.Count == needPlayCardNum)
                    {
                        break;
                    }

                    if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 3)
                    {
                        AddIntNumToList(ret, cardsDict[item][0]);
                        AddIntNumToList(ret, cardsDict[item][1]);
                    }
                }
            }

            // Last, triples from other runs of triples.
            if (ret.Count < needPlayCardNum)
            {
                foreach (var item in feijikeys)
                {
                    if (ret.Count == needPlayCardNum)
                    {
                        break;
                    }

                    if (feiOneList.IndexOf(item) == -1 && cardsStat[item] == 3)
                    {
                        AddIntNumToList(ret, cardsDict[item][0]);
                        AddIntNumToList(ret, cardsDict[item][1]);
                    }
                }
            }

            // May hold fewer than needPlayCardNum ids; GetFeijiDaiDuiTipBySort drops the run in
            // that case.
            return ret;
        }

        /// <summary>
        /// 飞机带对
        /// </summary>
        /// <returns>The fei ji dai dui tip by sort.</returns>
        /// <param name="cardsDict">Cards dict.</param>
        /// <param name="cardsStat">Cards stat.</param>
        /// <param name="cardkeys">Cardkeys.</param>
        /// <param name="cardvalue">Cardvalue.</param>
        /// <param name="outcardcount">Outcardcount.</param>
        public static List<List<int>> GetFeijiDaiDuiTipBySort(Dictionary<int, List<int>> cardsDict,
            Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue, int outcardcount)
        {
            // Offers runs of triples with one pair per triple, matching the previous play's
            // length. Exact-triple runs that are not slices of a longer run come first, then
            // slices, then every bomb and the joker pair, then runs that split a bomb.
            List<List<int>> currKeys = new List<List<int>>();
            bool isNoSeperateDW = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Each triple with its pair is five cards, so ten cards played means two triples and
            // two pairs (four kicker cards).
            int daiduinum = outcardcount / 5;
            List<int> showCards = new List<int>();
            List<List<int>> justFeiji = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            if (justFeiji.Count > 0)
            {
                for (int i = 0; i < justFeiji.Count; i++)
                {
                    // The run has to supply the rest: 6 run cards + 2 × 2 pair cards = 10. The
                    // neighbour checks are the same as in GetSanShunTipBySort.
                    if (justFeiji[i].Count + daiduinum * 2 == outcardcount && GetCardKey(justFeiji[i][0]) > cardvalue &&
                        GetFeijiKeyNum(cardsStat, GetCardKey(justFeiji[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(justFeiji[i][justFeiji[i].Count - 1]) + 1) != 3 ||
                            GetCardKey(justFeiji[i][justFeiji[i].Count - 1]) + 1 == CARDKEYE)
                        {
                            List<int> play = new List<int>();

                            // Pairs are chosen per candidate run; the run is dropped unless
                            // exactly daiduinum * 2 cards come back, or if any run card appears
                            // among them.
                            showCards = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, justFeiji[i]);
                            if (showCards.Count == daiduinum * 2)
                            {
                                bool isJumpOut = false;
                                foreach (var item in justFeiji[i])
                                {
                                    play.Add(item);
                                    if (showCards.IndexOf(item) != -1)
                                    {
                                        isJumpOut = true;
                                        break;
                                    }
                                }

                                if (!isJumpOut)
                                {
                                    foreach (var item in showCards)
                                    {
                                        play.Add(item);
                                    }

                                    currKeys.Add(play);
                                }
                            }
                        }
                    }
                }
            }

            // Second pass over the runs the first pass rejected, with the same pair handling.
            if (justFeiji.Count > 0)
            {
                for (int i = 0; i < justFeiji.Count; i++)
                {
                    if (justFeiji[i].Count + daiduinum * 2 == outcardcount && GetCardKey(justFeiji[i][0]) > cardvalue &&
                        (GetFeijiKeyNum(cardsStat, GetCardKey(justFeiji[i][0]) - 1) == 3 ||
                         GetFeijiKeyNum(cardsStat, GetCardKey(justFeiji[i][justFeiji[i].Count - 1]) + 1) == 3 &&
                         GetCardKey(justFeiji[i][justFeiji[i].Count - 1]) + 1 != CARDKEYE))
                    {
                        List<int> play = new List<int>();
                        showCards = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, justFeiji[i]);
                        if (showCards.Count == daiduinum * 2)
                        {
                            bool isJumpOut = false;
                            foreach (var item in justFeiji[i])
                            {
                                play.Add(item);
                                if (showCards.IndexOf(item) != -1)
                                {
                                    isJumpOut = true;
                                    break;
                                }
                            }

                            if (!isJumpOut)
                            {
                                foreach (var item in showCards)
                                {
                                    play.Add(item);
                                }

                                currKeys.Add(play);
                            }
                        }
                    }
                }
            }

            foreach (int item in cardkeys)
            {
                if (cardsStat[item] == 4)
                {
                    List<int> play = new List<int>();
                    play.Add(cardsDict[item][0]);
                    play.Add(cardsDict[item][1]);
                    play.Add(cardsDict[item][2]);
                    play.Add(cardsDict[item][3]);
                    currKeys.Add(play);
                }
            }

            if (isNoSeperateDW)
            {
                List<int> play = new List<int>();
                play.Add(CARDKEYXW);
                play.Add(CARDKEYDW);
                currKeys.Add(play);
            }

            // Runs that split a bomb come last, after the intact bombs and the joker pair.
            List<List<int>> have4Feiji = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            if (have4Feiji.Count > 0)
            {
                for (int i = 0; i < have4Feiji.Count; i++)
                {
                    if (have4Feiji[i].Count + daiduinum * 2 == outcardcount && GetCardKey(have4Feiji[i][0]) > cardvalue)
                    {
                        List<int> play = new List<int>();
                        showCards = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, have4Feiji[i]);
                        if (showCards.Count == daiduinum * 2)
                        {
                            bool isJumpOut = false;
                            foreach (var item in have4Feiji[i])
                            {
                                if (showCards.IndexOf(item) != -1)
                                {
                                    isJumpOut = true;
                                    break;
                                }

                                play.Add(item);
                            }

                            if (!isJumpOut)
                            {
                                foreach (var item in showCards)
                                {
                                    play.Add(item);
                                }

                                currKeys.Add(play);
                            }
                        }
                    }
                }
            }

            return currKeys;
        }

        #endregion
    }
}
