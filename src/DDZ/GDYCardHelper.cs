/*
 * Classifies, compares and suggests plays for a shedding card game in which each card is an int.
 * Numbers 0 to 51 map to rank keys 3 to 15 through n % 13 + 1, with results 1 and 2 raised by 13;
 * in most methods, numbers above 51 keep their own value as a key. Most public methods first group
 * the input into three structures: a rank-to-cards dictionary, a per-rank count and a sorted list
 * of distinct ranks. Private finders and checkers then read those structures. GetCardType turns a
 * play into a type code and a key rank, CanSend compares two plays by those results, and Tips
 * gathers candidate plays that can follow a previous one.
 */
using System.Collections.Generic;
using System.Linq;

namespace DDZ
{
    /// <summary>
    /// All members are static and each call rebuilds its own rank buckets from the list passed in,
    /// so results depend only on the arguments, except in CanSend, which also reads topBombTypeId
    /// from the GDYManager singleton.
    /// </summary>
    public class GDYCardHelper
    {
        /// <summary>
        /// Rank keys after the mapping: number cards keep their face value and keys grow with
        /// strength, so the finders can test runs as consecutive integers, e.g. 9, 10, 11, 12, 13
        /// is a straight.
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
        /// 13 is both the modulus of the rank mapping (cards per suit) and the type code
        /// GetCardType returns for every bomb-like play, which Tips and CanSend test with &gt;=
        /// CARDKEYk.
        /// </summary>
        public const int CARDKEYk = 13;
        /// <summary>
        /// 14 is the highest key a straight, pair run, triple run or bomb chain may reach;
        /// GetCardType also returns it as the code for the two joker numbers played alone.
        /// </summary>
        public const int CARDKEYA = 14;
        /// <summary>
        /// 15 is the key of the 2; IsFeijhi0 and IsFeijhiDui test the literal 15 and FindFeiji
        /// refuses a run that starts on it.
        /// </summary>
        public const int CARDKEYE = 15;
        /// <summary>
        /// 52 and 53, the first numbers past the 0 to 51 range, are the two joker cards; most
        /// bucket loops keep them as their own keys, so they sort after every rank.
        /// </summary>
        public const int CARDKEYXW = (4 * CARDKEYk);
        public const int CARDKEYDW = (4 * CARDKEYk) + 1;

        /// <summary>
        /// Serialises the straight found by GetStreakList as a JSON array of server numbers with
        /// LitJson, or returns the literal "{}" when there is none.
        /// </summary>
        public static string GetStreakListStr(List<int> allcards)
        {
            List<int> list = GetStreakList(allcards);
            // GetStreakList yields null when no five-rank straight exists; any non-null result it
            // returns already holds at least five cards.
            if (list == null || list.Count < 5)
            {
                return "{}";
            }
            return LitJson.JsonMapper.ToJson(list);
        }

        /// <summary>
        /// Finds the longest straight in the hand by asking FindShunzi for runs of length 5, 6, 7
        /// and so on until a length has none, then returns one card of each rank of the
        /// lowest-starting run of the best length.
        /// </summary>
        public static List<int> GetStreakList(List<int> allcards)
        {
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();//按键值存放牌的列表
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();//牌统计字典
            List<int> cardkeys = new List<int>();//存放牌的key
            int valuekey = 0;
            int tmpservernum = 0;
            // Bucket pass shared, with small variations, by most methods here: each server number
            // is mapped to a rank key, appended to that key's card list and counted, and the key
            // is recorded once in cardkeys.
            for (int i = 0; i < allcards.Count; i++)
            {
                tmpservernum = allcards[i];

                // Numbers above 51 are the jokers; they keep their value as the key, so they sort
                // after every rank and never fall into a 3 to 15 bucket.
                if (tmpservernum > 51)
                {
                    valuekey = tmpservernum;
                }
                else
                {
                    // Worked values: 2 gives 3, 12 gives 13, 13 gives 1 and then 14 after the
                    // raise below, 14 gives 2 and then 15; so 0, 13, 26 and 39 all land in bucket
                    // 14.
                    valuekey = tmpservernum % CARDKEYk + 1;
                }

                //3至A为3至14，2为15
                if (valuekey < 3) valuekey += CARDKEYk;

                // The first card of a rank creates its list and count and records the key, so
                // cardkeys holds each rank only once.
                if (!cardsDict.ContainsKey(valuekey))
                {
                    cardsDict.Add(valuekey, new List<int>());
                    cardsStat.Add(valuekey, 0);
                    cardkeys.Add(valuekey);
                }
                cardsDict[valuekey].Add(tmpservernum);
                cardsStat[valuekey]++;
            }
            // FindShunzi walks cardkeys by index and treats keys[i+n-1] == keys[i]+n-1 as a run,
            // which only works on an ascending list of distinct keys.
            cardkeys.Sort();//排序 小到大
            // With fewer than five distinct ranks no five-card straight can exist, so null is
            // returned before any search.
            if (cardkeys.Count < 5)
            {
                return null;
            }

            List<int> tmpkys = null;
            List<int> tmpkys2 = null;
            int feijiCount = 0;

            // Lengths grow from 5 up to the number of distinct ranks; for each, FindShunzi lists
            // every start rank above 0 whose run of length j ends at or below A.
            for (int j = 5; j <= cardkeys.Count; j++)
            {
                tmpkys2 = FindShunzi(cardkeys, 0, j);
                if (tmpkys2 == null || tmpkys2.Count == 0)
                {
                    // The first length with no run ends the search and keeps the previous length's
                    // result; if even length 5 fails, null is returned. Example: ranks
                    // 3,4,5,6,7,8,10 give starts [3,4] for 5, [3] for 6 and none for 7, so the
                    // six-card straight 3 to 8 wins.
                    if (tmpkys != null) break;
                    return null;
                }
                tmpkys = tmpkys2;
                feijiCount = j;
            }

            List<int> retStreakList = new List<int>();
            if (tmpkys != null && tmpkys.Count > 0)
            {
                for (int i = 0; i < feijiCount; i++)
                {
                    // Only the first card of each rank is taken, counting up from tmpkys[0], the
                    // lowest start rank found for the winning length.
                    retStreakList.Add(cardsDict[tmpkys[0] + i][0]);
                }
            }
            return retStreakList;
        }

        /// <summary>
        /// 提示
        /// </summary>
        /// <param name="allcards">全部卡牌</param>
        /// <param name="upcards">上一手的牌</param>
        /// <param name="outedCardType">已出牌类型</param>
        /// <returns>返回json格式的字符串，供客户端测试用</returns> 
        public static string TipsStr(List<int> allcards, List<int> upcards, int outedCardType)
        {
            // Same result as Tips, serialised with LitJson so the list of card lists becomes a
            // JSON array of arrays.
            return LitJson.JsonMapper.ToJson(Tips(allcards, upcards, outedCardType));
        }

        /// <summary>
        /// 提示
        /// </summary>
        /// <param name="allcards">全部卡牌</param>
        /// <param name="upcards">上一手的牌</param>
        /// <param name="outedCardType">已出牌类型</param>
        /// <returns>返回牌组合列表</returns> 
        public static List<List<int>> Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            // Tips groups the whole hand into rank buckets the same way as GetStreakList, then
            // picks candidate plays according to the previous play's type code in outedCardType;
            // each candidate is a list of server numbers.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();//按键值存放牌的列表
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();//牌统计字典
            List<int> cardkeys = new List<int>();//存放牌的key
            int valuekey = 0;
            foreach (int tmpservernum in allcards)
            {
                valuekey = tmpservernum % CARDKEYk + 1;
                if (tmpservernum > 51)
                {
                    valuekey = tmpservernum;
                }
                else
                {
                    valuekey = tmpservernum % CARDKEYk + 1;
                }

                //3至A为3至14，2为15
                if (valuekey < 3) valuekey += CARDKEYk;

                if (!cardsDict.ContainsKey(valuekey))
                {
                    cardsDict.Add(valuekey, new List<int>());
                    cardsStat.Add(valuekey, 0);
                    cardkeys.Add(valuekey);
                }
                cardsDict[valuekey].Add(tmpservernum);
                cardsStat[valuekey]++;
            }
            // Sorted ascending so the kicker searches below try the lowest other rank first and
            // the run finders can compare neighbouring keys.
            cardkeys.Sort();//排序 小到大

            List<List<int>> retlist = new List<List<int>>();

