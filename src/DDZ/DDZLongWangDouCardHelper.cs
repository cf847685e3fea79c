using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Linq;
using UnityEngine;

namespace DDZ
{
    public class DDZLongWangDouCardHelper
    {
        /// <summary>
        /// Rank keys produced by the id-to-key mapping: ids 0..51 land on 3..15, so these constants
        /// name every key a normal card can take. Several also serve as type codes returned by
        /// GetCardType: CARDKEY10 (10), CARDKEYJ (11), CARDKEYQ (12), CARDKEYk (13) and CARDKEYA
        /// (14).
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
        /// Besides being a key, 13 is the modulus in every id-to-key mapping below: key = id % 13 +
        /// 1, raised by 13 when the result is below 3. It is also the type code GetCardType gives
        /// one key held four times.
        /// </summary>
        public const int CARDKEYk = 13;
        public const int CARDKEYA = 14;
        /// <summary>
        /// Highest key a normal id can reach (id % 13 == 1 gives 2, raised to 15). Straights, pair
        /// runs and triple runs never contain it, because every run search either caps the end at
        /// CARDKEYA or requires the end key to be below CARDKEYE.
        /// </summary>
        public const int CARDKEYE = 15;
        /// <summary>
        /// Ids 52 and 53 are above 51, so the shared mapping keeps them as keys 52 and 53 instead
        /// of folding them into 3..15. Holding both is tipped as its own two-card group by
        /// AddZhaDanToTips and typed 14 by GetCardType.
        /// </summary>
        public const int CARDKEYXW = 52;
        public const int CARDKEYDW = 53;
        /// <summary>
        /// Marker id for the extra cards counted by GetCardsLongCount. Most groupings skip it; in a
        /// loop that does not, the id &gt; 51 branch keeps it as key 10000, which lies outside
        /// every run search.
        /// </summary>
        public const int CARDKEYLONG = 10000;

        public static List<List<int>> Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            List<List<int>> allTips = new List<List<int>>();
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            foreach (int card in allcards)
            {
                keyvalue = (card % CARDKEYk) + 1;
                if (card > 51)
                {
                    keyvalue = card;
                }
                else
                {
                    keyvalue = (card % CARDKEYk) + 1;
                }
                if (keyvalue < 3)
                {
                    keyvalue += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                    cardkeys.Add(keyvalue);
                }
                cardsDict[keyvalue].Add(card);
                cardsStat[keyvalue] += 1;
            }
            cardkeys.Sort();

            // 轮到本家出牌，要分析上家牌发牌情况，决定自己的牌是否要不起
            int upcardvalue = GetCardsValue(upcards, outedCardType);
            QDebug.LogError("上家出牌的牌力值:---->>  " + upcardvalue);
            QDebug.LogError("提示内容：" + JsonMapper.ToJson(allTips));

            return allTips;
        }

        /// <summary>
        /// Maps one server card id to its rank key. Ids above 51 (52, 53, 10000) come back
        /// unchanged; the rest become id % 13 + 1, and results 1 and 2 are raised by 13 to 14 and
        /// 15. Worked values: 3, 16 and 29 → 4; 2 → 3; 0 → 14; 14 → 15. The tip builders use it to
        /// compare a suggestion's first card with cardvalue and to reject attached cards that share
        /// the main group's key.
        /// </summary>
        public static int GetCardKey(int key)
        {
            int cardkey = 0;
            if (key > 51)
            {
                cardkey = key;
            }
            else
            {
                cardkey = (key % CARDKEYk) + 1;
            }
            if (cardkey < 3)
            {
                cardkey += CARDKEYk;
            }
            return cardkey;
        }

        /// <summary>
        /// Counts the CARDKEYLONG entries in a list; every other id, 52 and 53 included, is
        /// ignored. An empty list gives 0.
        /// </summary>
        public static int GetCardsLongCount(List<int> Cards)
        {
            int maxLongCardFound = 0;
            foreach (int cardKeyId in Cards)
            {
                if (cardKeyId == CARDKEYLONG)
                {
                    maxLongCardFound++;
                }
            }
            return maxLongCardFound;
        }

        /// <summary>
        /// Returns the key that decides how strong a play of the given type is, reading cardType
        /// with the codes GetCardType produces. The cards are grouped like elsewhere, but
        /// CARDKEYLONG entries are not skipped here and form key 10000. The switch then picks one
        /// key per type; a cardType with no case returns 0.
        /// </summary>
        public static int GetCardsValue(List<int> allcards, int cardType)
        {
            int cardsValue = 0;
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            foreach (int card in allcards)
            {
                keyvalue = (card % CARDKEYk) + 1;
                if (card > 51)
                {
                    keyvalue = card;
                }
                else
                {
                    keyvalue = (card % CARDKEYk) + 1;
                }
                if (keyvalue < 3)
                {
                    keyvalue += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                    cardkeys.Add(keyvalue);
                }
                cardsStat[keyvalue] += 1;
            }
            cardkeys.Sort();
            switch (cardType)
            {
                // Types 1, 2, 3 and 13 consist of one normal key, so the first entry the
                // dictionary yields is taken and the loop is left at once.
                case 1:
                case 2:
                case 3:
                case DDZLongWangDouCardHelper.CARDKEYk:
                    foreach (KeyValuePair<int, int> pair in cardsStat)
                    {
                        cardsValue = pair.Key;
                        break;
                    }
                    break;
                // Types 4 and 5 join a key held three times with extra cards, so the value is the
                // first key counted exactly three times: 7,7,7,3,3 gives 7.
                case 4:
                case 5:
                    foreach (KeyValuePair<int, int> pair in cardsStat)
                    {
                        if (pair.Value == 3)
                        {
                            cardsValue = pair.Key;
                            break;
                        }
                    }
                    break;
                // Types 6, 7 and 8 are runs and compare by their lowest key: keys 5,6,7,8,9 give
                // 5. A key 10000 could not be the minimum.
                case 6:
                case 7:
                case 8:
                    cardsValue = cardkeys.Min();
                    break;
                // Type 9: the first key counted three times whose neighbour one above or one below
                // is also in the play, so an isolated triple among the extra cards is passed over.
                // Keys 6,6,6,7,7,7,3,9 give 6 or 7, whichever the dictionary yields first.
                case 9:
                    foreach (KeyValuePair<int, int> pair in cardsStat)
                    {
                        if (pair.Value == 3)
                        {
                            if (cardsStat.ContainsKey(pair.Key + 1) || cardsStat.ContainsKey(pair.Key - 1))
                            {
                                cardsValue = pair.Key;
                                break;
                            }
                        }
                    }
                    break;
                // Type 10: the first key counted exactly three times.
                case DDZLongWangDouCardHelper.CARDKEY10:
                    foreach (KeyValuePair<int, int> pair in cardsStat)
                    {
                        if (pair.Value == 3)
                        {
                            cardsValue = pair.Key;
                            break;
                        }
                    }
                    break;
                // Types 11 and 12: the largest key counted four times, so 5555 9999 gives 9 and
                // 7777 33 55 gives 7.
                case DDZLongWangDouCardHelper.CARDKEYJ:
                case DDZLongWangDouCardHelper.CARDKEYQ:
                    foreach (KeyValuePair<int, int> pair in cardsStat)
                    {
                        if (pair.Value == 4)
                        {
                            cardsValue = pair.Key > cardsValue ? pair.Key : cardsValue;
                        }
                    }
                    break;
                // Type 14 always yields CARDKEYA (14), whatever the cards are.
                case 14:
                    cardsValue = DDZLongWangDouCardHelper.CARDKEYA;
                    break;
            }
            return cardsValue;
        }

