/*
 * Classifies sets of server card numbers into play types and bomb ids, decides whether a selection
 * beats the previous play, and builds hint lists of plays for a hand. Card numbers are first
 * grouped by rank key into a rank-to-cards map, a rank-to-count map and a sorted list of distinct
 * ranks, which are then passed to private classifiers and finders. Tips takes the previous play's
 * key value from GetCardType and dispatches on the caller's type number to a finder. CanSend
 * classifies both plays and compares key values or bomb ids. Only CanSend reads outside state, the
 * manager's top bomb id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using QFramework;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// All members are static and no field holds state, so calls need no particular order. Rank
    /// keys order the ranks from 3 up to 15. Where the usual grouping is used, jokers keep their
    /// server numbers 52 and 53 as keys, so they sort above every ordinary rank.
    /// </summary>
    public class DDZBigBangCardHelper
    {
        /// <summary>
        /// Rank keys, not server numbers; a higher key is a stronger rank. CARDKEYk (13) is also
        /// the modulus in the rank formula, and it is the type-number threshold for bombs in Tips
        /// and CanSend.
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
        /// <summary>
        /// Highest ordinary key. Straights, pair runs and planes are capped at CARDKEYA (14), so no
        /// run may include key 15.
        /// </summary>
        public const int CARDKEYE = 15;

        /// <summary>
        /// Joker server numbers, used unchanged as rank keys; a hand holding both gets an extra
        /// two-card tip in Tips.
        /// </summary>
        public const int CARDKEYXW = 52;
        public const int CARDKEYDW = 53;

        /// <summary>
        /// Serialises the longest straight with LitJson. A missing result becomes the literal "{}"
        /// rather than an empty array, so a reader must handle an object literal as well as an
        /// array.
        /// </summary>
        public static string GetStreakListStr(List<int> allcards)
        {
            List<int> streakList = GetStreakList(allcards);
            if(streakList == null || streakList.Count < 5)
            {
                return "{}";
            }
            else
            {
                return JsonMapper.ToJson(streakList);
            }
        }
        /// <summary>
        /// 找顺子（前提是没有出牌或者上家出顺子且手上有顺子）
        /// </summary>
        /// <param name="allcards"></param>
        /// <returns></returns>
        public static List<int> GetStreakList(List<int> allcards)
        {
            // cardsDict keeps each rank's server numbers in input order, cardsStat counts them,
            // and cardkeys lists each rank once.
            Dictionary<int,List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int,int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            int allcard = 0;
            for (int i = 0; i < allcards.Count; i++)
            {
                allcard = allcards[i];
                // Example: server number 13 gives 13 % 13 + 1 = 1, which is lifted to 14; number
                // 14 gives 2, lifted to 15; number 5 gives 6. Numbers 52 and 53 bypass the formula
                // and stay 52 and 53.
                if(allcard > 51) key = allcard;
                else key = allcard % CARDKEYk + 1;
                if (key < 3) key += CARDKEYk;
                if (!cardsDict.ContainsKey(key))
                {
                    cardsDict.Add(key, new List<int>());
                    cardsStat.Add(key, 0);
                    cardkeys.Add(key);
                }
                cardsDict[key].Add(allcard);
                cardsStat[key] += 1;
            }
            // Ascending order is required by FindShunzi, which compares the ranks at positions i
            // and i + count - 1.
            cardkeys.Sort();
            List<int> streakeBully = null;
            List<int> tmpList;
            int maxi = 0;
            // A straight needs five distinct ranks, so fewer ranks ends the search with null
            // rather than an empty list.
            if(cardkeys.Count < 5)
            {
                return null;
            }
            
            // Tries lengths 5, 6 and so on, up to the number of distinct ranks, and keeps the last
            // length that still has a run. Example: ranks 3,4,5,6,7,8,10 give starts [3,4] for
            // length 5, [3] for length 6 and none for length 7, so the result covers 3 to 8.
            for (int i = 5; i <= cardkeys.Count; i++)
            {
                tmpList = FindShunzi(cardkeys, 0, i);
                // If the first length tried has no run, the hand has no straight at all. Once a
                // shorter run was found, the first failing length ends the search, because any run
                // also contains runs of every shorter length.
                if (tmpList?.Count == 0 || tmpList == null)
                {
                    if (streakeBully != null)
                    {
                        break;
                    }
                    return null;
                }
                else
                {
                    streakeBully = tmpList;
                    maxi = i;
                }
            }
            List<int> outCards = new List<int>();
            if (streakeBully!= null && streakeBully.Count > 0)
            {
                for (int i = 0; i < maxi; i++)
                {
                    // streakeBully[0] is the lowest start of the longest length, since FindShunzi
                    // returns starts in ascending order. One stored card of each of maxi
                    // consecutive ranks is taken, and every rank in that span exists in cardsDict
                    // because FindShunzi checked the run.
                    outCards.Add(cardsDict[streakeBully[0] + i][0]);
                }
            }
            return outCards;
        }
        /// <summary>
        /// JSON form of Tips: an array of arrays of server numbers, empty when there is no previous
        /// play.
        /// </summary>
        public static string TipsStr(List<int> allcards, List<int> upcards , int outedCardType)
        {
            return JsonMapper.ToJson( Tips(allcards, upcards, outedCardType));
        }
        /// <summary>
        /// Returns candidate plays against upcards, each a list of server numbers. The dispatch
        /// uses the caller's outedCardType, numbered as GetCardType numbers types; from upcards
        /// only the key value is taken.
        /// </summary>
        public static List<List<int>> Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            Dictionary<int,List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int,int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            // The key is computed before the branch and again inside it; only the value from the
            // branch counts.
            foreach(int x in allcards)
            {
                key = x % CARDKEYk + 1;
                if(x > 51)
                {
                    key = x;
                }
                else
                {
                    key = x % CARDKEYk + 1;
                }
                if (key < 3) key += CARDKEYk;
                if (!cardsDict.ContainsKey(key))
                {
                    cardsDict.Add(key, new List<int>());
                    cardsStat.Add(key, 0);
                    cardkeys.Add(key);
                }
                cardsDict[key].Add(x);
                cardsStat[key] += 1;
            }
            cardkeys.Sort();
            List<List<int>> ret = new List<List<int>>();
            int upcardvalue = 0;
            int upcardbomb = 0;
            // Every hint needs a previous play; with null or empty upcards the empty list is
            // returned.
            if (upcards != null && upcards.Count > 0)
            {
                // Only upcardvalue is used afterwards; the returned type and the third output are
                // dropped.
                GetCardType(upcards, out upcardvalue, out upcardbomb);
                QDebug.LogError("upcardvalue------>>>" + upcardvalue.ToString());
                //提示炸弹，提示中不包括（天尊） 
                int tempupcardvalue = 0;
                // The key-value floor for bombs is set only when the previous play was itself a
                // type-13 bomb. For a type-14 joker pair the floor stays 0 and the copy threshold
                // becomes upcards.Count, which is 2, so every rank holding four or more copies
                // qualifies.
                if(outedCardType == CARDKEYk)
                    tempupcardvalue = upcardvalue;
                // Against a bomb, a rank qualifies when it has more copies than the bomb had cards,
                // or the same number and a higher rank: against a 4-card bomb of 7s, a 4-card bomb
                // of 8s qualifies, and so does any 5-card bomb. Against any other play every rank
                // with 4 or more copies qualifies.
                List<int> zhadans = FindZhadan(cardsStat, tempupcardvalue, outedCardType >= CARDKEYk ? upcards.Count : 4);
                // Types 1, 2 and 3 return the helper's list directly, so the zhadans list and the
                // joker-pair tip added at the end of this method are skipped for them. Those
                // helpers add bomb tips of their own.
                if (outedCardType == 1)
                {
                    return FindDanBySort(cardsDict, cardsStat, cardkeys, upcardvalue);
                }
                else if (outedCardType == 2)
                {
                    return FindDuiziBySort(cardsDict, cardsStat, cardkeys, upcardvalue);
                }
                else if (outedCardType == 3 || outedCardType == 4 || outedCardType == 5)
                {
                    if (outedCardType == 3)
                    {
                        return FindSanzhangBySort(cardsDict, cardsStat, cardkeys, upcardvalue);
                    }
                    // Ranks with three or more copies above the previous triple's key, ascending.
                    // Each gives at most one tip, starting from its first three stored cards.
                    List<int> tmpcardkeys = FindSandai(cardsStat, upcardvalue);
                    if (allcards.Count >= 3)
                    {
                        for (int i = 0; i < tmpcardkeys.Count; i++)
                        {
                            List<int> shunzi = new List<int>();
                            shunzi.Add(cardsDict[tmpcardkeys[i]][0]);
                            shunzi.Add(cardsDict[tmpcardkeys[i]][1]);
                            shunzi.Add(cardsDict[tmpcardkeys[i]][2]);
                            if (outedCardType == 3)
                            {
                                ret.Add(shunzi);
                                continue;
                            }
                            if (outedCardType == 4 && allcards.Count >= 4)
                            {
                                // Three with one: the kicker is the first card of the lowest rank
                                // other than the triple's own, then the tip is stored and the
                                // search stops. Example: hand 5,5,5,8,9 against three 4s with a
                                // kicker gives 5,5,5,8.
                                foreach (int key2 in cardkeys)
                                {
                                    if (key2 == tmpcardkeys[i])
                                    {
                                        continue;
                                    }
                                    shunzi.Add(cardsDict[key2][0]);
                                    ret.Add(shunzi);
                                    break;
                                }
                                continue;
                            }
                            if (outedCardType == 5 && allcards.Count >= 5)
                            {
                                foreach (int key2 in cardkeys)
                                {
                                    // Three with a pair: the kicker is the first two cards of the
                                    // lowest other rank holding at least two copies. When no such
                                    // rank exists, this triple adds no tip.
                                    if (key2 == tmpcardkeys[i] || cardsDict[key2].Count < 2)
                                    {
                                        continue;
                                    }
                                    shunzi.Add(cardsDict[key2][0]);
                                    shunzi.Add(cardsDict[key2][1]);
                                    ret.Add(shunzi);
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (outedCardType == 6)
                {
                    // Start ranks of runs as long as the previous straight, each starting above
                    // its key. Example: previous 5 to 9 (key 5, 5 cards) against hand ranks 6 to
                    // 11 gives starts 6 and 7, so the tips are 6 to 10 and 7 to 11.
                    List<int> cardkeysList = FindShunzi(cardkeys, upcardvalue, upcards.Count);
                    for (int i = 0; i < cardkeysList.Count; i++)
                    {
                        List<int> shunzi = new List<int>();
                        for (int j = 0; j < upcards.Count; j++)
                        {
                            shunzi.Add(cardsDict[cardkeysList[i] + j][0]);
                        }
                        ret.Add(shunzi);
                    }
                }
                else if (outedCardType == 7)
                {
                    // Pair runs with upcards.Count / 2 ranks; each tip takes the first two stored
                    // cards of every rank from its start.
                    List<int> cardkeysList = FindLianDui(cardsStat, cardkeys, upcardvalue, upcards.Count / 2);
                    for (int i = 0; i < cardkeysList.Count; i++)
                    {
                        List<int> shunzi = new List<int>();
                        for (int j = 0; j < upcards.Count / 2; j++)
                        {
                            shunzi.Add(cardsDict[cardkeysList[i] + j][0]);
                            shunzi.Add(cardsDict[cardkeysList[i] + j][1]);
                        }
                        ret.Add(shunzi);
                    }
                }
                else if (outedCardType == 8 || outedCardType == 9 || outedCardType == 10)
                {
                    int count = 0;
                    if (outedCardType == 8)
                    {
                        // count is the number of triples in the previous plane: the card count
                        // divided by 3, by 4 for a triple with one kicker, or by 5 for a triple
                        // with a pair. Example: an 8-card type-9 play gives 2 triples.
                        count = upcards.Count / 3;
                    }
                    else if (outedCardType == 9)
                    {
                        count = upcards.Count / 4;
                    }
                    else if (outedCardType == 10)
                    {
                        count = upcards.Count / 5;
                    }
                    // Start ranks of count consecutive ranks, each with three or more copies,
                    // starting above the previous key. Every tip first takes three cards from each
                    // rank of its run.
                    List<int> cardkeysList = FindFeiji(cardsStat, cardkeys, upcardvalue, count);
                    for (int i = 0; i < cardkeysList.Count; i++)
                    {
                        List<int> shunzi = new List<int>();
                        for(int j=0; j < count; j++)
                        {
                            shunzi.Add(cardsDict[cardkeysList[i] + j][0]);
                            shunzi.Add(cardsDict[cardkeysList[i] + j][1]);
                            shunzi.Add(cardsDict[cardkeysList[i] + j][2]);
                        }
                        if (outedCardType == 8)
                        {
                            ret.Add(shunzi);
                        }
                        else if (outedCardType == 9 && allcards.Count >= count * 4)
                        {
                            // Kicker pool for type 9: every hand card whose server number is not
                            // already in the plane, in hand order. Cards are appended until the
                            // tip reaches count * 4; if the pool runs short, the tip is dropped.
                            List<int> cards = new List<int>();
                            foreach(int allC in allcards)
                            {
                                if(shunzi.IndexOf(allC) == -1)
                                {
                                    cards.Add(allC);
                                }
                            }
                            foreach(int card in cards)
                            {
                                shunzi.Add(card);
                                if(shunzi.Count == count * 4)
                                {
                                    ret.Add(shunzi);
                                    break;
                                }
                            }
                        }
                        else if (outedCardType == 10 && allcards.Count >= count * 5)
                        {
                            // Pair pool for type 10: ranks holding two or more cards, skipping any
                            // rank that appears in cardkeysList, the start ranks of every plane
                            // found.
                            Dictionary<int, List<int>> cards = new Dictionary<int, List<int>>();
                            foreach(KeyValuePair<int, List<int>> cardkeypair in cardsDict)
                            {
                                if(cardkeysList.IndexOf(cardkeypair.Key) != -1)
                                    continue;
                                if(cardkeypair.Value.Count < 2)
                                    continue;
                                cards.Add(cardkeypair.Key, cardkeypair.Value);
                            }
                            // At least count pair ranks are needed. Two cards from each are
                            // appended, in the dictionary's enumeration order, until the tip
                            // reaches count * 5.
                            if(cards.Keys.Count >= count)
                            {
                                foreach (KeyValuePair<int, List<int>> cardkeypair in cards)
                                {
                                    shunzi.Add(cardkeypair.Value[0]);
                                    shunzi.Add(cardkeypair.Value[1]);
                                    if(shunzi.Count == count * 5)
                                    {
                                        ret.Add(shunzi);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (outedCardType == 11 || outedCardType == 12)
                {
                    // Types 11 and 12 regroup the hand through CardCommon, keyed by
                    // CardInfo.SortedNum with ServerNum values. Only a rank with exactly four
                    // cards and a SortedNum above upcardvalue is used as the four.
                    List<int> allTipCard = new List<int>();
                    Dictionary<int, List<int>> cardDiction = new Dictionary<int, List<int>>();
                    cardDiction.Clear();
                    var cardList = CardCommon.ConvertServerNumList2CardInfoList(allcards);
                    foreach (CardInfo card in cardList)
                    {
                        if (!cardDiction.ContainsKey(card.SortedNum))
                        {
                            cardDiction[card.SortedNum] = new List<int>();
                            cardDiction[card.SortedNum].Add(card.ServerNum);
                        }
                        else
                        {
                            cardDiction[card.SortedNum].Add(card.ServerNum);
                        }
                    }
                    if (outedCardType == 11)
                    {
                        foreach (var sortedKey in cardDiction.Keys)
                        {
                            if (cardDiction[sortedKey].Count == 4)
                            {
                                if(sortedKey > upcardvalue)
                                {
                                    List<List<int>> cantUseDan = new List<List<int>>();
                                    List<List<int>> cardBuchong = new List<List<int>>();
                                    // Kicker choices for four with two: a rank with two or three
                                    // cards offers its first two cards as a pair, and a rank with
                                    // one or three cards offers a single for combining below. The
                                    // four itself has four cards, so it never feeds its own
                                    // kickers.
                                    foreach (var key2 in cardDiction.Keys)
                                    {
                                        if (cardDiction[key2].Count == 3)
                                        {
                                            cardBuchong.Add(new List<int>());
                                            cardBuchong[cardBuchong.Count - 1].Add(cardDiction[key2][0]);
                                            cardBuchong[cardBuchong.Count - 1].Add(cardDiction[key2][1]);
                                            cantUseDan.Add(new List<int>());
                                            cantUseDan[cantUseDan.Count - 1].Add(cardDiction[key2][0]);
                                        }
                                        if (cardDiction[key2].Count == 2)
                                        {
                                            cardBuchong.Add(new List<int>());
                                            cardBuchong[cardBuchong.Count - 1].Add(cardDiction[key2][0]);
                                            cardBuchong[cardBuchong.Count - 1].Add(cardDiction[key2][1]);
                                        }
                                        if (cardDiction[key2].Count == 1)
                                        {
                                            cantUseDan.Add(new List<int>());
                                            cantUseDan[cantUseDan.Count - 1].Add(cardDiction[key2][0]);
                                        }
                                    }
                                    // Every unordered pair of singles becomes a two-card kicker,
                                    // added after the pairs; the k > i test keeps each pair once.
                                    // Example: singles A, B, C give A+B, A+C and B+C.
                                    for (int i = 0; i < cantUseDan.Count - 1; i++)
                                    {
                                        for (int k = 1; k < cantUseDan.Count; k++)
                                        {
                                            List<int> tmpList = new List<int>();
                                            if (k > i)
                                            {
                                                tmpList.Clear();
                                                tmpList.Add(cantUseDan[i][0]);
                                                tmpList.Add(cantUseDan[k][0]);
                                                AddList2Tips(tmpList, cardBuchong);
                                            }
                                        }
                                    }
                                    // allTipCard is reused. It starts as the four cards, and
                                    // before each new kicker the previous two kicker cards at
                                    // index 4 are removed. This works only because AddList2Tips
                                    // stores a copy and skips an exact duplicate.
                                    allTipCard.Clear();
                                    foreach (int item in cardDiction[sortedKey])
                                    {
                                        allTipCard.Add(item);
                                    }
                                    foreach (List<int> tmpCards in cardBuchong)
                                    {
                                        if (allTipCard.Count > 4)
                                            allTipCard.RemoveRange(4, 2);
                                        foreach (int item in tmpCards)
                                        {
                                            allTipCard.Add(item);
                                        }
                                        ret = AddList2Tips(allTipCard, ret);
                                    }
                                }
                            }
                        }
                    }
                    else if (outedCardType == 12)
                    {
                        foreach (var sortedKey in cardDiction.Keys)
                        {
                            if (cardDiction[sortedKey].Count == 4)
                            {
                                if(sortedKey > upcardvalue)
                                {
                                    // Four with two pairs: a rank with two or three cards offers
                                    // its first two cards, and each unordered pair of those offers
                                    // forms a four-card kicker in cardZuhe.
                                    List<List<int>> cardBuchong = new List<List<int>>();
                                    List<List<int>> cardZuhe = new List<List<int>>();
                                    foreach (var key2 in cardDiction.Keys)
                                    {
                                        if (cardDiction[key2].Count == 3)
                                        {
                                            cardBuchong.Add(new List<int>() { cardDiction[key2][0], cardDiction[key2][1] });
                                        }
                                        if (cardDiction[key2].Count == 2)
                                        {
                                            cardBuchong.Add(new List<int>() { cardDiction[key2][0], cardDiction[key2][1] });
                                        }
                                    }
                                    for (int i = 0; i < cardBuchong.Count - 1; i++)
                                    {
                                        for (int k = 1; k < cardBuchong.Count; k++)
                                        {
                                            List<int> tmpList = new List<int>();
                                            if (k > i)
                                            {
                                                tmpList.Clear();
                                                tmpList.Add(cardBuchong[i][0]);
                                                tmpList.Add(cardBuchong[i][1]);
                                                tmpList.Add(cardBuchong[k][0]);
                                                tmpList.Add(cardBuchong[k][1]);
                                                AddList2Tips(tmpList, cardZuhe);
                                            }
                                        }
                                    }
                                    allTipCard.Clear();
                                    foreach (int item in cardDiction[sortedKey])
                                    {
                                        allTipCard.Add(item);
                                    }
                                    foreach (List<int> tmpCards in cardZuhe)
                                    {
                                        // Keeps the four, strips the previous four kicker cards
                                        // and appends the next combination; AddList2Tips stores a
                                        // copy, so the next pass may change allTipCard.
                                        if (allTipCard.Count > 4)
                                            allTipCard.RemoveRange(4, 4);
                                        foreach (int item in tmpCards)
                                        {
                                            allTipCard.Add(item);
                                        }
                                        ret = AddList2Tips(allTipCard, ret);
                                    }
                                }
                            }
                        }
                    }
                }
                //炸弹提示
                if (zhadans?.Count > 0)
                {
                    // Qualifying bombs follow the typed tips as the whole card list of their rank,
                    // the same list instances held by cardsDict.
                    for (int i = 0; i < zhadans.Count; i++)
                    {
                        ret.Add(cardsDict[zhadans[i]]);
                    }
                }
                // A hand holding both 52 and 53 gets a joker-pair tip for any previous type that
                // reaches this point.
                if (allcards.IndexOf(CARDKEYXW) != -1 && allcards.IndexOf(CARDKEYDW) != -1)
                {
                    List<int> templist = new List<int>();
                    templist.Add(CARDKEYXW);
                    templist.Add(CARDKEYDW);
                    ret.Add(templist);
                }
            }
            // Empty when upcards was null or empty.
            return ret;
        }

        /// <summary>
        /// Builds two readings of an 8-card selection: ordered by SortSandai as a plane with single
        /// kickers, and ordered by SortSidai as four with two pairs. Each is led by the SortedNum
        /// of its first card. Neither reading is checked against the rules here, and any other size
        /// yields an empty list.
        /// </summary>
        public static List<CardGroup> GetAllCardGroup(List<int> selectedCardList)
        {

            List<CardGroup> allCardGroup = new List<CardGroup>();
            if (selectedCardList.Count == 8)
            {
                CardGroup cgroup = null;
                List<CardInfo> cardInfoList = new List<CardInfo>();
                cardInfoList = CardCommon.ConvertServerNumList2CardInfoList(DDZBigBangCardHelper.SortSandai(selectedCardList));
                cgroup = new CardGroup(cardInfoList, CardGroupType.AIRCRAFT_SINGLE_CARD, cardInfoList[0].SortedNum);
                allCardGroup.Add(cgroup);

                cgroup = null;
                List<CardInfo> cardInfoList2 = new List<CardInfo>();
                cardInfoList2 = CardCommon.ConvertServerNumList2CardInfoList(DDZBigBangCardHelper.SortSidai(selectedCardList));
                cgroup = new CardGroup(cardInfoList2, CardGroupType.FOUR_WITH_TWO_PAIR, cardInfoList2[0].SortedNum);
                allCardGroup.Add(cgroup);


            }

            return allCardGroup;
        }

        /// <summary>
        /// 判断cards是否可以出，upcards为上一家出的牌
        /// </summary>
        /// <param name="cards"></param>
        /// <param name="upcards"></param>
        /// <returns></returns>
        public static bool CanSend(List<int> cards, List<int> upcards, int mycardtype, int outedCardtype)
        {
            // Leading a new round: with no previous cards, any recognised type (mycardtype above
            // 0) may be played.
            if ((upcards == null || upcards.Count==0))
            {
                if(mycardtype > 0)
                {
                   return true;
                }
            }
            // An empty upcards list with an unrecognised type goes on to the comparisons below; a
            // null list stops here.
            if (upcards == null)
            {
                return false;
            }
            //判断牌的大小
            int cardvalue = 0;
            int feijicount = 0;
            // cardvalue is the main key of the selection. mycardtype is passed as the hint that
            // lets GetCardType accept or refuse the plane-with-singles reading.
            GetCardType(cards, out cardvalue, out feijicount, mycardtype);
            int upcardvalue = 0;
            int upcardbomb = 0;
            GetCardType(upcards, out upcardvalue, out upcardbomb, outedCardtype);
            // Type numbers 13 (bomb) and 14 (joker pair) are compared against CARDKEYk, which is
            // 13, so any bomb beats any non-bomb play.
            if (outedCardtype < CARDKEYk && mycardtype >= CARDKEYk)
            {
                return true;
            }
            // Bomb against bomb: a higher GetBombType id wins, and the main key breaks a tie.
            // Example: four 8s (id 1, key 8) beat four 7s (id 1, key 7), and five 3s (id 3) beat
            // four aces (id 1).
            if (outedCardtype >= CARDKEYk && mycardtype >= CARDKEYk)
            {
                int keyvalue2 = 0;
                int cardTypeId2 = GetBombType(cards, out keyvalue2);
                int keyvaue = 0;
                GetBombType(upcards, out keyvaue);
                // The previous bomb's id comes from the manager's topBombTypeId, not from the
                // GetBombType call on upcards; that call supplies only the key value keyvaue.
                var bombTyp = upcards.Count == 0 ? 0 : DDZBigBangManager.Instance.topBombTypeId;
                Debug.Log($"<color=#3E3D9A>CanSend bombTyp:</color>{bombTyp}");
                if (cardTypeId2 > bombTyp)
                {
                    return true;
                }
                else if (cardTypeId2 == bombTyp)
                {
                    // Equal ids need a strictly higher key. A bomb made of both joker keys reports
                    // key 0, so two such bombs with the same id never beat each other.
                    if (keyvalue2 > keyvaue)
                    {
                        return true;
                    }
                }
                return false;
            }
            // Ordinary types: the selection must have the same type and a higher main key.
            // Example: a single 2 (key 15) beats a single A (key 14).
            if (outedCardtype == 1)
            {//单牌
                if (mycardtype == 1 && cardvalue > upcardvalue)
                {
                    return true;
                }
            }
            else if(outedCardtype == 2)
            {//对子
                if(mycardtype == 2 && cardvalue > upcardvalue)
                {
                    return true;
                }
            }else if (outedCardtype == 3)
            {//三张
                if (mycardtype == 3 && cardvalue > upcardvalue)
                {
                    return true;
                }
            }else if(outedCardtype == 4)
            {//三带一
                if (mycardtype == 4 && cardvalue > upcardvalue)
                {
                    return true;
                }
            }else if(outedCardtype == 5)
            {//三带对
                if (mycardtype == 5 && cardvalue > upcardvalue)
                {
                    return true;
                }
            }else if (outedCardtype == 11)
            {//四带二
                if(mycardtype == 11 && cardvalue > upcardvalue)
                {
                    return true;
                }
            }else if(outedCardtype == 12)
            {//四带两对
                if (mycardtype == 12 && cardvalue > upcardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 6)
            {//顺子
                // Straights must also match the previous length, which is checked before the key.
                if (mycardtype == 6 && cards.Count != upcards.Count)
                {
                    return false;
                }
                if (mycardtype == 6 && cardvalue > upcardvalue)
                {
                    return true;
                }
            }else if (outedCardtype == 7)
            {//连对
                // Pair runs compare length before the type is checked, so a selection of a
                // different size fails here.
                if (cards.Count != upcards.Count)
                {
                    return false;
                }
                if(mycardtype == 7 && cardvalue > upcardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 8)
            {//飞机
                // Planes need the same type and a higher key, then the same card count, so a
                // longer plane cannot beat a shorter one.
                if (outedCardtype == mycardtype && cardvalue > upcardvalue)
                {
                    if (cards.Count != upcards.Count)
                    {
                        return false;
                    }
                    return true;
                }

            }else if(outedCardtype == 9 || outedCardtype == 10)
            {//飞机带单、飞机带对
                if (outedCardtype == mycardtype && cardvalue > upcardvalue)
                {
                    if (cards.Count != upcards.Count)
                    {
                        return false;
                    }
                    return true;
                }
            }
            // Any other combination, including a different type of the same size, cannot be
            // played.
            return false;
        }

        /// <summary>
        /// 获取炸弹类型，keyvalue为炸弹的主牌
        /// </summary>
        /// <param name="allcards"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        public static int GetBombType(List<int> allcards, out int keyvalue)
        {
            // keyvalue stays 0 unless the private overload finds a main rank.
            keyvalue = 0;
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            int allcard = 0;
            for (int i = 0; i < allcards.Count; i++)
            {
                allcard = allcards[i];
                if(allcard > 51) key = allcard;
                else key = allcard % CARDKEYk + 1;

                if (key < 3) key += CARDKEYk;
                if (!cardsDict.ContainsKey(key))
                {
                    cardsDict.Add(key, new List<int>());
                    cardsStat.Add(key, 0);
                    cardkeys.Add(key);
                }
                cardsDict[key].Add(allcard);
                cardsStat[key] += 1;
            }
            cardkeys.Sort();

            // Passes the sorted distinct ranks together with the original list, whose length
            // decides the bomb id.
            return GetBombType(cardsStat, cardkeys, allcards, out keyvalue);
        }

        /// <summary>
        /// 获取炸弹类型，0表示不是炸弹
        ///  1：4条
        ///  2：王炸
        ///  3：5条
        ///  4：联炸（2连，每个4张）
        ///  5：6条
        ///  6：7条
        ///  7：三王
        ///  8：联炸（2连，每个5张）
        ///  9：联炸（3连，每个4张）
        /// 10：8条
        /// 11：天尊（四王）
        /// 12：联炸（2连，每个6张）
        /// 13：联炸（2连，每个7张）
        /// 14：联炸（3连，每个5张）
        /// 15：联炸（4连，每个4张）
        /// 16：联炸（2连，每个8张）
        /// 17：联炸（3连，每个6张）
        /// 18：联炸（5连，每个4张）
        /// 19：联炸（4连，每个5张）
        /// 20：联炸（3连，每个7张）
        /// 21：联炸（6连，每个4张）
        /// 22：联炸（4连，每个6张）
        /// 23：联炸（3连，每个8张）
        /// 24：联炸（5连，每个5张）
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cards"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        private static int GetBombType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue)
        {
            // Picks the id from the number of distinct ranks and the total card count. Every
            // multi-rank id except the joker sets also needs IsLianZha to pass.
            keyvalue = 0;
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return 0;
            }
            // IsLianZha sets keyvalue to the lowest rank when the ranks are consecutive and
            // equally sized with four or more cards each. The single-rank branches overwrite it,
            // and joker sets leave it at 0 because IsLianZha rejects keys above 14.
            bool isLianzha = IsLianZha(cardsStat, cardkeys, out keyvalue);
            // One rank: a pair of one joker key reports id 2, the same as the two different
            // jokers. Four to eight copies of any rank map to ids 1, 3, 5, 6 and 10.
            if (cardsStat.Count == 1) { 
                foreach (KeyValuePair<int,int> pair in cardsStat)
                {   
                    // A pair of an ordinary rank sets keyvalue but matches no later branch, so the
                    // method returns 0 for it.
                    if (pair.Value == 2)
                    {
                        keyvalue = pair.Key;
                        if (pair.Key == CARDKEYXW)
                        {//王炸
                            return 2;
                        }
                        else if (pair.Key == CARDKEYDW)
                        {//王炸
                            return 2;
                        }
                    }

                    if (pair.Value == 4)
                    {
                        keyvalue = pair.Key;
                        return 1;
                    }
                    else if (cardsStat[pair.Key] == 5)
                    {
                        keyvalue = pair.Key;
                        return 3;
                    }
                    else if (cardsStat[pair.Key] == 6)
                    {
                        keyvalue = pair.Key;
                        return 5;
                    }
                    else if (cardsStat[pair.Key] == 7)
                    {
                        keyvalue = pair.Key;
                        return 6;
                    }
                    else if(cardsStat[pair.Key] == 8)
                    {
                        keyvalue = pair.Key;
                        return 10;
                    }
                }
            }else if (cardkeys.Count == 2)
            {
                // Two ranks that are 52 and 53 give the joker pair (2 cards), three jokers (3
                // cards) or the four-joker set (4 cards), whatever mix of the two keys makes up
                // the count.
                if (cards.Count == 2 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    //王炸
                    return 2;
                }
                if (cards.Count == 3 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    //三王
                    return 7;
                }
                if (cards.Count == 4 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    //天尊
                    return 11;
                }
                // A two-rank chained bomb is identified by its total size: 8, 10, 12, 14 or 16
                // cards mean 4 to 8 copies per rank. Example: four 7s and four 8s are 8 cards, id
                // 4, key 7.
                if (cards.Count == 8 && isLianzha)
                {
                    return 4;
                }
                else if (cards.Count == 10 && isLianzha)
                {
                    return 8;
                }
                else if (cards.Count == 12 && isLianzha)
                {
                    return 12;
                }
                else if (cards.Count == 14 && isLianzha)
                {
                    return 13;
                }
                else if (cards.Count == 16 && isLianzha)
                {
                    return 16;
                }
            }
            else if (cardkeys.Count == 3)
            {
                // Three ranks: 12 to 24 cards, that is 4 to 8 copies per rank.
                if (cards.Count == 12 && isLianzha)
                {
                    return 9;
                }
                else if (cards.Count == 15 && isLianzha)
                {
                    return 14;
                }
                else if (cards.Count == 18 && isLianzha)
                {
                    return 17;
                }
                else if (cards.Count == 21 && isLianzha)
                {
                    return 20;
                }
                else if (cards.Count == 24 && isLianzha)
                {
                    return 23;
                }
            }
            else if (cardkeys.Count == 4)
            {
                // Four ranks: 4, 5 or 6 copies per rank.
                if (cards.Count == 16 && isLianzha)
                {
                    return 15;
                }
                else if (cards.Count == 20 && isLianzha)
                {
                    return 19;
                }
                else if (cards.Count == 24 && isLianzha)
                {
                    return 22;
                }
            }
            else if (cardkeys.Count == 5)
            {
                // Five ranks allow 4 or 5 copies per rank; six ranks, below, allow only 4.
                if (cards.Count == 20 && isLianzha)
                {
                    return 18;
                }
                else if (cards.Count == 25 && isLianzha)
                {
                    return 24;
                }
            }
            else if (cardkeys.Count == 6)
            {
                if (cards.Count == 24 && isLianzha)
                {
                    return 21;
                }
            }
            // Anything unmatched, including chains longer than six ranks, is not a bomb.
            return 0;
        }

        /// <summary>
        /// 牌的类型，0表示牌不符合规则，
        /// 1：单
        /// 2：对
        /// 3：三（三不带）
        /// 4：三带一
        /// 5：三带对
        /// 6:   顺子
        /// 7:   连对
        /// 8:  飞机（不带牌）
        /// 9:  飞机带单牌
        /// 10:  飞机带对牌
        /// 11: 四带二
        /// 12: 四带两对
        /// 13: 炸
        /// 14: 王炸
        /// </summary>
        /// <param name="allcards"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        public static int GetCardType(List<int> allcards, out int keyvalue, out int feijicount , int cardTypeId = 0)
        {
            // Builds the usual rank grouping and classifies it. cardTypeId is a hint passed
            // through, used only to accept or refuse type 9.
            feijicount = 0;
            keyvalue = 0;
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            int allcard = 0;
            for (int i = 0; i < allcards.Count; i++)
            {
                allcard = allcards[i];
                if(allcard > 51) key = allcard;
                else key = allcard % CARDKEYk + 1;

                if (key < 3) key += CARDKEYk;
                if (!cardsDict.ContainsKey(key))
                {
                    cardsDict.Add(key, new List<int>());
                    cardsStat.Add(key, 0);
                    cardkeys.Add(key);
                }
                cardsDict[key].Add(allcard);
                cardsStat[key] += 1;
            }
            cardkeys.Sort();
            return GetCardType(cardsStat, cardkeys, allcards, out keyvalue, out feijicount,cardTypeId);
        }

        /// <summary>
        /// Returns the start ranks of every run of count consecutive ranks that begins above
        /// cardvalue and ends at A or lower. It reads only the distinct ranks, so the number of
        /// copies per rank does not matter.
        /// </summary>
        private static List<int> FindShunzi(List<int> cardkeys, int cardvalue, int count)
        {
            List<int> ret = new List<int>();
            // Exits early when even the lowest allowed start would end above A. Example: against a
            // straight from 10 to A (key 10, 5 cards), 10 + 4 = 14, so nothing can follow.
            if(cardvalue+count-1 >= CARDKEYA)
            {
                return ret;
            }
            for(int i = 0; i < cardkeys.Count; i++)
            {
                // Because cardkeys is sorted with no repeats, matching endpoints mean every rank
                // between them is present.
                if(cardkeys[i] > cardvalue
                    && i + count - 1 < cardkeys.Count
                    && cardkeys[i+count-1] == cardkeys[i]+count-1
                    )
                {
                    // Runs that would reach key 15 or a joker are left out.
                    if(cardkeys[i]+count-1 <= CARDKEYA)
                    ret.Add(cardkeys[i]);
                }
            }
            return ret;
        }

        /// <summary>
        /// Counts the entries of cardkeys equal to either joker key and reports whether there are
        /// four.
        /// </summary>
        private static bool HasTianZun(List<int> cardkeys)
        {
            int count = 0;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if(cardkeys[i] == CARDKEYXW || cardkeys[i] == CARDKEYDW)
                {
                    count += 1;
                }
            }
            return count == 4;
        }

        /// <summary>
        /// 根据牌的rank进行检索单张
        /// </summary>
        /// <param name="cardsDict"></param>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<List<int>> FindDanBySort(Dictionary<int,List<int>> cardsDict, Dictionary<int,int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Builds single-card hints above cardvalue, cheapest to break first: singles, then
            // pairs outside pair runs, pair-run ranks, triples outside planes, plane ranks, whole
            // bombs and joker tips. Last come the single ranks inside straights, highest first.
            // Each typed hint is the first stored card of its rank.
            List<List<int>> ret = new List<List<int>>();
            bool hasTianzun = HasTianZun(cardkeys);
            List<int> tmpCardkeys = new List<int>();
            List<int> tmpLzKeys = new List<int>();
            bool feijiWithPair;
            List<int> lzCardkeys;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                feijiWithPair = false;
                // While five consecutive ranks start at position i below J, the start goes to
                // tmpLzKeys; when the window stops, the next four ranks follow. Example: ranks
                // 3,4,5,6,7,9 give tmpLzKeys 3 to 7 and tmpCardkeys 7 and 9, because the loop
                // resumes on the last rank of the run.
                while(i+4 < cardkeys.Count && cardkeys[i] < CARDKEYJ && (cardkeys[i+4]-cardkeys[i]) == 4)
                {
                    feijiWithPair = true;
                    tmpLzKeys.Add(cardkeys[i]);
                    i += 1;
                }
                if (feijiWithPair)
                {
                    tmpLzKeys.Add(cardkeys[i]);
                    tmpLzKeys.Add(cardkeys[i+1]);
                    tmpLzKeys.Add(cardkeys[i+2]);
                    tmpLzKeys.Add(cardkeys[i+3]);
                    i += 3;
                    feijiWithPair = false;
                }
                //如果有天尊和有王那么小鬼和小王不能被采用
                if (!hasTianzun || (cardkeys[i] < CARDKEYXW))
                {
                    tmpCardkeys.Add(cardkeys[i]);
                }
            }
            // Start ranks of three consecutive ranks with two or more copies each; lzAll expands
            // each start to its three ranks without repeats.
            lzCardkeys = FindLianDui(cardsStat, cardkeys, 0, 3);
            List<int> lzAll = new List<int>();
            for (int i = 0; i < lzCardkeys.Count; i++)
            {
                lzAll.Add(lzCardkeys[i]);
                if (lzAll.IndexOf(lzCardkeys[i] + 1) == -1)
                    lzAll.Add(lzCardkeys[i] + 1);
                if (lzAll.IndexOf(lzCardkeys[i] + 2) == -1)
                    lzAll.Add(lzCardkeys[i] + 2);
            }
            // Rank sets used to hold cards back: oldCardkeys has two or more copies,
            // tmpfeijiCardkeys every rank of two consecutive triples, feijiWithPairCardKeys three
            // or more copies, and zhadanCardKeys four or more.
            List<int> oldCardkeys = FindDui(cardsStat, 0);
            List<int> feijiCardkeys = FindFeiji(cardsStat, cardkeys, 0, 2);
            List<int> tmpfeijiCardkeys = new List<int>();
            for (int i = 0; i < feijiCardkeys.Count; i++)
            {
                tmpfeijiCardkeys.Add(feijiCardkeys[i]);
                if (tmpfeijiCardkeys.IndexOf(feijiCardkeys[i] + 1) == -1)
                    tmpfeijiCardkeys.Add(feijiCardkeys[i] + 1);
            }
            List<int> feijiWithPairCardKeys = FindSandai(cardsStat, 0);
            List<int> zhadanCardKeys = FindZhadan(cardsStat, 0);
            //skip fei ji with pair
            List<int> tmpFWPCardKeys = new List<int>();
            // First batch: straight ranks holding exactly two copies, then ranks from tmpCardkeys
            // holding one copy, all above cardvalue. The batch is then sorted ascending.
            for (int i = 0; i < tmpLzKeys.Count; i++)
            {
                //两张相同的牌，且不同时被拆为飞机和连对
                if (tmpLzKeys[i] > cardvalue && cardsStat[tmpLzKeys[i]] == 2)
                {
                    tmpFWPCardKeys.Add(tmpLzKeys[i]);
                }
            }
            for (int i = 0; i < tmpCardkeys.Count; i++)
            {
                if (tmpCardkeys[i] > cardvalue && cardsStat[tmpCardkeys[i]] == 1)
                {
                    tmpFWPCardKeys.Add(tmpCardkeys[i]);
                }
            }
            tmpFWPCardKeys.Sort();

            //跳过三带对，当牌库可以出三带2时，跳过这里的提示
            for (int i = 0; i < oldCardkeys.Count; i++)
            {
                // Pairs outside pair runs that are neither triples nor bombs, so in effect ranks
                // with exactly two copies standing alone.
                if (oldCardkeys[i] > cardvalue && lzAll.IndexOf(oldCardkeys[i]) == -1
                    && feijiWithPairCardKeys.IndexOf(oldCardkeys[i]) == -1 && zhadanCardKeys.IndexOf(oldCardkeys[i]) == -1)
                {
                    tmpFWPCardKeys.Add(oldCardkeys[i]);
                }
            }
            for (int i = 0; i < lzAll.Count; i++)
            {
                // Pair-run ranks that are neither triples nor bombs.
                if (lzAll[i] > cardvalue && feijiWithPairCardKeys.IndexOf(lzAll[i]) == -1
                    && zhadanCardKeys.IndexOf(lzAll[i]) == -1)
                {
                    tmpFWPCardKeys.Add(lzAll[i]);
                }
            }
            for (int i = 0; i < feijiWithPairCardKeys.Count; i++)
            {
                // Triples outside any two-triple plane, then, in the next loop, plane ranks,
                // leaving bombs out in both cases.
                if (feijiWithPairCardKeys[i] > cardvalue && tmpfeijiCardkeys.IndexOf(feijiWithPairCardKeys[i]) == -1
                    && zhadanCardKeys.IndexOf(feijiWithPairCardKeys[i]) == -1)
                {
                    tmpFWPCardKeys.Add(feijiWithPairCardKeys[i]);
                }
            }
            for (int i = 0; i < tmpfeijiCardkeys.Count; i++)
            {
                if (tmpfeijiCardkeys[i] > cardvalue && zhadanCardKeys.IndexOf(tmpfeijiCardkeys[i]) == -1)
                {
                    tmpFWPCardKeys.Add(tmpfeijiCardkeys[i]);
                }
            }


            //转化成卡牌
            for (int i = 0; i < tmpFWPCardKeys.Count; i++)
            {
                // Every collected rank becomes one single card, its first stored card.
                List<int> templist = new List<int>();
                templist.Add(cardsDict[tmpFWPCardKeys[i]][0]);
                ret.Add(templist);
            }
            //炸弹做单牌提示
            if (zhadanCardKeys?.Count > 0)
            {
                // Bombs are offered whole, unfiltered by cardvalue, because a bomb beats a single.
                for (int i = 0; i < zhadanCardKeys.Count; i++)
                {
                    ret.Add(cardsDict[zhadanCardKeys[i]]);
                }
            }
            // When HasTianZun reports true: each joker alone, then both together.
            if (hasTianzun)
            {
                List<int> tztips = new List<int>();
                tztips.Add(CARDKEYXW);
                ret.Add(tztips);

                tztips = new List<int>();
                tztips.Add(CARDKEYDW);
                ret.Add(tztips);

                tztips = new List<int>();
                tztips.Add(CARDKEYXW);
                tztips.Add(CARDKEYDW);
                ret.Add(tztips);
            }

            // Last, single-copy straight ranks above cardvalue, from highest to lowest.
            for (int i = tmpLzKeys.Count-1; i >= 0; i--)
            {
                if (tmpLzKeys[i] > cardvalue && cardsStat[tmpLzKeys[i]] == 1)
                {
                    List<int> templist = new List<int>();
                    templist.Add(cardsDict[tmpLzKeys[i]][0]);
                    ret.Add(templist);
                }
            }
            return ret;
        }
        //根据牌的rank进行检索对子
        private static List<List<int>> FindDuiziBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int,int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Builds pair hints above cardvalue with the same straight scan as FindDanBySort:
            // standalone pairs, pair-run ranks, triples outside planes, plane ranks, then whole
            // bombs and the joker pair. Last come two-copy ranks inside straights. Each typed hint
            // is the first two stored cards of its rank.
            List<List<int>> ret = new List<List<int>>();
            bool hasTianzun = HasTianZun(cardkeys);
            List<int> tmpCardkeys = new List<int>();
            List<int> tmpLzKeys = new List<int>();
            bool feijiWithPair;
            List<int> lzCardkeys;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                feijiWithPair = false;
                while(i+4 < cardkeys.Count && cardkeys[i] < CARDKEYJ && (cardkeys[i+4]-cardkeys[i]) == 4)
                {
                    feijiWithPair = true;
                    tmpLzKeys.Add(cardkeys[i]);
                    i += 1;
                }
                if (feijiWithPair)
                {
                    tmpLzKeys.Add(cardkeys[i]);
                    tmpLzKeys.Add(cardkeys[i+1]);
                    tmpLzKeys.Add(cardkeys[i+2]);
                    tmpLzKeys.Add(cardkeys[i+3]);
                    i += 3;
                    feijiWithPair = false;
                }
                //如果有天尊和有王那么小鬼和小王不能被采用
                if (!hasTianzun || (cardkeys[i] < CARDKEYXW))
                {
                    tmpCardkeys.Add(cardkeys[i]);
                }
            }
            lzCardkeys = FindLianDui(cardsStat, cardkeys, 0, 3);
            List<int> lzAll = new List<int>();
            for (int i = 0; i < lzCardkeys.Count; i++)
            {
                lzAll.Add(lzCardkeys[i]);
                if(lzAll.IndexOf(lzCardkeys[i] + 1) == -1)
                    lzAll.Add(lzCardkeys[i] + 1);
                if (lzAll.IndexOf(lzCardkeys[i] + 2) == -1)
                    lzAll.Add(lzCardkeys[i] + 2);
            }
            List<int> oldCardkeys = FindDui(cardsStat, 0);
            List<int> feijiCardkeys = FindFeiji(cardsStat, cardkeys, 0, 2);
            List<int> tmpfeijiCardkeys = new List<int>();
            for (int i = 0; i < feijiCardkeys.Count; i++)
            {
                tmpfeijiCardkeys.Add(feijiCardkeys[i]);
                if (tmpfeijiCardkeys.IndexOf(feijiCardkeys[i] + 1) == -1)
                    tmpfeijiCardkeys.Add(feijiCardkeys[i] + 1);
            }
            List<int> feijiWithPairCardKeys = FindSandai(cardsStat, 0);
            List<int> zhadanCardKeys = FindZhadan(cardsStat, 0);
            //skip fei ji with pair
            List<int> tmpFWPCardKeys = new List<int>();
            // Exactly two copies, outside any pair run and outside any straight.
            for(int i = 0; i < oldCardkeys.Count; i++)
            {
                if(oldCardkeys[i] > cardvalue && cardsStat[oldCardkeys[i]] == 2
                    && lzAll.IndexOf(oldCardkeys[i]) == -1 && tmpLzKeys.IndexOf(oldCardkeys[i]) == -1)
                {
                    tmpFWPCardKeys.Add(oldCardkeys[i]);
                }
            }
            // Two-copy ranks in pair runs that are not also straight ranks.
            for (int i = 0; i < lzAll.Count; i++)
            {
                if (lzAll[i] > cardvalue && cardsStat[lzAll[i]] == 2
                   && tmpLzKeys.IndexOf(lzAll[i]) == -1)
                {
                    tmpFWPCardKeys.Add(lzAll[i]);
                }
            }
            // Triples that are not bombs are split to make a pair; a triple inside a plane is left
            // to the next loop.
            for (int i = 0; i < feijiWithPairCardKeys.Count; i++)
            {
                if (feijiWithPairCardKeys[i] > cardvalue && tmpfeijiCardkeys.IndexOf(feijiWithPairCardKeys[i]) == -1
                    && zhadanCardKeys.IndexOf(feijiWithPairCardKeys[i]) == -1)
                {
                    tmpFWPCardKeys.Add(feijiWithPairCardKeys[i]);
                }
            }
            for (int i = 0; i < tmpfeijiCardkeys.Count; i++)
            {
                if (tmpfeijiCardkeys[i] > cardvalue && zhadanCardKeys.IndexOf(tmpfeijiCardkeys[i]) == -1)
                {
                    tmpFWPCardKeys.Add(tmpfeijiCardkeys[i]);
                }
            }
            //转化成卡牌
            for (int i = 0; i < tmpFWPCardKeys.Count; i++)
            {
                // Every collected rank becomes the first two stored cards of that rank.
                List<int> templist = new List<int>();
                templist.Add(cardsDict[tmpFWPCardKeys[i]][0]);
                templist.Add(cardsDict[tmpFWPCardKeys[i]][1]);
                ret.Add(templist);
            }
            //炸弹做对牌提示
            if (zhadanCardKeys?.Count > 0)
            {
                for (int i = 0; i < zhadanCardKeys.Count; i++)
                {
                    ret.Add(cardsDict[zhadanCardKeys[i]]);
                }
            }
            if (hasTianzun)
            {
                List<int> tztips = new List<int>();
                tztips.Add(CARDKEYXW);
                tztips.Add(CARDKEYDW);
                ret.Add(tztips);
            }

            // Straight ranks holding exactly two copies, skipped if already offered above.
            for (int i = 0; i < tmpLzKeys.Count; i++)
            {
                if (tmpLzKeys[i] > cardvalue && cardsStat[tmpLzKeys[i]] == 2 && tmpFWPCardKeys.IndexOf(tmpLzKeys[i]) == -1)
                {
                    List<int> templist = new List<int>();
                    templist.Add(cardsDict[tmpLzKeys[i]][0]);
                    templist.Add(cardsDict[tmpLzKeys[i]][1]);
                    ret.Add(templist);
                }
            }
            return ret;
        }
        //根据牌的rank进行检索三张
        private static List<List<int>> FindSanzhangBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int,int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            // Builds three-card hints above cardvalue: triples outside planes, plane ranks, and
            // bombs cut to three of their cards. Then come whole bombs and the joker pair. Last
            // come triples held back because they sit in a straight made mostly of singles.
            List<List<int>> ret = new List<List<int>>();
            bool hasTianzun = HasTianZun(cardkeys);
            List<int> tmpCardkeys = new List<int>();
            List<int> tmpLzKeys = new List<int>();
            //3带2时不能带跟它同花色的3带2
            List<int> tmpLzKeysHuaSe = new List<int>();
            bool feijiWithPair;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                feijiWithPair = false;
                bool tmpLzKeyB = false;
                // Same straight scan as the other finders. For each window of five ranks it also
                // counts ranks whose count is not one; fewer than three marks the window. Example:
                // counts 1,1,3,1,1 on 3 to 7 give 1, so 3 and the four ranks after it go to
                // tmpLzKeysHuaSe, and the triple 5 waits until the end.
                while(i+4 < cardkeys.Count && cardkeys[i] < CARDKEYJ && (cardkeys[i+4]-cardkeys[i]) == 4)
                {
                    feijiWithPair = true;
                    tmpLzKeyB = false;
                    tmpLzKeys.Add(cardkeys[i]);
                    int noThreeNum = 0;
                    for(int j = i; j < i + 5; j++)
                    {
                        if(cardsStat[cardkeys[j]] != 1)
                        {
                            noThreeNum++;
                        }
                    }
                    if(noThreeNum < 3)
                    {
                        //不能出连对提示时，可以出飞机提示
                        tmpLzKeyB = true;
                        tmpLzKeysHuaSe.Add(cardkeys[i]);
                    }
                    i += 1;
                }
                // tmpLzKeyB is reset at each window, so only the last window decides whether the
                // trailing four ranks are marked.
                if (feijiWithPair)
                {
                    if (tmpLzKeyB)
                    {
                        tmpLzKeysHuaSe.Add(cardkeys[i]);
                        tmpLzKeysHuaSe.Add(cardkeys[i+1]);
                        tmpLzKeysHuaSe.Add(cardkeys[i+2]);
                        tmpLzKeysHuaSe.Add(cardkeys[i+3]);
                    }
                    tmpLzKeys.Add(cardkeys[i]);
                    tmpLzKeys.Add(cardkeys[i+1]);
                    tmpLzKeys.Add(cardkeys[i+2]);
                    tmpLzKeys.Add(cardkeys[i+3]);
                    i += 3;
                    feijiWithPair = false;
                }
                //如果有天尊和有王那么小鬼和小王不能被采用
                if (!hasTianzun || (cardkeys[i] < CARDKEYXW))
                {
                    tmpCardkeys.Add(cardkeys[i]);
                }
            }
            List<int> feijiCardkeys = FindFeiji(cardsStat, cardkeys, 0, 2);
            List<int> tmpfeijiCardkeys = new List<int>();
            for (int i = 0; i < feijiCardkeys.Count; i++)
            {
                tmpfeijiCardkeys.Add(feijiCardkeys[i]);
                if(tmpfeijiCardkeys.IndexOf(feijiCardkeys[i]+1) == -1)
                    tmpfeijiCardkeys.Add(feijiCardkeys[i]+1);
            }
            List<int> feijiWithPairCardKeys = FindSandai(cardsStat, 0);
            List<int> zhadanCardKeys = FindZhadan(cardsStat, 0);
            //skip fei ji with pair
            List<int> tmpFWPCardKeys = new List<int>();
            // Triples outside planes that are neither bombs nor marked by the straight scan.
            for(int i = 0; i < feijiWithPairCardKeys.Count; i++)
            {
                if(feijiWithPairCardKeys[i] > cardvalue && tmpfeijiCardkeys.IndexOf(feijiWithPairCardKeys[i]) == -1
                    && zhadanCardKeys.IndexOf(feijiWithPairCardKeys[i]) == -1 && tmpLzKeysHuaSe.IndexOf(feijiWithPairCardKeys[i]) == -1)
                {
                    tmpFWPCardKeys.Add(feijiWithPairCardKeys[i]);
                }
            }
            for(int i = 0; i < tmpfeijiCardkeys.Count; i++)
            {
                if(tmpfeijiCardkeys[i] > cardvalue && zhadanCardKeys.IndexOf(tmpfeijiCardkeys[i]) == -1 && tmpLzKeysHuaSe.IndexOf(tmpfeijiCardkeys[i]) == -1)
                {
                    tmpFWPCardKeys.Add(tmpfeijiCardkeys[i]);
                }
            }
            // Bomb ranks above cardvalue also give a tip of their first three cards.
            for (int i = 0; i < zhadanCardKeys.Count; i++)
            {
                if (zhadanCardKeys[i] > cardvalue)
                {
                    tmpFWPCardKeys.Add(zhadanCardKeys[i]);
                }
            }
            //转化成卡牌
            for (int i = 0; i < tmpFWPCardKeys.Count; i++)
            {
                // Every collected rank becomes the first three stored cards of that rank.
                List<int> templist = new List<int>();
                templist.Add(cardsDict[tmpFWPCardKeys[i]][0]);
                templist.Add(cardsDict[tmpFWPCardKeys[i]][1]);
                templist.Add(cardsDict[tmpFWPCardKeys[i]][2]);
                ret.Add(templist);
            }
            //炸弹做三张提示
            if (zhadanCardKeys?.Count > 0)
            {
                // Then every bomb again, whole.
                for (int i = 0; i < zhadanCardKeys.Count; i++)
                {
                    ret.Add(cardsDict[zhadanCardKeys[i]]);
                }
            }
            if (hasTianzun)
            {
                List<int> templist = new List<int>();
                templist.Add(CARDKEYXW);
                templist.Add(CARDKEYDW);
                ret.Add(templist);
            }

            // The held-back triples: ranks with three or more copies above cardvalue that were not
            // offered above.
            List<int> oldCardkeys = FindSandai(cardsStat, 0);
            for (int i = 0; i < oldCardkeys.Count; i++)
            {
                if(tmpFWPCardKeys.IndexOf(oldCardkeys[i]) == -1 && oldCardkeys[i] > cardvalue)
                {
                    List<int> templist = new List<int>();
                    templist.Add(cardsDict[oldCardkeys[i]][0]);
                    templist.Add(cardsDict[oldCardkeys[i]][1]);
                    templist.Add(cardsDict[oldCardkeys[i]][2]);
                    ret.Add(templist);
                }
            }
            return ret;
        }

        /// <summary>
        /// 对子
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<int> FindDui(Dictionary<int, int> cardsStat, int cardvalue)
        {
            // Ranks with two or more copies above cardvalue, ascending. Joker keys count as ranks
            // here too.
            List<int> ret = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value >= 2 && pair.Key > cardvalue)
                {
                    ret.Add(pair.Key);
                }
            }
            ret.Sort();
            return ret;
        }

        /// <summary>
        /// 连对
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <param name="cardvalue"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        private static List<int> FindLianDui(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count)
        {
            // count 0 is answered with an empty list, because the test below would otherwise read
            // cardkeys[i - 1].
            List<int> ret = new List<int>();
            if (count == 0)
            {
                return ret;
            }
            // No start above cardvalue can fit below A. Example: against three pairs starting at Q
            // (key 12), 12 + 2 = 14, so nothing is returned.
            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return ret;
            }
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // The run must be consecutive (sorted distinct keys) and must not end on key 15,
                // and every rank in it needs two or more copies.
                if (cardkeys[i] > cardvalue
                    && i + count - 1 < cardkeys.Count
                    && cardkeys[i + count - 1] == cardkeys[i] + count - 1
                    && cardkeys[i] + count - 1 != CARDKEYE
                    )
                {
                    bool allpair = true;
                    for (int j = i; j < i + count; j++)
                    {
                        if (cardsStat[cardkeys[j]] < 2)
                        {
                            allpair = false;
                            break;
                        }
                    }
                    if (allpair)
                    {
                        ret.Add(cardkeys[i]);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 三带0
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<int> FindSandai(Dictionary<int, int> cardsStat, int cardvalue)
        {
            // Ranks with three or more copies above cardvalue, ascending; bomb ranks are included.
            List<int> ret = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value >= 3 && pair.Key > cardvalue)
                {
                    ret.Add(pair.Key);
                }
            }
            ret.Sort();
            return ret;
        }


        /// <summary>
        /// Returns the start ranks of count consecutive ranks with three or more copies each,
        /// starting above cardvalue. Neither the start nor the end may be key 15.
        /// </summary>
        private static List<int> FindFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count, bool withPair = false)
        {
            List<int> ret = new List<int>();
            // count 0 is answered with an empty list, because the test below would otherwise read
            // cardkeys[i - 1].
            if (count == 0)
            {
                return ret;
            }
            if(cardvalue+count-1 >= CARDKEYA)
            {
                return ret;
            }
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] != CARDKEYE && cardkeys[i] > cardvalue
                    && i + count - 1 < cardkeys.Count
                    && cardkeys[i + count - 1] == cardkeys[i] + count - 1
                    && cardkeys[i + count - 1] != CARDKEYE
                    )
                {
                    bool isright = true;
                    for (int j = i; j < i + count; j++)
                    {
                        if(withPair)
                        {
                            if (cardsStat[cardkeys[j]] >= 3)
                            {
                                continue;
                            }
                            isright = false;
                            break;
                        }
                        if (cardsStat[cardkeys[j]] < 3)
                        {
                            isright = false;
                            break;
                        }
                    }
                    if (isright)
                    {
                        ret.Add(cardkeys[i]);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 炸弹
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardvalue"></param>
        /// <returns></returns>
        private static List<int> FindZhadan(Dictionary<int, int> cardsStat, int cardvalue, int upcardsCount = 4)
        {
            // With the default threshold of 4 and cardvalue 0, every rank with four or more copies
            // is returned, ascending.
            List<int> ret = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value >= 4)
                {
                    if (pair.Value > upcardsCount || (pair.Value == upcardsCount && pair.Key > cardvalue))
                        ret.Add(pair.Key);
                }
            }
             ret.Sort();
            return ret;
        }
        /// <summary>
        /// Returns the type number listed on the public overload, and the first passing test wins.
        /// The order is single-rank types, two-rank three-with-one, three-with-pair and joker sets,
        /// chained bombs by rank count, then straights, pair runs, four with two, four with two
        /// pairs and planes. A set that matches nothing returns 0.
        /// </summary>
        private static int GetCardType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue, out int feijicount , int cardTypeId = 0)
        {
            keyvalue = 0;
            feijicount = 0;
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return 0;
            }
            // keyvalue starts as the lowest rank of a chained bomb. Each later test overwrites it
            // through its own out argument, and every such test resets it to 0 before checking.
            bool isLianzha = IsLianZha(cardsStat, cardkeys, out keyvalue);
            if (cardsStat.Count == 1)
            {
                foreach (KeyValuePair<int, int> pair in cardsStat)
                {
                    //单
                    if (pair.Value == 1)
                    {
                        keyvalue = pair.Key;
                        return 1;
                    }
                    //对子
                    if (pair.Value == 2)
                    {
                        // Two copies of one joker key count as a bomb (13), not as a pair.
                        keyvalue = pair.Key;
                        //王炸
                        if (pair.Key == CARDKEYXW || pair.Key == CARDKEYDW)
                        {
                            return 13;
                        }
                        return 2;
                    }
                    //散三张
                    if (pair.Value == 3 && cards.Count == 3)
                    {
                        keyvalue = pair.Key;
                        return 3;
                    }
                    //炸
                    if (pair.Value >= 4)
                    {
                        // Four or more copies of one rank are a bomb.
                        keyvalue = pair.Key;
                        return 13;
                    }
                }
            }else if (cardkeys.Count == 2)
            {
                // Two ranks with 4 cards: IsSandaiDan accepts 3 + 1 and rejects 2 + 2, since
                // neither rank then has three copies.
                if (cards.Count == 4 && IsSandaiDan(cardsStat, cardkeys, out keyvalue))
                {
                    //三带一
                    return 4;
                }
                else if (cards.Count == 5 && IsSandaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    //三带对
                    return 5;
                }
                else if (cards.Count == 2 && cards.IndexOf(CARDKEYDW) != -1  && cards.IndexOf(CARDKEYXW) != -1)
                {//王炸
                    // Exactly the two different jokers.
                    return 14;
                }
                else if (cards.Count >= 3 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {//天尊
                    // Three or more cards made only of 52 and 53 are a bomb.
                    return 13;
                }else if (cards.Count/2 >= 4 && isLianzha)
                {
                    //炸弹
                    return 13;
                }
            }
            else if (cardkeys.Count == 3)
            {
                // For 2 to 6 ranks, a chained bomb with at least four copies per rank is type 13.
                // IsLianZha already requires equal counts of four or more per rank.
                if (cards.Count / 3 >= 4 && isLianzha)
                {
                    //炸弹
                    return 13;
                }
            }
            else if (cardkeys.Count == 4)
            {
                if (cards.Count / 4 >= 4 && isLianzha)
                {
                    //炸弹
                    return 13;
                }
            }
            else if (cardkeys.Count == 5)
            {
                if (cards.Count / 5 >= 4 && isLianzha)
                {
                    //炸弹
                    return 13;
                }
            }
            else if (cardkeys.Count == 6)
            {
                if (cards.Count / 6 >= 4 && isLianzha)
                {
                    //炸弹
                    return 13;
                }
            }
            // Multi-rank patterns are tried in this order, and the first one that passes wins.
            // Example: twelve cards forming four consecutive triples report 8, although the
            // kicker-plane test would also pass.
            if (cardkeys.Count >= 2)
            {
                // Straights need five ranks and pair runs three; IsSiDaiDan and IsSiDaiDui are
                // tried only on 6 and 8 cards.
                if (cardkeys.Count >= 5 && IsShunzi(cardsStat, cardkeys, out keyvalue))
                {
                    //顺子
                    return  6;
                }
                else if (cardkeys.Count >= 3 && IsLiandui(cardsStat, cardkeys, out keyvalue))
                {
                    //连对
                    return 7;
                }
                else if (cards.Count == 6 && IsSiDaiDan(cardsStat, cardkeys, out keyvalue))
                {
                    //四带双，只会有双
                    return 11;
                }
                else if (cards.Count == 8 && IsSiDaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    //四带双对
                    return 12;
                }
                else if (cards.Count % 3 == 0 && cardkeys.Count >= 2 && IsFeijhi0(cardsStat, cardkeys, out keyvalue))
                {
                    //飞机
                    return 8;
                }
                else if (cards.Count % 4 == 0 && IsFeijhiDan(cardsStat, cardkeys, out keyvalue))
                {
                    //飞机带两个单牌
                    if(cardTypeId == 0 || cardTypeId == 9)
                        return 9;
                }
                else if (cards.Count % 5 == 0 && cardkeys.Count >= 3 && IsFeijhiDui(cardsStat, cardkeys, out keyvalue))
                {
                    //飞机带对
                    return 10;
                }
            }
            // Also reached when the kicker-plane test passes but cardTypeId is neither 0 nor 9,
            // because the pair-plane test sits in the same else-if chain.
            return 0;
        }
        /// <summary>
        /// 顺子检测（大于等于5张）
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <returns></returns>
        private static bool IsShunzi(Dictionary<int,int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Accepts five or more consecutive ranks with exactly one card each, none above A;
            // keyvalue is the lowest rank.
            keyvalue = 0;
            if (cardkeys.Count < 5)
            {
                return false;
            }
            List<int> tmpkys = null;
            if(tmpkys == null)
                tmpkys = cardkeys;
            // A maximum above 14 rules out key 15 and the jokers.
            if (tmpkys.Max() > CARDKEYA)
            {
                return false;
            }
            // Example: ranks 3 to 7 give 7 - 3 + 1 = 5, equal to the 5 distinct ranks, so they are
            // consecutive.
            if(tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
            {
                for(int i=0; i < tmpkys.Count; i++)
                {
                    if(cardsStat[tmpkys[i]] != 1)
                    {
                        return false;
                    }
                }
                if(keyvalue == 0)
                {
                    keyvalue = tmpkys.Min();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 飞机带单判断（带两张）
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <returns></returns>
        private static bool IsFeijhiDan(Dictionary<int,int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Reads the set as consecutive triples plus one single kicker per triple, with total /
            // 4 triples. It finds plane starts of that length and requires the starts themselves
            // to be consecutive.
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            int cardCount = 0;
            foreach(int item in cardsStat.Values)
            {
                cardCount += item;
            }
            // Rejects only totals that are both odd and below 8; the caller has already required a
            // multiple of 4.
            if(cardCount % 2 != 0 && cardCount < 8)
            {
                return false;
            }
            // Example: 5,5,5,6,6,6,9,J is 8 cards, so 2 triples. FindFeiji finds start 5, a single
            // start is trivially consecutive, and keyvalue becomes 5.
            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, cardCount/4);
            if(tmpkys.Count == 0 || tmpkys.Max() > CARDKEYA)
            {
                return false;
            }
            if(tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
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
        /// 飞机带对牌的检测
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <returns></returns>
        private static bool IsFeijhiDui(Dictionary<int,int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Accepts consecutive triples with one pair of kickers per triple, total / 5 triples.
            // Every rank in the set needs two or more cards.
            keyvalue = 0;
            if (cardkeys.Count < 3)
            {
                return false;
            }
            // Key 15 holding exactly three cards rejects the whole set at once.
            foreach(int item in cardkeys)
            {
                if(item == CARDKEYE && cardsStat[item] == 3)
                {
                    return false;
                }
            }
            int cardCount = 0;
            foreach (int item in cardsStat.Values)
            {
                if(item < 2)
                {
                    return false;
                }
                cardCount += item;
            }
            // Example: 3,3,3,4,4,4,8,8,9,9 is 10 cards, so 2 triples. FindFeiji returns start 3,
            // and CheckDuiZiCount leaves 8 and 9 with two cards each, which makes 2 pairs.
            int feijicount = cardCount / 5;
            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, feijicount,true);
            if (tmpkys.Count == 0 || tmpkys.Max() > CARDKEYA)
            {
                return false;
            }
            //按顺序逐次减去3张算，飞机剩下最大偶数的牌数和飞机个数要匹配
            if(!CheckDuiZiCount(cardsStat, cardkeys, tmpkys, feijicount))
            {
                return false;
            }
            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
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
        /// For each candidate start it removes three cards from each rank of the plane. Every
        /// remaining count must then be even, and the number of pairs must equal feijiCount; the
        /// first start that passes returns true. A rank left with four cards counts as two pairs,
        /// so 3,3,3,4,4,4,8,8,8,8 passes.
        /// </summary>
        private static bool CheckDuiZiCount(Dictionary<int,int> _cardsStat, List<int> _cardkeys, List<int> tmpkys, int feijiCount)
        {
            bool ret = true;
            Dictionary<int,int> tmpCardsStat = new Dictionary<int, int>();
            foreach(int key in tmpkys)
            {
                ret = true;
                tmpCardsStat.Clear();
                tmpCardsStat = GameUtils.Clone(_cardsStat);
                for (int i=0; i < feijiCount; i++)
                {
                    // Every rank of the plane has an entry, because FindFeiji found it with three
                    // or more copies.
                    tmpCardsStat[key + i] -= 3;
                }
                int tmp2 = 0;
                foreach(int item in tmpCardsStat.Keys)
                {
                    int value = tmpCardsStat[item];
                    if(value != 0 && value % 2 > 0)
                    {
                        ret = false;
                        break;
                    }
                    tmp2 += value / 2;
                }
                if(tmp2 != feijiCount)
                {
                    ret = false;
                }
                if(ret)
                {
                    return ret;
                }
            }
            // When every start fails, the last result (false) is returned. An empty tmpkys would
            // give true, but IsFeijhiDui returns before calling in that case.
            return ret;
        }

        /// <summary>
        /// 飞机不带牌
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <returns></returns>
        private static bool IsFeijhi0(Dictionary<int,int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Accepts two or more consecutive ranks with exactly three cards each, none of them
            // key 15 or above A; keyvalue is the lowest rank.
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            foreach (int item in cardkeys)
            {
                if (item == CARDKEYE)
                {
                    return false;
                }
            }
            List<int> tmpkys = null;
            if (tmpkys == null)
                tmpkys = cardkeys;
            if (tmpkys.Max() > CARDKEYA)
            {
                return false;
            }
            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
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
        /// 连对判断
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <returns></returns>
        private static bool IsLiandui(Dictionary<int,int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Accepts three or more consecutive ranks with exactly two cards each, none above A;
            // keyvalue is the lowest rank.
            keyvalue = 0;
            if (cardkeys.Count < 3)
            {
                return false;
            }
            List<int> tmpkys = null;
            if (tmpkys == null)
                tmpkys = cardkeys;
            if (tmpkys.Max() > CARDKEYA)
            {
                return false;
            }
            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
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
        /// 连炸
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <returns></returns>
        private static bool IsLianZha(Dictionary<int,int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Accepts two or more consecutive ranks, none above A, all holding the same count of
            // four or more; keyvalue is the lowest rank. Example: 7,7,7,7,8,8,8,8 passes with key
            // 7, while four 7s and five 8s fail on the unequal counts.
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            List<int> tmpkys = null;
            if (tmpkys == null)
                tmpkys = cardkeys;
            if (tmpkys.Max() > CARDKEYA)
            {
                return false;
            }
            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
            {
                int type = cardsStat[tmpkys.Min()];
                if(type < 4)
                {
                    return false;
                }
                for (int i = 0; i < tmpkys.Count; i++)
                {
                    if (cardsStat[tmpkys[i]] != type)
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
        /// 三带一
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <returns></returns>
        private static bool IsSandaiDan(Dictionary<int,int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Sets keyvalue to a rank with three or more cards and succeeds if there is one. The
            // caller limits it to two ranks and four cards, so the split is 3 + 1.
            keyvalue = 0;
            foreach (KeyValuePair<int,int> pair in cardsStat)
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
        /// 三带对
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <returns></returns>
        private static bool IsSandaiDui(Dictionary<int,int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // With two ranks, the rank other than the triple must hold exactly two cards. For five
            // cards this accepts 3 + 2 and rejects 4 + 1.
            keyvalue = 0;
            foreach (KeyValuePair<int,int> pair in cardsStat)
            {
                if (pair.Value >= 3)
                {
                    keyvalue = pair.Key;
                }
            }
            if (cardsStat.Count == 2)
            {
                foreach (int key in cardsStat.Keys)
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
        /// 四带2
        /// </summary>
        /// <param name="cardsStat"></param>
        /// <param name="cardkeys"></param>
        /// <returns></returns>
        private static bool IsSiDaiDan(Dictionary<int,int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Six cards with a rank of four or more as the key. Two ranks pass (for example 4 +
            // 2), three ranks need the other two to hold one card each (4 + 1 + 1), and more ranks
            // fail.
            keyvalue = 0;

            if (cardkeys.Count < 2)
            {
                return false;
            }
            int cardCount = 0;
            foreach(int item in cardsStat.Values)
            {
                cardCount += item;
            }
            if(cardCount != 6)
            {
                return false;
            }
            foreach (KeyValuePair<int,int> pair in cardsStat)
            {
                if (pair.Value >= 4)
                {
                    keyvalue = pair.Key;
                }
            }
            if (cardsStat.Count == 2)
            {
                foreach (int key in cardsStat.Keys)
                {
                    if (key != keyvalue && cardsStat[key] < 1)
                    {
                        return false;
                    }
                }
            }
            else
            if (cardsStat.Count == 3)
            {
                foreach (int key in cardsStat.Keys)
                {
                    if (key != keyvalue && cardsStat[key] != 1)
                    {
                        return false;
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

        private static bool IsSiDaiDui(Dictionary<int,int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Eight cards over two or three ranks. Two ranks of exactly four each pass first, with
            // the higher rank as the key. Otherwise the rank with four or more is the key and
            // every other rank must hold exactly two, as in 7,7,7,7,9,9,J,J with key 7.
            keyvalue = 0;
            if (cardkeys.Count != 2 && cardkeys.Count != 3)
            {
                return false;
            }
            int cardCount = 0;
            foreach (int item in cardsStat.Values)
            {
                cardCount += item;
            }
            if (cardCount != 8)
            {
                return false;
            }
            // alreadyAssign stays true only if every rank holds exactly four cards; keyvalue then
            // holds the highest such rank.
            bool alreadyAssign = true;
            foreach (KeyValuePair<int,int> pair in cardsStat)
            {
                //4条
                if (pair.Value != 4)
                {
                    alreadyAssign = false;
                    break;
                }
                //主牌，取面值最大的
                if (pair.Key > keyvalue)
                {
                    keyvalue = pair.Key;
                }
            }
            //4带2对
            if (alreadyAssign && keyvalue > 0)
            {
                return true;
            }
            //4带2对，但对子不跟4在一起，必须跟四条在一起
            foreach (KeyValuePair<int,int> pair in cardsStat)
            {
                if (pair.Value >= 4)
                {
                    keyvalue = pair.Key;
                }
            }
            foreach (int key in cardsStat.Keys)
            {
                if (key != keyvalue && cardsStat[key] != 2)
                {
                    return false;
                }
            }
            if (keyvalue > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检测所有牌可以组成炸弹的个数
        /// </summary>
        public static int FindZhadanNum(List<int> allcards)
        {
            // Counts bombs in a hand. Each ordinary rank with four or more cards counts once;
            // jokers are counted apart and add one more bomb only when there are exactly four of
            // them.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            int wangcount = 0;
            foreach (int x in allcards)
            {
                if (x == CARDKEYXW)
                {
                    wangcount += 1;
                }
                else if (x == CARDKEYDW)
                {
                    wangcount += 1;
                }
                else
                {
                    key = x % CARDKEYk + 1;
                    if (key < 3) key += CARDKEYk;
                    if (!cardsDict.ContainsKey(key))
                    {
                        cardsDict.Add(key, new List<int>());
                        cardsStat.Add(key, 0);
                        cardkeys.Add(key);
                    }
                    cardsDict[key].Add(x);
                    cardsStat[key] += 1;
                }
            }
            cardkeys.Sort();

            // With cardvalue 2 and the default threshold of 4, every rank key (3 or more) holding
            // four or more cards passes.
            int count = FindZhadan(cardsStat, 2).Count;
            if (wangcount == 4)
            {
                count += 1;
            }
            return count;
        }
        /// <summary>
        /// Maps each ordinary rank with four or more cards to all its server numbers; jokers are
        /// left out entirely.
        /// </summary>
        public static Dictionary<int, List<int>> FindZhadanList(List<int> allcards)
        {
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            foreach (int x in allcards)
            {
                if (x == CARDKEYXW)
                {
                }
                else if (x == CARDKEYDW)
                {
                }
                else
                {
                    key = x % CARDKEYk + 1;
                    if (key < 3) key += CARDKEYk;
                    if (!cardsDict.ContainsKey(key))
                    {
                        cardsDict.Add(key, new List<int>());
                        cardkeys.Add(key);
                    }
                    cardsDict[key].Add(x);
                }
            }
            var zhadanlist = new Dictionary<int, List<int>>();
            foreach (var item in cardsDict.Keys)
            {
                if (cardsDict[item].Count >= 4)
                    zhadanlist.Add(item, cardsDict[item]);
            }
            return zhadanlist;
        }

        /// <summary>
        /// 排序带3带2的牌
        /// </summary>
        public static List<int> SortSandai(List<int> alloutcards)
        {
            // Orders a selection for display: triples first, highest rank first, then the
            // remaining cards by descending rank. Example: ranks 7,7,7,7,5,5,5,9 give
            // 7,7,7,5,5,5,9,7; the fourth 7 follows 9 because leftover ranks are walked from high
            // to low.
            List<int> reList = new List<int>();

            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            foreach (int x in alloutcards)
            {
                // Jokers keep their server numbers as keys.
                if (x > 51) key = x;
                else key = x % CARDKEYk + 1;
                if (key < 3) key += CARDKEYk;
                if (!cardsDict.ContainsKey(key))
                {
                    cardsDict.Add(key, new List<int>());
                    cardsStat.Add(key, 0);
                }
                cardsDict[key].Add(x);
                cardsStat[key] += 1;
            }
            List<int> threeKeys = FindSandai(cardsStat, 0);
            for (int i = threeKeys.Count - 1; i >= 0; i--)
            {
                reList.Add(cardsDict[threeKeys[i]][0]);
                reList.Add(cardsDict[threeKeys[i]][1]);
                reList.Add(cardsDict[threeKeys[i]][2]);
            }
            //将剩余的牌添加进去
            List<int> leftCardsKey = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value != 3)
                {
                    leftCardsKey.Add(pair.Key);
                }
            }
            leftCardsKey.Sort();
            for (int i = leftCardsKey.Count - 1; i >= 0; i--)
            {
                if (cardsDict[leftCardsKey[i]].Count == 1)
                {
                    reList.Add(cardsDict[leftCardsKey[i]][0]);
                }
                else if (cardsDict[leftCardsKey[i]].Count == 2)
                {
                    reList.Add(cardsDict[leftCardsKey[i]][0]);
                    reList.Add(cardsDict[leftCardsKey[i]][1]);
                }
                else if (cardsDict[leftCardsKey[i]].Count > 3)
                {
                    // A rank with more than three cards already gave its first three to the triple
                    // part, so only its cards from index 3 on are added here.
                    for (int j = 3; j < cardsDict[leftCardsKey[i]].Count; j++)
                    {
                        reList.Add(cardsDict[leftCardsKey[i]][j]);
                    }
                }
            }
            return reList;
        }
        /// <summary>
        /// Ranks with exactly three cards above cardvalue, ascending.
        /// </summary>
        private static List<int> FindNumSan(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> ret = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value == 3 && pair.Key > cardvalue)
                {
                    ret.Add(pair.Key);
                }
            }
            ret.Sort();
            return ret;
        }
        /// <summary>
        /// 排序飞机带对的牌
        /// </summary>
        public static List<int> SortFeijiWithPair(List<int> alloutcards)
        {
            // Orders a plane with pairs for display: ranks with exactly three cards come first,
            // highest first, then other ranks from high to low. A rank with more than three cards
            // contributes its first four, and a pair contributes both cards.
            List<int> reList = new List<int>();

            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            foreach (int x in alloutcards)
            {
                key = x % CARDKEYk + 1;
                if (key < 3) key += CARDKEYk;
                if (!cardsDict.ContainsKey(key))
                {
                    cardsDict.Add(key, new List<int>());
                    cardsStat.Add(key, 0);
                }
                cardsDict[key].Add(x);
                cardsStat[key] += 1;
            }
            List<int> threeKeys = FindNumSan(cardsStat, 0);
            for (int i = threeKeys.Count - 1; i >= 0; i--)
            {
                reList.Add(cardsDict[threeKeys[i]][0]);
                reList.Add(cardsDict[threeKeys[i]][1]);
                reList.Add(cardsDict[threeKeys[i]][2]);
            }
            //将剩余的牌添加进去
            List<int> leftCardsKey = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value != 3)
                {
                    leftCardsKey.Add(pair.Key);
                }
            }
            leftCardsKey.Sort();
            for (int i = leftCardsKey.Count - 1; i >= 0; i--)
            {
                if (cardsDict[leftCardsKey[i]].Count == 1)
                {
                    reList.Add(cardsDict[leftCardsKey[i]][0]);
                }
                else if (cardsDict[leftCardsKey[i]].Count > 3)
                {
                    reList.Add(cardsDict[leftCardsKey[i]][0]);
                    reList.Add(cardsDict[leftCardsKey[i]][1]);
                    reList.Add(cardsDict[leftCardsKey[i]][2]);
                    reList.Add(cardsDict[leftCardsKey[i]][3]);
                }
                else if (cardsDict[leftCardsKey[i]].Count == 2)
                {
                    reList.Add(cardsDict[leftCardsKey[i]][0]);
                    reList.Add(cardsDict[leftCardsKey[i]][1]);
                }
            }
            return reList;
        }
        /// <summary>
        /// Ranks with four or more cards above cardvalue, ascending.
        /// </summary>
        private static List<int> FindSi(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> ret = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value > 3 && pair.Key > cardvalue)
                {
                    ret.Add(pair.Key);
                }
            }
            ret.Sort();
            return ret;
        }
        /// <summary>
        /// 排序带4带2的牌
        /// </summary>
        public static List<int> SortSidai(List<int> alloutcards)
        {
            // Orders four with kickers for display: every rank with four or more cards in full,
            // highest first, then single and paired ranks from high to low.
            List<int> reList = new List<int>();
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int key = 0;
            foreach (int x in alloutcards)
            {
                // Jokers get keys 16 and 17, above every ordinary rank and distinct from each
                // other, so a joker kicker is placed before any ordinary kicker.
                if (x == CARDKEYXW)
                {
                    key = 16;
                }
                else if (x == CARDKEYDW)
                {
                    key = 17;
                }
                else
                {
                    key = x % CARDKEYk + 1;
                    if (key < 3) key += CARDKEYk;
                }
                if (!cardsDict.ContainsKey(key))
                {
                    cardsDict.Add(key, new List<int>());
                    cardsStat.Add(key, 0);
                }
                cardsDict[key].Add(x);
                cardsStat[key] += 1;
            }

            List<int> fourKeys = FindSi(cardsStat, 0);
            for (int i = fourKeys.Count - 1; i >= 0; i--)
            {
                for (int j = 0; j < cardsDict[fourKeys[i]].Count; j++)
                {
                    reList.Add(cardsDict[fourKeys[i]][j]);
                }
            }
            //将剩余的牌添加进去
            List<int> leftCardsKey = new List<int>();
            foreach (KeyValuePair<int, int> pair in cardsStat)
            {
                if (pair.Value < 4)
                {
                    leftCardsKey.Add(pair.Key);
                }
            }
            leftCardsKey.Sort();
            for (int i = leftCardsKey.Count - 1; i >= 0; i--)
            {
                if (cardsDict[leftCardsKey[i]].Count == 1)
                {

                    reList.Add(cardsDict[leftCardsKey[i]][0]);
                }
                else if (cardsDict[leftCardsKey[i]].Count == 2)
                {

                    reList.Add(cardsDict[leftCardsKey[i]][0]);
                    reList.Add(cardsDict[leftCardsKey[i]][1]);
                }
                else if (cardsDict[leftCardsKey[i]].Count == 5)
                {
                    reList.Add(cardsDict[leftCardsKey[i]][4]);
                }
                else if (cardsDict[leftCardsKey[i]].Count == 6)
                {
                    reList.Add(cardsDict[leftCardsKey[i]][4]);
                    reList.Add(cardsDict[leftCardsKey[i]][5]);
                }
            }
            return reList;
        }

        /// <summary>
        /// Equal only when both lists have the same length and the same value at every position, so
        /// order matters: [3,5] and [5,3] differ.
        /// </summary>
        protected static bool CompareListEqual(List<int> arrayA, List<int> arrayB)
        {
            bool isequal = true;
            int i = 0;
            if (arrayA.Count != arrayB.Count)
            {
                return false;
            }
            while (isequal && i < arrayA.Count)
            {
                if (arrayA[i] != arrayB[i])
                {
                    isequal = false;
                }
                i++;
            }
            return isequal;
        }
        /// <summary>
        /// Appends a fresh copy of addTip to addInTips unless an identical list is already there,
        /// then returns the same addInTips. The copy lets callers keep changing addTip afterwards.
        /// </summary>
        private static List<List<int>> AddList2Tips(List<int> addTip, List<List<int>> addInTips)
        {
            for (int j = 0; j < addInTips.Count; j++)
            {
                if (CompareListEqual(addTip, addInTips[j]))
                {
                    return addInTips;
                }
            }
            addInTips.Add(new List<int>());
            foreach (var item in addTip)
            {
                addInTips[addInTips.Count - 1].Add(item);
            }
            return addInTips;
        }
    }
}