            int cardValue = 0;
            int feijicount = 0;
            // With no previous play nothing is suggested and the empty list is returned.
            if (upcards != null && upcards.Count > 0)
            {
                // Only the key rank of the previous play is used here; the type code GetCardType
                // returns is ignored in favour of outedCardType.
                GetCardType(upcards, out cardValue, out feijicount);//分析上一手出了什么牌
                QDebug.LogError($"upcardvalue------>>>{cardValue}");
                int baochanCardValue = 0;
                // When the previous play was itself a bomb (code 13), its key rank becomes the
                // floor for bombs of equal size; for any other type the floor is 0.
                if (outedCardType == CARDKEYk) baochanCardValue = cardValue;
                // FindZhadan keeps ranks holding more cards than the previous bomb, or as many
                // with a higher key. Example: after four 8s, four 9s and five 5s qualify but four
                // 5s do not; after a non-bomb, the size is 4 and every rank with four or more
                // cards qualifies.
                List<int> zhadans = FindZhadan(cardsStat, baochanCardValue, outedCardType >= CARDKEYk ? upcards.Count : 4);
                // Singles, pairs and triples are delegated to the BySort helpers and returned at
                // once, so the bomb and joker tips at the end of this method are not appended for
                // them; those helpers add bombs of their own.
                if (outedCardType == 1)
                {
                    return FindDanBySort(cardsDict, cardsStat, cardkeys, cardValue);
                }
                else if (outedCardType == 2)
                {
                    return FindDuiziBySort(cardsDict, cardsStat, cardkeys, cardValue);
                }
                else if (outedCardType == 3 || outedCardType == 4 || outedCardType == 5)
                {
                    if (outedCardType == 3)
                    {
                        return FindSanzhangBySort(cardsDict, cardsStat, cardkeys, cardValue);
                    }

                    // For triple with single (4) and triple with pair (5), every rank holding at
                    // least three cards above the previous key is tried, lowest first.
                    List<int> sankeys = FindSandai(cardsStat, cardValue);
                    if (allcards.Count >= 3)
                    {
                        for (int q = 0; q < sankeys.Count; q++)
                        {
                            List<int> sanlist = new List<int>();
                            // The first three cards of the rank form the body; any further cards
                            // of that rank are left out.
                            sanlist.Add(cardsDict[sankeys[q]][0]);
                            sanlist.Add(cardsDict[sankeys[q]][1]);
                            sanlist.Add(cardsDict[sankeys[q]][2]);
                            if (outedCardType == 3)
                            {
                                retlist.Add(sanlist);
                            }
                            else if (outedCardType == 4 && allcards.Count >= 4)
                            {

                                // The single kicker is the first card of the lowest other rank in
                                // the hand, so each triple yields one tip as soon as another rank
                                // exists.
                                foreach (int tmpk in cardkeys)
                                {
                                    if (tmpk != sankeys[q])
                                    {
                                        sanlist.Add(cardsDict[tmpk][0]);
                                        retlist.Add(sanlist);
                                        break;
                                    }
                                }

                            }
                            else if (outedCardType == 5 && allcards.Count >= 5)
                            {
                                // The pair kicker is the first two cards of the lowest other rank
                                // holding at least two cards; a triple with no such rank produces
                                // no tip.
                                foreach (int tmpk in cardkeys)
                                {
                                    if (tmpk != sankeys[q] && cardsDict[tmpk].Count >= 2)
                                    {
                                        sanlist.Add(cardsDict[tmpk][0]);
                                        sanlist.Add(cardsDict[tmpk][1]);
                                        retlist.Add(sanlist);
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }
                else if (outedCardType == 6)
                {
                    // FindShunzi returns start ranks above the previous key for straights as long
                    // as the previous one. Example: after 5-6-7-8-9 (key 5, five cards), a hand
                    // holding 4 to 10 yields start 6 only, since starts must exceed 5 and 7 would
                    // need a J.
                    List<int> shunkeys = FindShunzi(cardkeys, cardValue, upcards.Count);//顺子
                    for (int i = 0; i < shunkeys.Count; i++)
                    {
                        List<int> tmpplist = new List<int>();
                        for (int j = 0; j < upcards.Count; j++)
                        {
                            // Each tip takes the first card of ranks start, start+1 and onward,
                            // for as many ranks as the previous play had cards.
                            tmpplist.Add(cardsDict[shunkeys[i] + j][0]);
                        }
                        retlist.Add(tmpplist);
                    }

                }
                else if (outedCardType == 7)
                {
                    // Pair runs must have the previous run's number of pairs (card count / 2) and
                    // start above its key; FindLianDui checks that every rank in the window holds
                    // at least two cards.
                    List<int> liandui = FindLianDui(cardsStat, cardkeys, cardValue, upcards.Count / 2); //连对
                    for (int i = 0; i < liandui.Count; i++)
                    {
                        List<int> tmplist = new List<int>();
                        for (int j = 0; j < upcards.Count / 2; j++)
                        {
                            // The first two cards of each consecutive rank are taken, giving a tip
                            // the same size as the previous play.
                            tmplist.Add(cardsDict[liandui[i] + j][0]);
                            tmplist.Add(cardsDict[liandui[i] + j][1]);
                        }
                        retlist.Add(tmplist);
                    }
                }
                else if (outedCardType == 8 || outedCardType == 9 || outedCardType == 10)
                {
                    // The number of triples in the previous run follows from its size: type 8 is
                    // triples only (count / 3), type 9 adds one single per triple (count / 4) and
                    // type 10 one pair per triple (count / 5). Example: a ten-card type 10 play
                    // means two triples.
                    feijicount = 0;
                    if (outedCardType == 8)
                    {
                        feijicount = upcards.Count / 3;
                    }
                    else if (outedCardType == 9)
                    {
                        feijicount = upcards.Count / 4;
                    }
                    else if (outedCardType == 10)
                    {
                        feijicount = upcards.Count / 5;
                    }
                    // Start ranks above the previous key whose next feijicount ranks all hold
                    // three or more cards.
                    List<int> feijis = FindFeiji(cardsStat, cardkeys, cardValue, feijicount); //飞机
                    for (int i = 0; i < feijis.Count; i++)
                    {
                        List<int> tmplist = new List<int>();
                        for (int j = 0; j < feijicount; j++)
                        {
                            tmplist.Add(cardsDict[feijis[i] + j][0]);
                            tmplist.Add(cardsDict[feijis[i] + j][1]);
                            tmplist.Add(cardsDict[feijis[i] + j][2]);
                        }
                        // Type 8 takes no kickers, so the body alone is the tip.
                        if (outedCardType == 8)
                        {
                            retlist.Add(tmplist);
                        }
                        else if (outedCardType == 9 && allcards.Count >= feijicount * 4)
                        {
                            // Single kickers come from the hand's cards not already in the body,
                            // in hand order; they can include a fourth card of a rank inside the
                            // run.
                            List<int> feijiRemainCardList = new List<int>();
                            foreach (int card in allcards)
                            {
                                if (tmplist.IndexOf(card) == -1)
                                {
                                    feijiRemainCardList.Add(card);
                                }
                            }
                            foreach (int card in feijiRemainCardList)
                            {
                                tmplist.Add(card);
                                // Cards are appended until the tip holds four cards per triple,
                                // and only then is it stored.
                                if (tmplist.Count == feijicount * 4)
                                {
                                    retlist.Add(tmplist);
                                    break;
                                }
                            }
                        }
                        else if (outedCardType == 10 && allcards.Count >= feijicount * 5)
                        {
                            Dictionary<int, List<int>> feijiRemainCardDict = new Dictionary<int, List<int>>();
                            foreach (KeyValuePair<int, List<int>> kvp in cardsDict)
                            {
                                // The pair kickers exclude every rank inside the current run.
                                // Dictionary order decides which pairs are taken first.
                                if ((kvp.Key < feijis[i] || kvp.Key >= feijis[i] + feijicount) && kvp.Value.Count >= 2)
                                {
                                    feijiRemainCardDict.Add(kvp.Key, kvp.Value);
                                }
                            }
                            // At least feijicount qualifying pair ranks are needed; the first two
                            // cards of each are appended until the tip reaches five cards per
                            // triple.
                            if (feijiRemainCardDict.Keys.Count >= feijicount)
                            {
                                foreach (KeyValuePair<int, List<int>> kvp in feijiRemainCardDict)
                                {
                                    tmplist.Add(kvp.Value[0]);
                                    tmplist.Add(kvp.Value[1]);
                                    if (tmplist.Count == feijicount * 5)
                                    {
                                        retlist.Add(tmplist);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (outedCardType == 11 || outedCardType == 12)//四带二
                {
                    // The four-with-two types use CardCommon's CardInfo conversion and group
                    // server numbers by each card's SortedNum instead of using the rank buckets
                    // above.
                    List<int> tmplist = new List<int>();
                    Dictionary<int, List<int>> tmpdict = new Dictionary<int, List<int>>();
                    tmpdict.Clear();
                    List<CardInfo> listCards = CardCommon.ConvertServerNumList2CardInfoList(allcards);
                    foreach (CardInfo card in listCards)
                    {
                        if (!tmpdict.ContainsKey(card.SortedNum))
                        {
                            tmpdict[card.SortedNum] = new List<int>();
                            tmpdict[card.SortedNum].Add(card.ServerNum);
                        }
                        else
                        {
                            tmpdict[card.SortedNum].Add(card.ServerNum);
                        }
                    }

                    // Type 11 (four with two singles): each SortedNum group of exactly four cards
                    // above the previous key is combined with every distinct two-card kicker.
                    if (outedCardType == 11)
                    {
                        foreach (int card in tmpdict.Keys)
                        {
                            if (tmpdict[card].Count == 4 && card > cardValue)
                            {
                                // listB collects two-card kickers (the first two cards of any
                                // group of two or three) and listA single candidates (the first
                                // card of any group of one or three); groups of four or more are
                                // never used as kickers.
                                List<List<int>> listA = new List<List<int>>();
                                List<List<int>> listB = new List<List<int>>();
                                foreach (int c in tmpdict.Keys)
                                {
                                    if (tmpdict[c].Count == 3)
                                    {
                                        listB.Add(new List<int>());
                                        listB[listB.Count - 1].Add(tmpdict[c][0]);
                                        listB[listB.Count - 1].Add(tmpdict[c][1]);

                                        listA.Add(new List<int>());
                                        listA[listA.Count - 1].Add(tmpdict[c][0]);
                                    }

                                    if (tmpdict[c].Count == 2)
                                    {
                                        listB.Add(new List<int>());
                                        listB[listB.Count - 1].Add(tmpdict[c][0]);
                                        listB[listB.Count - 1].Add(tmpdict[c][1]);
                                    }

                                    if (tmpdict[c].Count == 1)
                                    {
                                        listA.Add(new List<int>());
                                        listA[listA.Count - 1].Add(tmpdict[c][0]);
                                    }
                                }
                                // Every unordered pair of single candidates is added to listB
                                // through AddList2Tips, which skips a kicker already present and
                                // adds to listB itself, so its return value need not be kept.
                                for (int i = 0; i < listA.Count - 1; i++)
                                {
                                    // j starts at 1 and the j > i test keeps only i < j; with
                                    // three candidates the pairs are (0,1), (0,2) and (1,2).
                                    for (int j = 1; j < listA.Count; j++)
                                    {
                                        List<int> temp = new List<int>();
                                        if (j > i)
                                        {
                                            temp.Clear();
                                            temp.Add(listA[i][0]);
                                            temp.Add(listA[j][0]);
                                            AddList2Tips(temp, listB);
                                        }
                                    }
                                }
                                // tmplist is reused for every kicker of this group and starts as
                                // the group's four cards.
                                tmplist.Clear();
                                foreach (int c in tmpdict[card])
                                {
                                    tmplist.Add(c);
                                }
                                foreach (List<int> l in listB)
                                {
                                    // From the second kicker on, positions 4 and 5 hold the
                                    // previous kicker and are removed, so the same four cards take
                                    // the next one.
                                    if (tmplist.Count > 4)
                                    {
                                        tmplist.RemoveRange(4, 2);
                                    }
                                    foreach (int c in l)
                                    {
                                        tmplist.Add(c);
                                    }
                                    // AddList2Tips stores a new list, so later edits to tmplist do
                                    // not change tips already stored, and an identical tip is not
                                    // added twice.
                                    retlist = AddList2Tips(tmplist, retlist);
                                }

                            }
                        }
                    }
                    else if (outedCardType == 12)
                    {
                        // Type 12 (four with two pairs) follows the same pattern, using the first
                        // two cards of every group of two or three as the candidates.
                        foreach (int card in tmpdict.Keys)
                        {
                            if (tmpdict[card].Count == 4 && card > cardValue)
                            {
                                List<List<int>> listA = new List<List<int>>();
                                List<List<int>> listB = new List<List<int>>();
                                foreach (int c in tmpdict.Keys)
                                {
                                    if (tmpdict[c].Count == 3)
                                    {
                                        listA.Add(new List<int>());
                                        listA[listA.Count - 1].Add(tmpdict[c][0]);
                                        listA[listA.Count - 1].Add(tmpdict[c][1]);
                                    }
                                    if (tmpdict[c].Count == 2)
                                    {
                                        listA.Add(new List<int>());
                                        listA[listA.Count - 1].Add(tmpdict[c][0]);
                                        listA[listA.Count - 1].Add(tmpdict[c][1]);
                                    }
                                }
                                // Each unordered pair of two-card candidates becomes one four-card
                                // kicker in listB.
                                for (int i = 0; i < listA.Count - 1; i++)
                                {
                                    for (int j = 1; j < listA.Count; j++)
                                    {
                                        List<int> temp = new List<int>();
                                        if (j > i)
                                        {
                                            temp.Clear();
                                            temp.Add(listA[i][0]);
                                            temp.Add(listA[i][1]);
                                            temp.Add(listA[j][0]);
                                            temp.Add(listA[j][1]);
                                            AddList2Tips(temp, listB);
                                        }
                                    }
                                }
                                tmplist.Clear();
                                foreach (int c in tmpdict[card])
                                {
                                    tmplist.Add(c);
                                }
                                foreach (List<int> l in listB)
                                {
                                    if (tmplist.Count > 4)
                                    {
                                        // Here the kicker is four cards long, so positions 4 to 7
                                        // are removed before the next one is appended.
                                        tmplist.RemoveRange(4, 4);
                                    }
                                    foreach (int c in l)
                                    {
                                        tmplist.Add(c);
                                    }
                                    retlist = AddList2Tips(tmplist, retlist);
                                }
                            }
                        }
                    }
                }




                #region ************** Zhadan

                // Bombs follow the type-specific tips for every type that reaches this point; each
                // is added as the full card list of its rank, the same list object held in
                // cardsDict.
                if (zhadans?.Count > 0)
                {
                    for (int q = 0; q < zhadans.Count; q++)
                    {
                        retlist.Add(cardsDict[zhadans[q]]);

                    }
                }
                // When both joker numbers are in the hand, the two of them are offered last.
                if (allcards.IndexOf(CARDKEYXW) != -1 && allcards.IndexOf(CARDKEYDW) != -1)
                {
                    List<int> tmpgdytips = new List<int>();
                    tmpgdytips.Add(CARDKEYXW);
                    tmpgdytips.Add(CARDKEYDW);
                    retlist.Add(tmpgdytips);

                }

                #endregion
            }

            // Empty when there was no previous play or nothing matched; singles, pairs and triples
            // have already returned above.
            return retlist;
        }

        /// <summary>
        /// Builds the two readings an eight-card selection can have: the cards reordered by
        /// SortSandai as a triple run with singles, and reordered by SortSidai as four with two
        /// pairs, each passing the SortedNum of its first card. Other sizes give an empty list, and
        /// the cards are not checked against either pattern.
        /// </summary>
        public static List<CardGroup> GetAllCardGroup(List<int> selectedCardList)
        {
            List<CardGroup> cardGroupList = new List<CardGroup>();
            if (selectedCardList.Count == 8)
            {
                CardGroup cardGroup = null;
                List<CardInfo> ci = CardCommon.ConvertServerNumList2CardInfoList(SortSandai(selectedCardList));
                cardGroup = new CardGroup(ci, CardGroupType.AIRCRAFT_SINGLE_CARD, ci[0].SortedNum, 0);
                cardGroupList.Add(cardGroup);
                cardGroup = null;
                List<CardInfo> cii = CardCommon.ConvertServerNumList2CardInfoList(SortSidai(selectedCardList));
                cardGroup = new CardGroup(cii, CardGroupType.FOUR_WITH_TWO_PAIR, cii[0].SortedNum, 0);
                cardGroupList.Add(cardGroup);
            }
            return cardGroupList;
        }

        /// <summary>
        /// 判断是否能出

        /// </summary>
        /// <param name="cards">所有牌</param>
        /// <param name="upcards">外手的牌</param>
        /// <param name="mycardtype">自己的手牌类型</param>
        /// <param name="outedCardtype">已经的牌类型</param>
        /// <returns></returns>
        public static bool CanSend(List<int> cards, List<int> upcards, int mycardtype, int outedCardtype)
        {
            // With nothing to follow, any play GetCardType recognised (code above 0) may be sent.
            if (upcards == null || upcards.Count == 0)//上手没出牌
            {
                if (mycardtype > 0) return true;//如果自己手牌类型合法，剩下的可以随便出
            }
            // Only a null previous play is refused outright; an empty one combined with an
            // unrecognised own play goes on to the comparisons below.
            if (upcards == null) return false;//上家出的牌非法判断,不能出
            int curCardValue = 0;
            int curfeijiCount = 0;
            // Own play's key rank; mycardtype is passed as cardTypeId, so a triple run with
            // singles is only recognised when that type is 0 or 9.
            GetCardType(cards, out curCardValue, out curfeijiCount, mycardtype);

            int outedCardValue = 0;
            int outedfeijiCount = 0;
            GetCardType(upcards, out outedCardValue, out outedfeijiCount, outedCardtype);
            // Any bomb-class play (code 13 or above, which includes the two jokers alone at 14)
            // beats every non-bomb play.
            if (outedCardtype < CARDKEYk && mycardtype >= CARDKEYk) return true;

            if (outedCardtype >= CARDKEYk && mycardtype >= CARDKEYk)//上家出了炸弹,看炸弹的类型
            {
                int keyvalue = 0;
                // Each GetBombType call also returns the key rank of its bomb, used when ladder
                // codes tie.
                int mybombtype = GetBombType(cards, out keyvalue);
                int outBombKeyValue = 0;
                int outedbombtype = GetBombType(upcards, out outBombKeyValue);
                // When upcards is empty the threshold is 0, so any recognised bomb code wins.
                int topbomberId = upcards.Count == 0 ? 0 : MonoSingleton<GDYManager>.Instance.topBombTypeId;
                // A higher bomb code than topBombTypeId wins outright; an equal code wins only
                // with a higher key rank. Example: with top type 1 (four of a kind), five of a
                // kind (code 3) wins, and four 9s beat four 8s because 9 > 8.
                if (mybombtype > topbomberId) return true;
                else if (mybombtype == topbomberId && keyvalue > outBombKeyValue) return true;
                return false;
            }

            // Same-type plays win only with a strictly higher key rank; an equal key is refused.
            if (outedCardtype == 1 && mycardtype == 1 && curCardValue > outedCardValue)
            {

                return true;
            }
            else if (outedCardtype == 2 && mycardtype == 2 && curCardValue > outedCardValue)
            {

                return true;
            }
            else if (outedCardtype == 3 && mycardtype == 3 && curCardValue > outedCardValue)
            {
                return true;
            }
            else if (outedCardtype == 4 && mycardtype == 4 && curCardValue > outedCardValue)
            {

                return true;
            }
            else if (outedCardtype == 5 && mycardtype == 5 && curCardValue > outedCardValue)
            {
                return true;
            }
            else if (outedCardtype == 11 && mycardtype == 11 && curCardValue > outedCardValue)
            {
                return true;
            }
            else if (outedCardtype == 12 && mycardtype == 12 && curCardValue > outedCardValue)
            {
                return true;
            }
            else if (outedCardtype == 6 && mycardtype == 6)
            {
                // Straights must also be the same length, so 6-7-8-9-10-J cannot follow 3-4-5-6-7
                // even though its key is higher.
                if (cards.Count != upcards.Count) return false;
                if (curCardValue > outedCardValue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 7)
            {
                // For pair runs the length check comes first and applies whatever type the own
                // play has.
                if (cards.Count != upcards.Count) return false;
                if (mycardtype == 7 && curCardValue > outedCardValue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 8 && outedCardtype == mycardtype && curCardValue > outedCardValue)
            {

                // Triple runs, with or without kickers, must match in total size as well as in
                // type, with a higher key.
                if (cards.Count != upcards.Count) return false;
                return true;
            }
            else if (outedCardtype == 10 && outedCardtype == mycardtype && curCardValue > outedCardValue)
            {
                if (cards.Count != upcards.Count) return false;
                return true;
            }
            else if (outedCardtype == 9 && outedCardtype == mycardtype && curCardValue > outedCardValue)
            {
                if (cards.Count != upcards.Count) return false;
                return true;
            }


            // Mismatched types, or types with no branch here, are refused.
            return false;
        }

        /// <summary>
        /// 取炸弹类型
        /// </summary>
        /// <param name="allcards">牌列表</param>
        /// <param name="keyvalue">炸弹的关键值</param>
        /// <returns>炸弹类型</returns>
        public static int GetBombType(List<int> allcards, out int keyvalue)
        {
            // Buckets the cards as elsewhere and hands the counts, keys and raw list to the
            // private ladder below.
            keyvalue = 0;
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();//按键值存放牌的列表

            Dictionary<int, int> cardsStat = new Dictionary<int, int>();//牌统计字典

            List<int> cardkeys = new List<int>();//存放牌的key

            int valuekey = 0;
            int tmpservernum = 0;

            for (int i = 0; i < allcards.Count; i++)
            {
                tmpservernum = allcards[i];

                if (tmpservernum > 51)
                {
                    valuekey = tmpservernum;
                }
                else
                {
                    valuekey = tmpservernum % CARDKEYk + 1;
                }
                //3至A为3至14，2为15
                if (valuekey < 3) valuekey += CARDKEYk;

                if (!cardsDict.ContainsKey(valuekey))
                {
                    cardsDict.Add(valuekey, new List<int>());
                    cardsStat.Add(valuekey, 0);
                    cardkeys.Add(valuekey);
                }
                cardsDict[valuekey].Add(tmpservernum);
                cardsStat[valuekey]++;
            }
            cardkeys.Sort();//排序 小到大

            return GetBombType(cardsStat, cardkeys, allcards, out keyvalue);
        }

        /// <summary>
        /// Maps a bomb-like play to a ladder code where larger is stronger, as CanSend compares
        /// them: four of a kind 1, the two jokers 2, five of a kind 3, two consecutive fours 4, six
        /// of a kind 5, seven 6, jokers plus one card 7, two consecutive fives 8, three consecutive
        /// fours 9, eight of a kind 10, jokers plus two cards 11, and longer chains up to 24 for
        /// five consecutive fives. Anything else gives 0.
        /// </summary>
        private static int GetBombType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue)
        {
            keyvalue = 0;
            if (cardsStat == null || cardsStat.Count == 0) return 0;
            // IsLianZha sets keyvalue to the lowest rank of an equal-count consecutive chain; the
            // single-key branch below overwrites it with its own key.
            bool isLianZha = IsLianZha(cardsStat, cardkeys, out keyvalue);
            // One distinct key: the code depends only on how many copies it has, e.g. 5 copies
            // give 3 and 8 give 10.
            if (cardsStat.Count == 1)
            {

                foreach (KeyValuePair<int, int> kvp in cardsStat)
                {
                    // A two-card set counts only when the key is a joker number; any other pair
                    // falls through to 0.
                    if (kvp.Value == 2)
                    {
                        keyvalue = kvp.Key;
                        if (kvp.Key == CARDKEYXW) return 2;//小王
                        if (kvp.Key == CARDKEYDW) return 2;//大王

                    }
                    if (kvp.Value == 4)
                    {
                        keyvalue = kvp.Key;
                        return 1;
                    }
                    if (cardsStat[kvp.Key] == 5)
                    {
                        keyvalue = kvp.Key;
                        return 3;
                    }
                    if (cardsStat[kvp.Key] == 6)
                    {
                        keyvalue = kvp.Key;
                        return 5;
                    }
                    if (cardsStat[kvp.Key] == 7)
                    {
                        keyvalue = kvp.Key;
                        return 6;
                    }
                    if (cardsStat[kvp.Key] == 8)
                    {
                        keyvalue = kvp.Key;
                        return CARDKEY10;
                    }
                }
            }
            else if (cardkeys.Count == 2)
            {
                // Two distinct keys: 2, 3 or 4 cards containing both joker numbers, or a chain of
                // two consecutive ranks whose total size fixes the per-rank count, e.g. 10 cards
                // means two fives (code 8).
                if (cards.Count == 2 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return 2;//大小鬼
                }
                if (cards.Count == 3 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return 7;//大小鬼+1张牌
                }
                if (cards.Count == 4 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return CARDKEYJ;//大小鬼+2张牌
                }
                // isLianZha guarantees equal counts of four or more on consecutive ranks, so the
                // total alone gives the per-rank count: 8 is 2x4, 10 is 2x5, 12 is 2x6, 14 is 2x7,
                // 16 is 2x8.
                if (cards.Count == 8 & isLianZha)
                {
                    return 4;//8张炸弹
                }
                if (cards.Count == CARDKEY10 & isLianZha)
                {
                    return 8;//10张炸弹
                }
                if (cards.Count == CARDKEYQ & isLianZha)
                {
                    return CARDKEYQ;//12张炸弹
                }
                if (cards.Count == CARDKEYA & isLianZha)
                {
                    return CARDKEYk;//14张炸弹
                }
                if (cards.Count == 16 & isLianZha)
                {
                    return 16;//16张炸弹
                }
            }
            else if (cardkeys.Count == 3)
            {
                // Three consecutive ranks: totals of 12, 15, 18, 21 and 24 mean 4, 5, 6, 7 and 8
                // cards per rank.
                if (cards.Count == CARDKEYQ & isLianZha)
                {
                    return 9;//12张炸弹
                }
                if (cards.Count == CARDKEYE & isLianZha)
                {
                    return CARDKEYA;//15张炸弹
                }
                if (cards.Count == 18 & isLianZha)
                {
                    return 17;//18张炸弹
                }
                if (cards.Count == 21 & isLianZha)
                {
                    return 20;//21张炸弹
                }
                if (cards.Count == 24 & isLianZha)
                {
                    return 23;//24张炸弹
                }
            }
            else if (cardkeys.Count == 4)
            {
                // Four consecutive ranks: totals of 16, 20 and 24 mean 4, 5 and 6 cards per rank.
                if (cards.Count == 16 & isLianZha)
                {
                    return CARDKEYE;//16张炸弹
                }
                if (cards.Count == 20 & isLianZha)
                {
                    return 19;//20张炸弹
                }
                if (cards.Count == 24 & isLianZha)
                {
                    return 22;//24张炸弹
                }
            }
            else if (cardkeys.Count == 5)
            {
                // Five consecutive ranks at 20 and 25 cards hold four and five per rank; six ranks
                // at 24 cards hold four each.
                if (cards.Count == 20 & isLianZha)
                {
                    return 18;//20张炸弹
                }
                if (cards.Count == 25 & isLianZha)
                {
                    return 24;//25张炸弹
                }
            }
            else if (cardkeys.Count == 6)
            {
                if (cards.Count == 24 & isLianZha)
                {
                    return 21;//24张炸弹
                }
            }
            return 0;
        }
        /// <summary>
        /// 取牌型
        /// </summary>
        /// <param name="allcards">牌列表</param>
        /// <param name="keyvalue">牌的关键值</param>
        /// <param name="cardTypeId">玩家当前手牌牌型</param>
        /// <returns>牌型</returns>
        public static int GetCardType(List<int> allcards, out int keyvalue, out int feijicount, int cardTypeId = 0)
        {
            // Buckets the cards and forwards the counts, the sorted keys and the raw list, which
            // the joker checks need, to the private overload.
            feijicount = 0;
            keyvalue = 0;
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();//按键值存放牌的列表

            Dictionary<int, int> cardsStat = new Dictionary<int, int>();//牌统计字典
            List<int> cardkeys = new List<int>();//存放牌的key
            int valuekey = 0;
            int tmpservernum = 0;
            for (int i = 0; i < allcards.Count; i++)
            {
                tmpservernum = allcards[i];

                if (tmpservernum > 51)
                {
                    valuekey = tmpservernum;
                }
                else
                {
                    valuekey = tmpservernum % CARDKEYk + 1;
                }

                //3至A为3至14，2为15
                if (valuekey < 3) valuekey += CARDKEYk;

                if (!cardsDict.ContainsKey(valuekey))
                {
                    cardsDict.Add(valuekey, new List<int>());
                    cardsStat.Add(valuekey, 0);
                    cardkeys.Add(valuekey);
                }
                cardsDict[valuekey].Add(tmpservernum);
                cardsStat[valuekey]++;
            }

            cardkeys.Sort();//排序 小到大
            return GetCardType(cardsStat, cardkeys, allcards, out keyvalue, out feijicount, cardTypeId);

        }

        /// <summary>
        /// 顺子查找
        /// </summary>
        /// <param name="cardkeys">所有牌的key表</param>
        /// <param name="cardvalue">此key值的牌</param>
        /// <param name="count">顺子的长度</param>
        /// <returns>返回能满足顺子的列表</returns>
        private static List<int> FindShunzi(List<int> cardkeys, int cardvalue, int count)
        {
            // Returns every start rank above cardvalue from which count consecutive keys exist in
            // cardkeys and end at or below A. Example: keys 3,4,5,6,7,9 with count 5 give [3]; the
            // window starting at 4 ends on 9, not 8.
            List<int> retkey = new List<int>();
            // If the run to beat already ends at A or later, no higher run of that length fits and
            // the list is empty; with cardvalue 0 this also stops a length of 15.
            if (cardvalue + count - 1 >= CARDKEYA) return retkey;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue && i + count - 1 < cardkeys.Count && cardkeys[i + count - 1] == cardkeys[i] + count - 1 && (cardkeys[i] + count - 1) <= CARDKEYA)
                {
                    retkey.Add(cardkeys[i]);
                }
            }
            return retkey;
        }

        /// <summary>
        /// True only when exactly four entries of cardkeys equal one of the two joker numbers; the
        /// BySort helpers then keep joker keys out of tmp and add joker tips after the bombs.
        /// </summary>
        private static bool HasTianZun(List<int> cardkeys)
        {
            int c = 0;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] == CARDKEYXW || cardkeys[i] == CARDKEYDW)
                {
                    c++;
                }
            }
            return c == 4;
        }

        /// <summary>
        /// Orders single-card tips above cardvalue so that cards breaking the fewest combinations
        /// come first: straight ranks holding a pair and lone cards outside straights, sorted
        /// together, then cards from pairs, pair runs, triples and triple runs, then whole bombs,
        /// joker tips, and finally lone cards inside straights from the highest down.
        /// </summary>
        private static List<List<int>> FindDanBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            List<List<int>> rlist = new List<List<int>>();
            bool hasTianzun = HasTianZun(cardkeys);
            List<int> tmp = new List<int>();
            List<int> chaisi = new List<int>();
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // 查找顺子
                bool flagi = false;
                // While five consecutive distinct ranks start here below J (so the straight tops
                // out at A at most), each start rank is added to chaisi; overlapping windows
                // extend the straight one rank at a time.
                while (i + 4 < cardkeys.Count && cardkeys[i] < GDYCardHelper.CARDKEYJ && cardkeys[i + 4] - cardkeys[i] == 4)
                {
                    flagi = true;
                    chaisi.Add(cardkeys[i]);
                    i++;
                }
                // After the last window, its remaining four ranks join chaisi and i jumps to the
                // straight's last rank, which is then added to tmp below. Example: keys
                // 3,4,5,6,7,9 give chaisi 3,4,5,6,7 and tmp 7,9.
                if (flagi)
                {
                    chaisi.Add(cardkeys[i]);
                    chaisi.Add(cardkeys[i + 1]);
                    chaisi.Add(cardkeys[i + 2]);
                    chaisi.Add(cardkeys[i + 3]);
                    i = i + 3;
                    flagi = false;
                }
                // With HasTianZun true, joker keys are kept out of tmp and so out of the single
                // tips built from it.
                if (!hasTianzun || cardkeys[i] < CARDKEYXW)
                {
                    tmp.Add(cardkeys[i]);
                }
            }


            // Each start of three consecutive pairs adds itself, plus start+1 and start+2 when not
            // already listed, so the list covers the ranks inside pair runs.
            List<int> lianduis = FindLianDui(cardsStat, cardkeys, 0, 3);//找3连对
            List<int> lianduisContain = new List<int>();
            for (int j = 0; j < lianduis.Count; j++)
            {
                lianduisContain.Add(lianduis[j]);
                if (lianduisContain.IndexOf(lianduis[j] + 1) == -1)
                {
                    lianduisContain.Add(lianduis[j] + 1);
                }
                if (lianduisContain.IndexOf(lianduis[j] + 2) == -1)
                {
                    lianduisContain.Add(lianduis[j] + 2);
                }
            }

            List<int> duis = FindDui(cardsStat, 0);

            // Starts of two consecutive triples are expanded the same way into both ranks they
            // cover.
            List<int> feijis = FindFeiji(cardsStat, cardkeys, 0, 2);//找2连飞机
            List<int> feijisContain = new List<int>();
            for (int j = 0; j < feijis.Count; j++)
            {
                feijisContain.Add(feijis[j]);
                if (feijisContain.IndexOf(feijis[j] + 1) == -1)
                {
                    feijisContain.Add(feijis[j] + 1);
                }
            }

            // FindZhadan with value 0 and the default size 4 returns every rank with four or more
            // cards.
            List<int> sankeys = FindSandai(cardsStat, 0);
            List<int> zhadans = FindZhadan(cardsStat, 0);
            List<int> needAdds = new List<int>();
            // First candidates: straight ranks with exactly two cards, then ranks from tmp with
            // exactly one card; the Sort below orders only these two groups, together, by rank.
            for (int j = 0; j < chaisi.Count; j++)
            {
                if (chaisi[j] > cardvalue && cardsStat[chaisi[j]] == 2)
                {
                    needAdds.Add(chaisi[j]);
                }
            }
            for (int j = 0; j < tmp.Count; j++)
            {
                if (tmp[j] > cardvalue && cardsStat[tmp[j]] == 1)
                {
                    needAdds.Add(tmp[j]);
                }
            }
            needAdds.Sort();
            // Next, one card from each pair rank outside pair runs, triples and bombs, then from
            // pair-run ranks, then from triples outside triple runs, then from triple-run ranks,
            // always skipping bomb ranks and ranks not above cardvalue.
            for (int j = 0; j < duis.Count; j++)
            {
                if (duis[j] > cardvalue && lianduisContain.IndexOf(duis[j]) == -1
                    && sankeys.IndexOf(duis[j]) == -1 && zhadans.IndexOf(duis[j]) == -1)
                {
                    needAdds.Add(duis[j]);
                }
            }
            for (int j = 0; j < lianduisContain.Count; j++)
            {
                if (lianduisContain[j] > cardvalue
                    && sankeys.IndexOf(lianduisContain[j]) == -1 && zhadans.IndexOf(lianduisContain[j]) == -1)
                {
                    needAdds.Add(lianduisContain[j]);
                }
            }
            for (int j = 0; j < sankeys.Count; j++)
            {
                if (sankeys[j] > cardvalue && feijisContain.IndexOf(sankeys[j]) == -1 && zhadans.IndexOf(sankeys[j]) == -1)
                {
                    needAdds.Add(sankeys[j]);
                }
            }
            for (int j = 0; j < feijisContain.Count; j++)
            {
                if (feijisContain[j] > cardvalue && zhadans.IndexOf(feijisContain[j]) == -1)
                {
                    needAdds.Add(feijisContain[j]);
                }
            }
            // Each chosen rank contributes its first card as a one-card tip.
            for (int j = 0; j < needAdds.Count; j++)
            {
                List<int> data = new List<int>();
                data.Add(cardsDict[needAdds[j]][0]);
                rlist.Add(data);
            }
            // Bomb ranks are offered whole, whatever cardvalue is.
            if (zhadans?.Count > 0)
            {
                for (int j = 0; j < zhadans.Count; j++)
                {
                    rlist.Add(cardsDict[zhadans[j]]);
                }
            }
            // With HasTianZun true, each joker alone and the two together are offered after the
            // bombs.
            if (hasTianzun)
            {
                List<int> data = new List<int>();
                data.Add(CARDKEYXW);
                rlist.Add(data);
                data = new List<int>();
                data.Add(CARDKEYDW);
                rlist.Add(data);
                data = new List<int>();
                data.Add(GDYCardHelper.CARDKEYXW);
                data.Add(GDYCardHelper.CARDKEYDW);
                rlist.Add(data);
            }
            // Lone cards inside straights come last and from the highest rank down, since playing
            // them breaks a straight.
            for (int j = chaisi.Count - 1; j >= 0; j--)
            {
                if (chaisi[j] > cardvalue && cardsStat[chaisi[j]] == 1)
                {
                    List<int> data = new List<int>();
                    data.Add(cardsDict[chaisi[j]][0]);
                    rlist.Add(data);
                }
            }

            return rlist;
        }

        /// <summary>
        /// Orders two-card tips above cardvalue like FindDanBySort: exact pairs outside pair runs
        /// and straights, pair-run ranks with exactly two cards outside straights, two cards from
        /// triples outside triple runs and bombs, then from triple-run ranks, then whole bombs, the
        /// joker pair, and last the pairs inside straights not already listed.
        /// </summary>
        private static List<List<int>> FindDuiziBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            List<List<int>> rlist = new List<List<int>>();
            bool hasTianzun = HasTianZun(cardkeys);
            List<int> tmp = new List<int>();
            List<int> chaisi = new List<int>();
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // 查找顺子
                bool flagi = false;
                // Same straight scan as in FindDanBySort; chaisi is what keeps pairs inside
                // straights back until the end.
                while (i + 4 < cardkeys.Count && cardkeys[i] < GDYCardHelper.CARDKEYJ && cardkeys[i + 4] - cardkeys[i] == 4)
                {
                    flagi = true;
                    chaisi.Add(cardkeys[i]);
                    i++;
                }
                if (flagi)
                {
                    chaisi.Add(cardkeys[i]);
                    chaisi.Add(cardkeys[i + 1]);
                    chaisi.Add(cardkeys[i + 2]);
                    chaisi.Add(cardkeys[i + 3]);
                    i = i + 3;
                    flagi = false;
                }
                if (!hasTianzun || cardkeys[i] < CARDKEYXW)
                {
                    tmp.Add(cardkeys[i]);
                }
            }

            List<int> lianduis = FindLianDui(cardsStat, cardkeys, 0, 3);//找3连对
            List<int> lianduisContain = new List<int>();
            for (int j = 0; j < lianduis.Count; j++)
            {
                lianduisContain.Add(lianduis[j]);
                if (lianduisContain.IndexOf(lianduis[j] + 1) == -1)
                {
                    lianduisContain.Add(lianduis[j] + 1);
                }
                if (lianduisContain.IndexOf(lianduis[j] + 2) == -1)
                {
                    lianduisContain.Add(lianduis[j] + 2);
                }
            }

            List<int> duis = FindDui(cardsStat, 0);

            List<int> feijis = FindFeiji(cardsStat, cardkeys, 0, 2);//找2连飞机
            List<int> feijisContain = new List<int>();
            for (int j = 0; j < feijis.Count; j++)
            {
                feijisContain.Add(feijis[j]);
                if (feijisContain.IndexOf(feijis[j] + 1) == -1)
                {
                    feijisContain.Add(feijis[j] + 1);
                }
            }

            List<int> sankeys = FindSandai(cardsStat, 0);
            List<int> zhadans = FindZhadan(cardsStat, 0);
            List<int> needAdds = new List<int>();
            // A rank must hold exactly two cards to be offered from the pair and pair-run lists,
            // so larger groups are reached only through sankeys below.
            for (int j = 0; j < duis.Count; j++)
            {
                if (duis[j] > cardvalue && cardsStat[duis[j]] == 2 && lianduisContain.IndexOf(duis[j]) == -1 && chaisi.IndexOf(duis[j]) == -1)
                {
                    needAdds.Add(duis[j]);
                }
            }
            for (int j = 0; j < lianduisContain.Count; j++)
            {
                if (lianduisContain[j] > cardvalue && cardsStat[lianduisContain[j]] == 2 && chaisi.IndexOf(lianduisContain[j]) == -1)
                {
                    needAdds.Add(lianduisContain[j]);
                }
            }
            for (int j = 0; j < sankeys.Count; j++)
            {
                if (sankeys[j] > cardvalue && feijisContain.IndexOf(sankeys[j]) == -1 && zhadans.IndexOf(sankeys[j]) == -1)
                {
                    needAdds.Add(sankeys[j]);
                }
            }
            for (int j = 0; j < feijisContain.Count; j++)
            {
                if (feijisContain[j] > cardvalue && zhadans.IndexOf(feijisContain[j]) == -1)
                {
                    needAdds.Add(feijisContain[j]);
                }
            }
            // Each chosen rank gives its first two cards.
            for (int j = 0; j < needAdds.Count; j++)
            {
                List<int> data = new List<int>();
                data.Add(cardsDict[needAdds[j]][0]);
                data.Add(cardsDict[needAdds[j]][1]);
                rlist.Add(data);
            }
            if (zhadans?.Count > 0)
            {
                for (int j = 0; j < zhadans.Count; j++)
                {
                    rlist.Add(cardsDict[zhadans[j]]);
                }
            }
            // The joker pair follows the bombs only when HasTianZun is true.
            if (hasTianzun)
            {
                List<int> data = new List<int>();
                data.Add(CARDKEYXW);
                data.Add(CARDKEYDW);
                rlist.Add(data);
            }
            // Pairs inside straights come last, in ascending rank, skipping ranks already offered.
            for (int j = 0; j < chaisi.Count; j++)
            {
                if (chaisi[j] > cardvalue && cardsStat[chaisi[j]] == 2 && needAdds.IndexOf(chaisi[j]) == -1)
                {
                    List<int> data = new List<int>();
                    data.Add(cardsDict[chaisi[j]][0]);
                    data.Add(cardsDict[chaisi[j]][1]);
                    rlist.Add(data);
                }
            }
            return rlist;
        }


        /// <summary>
        /// Orders three-card tips above cardvalue: triples outside two-triple runs, bombs and
        /// marked straights, then triple-run ranks outside bombs and marked straights, then three
        /// cards from each bomb rank, then whole bombs, the joker pair, and finally the triples
        /// held back earlier.
        /// </summary>
        private static List<List<int>> FindSanzhangBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            List<List<int>> rlist = new List<List<int>>();
            bool hasTianzun = HasTianZun(cardkeys);
            List<int> tmp = new List<int>();
            List<int> chaisi = new List<int>();
            List<int> chaisiRemainIncludedList = new List<int>();
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // 查找顺子
                bool flagi = false;
                bool needIncludeList = false;
                // Each five-rank window also counts its ranks holding more than one card; fewer
                // than three such ranks marks the straight, and its start rank goes into
                // chaisiRemainIncludedList.
                while (i + 4 < cardkeys.Count && cardkeys[i] < GDYCardHelper.CARDKEYJ && cardkeys[i + 4] - cardkeys[i] == 4)
                {
                    flagi = true;
                    needIncludeList = false;
                    chaisi.Add(cardkeys[i]);
                    int countj = 0;
                    for (int j = i; j < i + 5; j++)
                    {
                        if (cardsStat[cardkeys[j]] != 1)
                        {
                            countj++;
                        }
                    }
                    if (countj < 3)
                    {
                        needIncludeList = true;
                        chaisiRemainIncludedList.Add(cardkeys[i]);
                    }
                    i++;
                }
                if (flagi)
                {
                    // If the last window was marked, its four remaining ranks are recorded too, so
                    // triples inside that straight are held back from the first group. Example:
                    // ranks 5 to 9 with counts 1,1,3,1,1 have one multi-card rank, so the triple 7
                    // is offered only at the end.
                    if (needIncludeList)
                    {
                        chaisiRemainIncludedList.Add(cardkeys[i]);
                        chaisiRemainIncludedList.Add(cardkeys[i + 1]);
                        chaisiRemainIncludedList.Add(cardkeys[i + 2]);
                        chaisiRemainIncludedList.Add(cardkeys[i + 3]);
                    }
                    chaisi.Add(cardkeys[i]);
                    chaisi.Add(cardkeys[i + 1]);
                    chaisi.Add(cardkeys[i + 2]);
                    chaisi.Add(cardkeys[i + 3]);
                    i = i + 3;
                    flagi = false;
                }
                if (!hasTianzun || cardkeys[i] < CARDKEYXW)
                {
                    tmp.Add(cardkeys[i]);
                }
            }

            // Starts of two consecutive triples are expanded into both ranks they cover, so those
            // triples are offered after standalone triples.
            List<int> feijis = FindFeiji(cardsStat, cardkeys, 0, 2);//找2连飞机
            List<int> feijisContain = new List<int>();
            for (int j = 0; j < feijis.Count; j++)
            {
                feijisContain.Add(feijis[j]);
                if (feijisContain.IndexOf(feijis[j] + 1) == -1)
                {
                    feijisContain.Add(feijis[j] + 1);
                }
            }

            List<int> sankeys = FindSandai(cardsStat, 0);
            List<int> zhadans = FindZhadan(cardsStat, 0);
            List<int> needAdds = new List<int>();//需要添加的牌
            for (int j = 0; j < sankeys.Count; j++)
            {
                if (sankeys[j] > cardvalue)
                {
                    if (feijisContain.IndexOf(sankeys[j]) == -1 && zhadans.IndexOf(sankeys[j]) == -1 && chaisiRemainIncludedList.IndexOf(sankeys[j]) == -1)
                    {//判断是否和飞机重复
                        needAdds.Add(sankeys[j]);
                    }
                }
            }
            for (int j = 0; j < feijisContain.Count; j++)
            {
                if (feijisContain[j] > cardvalue && zhadans.IndexOf(feijisContain[j]) == -1 && chaisiRemainIncludedList.IndexOf(feijisContain[j]) == -1)
                {
                    needAdds.Add(feijisContain[j]);
                }
            }
            // Bomb ranks above cardvalue also give a three-card tip taken from the bomb, before
            // the whole bombs are listed.
            for (int j = 0; j < zhadans.Count; j++)
            {
                if (zhadans[j] > cardvalue)
                {
                    needAdds.Add(zhadans[j]);
                }
            }
            for (int j = 0; j < needAdds.Count; j++)
            {
                List<int> data = new List<int>();
                data.Add(cardsDict[needAdds[j]][0]);
                data.Add(cardsDict[needAdds[j]][1]);
                data.Add(cardsDict[needAdds[j]][2]);
                rlist.Add(data);
            }
            if (zhadans?.Count > 0)
            {
                for (int j = 0; j < zhadans.Count; j++)
                {
                    rlist.Add(cardsDict[zhadans[j]]);
                }
            }
            if (hasTianzun)
            {
                List<int> data = new List<int>();
                data.Add(CARDKEYXW);
                data.Add(CARDKEYDW);
                rlist.Add(data);
            }
            // Triples held back earlier come last, skipping any rank already offered.
            for (int j = 0; j < sankeys.Count; j++)
            {
                if (needAdds.IndexOf(sankeys[j]) == -1 && sankeys[j] > cardvalue)
                {
                    List<int> data = new List<int>();
                    data.Add(cardsDict[sankeys[j]][0]);
                    data.Add(cardsDict[sankeys[j]][1]);
                    data.Add(cardsDict[sankeys[j]][2]);
                    rlist.Add(data);
                }
            }
            return rlist;
        }