        public static List<int> FindZhadanList(List<int> allcards)
        {
            List<int> zhadanValue = new List<int>();
            return zhadanValue;
        }
        /// <summary>
        /// Counts bombs in a hand. Each four-of-a-kind counts as one, and holding both jokers
        /// counts as one more. Long cards (10000) are skipped and are not grouped with any rank.
        /// </summary>
        public static int FindZhadanNum(List<int> allcards)
        {
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            bool hasXW = false;
            bool hasDW = false;
            foreach (int card in allcards)
            {
                // Ids 52 and 53 are only flagged and never grouped, so they cannot join a
                // four-card key; together they add at most one to the total.
                if(card == CARDKEYXW)
                {
                    hasXW = true;
                }
                else if(card == CARDKEYDW)
                {
                    hasDW = true;
                }
                else if(card == CARDKEYLONG)
                {
                    // CARDKEYLONG entries are skipped; otherwise 10000 % 13 + 1 = 4 would count
                    // them toward key 4 and could complete a false four-card group.
                    continue;
                }
                else
                {
                    keyvalue = (card % CARDKEYk) + 1;
                    if (keyvalue < 3)
                    {
                        keyvalue += CARDKEYk;
                    }
                    if (!cardsDict.ContainsKey(keyvalue))
                    {
                        cardsDict.Add(keyvalue, new List<int>());
                        cardsStat.Add(keyvalue, 0);
                        cardkeys.Add(keyvalue);
                    }
                    cardsDict[keyvalue].Add(card);
                    cardsStat[keyvalue] += 1;
                }
            }
            cardkeys.Sort();

            // Keys here are 3..15, all above the threshold 2, so FindZhadan returns every key held
            // exactly four times and its Count is the number of such groups.
            int zhadanNum = FindZhadan(cardsStat, 2).Count;
            if(hasDW && hasXW)
            {
                zhadanNum += 1;
            }

            return zhadanNum;
        }
        /// <summary>
        /// Lists, in ascending order, the keys counted exactly four times whose key exceeds
        /// cardvalue. A key held five or more times is not included, and neither is one held three
        /// times.
        /// </summary>
        private static List<int> FindZhadan(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> zhadanvalue = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value == 4)
                {
                    if (pair.Key > cardvalue)
                    {
                        zhadanvalue.Add(pair.Key);
                    }
                }
            }
            zhadanvalue.Sort();
            return zhadanvalue;
        }

        /// <summary>
        /// Finds the longest straight of distinct consecutive keys, at least five long and ending
        /// no higher than CARDKEYA, and returns one card id per key starting from the lowest key
        /// that begins such a straight. Returns null when there are fewer than five distinct keys
        /// or no five-key straight exists.
        /// </summary>
        public static List<int> GetStreakList(List<int> allcards)
        {
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int i = 0;
            int keyvalue = 0;
            int card;
            for (i = 0; i < allcards.Count; i++)
            {
                card = allcards[i];
                if (card > 51)
                {
                    keyvalue = card;
                }
                else
                {
                    keyvalue = (card % CARDKEYk) + 1;
                }
                if (keyvalue < 3)
                {
                    keyvalue += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                    cardkeys.Add(keyvalue);
                }
                cardsDict[keyvalue].Add(card);
                cardsStat[keyvalue] += 1;
            }
            cardkeys.Sort();

            // Fewer than five distinct keys cannot fill even the shortest length tried below.
            if (cardkeys.Count < 5)
            {
                return null;
            }
            List<int> shunzi = null;
            List<int> tmpSZ = null;
            int shunziStartFrom = 0;
            // Tries lengths 5, 6, … and keeps the last length that still has a start; the first
            // length with none ends the search. Example: keys 3,4,5,6,7,8,10 → length 5 gives
            // starts 3 and 4, length 6 gives start 3, length 7 gives none, so shunzi = [3] with
            // length 6.
            for (int j = 5; j <= cardkeys.Count; j++)
            {
                tmpSZ = FindShunzi(cardkeys, 0, j);
                if (tmpSZ == null || tmpSZ.Count == 0)
                {
                    if (shunzi != null)
                    {
                        break;
                    }
                    else
                    {
                        // No start at length five means the hand holds no straight at all.
                        return null;
                    }
                }
                // shunziStartFrom keeps the run length, not a key; it sets how many cards are
                // taken below.
                shunzi = tmpSZ;
                shunziStartFrom = j;
            }
            List<int> list = new List<int>();
            if (shunzi != null)
            {
                if (shunzi.Count > 0)
                {
                    // shunzi[0] is the lowest start because FindShunzi scans the sorted keys
                    // upward; each following key is start + m, and the first card id stored under
                    // it is used, e.g. start 3 and length 6 take one card from each of keys 3..8.
                    for (int m = 0; m < shunziStartFrom; m++)
                    {
                        list.Add(cardsDict[shunzi[0] + m][0]);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Reorders a played hand for display: CARDKEYLONG entries first, then every key held
        /// exactly three times from highest to lowest, then the other keys from highest to lowest
        /// with their cards (a key with four or more gives its first four). AddLongFirst strips the
        /// CARDKEYLONG entries from alloutcards itself, so the caller's list no longer holds them
        /// afterwards.
        /// </summary>
        public static List<int> SortFeijiWithPair(List<int> alloutcards)
        {
            List<int> sorted = new List<int>();
            // Has to run before the grouping loop, which has no CARDKEYLONG check: left in, 10000
            // would map to key 4 and be placed among those cards.
            AddLongFirst(sorted, alloutcards);
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            foreach (int outed in alloutcards)
            {
                // Ids 52 and 53 have no special case in this loop: 52 % 13 + 1 = 1 is raised to 14
                // and 53 gives 2, raised to 15, so they are grouped under those keys.
                keyvalue = (outed % CARDKEYk) + 1;
                if (keyvalue < 3)
                {
                    keyvalue += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                }
                cardsDict[keyvalue].Add(outed);
                cardsStat[keyvalue] += 1;
            }

            // 飞机带对
            List<int> fjvalue = FindNumSan(cardsStat, 0);
            // FindNumSan returns keys ascending, so walking backward emits the highest triple
            // first: triples at keys 5 and 9 come out as the three 9-key cards, then the three
            // 5-key cards.
            for (int i = fjvalue.Count - 1; i >= 0; i--)
            {
                sorted.Add(cardsDict[fjvalue[i]][0]);
                sorted.Add(cardsDict[fjvalue[i]][1]);
                sorted.Add(cardsDict[fjvalue[i]][2]);
            }
            List<int> tmpkeys = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                // Keys not held exactly three times follow the triples, again from the highest key
                // down.
                if (pair.Value != 3)
                {
                    tmpkeys.Add(pair.Key);
                }
            }
            tmpkeys.Sort();
            for (int i = tmpkeys.Count - 1; i >= 0; i--)
            {
                // One card is copied as it is, a key with four or more copies its first four, and
                // a key with two copies both; keys with exactly three never reach this loop
                // because the filter above left them out.
                if (cardsDict[tmpkeys[i]].Count == 1)
                {
                    sorted.Add(cardsDict[tmpkeys[i]][0]);
                }
                else if (cardsDict[tmpkeys[i]].Count > 3)
                {
                    // 4带2 对牌下边有两个
                    sorted.Add(cardsDict[tmpkeys[i]][0]);
                    sorted.Add(cardsDict[tmpkeys[i]][1]);
                    sorted.Add(cardsDict[tmpkeys[i]][2]);
                    sorted.Add(cardsDict[tmpkeys[i]][3]);
                }
                else if (cardsDict[tmpkeys[i]].Count == 2)
                {
                    sorted.Add(cardsDict[tmpkeys[i]][0]);
                    sorted.Add(cardsDict[tmpkeys[i]][1]);
                }
            }
            return sorted;
        }

        /// <summary>
        /// Keys held exactly three times whose key exceeds cardvalue, sorted ascending; a four-card
        /// key is not included.
        /// </summary>
        private static List<int> FindNumSan(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> valuelist = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value == 3)
                {
                    if (pair.Key > cardvalue)
                    {
                        valuelist.Add(pair.Key);
                    }
                }
            }
            valuelist.Sort();
            return valuelist;
        }

        /// <summary>
        /// Lists each start key from which count consecutive keys exist in cardkeys, with the start
        /// above cardvalue and the end no higher than CARDKEYA. Because cardkeys is sorted and
        /// distinct, finding start + count - 1 exactly count - 1 positions ahead proves every key
        /// in between is present: keys 3,4,5,6,7 with count 5 give [3], while 3,4,6,7,8 fail since
        /// position 4 holds 8, not 7.
        /// </summary>
        private static List<int> FindShunzi(List<int> cardkeys, int cardvalue, int count)
        {
            List<int> tmplist = new List<int>();
            // With cardvalue 0, any count of 15 or more can never end below CARDKEYA, so the scan
            // is skipped and an empty list returned.
            if ((cardvalue + count - 1) >= DDZLongWangDouCardHelper.CARDKEYA)
            {
                // A是无法做牌顺子下边的
                return tmplist;
            }
            // Starts are scanned upward, so the returned list is ascending; the index bound keeps
            // i + count - 1 inside the list.
            for (int i = 0; i < cardkeys.Count(); i++)
            {
                if (cardkeys[i] > cardvalue && (i + count - 1) < cardkeys.Count() && cardkeys[i + count - 1] == (cardkeys[i] + count - 1) && (cardkeys[i] + count - 1) <= CARDKEYA)
                {
                    tmplist.Add(cardkeys[i]);
                }
            }
            return tmplist;
        }

        /// <summary>
        /// Builds the two readings that are produced for a selection of exactly eight normal cards:
        /// AIRCRAFT_SINGLE_CARD from the triple-first order of SortSandaiNoLong, and
        /// FOUR_WITH_TWO_PAIR from the four-first order of SortSidaiNoLong. Any other number of
        /// normal cards gives an empty list. Eight cards such as 5555 6666 satisfy both the type-9
        /// and the type-12 checks of GetCardType, which is where an eight-card selection can be
        /// read two ways.
        /// </summary>
        public static List<CardGroup> GetAllCardGroup(List<int> selectedCardList)
        {
            List<CardGroup> lcgroup = new List<CardGroup>();
            int longcardcount = DDZLongWangDouCardHelper.GetCardsLongCount(selectedCardList);
            // CARDKEYLONG entries are not part of this count, so 5555 6666 plus two of them still
            // qualifies.
            if (selectedCardList.Count - longcardcount == 8)
            {
                CardGroup cgroup = null;
                // The NoLong sorts put the CARDKEYLONG entries first without removing them from
                // their input; this matters because selectedCardList is read again for the second
                // group below, and a removing sort would leave that call without them.
                List<CardInfo> lcinfos = CardCommon.ConvertServerNumList2CardInfoList(DDZLongWangDouCardHelper.SortSandaiNoLong(selectedCardList));
                cgroup = new CardGroup(lcinfos, CardGroupType.AIRCRAFT_SINGLE_CARD, lcinfos[0].SortedNum, 1);
                lcgroup.Add(cgroup);

                CardGroup cgroup2 = null;
                // Same selection, read four-first; lcinfos2[0] is taken from the first id of that
                // order.
                List<CardInfo> lcinfos2 = CardCommon.ConvertServerNumList2CardInfoList(DDZLongWangDouCardHelper.SortSidaiNoLong(selectedCardList));
                cgroup2 = new CardGroup(lcinfos2, CardGroupType.FOUR_WITH_TWO_PAIR, lcinfos2[0].SortedNum, 1);
                lcgroup.Add(cgroup2);
            }

            return lcgroup;
        }

        /// <summary>
        /// Display order with four-card keys first: one CARDKEYLONG for each such entry in the
        /// input, then every key held exactly four times from highest to lowest, then the keys with
        /// one or two cards from highest to lowest. Unlike SortSidai it counts the CARDKEYLONG
        /// entries instead of removing them, so alloutcards is left as it was.
        /// </summary>
        public static List<int> SortSidaiNoLong(List<int> alloutcards)
        {
            List<int> sorted = new List<int>();
            int longcardcount = DDZLongWangDouCardHelper.GetCardsLongCount(alloutcards);
            for (int i = 0; i < longcardcount; i++)
            {
                sorted.Add(CARDKEYLONG);
            }
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            foreach (int outed in alloutcards)
            {
                // The CARDKEYLONG entries are already in sorted; skipping them here keeps them
                // from being grouped, since 10000 would otherwise land under key 4.
                if (outed != CARDKEYLONG)
                {
                    // 52 and 53 are given keys 16 and 17, above every normal key and clear of the
                    // 14 and 15 the modulus would give them, so they stay apart and sort to the
                    // top of the leftovers.
                    if (outed == CARDKEYXW)
                    {
                        keyvalue = 16;
                    }
                    else if (outed == CARDKEYDW)
                    {
                        keyvalue = 17;
                    }
                    else
                    {
                        keyvalue = (outed % CARDKEYk) + 1;
                        if (keyvalue < 3)
                        {
                            keyvalue += CARDKEYk;
                        }
                    }
                    if (!cardsDict.ContainsKey(keyvalue))
                    {
                        cardsDict.Add(keyvalue, new List<int>());
                        cardsStat.Add(keyvalue, 0);
                    }
                    cardsDict[keyvalue].Add(outed);
                    cardsStat[keyvalue] += 1;
                }
            }

            // 4带2 对牌下边有两个
            List<int> fsivalue = FindSi(cardsStat, 0);
            // FindSi returns keys ascending; the backward walk puts the highest four-card key
            // first.
            for (int i = fsivalue.Count - 1; i >= 0; i--)
            {
                sorted.Add(cardsDict[fsivalue[i]][0]);
                sorted.Add(cardsDict[fsivalue[i]][1]);
                sorted.Add(cardsDict[fsivalue[i]][2]);
                sorted.Add(cardsDict[fsivalue[i]][3]);
            }
            List<int> tmpkeys = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value != 4)
                {
                    tmpkeys.Add(pair.Key);
                }
            }
            tmpkeys.Sort();
            for (int i = tmpkeys.Count - 1; i >= 0; i--)
            {
                // In this pass only keys with one or two cards are copied; keys with three cards,
                // or with more than four, contribute nothing to the output.
                if (cardsDict[tmpkeys[i]].Count == 1)
                {
                    sorted.Add(cardsDict[tmpkeys[i]][0]);
                }
                else if (cardsDict[tmpkeys[i]].Count == 2)
                {
                    sorted.Add(cardsDict[tmpkeys[i]][0]);
                    sorted.Add(cardsDict[tmpkeys[i]][1]);
                }
            }

            return sorted;
        }

        /// <summary>
        /// Same four-first order as SortSidaiNoLong, except that the CARDKEYLONG entries go through
        /// AddLongFirst, which also deletes them from alloutcards before the grouping loop runs.
        /// </summary>
        public static List<int> SortSidai(List<int> alloutcards)
        {
            List<int> sorted = new List<int>();
            AddLongFirst(sorted, alloutcards);
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            foreach (int outed in alloutcards)
            {
                // With AddLongFirst done first this test finds no CARDKEYLONG left; 52 and 53 then
                // get keys 16 and 17 as in SortSidaiNoLong.
                if (outed != CARDKEYLONG)
                {
                    if (outed == CARDKEYXW)
                    {
                        keyvalue = 16;
                    }
                    else if (outed == CARDKEYDW)
                    {
                        keyvalue = 17;
                    }
                    else
                    {
                        keyvalue = (outed % CARDKEYk) + 1;
                        if (keyvalue < 3)
                        {
                            keyvalue += CARDKEYk;
                        }
                    }
                    if (!cardsDict.ContainsKey(keyvalue))
                    {
                        cardsDict.Add(keyvalue, new List<int>());
                        cardsStat.Add(keyvalue, 0);
                    }
                    cardsDict[keyvalue].Add(outed);
                    cardsStat[keyvalue] += 1;
                }
            }

            // 4带2, 4带1对牌下边有两个
            List<int> fsivalue = FindSi(cardsStat, 0);
            for (int i = fsivalue.Count - 1; i >= 0; i--)
            {
                sorted.Add(cardsDict[fsivalue[i]][0]);
                sorted.Add(cardsDict[fsivalue[i]][1]);
                sorted.Add(cardsDict[fsivalue[i]][2]);
                sorted.Add(cardsDict[fsivalue[i]][3]);
            }
            List<int> tmpkeys = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value != 4)
                {
                    tmpkeys.Add(pair.Key);
                }
            }
            tmpkeys.Sort();
            for (int i = tmpkeys.Count - 1; i >= 0; i--)
            {
                if (cardsDict[tmpkeys[i]].Count == 1)
                {
                    sorted.Add(cardsDict[tmpkeys[i]][0]);
                }
                else if (cardsDict[tmpkeys[i]].Count == 2)
                {
                    sorted.Add(cardsDict[tmpkeys[i]][0]);
                    sorted.Add(cardsDict[tmpkeys[i]][1]);
                }
            }
            return sorted;
        }

        /// <summary>
        /// Keys held exactly four times whose key exceeds cardvalue, sorted ascending.
        /// </summary>
        private static List<int> FindSi(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> valuelist = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value == 4)
                {
                    if (pair.Key > cardvalue)
                    {
                        valuelist.Add(pair.Key);
                    }
                }
            }
            valuelist.Sort();
            return valuelist;
        }

        /// <summary>
        /// Display order with triples first: CARDKEYLONG entries (moved out of alloutcards by
        /// AddLongFirst), then each key held three or more times from highest to lowest showing
        /// three of its cards, then the other keys from highest to lowest. Unlike the Sidai sorts,
        /// 52 and 53 keep their own ids as keys through the id &gt; 51 branch.
        /// </summary>
        public static List<int> SortSandai(List<int> alloutcards)
        {
            List<int> sorted = new List<int>();
            // After this call alloutcards has no CARDKEYLONG entries, so the check in the loop
            // below no longer finds any.
            AddLongFirst(sorted, alloutcards);
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            foreach (int outed in alloutcards)
            {
                if (outed != CARDKEYLONG)
                {
                    // Ids above 51 keep their value as key; for the ids left here that means 52
                    // and 53, which therefore never merge with a normal key.
                    if (outed > 51)
                    {
                        keyvalue = outed;
                    }
                    else
                    {
                        keyvalue = (outed % CARDKEYk) + 1;
                    }
                    if (keyvalue < 3)
                    {
                        keyvalue += CARDKEYk;
                    }
                    if (!cardsDict.ContainsKey(keyvalue))
                    {
                        cardsDict.Add(keyvalue, new List<int>());
                        cardsStat.Add(keyvalue, 0);
                    }
                    cardsDict[keyvalue].Add(outed);
                    cardsStat[keyvalue] += 1;
                }
            }

            // 三带一 带二筛选
            List<int> fsvalue = FindSandai(cardsStat, 0);
            // FindSandai accepts counts of three or more, so a four-card key also opens with its
            // first three cards in this block; the backward walk emits the highest key first.
            for (int i = fsvalue.Count - 1; i >= 0; i--)
            {
                sorted.Add(cardsDict[fsvalue[i]][0]);
                sorted.Add(cardsDict[fsvalue[i]][1]);
                sorted.Add(cardsDict[fsvalue[i]][2]);
            }
            List<int> tmpkeys = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                // A four-card key is not equal to 3, so it comes back in this pass, where the > 3
                // branch adds only index 3, its fourth card. Together the two passes place each of
                // its cards once: 8888 plus a lone 5 comes out as 8,8,8, then the fourth 8, then
                // 5.
                if (pair.Value != 3)
                {
                    tmpkeys.Add(pair.Key);
                }
            }
            tmpkeys.Sort();
            // Remaining keys from highest to lowest: singles give their card, four-card keys their
            // fourth card, pairs both cards; keys with exactly three were already placed above.
            for (int i = tmpkeys.Count - 1; i >= 0; i--)
            {
                if (cardsDict[tmpkeys[i]].Count == 1)
                {
                    sorted.Add(cardsDict[tmpkeys[i]][0]);
                }
                else if (cardsDict[tmpkeys[i]].Count > 3)
                {
                    // 取最后那张
                    sorted.Add(cardsDict[tmpkeys[i]][3]);
                }
                else if (cardsDict[tmpkeys[i]].Count == 2)
                {
                    sorted.Add(cardsDict[tmpkeys[i]][0]);
                    sorted.Add(cardsDict[tmpkeys[i]][1]);
                }
            }
            return sorted;
        }

        /// <summary>
        /// Triple-first order as in SortSandai, but the CARDKEYLONG entries are counted and
        /// prepended without being removed from alloutcards, and the grouping loop skips them.
        /// </summary>
        public static List<int> SortSandaiNoLong(List<int> alloutcards)
        {
            List<int> sorted = new List<int>();
            // Counting instead of removing keeps the caller's list whole, which GetAllCardGroup
            // relies on when it reads the same selection twice.
            int longcardcount = DDZLongWangDouCardHelper.GetCardsLongCount(alloutcards);
            for (int i = 0; i < longcardcount; i++)
            {
                sorted.Add(CARDKEYLONG);
            }
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            foreach (int outed in alloutcards)
            {
                if (outed != CARDKEYLONG)
                {
                    if (outed > 51)
                    {
                        keyvalue = outed;
                    }
                    else
                    {
                        keyvalue = (outed % CARDKEYk) + 1;
                    }
                    if (keyvalue < 3)
                    {
                        keyvalue += CARDKEYk;
                    }
                    if (!cardsDict.ContainsKey(keyvalue))
                    {
                        cardsDict.Add(keyvalue, new List<int>());
                        cardsStat.Add(keyvalue, 0);
                    }
                    cardsDict[keyvalue].Add(outed);
                    cardsStat[keyvalue] += 1;
                }
            }

            // 三带一 带二筛选
            List<int> fsvalue = FindSandai(cardsStat, 0);
            for (int i = fsvalue.Count - 1; i >= 0; i--)
            {
                sorted.Add(cardsDict[fsvalue[i]][0]);
                sorted.Add(cardsDict[fsvalue[i]][1]);
                sorted.Add(cardsDict[fsvalue[i]][2]);
            }
            List<int> tmpkeys = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value != 3)
                {
                    tmpkeys.Add(pair.Key);
                }
            }
            tmpkeys.Sort();
            for (int i = tmpkeys.Count - 1; i >= 0; i--)
            {
                if (cardsDict[tmpkeys[i]].Count == 1)
                {
                    sorted.Add(cardsDict[tmpkeys[i]][0]);
                }
                else if (cardsDict[tmpkeys[i]].Count > 3)
                {
                    // 取最后那张
                    sorted.Add(cardsDict[tmpkeys[i]][3]);
                }
                else if (cardsDict[tmpkeys[i]].Count == 2)
                {
                    sorted.Add(cardsDict[tmpkeys[i]][0]);
                    sorted.Add(cardsDict[tmpkeys[i]][1]);
                }
            }

            return sorted;
        }

        /// <summary>
        /// Appends one CARDKEYLONG to sorted for each one found in alloutcards and removes each of
        /// them from alloutcards, so the caller's list is changed. Callers whose grouping loop has
        /// no CARDKEYLONG check depend on this removal.
        /// </summary>
        private static void AddLongFirst(List<int> sorted, List<int> alloutcards)
        {
            int longcardcount = DDZLongWangDouCardHelper.GetCardsLongCount(alloutcards);
            for (int i = 0; i < longcardcount; i++)
            {
                // List.Remove deletes one occurrence per call, so running the loop longcardcount
                // times clears all of them.
                alloutcards.Remove(CARDKEYLONG);
                sorted.Add(CARDKEYLONG);
            }
        }

        /// <summary>
        /// Keys held three or more times whose key exceeds cardvalue, ascending; the ≥ 3 test is
        /// what lets four-card keys take part in the triple block of the Sandai sorts.
        /// </summary>
        private static List<int> FindSandai(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> valuelist = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value >= 3)
                {
                    if (pair.Key > cardvalue)
                    {
                        valuelist.Add(pair.Key);
                    }
                }
            }
            valuelist.Sort();
            return valuelist;
        }

        /// <summary>
        /// True only for exactly eight normal cards forming two adjacent keys held four times each,
        /// e.g. 5555 6666 with any number of CARDKEYLONG entries, and only when key CARDKEYE is
        /// absent. Such a selection passes both the type-9 and the type-12 checks in GetCardType,
        /// so its type depends on the cardTypeId passed there.
        /// </summary>
        public static bool IsNotClearCardType(List<int> allcards)
        {
            int longcardcount = DDZLongWangDouCardHelper.GetCardsLongCount(allcards);
            // CARDKEYLONG entries are excluded from the eight; 5555 6666 plus one of them has nine
            // cards in total and still passes this step.
            if (allcards.Count - longcardcount != 8)
            {
                return false;
            }

            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            int card;
            for (int i = 0; i < allcards.Count; i++)
            {
                card = allcards[i];
                if (card == CARDKEYLONG)
                {
                    continue;
                }
                if (card > 51)
                {
                    keyvalue = card;
                }
                else
                {
                    keyvalue = (card % CARDKEYk) + 1;
                }
                if (keyvalue < 3)
                {
                    keyvalue += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                    cardkeys.Add(keyvalue);
                }
                cardsDict[keyvalue].Add(card);
                cardsStat[keyvalue] += 1;
            }
            cardkeys.Sort();

            // A selection holding key CARDKEYE is rejected before the run test.
            if (cardkeys.IndexOf(CARDKEYE) != -1)
            {
                return false;
            }
            int cardType = 0;
            // With eight cards IsLianZha looks for a run of 8 / 4 = 2 consecutive keys and then
            // requires every key to hold exactly four, which is the only shape that returns true.
            return IsLianZha(cardsStat, cardkeys, out cardType);
        }

        /// <summary>
        /// Splits hlszkeys into runs of values that rise by one in list order and flags each run
        /// holding a key with four or more cards in cardsStat. Example: [3,4,5,6,7,10,11,12,13,14]
        /// gives [3..7] and [10..14]; if key 5 has four cards the flags are true, false. An empty
        /// input gives two empty lists.
        /// </summary>
        public static List<List<int>> GetShunziKeyList(List<int> hlszkeys, Dictionary<int, int> cardsStat, out List<bool> zhaStateList)
        {
            List<List<int>> hlzsKeyList = new List<List<int>>();
            zhaStateList = new List<bool>();
            // -2 can never be followed by a real key, and the i != 0 test also keeps the first key
            // from closing an empty run.
            int before = -2;
            List<int> templist = new List<int>();
            for(var i = 0; i < hlszkeys.Count; ++i)
            {
                int key = hlszkeys[i];

                // A gap closes the current run and starts a new one; the run in progress is added
                // when the final element is reached, so the last run is never lost.
                if (i != 0 && key != before + 1)
                {
                    hlzsKeyList.Add(templist);
                    templist = new List<int>();
                }
                if (templist != null)
                {
                    templist.Add(key);
                    before = key;
                }
                // Flushing at the last index is the only place the final run gets added, since no
                // gap follows it.
                if (i == hlszkeys.Count - 1)
                {
                    hlzsKeyList.Add(templist);
                }
            }

            // One flag per run, starting false and set when any key in that run has four or more
            // cards; flags and runs share indexes, which every reader of zhaStateList relies on.
            for(var i = 0; i < hlzsKeyList.Count; ++i)
            {
                zhaStateList.Add(false);
                foreach (int key in hlzsKeyList[i])
                {
                    if (cardsStat[key] >= 4)
                    {
                        zhaStateList[i] = true;
                    }
                }
            }

            return hlzsKeyList;
        }

        /// <summary>
        /// Lists every straight of five or more consecutive keys in cardKeys, from the longest
        /// length down, each starting above cardvalue and ending no higher than CARDKEYA. A
        /// straight qualifies when at least half its keys, rounded up, hold a single card: it then
        /// goes to the returned list as one card id per key, and its keys are collected in
        /// hlszkeys. Otherwise it goes to bhlsz. Shorter sub-runs are listed as well, so keys 3..8
        /// all held once give [3..8], [3..7] and [4..8].
        /// </summary>
        public static List<List<int>> GetHeliShunziKeys(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, out List<List<int>> bhlsz, out List<int> hlszkeys, int cardvalue = 0)
        {
            List<List<int>> ret = new List<List<int>>();

            int youxiaoshuzistartservervalue = -1;
            int youxiaoCardCount = -1;
            bhlsz = new List<List<int>>();
            hlszkeys = new List<int>();
            // i is the run length; running from the longest down means hlszkeys collects keys in
            // the order of the longest qualifying run first.
            for (int i = cardKeys.Count; i >= 5; i--)
            {
                // With cardvalue 0 this fires only for a length of 15 or more.
                if ((cardvalue + i - 1) >= DDZLongWangDouCardHelper.CARDKEYE)
                {
                    return ret;
                }
                for (int j = 0; j < cardKeys.Count; j++)
                {
                    // Same consecutiveness test as FindShunzi: with sorted, distinct keys, the key
                    // i - 1 positions ahead equals start + i - 1 only when every key between is
                    // present.
                    if (cardKeys[j] > cardvalue && (j + i - 1) < cardKeys.Count && cardKeys[j + i - 1] == (cardKeys[j] + i - 1) && (cardKeys[j] + i - 1) <= DDZLongWangDouCardHelper.CARDKEYA)
                    {
                        // Half the run length rounded up: five keys need three single-card keys,
                        // six need three, seven need four.
                        int minNum = Mathf.CeilToInt(i * (1.0f / 2.0f));
                        int singleCardNum = 0;
                        for (int k = j; k < j + i; k++)
                        {
                            if (cardsDict[cardKeys[k]].Count == 1)
                            {
                                ++singleCardNum;
                            }
                        }
                        // Example: keys 3..7 with counts 1,1,2,1,3 have three singles, meeting the
                        // three required, so the run qualifies; counts 1,2,2,1,3 have two and go
                        // to bhlsz.
                        if (singleCardNum >= minNum)
                        {
                            youxiaoshuzistartservervalue = cardKeys[j];
                            youxiaoCardCount = i;
                            List<int> templist = new List<int>();
                            for (int m = 0; m < youxiaoCardCount; m++)
                            {
                                // Cards are read by key offset from the start, taking the first id
                                // stored under each key, so each list holds card ids in ascending
                                // key order.
                                templist.Add(cardsDict[youxiaoshuzistartservervalue + m][0]);

                                // Overlapping sub-runs revisit the same keys; the IndexOf test
                                // keeps hlszkeys free of duplicates.
                                if (hlszkeys.IndexOf(cardKeys[j] + m) == -1)
                                {
                                    hlszkeys.Add(cardKeys[j] + m);
                                }
                            }
                            ret.Add(templist);
                        }
                        else
                        {
                            // Straights with too few single-card keys are still listed in bhlsz,
                            // one id per key; GetDanShunTipBySort offers them after the qualifying
                            // ones.
                            youxiaoshuzistartservervalue = cardKeys[j];
                            youxiaoCardCount = i;
                            List<int> templist = new List<int>();
                            for (int m = 0; m < youxiaoCardCount; m++)
                            {
                                templist.Add(cardsDict[youxiaoshuzistartservervalue + m][0]);
                            }
                            bhlsz.Add(templist);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Lists every run of three or more consecutive keys each held at least twice, ending below
        /// CARDKEYE, as two card ids per key; ldkeys gathers each key used by any run. Pairs at
        /// keys 5,6,7,8 give [5..8], [5..7] and [6..8], with ldkeys 5,6,7,8.
        /// </summary>
        public static List<List<int>> GetLianduis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> ldkeys)
        {
            ldkeys = new List<int>();
            List<int> hasueyidui = new List<int>();
            // hasueyidui keeps the ascending order of cardKeys, which the value test below depends
            // on.
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 2)
                {
                    hasueyidui.Add(cardKeys[i]);
                }
            }

            List<List<int>> liandui = new List<List<int>>();
            for (int i = 0; i < hasueyidui.Count; i++)
            {
                // j is the run length, tried from the longest possible down to three for every
                // start i.
                for (int j = hasueyidui.Count; j >= 3; j--)
                {
                    // The end key must stay below CARDKEYE, so a run can reach key 14 but not 15;
                    // the index test keeps i + j - 1 inside the list.
                    if ((hasueyidui[i] + j - 1) < DDZLongWangDouCardHelper.CARDKEYE && (i + j - 1) < hasueyidui.Count && hasueyidui[i + j - 1] == (hasueyidui[i] + j - 1))
                    {
                        List<int> templist = new List<int>();

                        for (int k = 0; k < j; k++)
                        {
                            templist.Add(cardsDict[hasueyidui[i] + k][0]);
                            templist.Add(cardsDict[hasueyidui[i] + k][1]);

                            // ldkeys stays free of duplicates although overlapping runs share
                            // keys.
                            if (ldkeys.IndexOf(hasueyidui[i] + k) == -1)
                            {
                                ldkeys.Add(hasueyidui[i] + k);
                            }
                        }
                        liandui.Add(templist);
                    }
                }
            }

            return liandui;
        }

        /// <summary>
        /// Pair runs built only from keys held exactly twice, so a key with three or four cards
        /// breaks a run: pairs at 5 and 6, three cards at 7 and pairs at 8 and 9 give no run, since
        /// neither side reaches three keys.
        /// </summary>
        public static List<List<int>> GetLianduisJust2(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> hasueyidui = new List<int>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                // Exact count 2, unlike GetLianduis, which takes anything from two up.
                if (cardsStat[cardKeys[i]] == 2)
                {
                    hasueyidui.Add(cardKeys[i]);
                }
            }

            List<List<int>> liandui = new List<List<int>>();
            for (int i = 0; i < hasueyidui.Count; i++)
            {
                for (int j = hasueyidui.Count; j >= 3; j--)
                {
                    if ((hasueyidui[i] + j - 1) < DDZLongWangDouCardHelper.CARDKEYE && (i + j - 1) < hasueyidui.Count && hasueyidui[i + j - 1] == (hasueyidui[i] + j - 1))
                    {
                        List<int> templist = new List<int>();

                        for (int k = 0; k < j; k++)
                        {
                            templist.Add(cardsDict[hasueyidui[i] + k][0]);
                            templist.Add(cardsDict[hasueyidui[i] + k][1]);
                        }
                        liandui.Add(templist);
                    }
                }
            }

            return liandui;
        }

        /// <summary>
        /// Pair runs over keys held two or three times, kept only when at least one key in the run
        /// has three cards; each key still gives just its first two ids. With 55 666 77 the run
        /// over keys 5..7 is kept; with 55 66 77 nothing is.
        /// </summary>
        public static List<List<int>> GetLianduisInclude3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> hasueyidui = new List<int>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                // Keys with four or more cards break these runs.
                if (cardsStat[cardKeys[i]] == 2 || cardsStat[cardKeys[i]] == 3)
                {
                    hasueyidui.Add(cardKeys[i]);
                }
            }

            List<List<int>> liandui = new List<List<int>>();
            for (int i = 0; i < hasueyidui.Count; i++)
            {
                for (int j = hasueyidui.Count; j >= 3; j--)
                {
                    if ((hasueyidui[i] + j - 1) < DDZLongWangDouCardHelper.CARDKEYE && (i + j - 1) < hasueyidui.Count && hasueyidui[i + j - 1] == (hasueyidui[i] + j - 1))
                    {
                        List<int> templist = new List<int>();
                        // b3 records whether the run would split a three-card key; runs without
                        // one are left to GetLianduisJust2.
                        bool b3 = false;
                        for (int k = 0; k < j; k++)
                        {
                            templist.Add(cardsDict[hasueyidui[i] + k][0]);
                            templist.Add(cardsDict[hasueyidui[i] + k][1]);
                            if (cardsDict[hasueyidui[i] + k].Count == 3)
                            {
                                b3 = true;
                            }
                        }
                        if (b3)
                        {
                            liandui.Add(templist);
                        }
                    }
                }
            }

            return liandui;
        }

        /// <summary>
        /// Pair runs over keys held two or more times, kept only when some key in the run has
        /// exactly four cards; two ids per key are taken, so that key is split.
        /// </summary>
        public static List<List<int>> GetLianduisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> hasueyidui = new List<int>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 2)
                {
                    hasueyidui.Add(cardKeys[i]);
                }
            }

            List<List<int>> liandui = new List<List<int>>();
            for (int i = 0; i < hasueyidui.Count; i++)
            {
                for (int j = hasueyidui.Count; j >= 3; j--)
                {
                    if ((hasueyidui[i] + j - 1) < DDZLongWangDouCardHelper.CARDKEYE && (i + j - 1) < hasueyidui.Count && hasueyidui[i + j - 1] == (hasueyidui[i] + j - 1))
                    {
                        List<int> templist = new List<int>();
                        bool b4 = false;
                        for (int k = 0; k < j; k++)
                        {
                            templist.Add(cardsDict[hasueyidui[i] + k][0]);
                            templist.Add(cardsDict[hasueyidui[i] + k][1]);
                            // The test reads the card list length in cardsDict, which matches
                            // cardsStat for tables built in this file.
                            if (cardsDict[hasueyidui[i] + k].Count == 4)
                            {
                                b4 = true;
                            }
                        }
                        if (b4)
                        {
                            liandui.Add(templist);
                        }
                    }
                }
            }

            return liandui;
        }

        /// <summary>
        /// Lists every run of two or more consecutive keys each held at least three times, ending
        /// below CARDKEYE, as three card ids per key; fjkeys gathers every key in any run. Many
        /// callers keep only fjkeys, to hold back triples that belong to such runs.
        /// </summary>
        public static List<List<int>> GetFeijis(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, out List<int> fjkeys)
        {
            fjkeys = new List<int>();
            List<int> huasn = new List<int>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                // Counts of three and more both qualify, so a four-card key can sit inside a
                // triple run here.
                if (cardsStat[cardKeys[i]] >= 3)
                {
                    huasn.Add(cardKeys[i]);
                }
            }

            List<List<int>> feiji = new List<List<int>>();
            for (int i = 0; i < huasn.Count; i++)
            {
                for (int j = huasn.Count; j >= 2; j--)
                {
                    // Run length j runs from the longest possible down to two; the end key stays
                    // below CARDKEYE, so key 15 is never part of a run.
                    if ((huasn[i] + j - 1) < DDZLongWangDouCardHelper.CARDKEYE && (i + j - 1) < huasn.Count && huasn[i + j - 1] == (huasn[i] + j - 1))
                    {
                        List<int> templist = new List<int>();

                        for (int k = 0; k < j; k++)
                        {
                            templist.Add(cardsDict[huasn[i] + k][0]);
                            templist.Add(cardsDict[huasn[i] + k][1]);
                            templist.Add(cardsDict[huasn[i] + k][2]);

                            // fjkeys collects each run key once although overlapping runs share
                            // keys.
                            if (fjkeys.IndexOf(huasn[i] + k) == -1)
                            {
                                fjkeys.Add(huasn[i] + k);
                            }
                        }
                        feiji.Add(templist);

                    }
                }
            }
            return feiji;
        }

        /// <summary>
        /// Triple runs limited to keys held exactly three times, so a four-card key breaks the
        /// chain: 555 6666 777 gives nothing here, as keys 5 and 7 are not adjacent.
        /// </summary>
        public static List<List<int>> GetFeijisJust3(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> huasn = new List<int>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] == 3)
                {
                    huasn.Add(cardKeys[i]);
                }
            }

            List<List<int>> feiji = new List<List<int>>();
            for (int i = 0; i < huasn.Count; i++)
            {
                for (int j = huasn.Count; j >= 2; j--)
                {
                    if ((huasn[i] + j - 1) < DDZLongWangDouCardHelper.CARDKEYE && (i + j - 1) < huasn.Count && huasn[i + j - 1] == (huasn[i] + j - 1))
                    {
                        List<int> templist = new List<int>();

                        for (int k = 0; k < j; k++)
                        {
                            templist.Add(cardsDict[huasn[i] + k][0]);
                            templist.Add(cardsDict[huasn[i] + k][1]);
                            templist.Add(cardsDict[huasn[i] + k][2]);
                        }
                        feiji.Add(templist);
                    }
                }
            }
            return feiji;
        }

        /// <summary>
        /// Triple runs over keys held three or more times, kept only when some key in the run has
        /// exactly four cards; each key gives its first three ids, so 555 6666 yields the three
        /// 5-key cards and three of the 6-key cards.
        /// </summary>
        public static List<List<int>> GetFeijisInclude4(List<int> cardKeys, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat)
        {
            List<int> huasn = new List<int>();
            for (int i = 0; i < cardKeys.Count; i++)
            {
                if (cardsStat[cardKeys[i]] >= 3)
                {
                    huasn.Add(cardKeys[i]);
                }
            }

            List<List<int>> feiji = new List<List<int>>();
            for (int i = 0; i < huasn.Count; i++)
            {
                for (int j = huasn.Count; j >= 2; j--)
                {
                    if ((huasn[i] + j - 1) < DDZLongWangDouCardHelper.CARDKEYE && (i + j - 1) < huasn.Count && huasn[i + j - 1] == (huasn[i] + j - 1))
                    {
                        List<int> templist = new List<int>();
                        bool b4 = false;
                        for (int k = 0; k < j; k++)
                        {
                            templist.Add(cardsDict[huasn[i] + k][0]);
                            templist.Add(cardsDict[huasn[i] + k][1]);
                            templist.Add(cardsDict[huasn[i] + k][2]);
                            if (cardsDict[huasn[i] + k].Count == 4)
                            {
                                b4 = true;
                            }
                        }
                        if (b4)
                        {
                            feiji.Add(templist);
                        }
                    }
                }
            }
            return feiji;
        }

        /// <summary>
        /// Count for a key, or 0 when the key is absent, so the triple-run builders can look one
        /// key below and above a run without the dictionary indexer throwing for a missing key.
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
        /// Appends list to addTo unless an equal list is already present, comparing element by
        /// element in order, so [3,16] and [16,3] count as different. Returns addTo itself, not a
        /// new list.
        /// </summary>
        public static List<List<int>> AddListToList(List<List<int>> addTo, List<int> list)
        {
            bool addable = true;
            foreach(List<int> listinner in addTo)
            {
                // Lists of different length cannot match; the scan moves on to the next stored
                // list.
                if(listinner.Count != list.Count)
                {
                    addable = true;
                }
                else
                {
                    addable = false;
                    // The loop ends at the first differing element; if none differs, addable stays
                    // false.
                    for(var i = 0; addable == false && i < list.Count; ++i)
                    {
                        if(listinner[i] != list[i])
                        {
                            addable = true;
                            break;
                        }
                    }
                    // A full match stops the scan with addable false; if no stored list matches,
                    // addable ends true and the list is added.
                    if (addable == false)
                    {
                        break;
                    }
                }
            }
            if(addable)
            {
                addTo.Add(list);
            }
            return addTo;
        }

        /// <summary>
        /// Appends intnum only when absent; the pickers rely on it so one card id is never offered
        /// twice when several passes look at the same key.
        /// </summary>
        private static void AddIntNumToList(List<int> addTo, int intnum)
        {
            if (addTo.IndexOf(intnum) == -1)
            {
                addTo.Add(intnum);
            }
        }

        /// <summary>
        /// Appends longCount CARDKEYLONG entries to tips in place and returns the same list; 0 or
        /// less appends nothing. The builders pass upLongCardCount for a tip that matches the
        /// previous play's count and upLongCardCount + 1 for one that wins by holding more of them.
        /// </summary>
        private static List<int> AddILongToTips(List<int> tips, int longCount)
        {
            for (int i = 0; i < longCount; i++)
            {
                tips.Add(CARDKEYLONG);
            }
            return tips;
        }

        /// <summary>
        /// Appends a four-card tip for each key held exactly four times, in cardkeys order, then
        /// [52, 53] when hasWangzha is set. No CARDKEYLONG entries are added to these tips.
        /// </summary>
        private static void AddZhaDanToTips(List<List<int>> allTips, Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, bool hasWangzha)
        {
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] == 4)
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    tip.Add(cardsDict[key][1]);
                    tip.Add(cardsDict[key][2]);
                    tip.Add(cardsDict[key][3]);
                    allTips.Add(tip);
                }
            }
            // The caller decides hasWangzha from its own key list, so this helper never checks the
            // pair itself.
            if (hasWangzha)
            {
                List<int> tip = new List<int>();
                tip.Add(CARDKEYXW);
                tip.Add(CARDKEYDW);
                allTips.Add(tip);
            }
        }

        /// <summary>
        /// Sends type 1 to GetDanTip and type 2 to GetDuiZiTip; every other type returns null.
        /// </summary>
        public static List<List<int>> CheckLongDanOrDui(List<int> allcards, List<int> upcards, int outedCardType)
        {
            List<List<int>> tip = null;
            switch (outedCardType)
            {
                case 1:
                    tip = GetDanTip(allcards, upcards, outedCardType);
                    break;
                case 2:
                    tip = GetDuiZiTip(allcards, upcards, outedCardType);
                    break;
            }
            return tip;
        }

        /// <summary>
        /// Answers a single (type 1) only with a play that depends on CARDKEYLONG entries, and only
        /// when no plain single could answer. Null is returned when the hand has no more
        /// CARDKEYLONG entries than upcards, when any single-card key other than 52 and 53 beats
        /// the previous key, or, without both 52 and 53, when either of them beats it. Otherwise
        /// the result is two lists: the lowest single-card key's card, then upLongCardCount + 1
        /// CARDKEYLONG entries. Example: previous key 14 with none of them, singles at keys 5 and 9
        /// and one CARDKEYLONG → [card of key 5], [10000].
        /// </summary>
        public static List<List<int>> GetDanTip(List<int> allcards, List<int> upcards, int outedCardType)
        {
            int upLongCardCount = DDZLongWangDouCardHelper.GetCardsLongCount(upcards);
            int myLongCardCount = DDZLongWangDouCardHelper.GetCardsLongCount(allcards);
            // Winning on CARDKEYLONG count needs strictly more of them than upcards holds.
            if (myLongCardCount <= upLongCardCount)
            {
                return null;
            }
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            foreach (int card in allcards)
            {
                // CARDKEYLONG entries are left out of the grouping; their count was taken above.
                if (card == CARDKEYLONG)
                {
                    continue;
                }
                keyvalue = (card % CARDKEYk) + 1;
                if (card > 51)
                {
                    keyvalue = card;
                }
                else
                {
                    keyvalue = (card % CARDKEYk) + 1;
                }
                if (keyvalue < 3)
                {
                    keyvalue += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                    cardkeys.Add(keyvalue);
                }
                cardsDict[keyvalue].Add(card);
                cardsStat[keyvalue] += 1;
            }
            cardkeys.Sort();

            // 轮到本家出牌，要分析上家牌发牌情况，决定自己的牌是否要不起
            int upcardvalue = GetCardsValue(upcards, outedCardType);
            // True only when both 52 and 53 are held; then neither is offered as a single, keeping
            // the pair intact.
            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            List<int> allTips = new List<int>();
            List<int> feijikeys = new List<int>();
            List<List<int>> feijis = GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);
            // Any single-card key above upcardvalue means an ordinary answer exists, so this
            // helper returns null and leaves it to the normal tips.
            foreach (int key in cardkeys)
            {
                if (key > upcardvalue && key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 1 && allTips.IndexOf(key) == -1)
                {
                    return null;
                }
            }
            // Without the pair, a lone 52 or 53 above upcardvalue is an ordinary answer too, and
            // null is returned.
            if (!hasWangzha)
            {
                List<int> tmplist = new List<int>();
                if (CARDKEYXW > upcardvalue && cardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    return null;
                }
                if (CARDKEYDW > upcardvalue && cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    return null;
                }
            }

            List<List<int>> orderAllTips = new List<List<int>>();

            // cardkeys ascends, so the first match is the lowest single-card key; the method
            // returns right after building its two lists.
            foreach (int key in cardkeys)
            {
                if (key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 1 && allTips.IndexOf(key) == -1)
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    orderAllTips.Add(tip);
                    List<int> tip2 = new List<int>();
                    AddILongToTips(tip2, upLongCardCount + 1);
                    orderAllTips.Add(tip2);   //提示长牌
                    return orderAllTips;
                }
            }

            // No plain single found: a lone 52 is tried first, then a lone 53, each followed by
            // the CARDKEYLONG list.
            if (!hasWangzha)
            {
                List<int> tip = new List<int>();
                if (cardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    tip.Add(CARDKEYXW);
                    orderAllTips.Add(tip);
                    List<int> tip2 = new List<int>();
                    AddILongToTips(tip2, upLongCardCount + 1);
                    orderAllTips.Add(tip2);   //提示长牌
                    return orderAllTips;
                }
                if (cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    tip.Add(CARDKEYDW);
                    orderAllTips.Add(tip);
                    List<int> tip2 = new List<int>();
                    AddILongToTips(tip2, upLongCardCount + 1);
                    orderAllTips.Add(tip2);   //提示长牌
                    return orderAllTips;
                }
            }

            // No single card and no lone 52 or 53: nothing to offer.
            return null;
        }

        /// <summary>
        /// Pair counterpart of GetDanTip: null unless the hand has more CARDKEYLONG entries than
        /// upcards and no key held exactly twice beats upcardvalue. Then the lowest key held
        /// exactly twice, 52 and 53 excluded, is returned with its two ids in descending order,
        /// followed by a list of upLongCardCount + 1 CARDKEYLONG entries; null when no such pair
        /// exists.
        /// </summary>
        public static List<List<int>> GetDuiZiTip(List<int> allcards, List<int> upcards, int outedCardType)
        {
            int upLongCardCount = DDZLongWangDouCardHelper.GetCardsLongCount(upcards);
            int myLongCardCount = DDZLongWangDouCardHelper.GetCardsLongCount(allcards);
            if (myLongCardCount <= upLongCardCount)
            {
                return null;
            }

            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            foreach (int card in allcards)
            {
                if (card == CARDKEYLONG)
                {
                    continue;
                }
                keyvalue = (card % CARDKEYk) + 1;
                if (card > 51)
                {
                    keyvalue = card;
                }
                else
                {
                    keyvalue = (card % CARDKEYk) + 1;
                }
                if (keyvalue < 3)
                {
                    keyvalue += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                    cardkeys.Add(keyvalue);
                }
                cardsDict[keyvalue].Add(card);
                cardsStat[keyvalue] += 1;
            }
            cardkeys.Sort();

            // 轮到本家出牌，要分析上家牌发牌情况，决定自己的牌是否要不起
            int upcardvalue = GetCardsValue(upcards, outedCardType);
            List<int> hlszkeys = new List<int>();
            List<int> allTips = new List<int>();
            List<int> feijikeys = new List<int>();
            List<List<int>> feijis = GetFeijis(cardkeys, cardsDict, cardsStat, out feijikeys);
            // Any pair above upcardvalue means an ordinary answer exists, so this helper gives way
            // with null.
            foreach (int key in cardkeys)
            {
                if (key > upcardvalue && cardsStat[key] == 2 && allTips.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                {
                    return null;
                }
            }

            // 开始对牌有效的提示
            List<List<int>> orderAllTips = new List<List<int>>();

            // Lowest pair first because cardkeys ascends; three- and four-card keys are not split
            // here.
            foreach (int key in cardkeys)
            {
                if (key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 2 && allTips.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    tip.Add(cardsDict[key][1]);
                    // Both ids go out in descending order, e.g. 21 and 8 become [21, 8].
                    tip.Sort((int a, int b) => { return b.CompareTo(a); });
                    orderAllTips.Add(tip);
                    List<int> tip2 = new List<int>();
                    AddILongToTips(tip2, upLongCardCount + 1);
                    orderAllTips.Add(tip2);   //提示长牌
                    return orderAllTips;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the ordered single-card hint list against a previous single of key cardvalue.
        /// With fewer CARDKEYLONG entries than the previous play it offers only four-card groups
        /// and the 52+53 pair. Otherwise the order is: plain singles above cardvalue, a lone 52 or
        /// 53, every plain single again with one more CARDKEYLONG when the hand has extra, cards
        /// split from larger groups by ChaiDanPai, then four-card groups and the pair. If all of
        /// that is empty and the hand has extra CARDKEYLONG entries, ChaiDanPai runs again
        /// accepting any key.
        /// </summary>
        public static List<List<int>> GetDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();
            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Fewer CARDKEYLONG entries than the previous play can only be overcome by these
            // groups, which carry none.
            if (myLongCardCount < upLongCardCount)
            {
                AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
                return allTips;
            }

            // 炸弹找出来，要过滤
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlszkeys = new List<List<int>>();
            List<bool> zhaStateList = new List<bool>();
            // hlszkeys holds the keys of qualifying straights (see GetHeliShunziKeys), hlzskeyList
            // splits them into consecutive runs, and zhaStateList flags runs containing a key with
            // four or more cards. Cards of qualifying straights are kept out of the plain-single
            // pass.
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlszkeys, out hlszkeys);
            List<List<int>> hlzskeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);

            // 处理连对
            List<int> ldkeys = new List<int>();
            // ldkeys marks keys in pair runs of three or more; their cards are offered only late.
            List<List<int>> liandui = GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            // 处理飞机
            List<int> fjkeys = new List<int>();

            // Offers one card split from larger groups, in this order: pair keys outside pair runs
            // and straights; keys of flagged straights with 1, then 2, then 3 cards; free triples;
            // keys of unflagged straights with 2, then 3, then 1 card; pair-run keys with 2, then
            // 3 cards; triples inside triple runs. AddListToList skips tips already listed. fjkeys
            // is read when this runs, which is after GetFeijis has filled it.
            void ChaiDanPai(int state)
            {
                // state 1 uses -1, below every key (the smallest is 3), so every key passes the
                // bar.
                int tmpCardValue = state == 0 ? cardvalue : -1;
                // state 1 also asks for one more CARDKEYLONG than the previous play, the only way
                // an unrestricted key can win.
                int tmpUpLongCardCount = state == 0 ? upLongCardCount : upLongCardCount + 1;

                // 对牌，都不需要特殊对待
                foreach (int key in cardkeys)
                {
                    // Pair keys not inside a pair run or qualifying straight give up one card.
                    if (key > tmpCardValue && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        AddILongToTips(tip, tmpUpLongCardCount);
                        DDZLongWangDouCardHelper.AddListToList(allTips, tip);
                    }
                }
                // 三条存留可能存在，比如：3，4，8，8，8（中间有短少张数的4。。7），要取出里边的三带二里边的三条，拆开单独看
                for (int i = 0; i < 3; i++)
                {
                    // Outer i = 0, 1, 2 looks for count 1, 2, 3 in turn, so within flagged
                    // straights single-card keys come before pairs and pairs before triples.
                    for (int j = 0; j < hlzskeyList.Count; j++)
                    {
                        foreach (int key in hlzskeyList[j])
                        {
                            if (key > tmpCardValue && cardsStat[key] == (i + 1) && zhaStateList[j])
                            {
                                List<int> tip = new List<int>();
                                tip.Add(cardsDict[key][0]);
                                AddILongToTips(tip, tmpUpLongCardCount);
                                DDZLongWangDouCardHelper.AddListToList(allTips, tip);
                            }
                        }
                    }
                }
                // 三条不需要特殊对待
                foreach (int key in cardkeys)
                {
                    // Free triples: exactly three cards, outside pair runs, triple runs and
                    // qualifying straights.
                    if (key > tmpCardValue && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        AddILongToTips(tip, tmpUpLongCardCount);
                        DDZLongWangDouCardHelper.AddListToList(allTips, tip);
                    }
                }
                // 双张存留可能存在，比如：3，4，8，8，8（中间有短少张数的4。。7），要取出里边的三带二里边的对子处理，拆开单独看
                for (int j = 0; j < hlzskeyList.Count; j++)
                {
                    // Keys of straights without a four-card key, two-card keys first.
                    foreach (int key in hlzskeyList[j])
                    {
                        if (key > tmpCardValue && cardsStat[key] == 2 && zhaStateList[j] == false)
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            AddILongToTips(tip, tmpUpLongCardCount);
                            DDZLongWangDouCardHelper.AddListToList(allTips, tip);
                        }
                    }
                }
                // Then three-card keys of those straights.
                for (int j = 0; j < hlzskeyList.Count; j++)
                {
                    foreach (int key in hlzskeyList[j])
                    {
                        if (key > tmpCardValue && cardsStat[key] == 3 && zhaStateList[j] == false)
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            AddILongToTips(tip, tmpUpLongCardCount);
                            DDZLongWangDouCardHelper.AddListToList(allTips, tip);
                        }
                    }
                }
                // Then their single-card keys, which are withheld from the plain-single pass
                // because they belong to a qualifying straight.
                for (int j = 0; j < hlzskeyList.Count; j++)
                {
                    foreach (int key in hlzskeyList[j])
                    {
                        if (key > tmpCardValue && cardsStat[key] == 1 && zhaStateList[j] == false)
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            AddILongToTips(tip, tmpUpLongCardCount);
                            DDZLongWangDouCardHelper.AddListToList(allTips, tip);
                        }
                    }
                }

                // 连对，都不需要特殊对待
                foreach (int key in ldkeys)
                {
                    // Pair-run keys are offered only after every straight, two-card keys before
                    // three-card keys.
                    if (key > tmpCardValue && cardsStat[key] == 2)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        AddILongToTips(tip, tmpUpLongCardCount);
                        DDZLongWangDouCardHelper.AddListToList(allTips, tip);
                    }
                }
                // 连对，不需要特殊对待
                foreach (int key in ldkeys)
                {
                    // Three-card keys that sit inside a pair run.
                    if (key > tmpCardValue && cardsStat[key] == 3)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        AddILongToTips(tip, tmpUpLongCardCount);
                        DDZLongWangDouCardHelper.AddListToList(allTips, tip);
                    }
                }
                // 飞机，都不需要特殊对待
                foreach (int key in cardkeys)
                {
                    // Triples inside triple runs come last among the splits.
                    if (key > tmpCardValue && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        AddILongToTips(tip, tmpUpLongCardCount);
                        DDZLongWangDouCardHelper.AddListToList(allTips, tip);
                    }
                }
            }

            // Fills fjkeys through the out parameter; ChaiDanPai captures the variable, so this
            // call has to come before ChaiDanPai(0) or its triple-run filters would see an empty
            // list.
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            foreach (int key in cardkeys)
            {
                // Plain singles above the previous key: not 52 or 53 and not part of a qualifying
                // straight. These are added without the duplicate check the split passes use.
                if (key > cardvalue && key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1)
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    AddILongToTips(tip, upLongCardCount);
                    allTips.Add(tip);
                }
            }

            // When the pair is not held, only one of 52 and 53 is offered, 52 first.
            if (!hasWangzha)
            {
                List<int> tmplist = new List<int>();
                if (CARDKEYXW > cardvalue && cardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    tmplist.Add(CARDKEYXW);
                    AddILongToTips(tmplist, upLongCardCount);
                    allTips.Add(tmplist);
                }
                else if (CARDKEYDW > cardvalue && cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    tmplist.Add(CARDKEYDW);
                    AddILongToTips(tmplist, upLongCardCount);
                    allTips.Add(tmplist);
                }
            }

            // With more CARDKEYLONG entries than the previous play, every plain single qualifies
            // whatever its key, so there is no cardvalue bar and one extra CARDKEYLONG is
            // appended.
            if (myLongCardCount > upLongCardCount)
            {
                foreach (int key in cardkeys)
                {
                    if (key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        AddILongToTips(tip, upLongCardCount + 1);
                        allTips.Add(tip);
                    }
                }
                if (!hasWangzha)
                {
                    List<int> tmplist = new List<int>();
                    if (CARDKEYXW > cardvalue && cardkeys.IndexOf(CARDKEYXW) != -1)
                    {
                        tmplist.Add(CARDKEYXW);
                        AddILongToTips(tmplist, upLongCardCount + 1);
                        allTips.Add(tmplist);
                    }
                    else if (CARDKEYDW > cardvalue && cardkeys.IndexOf(CARDKEYDW) != -1)
                    {
                        tmplist.Add(CARDKEYDW);
                        AddILongToTips(tmplist, upLongCardCount + 1);
                        allTips.Add(tmplist);
                    }
                }
            }

            // Splits come after the intact singles, and four-card groups after the splits.
            ChaiDanPai(0);
            AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
            // The key-free fallback runs only if even the four-card groups and the pair gave
            // nothing.
            if (allTips.Count < 1 && myLongCardCount > upLongCardCount)
            {
                // 没牌可提了
                ChaiDanPai(1);
            }

            return allTips;
        }

        /// <summary>
        /// Pair counterpart of GetDanTipBySort. With fewer CARDKEYLONG entries than the previous
        /// play it yields only four-card groups and the pair. Otherwise: plain pairs above
        /// cardvalue, all plain pairs with one extra CARDKEYLONG when the hand has more, pairs
        /// split out by ChaiDuiZi, then four-card groups and the pair; a ChaiDuiZi pass without the
        /// key bar is the last resort.
        /// </summary>
        public static List<List<int>> GetDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();
            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Fewer CARDKEYLONG entries than the previous play leave only the four-card groups and
            // the pair.
            if (myLongCardCount < upLongCardCount)
            {
                AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
                return allTips;
            }

            // 炸弹找出来，要过滤
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlszkeys = new List<List<int>>();
            List<bool> zhaStateList = new List<bool>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlszkeys, out hlszkeys);
            List<List<int>> hlzskeyList = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);

            // 处理连对
            List<int> ldkeys = new List<int>();
            List<List<int>> liandui = GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            // 处理飞机
            List<int> fjkeys = new List<int>();

            // Offers two cards split from larger groups: keys of flagged straights with 2, then 3
            // cards; free triples; keys of unflagged straights with 3, then 2 cards; pair-run keys
            // with 2, then 3 cards; triples inside triple runs. state works as in ChaiDanPai: 1
            // drops the key bar and appends one more CARDKEYLONG.
            void ChaiDuiZi(int state)
            {
                // -1 lets every key pass in the fallback pass.
                int tmpCardValue = state == 0 ? cardvalue : -1;
                int tmpUpLongCardCount = state == 0 ? upLongCardCount : upLongCardCount + 1;

                // 三带二双，体积最大，需要拆对
                for (int j = 0; j < hlzskeyList.Count; j++)
                {
                    // Single-card keys of a flagged straight cannot give a pair, so these passes
                    // start at count 2.
                    foreach (int key in hlzskeyList[j])
                    {
                        if (key > tmpCardValue && cardsStat[key] == 2 && zhaStateList[j])
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            AddILongToTips(tip, tmpUpLongCardCount);
                            AddListToList(allTips, tip);
                        }
                    }
                }
                // Three-card keys of flagged straights give their first two cards.
                for (int j = 0; j < hlzskeyList.Count; j++)
                {
                    foreach (int key in hlzskeyList[j])
                    {
                        if (key > tmpCardValue && cardsStat[key] == 3 && zhaStateList[j])
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            AddILongToTips(tip, tmpUpLongCardCount);
                            AddListToList(allTips, tip);
                        }
                    }
                }
                // Free triples give two of their three cards.
                foreach (int key in cardkeys)
                {
                    if (key > tmpCardValue && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        AddILongToTips(tip, tmpUpLongCardCount);
                        AddListToList(allTips, tip);
                    }
                }
                // Unflagged straights: three-card keys before two-card keys, the reverse of the
                // flagged ones.
                for (int j = 0; j < hlzskeyList.Count; j++)
                {
                    foreach (int key in hlzskeyList[j])
                    {
                        if (key > tmpCardValue && cardsStat[key] == 3 && zhaStateList[j] == false)
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            AddILongToTips(tip, tmpUpLongCardCount);
                            AddListToList(allTips, tip);
                        }
                    }
                }
                // Two-card keys of unflagged straights.
                for (int j = 0; j < hlzskeyList.Count; j++)
                {
                    foreach (int key in hlzskeyList[j])
                    {
                        if (key > tmpCardValue && cardsStat[key] == 2 && zhaStateList[j] == false)
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            AddILongToTips(tip, tmpUpLongCardCount);
                            AddListToList(allTips, tip);
                        }
                    }
                }
                // Pair-run keys with two cards break a pair run, so they come after all straight
                // and triple splits.
                if (ldkeys.Count > 0)
                {
                    foreach (int key in ldkeys)
                    {
                        if (key > tmpCardValue && cardsStat[key] == 2)
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            AddILongToTips(tip, tmpUpLongCardCount);
                            AddListToList(allTips, tip);
                        }
                    }
                }

                // Three-card keys inside pair runs.
                if (ldkeys.Count > 0)
                {
                    foreach (int key in ldkeys)
                    {
                        if (key > tmpCardValue && cardsStat[key] == 3)
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            DDZLongWangDouCardHelper.AddILongToTips(tip, tmpUpLongCardCount);
                            DDZLongWangDouCardHelper.AddListToList(allTips, tip);
                        }
                    }
                }
                // Triples inside triple runs are the last source.
                if (fjkeys.Count > 0)
                {
                    foreach (int key in fjkeys)
                    {
                        if (key > tmpCardValue && cardsStat[key] == 3)
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            AddILongToTips(tip, tmpUpLongCardCount);
                            AddListToList(allTips, tip);
                        }
                    }
                }
            }

            // As in the single builder, fjkeys has to be filled before ChaiDuiZi runs, because the
            // local function reads the captured variable.
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            foreach (int key in cardkeys)
            {
                // Plain pairs: exactly two cards, outside pair runs and qualifying straights,
                // above the previous key.
                if (key > cardvalue && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    tip.Add(cardsDict[key][1]);
                    AddILongToTips(tip, upLongCardCount);
                    allTips.Add(tip);
                }
            }

            // More CARDKEYLONG entries let any plain pair answer, so there is no key bar here.
            if (myLongCardCount > upLongCardCount)
            {
                foreach (int key in cardkeys)
                {
                    if (cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        AddILongToTips(tip, upLongCardCount + 1);
                        allTips.Add(tip);
                    }
                }
            }

            // Splits follow the intact pairs; four-card groups follow the splits.
            ChaiDuiZi(0);
            AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
            // The fallback runs only when nothing at all was listed, four-card groups and the pair
            // included.
            if (allTips.Count < 1 && myLongCardCount > upLongCardCount)
            {
                // 没牌可提了
                ChaiDuiZi(1);
            }

            return allTips;
        }

        /// <summary>
        /// Triple hints. Order: free triples above cardvalue (exactly three cards, not in a triple
        /// run); every free triple with one more CARDKEYLONG when the hand has more; triples inside
        /// triple runs above cardvalue; four-card groups and the pair. If nothing qualified and the
        /// hand has extra CARDKEYLONG entries, triple-run triples are offered with one more. A
        /// four-card key is never split into a triple here.
        /// </summary>
        public static List<List<int>> GetSanzhangTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();
            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            if (myLongCardCount < upLongCardCount)
            {
                AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
                return allTips;
            }

            // 炸弹找出来，要过滤
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlszkeys = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlszkeys, out hlszkeys);

            // 处理连对
            List<int> ldkeys = new List<int>();
            // Only fjkeys from these calls is read below.
            List<List<int>> liandui = GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            // 处理飞机
            List<int> fjkeys = new List<int>();
            List<List<int>> feijis = GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            // 三条不需要特殊对待
            foreach (int key in cardkeys)
            {
                // Triples in triple runs are held back so the runs stay whole unless nothing else
                // fits.
                if (key > cardvalue && cardsStat[key] == 3 && fjkeys.IndexOf(key) == -1)
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    tip.Add(cardsDict[key][1]);
                    tip.Add(cardsDict[key][2]);
                    AddILongToTips(tip, upLongCardCount);
                    allTips.Add(tip);
                }
            }
            // With more CARDKEYLONG entries every free triple qualifies, whatever its key.
            if (myLongCardCount > upLongCardCount)
            {
                foreach (int key in cardkeys)
                {
                    if (cardsStat[key] == 3 && fjkeys.IndexOf(key) == -1)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        tip.Add(cardsDict[key][2]);
                        AddILongToTips(tip, upLongCardCount + 1);
                        allTips.Add(tip);
                    }
                }
            }
            // Triples inside triple runs, above the previous key.
            foreach (int key in cardkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    tip.Add(cardsDict[key][1]);
                    tip.Add(cardsDict[key][2]);
                    AddILongToTips(tip, upLongCardCount);
                    allTips.Add(tip);
                }
            }

            // Four-card groups and the pair come after every plain triple.
            AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);

            // Last resort: triple-run triples at any key, relying on one more CARDKEYLONG.
            if (allTips.Count < 1 && myLongCardCount > upLongCardCount)
            {
                foreach (int key in cardkeys)
                {
                    if (cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        tip.Add(cardsDict[key][2]);
                        AddILongToTips(tip, upLongCardCount + 1);
                        allTips.Add(tip);
                    }
                }
            }

            return allTips;
        }

        #region 三带二单的东西
        /// <summary>
        /// Picks one attached card for the triple at key _exceptCard, returned as a one-element
        /// list, or an empty list when that key has fewer than three cards or nothing qualifies. It
        /// takes the triple out of the tables returned by GameUtils.Clone, recomputes straights,
        /// pair runs and triple runs on what is left, and returns the first card found, searching
        /// from the least to the most disruptive source.
        /// </summary>
        public static List<int> choiceDanzhangForSandai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            List<int> ret = new List<int>();

            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);

            // A key with fewer than three cards cannot supply the triple, so nothing is chosen.
            if (cardsStat[_exceptCard] < 3)
            {
                return ret;
            }

            // Three cards come out; a key left at zero is dropped from cardsDict and cardkeys,
            // otherwise its first three ids are removed, so cardsDict stays aligned with cardsStat
            // for the analysis below.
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
            List<List<int>> bhlszkeys = new List<List<int>>();
            // hlzskeyList holds card-id lists of qualifying straights; hlzskeyList2 holds the same
            // keys split into key runs with their flags, and the passes below read the latter.
            List<List<int>> hlzskeyList = GetHeliShunziKeys(cardkeys, cardsDict, out bhlszkeys, out hlszkeys);
            List<bool> zhaStateList = new List<bool>();
            List<List<int>> hlzskeyList2 = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            // 处理连对
            List<int> ldkeys = new List<int>();
            List<List<int>> liandui = GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            // 处理飞机
            List<int> fjkeys = new List<int>();
            List<List<int>> feijis = GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            // Computed after the triple is gone, from the remaining keys.
            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;

            foreach (int key in cardkeys)
            {
                // key != _exceptCard matters when that key had four cards: one card is left under
                // it and must not be picked as the triple's own attached card.
                if (key != _exceptCard && key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1)
                {
                    ret.Add(cardsDict[key][0]);
                    return ret;
                }
            }
            // A lone 52 or 53 comes next, 52 first; when both are held they stay together and
            // neither is used.
            if (!hasWangzha)
            {
                if (cardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    ret.Add(CARDKEYXW);
                    return ret;
                }
                else if (cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    ret.Add(CARDKEYDW);
                    return ret;
                }
            }



            // 处理连对
            foreach (int key in cardkeys)
            {
                // Plain pair keys give one of their two cards.
                if (key != _exceptCard && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                {
                    ret.Add(cardsDict[key][0]);
                    return ret;
                }
            }

            // 处理带三条，优先
            for (int i = 0; i < 3; i++)
            {
                // Flagged straights, by count 1, then 2, then 3 (i + 1).
                for (int j = 0; j < hlzskeyList2.Count; j++)
                {
                    foreach (int key in hlzskeyList2[j])
                    {
                        if (key != _exceptCard && cardsStat[key] == (i + 1) && zhaStateList[j])
                        {
                            ret.Add(cardsDict[key][0]);
                            return ret;
                        }
                    }
                }
            }
            // Free triples give one card.
            foreach (int key in cardkeys)
            {
                if (key != _exceptCard && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                {
                    ret.Add(cardsDict[key][0]);
                    return ret;
                }
            }
            // Unflagged straights: two-card keys, then three-card keys, then single-card keys.
            for (int j = 0; j < hlzskeyList2.Count; j++)
            {
                foreach (int key in hlzskeyList2[j])
                {
                    if (key != _exceptCard && cardsStat[key] == 2 && zhaStateList[j] == false)
                    {
                        ret.Add(cardsDict[key][0]);
                        return ret;
                    }
                }
            }
            for (int j = 0; j < hlzskeyList2.Count; j++)
            {
                foreach (int key in hlzskeyList2[j])
                {
                    if (key != _exceptCard && cardsStat[key] == 3 && zhaStateList[j] == false)
                    {
                        ret.Add(cardsDict[key][0]);
                        return ret;
                    }
                }
            }
            for (int j = 0; j < hlzskeyList2.Count; j++)
            {
                foreach (int key in hlzskeyList2[j])
                {
                    if (key != _exceptCard && cardsStat[key] == 1 && zhaStateList[j] == false)
                    {
                        ret.Add(cardsDict[key][0]);
                        return ret;
                    }
                }
            }
            // Pair-run keys with two, then three cards.
            foreach (int key in ldkeys)
            {
                if (key != _exceptCard && cardsStat[key] == 2)
                {
                    ret.Add(cardsDict[key][0]);
                    return ret;
                }
            }
            foreach (int key in ldkeys)
            {
                if (key != _exceptCard && cardsStat[key] == 3)
                {
                    ret.Add(cardsDict[key][0]);
                    return ret;
                }
            }
            // Triples inside triple runs are the last source; past this point an empty list is
            // returned.
            foreach (int key in cardkeys)
            {
                if (key != _exceptCard && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                {
                    ret.Add(cardsDict[key][0]);
                    return ret;
                }
            }

            // 此处无单张和王2个，因为已经是筛选过的牌组，如果无单牌，那么获取其它的4张或者6张、8张或者是5、7、9、10张或者是王炸
            // 王炸不用考虑、因为处理三带二单的后续标准提示内容中已经包括王炸提示，此处不需要处理。

            return ret;
        }

        /// <summary>
        /// Hints for a triple with one attached card. Each triple is a key held exactly three
        /// times; the attached card comes from choiceDanzhangForSandai, and a tip is made only when
        /// that card's key differs from the triple's. Order: free triples above cardvalue; every
        /// free triple with one more CARDKEYLONG when the hand has more; triples in triple runs
        /// above cardvalue; four-card groups and the pair; then, if still empty, triple-run triples
        /// with one more CARDKEYLONG. With fewer CARDKEYLONG entries than the previous play only
        /// four-card groups and the pair are offered.
        /// </summary>
        public static List<List<int>> GetSanDai1TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();

            // 调用三带二获得处对，次对中提取的单牌, return这个List的第一个元素


            List<int> ret = new List<int>();
            // fjkeys is filled first so every pass below can tell triples inside triple runs from
            // free ones.
            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Fewer CARDKEYLONG entries than the previous play: only four-card groups and the
            // pair, which carry none.
            if (myLongCardCount < upLongCardCount)
            {
                AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
                return allTips;
            }

            // Free triples above the previous key; exactly three, so four-card keys are not split
            // into triples here.
            foreach (int key in cardkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3 && fjkeys.IndexOf(key) == -1)
                {

                    // An empty result simply produces no tip for this key.
                    List<int> kickout = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key);
                    foreach (int ko in kickout)
                    {
                        // GetCardKey turns the attached id back into a key for this comparison; 52
                        // and 53 keep those values and never match a triple key.
                        if (key != GetCardKey(ko))
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            tip.Add(cardsDict[key][2]);
                            tip.Add(ko);
                            AddILongToTips(tip, upLongCardCount);
                            allTips.Add(tip);
                        }
                    }
                }
            }
            // With more CARDKEYLONG entries the key bar is dropped and every free triple is tried
            // with one more of them.
            if (myLongCardCount > upLongCardCount)
            {
                // 可以打长牌的情况
                foreach (int key in cardkeys)
                {
                    if (cardsStat[key] == 3 && fjkeys.IndexOf(key) == -1)
                    {
                        List<int> kickout = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key);
                        foreach (int ko in kickout)
                        {
                            if (key != GetCardKey(ko))
                            {
                                List<int> tip = new List<int>();
                                tip.Add(cardsDict[key][0]);
                                tip.Add(cardsDict[key][1]);
                                tip.Add(cardsDict[key][2]);
                                tip.Add(ko);
                                AddILongToTips(tip, upLongCardCount + 1);
                                allTips.Add(tip);
                            }
                        }
                    }
                }
            }
            // Triples inside triple runs, above the previous key, come after every free triple.
            foreach (int key in cardkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                {
                    List<int> kickout = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key);
                    foreach (int ko in kickout)
                    {
                        if (key != GetCardKey(ko))
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            tip.Add(cardsDict[key][2]);
                            tip.Add(ko);
                            AddILongToTips(tip, upLongCardCount);
                            allTips.Add(tip);
                        }
                    }
                }
            }

            int debugInfo = allTips.Count;
            // Four-card groups and the pair follow all triple-based tips.
            AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);

            // Last resort: triple-run triples at any key with one more CARDKEYLONG.
            if (allTips.Count < 1 && myLongCardCount > upLongCardCount)
            {
                foreach (int key in cardkeys)
                {
                    if (cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                    {
                        List<int> kickout = choiceDanzhangForSandai(cardsDict, cardsStat, cardkeys, key);
                        foreach (int ko in kickout)
                        {
                            if (key != GetCardKey(ko))
                            {
                                List<int> tip = new List<int>();
                                tip.Add(cardsDict[key][0]);
                                tip.Add(cardsDict[key][1]);
                                tip.Add(cardsDict[key][2]);
                                tip.Add(ko);
                                AddILongToTips(tip, upLongCardCount + 1);
                                allTips.Add(tip);
                            }
                        }
                    }
                }
            }

            return allTips;
        }
        #endregion

        #region 三带二对的东西
        /// <summary>
        /// Picks pair cards for a triple with a pair (isSandai true: three cards removed, one pair,
        /// two ids wanted) or for four with two pairs (false: four removed, two pairs, four ids).
        /// The main group is removed from the cloned tables and the rest re-analysed; pairs are
        /// then taken two ids at a time from: plain pairs, flagged straights with 2 then 3 cards,
        /// free triples, unflagged straights with 3 then 2 cards, pair-run keys with 2 then 3
        /// cards, and triple-run keys. Fewer ids than wanted come back when the hand runs short;
        /// callers check the length.
        /// </summary>
        public static List<int> choiceDuiForSidaiOrSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard, bool isSandai)
        {
            // minSubtract is how many cards the main group takes from _exceptCard, outcardnum how
            // many attached ids are wanted.
            int minSubtract = isSandai ? 3 : 4;
            int outcardnum = isSandai ? 2 : 4;
            List<int> ret = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);

            // Too few cards under _exceptCard for the main group: nothing is chosen.
            if (cardsStat[_exceptCard] < minSubtract)
            {
                return ret;
            }

            // Removes the main group; an emptied key leaves cardsDict and cardkeys, otherwise its
            // first minSubtract ids go.
            cardsStat[_exceptCard] -= minSubtract;
            if (cardsStat[_exceptCard] == 0)
            {
                cardsDict.Remove(_exceptCard);
                cardkeys.Remove(_exceptCard);
            }
            else
            {
                cardsDict[_exceptCard].RemoveRange(0, minSubtract);
            }


            // Straights, pair runs and triple runs are rebuilt on the remaining cards, so the main
            // group's cards no longer count toward any of them.
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlszkeys = new List<List<int>>();
            List<List<int>> hlzskeyList = GetHeliShunziKeys(cardkeys, cardsDict, out bhlszkeys, out hlszkeys);
            List<bool> zhaStateList = new List<bool>();
            List<List<int>> hlzskeyList2 = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            // 处理连对
            List<int> ldkeys = new List<int>();
            List<List<int>> liandui = GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            // 处理飞机
            List<int> fjkeys = new List<int>();
            List<List<int>> feijis = GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            // Plain pairs first: exactly two cards, outside pair runs and qualifying straights.
            foreach (int key in cardkeys)
            {
                // Each pass adds two ids, so ret grows 0 → 2 → 4 and stops exactly at outcardnum.
                if (ret.Count == outcardnum)
                {
                    break;
                }
                if (cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                {
                    AddIntNumToList(ret, cardsDict[key][0]);
                    AddIntNumToList(ret, cardsDict[key][1]);
                }
            }

            // Then two-card keys of flagged straights.
            if (ret.Count < outcardnum)
            {
                for (int j = 0; j < hlzskeyList2.Count; j++)
                {
                    foreach (int key in hlzskeyList2[j])
                    {
                        if (ret.Count == outcardnum)
                        {
                            break;
                        }
                        if (cardsStat[key] == 2 && zhaStateList[j])
                        {
                            AddIntNumToList(ret, cardsDict[key][0]);
                            AddIntNumToList(ret, cardsDict[key][1]);
                        }
                    }
                }
            }
            // Then two cards from three-card keys of flagged straights.
            if (ret.Count < outcardnum)
            {
                for (int j = 0; j < hlzskeyList2.Count; j++)
                {
                    foreach (int key in hlzskeyList2[j])
                    {
                        if (ret.Count == outcardnum)
                        {
                            break;
                        }
                        if (cardsStat[key] == 3 && zhaStateList[j])
                        {
                            AddIntNumToList(ret, cardsDict[key][0]);
                            AddIntNumToList(ret, cardsDict[key][1]);
                        }
                    }
                }
            }
            // Then two cards from free triples.
            if (ret.Count < outcardnum)
            {
                foreach (int key in cardkeys)
                {
                    if (ret.Count == outcardnum)
                    {
                        break;
                    }
                    if (cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                    {
                        AddIntNumToList(ret, cardsDict[key][0]);
                        AddIntNumToList(ret, cardsDict[key][1]);
                    }
                }
            }
            // 此处由于是筛选过的数组，因此一般情况下不会走下面的流程,除非特殊情况
            if (ret.Count < outcardnum)
            {
                // Unflagged straights: three-card keys before two-card keys.
                for (int j = 0; j < hlzskeyList2.Count; j++)
                {
                    foreach (int key in hlzskeyList2[j])
                    {
                        if (ret.Count == outcardnum)
                        {
                            break;
                        }
                        if (cardsStat[key] == 3 && zhaStateList[j] == false)
                        {
                            AddIntNumToList(ret, cardsDict[key][0]);
                            AddIntNumToList(ret, cardsDict[key][1]);
                        }
                    }
                }
            }
            // Two-card keys of unflagged straights.
            if (ret.Count < outcardnum)
            {
                for (int j = 0; j < hlzskeyList2.Count; j++)
                {
                    foreach (int key in hlzskeyList2[j])
                    {
                        if (ret.Count == outcardnum)
                        {
                            break;
                        }
                        if (cardsStat[key] == 2 && zhaStateList[j] == false)
                        {
                            AddIntNumToList(ret, cardsDict[key][0]);
                            AddIntNumToList(ret, cardsDict[key][1]);
                        }
                    }
                }
            }
            // 从连对的里边拆牌
            if (ret.Count < outcardnum)
            {
                // Pair-run keys with two cards.
                foreach (int key in ldkeys)
                {
                    if (ret.Count == outcardnum)
                    {
                        break;
                    }
                    if (cardsStat[key] == 2)
                    {
                        AddIntNumToList(ret, cardsDict[key][0]);
                        AddIntNumToList(ret, cardsDict[key][1]);
                    }
                }
            }
            // Three-card keys inside pair runs.
            if (ret.Count < outcardnum)
            {
                foreach (int key in ldkeys)
                {
                    if (ret.Count == outcardnum)
                    {
                        break;
                    }
                    if (cardsStat[key] == 3)
                    {
                        AddIntNumToList(ret, cardsDict[key][0]);
                        AddIntNumToList(ret, cardsDict[key][1]);
                    }
                }
            }
            // Last, two cards from triples inside triple runs.
            if (ret.Count < outcardnum && fjkeys.Count > 0)
            {
                foreach (int key in fjkeys)
                {
                    if (ret.Count == outcardnum)
                    {
                        break;
                    }
                    if (cardsStat[key] == 3)
                    {
                        AddIntNumToList(ret, cardsDict[key][0]);
                        AddIntNumToList(ret, cardsDict[key][1]);
                    }
                }
            }
            // May hold fewer than outcardnum ids; callers require at least two or four before
            // using it.
            return ret;
        }

        /// <summary>
        /// Hints for a triple with a pair, laid out like GetSanDai1TipBySort, with the pair from
        /// choiceDuiForSidaiOrSidai in triple mode. A tip needs at least two ids and a pair key
        /// different from the triple's.
        /// </summary>
        public static List<List<int>> GetSanDai2TipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();

            // 调用三带二获得处对，次对中提取的单牌, return这个List的第一个元素
            List<int> ret = new List<int>();

            List<int> fjkeys = new List<int>();
            GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            if (myLongCardCount < upLongCardCount)
            {
                AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
                return allTips;
            }

            // Free triples above the previous key, exactly three cards each.
            foreach (int key in cardkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3 && fjkeys.IndexOf(key) == -1)
                {
                    // ret is reassigned for each candidate triple; nothing carries over between
                    // keys.
                    ret = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, true);
                    // Only ret[0] is compared with the triple key because each pass adds both ids
                    // from one key.
                    if (ret.Count >= 2 && key != GetCardKey(ret[0]))
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        tip.Add(cardsDict[key][2]);
                        tip.Add(ret[0]);
                        tip.Add(ret[1]);
                        AddILongToTips(tip, upLongCardCount);
                        allTips.Add(tip);
                    }
                }
            }
            // With more CARDKEYLONG entries every free triple is tried regardless of key, with one
            // more of them.
            if (myLongCardCount > upLongCardCount)
            {
                // 可以打长牌的情况
                foreach (int key in cardkeys)
                {
                    if (cardsStat[key] == 3 && fjkeys.IndexOf(key) == -1)
                    {
                        ret = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, true);
                        if (ret.Count >= 2 && key != GetCardKey(ret[0]))
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            tip.Add(cardsDict[key][2]);
                            tip.Add(ret[0]);
                            tip.Add(ret[1]);
                            AddILongToTips(tip, upLongCardCount + 1);
                            allTips.Add(tip);
                        }
                    }
                }
            }
            // Triples inside triple runs above the previous key follow the free ones.
            foreach (int key in cardkeys)
            {
                if (key > cardvalue && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                {
                    ret = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, true);
                    if (ret.Count >= 2 && key != GetCardKey(ret[0]))
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        tip.Add(cardsDict[key][2]);
                        tip.Add(ret[0]);
                        tip.Add(ret[1]);
                        AddILongToTips(tip, upLongCardCount);
                        allTips.Add(tip);
                    }
                }
            }

            int debugInfo = allTips.Count;
            // Four-card groups and the pair come after every triple-based tip.
            AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);

            // Last resort: triple-run triples at any key, relying on one more CARDKEYLONG.
            if (allTips.Count < 1 && myLongCardCount > upLongCardCount)
            {
                foreach (int key in cardkeys)
                {
                    if (cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                    {
                        ret = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, true);
                        if (ret.Count >= 2 && key != GetCardKey(ret[0]))
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            tip.Add(cardsDict[key][2]);
                            tip.Add(ret[0]);
                            tip.Add(ret[1]);
                            AddILongToTips(tip, upLongCardCount + 1);
                            allTips.Add(tip);
                        }
                    }
                }
            }

            return allTips;
        }
        #endregion

        #region 四带二单的东西
        // 4带1只采用服务器提示的结果逻辑来提示。
        public static List<int> choiceDanzhangForSidai(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, int _exceptCard)
        {
            // Result list for four with two attached single cards. ret first gathers plain singles
            // and a lone 52 or 53; the branches below then top allTips up from split groups. An
            // empty list comes back when _exceptCard holds fewer than four cards, and callers need
            // two ids.
            List<int> allTips = new List<int>();
            List<int> ret = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);

            // The main group needs four cards under _exceptCard.
            if (cardsStat[_exceptCard] < 4)
            {
                return allTips;
            }

            // The four cards come out of the cloned tables before straights, pair runs and triple
            // runs are rebuilt.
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
            List<List<int>> bhlszkeys = new List<List<int>>();
            List<List<int>> hlzskeyList = GetHeliShunziKeys(cardkeys, cardsDict, out bhlszkeys, out hlszkeys);
            List<bool> zhaStateList = new List<bool>();
            List<List<int>> hlzskeyList2 = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            // 处理连对
            List<int> ldkeys = new List<int>();
            List<List<int>> liandui = GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            // 处理飞机
            List<int> fjkeys = new List<int>();
            List<List<int>> feijis = GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            // Evaluated on the remaining keys, after the four-card group is gone.
            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;

            // Up to two plain singles, lowest keys first.
            foreach (int key in cardkeys)
            {
                if (key != _exceptCard && key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1)
                {
                    // The size check sits inside the filter, so it stops the loop at the third
                    // qualifying key, after two are already in.
                    if (ret.Count == 2)
                    {
                        break;
                    }
                    AddIntNumToList(ret, cardsDict[key][0]);
                }
            }
            // A lone 52 or 53 can fill a remaining slot, 52 first; with both held neither is used.
            if (!hasWangzha && ret.Count < 2)
            {
                if (cardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    ret.Add(CARDKEYXW);
                }
                else if (cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    ret.Add(CARDKEYDW);
                }
            }

            // No singles: both slots are filled from split groups, a whole pair preferred, then
            // cards from flagged straights, free triples, unflagged straights, pair runs and
            // triple runs.
            if (ret.Count == 0)
            {
                if (allTips.Count == 0)
                {
                    // A plain pair supplies both ids at once.
                    foreach (int key in cardkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                        {
                            AddIntNumToList(allTips, cardsDict[key][0]);
                            AddIntNumToList(allTips, cardsDict[key][1]);
                            break;
                        }
                    }
                }
                if (allTips.Count == 0)
                {
                    // 处理带三条，优先，此处调用处，只剩牌个数不够凑数做准备
                    for (int j = 0; j < hlzskeyList2.Count; j++)
                    {
                        // Single-card keys of flagged straights, up to two.
                        foreach (int key in hlzskeyList2[j])
                        {
                            if (key != _exceptCard && allTips.Count < 2 && cardsStat[key] == 1 && zhaStateList[j])
                            {
                                AddIntNumToList(allTips, cardsDict[key][0]);
                            }
                        }
                    }
                    // i = 0, 1 looks at flagged straight keys with 2 and then 3 cards, taking two
                    // ids if the list is empty and one if it holds one.
                    for (int i = 0; i < 2; i++)
                    {
                        if (allTips.Count < 2)
                        {
                            for (int j = 0; j < hlzskeyList2.Count; j++)
                            {
                                foreach (int key in hlzskeyList2[j])
                                {
                                    if (key != _exceptCard && allTips.Count < 2 && cardsStat[key] == (i + 2) && zhaStateList[j])
                                    {
                                        if (allTips.Count == 0)
                                        {
                                            AddIntNumToList(allTips, cardsDict[key][0]);
                                            AddIntNumToList(allTips, cardsDict[key][1]);
                                            break;
                                        }
                                        else if (allTips.Count == 1)
                                        {
                                            AddIntNumToList(allTips, cardsDict[key][0]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Two cards from a free triple.
                if (allTips.Count == 0)
                {
                    foreach (int key in cardkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                        {
                            AddIntNumToList(allTips, cardsDict[key][0]);
                            AddIntNumToList(allTips, cardsDict[key][1]);
                            break;
                        }
                    }
                }
                // Unflagged straights: keys with 2, then 3 cards, then single-card keys.
                if (allTips.Count == 0)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        // 此处由于是筛选过的数组，因此一般情况下不会走下面的流程,除非特殊情况
                        for (int j = 0; j < hlzskeyList2.Count; j++)
                        {
                            foreach (int key in hlzskeyList2[j])
                            {
                                if (key != _exceptCard && allTips.Count < 2 && cardsStat[key] == (i + 2) && zhaStateList[j] == false)
                                {
                                    if (allTips.Count == 0)
                                    {
                                        AddIntNumToList(allTips, cardsDict[key][0]);
                                        AddIntNumToList(allTips, cardsDict[key][1]);
                                        break;
                                    }
                                    else if (allTips.Count == 1)
                                    {
                                        AddIntNumToList(allTips, cardsDict[key][0]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // 此处由于是筛选过的数组，因此一般情况下不会走下面的流程,除非特殊情况
                    for (int j = 0; j < hlzskeyList2.Count; j++)
                    {
                        foreach (int key in hlzskeyList2[j])
                        {
                            if (key != _exceptCard && allTips.Count < 2 && cardsStat[key] == 1 && zhaStateList[j] == false)
                            {
                                AddIntNumToList(allTips, cardsDict[key][0]);
                                break;
                            }
                        }
                    }
                }
                // Two cards from a pair-run key.
                if (allTips.Count == 0)
                {
                    foreach (int key in ldkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 2)
                        {
                            AddIntNumToList(allTips, cardsDict[key][0]);
                            AddIntNumToList(allTips, cardsDict[key][1]);
                            break;
                        }
                    }
                }
                // Two cards from a three-card key inside a pair run.
                if (allTips.Count == 0)
                {
                    foreach (int key in ldkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 3)
                        {
                            AddIntNumToList(allTips, cardsDict[key][0]);
                            AddIntNumToList(allTips, cardsDict[key][1]);
                            break;
                        }
                    }
                }
                // Two cards from a triple inside a triple run.
                if (allTips.Count == 0)
                {
                    foreach (int key in fjkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 3)
                        {
                            AddIntNumToList(allTips, cardsDict[key][0]);
                            AddIntNumToList(allTips, cardsDict[key][1]);
                            break;
                        }
                    }
                }
            }
            else if (ret.Count == 1)
            {
                // One single found: keep it and look for one more card in the same order of
                // sources.
                allTips.Add(ret[0]);

                // One card from a plain pair.
                if (allTips.Count == 1)
                {
                    foreach (int key in cardkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                        {
                            AddIntNumToList(allTips, cardsDict[key][0]);
                            break;
                        }
                    }
                }
                if (allTips.Count == 1)
                {
                    // 处理带三条，优先，此处调用处，只剩牌个数不够凑数做准备
                    for (int i = 0; i < hlzskeyList2.Count; i++)
                    {
                        // One single-card key of a flagged straight.
                        foreach (int key in hlzskeyList2[i])
                        {
                            if (key != _exceptCard && allTips.Count < 2 && cardsStat[key] == 1 && zhaStateList[i])
                            {
                                AddIntNumToList(allTips, cardsDict[key][0]);
                                break;
                            }
                        }
                    }
                    // Then one card from flagged straight keys with 2, then 3 cards.
                    for (int i = 0; i < 2; i++)
                    {
                        if (allTips.Count == 1)
                        {
                            for (int j = 0; j < hlzskeyList2.Count; j++)
                            {
                                foreach (int key in hlzskeyList2[j])
                                {
                                    if (key != _exceptCard && allTips.Count < 2 && cardsStat[key] == (i + 2) && zhaStateList[j])
                                    {
                                        AddIntNumToList(allTips, cardsDict[key][0]);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                // One card from a free triple.
                if (allTips.Count == 1)
                {
                    foreach (int key in cardkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                        {
                            AddIntNumToList(allTips, cardsDict[key][0]);
                            break;
                        }
                    }
                }
                // One card from unflagged straight keys with 2, then 3 cards.
                for (int i = 0; i < 2; i++)
                {
                    if (allTips.Count == 1)
                    {
                        // 此处由于是筛选过的数组，因此一般情况下不会走下面的流程,除非特殊情况
                        for (int j = 0; j < hlzskeyList2.Count; j++)
                        {
                            foreach (int key in hlzskeyList2[j])
                            {
                                if (key != _exceptCard && allTips.Count < 2 && cardsStat[key] == (i + 2) && zhaStateList[j] == false)
                                {
                                    AddIntNumToList(allTips, cardsDict[key][0]);
                                    break;
                                }
                            }
                        }
                    }
                }
                // One single-card key of an unflagged straight.
                if (allTips.Count == 1)
                {
                    // 此处由于是筛选过的数组，因此一般情况下不会走下面的流程,除非特殊情况
                    for (int j = 0; j < hlzskeyList2.Count; j++)
                    {
                        foreach (int key in hlzskeyList2[j])
                        {
                            if (key != _exceptCard && allTips.Count < 2 && cardsStat[key] == 1 && zhaStateList[j] == false)
                            {
                                AddIntNumToList(allTips, cardsDict[key][0]);
                                break;
                            }
                        }
                    }
                }
                // One card from a pair-run key with two cards, else from one with three.
                if (allTips.Count == 1)
                {
                    foreach (int key in ldkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 2)
                        {
                            AddIntNumToList(allTips, cardsDict[key][0]);
                            break;
                        }
                    }
                    if (allTips.Count == 1)
                    {
                        foreach (int key in ldkeys)
                        {
                            if (key != _exceptCard && cardsStat[key] == 3)
                            {
                                AddIntNumToList(allTips, cardsDict[key][0]);
                                break;
                            }
                        }
                    }
                }
                // One card from a triple inside a triple run.
                if (allTips.Count == 1)
                {
                    foreach (int key in cardkeys)
                    {
                        if (key != _exceptCard && cardsStat[key] == 3 && fjkeys.IndexOf(key) != -1)
                        {
                            AddIntNumToList(allTips, cardsDict[key][0]);
                            break;
                        }
                    }
                }
            }
            else
            {
                // Two singles (or a single and a lone 52 or 53) were found; they are used as they
                // are.
                allTips.Add(ret[0]);
                allTips.Add(ret[1]);
            }
            // Can still hold fewer than two ids; GetSiDai2danTipBySort accepts only two or more.
            return allTips;
        }


        /// <summary>
        /// Hints for four with two attached singles: each key held exactly four times above
        /// cardvalue gets its attached cards from choiceDanzhangForSidai, and a tip needs two of
        /// them whose keys both differ from the four-card key. With more CARDKEYLONG entries every
        /// four-card key is tried again with one more of them, and the plain four-card groups and
        /// the pair close the list.
        /// </summary>
        public static List<List<int>> GetSiDai2danTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();

            // 调用四带二获得处对，次对中提取的单牌, return这个List的第一个元素
            List<int> ret = new List<int>();

            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Fewer CARDKEYLONG entries than the previous play: only four-card groups and the
            // pair.
            if (myLongCardCount < upLongCardCount)
            {
                AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
                return allTips;
            }

            // Four-card keys above the previous key, in ascending key order.
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] == 4 && key > cardvalue)
                {
                    ret = choiceDanzhangForSidai(cardsDict, cardsStat, cardkeys, key);
                    // Both attached ids are turned back into keys so neither repeats the four-card
                    // key.
                    if (ret.Count >= 2 && key != GetCardKey(ret[0]) && key != GetCardKey(ret[1]))
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        tip.Add(cardsDict[key][2]);
                        tip.Add(cardsDict[key][3]);
                        tip.Add(ret[0]);
                        tip.Add(ret[1]);
                        AddILongToTips(tip, upLongCardCount);
                        allTips.Add(tip);
                    }
                }
            }
            // With more CARDKEYLONG entries every four-card key is tried, whatever its key.
            if (myLongCardCount > upLongCardCount)
            {
                // 可以打长牌的情况
                foreach (int key in cardkeys)
                {
                    if (cardsStat[key] == 4)
                    {
                        ret = choiceDanzhangForSidai(cardsDict, cardsStat, cardkeys, key);
                        if (ret.Count >= 2 && key != GetCardKey(ret[0]) && key != GetCardKey(ret[1]))
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            tip.Add(cardsDict[key][2]);
                            tip.Add(cardsDict[key][3]);
                            tip.Add(ret[0]);
                            tip.Add(ret[1]);
                            AddILongToTips(tip, upLongCardCount + 1);
                            allTips.Add(tip);
                        }
                    }
                }
            }

            // Plain four-card groups and the pair close the list.
            AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);

            return allTips;
        }

        /// <summary>
        /// Hints for four with two attached pairs, using choiceDuiForSidaiOrSidai in four mode.
        /// ret[0] and ret[2] open the two pairs, so checking their keys keeps both pairs off the
        /// four-card key. With more CARDKEYLONG entries every four-card key is tried again with one
        /// more of them, and four-card groups and the pair come last.
        /// </summary>
        public static List<List<int>> GetSiDai2duiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();

            // 调用四带二获得处对，次对中提取的单牌, return这个List的第一个元素
            List<int> ret = new List<int>();

            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            if (myLongCardCount < upLongCardCount)
            {
                AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
                return allTips;
            }

            // Four-card keys above the previous key, each needing four attached ids.
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] == 4 && key > cardvalue)
                {
                    ret = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, false);
                    // ret[1] and ret[3] come from the same keys as ret[0] and ret[2], so two
                    // checks cover both pairs.
                    if (ret.Count >= 4 && key != GetCardKey(ret[0]) && key != GetCardKey(ret[2]))
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        tip.Add(cardsDict[key][2]);
                        tip.Add(cardsDict[key][3]);
                        tip.Add(ret[0]);
                        tip.Add(ret[1]);
                        tip.Add(ret[2]);
                        tip.Add(ret[3]);
                        AddILongToTips(tip, upLongCardCount);
                        allTips.Add(tip);
                    }
                }
            }
            // With more CARDKEYLONG entries the key bar is dropped and one more of them is
            // appended.
            if (myLongCardCount > upLongCardCount)
            {
                // 可以打长牌的情况
                foreach (int key in cardkeys)
                {
                    if (cardsStat[key] == 4)
                    {
                        ret = choiceDuiForSidaiOrSidai(cardsDict, cardsStat, cardkeys, key, false);
                        if (ret.Count >= 4 && key != GetCardKey(ret[0]) && key != GetCardKey(ret[2]))
                        {
                            List<int> tip = new List<int>();
                            tip.Add(cardsDict[key][0]);
                            tip.Add(cardsDict[key][1]);
                            tip.Add(cardsDict[key][2]);
                            tip.Add(cardsDict[key][3]);
                            tip.Add(ret[0]);
                            tip.Add(ret[1]);
                            tip.Add(ret[2]);
                            tip.Add(ret[3]);
                            AddILongToTips(tip, upLongCardCount + 1);
                            allTips.Add(tip);
                        }
                    }
                }
            }

            // Four-card groups and the pair come after every four-with-pairs tip.
            AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);

            return allTips;
        }

        #endregion

        #region 四带二的东西
        /// <summary>
        /// Answers a four-card group. With fewer CARDKEYLONG entries than the previous play nothing
        /// is offered. Otherwise: four-card keys above cardvalue and the 52+53 pair, each with
        /// upLongCardCount of them, then, when the hand has more, every four-card key and the pair
        /// with one more.
        /// </summary>
        public static List<List<int>> GetNormalBombTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();
            // 炸弹找出来
            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlszkeys = new List<List<int>>();
            GetHeliShunziKeys(cardkeys, cardsDict, out bhlszkeys, out hlszkeys);
            // 处理连对
            List<int> ldkeys = new List<int>();
            List<List<int>> liandui = GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            // 处理飞机
            List<int> fjkeys = new List<int>();
            List<List<int>> feijis = GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Fewer CARDKEYLONG entries cannot beat a four-card group, so the list stays empty.
            if (myLongCardCount < upLongCardCount)
            {
                return allTips;
            }

            // Four-card keys beating the previous key at equal CARDKEYLONG count.
            foreach (int key in cardkeys)
            {
                if (cardsStat[key] == 4 && key > cardvalue)
                {
                    List<int> tip = new List<int>();
                    tip.Add(cardsDict[key][0]);
                    tip.Add(cardsDict[key][1]);
                    tip.Add(cardsDict[key][2]);
                    tip.Add(cardsDict[key][3]);
                    AddILongToTips(tip, upLongCardCount);
                    allTips.Add(tip);
                }
            }
            // The pair is offered whatever cardvalue is.
            if (hasWangzha)
            {
                List<int> tip = new List<int>();
                tip.Add(CARDKEYXW);
                tip.Add(CARDKEYDW);
                AddILongToTips(tip, upLongCardCount);
                allTips.Add(tip);
            }
            // More CARDKEYLONG entries let any four-card key or the pair win.
            if (myLongCardCount > upLongCardCount)
            {
                // 可以打长牌的情况
                foreach (int key in cardkeys)
                {
                    if (cardsStat[key] == 4)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        tip.Add(cardsDict[key][2]);
                        tip.Add(cardsDict[key][3]);
                        AddILongToTips(tip, upLongCardCount + 1);
                        allTips.Add(tip);
                    }
                }
                if (hasWangzha)
                {
                    List<int> tip = new List<int>();
                    tip.Add(CARDKEYXW);
                    tip.Add(CARDKEYDW);
                    AddILongToTips(tip, upLongCardCount + 1);
                    allTips.Add(tip);
                }
            }
            return allTips;
        }
        #endregion

        #region 王炸的东西
        /// <summary>
        /// Answers a 52+53 play: only a four-card key backed by more CARDKEYLONG entries than the
        /// previous play qualifies, matching the rule in CanSend for type 14 answered by type 13.
        /// cardvalue plays no part.
        /// </summary>
        public static List<List<int>> GetWangZhaTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();
            // With equal or fewer CARDKEYLONG entries the list stays empty.
            if (myLongCardCount > upLongCardCount)
            {
                // 可以打长牌的情况
                foreach (int key in cardkeys)
                {
                    if (cardsStat[key] == 4)
                    {
                        List<int> tip = new List<int>();
                        tip.Add(cardsDict[key][0]);
                        tip.Add(cardsDict[key][1]);
                        tip.Add(cardsDict[key][2]);
                        tip.Add(cardsDict[key][3]);
                        AddILongToTips(tip, upLongCardCount + 1);
                        allTips.Add(tip);
                    }
                }
            }
            return allTips;
        }

        #endregion

        #region 顺子的东西
        /// <summary>
        /// Straight hints of the previous play's length. outcardcount is compared with a run's card
        /// count (one id per key), and cardvalue, the previous lowest key, with the key of a run's
        /// first card. Order: qualifying straights above cardvalue; qualifying straights at any key
        /// with one more CARDKEYLONG; four-card groups and the pair; straights with too few
        /// single-card keys above cardvalue; and finally those at any key with one more if nothing
        /// else was found.
        /// </summary>
        public static List<List<int>> GetDanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();

            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Fewer CARDKEYLONG entries than the previous play: only four-card groups and the
            // pair.
            if (myLongCardCount < upLongCardCount)
            {
                AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
                return allTips;
            }

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlszkeys = new List<List<int>>();
            // hlzskeyList receives the card-id lists of qualifying straights, including every
            // shorter sub-run, so each length can be matched directly.
            List<List<int>> hlzskeyList = GetHeliShunziKeys(cardkeys, cardsDict, out bhlszkeys, out hlszkeys);
            // 处理连对
            List<int> ldkeys = new List<int>();
            List<List<int>> liandui = GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            // 处理飞机
            List<int> fjkeys = new List<int>();
            List<List<int>> feijis = GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            // Runs are ascending by key, so the first card's key is the straight's lowest key, the
            // value GetCardsValue reports for a type-6 play.
            for (int i = 0; i < hlzskeyList.Count; i++)
            {
                if (hlzskeyList[i].Count == outcardcount && GetCardKey(hlzskeyList[i][0]) > cardvalue)
                {
                    List<int> tip = GameUtils.Clone(hlzskeyList[i]);
                    AddILongToTips(tip, upLongCardCount);
                    allTips.Add(tip);
                }
            }
            // With more CARDKEYLONG entries any qualifying straight of the right length works,
            // whatever its lowest key.
            if (myLongCardCount > upLongCardCount)
            {
                // 可以打长牌的情况
                for (int i = 0; i < hlzskeyList.Count; i++)
                {
                    if (hlzskeyList[i].Count == outcardcount)
                    {
                        List<int> tip = GameUtils.Clone(hlzskeyList[i]);
                        AddILongToTips(tip, upLongCardCount + 1);
                        allTips.Add(tip);
                    }
                }
            }

            // Four-card groups and the pair sit between the qualifying straights and the others.
            AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);

            // Straights with too few single-card keys split more pairs and triples and come after
            // the four-card groups.
            foreach (List<int> keys in bhlszkeys)
            {
                if (keys.Count == outcardcount && GetCardKey(keys[0]) > cardvalue)
                {
                    // Here the bhlszkeys list itself receives the CARDKEYLONG entries and is added
                    // to the tips.
                    AddILongToTips(keys, upLongCardCount);
                    allTips.Add(keys);
                }
            }

            // Last resort: such straights at any key with one more CARDKEYLONG.
            if (allTips.Count < 1 && myLongCardCount > upLongCardCount)
            {
                foreach (List<int> keys in bhlszkeys)
                {
                    if (keys.Count == outcardcount)
                    {
                        AddILongToTips(keys, upLongCardCount + 1);
                        allTips.Add(keys);
                    }
                }
            }

            return allTips;
        }
        #endregion

        #region 双顺的东西
        /// <summary>
        /// Pair-run hints of outcardcount cards, two per key. Order: runs of keys held exactly
        /// twice above cardvalue; the same at any key with one more CARDKEYLONG; runs that take two
        /// cards from a triple; four-card groups and the pair; runs that split a four-card key;
        /// and, if nothing at all, the triple and four-card runs at any key with one more
        /// CARDKEYLONG. Example: outcardcount 6 against a run starting at key 5 needs three pair
        /// keys starting at 6 or higher.
        /// </summary>
        public static List<List<int>> GetShuangShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();

            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            if (myLongCardCount < upLongCardCount)
            {
                AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
                return allTips;
            }

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlszkeys = new List<List<int>>();
            List<List<int>> hlzskeyList = GetHeliShunziKeys(cardkeys, cardsDict, out bhlszkeys, out hlszkeys);
            // 处理连对
            List<int> ldkeys = new List<int>();
            List<List<int>> liandui = GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            // 处理飞机
            List<int> fjkeys = new List<int>();
            List<List<int>> feijis = GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            // 处理刚好没长牌的对子
            List<List<int>> ldjust2 = GetLianduisJust2(cardkeys, cardsDict, cardsStat);
            // Pair runs over keys held exactly twice split nothing, so they are offered first.
            if (ldjust2.Count > 0)
            {
                for (int i = 0; i < ldjust2.Count; i++)
                {
                    if (ldjust2[i].Count == outcardcount && GetCardKey(ldjust2[i][0]) > cardvalue)
                    {
                        List<int> tip = GameUtils.Clone(ldjust2[i]);
                        AddILongToTips(tip, upLongCardCount);
                        allTips.Add(tip);
                    }
                }
            }
            // With more CARDKEYLONG entries such runs of the right length work at any key.
            if (myLongCardCount > upLongCardCount && ldjust2.Count > 0)
            {
                // 可以打长牌的情况
                for (int i = 0; i < ldjust2.Count; i++)
                {
                    if (ldjust2[i].Count == outcardcount)
                    {
                        List<int> tip = GameUtils.Clone(ldjust2[i]);
                        AddILongToTips(tip, upLongCardCount + 1);
                        allTips.Add(tip);
                    }
                }
            }
            // 处理含有三张的对子
            List<List<int>> ldInclude3 = GetLianduisInclude3(cardkeys, cardsDict, cardsStat);
            // Runs that take two cards from a three-card key come before the four-card groups.
            if (ldInclude3.Count > 0)
            {
                for (int i = 0; i < ldInclude3.Count; i++)
                {
                    if (ldInclude3[i].Count == outcardcount && GetCardKey(ldInclude3[i][0]) > cardvalue)
                    {
                        // These lists are extended in place; the fallback builds fresh ones with
                        // GetLianduisInclude3 and GetLianduisInclude4.
                        AddILongToTips(ldInclude3[i], upLongCardCount);
                        allTips.Add(ldInclude3[i]);
                    }
                }
            }

            // Four-card groups and the pair come before any run that would split a four-card key.
            AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);

            // 处理含有炸弹的对子
            List<List<int>> ldInclude4 = GetLianduisInclude4(cardkeys, cardsDict, cardsStat);
            // Runs splitting a four-card key are offered after the four-card groups themselves.
            if (ldInclude4.Count > 0)
            {
                for (int i = 0; i < ldInclude4.Count; i++)
                {
                    if (ldInclude4[i].Count == outcardcount && GetCardKey(ldInclude4[i][0]) > cardvalue)
                    {
                        AddILongToTips(ldInclude4[i], upLongCardCount);
                        allTips.Add(ldInclude4[i]);
                    }
                }
            }
            // Last resort: runs with triples or four-card keys at any key, with one more
            // CARDKEYLONG.
            if (allTips.Count < 1 && myLongCardCount > upLongCardCount)
            {
                List<List<int>> ldDai3 = GetLianduisInclude3(cardkeys, cardsDict, cardsStat);
                if (ldDai3.Count > 0)
                {
                    for (int i = 0; i < ldDai3.Count; i++)
                    {
                        if (ldDai3[i].Count == outcardcount)
                        {
                            AddILongToTips(ldDai3[i], upLongCardCount + 1);
                            allTips.Add(ldDai3[i]);
                        }
                    }
                }
                List<List<int>> ldDai4 = GetLianduisInclude4(cardkeys, cardsDict, cardsStat);
                if (ldDai4.Count > 0)
                {
                    for (int i = 0; i < ldDai4.Count; i++)
                    {
                        if (ldDai4[i].Count == outcardcount)
                        {
                            AddILongToTips(ldDai4[i], upLongCardCount + 1);
                            allTips.Add(ldDai4[i]);
                        }
                    }
                }
            }

            return allTips;

        }
        #endregion

        #region 三顺的东西
        /// <summary>
        /// Triple-run hints. Runs of keys held exactly three times are split by whether they are
        /// whole: a run whose key just below holds three, or whose key just above holds three and
        /// is not CARDKEYE, is a slice of a longer run and is listed later. Order: whole runs above
        /// cardvalue; whole runs at any key with one more CARDKEYLONG; slices above cardvalue;
        /// four-card groups and the pair; runs containing a four-card key; then slices and
        /// four-card runs at any key with one more if nothing was found.
        /// </summary>
        public static List<List<int>> GetSanShunTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();

            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            if (myLongCardCount < upLongCardCount)
            {
                AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
                return allTips;
            }

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlszkeys = new List<List<int>>();
            List<List<int>> hlzskeyList = GetHeliShunziKeys(cardkeys, cardsDict, out bhlszkeys, out hlszkeys);
            // 处理连对
            List<int> ldkeys = new List<int>();
            List<List<int>> liandui = GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            // 处理飞机
            List<int> fjkeys = new List<int>();
            List<List<int>> feijis = GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);
            // 处理刚好没长牌的飞机
            List<List<int>> fjjust3 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            // Runs of exact triples only, listed with every shorter slice by GetFeijisJust3.
            if (fjjust3.Count > 0)
            {
                for (int i = 0; i < fjjust3.Count; i++)
                {
                    // Example: triples at keys 5, 6, 7 and outcardcount 6 give runs [5,6] and
                    // [6,7]; [5,6] has three 7s above and [6,7] three 5s below, so both wait for
                    // the later block.
                    if (fjjust3[i].Count == outcardcount && GetCardKey(fjjust3[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][0]) - 1) != 3)
                    {
                        // A triple at CARDKEYE does not count as a continuation, since
                        // GetFeijisJust3 never extends a run to that key.
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1) != 3 || (GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1 == DDZLongWangDouCardHelper.CARDKEYE))
                        {
                            List<int> tip = GameUtils.Clone(fjjust3[i]);
                            AddILongToTips(tip, upLongCardCount);
                            allTips.Add(tip);
                        }
                    }
                }
            }
            // With more CARDKEYLONG entries, whole runs of the right length work at any key.
            if (myLongCardCount > upLongCardCount && fjjust3.Count > 0)
            {
                // 可以打长牌的情况
                for (int i = 0; i < fjjust3.Count; i++)
                {
                    if (fjjust3[i].Count == outcardcount && GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1) != 3 || GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1 == DDZLongWangDouCardHelper.CARDKEYE)
                        {
                            List<int> tip = GameUtils.Clone(fjjust3[i]);
                            AddILongToTips(tip, upLongCardCount + 1);
                            allTips.Add(tip);
                        }
                    }
                }
            }

            // 收集这个放到最后一步
            if (fjjust3.Count > 0)
            {
                // Slices of longer runs, above the previous key.
                for (int i = 0; i < fjjust3.Count; i++)
                {
                    if (fjjust3[i].Count == outcardcount && GetCardKey(fjjust3[i][0]) > cardvalue)
                    {
                        // Exact complement of the two conditions above, so every run of the right
                        // length and key lands in one block or the other.
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][0]) - 1) == 3 || (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1) == 3 && (GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1 != DDZLongWangDouCardHelper.CARDKEYE)))
                        {
                            List<int> tip = GameUtils.Clone(fjjust3[i]);
                            AddILongToTips(tip, upLongCardCount);
                            allTips.Add(tip);
                        }
                    }
                }
            }

            // Four-card groups and the pair come before runs that would split a four-card key.
            AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);

            // 处理含有炸弹的飞机
            List<List<int>> fjInclude4 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            // Runs with a four-card key take three of its four cards.
            if (fjInclude4.Count > 0)
            {
                for (int i = 0; i < fjInclude4.Count; i++)
                {
                    if (fjInclude4[i].Count == outcardcount && GetCardKey(fjInclude4[i][0]) > cardvalue)
                    {
                        List<int> tip = GameUtils.Clone(fjInclude4[i]);
                        AddILongToTips(tip, upLongCardCount);
                        allTips.Add(tip);
                    }
                }
            }
            // Last resort: slices and four-card runs at any key, with one more CARDKEYLONG.
            if (allTips.Count < 1 && myLongCardCount > upLongCardCount)
            {
                if (fjjust3.Count > 0)
                {
                    for (int i = 0; i < fjjust3.Count; i++)
                    {
                        if (fjjust3[i].Count == outcardcount)
                        {
                            if (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][0]) - 1) == 3 || (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1) == 3 && (GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1 != DDZLongWangDouCardHelper.CARDKEYE)))
                            {
                                List<int> tip = GameUtils.Clone(fjjust3[i]);
                                AddILongToTips(tip, upLongCardCount + 1);
                                allTips.Add(tip);
                            }
                        }
                    }
                }
                if (fjInclude4.Count > 0)
                {
                    for (int i = 0; i < fjInclude4.Count; i++)
                    {
                        if (fjInclude4[i].Count == outcardcount)
                        {
                            List<int> tip = GameUtils.Clone(fjInclude4[i]);
                            AddILongToTips(tip, upLongCardCount + 1);
                            allTips.Add(tip);
                        }
                    }
                }
            }
            return allTips;
        }
        #endregion

        #region 三带一队的东西

        /// <summary>
        /// Picks one attached card per key of the triple run feijiCards (card ids). Three cards
        /// come out of each run key in the cloned tables; if any key has fewer, the result is
        /// empty. Plain singles and one lone 52 or 53 are gathered first; if they cover the need
        /// the first ones are taken, otherwise all of them are used and the rest comes from split
        /// groups in a fixed order, ending with keys of other triple runs. exceptCardKeys keeps a
        /// four-card run key's leftover card out of the choice.
        /// </summary>
        public static List<int> choiceDanzhangForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
        {
            List<int> ret = new List<int>();
            List<int> tmpcards = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            List<int> exceptCardKeys = new List<int>();
            // Card ids become keys, each listed once, e.g. the six ids of a run over keys 5 and 6
            // give [5, 6].
            foreach (int key in feijiCards)
            {
                int move = GetCardKey(key);
                if (exceptCardKeys.IndexOf(move) == -1)
                {
                    exceptCardKeys.Add(move);
                }
            }
            // All run keys are removed before the rest of the hand is analysed.
            foreach (int move in exceptCardKeys)
            {
                // A run key with fewer than three cards cannot be part of the run; nothing is
                // chosen.
                if (cardsStat[move] < 3)
                {
                    return ret;
                }

                // Emptied keys leave cardsDict and cardkeys; otherwise the first three ids are
                // removed.
                cardsStat[move] -= 3;
                if (cardsStat[move] == 0)
                {
                    cardsDict.Remove(move);
                    cardkeys.Remove(move);
                }
                else
                {
                    cardsDict[move].RemoveRange(0, 3);
                }
            }
            // One attached card per distinct run key: a run over keys 5 and 6 needs two.
            int minSubtract = exceptCardKeys.Count;

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlszkeys = new List<List<int>>();
            List<List<int>> hlzskeyList = GetHeliShunziKeys(cardkeys, cardsDict, out bhlszkeys, out hlszkeys);
            List<bool> zhaStateList = new List<bool>();
            List<List<int>> hlzskeyList2 = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            // 处理连对
            List<int> ldkeys = new List<int>();
            List<List<int>> liandui = GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            // 处理飞机
            List<int> fjkeys = new List<int>();
            List<List<int>> feijis = GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;

            // Plain singles: not a run key, not 52 or 53, outside qualifying straights, lowest
            // keys first.
            foreach (int key in cardkeys)
            {
                if (exceptCardKeys.IndexOf(key) == -1 && key != CARDKEYXW && key != CARDKEYDW && cardsStat[key] == 1 && hlszkeys.IndexOf(key) == -1)
                {
                    AddIntNumToList(tmpcards, cardsDict[key][0]);
                }
            }
            // One lone 52 or 53 joins the candidates, 52 first; with both held neither does.
            if (!hasWangzha)
            {
                if (cardkeys.IndexOf(CARDKEYXW) != -1)
                {
                    AddIntNumToList(tmpcards, CARDKEYXW);
                }
                else if (cardkeys.IndexOf(CARDKEYDW) != -1)
                {
                    AddIntNumToList(tmpcards, CARDKEYDW);
                }
            }

            // Fewer candidates than needed: all of them are used and leftnum more are taken from
            // split groups.
            if (tmpcards.Count < minSubtract)
            {
                for (int i = 0; i < tmpcards.Count; ++i)
                {
                    ret.Add(tmpcards[i]);
                }
                // leftnum counts how many attached cards are still missing.
                int leftnum = minSubtract - tmpcards.Count;
                if (leftnum > 0)
                {
                    // Plain pairs outside pair runs and straights give one or two cards depending
                    // on leftnum.
                    foreach (int key in cardkeys)
                    {
                        if (exceptCardKeys.IndexOf(key) == -1 && cardsStat[key] == 2 && ldkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                        {
                            // Once leftnum reaches zero the loop is left at the next qualifying
                            // key.
                            if (leftnum == 0)
                            {
                                break;
                            }
                            else if (leftnum == 1)
                            {
                                AddIntNumToList(ret, cardsDict[key][0]);
                                --leftnum;
                            }
                            else if (leftnum >= 2)
                            {
                                AddIntNumToList(ret, cardsDict[key][0]);
                                AddIntNumToList(ret, cardsDict[key][1]);
                                leftnum -= 2;
                            }
                        }
                    }
                    // Single-card keys of flagged straights.
                    if (leftnum > 0)
                    {
                        for (int j = 0; j < hlzskeyList2.Count; j++)
                        {
                            foreach (int key in hlzskeyList2[j])
                            {
                                if (exceptCardKeys.IndexOf(key) == -1 && leftnum > 0 && cardsStat[key] == 1 && zhaStateList[j])
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    --leftnum;
                                }
                            }
                        }
                    }
                    // Two-card keys of flagged straights, one or two cards each.
                    if (leftnum > 0)
                    {
                        for (int j = 0; j < hlzskeyList2.Count; j++)
                        {
                            foreach (int key in hlzskeyList2[j])
                            {
                                if (exceptCardKeys.IndexOf(key) == -1 && cardsStat[key] == 2 && zhaStateList[j])
                                {
                                    if (leftnum == 0)
                                    {
                                        break;
                                    }
                                    else if (leftnum == 1)
                                    {
                                        AddIntNumToList(ret, cardsDict[key][0]);
                                        --leftnum;
                                    }
                                    else if (leftnum >= 2)
                                    {
                                        AddIntNumToList(ret, cardsDict[key][0]);
                                        AddIntNumToList(ret, cardsDict[key][1]);
                                        leftnum -= 2;
                                    }
                                }
                            }
                        }
                    }
                    // Three-card keys of flagged straights, one to three cards each as leftnum
                    // allows.
                    if (leftnum > 0)
                    {
                        // 三条
                        for (int j = 0; j < hlzskeyList2.Count; j++)
                        {
                            foreach (int key in hlzskeyList2[j])
                            {
                                // The branches take as many cards as still needed, up to three
                                // from this key.
                                if (exceptCardKeys.IndexOf(key) == -1 && cardsStat[key] == 3 && zhaStateList[j])
                                {
                                    if (leftnum == 0)
                                    {
                                        break;
                                    }
                                    else if (leftnum == 1)
                                    {
                                        AddIntNumToList(ret, cardsDict[key][0]);
                                        --leftnum;
                                    }
                                    else if (leftnum == 2)
                                    {
                                        AddIntNumToList(ret, cardsDict[key][0]);
                                        AddIntNumToList(ret, cardsDict[key][1]);
                                        leftnum -= 2;
                                    }
                                    else if (leftnum >= 3)
                                    {
                                        AddIntNumToList(ret, cardsDict[key][0]);
                                        AddIntNumToList(ret, cardsDict[key][1]);
                                        AddIntNumToList(ret, cardsDict[key][2]);
                                        leftnum -= 3;
                                    }
                                }
                            }
                        }
                    }
                    // Free triples, one to three cards each.
                    if (leftnum > 0)
                    {
                        foreach (int key in cardkeys)
                        {
                            if (exceptCardKeys.IndexOf(key) == -1 && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                            {
                                if (leftnum == 0)
                                {
                                    break;
                                }
                                else if (leftnum == 1)
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    --leftnum;
                                }
                                else if (leftnum == 2)
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    AddIntNumToList(ret, cardsDict[key][1]);
                                    leftnum -= 2;
                                }
                                else if (leftnum >= 3)
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    AddIntNumToList(ret, cardsDict[key][1]);
                                    AddIntNumToList(ret, cardsDict[key][2]);
                                    leftnum -= 3;
                                }
                            }
                        }
                    }
                    // Two-card keys of flagged straights, looked at again.
                    if (leftnum > 0)
                    {
                        for (int j = 0; j < hlzskeyList2.Count; j++)
                        {
                            foreach (int key in hlzskeyList2[j])
                            {
                                if (exceptCardKeys.IndexOf(key) == -1 && cardsStat[key] == 2 && zhaStateList[j])
                                {
                                    if (leftnum == 0)
                                    {
                                        break;
                                    }
                                    else if (leftnum == 1)
                                    {
                                        AddIntNumToList(ret, cardsDict[key][0]);
                                        --leftnum;
                                    }
                                    else if (leftnum >= 2)
                                    {
                                        AddIntNumToList(ret, cardsDict[key][0]);
                                        AddIntNumToList(ret, cardsDict[key][1]);
                                        leftnum -= 2;
                                    }
                                }
                            }
                        }
                    }
                    // Three-card keys of flagged straights, looked at again.
                    if (leftnum > 0)
                    {
                        for (int j = 0; j < hlzskeyList2.Count; j++)
                        {
                            foreach (int key in hlzskeyList2[j])
                            {
                                if (exceptCardKeys.IndexOf(key) == -1 && cardsStat[key] == 3 && zhaStateList[j])
                                {
                                    if (leftnum == 0)
                                    {
                                        break;
                                    }
                                    else if (leftnum == 1)
                                    {
                                        AddIntNumToList(ret, cardsDict[key][0]);
                                        --leftnum;
                                    }
                                    else if (leftnum == 2)
                                    {
                                        AddIntNumToList(ret, cardsDict[key][0]);
                                        AddIntNumToList(ret, cardsDict[key][1]);
                                        leftnum -= 2;
                                    }
                                    else if (leftnum >= 3)
                                    {
                                        AddIntNumToList(ret, cardsDict[key][0]);
                                        AddIntNumToList(ret, cardsDict[key][1]);
                                        AddIntNumToList(ret, cardsDict[key][2]);
                                        leftnum -= 3;
                                    }
                                }
                            }
                        }
                    }
                    // Single-card keys of flagged straights, looked at again.
                    if (leftnum > 0)
                    {
                        for (int j = 0; j < hlzskeyList2.Count; j++)
                        {
                            foreach (int key in hlzskeyList2[j])
                            {
                                if (exceptCardKeys.IndexOf(key) == -1 && leftnum > 0 && cardsStat[key] == 1 && zhaStateList[j])
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    --leftnum;
                                }
                            }
                        }
                    }
                    // Pair-run keys with two cards.
                    if (leftnum > 0)
                    {
                        foreach (int key in ldkeys)
                        {
                            if (exceptCardKeys.IndexOf(key) == -1 && cardsStat[key] == 2)
                            {
                                if (leftnum == 0)
                                {
                                    break;
                                }
                                else if (leftnum == 1)
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    --leftnum;
                                }
                                else if (leftnum >= 2)
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    AddIntNumToList(ret, cardsDict[key][1]);
                                    leftnum -= 2;
                                }
                            }
                        }
                    }
                    // Three-card keys inside pair runs.
                    if (leftnum > 0)
                    {
                        foreach (int key in ldkeys)
                        {
                            if (exceptCardKeys.IndexOf(key) == -1 && cardsStat[key] == 3)
                            {
                                if (leftnum == 0)
                                {
                                    break;
                                }
                                else if (leftnum == 1)
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    --leftnum;
                                }
                                else if (leftnum == 2)
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    AddIntNumToList(ret, cardsDict[key][1]);
                                    leftnum -= 2;
                                }
                                else if (leftnum >= 3)
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    AddIntNumToList(ret, cardsDict[key][1]);
                                    AddIntNumToList(ret, cardsDict[key][2]);
                                    leftnum -= 3;
                                }
                            }
                        }
                    }
                    // Triple-run keys outside feijiCards are the last source.
                    if (leftnum > 0)
                    {
                        foreach (int key in fjkeys)
                        {
                            if (exceptCardKeys.IndexOf(key) == -1 && cardsStat[key] == 3)
                            {
                                if (leftnum == 0)
                                {
                                    break;
                                }
                                else if (leftnum == 1)
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    --leftnum;
                                }
                                else if (leftnum == 2)
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    AddIntNumToList(ret, cardsDict[key][1]);
                                    leftnum -= 2;
                                }
                                else if (leftnum >= 3)
                                {
                                    AddIntNumToList(ret, cardsDict[key][0]);
                                    AddIntNumToList(ret, cardsDict[key][1]);
                                    AddIntNumToList(ret, cardsDict[key][2]);
                                    leftnum -= 3;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Enough candidates: the first minSubtract are taken, lowest keys first, with a
                // lone 52 or 53 last in line.
                for (int i = 0; i < minSubtract; ++i)
                {
                    ret.Add(tmpcards[i]);
                }
            }
            // May still hold fewer than minSubtract ids; callers compare the count with what they
            // need.
            return ret;
        }

        /// <summary>
        /// Hints for a triple run with one attached single per key. Each unit is four cards, so
        /// outcardcount / 4 is both the number of run keys and of attached cards: eight cards mean
        /// a two-key run (six cards) plus two attached cards. The whole-run/slice split, the
        /// ordering and the CARDKEYLONG handling follow GetSanShunTipBySort, with attached cards
        /// from choiceDanzhangForFeiji.
        /// </summary>
        public static List<List<int>> GetFeijiDaiDanTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();

            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            // Fewer CARDKEYLONG entries than the previous play: only four-card groups and the
            // pair.
            if (myLongCardCount < upLongCardCount)
            {
                AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
                return allTips;
            }

            // Example: outcardcount 12 gives 3, so the run must hold nine cards and three attached
            // cards are needed.
            int danzhangnum = outcardcount / 4;
            List<int> allkickoutfeiji = new List<int>();
            // 处理刚好没长牌的飞机
            List<List<int>> fjjust3 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            // Exact-triple runs, each tested for length, key and wholeness below.
            if (fjjust3.Count > 0)
            {
                for (int i = 0; i < fjjust3.Count; i++)
                {
                    // A run's card count plus one attached card per run key must equal
                    // outcardcount.
                    if (fjjust3[i].Count + danzhangnum * 1 == outcardcount && GetCardKey(fjjust3[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][0]) - 1) != 3)
                    {
                        // Whole runs only here; slices are collected later.
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1) != 3 || (GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1 == DDZLongWangDouCardHelper.CARDKEYE))
                        {
                            List<int> tip = new List<int>();
                            allkickoutfeiji = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fjjust3[i]);
                            // A tip is built only when exactly one attached card per run key was
                            // found.
                            if (allkickoutfeiji.Count == danzhangnum)
                            {
                                // The tip is dropped when one of the run's own ids also shows up
                                // among the attached cards.
                                bool findUsed = false;
                                foreach (int key in fjjust3[i])
                                {
                                    tip.Add(key);
                                    if (allkickoutfeiji.IndexOf(key) != -1)
                                    {
                                        findUsed = true;
                                        break;
                                    }
                                }
                                if (!findUsed)
                                {
                                    foreach (int key in allkickoutfeiji)
                                    {
                                        tip.Add(key);
                                    }
                                    AddILongToTips(tip, upLongCardCount);
                                    allTips.Add(tip);
                                }
                            }
                        }
                    }
                }
            }

            // With more CARDKEYLONG entries, whole runs at any key with one more of them.
            if (myLongCardCount > upLongCardCount)
            {
                // 可以打长牌的情况
                for (int i = 0; i < fjjust3.Count; i++)
                {
                    if (fjjust3[i].Count + danzhangnum * 1 == outcardcount && GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1) != 3 || (GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1 == DDZLongWangDouCardHelper.CARDKEYE))
                        {
                            List<int> tip = new List<int>();
                            allkickoutfeiji = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fjjust3[i]);
                            if (allkickoutfeiji.Count == danzhangnum)
                            {
                                bool findUsed = false;
                                foreach (int key in fjjust3[i])
                                {
                                    tip.Add(key);
                                    if (allkickoutfeiji.IndexOf(key) != -1)
                                    {
                                        findUsed = true;
                                        break;
                                    }
                                }
                                if (!findUsed)
                                {
                                    foreach (int key in allkickoutfeiji)
                                    {
                                        tip.Add(key);
                                    }
                                    AddILongToTips(tip, upLongCardCount + 1);
                                    allTips.Add(tip);
                                }
                            }
                        }
                    }
                }
            }

            // 收集这个放到最后一步
            for (int i = 0; i < fjjust3.Count; i++)
            {
                // Slices of longer runs, above the previous key.
                if (fjjust3[i].Count + danzhangnum * 1 == outcardcount && GetCardKey(fjjust3[i][0]) > cardvalue)
                {
                    // Complement of the wholeness test used above.
                    if (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][0]) - 1) == 3 || (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1) == 3 && (GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1 != DDZLongWangDouCardHelper.CARDKEYE)))
                    {
                        List<int> tip = new List<int>();
                        allkickoutfeiji = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fjjust3[i]);
                        if (allkickoutfeiji.Count == danzhangnum)
                        {
                            bool findUsed = false;
                            foreach (int key in fjjust3[i])
                            {
                                tip.Add(key);
                                if (allkickoutfeiji.IndexOf(key) != -1)
                                {
                                    findUsed = true;
                                    break;
                                }
                            }
                            if (!findUsed)
                            {
                                foreach (int key in allkickoutfeiji)
                                {
                                    tip.Add(key);
                                }
                                AddILongToTips(tip, upLongCardCount);
                                allTips.Add(tip);
                            }
                        }
                    }
                }
            }

            // Four-card groups and the pair come before runs that split a four-card key.
            AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);

            // 处理含有炸弹的飞机
            List<List<int>> fjInclude4 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            // Runs containing a four-card key, above the previous key.
            if (fjInclude4.Count > 0)
            {
                for (int i = 0; i < fjInclude4.Count; i++)
                {
                    if (fjInclude4[i].Count + danzhangnum * 1 == outcardcount && GetCardKey(fjInclude4[i][0]) > cardvalue)
                    {
                        List<int> tip = new List<int>();
                        allkickoutfeiji = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fjInclude4[i]);
                        if (allkickoutfeiji.Count == danzhangnum)
                        {
                            bool findUsed = false;
                            foreach (int key in fjInclude4[i])
                            {
                                tip.Add(key);
                                if (allkickoutfeiji.IndexOf(key) != -1)
                                {
                                    findUsed = true;
                                    break;
                                }
                            }
                            if (!findUsed)
                            {
                                foreach (int key in allkickoutfeiji)
                                {
                                    tip.Add(key);
                                }
                                AddILongToTips(tip, upLongCardCount);
                                allTips.Add(tip);
                            }
                        }
                    }
                }
            }
            // Last resort: slices and four-card runs at any key with one more CARDKEYLONG.
            if (allTips.Count < 1 && myLongCardCount > upLongCardCount)
            {
                if (fjjust3.Count > 0)
                {
                    for (int i = 0; i < fjjust3.Count; i++)
                    {
                        if (fjjust3[i].Count + danzhangnum * 1 == outcardcount)
                        {
                            if (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][0]) - 1) == 3 || (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1) == 3 && (GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1 != DDZLongWangDouCardHelper.CARDKEYE)))
                            {
                                List<int> tip = new List<int>();
                                allkickoutfeiji = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fjjust3[i]);
                                if (allkickoutfeiji.Count == danzhangnum)
                                {
                                    bool findUsed = false;
                                    foreach (int key in fjjust3[i])
                                    {
                                        tip.Add(key);
                                        if (allkickoutfeiji.IndexOf(key) != -1)
                                        {
                                            findUsed = true;
                                            break;
                                        }
                                    }
                                    if (!findUsed)
                                    {
                                        foreach (int key in allkickoutfeiji)
                                        {
                                            tip.Add(key);
                                        }
                                        AddILongToTips(tip, upLongCardCount + 1);
                                        allTips.Add(tip);
                                    }
                                }
                            }
                        }
                    }
                }
                if (fjInclude4.Count > 0)
                {
                    for (int i = 0; i < fjInclude4.Count; i++)
                    {
                        if (fjInclude4[i].Count + danzhangnum * 1 == outcardcount)
                        {
                            List<int> tip = new List<int>();
                            allkickoutfeiji = choiceDanzhangForFeiji(cardsDict, cardsStat, cardkeys, fjInclude4[i]);
                            if (allkickoutfeiji.Count == danzhangnum)
                            {
                                bool findUsed = false;
                                foreach (int key in fjInclude4[i])
                                {
                                    tip.Add(key);
                                    if (allkickoutfeiji.IndexOf(key) != -1)
                                    {
                                        findUsed = true;
                                        break;
                                    }
                                }
                                if (!findUsed)
                                {
                                    foreach (int key in allkickoutfeiji)
                                    {
                                        tip.Add(key);
                                    }
                                    AddILongToTips(tip, upLongCardCount + 1);
                                    allTips.Add(tip);
                                }
                            }
                        }
                    }
                }
            }
            return allTips;
        }

        #endregion

        #region 三带二对的东西
        /// <summary>
        /// Pair counterpart of choiceDanzhangForFeiji: three cards come out of each run key, then
        /// two attached ids per run key are taken two at a time from plain pairs outside qualifying
        /// straights, flagged straights with 2 then 3 cards, free triples, unflagged straights with
        /// 3 then 2 cards, pair-run keys with 2 then 3 cards, and triple-run keys. An empty list
        /// comes back when a run key has fewer than three cards.
        /// </summary>
        public static List<int> choiceDuiForFeiji(Dictionary<int, List<int>> _cardsDict, Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> feijiCards)
        {
            List<int> ret = new List<int>();
            List<int> defaultcards = new List<int>();
            Dictionary<int, List<int>> cardsDict = GameUtils.Clone(_cardsDict);
            Dictionary<int, int> cardsStat = GameUtils.Clone(_cardsStat);
            List<int> cardkeys = GameUtils.Clone(_cardkeys);
            List<int> exceptCardKeys = new List<int>();
            foreach (int key in feijiCards)
            {
                int move = GetCardKey(key);
                if (exceptCardKeys.IndexOf(move) == -1)
                {
                    exceptCardKeys.Add(move);
                }
            }
            // Every run key loses three cards before the remaining hand is analysed.
            foreach (int move in exceptCardKeys)
            {
                if (cardsStat[move] < 3)
                {
                    return ret;
                }

                cardsStat[move] -= 3;
                if (cardsStat[move] == 0)
                {
                    cardsDict.Remove(move);
                    cardkeys.Remove(move);
                }
                else
                {
                    cardsDict[move].RemoveRange(0, 3);
                }
            }
            // Two ids per run key: a two-key run needs four.
            int minSubtract = exceptCardKeys.Count * 2;

            List<int> hlszkeys = new List<int>();
            List<List<int>> bhlszkeys = new List<List<int>>();
            List<List<int>> hlzskeyList = GetHeliShunziKeys(cardkeys, cardsDict, out bhlszkeys, out hlszkeys);
            List<bool> zhaStateList = new List<bool>();
            List<List<int>> hlzskeyList2 = GetShunziKeyList(hlszkeys, cardsStat, out zhaStateList);
            // 处理连对
            List<int> ldkeys = new List<int>();
            List<List<int>> liandui = GetLianduis(cardkeys, cardsDict, cardsStat, out ldkeys);
            // 处理飞机
            List<int> fjkeys = new List<int>();
            List<List<int>> feijis = GetFeijis(cardkeys, cardsDict, cardsStat, out fjkeys);

            // Ids arrive two at a time, so ret reaches minSubtract exactly and the loop stops.
            foreach (int key in cardkeys)
            {
                if (ret.Count == minSubtract)
                {
                    break;
                }
                // Plain pairs that are not run keys and not in a qualifying straight.
                if (exceptCardKeys.IndexOf(key) == -1 && cardsStat[key] == 2 && hlszkeys.IndexOf(key) == -1)
                {
                    AddIntNumToList(ret, cardsDict[key][0]);
                    AddIntNumToList(ret, cardsDict[key][1]);
                }
            }

            // Two-card keys of flagged straights.
            if (ret.Count < minSubtract)
            {
                for (int j = 0; j < hlzskeyList2.Count; j++)
                {
                    foreach (int key in hlzskeyList2[j])
                    {
                        if (ret.Count == minSubtract)
                        {
                            break;
                        }
                        if (cardsStat[key] == 2 && zhaStateList[j])
                        {
                            AddIntNumToList(ret, cardsDict[key][0]);
                            AddIntNumToList(ret, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (ret.Count < minSubtract)
            {
                for (int j = 0; j < hlzskeyList2.Count; j++)
                {
                    foreach (int key in hlzskeyList2[j])
                    {
                        if (ret.Count == minSubtract)
                        {
                            break;
                        }
                        if (cardsStat[key] == 3 && zhaStateList[j])
                        {
                            AddIntNumToList(ret, cardsDict[key][0]);
                            AddIntNumToList(ret, cardsDict[key][1]);
                        }
                    }
                }
            }
            // Free triples give two of their cards.
            if (ret.Count < minSubtract)
            {
                foreach (int key in cardkeys)
                {
                    if (ret.Count == minSubtract)
                    {
                        break;
                    }
                    if (exceptCardKeys.IndexOf(key) == -1 && cardsStat[key] == 3 && ldkeys.IndexOf(key) == -1 && fjkeys.IndexOf(key) == -1 && hlszkeys.IndexOf(key) == -1)
                    {
                        AddIntNumToList(ret, cardsDict[key][0]);
                        AddIntNumToList(ret, cardsDict[key][1]);
                    }
                }
            }
            if (ret.Count < minSubtract)
            {
                for (int j = 0; j < hlzskeyList2.Count; j++)
                {
                    foreach (int key in hlzskeyList2[j])
                    {
                        if (ret.Count == minSubtract)
                        {
                            break;
                        }
                        if (cardsStat[key] == 3 && zhaStateList[j] == false)
                        {
                            AddIntNumToList(ret, cardsDict[key][0]);
                            AddIntNumToList(ret, cardsDict[key][1]);
                        }
                    }
                }
            }
            if (ret.Count < minSubtract)
            {
                for (int j = 0; j < hlzskeyList2.Count; j++)
                {
                    foreach (int key in hlzskeyList2[j])
                    {
                        if (ret.Count == minSubtract)
                        {
                            break;
                        }
                        if (cardsStat[key] == 2 && zhaStateList[j] == false)
                        {
                            AddIntNumToList(ret, cardsDict[key][0]);
                            AddIntNumToList(ret, cardsDict[key][1]);
                        }
                    }
                }
            }
            // Pair-run keys with two cards.
            if (ret.Count < minSubtract)
            {
                foreach (int key in ldkeys)
                {
                    if (ret.Count == minSubtract)
                    {
                        break;
                    }
                    if (cardsStat[key] == 2)
                    {
                        AddIntNumToList(ret, cardsDict[key][0]);
                        AddIntNumToList(ret, cardsDict[key][1]);
                    }
                }
            }
            if (ret.Count < minSubtract)
            {
                foreach (int key in ldkeys)
                {
                    if (ret.Count == minSubtract)
                    {
                        break;
                    }
                    if (cardsStat[key] == 3)
                    {
                        AddIntNumToList(ret, cardsDict[key][0]);
                        AddIntNumToList(ret, cardsDict[key][1]);
                    }
                }
            }
            // Triple-run keys are the last source.
            if (ret.Count < minSubtract)
            {
                foreach (int key in fjkeys)
                {
                    if (ret.Count == minSubtract)
                    {
                        break;
                    }
                    if (cardsStat[key] == 3)
                    {
                        AddIntNumToList(ret, cardsDict[key][0]);
                        AddIntNumToList(ret, cardsDict[key][1]);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Hints for a triple run with one attached pair per key: each unit is five cards, so
        /// outcardcount / 5 run keys each bring a pair; ten cards mean a two-key run plus four
        /// attached ids. The structure follows GetFeijiDaiDanTipBySort, with pairs from
        /// choiceDuiForFeiji.
        /// </summary>
        public static List<List<int>> GetFeijiDaiDuiTipBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int outcardcount, int upLongCardCount, int myLongCardCount)
        {
            List<List<int>> allTips = new List<List<int>>();

            bool hasWangzha = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;
            if (myLongCardCount < upLongCardCount)
            {
                AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);
                return allTips;
            }

            // Example: outcardcount 15 gives 3 run keys, nine run cards and six attached ids.
            int danzhangnum = outcardcount / 5;

            List<int> allkickoutfeiji = new List<int>();
            // 处理刚好没长牌的飞机
            List<List<int>> fjjust3 = GetFeijisJust3(cardkeys, cardsDict, cardsStat);
            // Exact-triple runs, whole runs first.
            if (fjjust3.Count > 0)
            {
                for (int i = 0; i < fjjust3.Count; i++)
                {
                    // Run cards plus two attached ids per run key must equal outcardcount.
                    if (fjjust3[i].Count + danzhangnum * 2 == outcardcount && GetCardKey(fjjust3[i][0]) > cardvalue && GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1) != 3 || (GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1 == DDZLongWangDouCardHelper.CARDKEYE))
                        {
                            List<int> tip = new List<int>();
                            allkickoutfeiji = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fjjust3[i]);
                            // A tip is built only when exactly two ids per run key were found.
                            if (allkickoutfeiji.Count == danzhangnum * 2)
                            {
                                bool findUsed = false;
                                foreach (int key in fjjust3[i])
                                {
                                    tip.Add(key);
                                    if (allkickoutfeiji.IndexOf(key) != -1)
                                    {
                                        findUsed = true;
                                        break;
                                    }
                                }
                                if (!findUsed)
                                {
                                    foreach (int key in allkickoutfeiji)
                                    {
                                        tip.Add(key);
                                    }
                                    AddILongToTips(tip, upLongCardCount);
                                    allTips.Add(tip);
                                }
                            }
                        }
                    }
                }
            }
            // With more CARDKEYLONG entries, whole runs at any key with one more of them.
            if (myLongCardCount > upLongCardCount)
            {
                // 可以打长牌的情况
                for (int i = 0; i < fjjust3.Count; i++)
                {
                    if (fjjust3[i].Count + danzhangnum * 2 == outcardcount && GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][0]) - 1) != 3)
                    {
                        if (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1) != 3 || (GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1 == DDZLongWangDouCardHelper.CARDKEYE))
                        {
                            List<int> tip = new List<int>();
                            allkickoutfeiji = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fjjust3[i]);
                            if (allkickoutfeiji.Count == danzhangnum * 2)
                            {
                                bool findUsed = false;
                                foreach (int key in fjjust3[i])
                                {
                                    tip.Add(key);
                                    if (allkickoutfeiji.IndexOf(key) != -1)
                                    {
                                        findUsed = true;
                                        break;
                                    }
                                }
                                if (!findUsed)
                                {
                                    foreach (int key in allkickoutfeiji)
                                    {
                                        tip.Add(key);
                                    }
                                    AddILongToTips(tip, upLongCardCount + 1);
                                    allTips.Add(tip);
                                }
                            }
                        }
                    }
                }
            }

            // 收集这个放到最后一步
            for (int i = 0; i < fjjust3.Count; i++)
            {
                // Slices of longer runs, above the previous key.
                if (fjjust3[i].Count + danzhangnum * 2 == outcardcount && GetCardKey(fjjust3[i][0]) > cardvalue)
                {
                    if (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][0]) - 1) == 3 || (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1) == 3 && (GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1 != DDZLongWangDouCardHelper.CARDKEYE)))
                    {
                        List<int> tip = new List<int>();
                        allkickoutfeiji = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fjjust3[i]);
                        if (allkickoutfeiji.Count == danzhangnum * 2)
                        {
                            bool findUsed = false;
                            foreach (int key in fjjust3[i])
                            {
                                tip.Add(key);
                                if (allkickoutfeiji.IndexOf(key) != -1)
                                {
                                    findUsed = true;
                                    break;
                                }
                            }
                            if (!findUsed)
                            {
                                foreach (int key in allkickoutfeiji)
                                {
                                    tip.Add(key);
                                }
                                AddILongToTips(tip, upLongCardCount);
                                allTips.Add(tip);
                            }
                        }
                    }
                }
            }

            // Four-card groups and the pair come before runs that split a four-card key.
            AddZhaDanToTips(allTips, cardsDict, cardsStat, cardkeys, hasWangzha);

            // 处理含有炸弹的飞机
            List<List<int>> fjInclude4 = GetFeijisInclude4(cardkeys, cardsDict, cardsStat);
            // Runs containing a four-card key, above the previous key.
            if (fjInclude4.Count > 0)
            {
                for (int i = 0; i < fjInclude4.Count; i++)
                {
                    if (fjInclude4[i].Count + danzhangnum * 2 == outcardcount && GetCardKey(fjInclude4[i][0]) > cardvalue)
                    {
                        List<int> tip = new List<int>();
                        allkickoutfeiji = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fjInclude4[i]);
                        if (allkickoutfeiji.Count == danzhangnum * 2)
                        {
                            bool findUsed = false;
                            foreach (int key in fjInclude4[i])
                            {
                                if (allkickoutfeiji.IndexOf(key) != -1)
                                {
                                    findUsed = true;
                                    break;
                                }
                                tip.Add(key);
                            }
                            if (!findUsed)
                            {
                                foreach (int key in allkickoutfeiji)
                                {
                                    tip.Add(key);
                                }
                                AddILongToTips(tip, upLongCardCount);
                                allTips.Add(tip);
                            }
                        }
                    }
                }
            }
            // Last resort when nothing was listed and the hand has more CARDKEYLONG entries.
            if (allTips.Count < 1 && myLongCardCount > upLongCardCount)
            {
                if (fjjust3.Count > 0)
                {
                    for (int i = 0; i < fjjust3.Count; i++)
                    {
                        if (fjjust3[i].Count + danzhangnum * 2 == outcardcount)
                        {
                            if (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][0]) - 1) == 3 || (GetFeijiKeyNum(cardsStat, GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1) == 3 && (GetCardKey(fjjust3[i][fjjust3[i].Count - 1]) + 1 != DDZLongWangDouCardHelper.CARDKEYE)))
                            {
                                List<int> tip = new List<int>();
                                allkickoutfeiji = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fjjust3[i]);
                                if (allkickoutfeiji.Count == danzhangnum * 2)
                                {
                                    bool findUsed = false;
                                    foreach (int key in fjjust3[i])
                                    {
                                        tip.Add(key);
                                        if (allkickoutfeiji.IndexOf(key) != -1)
                                        {
                                            findUsed = true;
                                            break;
                                        }
                                    }
                                    if (!findUsed)
                                    {
                                        foreach (int key in allkickoutfeiji)
                                        {
                                            tip.Add(key);
                                        }
                                        AddILongToTips(tip, upLongCardCount + 1);
                                        allTips.Add(tip);
                                    }
                                }
                            }
                        }
                    }
                }

                if (fjInclude4.Count > 0)
                {

                    for (int i = 0; i < fjInclude4.Count; i++)
                    {
                        if (fjInclude4[i].Count + danzhangnum * 2 == outcardcount && GetCardKey(fjInclude4[i][0]) > cardvalue)
                        {
                            List<int> tip = new List<int>();
                            allkickoutfeiji = choiceDuiForFeiji(cardsDict, cardsStat, cardkeys, fjInclude4[i]);
                            if (allkickoutfeiji.Count == danzhangnum * 2)
                            {
                                bool findUsed = false;
                                foreach (int key in fjInclude4[i])
                                {
                                    if (allkickoutfeiji.IndexOf(key) != -1)
                                    {
                                        findUsed = true;
                                        break;
                                    }
                                    tip.Add(key);
                                }
                                if (!findUsed)
                                {
                                    foreach (int key in allkickoutfeiji)
                                    {
                                        tip.Add(key);
                                    }
                                    AddILongToTips(tip, upLongCardCount);
                                    allTips.Add(tip);
                                }
                            }
                        }
                    }
                }
            }
            return allTips;
        }
        #endregion

        #region 可不可以出牌
        /// <summary>
        /// Decides whether cards of type mycardtype may follow upcards of type outedCardtype,
        /// comparing the key values GetCardType reports and the CARDKEYLONG counts. Opening a round
        /// (upcards null or empty) allows any positive type. A four-card group (13) or the 52+53
        /// pair (14) beats any other type outright; otherwise the types must match, except that 9
        /// also accepts 8 and 13 accepts 14.
        /// </summary>
        public static bool CanSend(List<int> cards, List<int> upcards, int mycardtype, int outedCardtype)
        {
            int mycardvalue = 0;
            int mybinfeiji = 0;
            // Only the key value is used; mycardtype goes in as the cardTypeId that settles the
            // 9-versus-12 reading of eight cards.
            DDZLongWangDouCardHelper.GetCardType(cards, out mycardvalue, out mybinfeiji, mycardtype);
            // 出牌，第一个出，或者三家全过
            if (upcards == null || upcards.Count == 0)
            {
                // First play of a round, or all others passed: any recognised type may be played.
                if (mycardtype > 0)
                {
                    return true;
                }
            }
            // A null upcards with a non-positive type cannot be compared and is refused.
            if (upcards == null)
            {
                return false;
            }
            int upcardvalue = 0;
            int upbinjifei = 0;
            // Same for the previous play, read with its own type as the hint.
            GetCardType(upcards, out upcardvalue, out upbinjifei, outedCardtype);
            // 别人出的不是炸弹，我出炸弹即可
            if (outedCardtype != CARDKEYk && outedCardtype != CARDKEYA)
            {
                // Against any other type, a four-card group or the 52+53 pair is always allowed,
                // whatever the keys or CARDKEYLONG counts.
                if (mycardtype == CARDKEYk || mycardtype == CARDKEYA)
                {
                    return true;
                }
            }
            // Both counts feed the two checks below.
            int myLongCardCount = GetCardsLongCount(cards);
            int upLongCardCount = GetCardsLongCount(upcards);
            // More CARDKEYLONG entries win whatever the key; equal counts need a strictly higher
            // key; fewer never win. Example: previous key 10 with one, mine key 5 with two → true;
            // mine key 5 with one → false.
            Func<bool> CheckLongAndValue = new Func<bool>(() =>
            {
                if (myLongCardCount < upLongCardCount)
                {
                    // 如果我的长牌小于他的牌，那么不会有牌可提示
                    return false;
                }
                if (myLongCardCount == upLongCardCount && mycardvalue <= upcardvalue)
                {
                    // 如果长牌相同，那么只有牌值大于才能出
                    return false;
                }
                return true;
            });
            // Runs and their variants must match in normal-card count: a five-key straight answers
            // only a five-key straight, whatever CARDKEYLONG entries either side holds.
            Func<bool> CheckNormalCardCount = new Func<bool>(() =>
            {
                if (upcards.Count - upLongCardCount != cards.Count - myLongCardCount)
                {
                    // 正常牌数要相等
                    return false;
                }
                return true;
            });

            // A four-card group answers the 52+53 pair only with strictly more CARDKEYLONG
            // entries.
            if (outedCardtype == CARDKEYA && mycardtype == CARDKEYk)
            {
                if (myLongCardCount > upLongCardCount)
                {
                    return true;
                }
            }

            // Types 1 to 5 need the same type and pass the value and CARDKEYLONG check.
            if (outedCardtype == 1)
            {
                if (mycardtype == 1 && CheckLongAndValue())
                    return true;
            }
            else if (outedCardtype == 2)
            {
                if (mycardtype == 2 && CheckLongAndValue())
                    return true;
            }
            else if (outedCardtype == 3)
            {
                if (mycardtype == 3 && CheckLongAndValue())
                    return true;
            }
            else if (outedCardtype == 4)
            {
                if (mycardtype == 4 && CheckLongAndValue())
                    return true;
            }
            else if (outedCardtype == 5)
            {
                if (mycardtype == 5 && CheckLongAndValue())
                    return true;
            }
            else if (outedCardtype == 6)
            {
                // Type 6 checks the count only when mine is also 6.
                if (mycardtype == 6)
                {
                    if (!CheckNormalCardCount())
                    {
                        return false;
                    }
                }
                if (mycardtype == 6 && CheckLongAndValue())
                    return true;
            }
            else if (outedCardtype == 7)
            {
                // Type 7 checks the count first, whatever my type is.
                if (!CheckNormalCardCount())
                {
                    return false;
                }
                if (mycardtype == 7 && CheckLongAndValue())
                    return true;
            }
            else if (outedCardtype == 8)
            {
                // Types 8 and 10 need the same type, the value and CARDKEYLONG check, and the same
                // normal-card count.
                if (outedCardtype == mycardtype && CheckLongAndValue())
                {
                    if (!CheckNormalCardCount())
                    {
                        return false;
                    }
                    return true;
                }
            }
            else if (outedCardtype == 9)
            {
                // Type 9 accepts a type-8 answer too, under the same value, CARDKEYLONG and count
                // rules.
                if (CheckLongAndValue())
                {
                    if (mycardtype == 9 && CheckLongAndValue() && CheckNormalCardCount())
                        return true;
                    else if (mycardtype == 8 && CheckLongAndValue() && CheckNormalCardCount())
                        return true;
                }
            }
            else if (outedCardtype == CARDKEY10)
            {
                if (outedCardtype == mycardtype && CheckLongAndValue())
                {
                    if (!CheckNormalCardCount())
                    {
                        return false;
                    }
                    return true;
                }
            }
            else if (outedCardtype == CARDKEYk)
            {
                // Against a four-card group, a higher four-card group needs the usual check, while
                // the 52+53 pair needs only as many CARDKEYLONG entries, not more.
                if (mycardtype == CARDKEYk && CheckLongAndValue())
                    return true;
                else if (mycardtype == CARDKEYA && myLongCardCount >= upLongCardCount)
                    return true;
            }
            else if (outedCardtype == CARDKEYJ)
            {
                if (mycardtype == CARDKEYJ && CheckLongAndValue())
                    return true;
            }
            else if (outedCardtype == CARDKEYQ)
            {
                if (mycardtype == CARDKEYQ && CheckLongAndValue())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Groups allcards by key, skipping CARDKEYLONG entries, and returns the type code from the
        /// private overload; keyvalue receives the deciding key and feijicount stays 0. cardTypeId
        /// 0 leaves two-way hands to the default order, while 9 or 12 chooses that reading.
        /// </summary>
        public static int GetCardType(List<int> allcards, out int keyvalue, out int feijicount, int cardTypeId = 0)
        {
            feijicount = 0;
            keyvalue = 0;
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int tmpvalue = 0;
            int card = 0;
            // Unlike GetCardsValue, this grouping leaves CARDKEYLONG entries out, so they never
            // form a key here.
            for (int i = 0; i < allcards.Count; i++)
            {
                card = allcards[i];
                if (card == CARDKEYLONG)
                {
                    continue;
                }
                if (card > 51)
                {
                    tmpvalue = card;
                }
                else
                {
                    tmpvalue = (card % CARDKEYk) + 1;
                }
                if (tmpvalue < 3)
                {
                    tmpvalue += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(tmpvalue))
                {
                    cardsDict.Add(tmpvalue, new List<int>());
                    cardsStat.Add(tmpvalue, 0);
                    cardkeys.Add(tmpvalue);
                }
                cardsDict[tmpvalue].Add(card);
                cardsStat[tmpvalue] += 1;
            }
            cardkeys.Sort();

            // cardkeys is sorted before the call, which the run predicates need for their Max, Min
            // and index tests.
            return GetCardType(cardsStat, cardkeys, allcards, out keyvalue, out feijicount, cardTypeId);
        }

        #region 底层牌型判断逻辑
        /// <summary>
        /// Classifies grouped cards in a fixed order. One key goes by count: 1 → 1, 2 → 2, 3 → 3, 4
        /// → 13. Two keys with four normal cards and a three-card key → 4, with five normal cards
        /// as three plus two → 5, or 52 with 53 → 14. Then: straight (6), pair run (7), triple run
        /// (8), triple run with singles (9), triple run with pairs (10), four with two (11), four
        /// with two pairs (12), adjacent four-card keys (9). An empty table or no match returns 0.
        /// </summary>
        private static int GetCardType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue, out int feijicount, int cardTypeId = 0)
        {
            int cardtype = 0;
            keyvalue = 0;
            feijicount = 0;
            // No normal cards, e.g. only CARDKEYLONG entries, give type 0.
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return 0;
            }

            // normalCardNum excludes CARDKEYLONG entries so size checks below look only at normal
            // cards.
            int longCardNum = GetCardsLongCount(cards);
            int normalCardNum = cards.Count - longCardNum;
            // A single key held five or more times matches no branch in the loop and, with fewer
            // than two keys, ends as 0.
            if (cardsStat.Count == 1)
            {
                foreach (KeyValuePair<int, int> pair in cardsStat)
                {
                    if (cardsStat[pair.Key] == 1)
                    {
                        keyvalue = pair.Key;
                        cardtype = 1;
                        return cardtype;
                    }
                    else if (cardsStat[pair.Key] == 2)
                    {
                        keyvalue = pair.Key;
                        cardtype = 2;
                        return cardtype;
                    }
                    else if (cardsStat[pair.Key] == 3 && normalCardNum == 3)
                    {
                        // With CARDKEYLONG entries skipped, a single key held three times always
                        // means three normal cards.
                        keyvalue = pair.Key;
                        cardtype = 3;
                        return cardtype;
                    }
                    else if (cardsStat[pair.Key] == 4)
                    {
                        keyvalue = pair.Key;
                        cardtype = DDZLongWangDouCardHelper.CARDKEYk;
                        return cardtype;
                    }
                }
            }
            else if (cardkeys.Count == 2)
            {
                // IsSandaiDan only looks for a key with three or more cards, so this size guard is
                // what limits it to three plus one; 5,5,9,9 has no such key and ends as type 0.
                if (normalCardNum == 4 && IsSandaiDan(cardsStat, cardkeys, out keyvalue))
                {
                    cardtype = 4;
                    return cardtype;
                }
                else if (normalCardNum == 5 && IsSandaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    cardtype = 5;
                    return cardtype;
                }
                else if (normalCardNum == 2 && cards.IndexOf(DDZLongWangDouCardHelper.CARDKEYXW) != -1 && cards.IndexOf(DDZLongWangDouCardHelper.CARDKEYDW) != -1)
                {
                    // Two normal cards under two keys are typed 14 only when they are 52 and 53.
                    cardtype = DDZLongWangDouCardHelper.CARDKEYA;
                    return cardtype;
                }
            }
            // Past this point keyvalue comes from whichever predicate succeeds; each one resets it
            // to 0 first.
            if (cardkeys.Count >= 2)
            {
                // 5.6.7.8.9.10.J,Q.k为TRUE，A为FALSE,其它的判断顺序应该没问题，因为A是不会做顺子的。JQK问题锁定，剩顺子问题即可。
                if (cardkeys.Count >= 5 && IsShunzi(cardsStat, cardkeys, out keyvalue))
                {
                    // A straight needs at least five keys, each held once.
                    cardtype = 6;
                    return cardtype;
                }
                // A pair run needs at least three keys, each held twice.
                if (cardkeys.Count >= 3 && IsLiandui(cardsStat, cardkeys, out keyvalue))
                {
                    cardtype = 7;
                    return cardtype;
                }
                // Pure triple runs: the normal-card count must be a multiple of three.
                if (normalCardNum % 3 == 0 && cardkeys.Count >= 2 && IsFeijhi0(cardsStat, cardkeys, out keyvalue))
                {
                    cardtype = 8;
                    return cardtype;
                }
                // Eight cards like 5555 6666 reach this test: IsFeijhi0 failed (8 is not a
                // multiple of 3) but IsFeijhiDan passes with key 5, so they become 9 unless
                // cardTypeId asks for 12, in which case IsSiDaiDui returns key 6.
                if (normalCardNum % 4 == 0 && IsFeijhiDan(cardsStat, cardkeys, out keyvalue))
                {
                    // A declined reading falls through to the later checks instead of returning.
                    if (cardTypeId == 0 || cardTypeId == 9)
                    {
                        cardtype = 9;
                        return cardtype;
                    }
                }
                // Triple runs with pairs: the count must be a multiple of five.
                if (normalCardNum % 5 == 0 && cardkeys.Count >= 3 && IsFeijhiDui(cardsStat, cardkeys, out keyvalue))
                {
                    cardtype = DDZLongWangDouCardHelper.CARDKEY10;
                    return cardtype;
                }
                // Four with two extra cards (six in total).
                if (cardkeys.Count >= 2 && IsSiDaiDan(cardsStat, cardkeys, out keyvalue))
                {
                    cardtype = DDZLongWangDouCardHelper.CARDKEYJ;
                    return cardtype;
                }
                // Four with two pairs, eight cards in total.
                if (cardkeys.Count >= 2 && IsSiDaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    // Declined when cardTypeId names another type, leaving IsLianZha to answer.
                    if (cardTypeId == 0 || cardTypeId == DDZLongWangDouCardHelper.CARDKEYQ)
                    {
                        cardtype = DDZLongWangDouCardHelper.CARDKEYQ;
                        return cardtype;
                    }
                }
                // Reached when IsFeijhiDan's reading was declined and nothing later matched, e.g.
                // cardTypeId 11 with 5555 6666, which then returns 9.
                if (IsLianZha(cardsStat, cardkeys, out keyvalue))
                {
                    //其实这种判定不需要了，因为非炸弹的取出后，剩下的都是炸弹。此种需求是为了服务器对非标提示的支持
                    cardtype = 9;
                    return 9;
                }
            }
            return cardtype;
        }

        /// <summary>
        /// For each candidate start key, removes three cards from each of the feijiCount run keys
        /// and accepts when every remaining count is even and the pairs add up to feijiCount. A
        /// leftover four-card key counts as two pairs, so 555 666 3333 passes with feijiCount 2.
        /// Returns true at the first start that works, otherwise the result of the last start
        /// tried.
        /// </summary>
        private static bool CheckDuiZiCount(Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> tmpkys, int feijiCount)
        {
            bool ret = true;
            Dictionary<int, int> dic = new Dictionary<int, int>();
            foreach (int k in tmpkys)
            {
                ret = true;
                dic.Clear();
                dic = GameUtils.Clone(_cardsStat);
                // The run covers keys k .. k + feijiCount - 1, three cards each.
                for (int i = 0; i < feijiCount; i++)
                {
                    dic[k + i] -= 3;
                }

                int kk = 0;
                // Every key left, including the emptied run keys at 0, is checked for an even
                // count.
                foreach (int item in dic.Keys)
                {
                    int val = dic[item];
                    // An odd count cannot be split into pairs.
                    if (val != 0 && (val % 2) > 0)
                    {
                        ret = false;
                        break;
                    }
                    kk += (val / 2);
                }

                // Exactly one pair per run key is required; 555 666 33 55 with feijiCount 2 fails
                // as 33 gives one pair only...
                if (kk != feijiCount)
                {
                    ret = false;
                }

                if (ret)
                {
                    return ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Eight cards over two or three keys as four with two pairs: either every key is held four
        /// times (5555 9999, keyvalue 9, the larger key), or one key holds four or more and every
        /// other key exactly two (7777 33 55, keyvalue 7).
        /// </summary>
        private static bool IsSiDaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            // Four plus two pairs spans two or three keys; other key counts fail at once.
            if (cardkeys.Count != 2 && cardkeys.Count != 3)
            {
                return false;
            }
            int cardtotalnum = 0;
            foreach (int value in cardsStat.Values)
            {
                cardtotalnum += value;
            }
            // Exactly eight normal cards.
            if (cardtotalnum != 8)
            {
                return false;
            }
            // First, the case where all keys hold four: keyvalue becomes the largest of them.
            bool onlyOne = true;
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value != 4)
                {
                    onlyOne = false;
                    break;
                }
                if (pair.Key > keyvalue)
                {
                    keyvalue = pair.Key;
                }
            }
            if (onlyOne && keyvalue > 0)
            {
                return true;
            }
            // Otherwise the four-card key is the main group and everything else must be pairs.
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value >= 4)
                {
                    keyvalue = pair.Key;
                }
            }
            // Keys other than the main one must each hold exactly two, e.g. 7777 3 5 55 has no
            // such shape...
            foreach (int key in cardsStat.Keys)
            {
                if (key != keyvalue)
                {
                    if (cardsStat[key] != 2)
                    {
                        return false;
                    }
                }
            }
            if (keyvalue > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Six cards as four plus extras: with two keys the other holds exactly two (7777 33), with
        /// three keys the others hold one each (7777 3 5); keyvalue is the four-card key.
        /// </summary>
        private static bool IsSiDaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            int cardtotalnum = 0;
            foreach (int value in cardsStat.Values)
            {
                cardtotalnum += value;
            }
            if (cardtotalnum != 6)
            {
                return false;
            }
            // The key with four or more cards becomes keyvalue; without one, keyvalue stays 0 and
            // the method fails at the end.
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value >= 4)
                {
                    keyvalue = pair.Key;
                }
            }
            
            // Two keys: the other key must be a pair.
            if (cardsStat.Count == 2)
            {
                foreach (int key in cardsStat.Keys)
                {
                    if (key != keyvalue)
                    {
                        if (cardsStat[key] != 2)
                        {
                            return false;
                        }
                    }
                }
            }
            else if (cardsStat.Count == 3)
            {
                // Three keys: the other two must be singles.
                foreach (int key in cardsStat.Keys)
                {
                    if (key != keyvalue)
                    {
                        if (cardsStat[key] != 1)
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                return false;
            }
            
            if (keyvalue > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Five or more distinct keys, contiguous, each held once and none above CARDKEYA; keyvalue
        /// is the lowest. 3,4,5,6,7 → 3; 10..14 passes; any hand with key 15, 52 or 53 fails.
        /// </summary>
        private static bool IsShunzi(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 5)
            {
                return false;
            }

            // tmpkys simply refers to cardkeys; no copy is made.
            List<int> tmpkys = null;
            if (tmpkys == null)
            {
                tmpkys = cardkeys;
            }
            // Key 15, 52 or 53 ends the test.
            if (tmpkys.Max() > DDZLongWangDouCardHelper.CARDKEYA)
            {
                return false;
            }
            // Distinct keys span exactly as many values as there are keys only when no value is
            // missing: 3..7 spans 5 for 5 keys, 3,4,5,6,8 spans 6.
            if (((tmpkys.Max() - tmpkys.Min()) + 1) == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] != 1)
                    {
                        return false;
                    }
                }
                if (keyvalue == 0)
                {
                    keyvalue = tmpkys.Min();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the start keys of runs of count consecutive keys, start above cardvalue and
        /// neither end at CARDKEYE, where every key holds three or more cards, or exactly three
        /// when withPair is set. count 0 returns an empty list.
        /// </summary>
        private static List<int> FindFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count, bool withPair = false)
        {
            List<int> tmpreult = new List<int>();
            // A zero-length run has no start.
            if (count == 0)
            {
                return tmpreult;
            }
            // With cardvalue 0, a count of 15 or more returns nothing.
            if ((cardvalue + count - 1) >= DDZLongWangDouCardHelper.CARDKEYA)
            {
                // A是无法做牌顺子下边的
                return tmpreult;
            }
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // Same sorted-and-distinct consecutiveness test as FindShunzi, with key 15
                // excluded at both ends.
                if (cardkeys[i] != CARDKEYE && cardkeys[i] > cardvalue && (i + count - 1) < cardkeys.Count && cardkeys[i + count - 1] == (cardkeys[i] + count - 1) && cardkeys[i + count - 1] != CARDKEYE)
                {
                    // isPlan飞机是三个牌的，不带对牌的
                    bool plan = true;
                    for (int j = i; j < i + count; j++)
                    {
                        // withPair demands exact triples, so a four-card key in the run rejects
                        // it; otherwise three or more is enough.
                        if (withPair)
                        {
                            if (cardsStat[cardkeys[j]] == 3)
                            {
                                continue;
                            }
                            plan = false;
                            break;
                        }
                        if (cardsStat[cardkeys[j]] < 3)
                        {
                            plan = false;
                            break;
                        }
                    }
                    if (plan)
                    {
                        tmpreult.Add(cardkeys[i]);
                    }
                }
            }
            return tmpreult;
        }

        /// <summary>
        /// Recognises a triple run with one pair per run key: every count must be 2, 3 or 4, the
        /// run length is total / 5, FindFeiji finds exact-triple runs of that length, and
        /// CheckDuiZiCount confirms the rest splits into that many pairs. 555 666 33 99 → total 10,
        /// run length 2, start 5, two leftover pairs → true with keyvalue 5.
        /// </summary>
        private static bool IsFeijhiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 3)
            {
                return false;
            }
            int cardtotalnum = 0;
            foreach (int value in cardsStat.Values)
            {
                // Any single card, or a key held five or more times, rules the shape out.
                if (value != 2 && value != 3 && value != 4)
                {
                    return false;
                }
                cardtotalnum += value;
            }
            // Each unit is a triple plus a pair, five cards, so ten cards mean a two-key run.
            int feijiCount = cardtotalnum / 5;
            // withPair true means only exact triples can form the run.
            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, feijiCount, true);
            if (tmpkys.Count == 0 || tmpkys.Max() > DDZLongWangDouCardHelper.CARDKEYA)
            {
                return false;
            }
            // The cards left after the run must form exactly feijiCount pairs.
            if (!CheckDuiZiCount(cardsStat, cardkeys, tmpkys, feijiCount))
            {
                return false;
            }
            // Start keys must themselves be contiguous; with a single start this holds trivially
            // (1 == 1).
            if (((tmpkys.Max() - tmpkys.Min()) + 1) == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] != 3)
                    {
                        return false;
                    }
                }
                if (keyvalue == 0)
                {
                    keyvalue = tmpkys.Min();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when every key holds exactly four cards and total / 4 consecutive keys form a run
        /// without CARDKEYE: 5555 6666 → key 5, 5555 6666 7777 → key 5, 5555 7777 → false. keyvalue
        /// is the lowest key.
        /// </summary>
        private static bool IsLianZha(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            int cardtotalnum = 0;
            foreach (int value in cardsStat.Values)
            {
                cardtotalnum += value;
            }
            // Only odd totals under eight are turned away here; the all-four test below settles
            // the rest.
            if (cardtotalnum % 2 != 0 && cardtotalnum < 8)
            {
                return false;
            }
            // 没有E存在
            if (cardkeys.IndexOf(DDZLongWangDouCardHelper.CARDKEYE) != -1)
            {
                // Key 15 cannot be part of such a run.
                return false;
            }
            // Run length is total / 4, one key per four cards.
            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, cardtotalnum / 4, false);
            if (tmpkys.Count == 0 || tmpkys.Max() > DDZLongWangDouCardHelper.CARDKEYA)
            {
                return false;
            }
            // Every key must hold exactly four, so no extra cards are allowed.
            foreach (int key in cardsStat.Keys)
            {
                if (cardsStat[key] != 4)
                {
                    return false;
                }
            }
            // cardkeys is sorted, so index 0 is the lowest key.
            keyvalue = cardkeys[0];
            return true;
        }

        /// <summary>
        /// Triple run with singles: total / 4 gives the run length, FindFeiji looks for that many
        /// consecutive keys each with three or more cards, and keyvalue is the lowest start. 555
        /// 666 3 9 → total 8, run length 2, start 5.
        /// </summary>
        private static bool IsFeijhiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            int cardtotalnum = 0;
            foreach (int value in cardsStat.Values)
            {
                cardtotalnum += value;
            }
            // Only odd totals under eight are rejected here.
            if (cardtotalnum % 2 != 0 && cardtotalnum < 8)
            {
                return false;
            }
            // Each unit is a triple plus one card, four cards, so eight cards mean a two-key run.
            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, cardtotalnum / 4, false);
            if (tmpkys.Count == 0 || tmpkys.Max() > DDZLongWangDouCardHelper.CARDKEYA)
            {
                return false;
            }
            // Start keys must form one contiguous block, each with three or more cards.
            if (((tmpkys.Max() - tmpkys.Min()) + 1) == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] < 3)
                    {
                        return false;
                    }
                }
                if (keyvalue == 0)
                {
                    keyvalue = tmpkys.Min();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Pure triple run: two or more contiguous keys, each held exactly three times, none above
        /// CARDKEYA and no CARDKEYE; 888 999 → 8.
        /// </summary>
        private static bool IsFeijhi0(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }

            // Key CARDKEYE anywhere in the hand rules it out.
            foreach (int key in cardkeys)
            {
                if (key == CARDKEYE)
                {
                    // 不允许飞机带E不带单
                    return false;
                }
            }

            List<int> tmpkys = null;
            if (tmpkys == null)
            {
                tmpkys = cardkeys;
            }
            // Key 52 or 53 also rules it out.
            if (tmpkys.Max() > DDZLongWangDouCardHelper.CARDKEYA)
            {
                return false;
            }
            // Contiguous keys, each exactly three.
            if (((tmpkys.Max() - tmpkys.Min()) + 1) == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] != 3)
                    {
                        return false;
                    }
                }
                if (keyvalue == 0)
                {
                    keyvalue = tmpkys.Min();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Three or more contiguous keys each held exactly twice, none above CARDKEYA; 55 66 77 →
        /// 5.
        /// </summary>
        private static bool IsLiandui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 3)
            {
                return false;
            }
            List<int> tmpkys = null;
            if (tmpkys == null)
            {
                tmpkys = cardkeys;
            }
            if (tmpkys.Max() > DDZLongWangDouCardHelper.CARDKEYA)
            {
                return false;
            }
            // Same span test as IsShunzi: no gap between the lowest and highest key.
            if (((tmpkys.Max() - tmpkys.Min()) + 1) == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] != 2)
                    {
                        return false;
                    }
                }
                if (keyvalue == 0)
                {
                    keyvalue = tmpkys.Min();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only checks that some key has three or more cards and reports it; the caller's guard of
        /// two keys and four normal cards is what makes this three plus one.
        /// </summary>
        private static bool IsSandaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value >= 3)
                {
                    keyvalue = pair.Key;
                }
            }
            if (keyvalue > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// With two keys, the key without three or more cards must hold exactly two: 777 33 passes
        /// with 7, 7777 3 fails because 3 is held once.
        /// </summary>
        private static bool IsSandaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value >= 3)
                {
                    keyvalue = pair.Key;
                }
            }
            // The caller reaches this only with two keys and five normal cards.
            if (cardsStat.Count == 2)
            {
                foreach (int key in cardsStat.Keys)
                {
                    if (key != keyvalue)
                    {
                        if (cardsStat[key] != 2)
                        {
                            return false;
                        }
                    }
                }
            }
            if (keyvalue > 0)
            {
                return true;
            }
            return false;
        }
        #endregion
        #endregion

        /// <summary>
        /// Collects every group of four or more of one key in cards, plus the CARDKEYLONG entries
        /// and the 52+53 pair. The first entry is always the list of CARDKEYLONG entries (empty
        /// when there are none), then [53, 52] when both are held, then, for each key
        /// DDZBoomGoCardHelper.GetCardsInfo reports with four or more cards, its ids in descending
        /// order.
        /// </summary>
        public static List<List<int>> CheckBomb(List<int> cards)
        {
            int bombCount = 4;

            List<List<int>> ret = new List<List<int>>();

            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            // CARDKEYLONG entries are stripped from the list GameUtils.Clone returns before
            // grouping, so they never reach GetCardsInfo.
            List<int> removeLongsFromCards = GameUtils.Clone(cards);
            int longCardCount = GetCardsLongCount(removeLongsFromCards);
            List<int> longsTips = new List<int>();
            for (int i = 0; i < longCardCount; i++)
            {
                removeLongsFromCards.Remove(DDZLongWangDouCardHelper.CARDKEYLONG);
                longsTips.Add(DDZLongWangDouCardHelper.CARDKEYLONG);
            }
            // Added even when empty, so index 0 always holds the CARDKEYLONG list.
            ret.Add(longsTips);
            // The pair is tested on the original list, 53 listed before 52.
            if(cards.IndexOf(DDZLongWangDouCardHelper.CARDKEYXW) != -1 && cards.IndexOf(DDZLongWangDouCardHelper.CARDKEYDW) != -1)
            {
                List<int> wWangZhaTips = new List<int>();
                wWangZhaTips.Add(DDZLongWangDouCardHelper.CARDKEYDW);
                wWangZhaTips.Add(DDZLongWangDouCardHelper.CARDKEYXW);
                ret.Add(wWangZhaTips);
            }
            // Grouping of the remaining cards is left to DDZBoomGoCardHelper.GetCardsInfo.
            DDZBoomGoCardHelper.GetCardsInfo(removeLongsFromCards, out cardsDict, out cardsStat, out cardkeys);
            int keyvalue;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                keyvalue = cardkeys[i];
                // Four or more, so a key held five times is also listed with all its cards.
                if (cardsStat[keyvalue] >= bombCount)
                {
                    List<int> inner = new List<int>();
                    foreach (int indexValue in cardsDict[keyvalue])
                        inner.Add(indexValue);
                    // Ids in descending order, as in GetDuiZiTip.
                    inner.Sort((int a, int b) => { return b.CompareTo(a); });
                    ret.Add(inner);
                }
            }

            return ret;
        }

        /// <summary>
        /// Coroutine that runs DDZLongWangDouCardHelperIE.Tips on two sample hands against the same
        /// previous play and reads that class's static allTips after each.
        /// </summary>
        public static System.Collections.IEnumerator TiPaiTest()
        {
            // Previous play: 3, 16, 29 map to key 4 and 2, 15 to key 3, three plus two, which
            // GetCardType types 5, matching the 5 passed below.
            List<int> cardTest = new List<int> { 3, 16, 29, 2, 15 };
            List<int> upcards1 = cardTest;
            // First hand: three each of keys 10, 11 and 13, two of key 15, four of key 9, and one
            // CARDKEYLONG.
            List<int> myCards = new List<int> { 9, 22, 35, 10, 23, 36, 12, 25, 38, 1, 14, 8, 21, 34, 47, 10000 };
            // The enumerator Tips returns is yielded so the coroutine waits on it before allTips
            // is read.
            yield return DDZLongWangDouCardHelperIE.Tips(myCards, upcards1, 5, false);
            List<List<int>> allTips = DDZLongWangDouCardHelperIE.allTips;
            // Second hand: 3, 16, 29 give three of key 4, 2, 15, 28 three of key 3, 1 and 14 two
            // of key 15, plus one CARDKEYLONG.
            List<int> myCards1 = new List<int> { 3, 16, 29, 2, 15, 28, 1, 14, 10000 };

            yield return DDZLongWangDouCardHelperIE.Tips(myCards1, upcards1, 5, false);
            List<List<int>> allTips1 = DDZLongWangDouCardHelperIE.allTips;
            // Both variables read the same static after the second call.
            List<List<int>> allTips2 = DDZLongWangDouCardHelperIE.allTips;
            yield break;
        }
    }
}
