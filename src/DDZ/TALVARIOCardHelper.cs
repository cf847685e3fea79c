/*
 * Classifies, compares and suggests plays for a card game whose hands are lists of integer ids.
 * Ids up to 51 map to ranks 3 to CARDKEYE through id % 13 + 1, with results 1 and 2 raised by 13;
 * ids 52 and 53 keep their own value as their rank. Most entry points first group the ids by rank
 * into per-rank id lists, per-rank counts and a sorted list of distinct ranks, then pass these to
 * private finders and recognisers. GetCardType and GetBombType classify a play, CanSend compares
 * two classified plays, and Tips and GetStreakList search a hand for candidates. The class holds
 * no state, though CanSend reads the top bomb tier from the TALVARIOManager singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;


namespace DDZ
{
    /// <summary>
    /// All members are static and every call rebuilds its own rank grouping from the ids it is
    /// given, so callers can use the methods in any order.
    /// </summary>
    public class TALVARIOCardHelper
    {
        #region 牌型ID从低到高

        /// <summary>
        /// The CARDKEY constants name rank values on the scale the grouping code produces; several
        /// of them also serve as play-type ids returned by GetCardType, such as CARDKEY8, CARDKEY9
        /// and CARDKEY10 for the three plane kinds.
        /// </summary>
        public const int CARDKEY3 = 3;

        /// <summary>
        /// CARDKEY4 is also the smallest per-rank count that IsLianZha accepts for a connected
        /// bomb, and GetCardType divides card counts against it.
        /// </summary>
        public const int CARDKEY4 = 4;

        public const int CARDKEY5 = 5;

        public const int CARDKEY6 = 6;

        public const int CARDKEY7 = 7;

        public const int CARDKEY8 = 8;

        public const int CARDKEY9 = 9;

        public const int CARDKEY10 = 10;

        /// <summary>
        /// CARDKEYJ is also the type id GetCardType returns for a four with two singles
        /// (IsSiDaiDan), and Tips and CanSend branch on it in that sense.
        /// </summary>
        public const int CARDKEYJ = 11;

        /// <summary>
        /// CARDKEYQ is also the type id for a four with two pairs (IsSiDaiDui), used the same way
        /// by Tips and CanSend.
        /// </summary>
        public const int CARDKEYQ = 12;

        /// <summary>
        /// CARDKEYk has three roles: the modulo base that turns an id into a rank, the amount added
        /// to raise ranks 1 and 2 to 14 and 15, and the type id GetCardType returns for a bomb of
        /// any shape.
        /// </summary>
        public const int CARDKEYk = 13;

        /// <summary>
        /// CARDKEYA is the highest rank a straight, pair run, plane or connected bomb may reach;
        /// FindShunzi, FindFeiji, IsShunzi and IsLianZha all cap runs here.
        /// </summary>
        public const int CARDKEYA = 14;

        /// <summary>
        /// CARDKEYE sits above CARDKEYA, so it can never lie inside a run; FindFeiji skips it as a
        /// plane start, IsFeijhi0 rejects any plane holding it, and FindLianDui rejects a pair run
        /// that ends on it.
        /// </summary>
        public const int CARDKEYE = 15;

        /// <summary>
        /// CARDKEYXW is a joker id that the grouping code keeps unchanged as its own rank, so its
        /// rank is far from every ordinary rank and never joins a run with them.
        /// </summary>
        public const int CARDKEYXW = 52;

        /// <summary>
        /// CARDKEYDW is the other joker id; since 52 and 53 are adjacent values, code that needs
        /// both jokers tests for each id explicitly rather than relying on rank order.
        /// </summary>
        public const int CARDKEYDW = 53;
        #endregion


        #region 外面调用
        /// <summary>
        /// Serialises the longest straight with LitJson as a JSON array of ids; when no straight
        /// exists it returns the literal string "{}" rather than an empty array, so callers must
        /// treat that string as the no-straight answer.
        /// </summary>
        public static string GetStreakListStr(List<int> allcards)
        {
            // The null test covers hands with fewer than five distinct ranks or no five-rank run,
            // since GetStreakList returns null for both.
            List<int> streakList = GetStreakList(allcards);
            if(streakList==null || streakList.Count<5)
            {
                return "{}";
            }
            return JsonMapper.ToJson(streakList);
        }
        /// <summary>
        /// Finds the longest run of consecutive ranks, no higher than CARDKEYA, in the hand, picks
        /// the lowest such run when several share that length, and returns the first id of each of
        /// its ranks. Returns null when the hand has fewer than five distinct ranks or no run of
        /// five.
        /// </summary>
        public static List<int> GetStreakList(List<int> allcards)
        {
            // cardsDict maps each rank to its ids in input order, cardsStat holds the count per
            // rank, and cardkeys lists each rank once; the three are filled together so their keys
            // always match.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardvalue = 0;
            int tmpCardId = 0;

            for (int i = 0; i < allcards.Count; i++)
            {
                tmpCardId = allcards[i];
                if (tmpCardId > 51)
                {
                    cardvalue = tmpCardId;
                }
                else
                {
                    // Rank from id: id 12 gives 12 % 13 + 1 = 13 (CARDKEYk), id 0 gives 1 and id
                    // 14 gives 2, which the next step raises to 14 and 15.
                    cardvalue = (tmpCardId % CARDKEYk) + 1;
                }
                // Raising 1 and 2 by 13 places those two ranks above CARDKEYk, so after sorting
                // they are the highest ordinary ranks and stay outside runs that end at CARDKEYA
                // or below.
                if (cardvalue < 3)
                {
                    cardvalue = cardvalue + CARDKEYk;
                }

                if (!cardsDict.ContainsKey(cardvalue))
                {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                    cardkeys.Add(cardvalue);
                }
                cardsDict[cardvalue].Add(tmpCardId);
                cardsStat[cardvalue]++;
            }
            // The sort is required: FindShunzi tests a run by looking only at its first and last
            // positions, which is valid only for ascending distinct keys.
            cardkeys.Sort();
            if (cardkeys.Count < 5)
            {
                return null;
            }
            List<int> shunziList1 = null;
            List<int> shunziList2 = null;
            int count = 0;
            // Grows the run length from 5 while a run of that length still exists; any run of
            // length n contains one of length n - 1, so the first failing length ends the search.
            // Example: ranks 3 to 8 plus 10 give starts [3, 4] at length 5, [3] at length 6 and
            // none at 7, so count stays 6 with start 3.
            for (int i = 5; i <= cardkeys.Count; i++)
            {
                shunziList2 = FindShunzi(cardkeys, 0, i);
                if (shunziList2 == null || shunziList2.Count == 0)
                {
                    // A failure at length 5 means the hand holds no straight at all, so null is
                    // returned; a later failure keeps the last success.
                    if (shunziList1 != null) break;
                    else return null;
                }
                else
                {
                    shunziList1 = shunziList2;
                    count = i;
                }
            }
            List<int> streakList = new List<int>();

            if (shunziList1 != null && shunziList1.Count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // Rank shunziList1[0] + i exists in cardsDict for each i below count because
                    // FindShunzi confirmed the whole run; only the first id of each rank is taken.
                    streakList.Add(cardsDict[shunziList1[0] + i][0]);
                }
            }
            return streakList;
            
        }

        public static string TipsStr(List<int> allcards, List<int> upcards, int outedCardType)
        {
            // The outer list becomes a JSON array of arrays, one inner array of ids per
            // suggestion.
            return JsonMapper.ToJson(Tips(allcards, upcards, outedCardType));
        }
        /// <summary>
        /// Builds suggested answers, each an id list, to the previous play upcards of type
        /// outedCardType. Returns an empty list when upcards is null or empty. Types 1, 2 and 3
        /// return straight from their sort helpers; every other type collects its candidates and
        /// then appends qualifying bombs and the joker pair.
        /// </summary>
        public static List<List<int>> Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardvalue = 0;
            // Same rank grouping as GetStreakList; the first assignment of cardvalue is replaced
            // by the branch below.
            foreach (int id in allcards)
            {
                cardvalue = (id % CARDKEYk) + 1;
                if (id > 51)
                {
                    cardvalue = id;
                }
                else
                {
                    cardvalue = (id % CARDKEYk) + 1;
                }
                if (cardvalue < 3)
                {
                    cardvalue = cardvalue + CARDKEYk;
                }
                if (!cardsDict.ContainsKey(cardvalue))
                {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                    cardkeys.Add(cardvalue);
                }
                cardsDict[cardvalue].Add(id);
                cardsStat[cardvalue]++;
            }
            cardkeys.Sort();

            List<List<int>> tips = new List<List<int>>();
            int upcardvalue = 0;
            int upfeijicount = 0;
            if (upcards != null && upcards.Count > 0)
            {
                // Only upcardvalue, the key rank of the previous play, is used afterwards; the
                // type hint 0 leaves GetCardType's CARDKEY9 gate open.
                GetCardType(upcards, out upcardvalue, out upfeijicount, 0);
                QDebug.LogError("upcardvalue------>>>" + upcardvalue);
                int bombcardvalue = 0;//最小炸弹value
                // The type check compares against CARDKEYk, which is 13. In GetCardType the value
                // 13 marks any bomb, so the minimum bomb rank is only taken from the previous play
                // when that play was itself a bomb. Otherwise any bomb qualifies.
                if (outedCardType == CARDKEYk)//上一手牌是炸弹，可以计算最小炸弹value
                    bombcardvalue = upcardvalue;
                // When the previous play was a bomb, its card count is the size to beat: larger
                // groups always qualify and equal-size groups need a higher rank. Otherwise any
                // rank with four or more cards qualifies. Example: against 6666 a hand's 5555
                // fails while 8888 and a five-card group of 3 both qualify.
                List<int> zhadanList = FindZhadan(cardsStat, bombcardvalue, outedCardType == CARDKEYk ? upcards.Count : 4);

                // These three types return here, so the bomb and joker-pair suggestions at the end
                // of this method are not reached for them; the helpers add their own.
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
                    else
                    {
                        // Ranks holding three or more cards above the previous key rank, in
                        // ascending order.
                        List<int> sandaiList = FindSandai(cardsStat, upcardvalue);

                        if (allcards.Count >= 3)
                        {
                            for (int i = 0; i < sandaiList.Count; i++)
                            {
                                List<int> onetype = new List<int>();
                                // A rank with four or more cards still contributes only its first
                                // three ids as the triple.
                                onetype.Add(cardsDict[sandaiList[i]][0]);
                                onetype.Add(cardsDict[sandaiList[i]][1]);
                                onetype.Add(cardsDict[sandaiList[i]][2]);
                                if (outedCardType == 3)
                                {
                                    tips.Add(onetype);
                                }
                                else if (outedCardType == 4 && allcards.Count >= 4)
                                {
                                    // cardkeys is ascending, so the single kicker is the first id
                                    // of the lowest rank other than the triple, and each triple
                                    // rank yields one tip. Example: triple ranks 9 and 11 with a
                                    // lone 3 in hand give 9,9,9 with 3 and 11,11,11 with 3.
                                    foreach (int ckey in cardkeys)
                                    {
                                        if (ckey != sandaiList[i])
                                        {
                                            onetype.Add(cardsDict[ckey][0]);
                                            tips.Add(onetype);
                                            break;
                                        }
                                    }
                                }
                                else if (outedCardType == 5 && allcards.Count >= 5)
                                {
                                    // The pair kicker is the first two ids of the lowest other
                                    // rank holding at least two cards; a triple with no such rank
                                    // yields no tip.
                                    foreach (int ckey in cardkeys)
                                    {
                                        if (ckey != sandaiList[i])
                                        {
                                            if (cardsDict[ckey].Count >= 2)
                                            {
                                                onetype.Add(cardsDict[ckey][0]);
                                                onetype.Add(cardsDict[ckey][1]);
                                                tips.Add(onetype);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }



                    }
                }
                else if (outedCardType == 6)
                {
                    // Starts of runs with the same length as the previous straight and a lowest
                    // rank above its lowest rank.
                    List<int> shunziList = FindShunzi(cardkeys, upcardvalue, upcards.Count);
                    for (int i = 0; i < shunziList.Count; i++)
                    {
                        List<int> onetype = new List<int>();
                        for (int j = 0; j < upcards.Count; j++)
                        {
                            // Run rank j is the start plus j; every rank in between is present in
                            // cardsDict because FindShunzi matched the run.
                            onetype.Add(cardsDict[shunziList[i] + j][0]);
                        }
                        tips.Add(onetype);
                    }

                }
                else if (outedCardType == 7)
                {
                    // Pair-run length is half the cards played. Example: a previous run of pairs
                    // from 5 to 7 is 6 cards, so runs of three pairs starting above 5 are sought.
                    List<int> lianduilist = FindLianDui(cardsStat, cardkeys, upcardvalue, upcards.Count / 2);
                    for (int i = 0; i < lianduilist.Count; i++)
                    {
                        List<int> onetype = new List<int>();
                        for (int j = 0; j < upcards.Count / 2; j++)
                        {
                            // The first two ids of each rank form its pair.
                            onetype.Add(cardsDict[lianduilist[i] + j][0]);
                            onetype.Add(cardsDict[lianduilist[i] + j][1]);
                        }
                        tips.Add(onetype);
                    }

                }
                else if (outedCardType == CARDKEY8 || outedCardType == CARDKEY9 || outedCardType == CARDKEY10)
                {
                    // feijicount is the number of triples in the previous plane; each triple
                    // carries 3, 4 or 5 cards by kicker kind. Example: 10 cards of type CARDKEY10
                    // mean two triples with two pairs.
                    int feijicount = 0;
                    if (outedCardType == CARDKEY8)
                    {
                        feijicount = upcards.Count / 3;
                    }
                    else if (outedCardType == CARDKEY9)
                    {
                        feijicount = upcards.Count / 4;
                    }
                    else if (outedCardType == CARDKEY10)
                    {
                        feijicount = upcards.Count / 5;
                    }
                    // Starts of runs of feijicount ranks, each holding three or more cards, above
                    // the previous plane's lowest rank.
                    List<int> feijilist = FindFeiji(cardsStat, cardkeys, upcardvalue, feijicount);
                    for (int i = 0; i < feijilist.Count; i++)
                    {
                        List<int> onetype = new List<int>();
                        for (int j = 0; j < feijicount; j++)
                        {
                            // Three ids of each run rank form the plane body; kickers are appended
                            // below for types CARDKEY9 and CARDKEY10.
                            onetype.Add(cardsDict[feijilist[i] + j][0]);
                            onetype.Add(cardsDict[feijilist[i] + j][1]);
                            onetype.Add(cardsDict[feijilist[i] + j][2]);
                        }
                        if (outedCardType == CARDKEY8)
                        {
                            tips.Add(onetype);

                        }
                        else if (outedCardType == CARDKEY9)
                        {
                            // The hand must hold at least four cards per triple before single
                            // kickers are added.
                            if (allcards.Count >= feijicount * 4)
                            {
                                List<int> cleanZhu = new List<int>();
                                foreach (int feiji in allcards)
                                {
                                    // Kickers are hand ids whose value is not already in the plane
                                    // body; IndexOf compares values, so a hand id equal to a body
                                    // id is left out as well.
                                    if (onetype.IndexOf(feiji) == -1)
                                    {
                                        cleanZhu.Add(feiji);

                                    }
                                }
                                // Kickers are taken in hand order until the plane reaches four
                                // cards per triple; if the candidates run out first, no tip is
                                // added for this start.
                                foreach (int feiji in cleanZhu)
                                {
                                    onetype.Add(feiji);
                                    if (onetype.Count == (feijicount * 4))
                                    {
                                        tips.Add(onetype);
                                        break;
                                    }
                                }
                            }


                        }
                        else if (outedCardType == CARDKEY10)
                        {
                            if (allcards.Count >= feijicount * 5)
                            {
                                Dictionary<int, List<int>> cardsFeijiDictWithPair = new Dictionary<int, List<int>>();
                                foreach (KeyValuePair<int, List<int>> cval in cardsDict)
                                {
                                    // Pair kickers exclude every rank that starts some found
                                    // plane and every rank inside the current plane.
                                    if (feijilist.IndexOf(cval.Key) == -1 && (cval.Key < feijilist[i] || cval.Key >= feijilist[i] + feijicount))
                                    {
                                        // Only ranks with two or more cards can give a pair; the
                                        // full id list of such a rank is kept.
                                        if (cval.Value.Count >= 2)
                                        {
                                            cardsFeijiDictWithPair.Add(cval.Key, cval.Value);
                                        }
                                    }
                                }

                                // One pair is needed per triple, so at least feijicount candidate
                                // ranks must exist.
                                if (cardsFeijiDictWithPair.Keys.Count >= feijicount)
                                {
                                    // Takes the first two ids of each candidate rank in dictionary
                                    // enumeration order until the plane reaches five cards per
                                    // triple.
                                    foreach (KeyValuePair<int, List<int>> feiji in cardsFeijiDictWithPair)
                                    {
                                        onetype.Add(feiji.Value[0]);
                                        onetype.Add(feiji.Value[1]);
                                        if (onetype.Count == (feijicount * 5))
                                        {
                                            tips.Add(onetype);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                    }

                }
                else if (outedCardType == CARDKEYJ || outedCardType == CARDKEYQ)
                {
                    // Four with two singles (CARDKEYJ) or with two pairs (CARDKEYQ): ids are
                    // regrouped through CardCommon's CardInfo conversion, with ServerNum values
                    // collected per SortedNum.
                    List<int> cardKeyList = new List<int>();
                    Dictionary<int, List<int>> dicOneKindCard = new Dictionary<int, List<int>>();

                    // Grouping here is by CardInfo.SortedNum rather than by the rank mapping
                    // above, and each group key is compared with upcardvalue directly.
                    List<CardInfo> sortCardList = CardCommon.ConvertServerNumList2CardInfoList(allcards);

                    //获取每种牌有几张
                    dicOneKindCard.Clear();
                    foreach (CardInfo oneCard in sortCardList)
                    {
                        if (!dicOneKindCard.ContainsKey(oneCard.SortedNum))
                        {
                            dicOneKindCard[oneCard.SortedNum] = new List<int>();
                            dicOneKindCard[oneCard.SortedNum].Add(oneCard.ServerNum);
                        }
                        else
                        {
                            dicOneKindCard[oneCard.SortedNum].Add(oneCard.ServerNum);
                        }
                    }
                    //遍历dicOneKindCard  筛选出可以带双或四带二的牌
                    if (outedCardType == CARDKEYJ)
                    {
                        // Every group of exactly four cards above the previous key becomes a base;
                        // groups of five or more are not used as bases.
                        foreach (int oneKind in dicOneKindCard.Keys)
                        {
                            if (dicOneKindCard[oneKind].Count == 4)
                            {
                                if (oneKind > upcardvalue)
                                {
                                    // duizi collects two-card kicker sets and twoDanzi one-card
                                    // singles; the base group holds four cards and so lands in
                                    // neither, like any other four-card group.
                                    List<List<int>> duizi = new List<List<int>>();
                                    List<List<int>> twoDanzi = new List<List<int>>();
                                    foreach (int key in dicOneKindCard.Keys)
                                    {
                                        List<int> cards0 = new List<int>();
                                        // A three-card group offers both a pair (its first two
                                        // ids) and a single (its first id).
                                        if (dicOneKindCard[key].Count == 3)
                                        {
                                            duizi.Add(new List<int>());
                                            duizi[duizi.Count - 1].Add(dicOneKindCard[key][0]);
                                            duizi[duizi.Count - 1].Add(dicOneKindCard[key][1]);
                                            twoDanzi.Add(new List<int>());
                                            twoDanzi[twoDanzi.Count - 1].Add(dicOneKindCard[key][0]);
                                        }
                                        if (dicOneKindCard[key].Count == 2)
                                        {
                                            duizi.Add(new List<int>());
                                            duizi[duizi.Count - 1].Add(dicOneKindCard[key][0]);
                                            duizi[duizi.Count - 1].Add(dicOneKindCard[key][1]);
                                        }
                                        if (dicOneKindCard[key].Count == 1)
                                        {
                                            twoDanzi.Add(new List<int>());
                                            twoDanzi[twoDanzi.Count - 1].Add(dicOneKindCard[key][0]);
                                        }
                                    }

                                    // Every unordered pair of singles, with i below j, becomes a
                                    // two-card kicker set; the return value is discarded because
                                    // AddList2Tips adds to duizi in place and skips a set already
                                    // present.
                                    for (int i = 0; i < twoDanzi.Count - 1; i++)
                                    {
                                        for (int j = 1; j < twoDanzi.Count; j++)
                                        {
                                            List<int> addCardsToList = new List<int>();
                                            if (j > i)
                                            {
                                                addCardsToList.Clear();
                                                addCardsToList.Add(twoDanzi[i][0]);
                                                addCardsToList.Add(twoDanzi[j][0]);
                                                AddList2Tips(addCardsToList, duizi);
                                            }
                                        }
                                    }

                                    // cardKeyList starts as the four base ids and is reused for
                                    // every kicker set of this base.
                                    cardKeyList.Clear();
                                    foreach (int card in dicOneKindCard[oneKind])
                                    {
                                        cardKeyList.Add(card);
                                    }

                                    foreach (List<int> cards in duizi)
                                    {
                                        // After the first kicker the list holds six cards;
                                        // RemoveRange(4, 2) drops the previous two-card kicker so
                                        // the next one follows the base.
                                        if (cardKeyList.Count > 4)
                                        {
                                            cardKeyList.RemoveRange(4, 2);
                                        }
                                        foreach (int card in cards)
                                        {
                                            cardKeyList.Add(card);
                                        }
                                        // AddList2Tips stores a copy, so reusing cardKeyList does
                                        // not change tips already added, and identical tips are
                                        // skipped. Example: a base with one pair group and two
                                        // single groups gives two six-card tips, base with pair
                                        // and base with both singles.
                                        tips = AddList2Tips(cardKeyList, tips);
                                    }
                                }
                            }
                        }

                    }
                    else if (outedCardType == CARDKEYQ)
                    {
                        // Same scheme with two-pair kickers; three-card groups give one pair and
                        // one-card groups give nothing.
                        foreach (int oneKind in dicOneKindCard.Keys)
                        {
                            if (dicOneKindCard[oneKind].Count == 4)
                            {
                                if (oneKind > upcardvalue)
                                {
                                    List<List<int>> duizi = new List<List<int>>();
                                    List<List<int>> twoDuizi = new List<List<int>>();
                                    foreach (int key in dicOneKindCard.Keys)
                                    {
                                        List<int> cards0 = new List<int>();
                                        if (dicOneKindCard[key].Count == 3)
                                        {
                                            duizi.Add(new List<int>());
                                            duizi[duizi.Count - 1].Add(dicOneKindCard[key][0]);
                                            duizi[duizi.Count - 1].Add(dicOneKindCard[key][1]);
                                        }
                                        if (dicOneKindCard[key].Count == 2)
                                        {
                                            duizi.Add(new List<int>());
                                            duizi[duizi.Count - 1].Add(dicOneKindCard[key][0]);
                                            duizi[duizi.Count - 1].Add(dicOneKindCard[key][1]);

                                        }
                                    }

                                    // Every unordered pair of pairs, with i below j, becomes a
                                    // four-card kicker set in twoDuizi; AddList2Tips skips
                                    // duplicates in place.
                                    for (int i = 0; i < duizi.Count - 1; i++)
                                    {
                                        for (int j = 1; j < duizi.Count; j++)
                                        {
                                            List<int> addCardsToList = new List<int>();
                                            if (j > i)
                                            {
                                                addCardsToList.Clear();
                                                addCardsToList.Add(duizi[i][0]);
                                                addCardsToList.Add(duizi[i][1]);
                                                addCardsToList.Add(duizi[j][0]);
                                                addCardsToList.Add(duizi[j][1]);
                                                AddList2Tips(addCardsToList, twoDuizi);
                                            }
                                        }
                                    }

                                    cardKeyList.Clear();
                                    foreach (int card in dicOneKindCard[oneKind])
                                    {
                                        cardKeyList.Add(card);
                                    }

                                    foreach (List<int> cards in twoDuizi)
                                    {
                                        // After the first kicker set the list holds eight cards;
                                        // RemoveRange(4, 4) drops the previous two pairs.
                                        if (cardKeyList.Count > 4)
                                        {
                                            cardKeyList.RemoveRange(4, 4);
                                        }
                                        foreach (int card in cards)
                                        {
                                            cardKeyList.Add(card);
                                        }
                                        // Copies are stored as above. Example: a base with three
                                        // available pairs gives three eight-card tips, one for
                                        // each way to choose two of the pairs.
                                        tips = AddList2Tips(cardKeyList, tips);
                                    }
                                }
                            }
                        }

                    }
                }
                //加入炸弹
                if (zhadanList?.Count > 0)
                {
                    for (int i = 0; i < zhadanList.Count; i++)
                    {
                        // Each bomb tip is the hand's whole id list for that rank, so a bomb of
                        // five cards is suggested with all five.
                        tips.Add(cardsDict[zhadanList[i]]);
                    }
                }
                // The joker pair is offered whenever both joker ids are in the hand, whatever the
                // previous play type.
                if (allcards.IndexOf(CARDKEYXW) != -1 && allcards.IndexOf(CARDKEYDW) != -1)
                {
                    List<int> buhua = new List<int>();
                    buhua.Add(CARDKEYXW);
                    buhua.Add(CARDKEYDW);
                    tips.Add(buhua);
                }
            }
            return tips;
        }

        /// <summary>
        /// An eight-card selection can read as either a plane with single kickers or a four with
        /// two pairs, so both CardGroup readings are returned, each built from the ids reordered by
        /// SortSandai or SortSidai and keyed by the first card's SortedNum. Any other size returns
        /// an empty list.
        /// </summary>
        public static List<CardGroup> GetAllCardGroup(List<int> selectedCardList)
        {
            List<CardGroup> allCardGroups = new List<CardGroup>();

            if (selectedCardList.Count == 8)
            {
                CardGroup cardGroup = null;

                // The id list from SortSandai begins with the highest triple rank, followed by its
                // kickers.
                List<CardInfo> allCards = CardCommon.ConvertServerNumList2CardInfoList(SortSandai(selectedCardList));
                cardGroup = new CardGroup(allCards, CardGroupType.AIRCRAFT_SINGLE_CARD, allCards[0].SortedNum,0);
                allCardGroups.Add(cardGroup);

                cardGroup = null;
                // The id list from SortSidai begins with the highest rank holding four or more
                // cards.
                List<CardInfo> cardsSidai = CardCommon.ConvertServerNumList2CardInfoList(SortSidai(selectedCardList));
                cardGroup = new CardGroup(cardsSidai, CardGroupType.FOUR_WITH_TWO_PAIR, cardsSidai[0].SortedNum, 0);
                allCardGroups.Add(cardGroup);
            }
            
            return allCardGroups;
        }

        public static bool CanSend(List<int> cards, List<int> upcards, int mycardtype, int outedCardtype)
        {

            // Leading with any recognised type, meaning mycardtype above 0, is allowed without
            // further checks.
            if (upcards == null || upcards.Count == 0)
            {
                //自己是出牌者
                if (mycardtype > 0)
                {
                    return true;//自己出的牌符合规则，则可以出牌 
                }
            }
            // Reached with null upcards only when mycardtype is 0 or below, so an unrecognised
            // selection with nothing to beat is refused.
            if (upcards == null)//自己不是出牌者，且没选择牌
                return false;

            int upcardvalue = 0;
            int upfeijicount = 0;
            int cardvalue = 0;
            int feijicount = 0;
            // Both sides are reclassified only for their key ranks; passing the known type ids
            // keeps GetCardType's CARDKEY9 gate consistent with the caller's reading.
            GetCardType(cards, out cardvalue, out feijicount, mycardtype);
            GetCardType(upcards, out upcardvalue, out upfeijicount, outedCardtype);

            //先处理炸弹情况，一定会赢的情况
            if (outedCardtype < CARDKEYk && mycardtype >= CARDKEYk)//出牌者出的是普通牌，那么自己出炸弹基本上会赢；如果出牌者出替天行道，那么自己要出更加大的炸弹才赢
            {
                // Any type of 13 or above, which includes type 14 for one of each joker, beats any
                // ordinary play.
                return true;
            }
            // Both plays are bombs: mybombtype is this play's tier and ktemp its key rank, while
            // outbtype receives the key rank of upcards, not its tier. The tier is compared
            // against the manager's topBombTypeId (0 when upcards is empty), and key ranks break
            // ties. Example: tier 3 over a top tier 1 wins; at equal tiers ktemp must exceed
            // outbtype.
            if (outedCardtype >= CARDKEYk && mycardtype >= CARDKEYk)
            {
                int ktemp = 0;
                int mybombtype = GetBombType(cards, out ktemp);
                int outbtype = 0;
                GetBombType(upcards, out outbtype);

                int topbombtypeid = upcards.Count == 0 ? 0 : MonoSingleton<TALVARIOManager>.Instance.topBombTypeId;

                if (mybombtype > topbombtypeid)
                {
                    return true;
                }
                else if (mybombtype == topbombtypeid && ktemp > outbtype)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // An ordinary play beats only the same type with a strictly higher key rank; any
                // branch that does not return true ends at the final false.
                if (outedCardtype == 1)
                {
                    if (mycardtype == 1 && cardvalue > upcardvalue)
                    {
                        return true;
                    }
                }
                else if (outedCardtype == 2)
                {
                    if (mycardtype == 2 && cardvalue > upcardvalue)
                    {
                        return true;
                    }
                }
                else if (outedCardtype == 3)
                {
                    if (mycardtype == 3 && cardvalue > upcardvalue)
                    {
                        return true;
                    }
                }
                else if (outedCardtype == 4)
                {
                    if (mycardtype == 4 && cardvalue > upcardvalue)
                    {
                        return true;
                    }
                }
                else if (outedCardtype == 5)
                {
                    if (mycardtype == 5 && cardvalue > upcardvalue)
                    {
                        return true;
                    }
                }
                else if (outedCardtype == CARDKEYJ)
                {
                    if (mycardtype == CARDKEYJ && cardvalue > upcardvalue)
                    {
                        return true;
                    }
                }
                else if (outedCardtype == CARDKEYQ)
                {
                    if (mycardtype == CARDKEYQ && cardvalue > upcardvalue)
                    {
                        return true;
                    }
                }
                else if (outedCardtype == 6)//顺子牌型，需要牌数相等
                {
                    // Straights must match in length. Example: a five-card straight from 4 cannot
                    // answer a six-card straight from 3, despite the higher start.
                    if (mycardtype == 6 && cards.Count != upcards.Count)
                    {
                        return false;
                    }
                    else
                    {
                        if (mycardtype == 6 && cardvalue > upcardvalue)
                        {
                            return true;
                        }
                    }
                }
                else if (outedCardtype == 7)//连对，需要牌数相等
                {
                    // Pair runs must match in card count before key ranks are compared, whatever
                    // mycardtype is.
                    if (cards.Count != upcards.Count)
                    {
                        return false;
                    }
                    else
                    {
                        if (mycardtype == 7 && cardvalue > upcardvalue)
                        {
                            return true;
                        }
                    }
                }
                else if (outedCardtype == CARDKEY8)//飞机 需要牌数相等
                {
                    // Planes compare their lowest triple rank and must match in card count, so a
                    // longer plane cannot answer a shorter one.
                    if (outedCardtype == mycardtype && cardvalue > upcardvalue)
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
                else if (outedCardtype == CARDKEY9 || outedCardtype == CARDKEY10)//飞机带单、飞机带对子 需要牌数相等
                {
                    // Planes with kickers follow the same rule; the kicker kind is fixed by
                    // requiring the same type id.
                    if (outedCardtype == mycardtype && cardvalue > upcardvalue)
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
                else
                {
                    // A previous type outside the listed ones, including 0, cannot be beaten by an
                    // ordinary play.
                    return false;
                }

                return false;
            }
        }


        #endregion


        #region 内部函数


        /// <summary>
        /// 计算炸弹类型和关键键值
        /// </summary>
        /// <param name="allcards"></param>
        /// <param name="keyvalue"></param>
        /// <returns></returns>
        public static int GetBombType(List<int> allcards, out int keyvalue)
        {
            // Groups ids by rank the same way as GetStreakList and returns the bomb tier from the
            // private overload, with keyvalue set to the key rank; 0 means the cards are not a
            // bomb.
            keyvalue = 0;
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardvalue = 0;
            int tmpCardId = 0;

            for (int i = 0; i < allcards.Count; i++)
            {
                tmpCardId = allcards[i];
                if (tmpCardId > 51)
                {
                    cardvalue = tmpCardId;
                }
                else
                {
                    cardvalue = (tmpCardId % CARDKEYk) + 1;
                }
                if (cardvalue < 3)
                {
                    cardvalue = cardvalue + CARDKEYk;
                }

                if (!cardsDict.ContainsKey(cardvalue))
                {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                    cardkeys.Add(cardvalue);
                }
                cardsDict[cardvalue].Add(tmpCardId);
                cardsStat[cardvalue]++;
            }
            cardkeys.Sort();
            return GetBombType(cardsStat, cardkeys, allcards, out keyvalue);
        }

        /// <summary>
        /// 根据游戏玩法识别牌型
        /// </summary>
        /// <param name="cardsStat">个数统计</param>
        /// <param name="cardkeys">牌型键排序</param>
        /// <param name="cards">牌</param>
        /// <param name="keyvalue">返回键值</param>
        /// <returns>0非炸弹，其余为炸弹类型</returns>
        private static int GetBombType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue)
        {
            // Maps a bomb's shape to a tier number; CanSend treats a larger tier as beating a
            // smaller one. A single rank of 4, 5, 6, 7 or 8 cards gives 1, 3, 5, 6 or 10; joker
            // mixes give 2, 7 or 11; connected bombs get a tier by rank count and total cards.
            keyvalue = 0;
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return 0;
            }
            // IsLianZha sets keyvalue to the lowest rank when the ranks are consecutive, no higher
            // than CARDKEYA and equal in count with at least four each; the single-rank branch
            // overwrites it.
            bool istmpLianzha = IsLianZha(cardsStat, cardkeys, out keyvalue);

            //最简单的先处理
            if (cardsStat.Count == 1)//单种牌
            {
                foreach (KeyValuePair<int, int> cvalue in cardsStat)
                {
                    // Two copies of one joker id count as tier 2; a pair of any other rank sets
                    // keyvalue but falls through to return 0.
                    if (cvalue.Value == 2)
                    {
                        keyvalue = cvalue.Key;
                        if (cvalue.Key == CARDKEYXW)
                            return 2;
                        if (cvalue.Key == CARDKEYDW)
                            return 2;
                    }
                    if (cvalue.Value == 4)
                    {
                        keyvalue = cvalue.Key;
                        return 1;
                    }
                    // cardsStat[cvalue.Key] is the same count as cvalue.Value; these branches test
                    // the size of the single group.
                    if (cardsStat[cvalue.Key] == 5)
                    {
                        keyvalue = cvalue.Key;
                        return 3;
                    }
                    if (cardsStat[cvalue.Key] == 6)
                    {
                        keyvalue = cvalue.Key;
                        return 5;
                    }
                    if (cardsStat[cvalue.Key] == 7)
                    {
                        keyvalue = cvalue.Key;
                        return 6;
                    }
                    if (cardsStat[cvalue.Key] == 8)
                    {
                        keyvalue = cvalue.Key;
                        return 10;
                    }
                }

            }
            else if (cardkeys.Count == 2)
            {
                // With two distinct ranks, a joker bomb is a 2, 3 or 4 card mix holding both joker
                // ids. Example: ids 52, 53 and 53 give tier 7.
                if (cards.Count == 2 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return 2;
                }
                if (cards.Count == 3 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return 7;
                }
                if (cards.Count == 4 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return 11;
                }
                // Two connected ranks of equal size: 8 cards (four each) give tier 4, then 10, 12,
                // 14 and 16 cards give 8, 12, 13 and 16. Example: 5555 6666 is tier 4, above a
                // five-card bomb at 3 and below a six-card one at 5.
                if (cards.Count == 8 && istmpLianzha)
                {
                    return 4;
                }
                if (cards.Count == 10 && istmpLianzha)
                {
                    return 8;
                }
                if (cards.Count == 12 && istmpLianzha)
                {
                    return 12;
                }
                if (cards.Count == 14 && istmpLianzha)
                {
                    return 13;
                }
                if (cards.Count == 16 && istmpLianzha)
                {
                    return 16;
                }

            }
            else if (cardkeys.Count == 3)
            {
                // Three connected ranks of 4, 5, 6, 7 or 8 cards each give tiers 9, 14, 17, 20 or
                // 23.
                if (cards.Count == 12 && istmpLianzha)
                {
                    return 9;
                }
                if (cards.Count == 15 && istmpLianzha)
                {
                    return 14;
                }

                if (cards.Count == 18 && istmpLianzha)
                {
                    return 17;
                }

                if (cards.Count == 21 && istmpLianzha)
                {
                    return 20;
                }

                if (cards.Count == 24 && istmpLianzha)
                {
                    return 23;
                }
            }
            else if (cardkeys.Count == 4)
            {
                // Four connected ranks of 4, 5 or 6 cards each give tiers 15, 19 or 22.
                if (cards.Count == 16 && istmpLianzha)
                {
                    return 15;
                }
                if (cards.Count == 20 && istmpLianzha)
                {
                    return 19;
                }

                if (cards.Count == 24 && istmpLianzha)
                {
                    return 22;
                }
            }
            else if (cardkeys.Count == 5)
            {
                // Five connected ranks of 4 or 5 cards each give tiers 18 or 24.
                if (cards.Count == 20 && istmpLianzha)
                {
                    return 18;
                }

                if (cards.Count == 25 && istmpLianzha)
                {
                    return 24;
                }
            }
            else if (cardkeys.Count == 6)
            {
                // Six connected ranks of four cards each give tier 21.
                if (cards.Count == 24 && istmpLianzha)
                {
                    return 21;
                }
            }

            // Every other shape, including connected ranks that pass CARDKEYA, is not a bomb.
            return 0;
        }


        /// <summary>
        /// 根据游戏玩法识别牌型
        /// </summary>
        /// <param name="allcards">识别的牌</param>
        /// <param name="keyvalue">取得关键牌值</param>
        /// <param name="feijicount">飞机最少连张数</param>
        /// <param name="cardTypeId">出的牌型，需要根据出牌的意图识别牌型</param>
        /// <returns></returns>
        public static int GetCardType(List<int> allcards, out int keyvalue, out int feijicount, int cardTypeId = 0)
        {
            // Groups ids by rank the same way as GetStreakList and delegates to the private
            // overload; cardTypeId only matters for the CARDKEY9 gate there, and 0 is returned for
            // unrecognised cards.
            feijicount = 0;
            keyvalue = 0;
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardvalue = 0;
            int tmpCardId = 0;

            for (int i = 0; i < allcards.Count; i++)
            {
                tmpCardId = allcards[i];
                if (tmpCardId > 51)
                {
                    cardvalue = tmpCardId;
                }
                else
                {
                    cardvalue = (tmpCardId % CARDKEYk) + 1;
                }

                if (cardvalue < 3)
                {
                    cardvalue = cardvalue + CARDKEYk;
                }

                if (!cardsDict.ContainsKey(cardvalue))
                {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                    cardkeys.Add(cardvalue);
                }
                cardsDict[cardvalue].Add(tmpCardId);
                cardsStat[cardvalue]++;
            }

            cardkeys.Sort();
            return GetCardType(cardsStat, cardkeys, allcards, out keyvalue, out feijicount, cardTypeId);
        }

        /// <summary>
        /// 寻找顺子
        /// </summary>
        /// <param name="cardkeys">手牌的牌值</param>
        /// <param name="cardvalue">当前牌值</param>
        /// <param name="count">牌数量</param>
        private static List<int> FindShunzi(List<int> cardkeys, int cardvalue, int count)
        {
            // Returns every rank in cardkeys above cardvalue that starts a run of count
            // consecutive ranks ending no higher than CARDKEYA. Because keys are sorted and
            // distinct, matching the key count - 1 places later proves all ranks in between.
            // Example: ranks 3 to 7 and 9, count 5, cardvalue 0 give [3].
            List<int> shunziList = new List<int>();
            // A run must start above cardvalue, so once cardvalue + count - 1 reaches CARDKEYA no
            // run can fit. Example: cardvalue 10 and count 5 give 14, so the result is empty.
            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return shunziList;
            }
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue)
                {
                    if ((i + count - 1) < cardkeys.Count)
                    {
                        if (cardkeys[i + count - 1] == cardkeys[i] + count - 1 && (cardkeys[i] + count - 1) <= CARDKEYA)
                        {
                            shunziList.Add(cardkeys[i]);
                        }
                    }
                }
            }
            return shunziList;
        }

        /// <summary>
        ///  是否有天尊牌
        /// </summary>
        private static bool HasTianZun(List<int> cardkeys)
        {
            // Callers pass flattened card ids despite the parameter name; the result is true only
            // when exactly four ids in the list are 52 or 53.
            int tzCount = 0;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] == CARDKEYXW || cardkeys[i] == CARDKEYDW)
                {
                    tzCount++;
                }
            }

            if (tzCount == 4)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds single-card suggestions above cardvalue in a fixed order: ranks with two cards
        /// inside straights and lone ranks outside them (sorted together), then other pairs,
        /// pair-run ranks, triples and plane ranks, each group skipping ranks of the later groups
        /// and bombs; then full bombs, joker tips, and lone ranks inside straights. Each rank adds
        /// its first id.
        /// </summary>
        private static List<List<int>> FindDanBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            List<List<int>> tips = new List<List<int>>();
            bool hasTianZun = HasTianZun(cardsDict.Values.SelectMany(v => v).ToList());

            List<int> buyaozi = new List<int>();
            List<int> cardDaizi = new List<int>();
            for (int i = 0; i < cardkeys.Count; i++)
            {
                bool has4Liandui = false;
                // A window of five sorted distinct keys starting at i is five consecutive ranks
                // when the fifth minus the first is 4; only windows starting below CARDKEYJ count,
                // so a straight ends no higher than CARDKEYA. Each matching window adds its first
                // rank to cardDaizi.
                while ((i + 4 < cardkeys.Count) && (cardkeys[i] < CARDKEYJ) && (cardkeys[i + 4] - cardkeys[i] == 4))     //连对中不挑顺子不能带单张
                {
                    has4Liandui = true;
                    cardDaizi.Add(cardkeys[i]);
                    i++;
                }
                if (has4Liandui)
                {
                    // The last matching window began at i - 1, so keys i to i + 3 exist and
                    // complete the straight; i then jumps to its last rank. Example: ranks 3, 4,
                    // 5, 6, 7, 9 give cardDaizi 3 to 7 with i on 7.
                    cardDaizi.Add(cardkeys[i]);
                    cardDaizi.Add(cardkeys[i + 1]);
                    cardDaizi.Add(cardkeys[i + 2]);
                    cardDaizi.Add(cardkeys[i + 3]);
                    i = i + 3;
                    has4Liandui = false;
                }
                // buyaozi receives ranks outside straights plus the last rank of each straight,
                // which i points at here; joker ranks are left out when the hand holds all four
                // joker ids.
                if (!hasTianZun || (hasTianZun && cardkeys[i] < CARDKEYXW))
                {
                    buyaozi.Add(cardkeys[i]);
                } 
            }
            // FindLianDui with count 3 gives starts of three-pair runs; liandui3 expands each
            // start to its three ranks without repeats. Example: starts 5 and 6 give ranks 5, 6, 7
            // and 8.
            List<int> liandui = FindLianDui(cardsStat, cardkeys, 0, 3);    // 连队中不挑首尾能带单张
            List<int> liandui3 = new List<int>();
            for (int i = 0; i < liandui.Count; i++)
            {
                liandui3.Add(liandui[i]);
                if (liandui3.IndexOf(liandui[i] + 1) == -1)
                {
                    liandui3.Add(liandui[i] + 1);
                }
                if (liandui3.IndexOf(liandui[i] + 2) == -1)
                {
                    liandui3.Add(liandui[i] + 2);
                }
            }
            // duizi holds ranks with two or more cards, feiji2 every rank in a run of two triples,
            // sandai ranks with three or more, and zhadan ranks with four or more.
            List<int> duizi = FindDui(cardsStat, 0);
            List<int> feiji = FindFeiji(cardsStat, cardkeys, 0, 2);
            List<int> feiji2 = new List<int>();
            for (int i = 0; i < feiji.Count; i++)
            {
                feiji2.Add(feiji[i]);
                if (feiji2.IndexOf(feiji[i] + 1) == -1)
                {
                    feiji2.Add(feiji[i] + 1);
                }
            }

            List<int> sandai = FindSandai(cardsStat, 0);
            List<int> zhadan = FindZhadan(cardsStat, 0, 4);

            List<int> daizi = new List<int>();
            for (int i = 0; i < cardDaizi.Count; i++)
            {
                // Ranks inside straights holding exactly two cards and ranks outside holding
                // exactly one form the first group, sorted by rank.
                if (cardDaizi[i] > cardvalue && cardsStat[cardDaizi[i]] == 2)
                {
                    daizi.Add(cardDaizi[i]);
                }
            }
            for (int i = 0; i < buyaozi.Count; i++)
            {
                if (buyaozi[i] > cardvalue && cardsStat[buyaozi[i]] == 1)
                {
                    daizi.Add(buyaozi[i]);
                }
            }
            daizi.Sort();



            //先添加不挑，然后查看挑子的情况

            for (int i = 0; i < duizi.Count; i++)
            {
                // Pair ranks outside pair runs, triples and bombs come next, in ascending order.
                if (duizi[i] > cardvalue && liandui3.IndexOf(duizi[i]) == -1 && sandai.IndexOf(duizi[i]) == -1 && zhadan.IndexOf(duizi[i]) == -1)
                {
                    daizi.Add(duizi[i]);
                }
            }

            for (int i = 0; i < liandui3.Count; i++)
            {
                // Pair-run ranks follow when they are neither triples nor bombs.
                if (liandui3[i] > cardvalue && sandai.IndexOf(liandui3[i]) == -1 && zhadan.IndexOf(liandui3[i]) == -1)
                {
                    daizi.Add(liandui3[i]);
                }
            }

            for (int i = 0; i < sandai.Count; i++)
            {
                // Triples outside planes and bombs follow, then plane ranks that are not bombs.
                if (sandai[i] > cardvalue && feiji2.IndexOf(sandai[i]) == -1 && zhadan.IndexOf(sandai[i]) == -1)
                {
                    daizi.Add(sandai[i]);
                }
            }

            for (int i = 0; i < feiji2.Count; i++)
            {
                if (feiji2[i] > cardvalue && zhadan.IndexOf(feiji2[i]) == -1)
                {
                    daizi.Add(feiji2[i]);
                }
            }

            // Each gathered rank gives its first id as a one-card tip, in gathering order.
            for (int i = 0; i < daizi.Count; i++)
            {
                List<int> onetype = new List<int>();
                onetype.Add(cardsDict[daizi[i]][0]);
                tips.Add(onetype);
            }

            //加入炸弹

            if (zhadan?.Count > 0)
            {
                // Bomb tips hold every id of the rank.
                for (int i = 0; i < zhadan.Count; i++)
                {
                    tips.Add(cardsDict[zhadan[i]]);
                }
            }
            //加入王炸
            if (hasTianZun)
            {
                // With all four joker ids in hand, each joker alone and then the two together are
                // offered.
                List<int> wangzha = new List<int>();
                wangzha.Add(CARDKEYXW);
                tips.Add(wangzha);

                wangzha = new List<int>();
                wangzha.Add(CARDKEYDW);
                tips.Add(wangzha);

                wangzha = new List<int>();
                wangzha.Add(CARDKEYXW);
                wangzha.Add(CARDKEYDW);
                tips.Add(wangzha);
            }

            //加入最后带的特别牌
            for (int i = (cardDaizi.Count - 1); i >= 0; i--)
            {
                // Lone ranks inside straights come last; walking cardDaizi from its end lists them
                // from highest rank down.
                if (cardDaizi[i] > cardvalue)
                {
                    if (cardsStat[cardDaizi[i]] == 1)
                    {
                        List<int> onetype = new List<int>();
                        onetype.Add(cardsDict[cardDaizi[i]][0]);
                        tips.Add(onetype);
                    }
                }
            }

            return tips;
        }

        /// <summary>
        /// Builds pair suggestions above cardvalue from the first two ids of each rank: exact pairs
        /// outside straights and pair runs, exact pair-run ranks outside straights, triples outside
        /// planes and bombs, plane ranks outside bombs; then full bombs, the joker pair, and exact
        /// pairs inside straights not yet offered.
        /// </summary>
        private static List<List<int>> FindDuiziBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            List<List<int>> tips = new List<List<int>>();
            bool hasTianZun = HasTianZun(cardsDict.Values.SelectMany(v => v).ToList());
            List<int> buyaozi = new List<int>();
            List<int> cardDaizi = new List<int>();
            for (int i = 0; i < cardkeys.Count; i++)
            {
                bool has4Liandui = false;
                // Same straight detection as FindDanBySort; cardDaizi ends up holding every rank
                // of each straight.
                while ((i + 4 < cardkeys.Count) && (cardkeys[i] < CARDKEYJ) && (cardkeys[i + 4] - cardkeys[i] == 4))
                {
                    has4Liandui = true;
                    cardDaizi.Add(cardkeys[i]);
                    i++;
                }
                if (has4Liandui)
                {
                    cardDaizi.Add(cardkeys[i]);
                    cardDaizi.Add(cardkeys[i + 1]);
                    cardDaizi.Add(cardkeys[i + 2]);
                    cardDaizi.Add(cardkeys[i + 3]);
                    i = i + 3;
                    has4Liandui = false;
                }
                if (!hasTianZun || (hasTianZun && cardkeys[i] < CARDKEYXW))
                {
                    buyaozi.Add(cardkeys[i]);
                }
            }
            List<int> liandui = FindLianDui(cardsStat, cardkeys, 0, 3);
            List<int> liandui3 = new List<int>();
            for (int i = 0; i < liandui.Count; i++)
            {
                liandui3.Add(liandui[i]);
                if (liandui3.IndexOf(liandui[i] + 1) == -1)
                {
                    liandui3.Add(liandui[i] + 1);
                }
                if (liandui3.IndexOf(liandui[i] + 2) == -1)
                {
                    liandui3.Add(liandui[i] + 2);
                }
            }
            List<int> duizi = FindDui(cardsStat, 0);
            List<int> feiji = FindFeiji(cardsStat, cardkeys, 0, 2);
            List<int> feiji2 = new List<int>();
            for (int i = 0; i < feiji.Count; i++)
            {
                feiji2.Add(feiji[i]);
                if (feiji2.IndexOf(feiji[i] + 1) == -1)
                {
                    feiji2.Add(feiji[i] + 1);
                }
            }
            List<int> sandai = FindSandai(cardsStat, 0);
            List<int> zhadan = FindZhadan(cardsStat, 0, 4);

            List<int> daizi = new List<int>();
            //先添加不挑，然后查看挑子的情况
            for (int i = 0; i < duizi.Count; i++)
            {
                // Requiring exactly two cards keeps three- and four-card ranks out of this group;
                // ranks of three arrive only through the triple and plane groups below and ranks
                // of four or more only as bombs.
                if (duizi[i] > cardvalue && cardsStat[duizi[i]] == 2 && liandui3.IndexOf(duizi[i]) == -1 && cardDaizi.IndexOf(duizi[i]) == -1)
                {
                    daizi.Add(duizi[i]);
                }
            }
            for (int i = 0; i < liandui3.Count; i++)
            {
                if (liandui3[i] > cardvalue && cardsStat[liandui3[i]] == 2 && cardDaizi.IndexOf(liandui3[i]) == -1)
                {
                    daizi.Add(liandui3[i]);
                }
            }

            for (int i = 0; i < sandai.Count; i++)
            {
                // A triple outside planes and bombs gives up two of its three cards.
                if (sandai[i] > cardvalue && feiji2.IndexOf(sandai[i]) == -1 && zhadan.IndexOf(sandai[i]) == -1)
                {
                    daizi.Add(sandai[i]);
                }
            }

            for (int i = 0; i < feiji2.Count; i++)
            {
                if (feiji2[i] > cardvalue && zhadan.IndexOf(feiji2[i]) == -1)
                {
                    daizi.Add(feiji2[i]);
                }
            }


            for (int i = 0; i < daizi.Count; i++)
            {
                List<int> onetype = new List<int>();
                // The first two ids of each rank form the pair tip.
                onetype.Add(cardsDict[daizi[i]][0]);
                onetype.Add(cardsDict[daizi[i]][1]);
                tips.Add(onetype);
            }
            //加入炸弹
            if (zhadan?.Count > 0)
            {
                for (int i = 0; i < zhadan.Count; i++)
                {
                    tips.Add(cardsDict[zhadan[i]]);
                }
            }
            //加入王炸
            if (hasTianZun)
            {
                // The joker pair needs all four joker ids in hand here, unlike the direct test at
                // the end of Tips.
                List<int> wangzha = new List<int>();
                wangzha.Add(CARDKEYXW);
                wangzha.Add(CARDKEYDW);
                tips.Add(wangzha);
            }
            //加入最后带的特别牌
            for (int i = 0; i < cardDaizi.Count; i++)
            {
                // Exact pairs inside straights are offered last, skipping any rank already
                // gathered.
                if (cardDaizi[i] > cardvalue && cardsStat[cardDaizi[i]] == 2)
                {
                    if (daizi.IndexOf(cardDaizi[i]) == -1)
                    {
                        List<int> onetype = new List<int>();
                        onetype.Add(cardsDict[cardDaizi[i]][0]);
                        onetype.Add(cardsDict[cardDaizi[i]][1]);
                        tips.Add(onetype);
                    }
                }
            }

            return tips;
        }

        /// <summary>
        /// Builds triple suggestions above cardvalue from the first three ids of each rank: triples
        /// outside planes, bombs and marked straights, plane ranks outside bombs and marked
        /// straights, then bomb ranks; then full bombs, the joker pair, and the marked triples held
        /// back earlier.
        /// </summary>
        private static List<List<int>> FindSanzhangBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            List<List<int>> tips = new List<List<int>>();
            bool hasTianZun = HasTianZun(cardsDict.Values.SelectMany(v => v).ToList());
            List<int> buyaozi = new List<int>();
            List<int> cardDaizi = new List<int>();
            List<int> cardDaiziTipsSort = new List<int>();
            for (int i = 0; i < cardkeys.Count; i++)
            {
                bool has4Liandui = false;
                bool daiziForTipsSort = false;
                // Same straight detection as FindDanBySort, with an extra count per window that
                // decides whether the straight's ranks are marked in cardDaiziTipsSort.
                while ((i + 4 < cardkeys.Count) && (cardkeys[i] < CARDKEYJ) && (cardkeys[i + 4] - cardkeys[i] == 4))
                {
                    has4Liandui = true;
                    daiziForTipsSort = false;
                    cardDaizi.Add(cardkeys[i]);
                    int i2 = 0;
                    // i2 counts the ranks at cardkeys positions i up to index 4 that hold more
                    // than one card; fewer than three marks the window's first rank.
                    // daiziForTipsSort is reset for every window, so only the last window decides
                    // whether the final four ranks are marked.
                    for (int i3 = i; i3 < 5; i3++)
                    {
                        if (cardsStat[cardkeys[i3]] != 1)
                        {
                            i2 = i2 + 1;
                        }
                    }
                    if (i2 < 3)
                    {
                        daiziForTipsSort = true;
                        cardDaiziTipsSort.Add(cardkeys[i]);
                    }

                    i++;
                }
                if (has4Liandui)
                {
                    if (daiziForTipsSort)
                    {
                        cardDaiziTipsSort.Add(cardkeys[i]);
                        cardDaiziTipsSort.Add(cardkeys[i + 1]);
                        cardDaiziTipsSort.Add(cardkeys[i + 2]);
                        cardDaiziTipsSort.Add(cardkeys[i + 3]);
                    }
                    cardDaizi.Add(cardkeys[i]);
                    cardDaizi.Add(cardkeys[i + 1]);
                    cardDaizi.Add(cardkeys[i + 2]);
                    cardDaizi.Add(cardkeys[i + 3]);
                    i = i + 3;
                    has4Liandui = false;
                }
                if (!hasTianZun || (hasTianZun && cardkeys[i] < CARDKEYXW))
                {
                    buyaozi.Add(cardkeys[i]);
                }
            }
            List<int> feiji = FindFeiji(cardsStat, cardkeys, 0, 2);
            List<int> feiji2 = new List<int>();
            for (int i = 0; i < feiji.Count; i++)
            {
                feiji2.Add(feiji[i]);
                if (feiji2.IndexOf(feiji[i] + 1) == -1)
                {
                    feiji2.Add(feiji[i] + 1);
                }
            }
            List<int> sandai = FindSandai(cardsStat, 0);
            List<int> zhadan = FindZhadan(cardsStat, 0, 4);

            List<int> daizi = new List<int>();
            //先添加不挑，然后查看挑子的情况
            for (int i = 0; i < sandai.Count; i++)
            {
                // Marked ranks are held back from this group and from the plane group below.
                if (sandai[i] > cardvalue && feiji2.IndexOf(sandai[i]) == -1 && zhadan.IndexOf(sandai[i]) == -1 && cardDaiziTipsSort.IndexOf(sandai[i]) == -1)
                {
                    daizi.Add(sandai[i]);
                }
            }

            for (int i = 0; i < feiji2.Count; i++)
            {
                if (feiji2[i] > cardvalue && zhadan.IndexOf(feiji2[i]) == -1 && cardDaiziTipsSort.IndexOf(feiji2[i]) == -1)
                {
                    daizi.Add(feiji2[i]);
                }
            }
            // Bomb ranks above cardvalue also offer three of their cards as a triple.
            for (int i = 0; i < zhadan.Count; i++)
            {
                if (zhadan[i] > cardvalue)
                {
                    daizi.Add(zhadan[i]);
                }
            }
            // Each gathered rank gives its first three ids as one tip, in gathering order.
            for (int i = 0; i < daizi.Count; i++)
            {
                List<int> onetype = new List<int>();
                onetype.Add(cardsDict[daizi[i]][0]);
                onetype.Add(cardsDict[daizi[i]][1]);
                onetype.Add(cardsDict[daizi[i]][2]);
                tips.Add(onetype);
            }
            //加入炸弹
            if (zhadan?.Count > 0)
            {
                // Full bomb tips follow the triple tips.
                for (int i = 0; i < zhadan.Count; i++)
                {
                    tips.Add(cardsDict[zhadan[i]]);
                }
            }
            //加入王炸
            if (hasTianZun)
            {
                List<int> wangzha = new List<int>();
                wangzha.Add(CARDKEYXW);
                wangzha.Add(CARDKEYDW);
                tips.Add(wangzha);
            }
            //加入最后带的特别牌
            for (int i = 0; i < sandai.Count; i++)
            {
                // Triple ranks not gathered above, which are those held back by the marking, are
                // added last in ascending order.
                if (daizi.IndexOf(sandai[i]) == -1)
                {
                    if (sandai[i] > cardvalue)
                    {
                        List<int> onetype = new List<int>();
                        onetype.Add(cardsDict[sandai[i]][0]);
                        onetype.Add(cardsDict[sandai[i]][1]);
                        onetype.Add(cardsDict[sandai[i]][2]);
                        tips.Add(onetype);
                    }
                }
            }

            return tips;
        }

        /// <summary>
        /// 查找对子
        /// </summary>
        /// <param name="cardsStat">手牌的牌值统计</param>
        /// <param name="cardvalue">当前牌值</param>
        private static List<int> FindDui(Dictionary<int, int> cardsStat, int cardvalue)
        {
            // Returns ranks holding two or more cards above cardvalue; the final sort makes the
            // order ascending regardless of dictionary enumeration order.
            List<int> all = new List<int>();
            foreach (KeyValuePair<int, int> cvalue in cardsStat)
            {
                if (cvalue.Value >= 2)
                {
                    if (cvalue.Key > cardvalue)
                    {
                        all.Add(cvalue.Key);
                    }
                }
            }
            all.Sort();
            return all;
        }

        /// <summary>
        /// 寻找连队
        /// </summary>
        /// <param name="cardkeys">手牌的牌值</param>
        /// <param name="cardvalue">当前牌值</param>
        /// <param name="count">牌数量</param>
        private static List<int> FindLianDui(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count)
        {
            // Returns starts of count consecutive ranks above cardvalue that each hold at least
            // two cards; a count of 0 gives an empty list.
            List<int> lianduiList = new List<int>();
            if (count == 0)
            {
                return lianduiList;
            }
            // Same ceiling as FindShunzi. Example: cardvalue 12 and count 3 give 14, so no run is
            // sought.
            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return lianduiList;
            }
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue)
                {
                    if ((i + count - 1) < cardkeys.Count)
                    {
                        // Consecutive ranks are proven by the key count - 1 places later, as in
                        // FindShunzi; a run ending on CARDKEYE is rejected.
                        if (cardkeys[i + count - 1] == cardkeys[i] + count - 1 && (cardkeys[i] + count - 1) != CARDKEYE)
                        {
                            bool notok = false;
                            for (int j = i; j < i + count; j++)
                            {
                                if (cardsStat[cardkeys[j]] < 2)
                                {
                                    notok = true;
                                    break;
                                }
                            }
                            if (!notok)
                            {
                                lianduiList.Add(cardkeys[i]);
                            }
                        }
                    }
                }
            }
            return lianduiList;
        }

        /// <summary>
        /// 查找三带几
        /// </summary>
        /// <param name="cardsStat">手牌的牌值统计</param>
        /// <param name="cardvalue">当前牌值</param>
        private static List<int> FindSandai(Dictionary<int, int> cardsStat, int cardvalue)
        {
            // Returns ranks holding three or more cards above cardvalue in ascending order, so
            // ranks with four or more are included too.
            List<int> all = new List<int>();
            foreach (KeyValuePair<int, int> cardsval in cardsStat)
            {
                if (cardsval.Value >= 3)
                {
                    if (cardsval.Key > cardvalue)
                    {
                        all.Add(cardsval.Key);
                    }
                }
            }
            all.Sort();
            return all;
        }

        /// <summary>
        /// 查找飞机
        /// </summary>
        /// <param name="cardkeys">手牌的牌值</param>
        /// <param name="cardvalue">当前牌值</param>
        /// <param name="count">牌数量</param>
        /// <param name="withPair">带对</param>
        private static List<int> FindFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count, bool withPair = false)
        {
            // Returns starts of count consecutive ranks above cardvalue, ending no higher than
            // CARDKEYA, whose ranks each hold three or more cards; with or without withPair every
            // run rank needs three or more.
            List<int> feijiList = new List<int>();
            if (count == 0)
            {
                return feijiList;
            }
            // Ceiling check as in FindShunzi. Example: cardvalue 13 and count 2 give 14, so
            // nothing can start above 13.
            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return feijiList;
            }
            for (int i = 0; i < cardkeys.Count; i++)
            {
                // The two is never a plane start, and a run may not pass A.
                if (cardkeys[i] != CARDKEYE)
                {
                    if (cardkeys[i] > cardvalue)
                    {
                        if ((i + count - 1) < cardkeys.Count)
                        {
                            if (cardkeys[i + count - 1] == cardkeys[i] + count - 1 && (cardkeys[i] + count - 1) <= CARDKEYA)
                            {
                                bool notok = false;
                                for (int j = i; j < i + count; j++)
                                {
                                    if (withPair)//带对子
                                    {
                                        if (cardsStat[cardkeys[j]] >= 3)
                                        {

                                        }
                                        else
                                        {
                                            notok = true;
                                            break;
                                        }
                                    }
                                    else//不带对子
                                    {
                                        if (cardsStat[cardkeys[j]] < 3)
                                        {
                                            notok = true;
                                            break;
                                        }
                                    }
                                }
                                if (!notok)
                                {
                                    feijiList.Add(cardkeys[i]);
                                }
                            }
                        }
                    }
                }
            }
            return feijiList;
        }

        /// <summary>
        /// 查找炸弹
        /// </summary>
        /// <param name="cardsStat">手牌的牌值统计</param>
        /// <param name="cardvalue">当前牌值</param>
        /// <param name="upcardsCount">上家手牌的数量</param>
        private static List<int> FindZhadan(Dictionary<int, int> cardsStat, int cardvalue, int upcardsCount = 4)
        {
            // Returns bomb ranks that beat a bomb of upcardsCount cards at rank cardvalue: groups
            // larger than upcardsCount always, equal groups only with a higher rank, smaller
            // groups never. With the defaults every rank of four or more qualifies.
            List<int> all = new List<int>();
            foreach (KeyValuePair<int, int> cardsval in cardsStat)
            {
                if (cardsval.Value >= 4)
                {
                    if (cardsval.Value > upcardsCount)
                    {
                        all.Add(cardsval.Key);
                    }
                    else if (cardsval.Value == upcardsCount)
                    {
                        if (cardsval.Key > cardvalue)
                        {
                            all.Add(cardsval.Key);
                        }
                    }
                }
            }
            all.Sort();
            return all;
        }

        /// <summary>
        /// 根据游戏玩法识别牌型
        /// </summary>
        /// <param name="cards">识别的牌</param>
        /// <param name="keyvalue">取得关键牌值</param>
        /// <param name="feijicount">飞机最少连张数</param>
        /// <param name="cardTypeId">出的牌型，需要根据出牌的意图识别牌型</param>
        /// <returns></returns>
        private static int GetCardType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue, out int feijicount, int cardTypeId = 0)
        {
            // Returns a type id: 1 single, 2 pair, 3 triple, 4 triple with single, 5 triple with
            // pair, 6 straight, 7 pair run, 8 plane, 9 plane with singles, 10 plane with pairs, 11
            // four with two singles, 12 four with two pairs, 13 bomb, 14 one of each joker, 0
            // unrecognised. Checks run in order and the first match wins.
            keyvalue = 0;
            feijicount = 0;

            if (cardsStat == null || cardsStat.Count == 0)
            {
                return 0;
            }

            // IsLianZha is computed once for the connected-bomb checks; its keyvalue is
            // overwritten by whichever later recogniser runs.
            bool istmpLianzha = IsLianZha(cardsStat, cardkeys, out keyvalue);

            //最简单的先处理
            if (cardsStat.Count == 1)//单种牌
            {

                foreach (KeyValuePair<int, int> cvalue in cardsStat)
                {
                    if (cvalue.Value == 1)
                    {
                        keyvalue = cvalue.Key;
                        return 1;
                    }
                    if (cvalue.Value == 2)
                    {
                        keyvalue = cvalue.Key;
                        if (cvalue.Key == CARDKEYXW || cvalue.Key == CARDKEYDW)
                        {
                            // Two copies of one joker id count as a bomb with type 13.
                            return 13;
                        }
                        return 2;
                    }
                    // With one rank, cardsStat's count equals cards.Count, so this is exactly
                    // three of a kind.
                    if (cvalue.Value == 3 && cards.Count == 3)
                    {
                        keyvalue = cvalue.Key;
                        return 3;
                    }

                    // Four or more of one rank is a bomb whose key is that rank.
                    if (cvalue.Value >= 4)
                    {
                        keyvalue = cvalue.Key;
                        return 13;
                    }
                }

            }
            else if (cardkeys.Count == 2)
            {
                // Four cards in two ranks with one rank of three or more can only be three with a
                // single.
                if (cards.Count == 4 && IsSandaiDan(cardsStat, cardkeys, out keyvalue))
                {
                    return 4;
                }
                // Five cards in two ranks pass only as three with a pair; IsSandaiDui rejects four
                // with one.
                if (cards.Count == 5 && IsSandaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    return 5;
                }
                // One of each joker gets type 14, which CanSend still treats as a bomb since it is
                // above 13.
                if (cards.Count == 2 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return 14;
                }
                if (cards.Count >= 3 && cards.IndexOf(CARDKEYDW) != -1 && cards.IndexOf(CARDKEYXW) != -1)
                {
                    return 13;
                }
                // Two connected ranks of four or more cards each are a bomb. Example: 5555 6666
                // returns 13 here, before IsSiDaiDui could read it as type 12.
                if (cards.Count / 2 >= CARDKEY4 && istmpLianzha)
                {
                    return 13;
                }

            }
            else
            {
                // Three to six connected ranks of equal size form a bomb when each holds at least
                // four cards.
                if (cardkeys.Count == 3 && cards.Count / 3 >= CARDKEY4 && istmpLianzha)
                {
                    return 13;
                }
                if (cardkeys.Count == 4 && cards.Count / 4 >= CARDKEY4 && istmpLianzha)
                {
                    return 13;
                }
                if (cardkeys.Count == 5 && cards.Count / 5 >= CARDKEY4 && istmpLianzha)
                {
                    return 13;
                }
                if (cardkeys.Count == 6 && cards.Count / 6 >= CARDKEY4 && istmpLianzha)
                {
                    return 13;
                }
            }

            if (cardkeys.Count >= 2)
            {
                // A straight needs five or more ranks of one card each. Example: ranks 3 to 7 give
                // type 6 with key 3.
                if (cardkeys.Count >= 5 && IsShunzi(cardsStat, cardkeys, out keyvalue))
                {
                    return 6;
                }

                if (cardkeys.Count >= 3 && IsLiandui(cardsStat, cardkeys, out keyvalue))
                {
                    return 7;
                }
                // Six cards with a rank of four or more can be four with two singles.
                if (cards.Count == 6 && IsSiDaiDan(cardsStat, cardkeys, out keyvalue))
                {
                    return 11;
                }

                // Eight cards in two or three ranks can be four with two pairs; connected 4 + 4
                // was already taken as a bomb above.
                if (cards.Count == 8 && IsSiDaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    return 12;
                }

                // A plane without kickers has consecutive ranks of exactly three cards each and no
                // CARDKEYE.
                if (cards.Count % 3 == 0 && cardkeys.Count >= 2 && IsFeijhi0(cardsStat, cardkeys, out keyvalue))
                {
                    return 8;
                }

                // Type 9 is returned only when the caller's intent is unknown (0) or CARDKEY9;
                // another intent falls through to the plane-with-pairs check. Example: 333 444 5 6
                // gives 9 with intent 0 but 0 with intent 12.
                if (cards.Count % 4 == 0 && IsFeijhiDan(cardsStat, cardkeys, out keyvalue))
                {
                    if (cardTypeId == 0 || cardTypeId == 9)
                        return 9;
                }

                // A plane with pairs needs a multiple of five cards across at least three ranks.
                if (cards.Count % 5 == 0 && cardkeys.Count >= 3 && IsFeijhiDui(cardsStat, cardkeys, out keyvalue))
                {
                    return 10;
                }
            }

            return 0;
        }

        /// <summary>
        /// 是否5张以上的顺子
        /// </summary>
        /// <param name="cardsStat">输入的牌统计</param>
        /// <param name="cardkeys">输入的牌键值</param>
        /// <param name="keyvalue">成功后的关键键值</param>
        private static bool IsShunzi(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // True for five or more ranks that are consecutive, no higher than CARDKEYA and hold
            // one card each; the key is the lowest rank. Example: ranks 10 to 14 span 14 - 10 + 1
            // = 5, matching the key count.
            keyvalue = 0;
            if (cardkeys.Count < 5)
            {
                return false;
            }

            // temp refers to the same list as cardkeys; Max and Min only read it.
            var temp = cardkeys;

            if (temp.Max() > CARDKEYA)
            {
                return false;
            }
            if (temp.Max() - temp.Min() + 1 == temp.Count)
            {
                for (int i = 0; i < temp.Count; i++)
                {
                    if (cardsStat[temp[i]] != 1)
                    {
                        return false;
                    }
                }
                if (keyvalue == 0)
                {
                    keyvalue = temp.Min();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否带单飞机
        /// </summary>
        /// <param name="cardsStat">输入的牌统计</param>
        /// <param name="cardkeys">输入的牌键值</param>
        /// <param name="keyvalue">成功后的关键键值</param>
        private static bool IsFeijhiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // True when the cards form a plane of total / 4 consecutive triples plus any kickers;
            // keyvalue is the lowest triple rank. Example: 333 444 5 6 has 8 cards, so runs of two
            // triples are sought, start 3 is found, and the key is 3.
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            int cardsum = 0;
            foreach (int m in cardsStat.Values)
            {
                cardsum = cardsum + m;
            }
            // Only odd totals below eight are rejected here; GetCardType already requires a
            // multiple of four.
            if (cardsum % 2 != 0 && cardsum < 8)
            {
                return false;
            }

            // Plane length is total / 4, one triple per four cards.
            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, cardsum / 4);
            if (tmpkys.Count == 0)
            {
                return false;
            }

            if (tmpkys.Max() > CARDKEYA)
            {
                return false;
            }

            // The found starts must themselves be consecutive; a single start always is.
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
        /// 是否带对飞机
        /// </summary>
        /// <param name="cardsStat">输入的牌统计</param>
        /// <param name="cardkeys">输入的牌键值</param>
        /// <param name="keyvalue">成功后的关键键值</param>
        private static bool IsFeijhiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // True when the cards form a plane of total / 5 consecutive triples with exactly one
            // pair per triple as kickers; keyvalue is the lowest triple rank.
            keyvalue = 0;
            if (cardkeys.Count < 3)
            {
                return false;
            }
            // A CARDKEYE rank holding exactly three cards rejects the play; with two cards it can
            // still serve as a pair kicker.
            foreach (int card in cardkeys)
            {
                if (card == CARDKEYE)
                {
                    if (cardsStat[card] == 3)
                        return false;
                }
            }
            int cardsum = 0;//统计总张数
            int i;
            // Every rank needs at least two cards, so any single kicker makes the play fail.
            foreach (int m in cardsStat.Values)
            {
                if (m < 2)
                {
                    return false;
                }
                cardsum = cardsum + m;
            }
            // Plane length is total / 5. Example: 333 444 55 66 has 10 cards, giving 2.
            i = cardsum / 5;
            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, i, true);
            if (tmpkys.Count == 0)
            {
                return false;
            }
            if (tmpkys.Max() > CARDKEYA)
            {
                return false;
            }

            // CheckDuiZiCount confirms that what remains after removing some plane's triples
            // splits into exactly i pairs.
            if (!CheckDuiZiCount(cardsStat, cardkeys, tmpkys, i))
            {
                return false;
            }

            if (tmpkys.Max() - tmpkys.Min() + 1 == tmpkys.Count)
            {

                for (int j = 0; j < tmpkys.Count; j++)
                {
                    if (cardsStat[tmpkys[j]] < 3)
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
        /// For each plane start, subtracts three cards from each of its feijiCount ranks and checks
        /// the leftovers: every nonzero leftover must be even and together they must make exactly
        /// feijiCount pairs. Example: 333 444 55 66 with start 3 leaves 0, 0, 2, 2, which is two
        /// pairs, so the result is true.
        /// </summary>
        private static bool CheckDuiZiCount(Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> tmpkys, int feijiCount)
        {
            bool isTrue = true;
            Dictionary<int, int> testCardsStat = new Dictionary<int, int>();

            foreach (int fv in tmpkys)
            {
                isTrue = true;

                testCardsStat.Clear();

                // Each start is tested on testCardsStat as returned by GameUtils.Clone for
                // _cardsStat, and three cards per plane rank are subtracted from it.
                testCardsStat = GameUtils.Clone(_cardsStat);

                for (int j = 0; j < feijiCount; j++)
                {
                    testCardsStat[fv + j] -= 3;
                }

                int tmpDuiNmm = 0;

                foreach (int key in testCardsStat.Keys)
                {
                    int t = testCardsStat[key];

                    if (t != 0)
                    {

                        // An odd leftover cannot be split into pairs, while a leftover of four
                        // counts as two pairs.
                        if (t % 2 > 0)
                        {
                            isTrue = false;
                            break;
                        }

                        tmpDuiNmm += t / 2;
                    }
                }

                if (tmpDuiNmm != feijiCount)
                {
                    isTrue = false;
                }

                // The first start that works returns true; otherwise the result of the last start
                // tried is returned.
                if (isTrue)
                    return isTrue;
            }
            return isTrue;
        }

        /// <summary>
        /// 是否飞机
        /// </summary>
        private static bool IsFeijhi0(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // True when two or more ranks are consecutive, no higher than CARDKEYA, hold exactly
            // three cards each and include no CARDKEYE; the key is the lowest rank. Example: 333
            // 444 555 gives key 3.
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }

            foreach (int card in cardkeys)
            {
                if (card == CARDKEYE)
                    return false;
            }

            var temp = cardkeys;
            if (temp.Max() > CARDKEYA)
            {
                return false;
            }

            if (temp.Max() - temp.Min() + 1 == temp.Count)
            {
                for (int i = 0; i < temp.Count; i++)
                {
                    if (cardsStat[temp[i]] != 3)
                    {
                        return false;
                    }
                }

                if (keyvalue == 0)
                {
                    keyvalue = temp.Min();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否连对
        /// </summary>
        /// <param name="cardsStat">输入的牌统计</param>
        /// <param name="cardkeys">输入的牌键值</param>
        /// <param name="keyvalue">成功后的关键键值</param>
        private static bool IsLiandui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // True when three or more ranks are consecutive, no higher than CARDKEYA, and hold
            // exactly two cards each; the key is the lowest rank. Example: 55 66 77 gives key 5,
            // while 55 66 777 fails.
            keyvalue = 0;
            if (cardkeys.Count < 3)
            {
                return false;
            }

            var temp = cardkeys;
            if (temp.Max() > CARDKEYA)
            {
                return false;
            }

            if (temp.Max() - temp.Min() + 1 == temp.Count)
            {
                for (int i = 0; i < temp.Count; i++)
                {
                    if (cardsStat[temp[i]] != 2)
                    {
                        return false;
                    }
                }

                if (keyvalue == 0)
                {
                    keyvalue = temp.Min();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否连炸
        /// </summary>
        /// <param name="cardsStat">输入的牌统计</param>
        /// <param name="cardkeys">输入的牌键值</param>
        /// <param name="keyvalue">成功后的关键键值</param>
        private static bool IsLianZha(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // True when two or more ranks are consecutive, no higher than CARDKEYA, and all hold
            // the same count of at least CARDKEY4; the key is the lowest rank. Example: 7777 8888
            // gives key 7, while 7777 88888 fails on the unequal counts.
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }

            var temp = cardkeys;
            if (temp.Max() > CARDKEYA)
            {
                return false;
            }
            if (temp.Max() - temp.Min() + 1 == temp.Count)
            {

                // The lowest rank's count sets the size every other rank must match.
                int cardvalue = cardsStat[temp.Min()];
                if (cardvalue < CARDKEY4)
                {
                    return false;
                }

                for (int i = 0; i < temp.Count; i++)
                {
                    if (cardsStat[temp[i]] != cardvalue)
                    {
                        return false;
                    }
                }

                if (keyvalue == 0)
                {
                    keyvalue = temp.Min();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否三带单
        /// </summary>
        /// <param name="cardsStat">输入的牌统计</param>
        /// <param name="cardkeys">输入的牌键值</param>
        /// <param name="keyvalue">成功后的关键键值</param>
        private static bool IsSandaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // True when any rank holds three or more cards, with keyvalue the last such rank in
            // enumeration order; GetCardType calls it only for four cards in two ranks, where only
            // three with one passes.
            keyvalue = 0;
            foreach (KeyValuePair<int, int> cvalue in cardsStat)
            {
                if (cvalue.Value >= 3)
                {
                    keyvalue = cvalue.Key;
                }
            }
            if (keyvalue > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 是否三带对
        /// </summary>
        /// <param name="cardsStat">输入的牌统计</param>
        /// <param name="cardkeys">输入的牌键值</param>
        /// <param name="keyvalue">成功后的关键键值</param>
        private static bool IsSandaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // The key is a rank with three or more cards; with two ranks the other must hold
            // exactly two, so 3 + 2 passes and 4 + 1 fails.
            keyvalue = 0;
            foreach (KeyValuePair<int, int> cvalue in cardsStat)
            {
                if (cvalue.Value >= 3)
                {
                    keyvalue = cvalue.Key;
                }
            }
            if (cardsStat.Count == 2)
            {
                foreach (int ckey in cardsStat.Keys)
                {
                    if (ckey != keyvalue)
                    {
                        if (cardsStat[ckey] != 2)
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

        /// <summary>
        /// 是否四带单牌
        /// </summary>
        /// <param name="cardsStat">输入的牌统计</param>
        /// <param name="cardkeys">输入的牌键值</param>
        /// <param name="keyvalue">成功后的关键键值</param>
        private static bool IsSiDaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Six cards only: with two ranks a rank of four or more plus anything passes, covering
            // 4 + 2 and 5 + 1; with three ranks the others must be single, giving 4 + 1 + 1. With
            // no rank of four, keyvalue stays 0 and the result is false.
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            int sum = 0;
            foreach (int m in cardsStat.Values)
            {
                sum += m;
            }
            if (sum != 6)
            {
                return false;
            }
            foreach (KeyValuePair<int, int> cvalue in cardsStat)
            {
                if (cvalue.Value >= 4)
                {
                    keyvalue = cvalue.Key;
                }
            }
            if (cardsStat.Count == 2)
            {
                foreach (int ckey in cardsStat.Keys)
                {
                    if (ckey != keyvalue)
                    {
                        if (cardsStat[ckey] < 1)
                        {
                            return false;
                        }
                    }
                }
            }
            else if (cardsStat.Count == 3)
            {
                foreach (int ckey in cardsStat.Keys)
                {
                    if (ckey != keyvalue)
                    {
                        if (cardsStat[ckey] != 1)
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
        /// 是否四带对牌
        /// </summary>
        /// <param name="cardsStat">输入的牌统计</param>
        /// <param name="cardkeys">输入的牌键值</param>
        /// <param name="keyvalue">成功后的关键键值</param>
        private static bool IsSiDaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            // Eight cards in two or three ranks: two ranks of exactly four pass with the higher
            // rank as key; otherwise a rank of four or more with every other rank holding exactly
            // two passes, such as 4 + 2 + 2 or 6 + 2.
            keyvalue = 0;
            if (cardkeys.Count != 2 && cardkeys.Count != 3)
            {
                return false;
            }
            int sum = 0;
            foreach (int m in cardsStat.Values)
            {
                sum += m;
            }
            if (sum != 8)
            {
                return false;
            }
            // oneType stays true only if every rank holds exactly four cards; the loop stops at
            // the first other count.
            bool oneType = true;
            foreach (KeyValuePair<int, int> cvalue in cardsStat)
            {
                if (cvalue.Value == 4)
                {
                    if (cvalue.Key > keyvalue)
                    {
                        keyvalue = cvalue.Key;
                    }
                }
                else
                {
                    oneType = false;
                    break;
                }
            }
            if (oneType && keyvalue > 0)
            {
                return true;
            }

            foreach (KeyValuePair<int, int> cvalue in cardsStat)
            {
                if (cvalue.Value >= 4)
                {
                    keyvalue = cvalue.Key;
                }
            }
            foreach (int ckey in cardsStat.Keys)
            {
                if (ckey != keyvalue)
                {
                    if (cardsStat[ckey] != 2)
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
        /// 找牌里炸弹的数量
        /// </summary>
        public static int FindZhadanNum(List<int> allcards)
        {
            // Counts ranks with four or more cards, jokers excluded, and adds one more when the
            // hand holds exactly four joker ids.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardvalue = 0;
            int wangzhaCount = 0;

            foreach (int id in allcards)
            {
                if (id == CARDKEYXW)
                {
                    wangzhaCount++;
                    continue;
                }
                else if (id == CARDKEYDW)
                {
                    wangzhaCount++;
                    continue;
                }
                cardvalue = (id % CARDKEYk) + 1;
                if (cardvalue < 3)
                {
                    cardvalue = cardvalue + CARDKEYk;
                }
                if (!cardsDict.ContainsKey(cardvalue))
                {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                    cardkeys.Add(cardvalue);
                }
                cardsDict[cardvalue].Add(id);
                cardsStat[cardvalue]++;
            }
            cardkeys.Sort();
            // With threshold 2, every four-card rank qualifies because ordinary ranks are at least
            // 3; larger groups qualify regardless.
            List<int> zhadans = FindZhadan(cardsStat, 2, 4);
            int zhadannum = zhadans.Count;

            if (wangzhaCount == 4)
                zhadannum++;

            return zhadannum;
        }

        /// <summary>
        /// 找牌里的炸弹，按牌值返回（不含王）
        /// </summary>
        public static Dictionary<int, List<int>> FindZhadanList(List<int> allcards)
        {

            // Returns each ordinary rank holding four or more ids, mapped to its id list; smaller
            // ranks are dropped and joker ids never appear.
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            List<int> cardkeys = new List<int>();
            int cardvalue = 0;


            foreach (int id in allcards)
            {
                if (id == CARDKEYXW)
                {
                    continue;
                }
                else if (id == CARDKEYDW)
                {
                    continue;
                }


                cardvalue = (id % CARDKEYk) + 1;
                if (cardvalue < 3)
                {
                    cardvalue = cardvalue + CARDKEYk;
                }
                if (!cardsDict.ContainsKey(cardvalue))
                {
                    cardsDict.Add(cardvalue, new List<int>());
                    cardkeys.Add(cardvalue);
                }
                cardsDict[cardvalue].Add(id);
            }

            Dictionary<int, List<int>> newcardDict = new Dictionary<int, List<int>>();

            foreach (int key in cardsDict.Keys)
            {
                if (cardsDict[key].Count >= 4)
                    newcardDict.Add(key, cardsDict[key]);
            }

            return newcardDict;
        }

        //三张在前的牌型排序
        public static List<int> SortSandai(List<int> alloutcards)
        {
            // Orders ids with triples first: ranks of three or more, highest first, give their
            // first three ids; then the other ranks, highest first, give everything left. Example:
            // 555 666 7 9 becomes 6,6,6,5,5,5 then 9, 7 by rank.
            List<int> selectList = new List<int>();
            Dictionary<int, List<int>> dict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardvalue = 0;
            foreach (var id in alloutcards)
            {
                if (id > 51)
                {
                    cardvalue = id;
                }
                else
                {
                    cardvalue = (id % CARDKEYk) + 1;
                }
                if (cardvalue < 3)
                {
                    cardvalue = cardvalue + CARDKEYk;
                }
                if (!dict.ContainsKey(cardvalue))
                {
                    dict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                }
                dict[cardvalue].Add(id);
                cardsStat[cardvalue]++;
            }

            List<int> sandai = FindSandai(cardsStat, 0);

            for (int j = sandai.Count - 1; j >= 0; j--)
            {
                selectList.Add(dict[sandai[j]][0]);
                selectList.Add(dict[sandai[j]][1]);
                selectList.Add(dict[sandai[j]][2]);

            }

            //带牌的顺序排序   
            List<int> daipaiList = new List<int>();

            foreach (KeyValuePair<int, int> tmpData in cardsStat)
            {
                // Ranks of exactly three are fully used above; ranks of four or more come back
                // here for their ids beyond the third.
                if (tmpData.Value != 3)
                {
                    daipaiList.Add(tmpData.Key);
                }
            }

            daipaiList.Sort();

            for (int c = daipaiList.Count - 1; c >= 0; c--)
            {
                if (dict[daipaiList[c]].Count == 1)
                {
                    selectList.Add(dict[daipaiList[c]][0]);
                }
                else if (dict[daipaiList[c]].Count == 2)
                {
                    selectList.Add(dict[daipaiList[c]][0]);
                    selectList.Add(dict[daipaiList[c]][1]);
                }
                else if (dict[daipaiList[c]].Count > 3)
                {
                    for (int i = 3; i < dict[daipaiList[c]].Count; i++)
                    {
                        selectList.Add(dict[daipaiList[c]][i]);
                    }
                }
            }

            return selectList;

        }


        /// <summary>
        /// Like FindSandai but for ranks of exactly three cards, so four-card ranks are not treated
        /// as triples here.
        /// </summary>
        private static List<int> FindNumSan(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> all = new List<int>();
            foreach (KeyValuePair<int, int> cardsval in cardsStat)
            {
                if (cardsval.Value == 3)
                {
                    if (cardsval.Key > cardvalue)
                    {
                        all.Add(cardsval.Key);
                    }
                }
            }
            all.Sort();
            return all;
        }

        //带对子的飞机排序
        public static List<int> SortFeijiWithPair(List<int> alloutcards)
        {
            // Orders ids for a plane with pairs: ranks of exactly three, highest first, then the
            // other ranks, highest first, with ranks of four or more kept whole.
            List<int> selectList = new List<int>();
            Dictionary<int, List<int>> dict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardvalue = 0;
            foreach (var id in alloutcards)
            {
                // Every id here goes through the modulo mapping; there is no separate joker
                // branch.
                cardvalue = (id % CARDKEYk) + 1;
                if (cardvalue < 3)
                {
                    cardvalue = cardvalue + CARDKEYk;
                }
                if (!dict.ContainsKey(cardvalue))
                {
                    dict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                }
                dict[cardvalue].Add(id);
                cardsStat[cardvalue]++;
            }

            List<int> sandai = FindNumSan(cardsStat, 0);

            for (int j = sandai.Count - 1; j >= 0; j--)
            {
                selectList.Add(dict[sandai[j]][0]);
                selectList.Add(dict[sandai[j]][1]);
                selectList.Add(dict[sandai[j]][2]);
            }


            List<int> daipaiList = new List<int>();

            foreach (KeyValuePair<int, int> tmpData in cardsStat)
            {
                if (tmpData.Value != 3)
                {
                    daipaiList.Add(tmpData.Key);
                }
            }

            daipaiList.Sort();

            for (int c = daipaiList.Count - 1; c >= 0; c--)
            {
                if (dict[daipaiList[c]].Count == 1)
                {
                    selectList.Add(dict[daipaiList[c]][0]);
                }
                else if (dict[daipaiList[c]].Count > 3)
                {
                    for (int i = 0; i < dict[daipaiList[c]].Count; i++)
                    {
                        selectList.Add(dict[daipaiList[c]][i]);
                    }
                }
                else if (dict[daipaiList[c]].Count == 2)
                {
                    selectList.Add(dict[daipaiList[c]][0]);
                    selectList.Add(dict[daipaiList[c]][1]);
                }
            }

            return selectList;

        }

        private static List<int> FindSi(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> all = new List<int>();
            foreach (KeyValuePair<int, int> cardsval in cardsStat)
            {
                if (cardsval.Value > 3)
                {
                    if (cardsval.Key > cardvalue)
                    {
                        all.Add(cardsval.Key);
                    }
                }
            }
            all.Sort();
            return all;
        }
        //四张在前的牌型排序
        public static List<int> SortSidai(List<int> alloutcards)
        {
            // Orders ids for four-card plays: ranks of four or more, highest first, with all their
            // ids, followed by ranks of one or two cards, highest first. Example: 8888 55 33
            // becomes the four 8s, then the 5s, then the 3s.
            List<int> selectList = new List<int>();
            Dictionary<int, List<int>> dict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardvalue = 0;
            foreach (var id in alloutcards)
            {
                if (id == CARDKEYXW)
                {
                    // Joker ids get ranks 16 and 17, above CARDKEYE, so they sort after every
                    // ordinary rank and come first in the descending kicker pass.
                    cardvalue = 16;
                }
                else if (id == CARDKEYDW)
                {
                    cardvalue = 17;
                }
                else
                {
                    cardvalue = (id % CARDKEYk) + 1;
                    if (cardvalue < 3)
                    {
                        cardvalue = cardvalue + CARDKEYk;
                    }
                }
                if (!dict.ContainsKey(cardvalue))
                {
                    dict.Add(cardvalue, new List<int>());
                    cardsStat.Add(cardvalue, 0);
                }
                dict[cardvalue].Add(id);
                cardsStat[cardvalue]++;
            }

            List<int> sandai = FindSi(cardsStat, 0);

            for (int j = sandai.Count - 1; j >= 0; j--)
            {
                for (int i = 0; i < dict[sandai[j]].Count; i++)
                {
                    selectList.Add(dict[sandai[j]][i]);
                }

            }

            //带牌的顺序排序   
            List<int> daipaiList = new List<int>();

            foreach (KeyValuePair<int, int> tmpData in cardsStat)
            {
                // Only ranks below four cards are kickers; among them only one- and two-card ranks
                // add ids below.
                if (tmpData.Value < 4)
                {
                    daipaiList.Add(tmpData.Key);
                }
            }

            daipaiList.Sort();

            for (int c = daipaiList.Count - 1; c >= 0; c--)
            {
                if (dict[daipaiList[c]].Count == 1)
                {
                    selectList.Add(dict[daipaiList[c]][0]);
                }
                else if (dict[daipaiList[c]].Count == 2)
                {
                    selectList.Add(dict[daipaiList[c]][0]);
                    selectList.Add(dict[daipaiList[c]][1]);
                }
                else if (dict[daipaiList[c]].Count == 5)
                {
                    selectList.Add(dict[daipaiList[c]][4]);
                }
                else if (dict[daipaiList[c]].Count == 6)
                {
                    selectList.Add(dict[daipaiList[c]][4]);
                    selectList.Add(dict[daipaiList[c]][5]);
                }
            }

            return selectList;

        }

        /// <summary>
        /// 比较List是否相等
        /// </summary>
        protected static bool CompareListEqual(List<int> arrayA, List<int> arrayB)
        {
            // True when both lists have the same count and the same values in the same positions,
            // so order matters.
            bool isEqual = true;
            int i = 0;

            if (arrayA.Count != arrayB.Count)
            {
                return false;
            }
            while (i < arrayA.Count)
            {
                if (arrayA[i] != arrayB[i])
                {
                    isEqual = false;
                }
                ++i;
            }
            return isEqual;
        }

        /// <summary>
        /// 二维数组去重
        /// </summary>
        private static List<List<int>> AddList2Tips(List<int> addTip, List<List<int>> addInTips)
        {
            // Appends a copy of addTip to addInTips unless an equal list is already present, then
            // returns the same addInTips; callers may ignore the return value because the list is
            // changed in place.
            for (int i = 0; i < addInTips.Count; i++)
            {
                if (CompareListEqual(addTip, addInTips[i]))
                    return addInTips;
            }
            addInTips.Add(new List<int>());
            foreach (int onecard in addTip)
            {
                addInTips[addInTips.Count - 1].Add(onecard);
            }

            return addInTips;
        }
        #endregion
    }


}