        /// <summary>
        /// 对子查找
        /// </summary>
        /// <param name="cardsStat">牌统计字典</param>
        /// <param name="cardvalue">牌大小</param>
        /// <returns>返回查找到的对子值列表</returns>
        private static List<int> FindDui(Dictionary<int, int> cardsStat, int cardvalue)
        {

            // Collects ranks with two or more cards above cardvalue, so triples and bombs count as
            // pairs here; dictionary order is unspecified, hence the final sort ascending.
            List<int> retkey = new List<int>();
            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value >= 2 && kvp.Key > cardvalue)
                {
                    retkey.Add(kvp.Key);
                }
            }
            retkey.Sort();

            return retkey;
        }

        /// <summary>
        /// Returns each start rank above cardvalue of count consecutive keys that all hold at least
        /// two cards and do not end on 15. Example: counts 5:2, 6:3, 7:2, 8:1 with count 3 give
        /// [5]; the window from 6 fails on 8.
        /// </summary>
        private static List<int> FindLianDui(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count)
        {
            List<int> retkey = new List<int>();
            if (count == 0) return retkey;
            // A cardvalue + count - 1 of 14 or more means the run to beat already ends at A, so no
            // start is possible.
            if (cardvalue + count - 1 >= CARDKEYA) return retkey;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue && i + count - 1 < cardkeys.Count && cardkeys[i + count - 1] == cardkeys[i] + count - 1 && (cardkeys[i] + count - 1) != CARDKEYE)
                {
                    bool isRun = true;
                    for (int j = i; j < i + count; j++)
                    {
                        if (cardsStat[cardkeys[j]] < 2)
                        {
                            isRun = false;
                            break;
                        }
                    }
                    if (isRun)
                    {
                        retkey.Add(cardkeys[i]);
                    }
                }
            }
            return retkey;
        }

        /// <summary>
        /// 三带查找
        /// </summary>
        /// <param name="cardsStat">牌统计字典</param>
        /// <param name="cardvalue">牌大小</param>
        /// <returns>返回查找到的三带值列表</returns>
        private static List<int> FindSandai(Dictionary<int, int> cardsStat, int cardvalue)
        {

            // Collects ranks with three or more cards above cardvalue, sorted ascending, so bombs
            // also count as triples.
            List<int> retkey = new List<int>();
            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value >= 3 && kvp.Key > cardvalue)
                {
                    retkey.Add(kvp.Key);
                }
            }
            retkey.Sort();

            return retkey;
        }
        /// <summary>
        /// 飞机查找
        /// </summary>
        /// <param name="cardsStat">牌统计字典</param>
        /// <param name="cardkeys">所有牌的key表</param>
        /// <param name="cardvalue">起始牌的key值</param>
        /// <param name="count">要查找的飞机个数</param>
        /// <param name="withPair">是否带对子</param>
        /// <returns>返回查找的满足要求的牌列表</returns>
        private static List<int> FindFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count, bool withPair = false)
        {
            // Returns each start rank above cardvalue, other than 15, of count consecutive keys
            // that each hold three or more cards. Example: counts 7:3, 8:4, 9:3 with count 2 give
            // [7, 8].
            List<int> retkey = new List<int>();
            if (count == 0) return retkey;
            if (cardvalue + count - 1 >= CARDKEYA) return retkey;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] != CARDKEYE && cardkeys[i] > cardvalue && i + count - 1 < cardkeys.Count && cardkeys[i + count - 1] == cardkeys[i] + count - 1)
                {
                    bool isRun = true;
                    for (int j = i; j < i + count; j++)
                    {
                        if (cardsStat[cardkeys[j]] < 3)
                        {
                            isRun = false;
                            break;
                        }
                    }
                    if (isRun)
                    {
                        retkey.Add(cardkeys[i]);
                    }
                }
            }
            return retkey;
        }

        /// <summary>
        /// 查找炸弹列表
        /// </summary>
        /// <param name="cardsStat">牌统计字典</param>
        /// <param name="cardvalue">牌键值</param>
        /// <returns></returns>
        private static List<int> FindZhadan(Dictionary<int, int> cardsStat, int cardvalue, int upcardsCount = 4)
        {
            // Returns ranks with four or more cards that beat a bomb of upcardsCount cards keyed
            // cardvalue: more cards always wins and an equal count needs a higher key; the result
            // is sorted ascending.
            List<int> retkey = new List<int>();

            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value >= 4)
                {
                    if (kvp.Value > upcardsCount || (kvp.Value == upcardsCount && kvp.Key > cardvalue))
                    {
                        retkey.Add(kvp.Key);
                    }
                }
            }
            retkey.Sort();

            return retkey;
        }



        /// <summary>
        /// 牌型分析

        /// </summary>
        /// <param name="cardsStat">牌统计稿</param>
        /// <param name="cardkeys">牌的key列表</param>
        /// <param name="keyvalue">牌的键值</param>
        /// <param name="cardTypeId">当前手牌类型</param>
        /// <returns>返回牌型</returns>
        private static int GetCardType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue, out int feijicount, int cardTypeId = 0)
        {
            // Type codes returned: 1 single, 2 pair, 3 triple, 4 triple with one, 5 triple with
            // pair, 6 straight, 7 pair run, 8 triple run, 9 triple run with singles, 10 triple run
            // with pairs, 11 four with two, 12 four with two pairs, 13 any bomb, 14 the two jokers
            // alone, 0 unrecognised. keyvalue is the rank CanSend compares between plays of the
            // same type.
            keyvalue = 0;
            feijicount = 0;
            if (cardsStat == null || cardsStat.Count == 0) return 0;
            // Computed once up front; IsLianZha's keyvalue stays as the result for the chain-bomb
            // branches, while other branches overwrite it.
            bool isLianZha = IsLianZha(cardsStat, cardkeys, out keyvalue);

            // A single distinct key: one copy is a single, two a pair (or code 13 if the key is a
            // joker number), three a triple, four or more a bomb keyed by that rank.
            if (cardsStat.Count == 1)
            {
                foreach (KeyValuePair<int, int> kvp in cardsStat)
                {
                    if (kvp.Value == 1)
                    {
                        keyvalue = kvp.Key;
                        return 1;//单张
                    }
                    if (kvp.Value == 2)
                    {
                        keyvalue = kvp.Key;
                        if ((kvp.Key == CARDKEYXW) || (kvp.Key == CARDKEYDW)) return CARDKEYk;//小王
                        return 2;//对子
                    }
                    if (kvp.Value == 3 && cards.Count == 3)
                    {
                        keyvalue = kvp.Key;
                        return 3;//三张
                    }
                    if (kvp.Value >= 4)
                    {
                        keyvalue = kvp.Key;
                        return CARDKEYk;//炸弹
                    }
                }
            }
            else if (cardkeys.Count == 2)
            {
                // Two distinct keys: four cards with a rank of three or more are a triple with
                // one, and five cards split 3 + 2 are a triple with pair.
                if (cards.Count == 4 && IsSandaiDan(cardsStat, cardkeys, out keyvalue))
                {
                    //三带1张
                    return 4;
                }

                if (cards.Count == 5 && IsSandaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    //三带两张
                    return 5;
                }

                // Both joker numbers alone are code 14; with any further cards on two keys they
                // count as a bomb (13).
                if (cards.Count == 2 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                    return CARDKEYA; //2张大小鬼
                if (cards.Count >= 3 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1) return CARDKEYk;//大小鬼+n张牌
                // Eight or more cards on two keys form a bomb only as a chain, e.g.
                // 5,5,5,5,6,6,6,6 is code 13 with key 5 from IsLianZha.
                if (cards.Count / 2 >= 4 & isLianZha) return CARDKEYk;//2张炸弹
            }
            else
            {
                // Three to six distinct keys: a chain of consecutive ranks with four or more cards
                // each is a bomb; e.g. three ranks of four (12 cards) pass 12 / 3 >= 4.
                if (cardkeys.Count == 3 && cards.Count / 3 >= 4 & isLianZha)
                    return CARDKEYk; //3张炸弹
                if (cardkeys.Count == 4 && cards.Count / 4 >= 4 & isLianZha)
                    return CARDKEYk; //4张炸弹
                if (cardkeys.Count == 5 && cards.Count / 5 >= 4 & isLianZha) return CARDKEYk; //5张炸弹
                if (cardkeys.Count == 6 && cards.Count / 6 >= 4 & isLianZha) return CARDKEYk; //6张炸弹


            }
            // The remaining shapes are tried in this order and the first match wins: straight,
            // pair run, four with two singles, four with two pairs, triple run, triple run with
            // singles, triple run with pairs.
            if (cardkeys.Count >= 2)
            {
                if (cardkeys.Count >= 5 && IsShunzi(cardsStat, cardkeys, out keyvalue))
                {
                    return 6;//顺子
                }
                if (cardkeys.Count >= 3 && IsLiandui(cardsStat, cardkeys, out keyvalue))
                {
                    return 7;//连对
                }
                // Four with two singles is tested only on exactly six cards, and four with two
                // pairs only on eight.
                if (cards.Count == 6 && IsSiDaiDan(cardsStat, cardkeys, out keyvalue))
                {
                    return CARDKEYJ;//四带2张
                }
                if (cards.Count == 8 && IsSiDaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    return CARDKEYQ;//四带两对
                }
                // A multiple of three where every key holds three is a plain triple run, e.g.
                // 7,7,7,8,8,8,9,9,9 gives key 7.
                if (cards.Count % 3 == 0 && cardkeys.Count >= 2 && IsFeijhi0(cardsStat, cardkeys, out keyvalue))
                {
                    return 8; //飞机
                }

                if (cards.Count % 4 == 0 && IsFeijhiDan(cardsStat, cardkeys, out keyvalue))
                {
                    // The singles reading is allowed only when the caller passes no type or type
                    // 9; CanSend passes the player's type here.
                    if (cardTypeId == 0 || cardTypeId == 9)
                    {
                        return 9; //飞机带单
                    }
                }
                if (cards.Count % 5 == 0 && cardkeys.Count >= 3 && IsFeijhiDui(cardsStat, cardkeys, out keyvalue))
                {
                    return CARDKEY10;//飞机带对
                }
            }

            return 0;
        }

        /// <summary>
        /// 顺子判断
        /// </summary>
        /// <param name="cardsStat">牌统计稿</param>
        /// <param name="cardkeys">牌的key列表</param>
        /// <param name="keyvalue">牌的键值</param>
        /// <returns>返回是否是顺子</returns>
        private static bool IsShunzi(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // A straight is five or more keys, none above A, that are contiguous (max - min + 1
            // equals the key count) with exactly one card each; keyvalue is the lowest rank.
            // Example: 10, J, Q, K, A passes since 14 - 10 + 1 = 5.
            keyvalue = 0;
            if (cardkeys.Count < 5) return false;

            // A maximum above A means a 2 or a joker is present, which no straight may contain.
            int keymax = cardkeys.Max();
            if (keymax > CARDKEYA) return false;
            if (keymax - cardkeys.Min() + 1 == cardkeys.Count)
            {
                for (int i = 0; i < cardkeys.Count; i++)
                {
                    if (cardsStat[cardkeys[i]] != 1) return false;
                }
                if (keyvalue == 0)
                {

                    keyvalue = cardkeys.Min();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 飞机且带单判断
        /// </summary>
        /// <param name="cardsStat">牌统计稿</param>
        /// <param name="cardkeys">牌的key列表</param>
        /// <param name="keyvalue">牌的键值</param>
        /// <returns>返回是否是飞机且带单</returns>
        private static bool IsFeijhiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Reads the play as triple runs with one single each: the total card count divided by
            // 4 is the run length, FindFeiji lists the start ranks, and those starts must
            // themselves be contiguous. Example: 5,5,5,6,6,6,9,J is 8 cards, length 2, start [5],
            // so keyvalue is 5.
            keyvalue = 0;
            if (cardkeys.Count < 2) return false;
            int feijicards = 0;
            foreach (int item in cardsStat.Values)
            {
                feijicards += item;
            }

            // Rejects only totals that are both odd and under eight; on the GetCardType path the %
            // 4 test has already required a multiple of four.
            if (feijicards % 2 != 0 && feijicards < 8) return false;

            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, feijicards / 4); //找出带1的
            if (tmpkys.Count == 0 || tmpkys.Max() > CARDKEYA) return false;
            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] < 3) return false;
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
        /// 飞机且带对判断
        /// </summary>
        /// <param name="cardsStat">牌统计稿</param>
        /// <param name="cardkeys">牌的key列表</param>
        /// <param name="keyvalue">牌的键值</param>
        /// <returns>返回是否是飞机且带对</returns>
        /// 
        private static bool IsFeijhiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {

            // Reads the play as triple runs with one pair each: every key needs two or more cards,
            // a 2 with exactly three cards rules the play out, the run length is total / 5, and
            // CheckDuiZiCount must find a start whose leftovers split into exactly that many
            // pairs.
            keyvalue = 0;
            if (cardkeys.Count < 3) return false;

            foreach (int item in cardkeys)
            {
                if (item == 15 && cardsStat[item] == 3)
                {
                    return false;
                }
            }


            int feijicards = 0;
            foreach (int item in cardsStat.Values)
            {
                // A rank with a single card cannot be part of a triple or a pair, so the play is
                // refused at once.
                if (item < 2) return false;
                feijicards += item;
            }
            // Example: 7,7,7,8,8,8,3,3,9,9 is 10 cards, so length 2; FindFeiji gives start [7],
            // and the leftovers 3:2 and 9:2 make the two pairs.
            int feijicount = feijicards / 5;

            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, feijicount, true); //找出带对的
            if (tmpkys.Count == 0 || tmpkys.Max() > CARDKEYA) return false;
            if (!CheckDuiZiCount(cardsStat, cardkeys, tmpkys, feijicount))
                return false;

            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
            {
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] < 3) return false;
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
        /// 检查飞机带对子的个数是否符合飞机
        /// </summary>
        /// <param name="_cardsStat"></param>
        /// <param name="_cardkeys"></param>
        /// <param name="tmpkys"></param>
        /// <param name="feijiCount"></param>
        /// <returns></returns>
        private static bool CheckDuiZiCount(Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> tmpkys, int feijiCount)
        {

            // For each candidate start, subtracts three from every run rank in the dictionary
            // returned by GameUtils.Clone of the counts, then requires each nonzero leftover to be
            // even and the leftovers to add up to exactly feijiCount pairs; the first passing
            // start returns true. A leftover of four counts as two pairs, so 7,7,7,8,8,8,9,9,9,9
            // passes with start 7.
            bool res = true;
            Dictionary<int, int> tmp_cardsStat = new Dictionary<int, int>();
            //检查带的对子是不是都有3个

            for (int j = 0; j < tmpkys.Count; j++)
            {
                // res is reset for each start, so one failing start does not decide the result for
                // the next.
                res = true;
                int _tmpkys = tmpkys[j];
                tmp_cardsStat.Clear();
                tmp_cardsStat = GameUtils.Clone(_cardsStat);
                for (int k = 0; k < feijiCount; k++)
                {
                    tmp_cardsStat[_tmpkys + k] -= 3;
                }

                int moren2 = 0;
                foreach (var key in tmp_cardsStat.Keys)
                {
                    // An odd leftover, such as a single card, cannot be split into pairs, so this
                    // start fails.
                    if (tmp_cardsStat[key] != 0 && ((tmp_cardsStat[key]) % 2) > 0)
                    {
                        res = false;
                        break;
                    }
                    moren2 += tmp_cardsStat[key] / 2;
                }
                if (moren2 != feijiCount) res = false;
                if (res) return res;
            }
            return res;
        }

        /// <summary>
        /// 飞机判断
        /// </summary>
        /// <param name="cardsStat">牌统计稿</param>
        /// <param name="cardkeys">牌的key列表</param>
        /// <param name="keyvalue">牌的键值</param>
        /// <returns>返回是否是飞机</returns>
        private static bool IsFeijhi0(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // A plain triple run is two or more contiguous keys up to A, none of them 15, each
            // with exactly three cards; keyvalue is the lowest rank, e.g. 7,7,7,8,8,8 gives 7.
            keyvalue = 0;
            if (cardkeys.Count < 2) return false;
            foreach (int item in cardkeys)
            {
                if (item == 15)
                {
                    return false;
                }
            }


            int keymax = cardkeys.Max();
            if (keymax > CARDKEYA) return false;
            if (keymax - cardkeys.Min() + 1 == cardkeys.Count)
            {
                for (int i = 0; i < cardkeys.Count; i++)
                {
                    if (cardsStat[cardkeys[i]] != 3) return false;
                }
                if (keyvalue == 0)
                {

                    keyvalue = cardkeys.Min();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 连对判断
        /// </summary>
        /// <param name="cardsStat">牌统计稿</param>
        /// <param name="cardkeys">牌的key列表</param>
        /// <param name="keyvalue">牌的键值</param>
        /// <returns>返回是否是连对</returns>
        private static bool IsLiandui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // A pair run needs three or more contiguous keys up to A with exactly two cards each;
            // keyvalue is the lowest rank, so 3,3,4,4,5,5 has key 3, and 2s can never take part.
            keyvalue = 0;
            if (cardkeys.Count < 3) return false;
            int keymax = cardkeys.Max();
            if (keymax > CARDKEYA) return false;
            if (keymax - cardkeys.Min() + 1 == cardkeys.Count)
            {
                for (int i = 0; i < cardkeys.Count; i++)
                {
                    if (cardsStat[cardkeys[i]] != 2) return false;
                }
                if (keyvalue == 0)
                {

                    keyvalue = cardkeys.Min();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 连炸判断
        /// </summary>
        /// <param name="cardsStat">牌统计稿</param>
        /// <param name="cardkeys">牌的key列表</param>
        /// <param name="keyvalue">牌的键值</param>
        /// <returns>返回是否是连炸</returns>
        private static bool IsLianZha(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // A chain bomb is two or more contiguous keys up to A whose counts all equal the
            // lowest rank's count, which must be at least four; keyvalue is the lowest rank.
            // 6,6,6,6,7,7,7,7 passes, 6,6,6,6,7,7,7,7,7 does not.
            keyvalue = 0;
            if (cardkeys.Count < 2) return false;
            int keymax = cardkeys.Max();
            if (keymax > CARDKEYA) return false;
            if (keymax - cardkeys.Min() + 1 == cardkeys.Count)
            {

                int iscount = cardsStat[cardkeys.Min()];
                if (iscount < 4) return false;//两张的连炸不合法
                for (int i = 0; i < cardkeys.Count; i++)
                {
                    if (cardsStat[cardkeys[i]] != iscount) return false;
                }

                if (keyvalue == 0)
                {

                    keyvalue = cardkeys.Min();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 三带判断
        /// </summary>
        /// <param name="cardsStat">牌统计稿</param>
        /// <param name="cardkeys">牌的key列表</param>
        /// <param name="keyvalue">牌的键值</param>
        /// <returns>返回是否是三带</returns>
        private static bool IsSandaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Sets keyvalue to a rank with three or more cards and reports whether one exists;
            // GetCardType only calls it for four cards on two keys, which leaves a triple and a
            // single.
            keyvalue = 0;

            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value >= 3)
                {
                    keyvalue = kvp.Key;
                }
            }
            if (keyvalue > 0) return true;

            return false;
        }

        private static bool IsSandaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Like IsSandaiDan, but with exactly two keys the other rank must hold exactly two
            // cards, so for the five-card call 3 + 2 passes and 4 + 1 fails.
            keyvalue = 0;

            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value >= 3)
                {
                    keyvalue = kvp.Key;
                }
            }
            if (cardsStat.Count == 2)
            {
                foreach (int key in cardsStat.Keys)
                {
                    if (key != keyvalue && cardsStat[key] != 2)
                        return false;
                }
            }

            if (keyvalue > 0) return true;

            return false;
        }

        /// <summary>
        /// 四带两单判断
        /// </summary>
        /// <param name="cardsStat">牌统计稿</param>
        /// <param name="cardkeys">牌的key列表</param>
        /// <param name="keyvalue">牌的键值</param>
        /// <returns>返回是否是四带两单</returns>
        private static bool IsSiDaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Six cards with a rank of four or more as key: with two keys the other rank may hold
            // one or two cards (5 + 1 or 4 + 2), with three keys each other rank must hold exactly
            // one (4 + 1 + 1), and more keys fail. Two triples (3 + 3) fail because no key is set.
            keyvalue = 0;
            if (cardkeys.Count < 2) return false;
            int cardscount = 0;
            foreach (int item in cardsStat.Values)
            {
                cardscount += item;
            }
            if (cardscount != 6) return false;
            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value >= 4)
                {
                    keyvalue = kvp.Key;
                }
            }
            if (cardsStat.Count == 2)
            {
                foreach (int key in cardsStat.Keys)
                {
                    if (key != keyvalue && cardsStat[key] < 1)
                        return false;
                }
            }
            else if (cardsStat.Count == 3)
            {
                foreach (int key in cardsStat.Keys)
                {
                    if (key != keyvalue && cardsStat[key] != 1)
                        return false;
                }
            }
            else
            {
                return false;
            }
            if (keyvalue > 0) return true;

            return false;
        }

        /// <summary>
        /// 四带两对判断
        /// </summary>
        /// <param name="cardsStat">牌统计稿</param>
        /// <param name="cardkeys">牌的key列表</param>
        /// <param name="keyvalue">牌的键值</param>
        /// <returns>返回是否是四带两对</returns>
        private static bool IsSiDaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Eight cards on two or three keys: two fours take the higher rank as key
            // (5,5,5,5,9,9,9,9 gives 9); otherwise the rank with four or more is the key and every
            // other rank must hold exactly two, as in 5,5,5,5,3,3,7,7.
            keyvalue = 0;
            if (cardkeys.Count != 2 && cardkeys.Count != 3) return false;

            int cardscount = 0;
            bool isSizhang = true;
            foreach (int item in cardsStat.Values)
            {
                cardscount += item;
            }
            if (cardscount != 8) return false;
            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value != 4)
                {
                    isSizhang = false;
                    break;
                }
                if (kvp.Key > keyvalue)
                {
                    keyvalue = kvp.Key;
                }
            }
            if (isSizhang && keyvalue > 0) return true;

            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value >= 4)
                {
                    keyvalue = kvp.Key;
                }
            }
            foreach (int key in cardsStat.Keys)
            {
                if (key != keyvalue && cardsStat[key] != 2)
                    return false;
            }

            if (keyvalue > 0) return true;

            return false;
        }

        /// <summary>
        /// 寻找炸弹的数量
        /// </summary>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static int FindZhadanNum(List<int> allcards)
        {
            // Counts bombs in a hand: joker numbers are only tallied, every other number is
            // bucketed by rank, each rank with four or more cards counts once, and holding four
            // joker numbers adds one more. Example: four 9s and five Ks give 2.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();//按键值存放牌的列表

            Dictionary<int, int> cardsStat = new Dictionary<int, int>();//牌统计字典

            List<int> zhadanCardKeyList = new List<int>();//存放牌的key
            int valuekey = 0;
            int kingCount = 0;
            foreach (int item in allcards)
            {
                if (item == CARDKEYXW)
                {
                    kingCount++;
                }
                else if (item == CARDKEYDW)
                {
                    kingCount++;
                }
                else
                {
                    valuekey = item % CARDKEYk + 1;
                    //3至A为3至14，2为15
                    if (valuekey < 3) valuekey += CARDKEYk;

                    if (!cardsDict.ContainsKey(valuekey))
                    {
                        cardsDict.Add(valuekey, new List<int>());
                        cardsStat.Add(valuekey, 0);
                        zhadanCardKeyList.Add(valuekey);
                    }
                    cardsDict[valuekey].Add(item);
                    cardsStat[valuekey]++;
                }

            }

            zhadanCardKeyList.Sort();//排序 小到大

            // cardvalue 2 filters nothing here because every rank key is at least 3; the default
            // size 4 keeps ranks of four or more cards.
            int zhadanNum = FindZhadan(cardsStat, 2).Count;
            if (kingCount == 4) zhadanNum++;

            return zhadanNum;
        }

        public static Dictionary<int, List<int>> FindZhadanList(List<int> allcards)
        {
            // Groups a hand by rank and returns only ranks with three or more cards, keyed by
            // rank, each list holding the numbers after the 100 offset below is removed. Joker
            // numbers and numbers for which IsLaiZi is true are left out.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();//按键值存放牌的列表
            List<int> cardkeys = new List<int>();//存放牌的key
            int valuekey = 0;
            foreach (int item in allcards)
            {
                int itemTemp = item;
                // Numbers of 100 or more are reduced by 100 before any test, so 109 is treated as
                // 9.
                if (itemTemp >= 100)
                {
                    itemTemp -= 100;
                }
                if (itemTemp != CARDKEYXW && itemTemp != CARDKEYDW && !IsLaiZi(itemTemp))
                {
                    valuekey = itemTemp % CARDKEYk + 1;
                    //3至A为3至14，2为15
                    if (valuekey < 3) valuekey += CARDKEYk;

                    if (!cardsDict.ContainsKey(valuekey))
                    {
                        cardsDict.Add(valuekey, new List<int>());
                        cardkeys.Add(valuekey);
                    }
                    cardsDict[valuekey].Add(itemTemp);
                }
            }
            Dictionary<int, List<int>> retCardsDict = new Dictionary<int, List<int>>();
            foreach (int key in cardsDict.Keys)
            {
                if (cardsDict[key].Count >= 3)
                {
                    retCardsDict.Add(key, cardsDict[key]);
                }
            }
            return retCardsDict;
        }

        /// <summary>
        /// True for eight fixed numbers: 2, 15, 28 and 41, which the rank mapping sends to rank 3,
        /// and 3, 16, 29 and 42, which it sends to rank 4; the list is rebuilt on every call.
        /// </summary>
        public static bool IsLaiZi(int cardNum)
        {
            List<int> laiziCardList = new List<int>();
            laiziCardList.Add(2);
            laiziCardList.Add(GDYCardHelper.CARDKEYE);
            laiziCardList.Add(2 + GDYCardHelper.CARDKEYk * 2);
            laiziCardList.Add(GDYCardHelper.CARDKEYE + GDYCardHelper.CARDKEYk * 2);

            laiziCardList.Add(CARDKEY3);
            laiziCardList.Add(GDYCardHelper.CARDKEYE + 1);
            laiziCardList.Add(CARDKEY3 + GDYCardHelper.CARDKEYk * 2);
            laiziCardList.Add(GDYCardHelper.CARDKEYE + GDYCardHelper.CARDKEYk * 2 + 1);

            return laiziCardList.Contains(cardNum) ? true : false;
        }


        public static List<int> SortSandai(List<int> alloutcards)
        {
            // Reorders a play so triples lead: every rank with three or more cards gives its first
            // three cards, highest rank first, then the other ranks follow from highest to lowest
            // with their one or two cards, and larger ranks add their cards beyond the third.
            // Example: 6,6,6,7,7,7,9,J becomes 7,7,7,6,6,6,J,9.
            List<int> dictValueList = new List<int>();//retrun list
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();//按键值存放牌的列表

            Dictionary<int, int> cardsStat = new Dictionary<int, int>();//牌统计字典

            int valuekey = 0;
            int tmpservernum = 0;

            foreach (int item in alloutcards)
            {
                tmpservernum = item;
                if (tmpservernum > 51)
                {
                    valuekey = tmpservernum;
                }
                else
                {
                    valuekey = tmpservernum % CARDKEYk + 1;
                }
                //3至A为3至14，2为15
                if (valuekey < 3) valuekey += CARDKEYk;

                if (!cardsDict.ContainsKey(valuekey))
                {
                    cardsDict.Add(valuekey, new List<int>());
                    cardsStat.Add(valuekey, 0);
                }
                cardsDict[valuekey].Add(tmpservernum);
                cardsStat[valuekey]++;
            }

            List<int> sankeys = FindSandai(cardsStat, 0);//三张牌
            // sankeys ascend, so walking backwards puts the highest triple first.
            for (int j = sankeys.Count - 1; j >= 0; j--)
            {
                dictValueList.Add(cardsDict[sankeys[j]][0]);
                dictValueList.Add(cardsDict[sankeys[j]][1]);
                dictValueList.Add(cardsDict[sankeys[j]][2]);

            }


            List<int> remainCardKeyList = new List<int>();
            // Ranks with exactly three cards are fully placed already; ranks with four or more
            // still have cards left to place.
            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value != 3)
                {
                    remainCardKeyList.Add(kvp.Key);
                }
            }
            remainCardKeyList.Sort();
            for (int k = remainCardKeyList.Count - 1; k >= 0; k--)
            {
                if (cardsDict[remainCardKeyList[k]].Count == 1)
                {
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][0]);
                }
                else if (cardsDict[remainCardKeyList[k]].Count == 2)
                {
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][0]);
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][1]);
                }
                else if (cardsDict[remainCardKeyList[k]].Count > 3)
                {
                    // Starts at index 3 because the first three cards of this rank were already
                    // emitted with the triples.
                    for (int tmpServerCardIndex = 3; tmpServerCardIndex < cardsDict[remainCardKeyList[k]].Count; tmpServerCardIndex++)
                    {
                        dictValueList.Add(cardsDict[remainCardKeyList[k]][tmpServerCardIndex]);
                    }
                }
            }

            return dictValueList;
        }

        /// <summary>
        /// Collects ranks with exactly three cards above cardvalue, ascending; unlike FindSandai,
        /// bombs are excluded.
        /// </summary>
        private static List<int> FindNumSan(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> retkey = new List<int>();
            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value == 3 && kvp.Key > cardvalue)
                {
                    retkey.Add(kvp.Key);
                }
            }
            retkey.Sort();

            return retkey;
        }

        public static List<int> SortFeijiWithPair(List<int> alloutcards)
        {
            // Reorders a triple-run-with-pairs play: ranks with exactly three cards lead from
            // highest to lowest, then the other ranks follow from highest to lowest, giving a
            // single card, a pair, or the first four cards of a larger rank.
            List<int> dictValueList = new List<int>();//retrun list
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();//按键值存放牌的列表

            Dictionary<int, int> cardsStat = new Dictionary<int, int>();//牌统计字典

            int valuekey = 0;

            foreach (int item in alloutcards)
            {
                valuekey = item % CARDKEYk + 1;
                //3至A为3至14，2为15
                if (valuekey < 3) valuekey += CARDKEYk;

                if (!cardsDict.ContainsKey(valuekey))
                {
                    cardsDict.Add(valuekey, new List<int>());
                    cardsStat.Add(valuekey, 0);
                }
                cardsDict[valuekey].Add(item);
                cardsStat[valuekey]++;
            }

            List<int> sankeys = FindNumSan(cardsStat, 0);
            for (int keyIterator = sankeys.Count - 1; keyIterator >= 0; keyIterator--)
            {
                dictValueList.Add(cardsDict[sankeys[keyIterator]][0]);
                dictValueList.Add(cardsDict[sankeys[keyIterator]][1]);
                dictValueList.Add(cardsDict[sankeys[keyIterator]][2]);

            }

            List<int> remainCardKeyList = new List<int>();
            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value != 3)
                {
                    remainCardKeyList.Add(kvp.Key);
                }
            }
            remainCardKeyList.Sort();
            for (int k = remainCardKeyList.Count - 1; k >= 0; k--)
            {
                if (cardsDict[remainCardKeyList[k]].Count == 1)
                {
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][0]);
                }
                else if (cardsDict[remainCardKeyList[k]].Count > 3)
                {
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][0]);
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][1]);
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][2]);
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][3]);
                }
                else if (cardsDict[remainCardKeyList[k]].Count == 2)
                {
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][0]);
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][1]);
                }
            }

            return dictValueList;
        }

        /// <summary>
        /// Collects ranks with four or more cards above cardvalue, sorted ascending.
        /// </summary>
        private static List<int> FindSi(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> retkey = new List<int>();
            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value > 3 && kvp.Key > cardvalue)
                {
                    retkey.Add(kvp.Key);
                }
            }
            retkey.Sort();

            return retkey;
        }

        public static List<int> SortSidai(List<int> alloutcards)
        {
            // Reorders a four-with-two play: every rank with four or more cards is emitted whole,
            // highest first, then ranks with one or two cards follow from highest to lowest. The
            // joker numbers take keys 16 and 17 so they sort above the 2. Example: 5,5,K,8,8,8,8,K
            // becomes 8,8,8,8,K,K,5,5.
            List<int> dictValueList = new List<int>();//retrun list
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();//按键值存放牌的列表

            Dictionary<int, int> cardsStat = new Dictionary<int, int>();//牌统计字典

            int valuekey = 0;
            foreach (int item in alloutcards)
            {
                if (item == CARDKEYXW)
                {
                    valuekey = 16;
                }
                else if (item == CARDKEYDW)
                {
                    valuekey = 17;
                }
                else
                {
                    valuekey = item % CARDKEYk + 1;
                    //3至A为3至14，2为15
                    if (valuekey < 3) valuekey += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(valuekey))
                {
                    cardsDict.Add(valuekey, new List<int>());
                    cardsStat.Add(valuekey, 0);
                }
                cardsDict[valuekey].Add(item);
                cardsStat[valuekey]++;
            }

            List<int> sikeys = FindSi(cardsStat, 0);//四张牌
            // Walking sikeys backwards emits the highest four-of-a-kind first.
            for (int j = sikeys.Count - 1; j >= 0; j--)
            {
                for (int e = 0; e < cardsDict[sikeys[j]].Count; e++)
                {
                    dictValueList.Add(cardsDict[sikeys[j]][e]);
                }

            }


            List<int> remainCardKeyList = new List<int>();
            foreach (KeyValuePair<int, int> kvp in cardsStat)
            {
                if (kvp.Value < 4)
                {
                    remainCardKeyList.Add(kvp.Key);
                }
            }
            remainCardKeyList.Sort();
            for (int k = remainCardKeyList.Count - 1; k >= 0; k--)
            {
                if (cardsDict[remainCardKeyList[k]].Count == 1)
                {
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][0]);
                }
                else if (cardsDict[remainCardKeyList[k]].Count == 2)
                {
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][0]);
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][1]);
                }
                else if (cardsDict[remainCardKeyList[k]].Count == 5)
                {
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][4]);
                }
                else if (cardsDict[remainCardKeyList[k]].Count == 6)
                {
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][4]);
                    dictValueList.Add(cardsDict[remainCardKeyList[k]][5]);
                }


            }

            return dictValueList;
        }

        /// <summary>
        /// 比较两个牌列表是否相同
        /// </summary>
        /// <param name="arrayA">列表A</param>
        /// <param name="arrayB">列表B</param>
        /// <returns>返回比较结果</returns>
        protected static bool CompareListEqual(List<int> arrayA, List<int> arrayB)
        {
            // Equal only with the same length and the same value at every position, so order
            // matters: [3, 4] and [4, 3] differ.
            bool isSame = true;
            int index = 0;
            if (arrayA.Count != arrayB.Count)
            {
                isSame = false;
                return isSame;
            }

            while (isSame && index < arrayA.Count)
            {
                if (arrayA[index] != arrayB[index])
                {
                    isSame = false;
                }
                index++;
            }
            return isSame;
        }

        /// <summary>
        /// Appends a new list holding addTip's values unless an equal list, compared in order by
        /// CompareListEqual, is already present, and returns the same addInTips object it was
        /// given; because a new list is stored, callers can keep reusing and editing addTip.
        /// </summary>
        private static List<List<int>> AddList2Tips(List<int> addTip, List<List<int>> addInTips)
        {
            for (int i = 0; i < addInTips.Count; i++)
            {
                if (CompareListEqual(addTip, addInTips[i]))
                {
                    return addInTips;
                }
            }
            addInTips.Add(new List<int>());
            foreach (int item in addTip)
            {
                addInTips[addInTips.Count - 1].Add(item);
            }
            return addInTips;
        }
    }
}
