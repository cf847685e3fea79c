/*
 * Static rules helper for a card game. It maps server card numbers to rank keys that can be
 * compared, sorts a set of cards into a numeric type id, checks whether a selection may follow the
 * previous play, and builds ordered lists of suggested plays. Every public entry rebuilds its own
 * tables from the raw list on each call: rank key to server values, rank key to count, and the
 * sorted distinct ranks, so calls share no state. Tips and CanSend first run GetCardType on the
 * previous play to get the rank to beat. They then route by type id to finder methods that return
 * start ranks, which are expanded back into server values. The Sort* methods reorder a played list
 * so grouped ranks come first, and GetAllCardGroup wraps two of those orderings in CardGroup
 * objects.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace DDZ
{
    public class Normal4CardHelper
    {
        /// <summary>
        /// These are the rank keys produced by the mapping used throughout. Server values 0..51
        /// give (value % 13) + 1, and results 1 and 2 are lifted by 13 to 14 (CARDKEYA) and 15
        /// (CARDKEYE), so ranks run 3..15 in compare order. CARDKEYk and CARDKEYA are reused as
        /// card-type ids. GetCardType returns 13 for four or more cards of one rank, and 14 for
        /// four cards whose only two rank keys are 52 and 53.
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
        public const int CARDKEYk = 13;
        public const int CARDKEYA = 14;
        public const int CARDKEYE = 15;
        /// <summary>
        /// In most methods, values above 51 skip the mod-13 mapping and keep their raw number as
        /// the rank key. As a result they sort above every folded rank (3..15).
        /// </summary>
        public const int CARDKEYXW = 52;
        public const int CARDKEYDW = 53;

        /// <summary>
        /// Serialises GetStreakList with LitJson. A null result, or one shorter than five cards,
        /// becomes the literal "{}" rather than a JSON array.
        /// </summary>
        public static string GetStreakListStr(List<int> allcards)
        {
            List<int> shunzi = GetStreakList(allcards);
            if (shunzi == null || shunzi.Count < 5)
            {
                return "{}";
            }
            return JsonMapper.ToJson(shunzi);
        }

        /// <summary>
        /// Returns one server value per rank for the longest run of consecutive ranks in the hand.
        /// The run is at least five long and tops out at rank 14; null comes back when there is
        /// none. The wanted length grows from 5 while FindShunzi still finds a start, and the
        /// lowest start of the last length found is kept. Example: ranks 3,4,5,6,7,8,10 give starts
        /// [3,4] at length 5, [3] at length 6 and none at length 7, so cards for ranks 3..8 come
        /// back.
        /// </summary>
        public static List<int> GetStreakList(List<int> allcards)
        {
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            int serverValue = 0;
            foreach (int val in allcards)
            {
                serverValue = val;
                // Values above 51 keep their own number as key, and the rest fold by 13. Example:
                // 13 → 13 % 13 + 1 = 1, lifted to 14 below; 27 → 1 + 1 = 2, lifted to 15.
                if (val > 51)
                {
                    keyvalue = val;
                }
                else
                {
                    keyvalue = (val % 13) + 1;
                }

                // Moves keys 1 and 2 above 13, so those two ranks outrank every other folded card
                // when keys are compared or sorted.
                if (keyvalue < 3)
                {
                    keyvalue += 13;
                }

                // The first card of a rank creates its entries, so cardkeys holds each distinct
                // rank once. The Sort below then gives the ascending, duplicate-free list that
                // FindShunzi's endpoint test depends on.
                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                    cardkeys.Add(keyvalue);
                }

                cardsDict[keyvalue].Add(serverValue);
                cardsStat[keyvalue] += 1;
            }

            cardkeys.Sort();

            // Fewer than five distinct ranks cannot hold a five-long run, so the result is null
            // rather than an empty list.
            if (cardkeys.Count < 5)
            {
                return null;
            }

            List<int> shunzi = null;
            List<int> tmpshunzi = null;
            int maxV = 0;
            // Tries run lengths 5, 6, … up to the number of distinct ranks. FindShunzi with start
            // value 0 returns every rank that begins a run of that length.
            for (int i = 5; i <= cardkeys.Count; i++)
            {
                tmpshunzi = FindShunzi(cardkeys, 0, i);
                // The first length with no run ends the search. If a shorter run was already
                // found, the loop stops and keeps it; otherwise no five-run exists and null is
                // returned.
                if (tmpshunzi == null || tmpshunzi.Count == 0)
                {
                    if (shunzi != null)
                    {
                        break;
                    }
                    else
                    {
                        return null;
                    }
                }
                shunzi = tmpshunzi;
                maxV = i;
            }

            // shunzi[0] is the lowest start among runs of length maxV. Each rank of that run
            // contributes the first server value stored for it, so the list has maxV cards in
            // ascending rank order.
            List<int> fullCards = new List<int>();
            if (shunzi != null && shunzi.Count > 0)
            {
                for (int i = 0; i < maxV; i++)
                {
                    fullCards.Add(cardsDict[shunzi[0] + i][0]);
                }
            }

            return fullCards;
        }

        /// <summary>
        /// JSON form of Tips: a list of suggested plays, each a list of server values.
        /// </summary>
        public static string TipsStr(List<int> allcards, List<int> upcards, int outedCardType)
        {
            return JsonMapper.ToJson(Tips(allcards, upcards, outedCardType));
        }
        /// <summary>
        /// Builds suggested plays from allcards that can follow upcards, whose type id comes in as
        /// outedCardType. This covers the ids GetCardType returns, plus the ids 4, 9, 11 and 12
        /// that have branches here. With null or empty upcards, no tips are built and an empty list
        /// returns. Types 1, 2 and 3 return the ordered lists from their *BySort helpers directly.
        /// Those helpers add four-plus groups themselves, so the tail tips at the end are only
        /// appended for the other types.
        /// </summary>
        public static List<List<int>> Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            //key:牌值,value:同牌值的托管牌服务器标准
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            foreach (int val in allcards)
            {
                // Same rank mapping as GetStreakList: raw values above 51 stay as keys, and the
                // others become (value % 13) + 1, with 1 and 2 lifted to 14 and 15.
                keyvalue = val % 13 + 1;
                if (val > 51)
                {
                    keyvalue = val;
                }
                else
                {
                    keyvalue = val % 13 + 1;
                }

                if (keyvalue < 3)
                {
                    keyvalue += 13;
                }

                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                    cardkeys.Add(keyvalue);
                }

                cardsDict[keyvalue].Add(val);
                cardsStat[keyvalue] += 1;
            }

            // Ascending distinct ranks. The run finders below compare only the first and last
            // position of a window, which is only a valid run test on this sorted, duplicate-free
            // list.
            cardkeys.Sort();

            List<List<int>> tips = new List<List<int>>();
            int upCardValue = 0;
            int upCardKeyValue = 0;
            //提取最小手牌值
            if (upcards != null && upcards.Count > 0)
            {
                // upCardValue becomes the rank the previous play is compared by: its single rank,
                // or the lowest rank of its run or consecutive groups. The second out value is
                // always left at 0 by GetCardType.
                GetCardType(upcards, out upCardValue, out upCardKeyValue);
                QDebug.LogError("upcardvalue------>>>" + upCardValue);
                int upcardvalue1 = 0;
                // Only a previous play of type 13 passes a rank to beat and its card count to
                // FindZhadan. Against any other type, every rank held four or more times
                // qualifies. Example: against four 9s, a hand's four Js qualify (4 == 4 and 11 >
                // 9) and so do five 5s (5 > 4), while four 7s do not.
                if (outedCardType == CARDKEYk)
                {
                    upcardvalue1 = upCardValue;
                }
                List<int> zhadans = FindZhadan(cardsStat, upcardvalue1, outedCardType == CARDKEYk ? upcards.Count : 4);

                // Singles, pairs and triples go to dedicated sorters. These order candidates so
                // that ranks tied up in runs, pairs, triples and four-plus groups come later.
                if (outedCardType == 1)
                {
                    return FindDanBySort(cardsDict, cardsStat, cardkeys, upCardValue);
                }
                else if (outedCardType == 2)
                {
                    return FindDuiziBySort(cardsDict, cardsStat, cardkeys, upCardValue);
                }
                else if (outedCardType == 3 || outedCardType == 4 || outedCardType == 5)
                {
                    if (outedCardType == 3)
                    {
                        return FindSanzhangBySort(cardsDict, cardsStat, cardkeys, upCardValue);
                    }

                    // Ranks with three or more cards above the rank to beat. Each yields its first
                    // three server values, and then an attached card or pair is chosen by type.
                    List<int> sandai = FindSandai(cardsStat, upCardValue);
                    if (allcards.Count >= 3)
                    {
                        List<int> sub;
                        for (int i = 0; i < sandai.Count; i++)
                        {
                            sub = new List<int>();
                            sub.Add(cardsDict[sandai[i]][0]);
                            sub.Add(cardsDict[sandai[i]][1]);
                            sub.Add(cardsDict[sandai[i]][2]);
                            if (outedCardType == 3)
                            {
                                tips.Add(sub);
                            }
                            else if (outedCardType == 4 && allcards.Count >= 4)
                            {
                                // Type 4 attaches the first card of the lowest other rank, since
                                // cardkeys is ascending. Example: hand 7,7,7,3,9 gives the tip
                                // 7,7,7,3.
                                foreach (int cardkey in cardkeys)
                                {
                                    if (cardkey != sandai[i])
                                    {
                                        sub.Add(cardsDict[cardkey][0]);
                                        tips.Add(sub);
                                        break;
                                    }
                                }
                            }
                            else if (outedCardType == 5 && allcards.Count >= 5)
                            {
                                // Type 5 attaches the first two cards of the lowest other rank
                                // holding at least two; a triple with no such rank yields no tip.
                                // Example: hand 8,8,8,4,K,K gives 8,8,8,K,K, because rank 4 has
                                // one card.
                                foreach (int cardkey in cardkeys)
                                {
                                    if (cardkey != sandai[i])
                                    {
                                        //两张不相同的牌 需要特殊处理
                                        if (cardsDict[cardkey].Count >= 2)
                                        {
                                            sub.Add(cardsDict[cardkey][0]);
                                            sub.Add(cardsDict[cardkey][1]);
                                            tips.Add(sub);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (outedCardType == 6)
                {
                    //CARDSHUNZI5
                    List<int> shunzi = FindShunzi(cardkeys, upCardValue, upcards.Count);
                    // FindShunzi returns start ranks above the previous run's lowest rank that
                    // have a run as long as upcards. Each tip takes one card per rank from that
                    // start. Example: against 5-9, a hand with ranks 6..10 gives start 6 and the
                    // tip 6,7,8,9,10. A previous run that already ends at rank 14 yields no
                    // starts.
                    for (int i = 0; i < shunzi.Count; i++)
                    {
                        List<int> sub = new List<int>();
                        for (int j = 0; j < upcards.Count; j++)
                        {
                            sub.Add(cardsDict[shunzi[i] + j][0]);
                        }
                        tips.Add(sub);
                    }
                }
                else if (outedCardType == 7)
                {
                    //CARDLIANDUI3
                    List<int> liandui = FindLianDui(cardsStat, cardkeys, upCardValue, upcards.Count / 2);
                    // FindLianDui gives start ranks above the previous lowest rank for
                    // upcards.Count / 2 consecutive ranks, each held at least twice. Each tip
                    // takes the first two cards of every rank. Example: against 4,4,5,5,6,6, a
                    // hand with pairs of 7, 8 and 9 gives 7,7,8,8,9,9.
                    for (int i = 0; i < liandui.Count; i++)
                    {
                        List<int> sub = new List<int>();
                        for (int j = 0; j < upcards.Count / 2; j++)
                        {
                            sub.Add(cardsDict[liandui[i] + j][0]);
                            sub.Add(cardsDict[liandui[i] + j][1]);
                        }
                        tips.Add(sub);
                    }
                }
                else if (outedCardType == 8 || outedCardType == 9 || outedCardType == 10)
                {
                    // feijiCount is the number of consecutive triples in the previous play. Type 8
                    // uses 3 cards per triple, type 9 adds one card per triple (4 each), and type
                    // 10 adds a pair per triple (5 each). Example: a 10-card type 10 play gives 2.
                    int feijiCount = 0;
                    //CARDFEIJI2
                    if (outedCardType == 8)
                    {
                        feijiCount = upcards.Count / 3;
                    }
                    else if (outedCardType == 9)
                    {
                        feijiCount = upcards.Count / 4;
                    }
                    else if (outedCardType == 10)
                    {
                        feijiCount = upcards.Count / 5;
                    }

                    // Start ranks above upCardValue whose next feijiCount ranks each hold at least
                    // three cards; rank 15 is never a start. Each tip begins with three cards from
                    // every rank of the span.
                    List<int> tmpkys = FindFeiji(cardsStat, cardkeys, upCardValue, feijiCount);
                    for (int i = 0; i < tmpkys.Count; i++)
                    {
                        List<int> sub = new List<int>();
                        for (int j = 0; j < feijiCount; j++)
                        {
                            sub.Add(cardsDict[tmpkys[i] + j][0]);
                            sub.Add(cardsDict[tmpkys[i] + j][1]);
                            sub.Add(cardsDict[tmpkys[i] + j][2]);
                        }
                        if (outedCardType == 8)
                        {
                            tips.Add(sub);
                        }
                        else if (outedCardType == 9 && allcards.Count >= feijiCount * 4)
                        {
                            //带2条单牌
                            List<int> remainCards = new List<int>();
                            // For type 9, every hand card not already in sub is a candidate.
                            // Candidates are taken in allcards order until the tip has four cards
                            // per triple, so attached cards may come from any rank, including
                            // another triple.
                            int indx = -1;
                            foreach (int val in allcards)
                            {
                                indx = sub.IndexOf(val);
                                if (indx == -1)
                                {
                                    remainCards.Add(val);
                                }
                            }

                            foreach (int val in remainCards)
                            {
                                sub.Add(val);
                                if (sub.Count == feijiCount * 4)
                                {
                                    tips.Add(sub);
                                    break;
                                }
                            }
                        }
                        else if (outedCardType == 10 && allcards.Count >= feijiCount * 5)
                        {
                            //带两张手牌区分 不能使用对子都加入的牌
                            //AAA888666+AA+AA  ==> 15张手牌 不能使用AA222666+AA+888 AA888222+AA+666
                            Dictionary<int, List<int>> tmDict = new Dictionary<int, List<int>>();
                            // A candidate pair rank is not the start of any found triple span and
                            // lies outside the current span [tmpkys[i], tmpkys[i] + feijiCount).
                            // It must also hold at least two cards. Example: with starts 6 and 7
                            // and feijiCount 2, the span 6-7 may not draw pairs from 6 or 7, while
                            // 8 is allowed if held twice.
                            foreach (var item in cardsDict)
                            {
                                if (tmpkys.IndexOf(item.Key) == -1
                                    && (item.Key < tmpkys[i] || item.Key >= tmpkys[i] + feijiCount)
                                    && item.Value.Count >= 2)
                                {
                                    tmDict.Add(item.Key, item.Value);
                                }
                            }

                            // Each candidate adds exactly two cards, so feijiCount candidates
                            // bring the tip to feijiCount * 5. With fewer candidates this span
                            // gets no tip. Candidates are used in tmDict's enumeration order.
                            if (tmDict.Keys.Count >= feijiCount)
                            {
                                foreach (var kvp in tmDict)
                                {
                                    sub.Add(kvp.Value[0]);
                                    sub.Add(kvp.Value[1]);
                                    if (sub.Count == feijiCount * 5)
                                    {
                                        tips.Add(sub);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (outedCardType == 11 || outedCardType == 12)
                {
                    // Types 11 and 12 group the hand by CardInfo.SortedNum instead of the rank
                    // keys above, keeping each card's ServerNum. Tips here are collected through
                    // AddList2Tips, which skips a candidate whose values and order match an
                    // existing tip.
                    List<int> allList = new List<int>();

                    Dictionary<int, List<int>> sortDic = new Dictionary<int, List<int>>();
                    sortDic.Clear();
                    foreach (CardInfo info in CardCommon.ConvertServerNumList2CardInfoList(allcards))
                    {
                        if (!sortDic.ContainsKey(info.SortedNum))
                        {
                            sortDic[info.SortedNum] = new List<int>();
                            sortDic[info.SortedNum].Add(info.ServerNum);
                        }
                        else
                        {
                            sortDic[info.SortedNum].Add(info.ServerNum);
                        }
                    }

                    if (outedCardType == 11)
                    {
                        // upFourValue is the SortedNum that reaches exactly four copies in
                        // upcards. With none it stays 0, and any four-card group in the hand
                        // qualifies.
                        int upFourValue = 0;
                        Dictionary<int, int> upSortCount = new Dictionary<int, int>();
                        foreach (CardInfo info in CardCommon.ConvertServerNumList2CardInfoList(upcards))
                        {
                            if (!upSortCount.ContainsKey(info.SortedNum))
                            {
                                upSortCount[info.SortedNum] = 0;
                            }
                            upSortCount[info.SortedNum] += 1;
                            if (upSortCount[info.SortedNum] == 4)
                            {
                                upFourValue = info.SortedNum;
                            }
                        }
                        // For each exact four-card group above upFourValue, attachments are
                        // gathered first. tmpTriplePu starts with the first two cards of every
                        // group holding two or three cards. tmpTriple gets one card from every
                        // group holding one or three.
                        foreach (int key in sortDic.Keys)
                        {
                            if (sortDic[key].Count == 4 && key > upFourValue)
                            {
                                List<List<int>> tmpTriple = new List<List<int>>();
                                List<List<int>> tmpTriplePu = new List<List<int>>();
                                foreach (var key2 in sortDic.Keys)
                                {
                                    if (sortDic[key2].Count == 3)
                                    {
                                        tmpTriplePu.Add(new List<int>());
                                        tmpTriplePu[tmpTriplePu.Count - 1].Add(sortDic[key2][0]);
                                        tmpTriplePu[tmpTriplePu.Count - 1].Add(sortDic[key2][1]);

                                        tmpTriple.Add(new List<int>());
                                        tmpTriple[tmpTriple.Count - 1].Add(sortDic[key2][0]);
                                    }

                                    if (sortDic[key2].Count == 2)
                                    {
                                        tmpTriplePu.Add(new List<int>());
                                        tmpTriplePu[tmpTriplePu.Count - 1].Add(sortDic[key2][0]);
                                        tmpTriplePu[tmpTriplePu.Count - 1].Add(sortDic[key2][1]);
                                    }

                                    if (sortDic[key2].Count == 1)
                                    {
                                        tmpTriple.Add(new List<int>());
                                        tmpTriple[tmpTriple.Count - 1].Add(sortDic[key2][0]);
                                    }
                                }

                                // Every unordered pair of one-card entries (i < j) becomes a
                                // two-card attachment. AddList2Tips appends it to tmpTriplePu in
                                // place, so the returned list need not be kept. The j > i test
                                // skips self pairs and repeated pairs.
                                for (int i = 0; i < tmpTriple.Count - 1; i++)
                                {
                                    for (int j = 1; j < tmpTriple.Count; j++)
                                    {

                                        List<int> tmpList = new List<int>();
                                        if (j > i)
                                        {
                                            tmpList.Clear();
                                            tmpList.Add(tmpTriple[i][0]);
                                            tmpList.Add(tmpTriple[j][0]);

                                            AddList2Tips(tmpList, tmpTriplePu);
                                        }
                                    }
                                }
                                // Each tip is the four cards plus one two-card attachment. allList
                                // is reused: after the first attachment, RemoveRange(4, 2) drops
                                // the previous two cards before the next are appended. Example:
                                // four 9s with a pair of 5s and single 3 and K give the tips four
                                // 9s + 5,5 and four 9s + 3,K.
                                allList.Clear();
                                foreach (int val in sortDic[key])
                                {
                                    allList.Add(val);
                                }
                                foreach (List<int> listitem in tmpTriplePu)
                                {
                                    if (allList.Count > 4)
                                    {
                                        allList.RemoveRange(4, 2);
                                    }
                                    foreach (int val in listitem)
                                    {
                                        allList.Add(val);
                                    }
                                    tips = AddList2Tips(allList, tips);
                                }
                            }
                        }
                    }
                    else if (outedCardType == 12)
                    {
                        // Type 12 compares each exact four-card group's SortedNum with
                        // upCardValue. tmpTriple holds the first two cards of every group with two
                        // or three cards, and each combination of two entries becomes a four-card
                        // attachment in tmpTriplePu.
                        foreach (int key in sortDic.Keys)
                        {
                            if (sortDic[key].Count == 4 && key > upCardValue)
                            {
                                List<List<int>> tmpTriple = new List<List<int>>();
                                List<List<int>> tmpTriplePu = new List<List<int>>();
                                foreach (var key2 in sortDic.Keys)
                                {
                                    if (sortDic[key2].Count == 3)
                                    {
                                        tmpTriple.Add(new List<int>());
                                        tmpTriple[tmpTriple.Count - 1].Add(sortDic[key2][0]);
                                        tmpTriple[tmpTriple.Count - 1].Add(sortDic[key2][1]);
                                    }

                                    if (sortDic[key2].Count == 2)
                                    {
                                        tmpTriple.Add(new List<int>());
                                        tmpTriple[tmpTriple.Count - 1].Add(sortDic[key2][0]);
                                        tmpTriple[tmpTriple.Count - 1].Add(sortDic[key2][1]);
                                    }
                                }

                                for (int i = 0; i < tmpTriple.Count - 1; i++)
                                {
                                    for (int j = 1; j < tmpTriple.Count; j++)
                                    {
                                        List<int> tmpList = new List<int>();
                                        if (j > i)
                                        {
                                            tmpList.Clear();
                                            tmpList.Add(tmpTriple[i][0]);
                                            tmpList.Add(tmpTriple[i][1]);

                                            tmpList.Add(tmpTriple[j][0]);
                                            tmpList.Add(tmpTriple[j][1]);

                                            AddList2Tips(tmpList, tmpTriplePu);
                                        }
                                    }
                                }
                                // Each tip is the four cards plus four attachment cards, swapped
                                // between tips by RemoveRange(4, 4). Example: four Js with pairs
                                // of 4 and 6 give J,J,J,J,4,4,6,6.
                                allList.Clear();
                                foreach (int val in sortDic[key])
                                {
                                    allList.Add(val);
                                }

                                foreach (List<int> listitem in tmpTriplePu)
                                {
                                    if (allList.Count > 4)
                                    {
                                        allList.RemoveRange(4, 4);
                                    }
                                    foreach (int val in listitem)
                                    {
                                        allList.Add(val);
                                    }
                                    tips = AddList2Tips(allList, tips);
                                }
                            }
                        }
                    }
                }
                // Four-plus groups found before the type switch go after the type-specific tips.
                // Each such tip is the rank's own list from cardsDict, holding every card of that
                // rank, added by reference.
                if (zhadans?.Count > 0)
                {
                    for (int i = 0; i < zhadans.Count; i++)
                    {
                        tips.Add(cardsDict[zhadans[i]]);
                    }
                }

                //王炸
                if (allcards.IndexOf(52) != -1 && allcards.IndexOf(53) != -1)
                {
                    List<int> sub = new List<int>();
                    sub.Add(CARDKEYXW);
                    sub.Add(CARDKEYDW);
                    tips.Add(sub);
                }
            }
            return tips;
        }

        /// <summary>
        /// For exactly eight selected cards, returns two readings of the selection. One is an
        /// AIRCRAFT_SINGLE_CARD group ordered by SortSandai, the other a FOUR_WITH_TWO_PAIR group
        /// ordered by SortSidai, and each gets its first card's SortedNum. Any other count gives an
        /// empty list.
        /// </summary>
        public static List<CardGroup> GetAllCardGroup(List<int> selectedCardList)
        {
            List<CardGroup> cardGroups = new List<CardGroup>();

            if (selectedCardList.Count == 8)
            {
                CardGroup cardGroup1 = null;
                List<CardInfo> selectedCardInfoList1 =
                    CardCommon.ConvertServerNumList2CardInfoList(SortSandai(selectedCardList));
                cardGroup1 = new CardGroup(selectedCardInfoList1, CardGroupType.AIRCRAFT_SINGLE_CARD,
                    selectedCardInfoList1[0].SortedNum, 0);
                cardGroups.Add(cardGroup1);

                CardGroup cardGroup = null;
                List<CardInfo> selectedCardInfoList =
                    CardCommon.ConvertServerNumList2CardInfoList(SortSidai(selectedCardList));
                cardGroup = new CardGroup(selectedCardInfoList, CardGroupType.FOUR_WITH_TWO_PAIR,
                    selectedCardInfoList[0].SortedNum, 0);
                cardGroups.Add(cardGroup);
            }

            return cardGroups;
        }

        /// <summary>
        /// Decides whether cards, already typed as mycardtype by the caller, may follow upcards of
        /// type outedCardtype. Rules in order: with nothing played, any positive type leads. Type
        /// 14 always plays, and type 13 follows anything but 13 and 14. Types 1, 2, 3, 5, 6, 7, 8
        /// and 10 need the same type and a higher compare rank, with equal card counts for 6, 7, 8
        /// and 10. 13 over 13 is settled at the end, and anything else returns false.
        /// </summary>
        public static bool CanSend(List<int> cards, List<int> upcards, int mycardtype, int outedCardtype)
        {
            int keyvalue = 0;
            int feijicount = 0;
            // Only keyvalue, the rank the selection is compared by, is used from this call; the
            // selection's type comes from mycardtype.
            GetCardType(cards, out keyvalue, out feijicount, mycardtype);
            if (upcards == null || upcards.Count == 0)
            {
                //自由出牌
                if (mycardtype > 0)
                {
                    return true;
                }
            }

            // A null previous play with a non-positive type is refused. An empty but non-null
            // upcards list goes on to the checks below.
            if (upcards == null)
            {
                return false;
            }
            // Type 14 (per GetCardType, four cards of ranks 52 and 53 only) is accepted against
            // anything.
            if (mycardtype == CARDKEYA)
            {
                return true;
            }

            int outepcard_value = 0;
            int outepcard_keyvalue = 0;

            GetCardType(upcards, out outepcard_value, out outepcard_keyvalue, outedCardtype);
            // Type 13 follows any previous type except 13 or 14; 13 against 13 is decided at the
            // end.
            if (outedCardtype != CARDKEYk && outedCardtype != CARDKEYA && mycardtype == CARDKEYk)
            {
                return true;
            }

            if (outedCardtype == 1)
            {
                if (mycardtype == 1)
                {
                    if (keyvalue > outepcard_value)
                    {
                        return true;
                    }
                }
            }
            else if (outedCardtype == 2)
            {
                if (mycardtype == 2)
                {
                    if (keyvalue > outepcard_value)
                    {
                        return true;
                    }
                }
            }
            else if (outedCardtype == 3)
            {
                if (mycardtype == 3)
                {
                    if (keyvalue > outepcard_value)
                    {
                        return true;
                    }
                }
            }
            else if (outedCardtype == 5)
            {
                if (mycardtype == 5)
                {
                    if (keyvalue > outepcard_value)
                    {
                        return true;
                    }
                }
            }
            else if (outedCardtype == 6)
            {
                // Runs must match in length before ranks are compared. Example: 6-10 beats 5-9
                // because 6 > 5, while 6-11 against 5-9 is refused.
                if (mycardtype == 6 && cards.Count != upcards.Count)
                {
                    return false;
                }

                if (mycardtype == 6)
                {
                    if (keyvalue > outepcard_value)
                    {
                        return true;
                    }
                }
            }
            else if (outedCardtype == 7)
            {
                // Consecutive pairs also need equal card counts. This check runs for any selection
                // type, but types 13 and 14 have already returned above.
                if (cards.Count != upcards.Count)
                {
                    return false;
                }

                if (mycardtype == 7)
                {
                    if (keyvalue > outepcard_value)
                    {
                        return true;
                    }
                }
            }
            else
            {
                // Types 8 and 10 need the same type, a higher lowest rank and the same number of
                // cards, so a longer span cannot follow a shorter one.
                if (outedCardtype == 8)
                {
                    if (outedCardtype == mycardtype && keyvalue > outepcard_value)
                    {
                        if (cards.Count != upcards.Count)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else if (outedCardtype == 10)
                {
                    if (outedCardtype == mycardtype && keyvalue > outepcard_value)
                    {
                        if (cards.Count != upcards.Count)
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }

            // For 13 against 13, more cards wins regardless of rank; with equal counts the higher
            // rank wins. Example: five 3s beat four Ks, four Ks beat four 9s, and four 9s do not
            // beat four Ks.
            if (outedCardtype == CARDKEYk)
            {

                if (mycardtype == CARDKEYk)
                {
                    if (keyvalue > outepcard_value && cards.Count == upcards.Count)
                    {
                        return true;
                    }
                    else if (cards.Count > upcards.Count)
                    {
                        return true;
                    }

                }
            }


            return false;
        }


        //keyvalue是用于比牌值并且返回比牌的最大值，
        public static int GetCardType(List<int> allcards, out int keyvalue, out int feijicount, int cardTypeId = 0)
        {
            feijicount = 0;
            keyvalue = 0;//牌匹配至1-13,主要是用于比较出牌排列
            //key:牌值,value:同牌值的托管牌服务器标准
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();//key为牌值 ，value：为相对应服务器返回协议中的每个数字

            Dictionary<int, int> cardsStat = new Dictionary<int, int>();//key:为牌值:value为牌值的数量
            List<int> cardkeys = new List<int>();//存所有的牌值
            int serverValue = 0;
            int keyvalue2 = 0;
            foreach (int val in allcards)
            {
                serverValue = val;
                if (val > 51)
                {
                    keyvalue2 = val;
                }
                else
                {
                    //总熟为13
                    keyvalue2 = (val % 13) + 1;
                }

                if (keyvalue2 < 3)
                {
                    keyvalue2 += 13;
                }

                if (!cardsDict.ContainsKey(keyvalue2))
                {
                    cardsDict.Add(keyvalue2, new List<int>());
                    cardsStat.Add(keyvalue2, 0);
                    cardkeys.Add(keyvalue2);
                }

                cardsDict[keyvalue2].Add(serverValue);
                cardsStat[keyvalue2] += 1;
            }

            cardkeys.Sort();

            // Classification depends only on the count table, the distinct ranks and the raw list;
            // cardTypeId is passed through.
            return GetCardType(cardsStat, cardkeys, allcards, out keyvalue, out feijicount, cardTypeId);
        }

        //找出符合count张数的顺子值
        private static List<int> FindShunzi(List<int> cardkeys, int cardvalue, int count)
        {
            List<int> kys = new List<int>();//比你自己大的最小值
            // Returns empty when a run starting right above cardvalue would end past rank 14.
            // Example: cardvalue 10 with count 5 gives 14 ≥ 14, so nothing is returned. cardvalue
            // 9 still allows the start 10 (10..14).
            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return kys;
            }

            for (int i = 0; i < cardkeys.Count; i++)
            {
                // On a sorted, duplicate-free list, the window from i to i + count - 1 is
                // consecutive exactly when its last key equals the first plus count - 1, so only
                // the endpoints are compared. The last condition keeps runs from reaching rank 15
                // or the raw keys above 51.
                if (cardkeys[i] > cardvalue && i + count - 1 < cardkeys.Count &&
                    cardkeys[i + count - 1] == cardkeys[i] + count - 1 && cardkeys[i] + count - 1 <= CARDKEYA)
                {
                    kys.Add(cardkeys[i]);
                }
            }
            return kys;
        }

        //出天尊
        private static bool HasTianZun(List<int> cardkeys)
        {
            int Count = 0;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] == CARDKEYXW || cardkeys[i] == CARDKEYDW)
                {
                    Count++;
                }
            }
            return Count == 4;
        }

        //找出可管的单牌并排序
        private static List<List<int>> FindDanBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {
            // Orders single-card answers above cardvalue so that cards tied up elsewhere come
            // later. First come run ranks held twice and lone cards (ascending), then pair ranks
            // outside three-pair runs, then ranks in three-pair runs, lone triples and ranks in
            // two-triple spans. After those come the whole four-plus groups, the
            // CARDKEYXW/CARDKEYDW tips, and finally lone cards inside a five-run, highest first.
            // Each candidate rank yields its first card.
            List<List<int>> tips = new List<List<int>>();

            bool hasTianzun = HasTianZun(cardkeys);
            List<int> newKeys = new List<int>();
            List<int> tempEscapeKeys = new List<int>();
            // Scans the ascending ranks for stretches of five or more consecutive ranks starting
            // below J. Each position that opens a five-window is recorded and the index advanced;
            // when the window breaks, the last four ranks are added too, so tempEscapeKeys holds
            // the whole stretch. Example: ranks 3,4,5,6,7,8,K put 3..8 there and leave i on 8.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                bool findLianxu = false;
                while (i + 4 < cardkeys.Count)
                {
                    if (cardkeys[i] < CARDKEYJ && cardkeys[i + 4] - cardkeys[i] == 4)
                    {
                        findLianxu = true;
                        tempEscapeKeys.Add(cardkeys[i]);
                        i++;
                    }
                    else
                    {
                        break;
                    }
                }

                if (findLianxu)
                {
                    tempEscapeKeys.Add(cardkeys[i]);
                    tempEscapeKeys.Add(cardkeys[i + 1]);
                    tempEscapeKeys.Add(cardkeys[i + 2]);
                    tempEscapeKeys.Add(cardkeys[i + 3]);
                    i = i + 3;
                    findLianxu = false;
                }

                // After a stretch, i points at its last rank, so that rank also lands in newKeys.
                // When HasTianZun is true, CARDKEYXW and CARDKEYDW are left out.
                if (!hasTianzun || cardkeys[i] < CARDKEYXW)
                {
                    newKeys.Add(cardkeys[i]);
                }
            }

            // Ranks covered by three consecutive pairs: each start from FindLianDui is expanded to
            // start, start + 1 and start + 2.
            List<int> lianduis = FindLianDui(cardsStat, cardkeys, 0, 3);
            List<int> lianduitmpkys = new List<int>();
            for (int i = 0; i < lianduis.Count; i++)
            {
                lianduitmpkys.Add(lianduis[i]);
                if (lianduitmpkys.IndexOf(lianduis[i] + 1) == -1)
                {
                    lianduitmpkys.Add(lianduis[i] + 1);
                }

                if (lianduitmpkys.IndexOf(lianduis[i] + 2) == -1)
                {
                    lianduitmpkys.Add(lianduis[i] + 2);
                }
            }
            List<int> duis = FindDui(cardsStat, 0);
            // Ranks in two consecutive triples, each start expanded to start and start + 1. With
            // cardvalue 0 and count 4, the FindZhadan call below returns every rank held four or
            // more times.
            List<int> feijis = FindFeiji(cardsStat, cardkeys, 0, 2);

            List<int> feijitmpkys = new List<int>();
            for (int i = 0; i < feijis.Count; i++)
            {
                feijitmpkys.Add(feijis[i]);
                if (feijitmpkys.IndexOf(feijis[i] + 1) == -1)
                {
                    feijitmpkys.Add(feijis[i] + 1);
                }
            }
            List<int> sandais = FindSandai(cardsStat, 0);
            List<int> zhadans = FindZhadan(cardsStat, 0, 4);
            List<int> temps = new List<int>();
            for (int i = 0; i < tempEscapeKeys.Count; i++)
            {
                if (tempEscapeKeys[i] > cardvalue)
                {
                    if (cardsStat[tempEscapeKeys[i]] == 2)
                    {
                        temps.Add(tempEscapeKeys[i]);
                    }
                }
            }

            // Lone cards outside five-runs join the twice-held run ranks, and the sort puts the
            // lowest first. Example: hand 3,4,5,6,7,9,9,K plus one rank-15 card against an 8 gives
            // the tips K and then rank 15. A 9 from the pair follows them.
            for (int i = 0; i < newKeys.Count; i++)
            {
                if (newKeys[i] > cardvalue)
                {
                    if (cardsStat[newKeys[i]] == 1)
                    {
                        temps.Add(newKeys[i]);
                    }
                }
            }
            temps.Sort();

            // Pair ranks are offered next, unless the rank is in three consecutive pairs or is
            // held three or more times; those ranks come later.
            for (int i = 0; i < duis.Count; i++)
            {
                if (duis[i] > cardvalue)
                {
                    if (lianduitmpkys.IndexOf(duis[i]) == -1 && sandais.IndexOf(duis[i]) == -1 &&
                        zhadans.IndexOf(duis[i]) == -1)
                    {
                        temps.Add(duis[i]);
                    }
                }
            }

            for (int i = 0; i < lianduitmpkys.Count; i++)
            {
                if (lianduitmpkys[i] > cardvalue)
                {
                    if (sandais.IndexOf(lianduitmpkys[i]) == -1 && zhadans.IndexOf(lianduitmpkys[i]) == -1)
                    {
                        temps.Add(lianduitmpkys[i]);
                    }
                }
            }

            for (int i = 0; i < sandais.Count; i++)
            {
                if (sandais[i] > cardvalue)
                {
                    if (feijitmpkys.IndexOf(sandais[i]) == -1 && zhadans.IndexOf(sandais[i]) == -1)
                    {
                        temps.Add(sandais[i]);
                    }
                }
            }

            for (int i = 0; i < feijitmpkys.Count; i++)
            {
                if (feijitmpkys[i] > cardvalue)
                {
                    if (zhadans.IndexOf(feijitmpkys[i]) == -1)
                    {
                        temps.Add(feijitmpkys[i]);
                    }
                }
            }

            for (int i = 0; i < temps.Count; i++)
            {
                List<int> sub = new List<int>();
                sub.Add(cardsDict[temps[i]][0]);
                tips.Add(sub);
            }

            // Four-plus groups are appended whole and are not filtered by cardvalue, since by
            // CanSend type 13 follows any single.
            if (zhadans?.Count > 0)
            {
                for (int i = 0; i < zhadans.Count; i++)
                {
                    tips.Add(cardsDict[zhadans[i]]);
                }
            }
            //天尊
            if (hasTianzun)
            {
                List<int> sub = new List<int>();
                sub.Add(CARDKEYXW);
                tips.Add(sub);
                sub = new List<int>();
                sub.Add(CARDKEYDW);
                tips.Add(sub);

                sub = new List<int>();
                sub.Add(CARDKEYXW);
                sub.Add(CARDKEYDW);
                tips.Add(sub);
            }

            //拆牌
            for (int i = tempEscapeKeys.Count - 1; i >= 0; i--)
            {
                // As a last resort, lone cards inside a five-run and above cardvalue are offered
                // highest first, so a run gives up its top card before lower ones.
                if (tempEscapeKeys[i] > cardvalue && cardsStat[tempEscapeKeys[i]] == 1)
                {
                    List<int> sub = new List<int>();
                    sub.Add(cardsDict[tempEscapeKeys[i]][0]);
                    tips.Add(sub);
                }
            }

            return tips;
        }

        //找出可管的对子并排序
        private static List<List<int>> FindDuiziBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {

            // Uses the same scan and helper lists as FindDanBySort, but each candidate yields its
            // first two cards. The order is: exact pairs outside three-pair runs and five-runs,
            // then exact pairs inside three-pair runs, then lone triples and two-triple span
            // ranks. Whole four-plus groups, the CARDKEYXW+CARDKEYDW tip, and exact pairs inside
            // five-runs not yet offered come after. Example: against a pair of 6s, hand
            // 8,8,J,J,J,J gives 8,8 first, then the four Js.
            List<List<int>> tips = new List<List<int>>();

            bool hasTianzun = HasTianZun(cardkeys);
            List<int> newKeys = new List<int>();
            List<int> tempEscapeKeys = new List<int>();
            for (int i = 0; i < cardkeys.Count; i++)
            {
                bool findLianxu = false;
                while (i + 4 < cardkeys.Count)
                {
                    if (cardkeys[i] < CARDKEYJ && cardkeys[i + 4] - cardkeys[i] == 4)
                    {
                        findLianxu = true;
                        tempEscapeKeys.Add(cardkeys[i]);
                        i++;
                    }
                    else
                    {
                        break;
                    }
                }

                if (findLianxu)
                {
                    tempEscapeKeys.Add(cardkeys[i]);
                    tempEscapeKeys.Add(cardkeys[i + 1]);
                    tempEscapeKeys.Add(cardkeys[i + 2]);
                    tempEscapeKeys.Add(cardkeys[i + 3]);
                    i = i + 3;
                    findLianxu = false;
                }

                if (!hasTianzun || cardkeys[i] < CARDKEYXW)
                {
                    newKeys.Add(cardkeys[i]);
                }
            }

            List<int> lianduis = FindLianDui(cardsStat, cardkeys, 0, 3);
            List<int> lianduitmpkys = new List<int>();
            for (int i = 0; i < lianduis.Count; i++)
            {
                lianduitmpkys.Add(lianduis[i]);
                if (lianduitmpkys.IndexOf(lianduis[i] + 1) == -1)
                {
                    lianduitmpkys.Add(lianduis[i] + 1);
                }

                if (lianduitmpkys.IndexOf(lianduis[i] + 2) == -1)
                {
                    lianduitmpkys.Add(lianduis[i] + 2);
                }
            }
            List<int> duis = FindDui(cardsStat, 0);
            List<int> feijis = FindFeiji(cardsStat, cardkeys, 0, 2);
            List<int> feijitmpkys = new List<int>();
            for (int i = 0; i < feijis.Count; i++)
            {
                feijitmpkys.Add(feijis[i]);
                if (feijitmpkys.IndexOf(feijis[i] + 1) == -1)
                {
                    feijitmpkys.Add(feijis[i] + 1);
                }
            }
            List<int> sandais = FindSandai(cardsStat, 0);
            List<int> zhadans = FindZhadan(cardsStat, 0, 4);

            List<int> temps = new List<int>();
            for (int i = 0; i < duis.Count; i++)
            {
                if (duis[i] > cardvalue)
                {
                    if (cardsStat[duis[i]] == 2)
                    {
                        if (lianduitmpkys.IndexOf(duis[i]) == -1 && tempEscapeKeys.IndexOf(duis[i]) == -1)
                        {
                            temps.Add(duis[i]);
                        }
                    }
                }
            }

            for (int i = 0; i < lianduitmpkys.Count; i++)
            {
                if (lianduitmpkys[i] > cardvalue)
                {
                    if (cardsStat[lianduitmpkys[i]] == 2)
                    {
                        if (tempEscapeKeys.IndexOf(lianduitmpkys[i]) == -1)
                        {
                            temps.Add(lianduitmpkys[i]);
                        }
                    }
                }
            }
            for (int i = 0; i < sandais.Count; i++)
            {
                if (sandais[i] > cardvalue)
                {
                    if (feijitmpkys.IndexOf(sandais[i]) == -1 && zhadans.IndexOf(sandais[i]) == -1)
                    {
                        temps.Add(sandais[i]);
                    }
                }
            }

            for (int i = 0; i < feijitmpkys.Count; i++)
            {
                if (feijitmpkys[i] > cardvalue)
                {
                    if (zhadans.IndexOf(feijitmpkys[i]) == -1)
                    {
                        temps.Add(feijitmpkys[i]);
                    }
                }
            }

            for (int i = 0; i < temps.Count; i++)
            {
                List<int> sub = new List<int>();
                sub.Add(cardsDict[temps[i]][0]);
                sub.Add(cardsDict[temps[i]][1]);
                tips.Add(sub);
            }
            if (zhadans?.Count > 0)
            {
                for (int i = 0; i < zhadans.Count; i++)
                {
                    tips.Add(cardsDict[zhadans[i]]);
                }
            }

            if (hasTianzun)
            {
                List<int> sub = new List<int>();
                sub.Add(CARDKEYXW);
                sub.Add(CARDKEYDW);
                tips.Add(sub);
            }

            // Pairs inside a five-run come last, in ascending rank, skipping ranks already in
            // temps.
            for (int i = 0; i < tempEscapeKeys.Count; i++)
            {
                if (tempEscapeKeys[i] > cardvalue && cardsStat[tempEscapeKeys[i]] == 2 && temps.IndexOf(tempEscapeKeys[i]) == -1)
                {
                    List<int> sub = new List<int>();
                    sub.Add(cardsDict[tempEscapeKeys[i]][0]);
                    sub.Add(cardsDict[tempEscapeKeys[i]][1]);
                    tips.Add(sub);
                }
            }
            return tips;
        }

        //找出可管的三张并排序
        private static List<List<int>> FindSanzhangBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat,
            List<int> cardkeys, int cardvalue)
        {

            // Orders triple answers. Lone triples outside two-triple spans, four-plus groups and
            // ranks marked in liandui come first, then span ranks. Next come ranks of four-plus
            // groups above cardvalue, offered as their first three cards. After those come the
            // whole four-plus groups, the CARDKEYXW+CARDKEYDW tip, and any triple above cardvalue
            // not yet offered.
            List<List<int>> tips = new List<List<int>>();

            bool hasTianzun = HasTianZun(cardkeys);
            List<int> newKeys = new List<int>();
            List<int> tempEscapeKeys = new List<int>();
            List<int> liandui = new List<int>();
            for (int i = 0; i < cardkeys.Count; i++)
            {
                bool findLianxu = false;
                bool canliandui = false;
                while (i + 4 < cardkeys.Count)
                {
                    if (cardkeys[i] < CARDKEYJ && cardkeys[i + 4] - cardkeys[i] == 4)
                    {
                        findLianxu = true;
                        canliandui = false;
                        tempEscapeKeys.Add(cardkeys[i]);
                        // For a five-window starting at i, counts the ranks at positions i through
                        // 4 of cardkeys that are not held exactly once. Fewer than three marks the
                        // start in liandui, and the last window's mark decides whether the final
                        // four ranks are marked too. Ranks in liandui are held back until the end.
                        int num = 0;
                        for (int j = i; j < 5; j++)
                        {
                            if (cardsStat[cardkeys[j]] != 1)
                            {
                                num += 1;
                            }
                        }
                        if (num < 3)
                        {
                            canliandui = true;
                            liandui.Add(cardkeys[i]);
                        }
                        i += 1;
                    }
                    else
                    {
                        break;
                    }
                }

                if (findLianxu)
                {
                    if (canliandui)
                    {
                        liandui.Add(cardkeys[i]);
                        liandui.Add(cardkeys[i + 1]);
                        liandui.Add(cardkeys[i + 2]);
                        liandui.Add(cardkeys[i + 3]);
                    }

                    tempEscapeKeys.Add(cardkeys[i]);
                    tempEscapeKeys.Add(cardkeys[i + 1]);
                    tempEscapeKeys.Add(cardkeys[i + 2]);
                    tempEscapeKeys.Add(cardkeys[i + 3]);

                    i = i + 3;
                    findLianxu = false;
                }

                if (!hasTianzun || cardkeys[i] < CARDKEYXW)
                {
                    newKeys.Add(cardkeys[i]);
                }
            }

            List<int> feijis = FindFeiji(cardsStat, cardkeys, 0, 2);
            List<int> feijitmpkys = new List<int>();
            for (int i = 0; i < feijis.Count; i++)
            {
                feijitmpkys.Add(feijis[i]);
                if (feijitmpkys.IndexOf(feijis[i] + 1) == -1)
                {
                    feijitmpkys.Add(feijis[i] + 1);
                }
            }
            List<int> sandais = FindSandai(cardsStat, 0);
            List<int> zhadans = FindZhadan(cardsStat, 0, 4);
            List<int> temps = new List<int>();
            for (int i = 0; i < sandais.Count; i++)
            {
                if (sandais[i] > cardvalue)
                {
                    if (feijitmpkys.IndexOf(sandais[i]) == -1 && zhadans.IndexOf(sandais[i]) == -1 &&
                        liandui.IndexOf(sandais[i]) == -1)
                    {
                        temps.Add(sandais[i]);
                    }
                }
            }

            for (int i = 0; i < feijitmpkys.Count; i++)
            {
                if (feijitmpkys[i] > cardvalue)
                {
                    if (zhadans.IndexOf(feijitmpkys[i]) == -1 && liandui.IndexOf(feijitmpkys[i]) == -1)
                    {
                        temps.Add(feijitmpkys[i]);
                    }
                }
            }

            // Ranks of four-plus groups above cardvalue are also offered as plain three-card tips,
            // before the whole groups below.
            for (int i = 0; i < zhadans.Count; i++)
            {
                if (zhadans[i] > cardvalue)
                {
                    temps.Add(zhadans[i]);
                }
            }

            for (int i = 0; i < temps.Count; i++)
            {
                List<int> sub = new List<int>();
                sub.Add(cardsDict[temps[i]][0]);
                sub.Add(cardsDict[temps[i]][1]);
                sub.Add(cardsDict[temps[i]][2]);
                tips.Add(sub);
            }
            if (zhadans?.Count > 0)
            {
                for (int i = 0; i < zhadans.Count; i++)
                {
                    tips.Add(cardsDict[zhadans[i]]);
                }
            }

            if (hasTianzun)
            {
                List<int> sub = new List<int>();
                sub.Add(CARDKEYXW);
                sub.Add(CARDKEYDW);
                tips.Add(sub);
            }


            // Any triple above cardvalue that is not yet in temps is offered last.
            for (int i = 0; i < sandais.Count; i++)
            {
                if (temps.IndexOf(sandais[i]) == -1)
                {
                    if (sandais[i] > cardvalue)
                    {
                        List<int> sub = new List<int>();
                        sub.Add(cardsDict[sandais[i]][0]);
                        sub.Add(cardsDict[sandais[i]][1]);
                        sub.Add(cardsDict[sandais[i]][2]);
                        tips.Add(sub);
                    }
                }
            }
            return tips;
        }

        //找出对子出现次数
        private static List<int> FindDui(Dictionary<int, int> cardsStat, int cardvalue)
        {
            // Ranks held two or more times above cardvalue, in ascending order; triples and
            // four-plus groups are included.
            List<int> duis = new List<int>();

            foreach (var key in cardsStat.Keys)
            {
                if (cardsStat[key] >= 2 && key > cardvalue)
                {
                    duis.Add(key);
                }
            }
            duis.Sort();
            return duis;
        }

        /// <summary>
        /// Returns start ranks above cardvalue of count consecutive distinct ranks, each held at
        /// least twice, where the run does not end on rank 15. It uses the same endpoint test as
        /// FindShunzi, so cardkeys must be sorted and distinct. Example: pairs of 5, 6, 7 and 9
        /// with count 3 and cardvalue 0 give [5].
        /// </summary>
        private static List<int> FindLianDui(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count)
        {
            List<int> kys = new List<int>();
            if (count == 0)
            {
                return kys;
            }
            // Returns empty when a run starting right above cardvalue would end past rank 14, the
            // same bound FindShunzi uses.
            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return kys;
            }
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue && i + count - 1 < cardkeys.Count &&
                    cardkeys[i + count - 1] == cardkeys[i] + count - 1 && cardkeys[i] + count - 1 != CARDKEYE)
                {
                    bool canliandui = true;
                    for (int j = i; j < i + count; j++)
                    {
                        if (cardsStat[cardkeys[j]] < 2)
                        {
                            canliandui = false;
                            break;
                        }
                    }

                    if (canliandui)
                    {
                        kys.Add(cardkeys[i]);
                    }
                }
            }
            return kys;
        }

        private static List<int> FindSandai(Dictionary<int, int> cardsStat, int cardvalue)
        {
            // Ranks held three or more times above cardvalue, in ascending order, so four-plus
            // ranks are included.
            List<int> sandais = new List<int>();
            foreach (var key in cardsStat.Keys)
            {
                if (cardsStat[key] >= 3 && key > cardvalue)
                {
                    sandais.Add(key);
                }
            }
            sandais.Sort();

            return sandais;
        }

        //找飞机
        private static List<int> FindFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count, bool withPair = false)
        {
            // Returns start ranks above cardvalue of count consecutive ranks where every rank
            // holds at least three cards, or exactly three when withPair is set; no start may be
            // rank 15. Example: ranks 5, 6 and 7 held three times each, with count 2, give [5, 6].
            List<int> kys = new List<int>();
            if (count == 0)
            {
                return kys;
            }
            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return kys;
            }
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] != CARDKEYE && cardkeys[i] > cardvalue && i + count - 1 < cardkeys.Count &&
                    cardkeys[i + count - 1] == cardkeys[i] + count - 1)
                {
                    bool canfeiji = true;
                    for (int j = i; j < i + count; j++)
                    {
                        if (withPair)
                        {
                            if (cardsStat[cardkeys[j]] == 3)
                            {
                                continue;
                            }
                            else
                            {
                                canfeiji = false;
                                break;
                            }
                        }
                        else
                        {
                            if (cardsStat[cardkeys[j]] < 3)
                            {
                                canfeiji = false;
                                break;
                            }
                        }
                    }

                    if (canfeiji)
                    {
                        kys.Add(cardkeys[i]);
                    }
                }
            }
            return kys;
        }

        //找炸弹
        private static List<int> FindZhadan(Dictionary<int, int> cardsStat, int cardvalue, int upcardsCount = 4)
        {
            // Returns ranks held four or more times that can follow a group of upcardsCount cards
            // at rank cardvalue. More cards always qualify; an equal count needs a higher rank.
            // Example: cardvalue 9 and upcardsCount 4 keep four Js and five 3s but drop four 7s.
            List<int> zhadans = new List<int>();

            foreach (var key in cardsStat.Keys)
            {
                if (cardsStat[key] >= 4)
                {
                    if (cardsStat[key] > upcardsCount || (cardsStat[key] == upcardsCount && key > cardvalue))
                    {
                        zhadans.Add(key);
                    }
                }
            }
            zhadans.Sort();
            return zhadans;
        }

        /// <summary>
        /// Classifies by the count table and distinct ranks. One rank gives 1, 2, 3 (exactly three
        /// cards) or 13 (four or more). Two ranks give 5 for five cards shaped as triple plus pair,
        /// and 14 for four cards whose ranks are 52 and 53. Otherwise it tries, in order, a run
        /// (6), consecutive pairs (7), consecutive triples (8) and consecutive triples with pairs
        /// (10). keyvalue is the single rank or the lowest rank of the span, and 0 means no type
        /// was recognised.
        /// </summary>
        private static int GetCardType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue, out int feijicount, int cardTypeId = 0)
        {
            keyvalue = 0;
            feijicount = 0;
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return 0;
            }

            if (cardsStat.Count == 1)
            {
                foreach (var key in cardsStat.Keys)
                {
                    if (cardsStat[key] == 1)
                    {
                        keyvalue = key;
                        return 1;
                    }
                    else if (cardsStat[key] == 2)
                    {
                        keyvalue = key;
                        return 2;

                    }
                    else if (cardsStat[key] == 3 && cards.Count == 3)
                    {
                        keyvalue = key;
                        return 3;

                    }
                    else if (cardsStat[key] >= 4)
                    {
                        keyvalue = key;
                        return CARDKEYk;
                    }
                }
            }
            else if (cardkeys.Count == 2)
            {
                // Example: 7,7,7,9,9 has two ranks and five cards, so IsSandaiDui sets keyvalue 7
                // and the type is 5. Four of one rank plus one other card fails IsSandaiDui and
                // falls through.
                if (cards.Count == 5)
                {
                    if (IsSandaiDui(cardsStat, cardkeys, out keyvalue))
                    {

                        return 5;
                    }
                }
                else if (cards.Count == 4)
                {
                    if (cards.IndexOf(CARDKEYXW) != -1 && cards.IndexOf(CARDKEYDW) != -1)
                    {

                        return CARDKEYA;
                    }
                }
            }

            // Two neighbouring pairs are not a type: IsLiandui needs three ranks, and four cards
            // fail both modulo tests, so 3,3,4,4 returns 0.
            if (cardkeys.Count >= 2)
            {
                if (cardkeys.Count >= 5)
                {
                    if (IsShunzi(cardsStat, cardkeys, out keyvalue))
                    {

                        return 6;
                    }
                }

                if (cardkeys.Count >= 3)
                {

                    if (IsLiandui(cardsStat, cardkeys, out keyvalue))
                    {

                        return 7;
                    }
                }

                // The modulo checks only gate the span tests by total card count; IsFeijhi0 itself
                // requires every rank to hold exactly three.
                if (cards.Count % 3 == 0 && cardkeys.Count >= 2)
                {
                    if (IsFeijhi0(cardsStat, cardkeys, out keyvalue))
                    {

                        return 8;
                    }
                }

                if (cards.Count % 5 == 0 && cardkeys.Count >= 3)
                {
                    if (IsFeijhiDui(cardsStat, cardkeys, out keyvalue))
                    {

                        return 10;
                    }
                }
            }

            return 0;
        }

        //是否是顺子
        private static bool IsShunzi(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // True when there are at least five distinct ranks, none above 14, forming one
            // unbroken span with one card each; keyvalue is the lowest rank. Example: 9,10,J,Q,K
            // gives a span of 13 - 9 + 1 = 5, matching five ranks, so keyvalue is 9. A second 9
            // fails the one-card test.
            keyvalue = 0;
            if (cardkeys.Count < 5)
            {
                return false;
            }

            List<int> tmpkys;
            int maxk = 0;
            tmpkys = new List<int>(cardkeys);

            if (System.Linq.Enumerable.Max(tmpkys) > CARDKEYA)
            {
                return false;
            }

            maxk = System.Linq.Enumerable.Max(tmpkys);
            if (maxk - System.Linq.Enumerable.Min(tmpkys) + 1 == tmpkys.Count)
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
                    keyvalue = System.Linq.Enumerable.Min(tmpkys);
                }

                return true;
            }
            return false;

        }

        //是否是飞机带对
        private static bool IsFeijhiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Recognises consecutive exact triples with one pair per triple. Every rank must hold
            // 2, 3 or 4 cards, rank 15 may not be a triple, and feijiCount is the card total
            // divided by five. Example: 6,6,6,7,7,7,3,3,9,9 gives feijiCount 2 and FindFeiji start
            // [6]. Pairs 3 and 9 remain after removing the triples, so keyvalue is 6.
            keyvalue = 0;

            if (cardkeys.Count < 3)
            {
                return false;
            }

            foreach (var key in cardkeys)
            {
                if (key == CARDKEYE)
                {
                    if (cardsStat[key] == 3)
                    {
                        return false;
                    }
                }
            }

            // A rank with one card, or with five or more, rules the shape out before any search;
            // secount totals the cards meanwhile.
            int secount = 0;
            foreach (var val in cardsStat.Values)
            {
                if (val != 2 && val != 3 && val != 4)
                {
                    return false;
                }
                secount += val;//统计牌的个数
            }

            int feijiCount = secount / 5;
            // withPair makes FindFeiji demand exactly three cards on every span rank, so a
            // four-card rank can only serve as two pairs.
            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, feijiCount, true);
            if (tmpkys.Count == 0)
            {
                return false;
            }
            int maxk = System.Linq.Enumerable.Max(tmpkys);
            if (maxk > CARDKEYA)
            {
                return false;
            }

            if (!CheckDuiZiCount(cardsStat, cardkeys, tmpkys, feijiCount))
            {
                return false;
            }

            // tmpkys holds start ranks, not the span's ranks. This test passes for a single start
            // or adjacent starts, and each start must itself hold exactly three.
            if (maxk - System.Linq.Enumerable.Min(tmpkys) + 1 == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] != 3)//有一个不等于3，就不是顺了
                    {
                        return false;
                    }
                }
                if (keyvalue == 0)
                {
                    keyvalue = System.Linq.Enumerable.Min(tmpkys);
                }

                return true;
            }
            return false;

        }

        /// <summary>
        /// For each candidate start, subtracts three from each of the feijiCount span ranks in the
        /// dictionary GameUtils.Clone returns. Every non-zero leftover must then be even, and the
        /// leftovers must total exactly feijiCount pairs. Returns true at the first start that
        /// fits. Example: counts 6:3, 7:3, 3:2, 9:4 with start 6 and feijiCount 2 leave 0, 0, 2 and
        /// 4. That makes 3 pairs, so this start fails.
        /// </summary>
        private static bool CheckDuiZiCount(Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> tmpkys, int feijiCount)
        {
            bool isDuiFeiji = true;
            Dictionary<int, int> tmp_cardsStat = new Dictionary<int, int>();
            foreach (var beginkey in tmpkys)
            {
                isDuiFeiji = true;
                tmp_cardsStat.Clear();
                tmp_cardsStat = GameUtils.Clone(_cardsStat);
                for (int j = 0; j < feijiCount; j++)
                {
                    tmp_cardsStat[beginkey + j] -= 3;
                }

                int tmpcount = 0;
                foreach (var key in tmp_cardsStat.Keys)
                {
                    int val = tmp_cardsStat[key];
                    if (val != 0)
                    {
                        if (val % 2 > 0)
                        {
                            isDuiFeiji = false;
                            break;
                        }
                    }
                    // A rank left at four contributes two pairs, and one left at two contributes
                    // one.
                    tmpcount += val / 2;
                }

                if (tmpcount != feijiCount)
                {
                    isDuiFeiji = false;
                }
                if (isDuiFeiji)
                {
                    return isDuiFeiji;
                }
            }
            return isDuiFeiji;
        }

        //是否是飞机
        private static bool IsFeijhi0(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // True for two or more consecutive ranks, none of them rank 15 or above 14, each held
            // exactly three times; keyvalue is the lowest rank. Example: 5,5,5,6,6,6 gives
            // keyvalue 5.
            keyvalue = 0;

            if (cardkeys.Count < 2)
            {
                return false;
            }

            foreach (var key in cardkeys)
            {
                if (key == CARDKEYE)//飞2只能是带翅膀
                {
                    return false;
                }
            }

            List<int> tmpkys;

            int maxk = 0;
            tmpkys = new List<int>(cardkeys);

            if (System.Linq.Enumerable.Max(tmpkys) > CARDKEYA)
            {
                return false;
            }

            maxk = System.Linq.Enumerable.Max(tmpkys);
            if (maxk - System.Linq.Enumerable.Min(tmpkys) + 1 == tmpkys.Count)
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
                    keyvalue = System.Linq.Enumerable.Min(tmpkys);
                }

                return true;
            }
            return false;

        }

        //是否是两连对
        private static bool IsLiandui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // True for three or more consecutive ranks up to 14, each held exactly twice; keyvalue
            // is the lowest. Example: 4,4,5,5,6,6 spans 6 - 4 + 1 = 3 ranks, so keyvalue is 4.
            keyvalue = 0;

            if (cardkeys.Count < 3)
            {
                return false;
            }

            List<int> tmpkys;
            int maxk = 2;
            tmpkys = new List<int>(cardkeys);

            if (System.Linq.Enumerable.Max(tmpkys) > CARDKEYA)
            {
                return false;
            }

            maxk = System.Linq.Enumerable.Max(tmpkys);
            if (maxk - System.Linq.Enumerable.Min(tmpkys) + 1 == tmpkys.Count)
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
                    keyvalue = System.Linq.Enumerable.Min(tmpkys);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// True when some rank holds three or more cards, with keyvalue set to the last such rank
        /// in cardsStat's enumeration order. The other cards are not checked.
        /// </summary>
        private static bool IsSandaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            foreach (var key in cardsStat.Keys)
            {
                if (cardsStat[key] >= 3)
                {
                    keyvalue = key;
                }
            }

            if (keyvalue > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// keyvalue is the last rank, in enumeration order, holding three or more cards. With
        /// exactly two ranks, the other must hold exactly two. Example: 8,8,8,8,K fails because the
        /// lone K is not a pair, while 8,8,8,K,K passes with keyvalue 8.
        /// </summary>
        private static bool IsSandaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            foreach (var key in cardsStat.Keys)
            {
                if (cardsStat[key] >= 3)
                {
                    keyvalue = key;
                }
            }

            if (cardsStat.Count == 2)
            {
                foreach (var key in cardsStat.Keys)
                {
                    if (key != keyvalue && cardsStat[key] != 2)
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
        /// Counts groups of four or more in a hand. CARDKEYXW and CARDKEYDW cards are tallied apart
        /// and never reach the rank table. FindZhadan with cardvalue 2 admits every rank held four
        /// or more times, since keys start at 3. Holding four cards of those two values adds one
        /// more. Example: four 9s, five 3s and 52,52,53,53 give 3.
        /// </summary>
        public static int FindZhadanNum(List<int> allcards)
        {//key:牌值,value:同牌值的托管牌服务器标准
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int keyvalue = 0;
            int wangshu = 0;
            foreach (var val in allcards)
            {
                if (val == Normal4CardHelper.CARDKEYXW)
                {
                    wangshu++;
                    continue;
                }

                if (val == Normal4CardHelper.CARDKEYDW)
                {
                    wangshu++;
                    continue;
                }
                keyvalue = val % 13 + 1;
                if (keyvalue < 3)
                {
                    keyvalue += 13;
                }

                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                    cardkeys.Add(keyvalue);
                }

                cardsDict[keyvalue].Add(val);
                cardsStat[keyvalue] += 1;
            }

            cardkeys.Sort();
            int re = FindZhadan(cardsStat, 2).Count;
            if (wangshu == 4)
            {
                re += 1;
            }
            return re;
        }

        /// <summary>
        /// Returns a new empty list whatever allcards holds.
        /// </summary>
        public static List<int> FindZhadanList(List<int> allcards)
        {
            List<int> zhadanlist = new List<int>();

            return zhadanlist;
        }

        /// <summary>
        /// Reorders a played list so that ranks held three or more times come first, highest rank
        /// first, each giving its first three cards. The other ranks follow from highest to lowest.
        /// Ranks held exactly three times are skipped in the second pass, since all their cards are
        /// already placed. Example: 4,7,7,7,K,8,8,8 becomes 8,8,8,7,7,7,K,4.
        /// </summary>
        public static List<int> SortSandai(List<int> alloutcards)
        {
            List<int> allSandaiDataList = new List<int>();
            //key:牌值,value:同牌值的托管牌服务器标准    //key为牌值 ，value：为相对应服务器返回协议中的每个数字
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();

            Dictionary<int, int> cardsStat = new Dictionary<int, int>();//key:为牌值:value为牌值的数量
            int keyvalue = 0;
            foreach (var val in alloutcards)
            {
                if (val > 51)
                {
                    keyvalue = val;
                }
                else
                {
                    keyvalue = (val % 13) + 1;
                }

                if (keyvalue < 3)
                {
                    keyvalue += 13;
                }

                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                }

                cardsDict[keyvalue].Add(val);
                cardsStat[keyvalue] += 1;
            }

            List<int> sandaisList = FindSandai(cardsStat, 0);
            for (int i = sandaisList.Count - 1; i >= 0; i--)
            {
                allSandaiDataList.Add(cardsDict[sandaisList[i]][0]);
                allSandaiDataList.Add(cardsDict[sandaisList[i]][1]);
                allSandaiDataList.Add(cardsDict[sandaisList[i]][2]);
            }

            List<int> tempList = new List<int>();
            foreach (var item in cardsStat)
            {
                if (item.Value != 3)
                {
                    tempList.Add(item.Key);
                }
            }

            tempList.Sort();
            //单牌
            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                // Ranks holding a single card are appended in the else branch.
                if (cardsDict[tempList[i]].Count != 1)
                {
                    // A rank with more than three cards already gave its first three to the triple
                    // block, so only its card at index 3 is added here.
                    if (cardsDict[tempList[i]].Count > 3)
                    {
                        allSandaiDataList.Add(cardsDict[tempList[i]][3]);
                    }
                    else if (cardsDict[tempList[i]].Count == 2)
                    {
                        allSandaiDataList.Add(cardsDict[tempList[i]][0]);
                        allSandaiDataList.Add(cardsDict[tempList[i]][1]);
                    }
                }
                else
                {
                    allSandaiDataList.Add(cardsDict[tempList[i]][0]);
                }
            }
            return allSandaiDataList;
        }

        //找出三张出现次数
        private static List<int> FindNumSan(Dictionary<int, int> cardsStat, int cardvalue)
        {
            // Ranks held exactly three times above cardvalue, in ascending order; unlike
            // FindSandai, four-plus ranks are left out.
            List<int> duis = new List<int>();

            foreach (var key in cardsStat.Keys)
            {
                if (cardsStat[key] == 3 && key > cardvalue)
                {
                    duis.Add(key);
                }
            }
            duis.Sort();
            return duis;
        }

        /// <summary>
        /// Same layout as SortSandai, but only exact triples lead. Other ranks follow highest
        /// first, adding all four cards of a four-card rank and both cards of a pair. Example:
        /// 3,3,6,6,6,7,7,7,9,9 becomes 7,7,7,6,6,6,9,9,3,3.
        /// </summary>
        public static List<int> SortFeijiWithPair(List<int> alloutcards)
        {
            List<int> allSandaiDataList = new List<int>();
            //key:牌值,value:同牌值的托管牌服务器标准
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();

            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            int keyvalue = 0;
            foreach (var val in alloutcards)
            {
                // Every value is folded by mod 13, including those above 51. Example: 52 → 52 % 13
                // + 1 = 1 → 14.
                keyvalue = (val % 13) + 1;

                if (keyvalue < 3)
                {
                    keyvalue += 13;
                }

                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                }

                cardsDict[keyvalue].Add(val);
                cardsStat[keyvalue] += 1;
            }

            List<int> sandaisList = FindNumSan(cardsStat, 0);
            for (int i = sandaisList.Count - 1; i >= 0; i--)
            {
                allSandaiDataList.Add(cardsDict[sandaisList[i]][0]);
                allSandaiDataList.Add(cardsDict[sandaisList[i]][1]);
                allSandaiDataList.Add(cardsDict[sandaisList[i]][2]);
            }

            List<int> tempList = new List<int>();
            foreach (var item in cardsStat)
            {
                if (item.Value != 3)
                {
                    tempList.Add(item.Key);
                }
            }

            tempList.Sort();
            //单牌
            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                if (cardsDict[tempList[i]].Count == 1)
                {
                    allSandaiDataList.Add(cardsDict[tempList[i]][0]);
                }
                else if (cardsDict[tempList[i]].Count > 3)
                {
                    allSandaiDataList.Add(cardsDict[tempList[i]][0]);
                    allSandaiDataList.Add(cardsDict[tempList[i]][1]);
                    allSandaiDataList.Add(cardsDict[tempList[i]][2]);
                    allSandaiDataList.Add(cardsDict[tempList[i]][3]);
                }
                else if (cardsDict[tempList[i]].Count == 2)
                {
                    allSandaiDataList.Add(cardsDict[tempList[i]][0]);
                    allSandaiDataList.Add(cardsDict[tempList[i]][1]);
                }
            }
            return allSandaiDataList;
        }

        private static List<int> FindSi(Dictionary<int, int> cardsStat, int cardvalue)
        {
            // Ranks held exactly four times above cardvalue, in ascending order.
            List<int> findSiArray = new List<int>();

            foreach (var key in cardsStat.Keys)
            {
                if (cardsStat[key] == 4 && key > cardvalue)
                {
                    findSiArray.Add(key);
                }
            }
            findSiArray.Sort();
            return findSiArray;
        }

        /// <summary>
        /// Puts every exact four-card rank first, highest first, then appends ranks with one or two
        /// cards from highest to lowest. Ranks with three cards, or more than four, add nothing in
        /// the second pass. Example: 4,4,9,9,9,9,K,3 becomes 9,9,9,9,K,4,4,3.
        /// </summary>
        public static List<int> SortSidai(List<int> alloutcards)
        {
            List<int> allSidaiDataList = new List<int>();
            //key:牌值,value:同牌值的托管牌服务器标准
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();

            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            int keyvalue = 0;
            foreach (var val in alloutcards)
            {
                // The two raw values above 51 get keys 16 and 17, so they stay apart and sort
                // above rank 15.
                if (val == CARDKEYXW)
                {
                    keyvalue = 16;
                }
                else if (val == CARDKEYDW)
                {
                    keyvalue = 17;
                }
                else
                {
                    keyvalue = (val % 13) + 1;
                    if (keyvalue < 3)
                    {
                        keyvalue += 13;
                    }
                }

                if (!cardsDict.ContainsKey(keyvalue))
                {
                    cardsDict.Add(keyvalue, new List<int>());
                    cardsStat.Add(keyvalue, 0);
                }

                cardsDict[keyvalue].Add(val);
                cardsStat[keyvalue] += 1;
            }

            List<int> sandaisList = FindSi(cardsStat, 0);
            for (int i = sandaisList.Count - 1; i >= 0; i--)
            {
                allSidaiDataList.Add(cardsDict[sandaisList[i]][0]);
                allSidaiDataList.Add(cardsDict[sandaisList[i]][1]);
                allSidaiDataList.Add(cardsDict[sandaisList[i]][2]);
                allSidaiDataList.Add(cardsDict[sandaisList[i]][3]);
            }

            List<int> tempList = new List<int>();
            foreach (var item in cardsStat)
            {
                if (item.Value != 4)
                {
                    tempList.Add(item.Key);
                }
            }

            tempList.Sort();
            //单牌
            for (int i = tempList.Count - 1; i >= 0; i--)
            {
                if (cardsDict[tempList[i]].Count == 1)
                {
                    allSidaiDataList.Add(cardsDict[tempList[i]][0]);
                }
                else if (cardsDict[tempList[i]].Count == 2)
                {
                    allSidaiDataList.Add(cardsDict[tempList[i]][0]);
                    allSidaiDataList.Add(cardsDict[tempList[i]][1]);
                }
            }
            return allSidaiDataList;
        }

        //两手牌顺序是否相同
        protected static bool CompareListEqual(List<int> arrayA, List<int> arrayB)
        {
            // The lists are equal only when they have the same length and the same value at every
            // index, so order matters: [3,5] and [5,3] differ.
            bool isSame = true;
            int i = 0;
            if (arrayA.Count != arrayB.Count)
            {
                return false;
            }

            while (isSame && i < arrayA.Count)
            {
                if (arrayA[i] != arrayB[i])
                    isSame = false;
                i++;
            }
            return isSame;
        }
        //增加提示

        private static List<List<int>> AddList2Tips(List<int> addTip, List<List<int>> addInTips)
        {
            // Appends a new list holding addTip's values to addInTips, unless an equal list (same
            // order, per CompareListEqual) is already there, and returns addInTips itself. Because
            // the values are copied into a new list, callers may keep changing addTip afterwards,
            // as the four-card builders do with allList.
            for (int i = 0; i < addInTips.Count; i++)
            {
                if (CompareListEqual(addTip, addInTips[i]))
                {
                    return addInTips;
                }
            }
            addInTips.Add(new List<int>());
            for (int j = 0; j < addTip.Count; j++)
            {
                addInTips[addInTips.Count - 1].Add(addTip[j]);
            }
            return addInTips;
        }
    }
}
