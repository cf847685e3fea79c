/*
 * Analyses hands given as integer card numbers. It classifies a set of cards into a numbered
 * combination type with a lead rank, decides whether one set may follow another, and builds
 * ordered lists of hint sets that can be played. Most public methods first group the cards by a
 * rank key into three tables: a rank-to-cards dictionary, a rank-to-count dictionary and a sorted
 * key list. Those tables then go to private finders for runs, pairs, triples, runs of triples and
 * bombs, and to private shape predicates. GetCardType is the hub: CanSend, CanSend_Match and Tips
 * call it to get the lead rank of a set, and its type numbers are compared against CARDKEY10
 * through CARDKEYA, so those constants serve both as rank keys and as type ids. The class keeps no
 * state, and the tables are rebuilt on each call.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    /// Combination type numbers as decided by the private GetCardType: 1 single, 2 pair, 3 three of
    /// one rank, 4 three plus one, 5 three plus a pair, 6 run of single cards, 7 run of pairs, 8
    /// run of triples, 9 triples run with one extra card per triple (also consecutive
    /// four-of-a-kinds), 10 triples run with one pair per triple, 11 four plus a pair or two
    /// singles, 12 four plus two pairs, 13 four of one rank, 14 both jokers. A result of 0 means no
    /// pattern fits.
    /// </summary>
    public class DDZJDCardHelper
    {
        /// <summary>
        /// Rank keys as produced by the card % 13 + 1 mapping used throughout; keys 3 through 13
        /// come straight from that formula.
        /// </summary>
        public const int CARDKEY3 = 3;

        public const int CARDKEY4 = 4;

        public const int CARDKEY5 = 5;

        public const int CARDKEY6 = 6;

        public const int CARDKEY7 = 7;

        public const int CARDKEY8 = 8;

        public const int CARDKEY9 = 9;

        public const int CARDKEY10 = 10;

        /// <summary>
        /// Besides being key 11, this is compared against as combination type 11. The hint helpers
        /// also use it as the bound for where a five-key run may start: a start of 11 would end at
        /// 15, so scanning stops there.
        /// </summary>
        public const int CARDKEYJ = 11;

        /// <summary>
        /// Also serves as combination type 12 in Tips, CanSend and CanSend_Match.
        /// </summary>
        public const int CARDKEYQ = 12;

        /// <summary>
        /// Also the combination type of four cards of one rank; Tips and both CanSend methods test
        /// outedCardType against it.
        /// </summary>
        public const int CARDKEYk = 13;

        /// <summary>
        /// Key of server cards whose card % 13 + 1 is 1, lifted by 13. It is the highest key a run
        /// may end on. As a type id it marks the two-joker play.
        /// </summary>
        public const int CARDKEYA = 14;

        /// <summary>
        /// Key of server cards whose card % 13 + 1 is 2, lifted by 13. Run, pair-run, triple-run
        /// and consecutive-bomb checks reject sets that contain it.
        /// </summary>
        public const int CARDKEYE = 15;

        /// <summary>
        /// Server numbers of the two jokers. Jokers bypass the modulo mapping, so these numbers are
        /// also their rank keys and lie far above every normal key.
        /// </summary>
        public const int CARDKEYXW = 52;

        public const int CARDKEYDW = 53;

		/// <summary>
		/// Serialises the run from GetStreakList with LitJson's JsonMapper, giving a JSON array of
		/// card numbers. When no run of five exists it returns the literal "{}" instead, so callers
		/// must accept either an array or an empty object.
		/// </summary>
		public static string GetStreakListStr(List<int> allcards)
		{
            List<int> shunLst = GetStreakList(allcards);
            if (null == shunLst || shunLst.Count < 5)
			{
                return "{}";
			}

            return JsonMapper.ToJson(shunLst);
		}

        /// <summary>
        /// Picks the longest run of consecutive rank keys, at least five long and ending no higher
        /// than 14, and returns one card per rank. Lengths are tried from 5 upward with FindShunzi
        /// and the loop stops at the first length with no match, because any longer run contains a
        /// shorter one. Returns null when there are fewer than five distinct keys or no five-key
        /// run. Example: keys 3,4,5,6,7,8,10 give starts [3,4] at length 5, [3] at length 6 and
        /// none at 7, so the cards of ranks 3 to 8 are returned.
        /// </summary>
        public static List<int> GetStreakList(List<int> allcards)
		{
			// cardsDict maps each rank key to its card numbers in hand order, cardsStat maps it to
			// their count, and cardkeys lists each key once. The same three tables are rebuilt by
			// most methods below.
			Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
			Dictionary<int, int> cardsStat = new Dictionary<int, int>();
			List<int> cardkeys = new List<int>();
			int cardKey = 0;
			int card = 0;
			for (int i = 0; i < allcards.Count; i++)
			{
				card = allcards[i];
				// Card numbers 0..51 become a rank by card % 13 + 1, giving 1..13. The jokers (52,
				// 53) keep their numbers so they never join a run. Server card 12 gives rank 13.
				if (card > 51)
				{
					cardKey = card;
				}
				else
				{
					cardKey = card % 13 + 1;
				}

                //让334455算更大牌型
                if (cardKey < 3)
				{
					// Keys 1 and 2 become 14 and 15, so they sort above 13 and sit at the top of
					// any run. Example: server card 0 gets key 1, then 14.
					cardKey += 13;
				}
				if (!cardsDict.ContainsKey(cardKey))
				{
					cardsDict.Add(cardKey, new List<int>());
					cardsStat.Add(cardKey, 0);
					cardkeys.Add(cardKey);
				}
				cardsDict[cardKey].Add(card);
				cardsStat[cardKey] += 1;
			}
			// Sorting lets FindShunzi test for a run by index. In an ascending list of distinct
			// keys, the key count - 1 positions ahead equals start + count - 1 only when every key
			// in between is present.
			cardkeys.Sort();
			if (cardkeys.Count < 5)
			{
				return null;
			}

            List<int> findShunList = null;
			List<int> tempArr = null;
			int cardLen = 0;
			// j is the run length being tried; findShunList and cardLen keep the last length that
			// still matched.
			for (int j = 5; j <= cardkeys.Count; j++)
			{
				tempArr = FindShunzi(cardkeys, 0, j);
				if (null == tempArr || tempArr.Count == 0)
				{
					if (null != findShunList)
					{
						break;
					}
					else
					{
						// Reached only when not even a five-key run exists.
						return null;
					}
				}
				findShunList = tempArr;
				cardLen = j;
			}

            List<int> listRes = new List<int>();
			if (null != findShunList && findShunList.Count > 0)
			{
				for (int i = 0; i < cardLen; i++)
				{
					// findShunList[0] is the lowest starting key at the longest length, and [0]
					// takes the first card seen of each rank.
					listRes.Add(cardsDict[findShunList[0] + i][0]);
				}
			}
            return listRes;
		}

        /// <summary>
        /// Builds the hint list for following upcards; each entry is a list of card numbers from
        /// allcards. outedCardType names the combination that upcards form, while the lead rank
        /// comes from GetCardType. Types 1, 2 and 3 return directly from their ordering helpers.
        /// The other types collect same-type candidates, then append each bomb that qualifies and
        /// finally the joker pair. Empty or null upcards give an empty list, and so does a
        /// two-joker lead.
        /// </summary>
        public static List<List<int>> Tips(List<int> allcards, List<int> upcards, int outedCardType)
        {
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardKey = 0;
            foreach (int card in allcards)
            {
                cardKey = card % 13 + 1;
                if (card > 51)
                {
                    cardKey = card;
                }
                else
                {
                    cardKey = card % 13 + 1;
                }

                //让334455算更大牌型
                if (cardKey < 3)
                {
                    cardKey += 13;
                }
                if (!cardsDict.ContainsKey(cardKey))
                {
                    cardsDict.Add(cardKey, new List<int>());
                    cardsStat.Add(cardKey, 0);
                    cardkeys.Add(cardKey);
                }
                cardsDict[cardKey].Add(card);
                cardsStat[cardKey] += 1;
            }
            cardkeys.Sort();

            List<List<int>> tips = new List<List<int>>();
            int cardtype = 0;
            int feijicount = 0;


            // Without upcards nothing is built, so leading gets no hints from this method.
            if (upcards != null && upcards.Count > 0)
            {
                // The second argument receives the lead rank of upcards, so cardtype here holds a
                // rank key, not a type; the combination type comes from outedCardType.
                GetCardType(upcards, out cardtype, out feijicount, 0);

                // Nothing can follow two jokers, so no hints are offered at all.
                if (outedCardType == CARDKEYA)
                {
                    return tips;
                }

                // With zhadanValue 0, every four-of-a-kind qualifies; only when upcards is itself
                // a bomb must a bomb outrank it. Example: upcards 6666 give key 6, so a hand
                // holding 5555 and 9999 offers only 9999.
                int zhadanValue = 0;
                if (outedCardType == CARDKEYk)
                {
                    zhadanValue = cardtype;
                }

                //提到可以打出的牌，有可能有炸弹
                List<int> zhadanArray = FindZhadan(cardsStat, zhadanValue);


                // Single, pair and triple hints come entirely from the ordering helpers, which add
                // their own bombs and joker pair; the bomb and joker steps at the end of this
                // method are not reached for these types.
                if (outedCardType == 1)
                {//单牌
                    return FindDanBySort(cardsDict, cardsStat, cardkeys, cardtype);
                }
                else if (outedCardType == 2)
                {//对子
                    return FindDuiziBySort(cardsDict, cardsStat, cardkeys, cardtype);


                }
                else if (outedCardType == 3 || outedCardType == 4 || outedCardType == 5)
                {//三带,飞机带单和飞机带双需要用到三顺，要放在三带之前
                 //三张 or 三个带一 or 三个带二
                    if (outedCardType == 3)
                    {
                        return FindSanzhangBySort(cardsDict, cardsStat, cardkeys, cardtype);
                    }

                    // Ranks held three or more times above the lead rank, ascending; ranks held
                    // four times are included.
                    List<int> findsanarray = FindSandai(cardsStat, cardtype);
                    if (allcards.Count >= 3)
                    {
                        List<int> tem;
                        for (int i = 0; i < findsanarray.Count; i++)
                        {
                            tem = new List<int>();
                            // The first three cards of the rank form the body; the extra card or
                            // pair then comes from the lowest other rank in cardkeys.
                            tem.Add(cardsDict[findsanarray[i]][0]);
                            tem.Add(cardsDict[findsanarray[i]][1]);
                            tem.Add(cardsDict[findsanarray[i]][2]);

                            if (outedCardType == 3)
                            {
                                tips.Add(tem);
                            }
                            else if (outedCardType == 4 && allcards.Count >= 4)
                            {
                                // cardkeys is ascending, so the first differing rank supplies the
                                // lowest extra card, even when that rank is part of a pair, triple
                                // or bomb.
                                foreach (int j in cardkeys)
                                {
                                    if (j != findsanarray[i])
                                    {
                                        tem.Add(cardsDict[j][0]);
                                        tips.Add(tem);
                                        break;
                                    }
                                }
                            }
                            else if (outedCardType == 5 && allcards.Count >= 5)
                            {
                                foreach (int j in cardkeys)
                                {
                                    // The pair comes from the lowest other rank with at least two
                                    // cards. If no such rank exists, this triple produces no hint.
                                    if (j != findsanarray[i] && cardsDict[j].Count >= 2)
                                    {
                                        tem.Add(cardsDict[j][0]);
                                        tem.Add(cardsDict[j][1]);
                                        tips.Add(tem);
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }
                else if (outedCardType == 6)
                {//顺子
                    // Start keys of runs with the same length as upcards that begin above the lead
                    // rank. Example: upcards 5 6 7 8 9 (lead 5) against hand keys 6 to 11 give
                    // starts 6 and 7.
                    List<int> findshunarray = FindShunzi(cardkeys, cardtype, upcards.Count);
                    for (int i = 0; i < findshunarray.Count; i++)
                    {
                        List<int> zuhe = new List<int>();
                        for (int j = 0; j < upcards.Count; j++)
                        {
                            // Each run takes the first card of each rank, from its start upward.
                            zuhe.Add(cardsDict[findshunarray[i] + j][0]);
                        }
                        tips.Add(zuhe);
                    }

                }
                else if (outedCardType == 7)
                {//连对
                    // upcards.Count / 2 is the number of pairs. Each start must lie above the lead
                    // rank and have at least two cards at every rank of the run.
                    List<int> findliandui = FindLianDui(cardsStat, cardkeys, cardtype, upcards.Count / 2);
                    for (int i = 0; i < findliandui.Count; i++)
                    {
                        List<int> zuhe = new List<int>();
                        for (int dui = 0; dui < upcards.Count / 2; dui++)
                        {
                            zuhe.Add(cardsDict[findliandui[i] + dui][0]);
                            zuhe.Add(cardsDict[findliandui[i] + dui][1]);
                        }
                        tips.Add(zuhe);
                    }

                }
                else if (outedCardType == 8 || outedCardType == 9 || outedCardType == CARDKEY10)
                {//飞机不带单
                 //飞机带单牌
                 //飞机带对牌
                    feijicount = 0;
                    // The number of triples follows from the card count of upcards: 3, 4 or 5
                    // cards per triple for types 8, 9 and 10. Example: a ten-card type 10 play
                    // gives 2.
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

                    // Start keys of consecutive ranks above the lead rank, each held three or more
                    // times, with key 15 excluded at both ends.
                    List<int> findfeiji = FindFeiji(cardsStat, cardkeys, cardtype, feijicount);
                    for (int i = 0; i < findfeiji.Count; i++)
                    {

                        List<int> zuhe = new List<int>();
                        for (int j = 0; j < feijicount; j++)
                        {
                            // Each triple takes the first three cards of its rank, so a rank held
                            // four times keeps its fourth card free for the extras below.
                            zuhe.Add(cardsDict[findfeiji[i] + j][0]);
                            zuhe.Add(cardsDict[findfeiji[i] + j][1]);
                            zuhe.Add(cardsDict[findfeiji[i] + j][2]);
                        }

                        if (outedCardType == 8)
                        {
                            tips.Add(zuhe);
                        }
                        else if (outedCardType == 9)
                        {//飞机带单，要注意排除三条
                            // The extras are hand cards not already in this candidate, taken in
                            // hand order until the candidate holds four cards per triple; cards
                            // from other triples or bombs may be used. Example: two triples need
                            // eight cards, so the first two leftovers are appended.
                            if (allcards.Count >= feijicount * 4)
                            {
                                List<int> other = new List<int>();
                                foreach (int param in allcards)
                                {
                                    if (zuhe.IndexOf(param) == -1)
                                    {
                                        other.Add(param);
                                    }
                                }
                                foreach (int param in other)
                                {
                                    zuhe.Add(param);
                                    if (zuhe.Count == feijicount * 4)
                                    {
                                        tips.Add(zuhe);
                                        break;
                                    }
                                }
                            }
                        }
                        else if (outedCardType == 10)
                        {
                            if (allcards.Count >= feijicount * 5)
                            {
                                Dictionary<int, List<int>> other = new Dictionary<int, List<int>>();
                                foreach (KeyValuePair<int, List<int>> param in cardsDict)
                                {
                                    // Pair candidates exclude every rank of this plane. Each
                                    // qualifying rank adds its first two cards.
                                    if ((param.Key < findfeiji[i] || param.Key >= findfeiji[i] + feijicount) && param.Value.Count >= 2)
                                    {
                                        other.Add(param.Key, param.Value);
                                    }
                                }
                                // A hint is produced only when enough separate pair ranks exist.
                                // Each rank adds its first two cards, in cardsDict's enumeration
                                // order, until the candidate reaches five cards per triple.
                                if (other.Keys.Count >= feijicount)
                                {
                                    foreach (KeyValuePair<int, List<int>> param in other)
                                    {

                                        zuhe.Add(param.Value[0]);
                                        zuhe.Add(param.Value[1]);
                                        if (zuhe.Count == feijicount * 5)
                                        { //飞机带对
                                            tips.Add(zuhe);
                                            break;

                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                else if (outedCardType == CARDKEYJ || outedCardType == CARDKEYQ)
                {//4带2单，4带2对 
                    // others is reused across bombs and extra-card sets. Changing it after an
                    // AddList2Tips call does not alter earlier hints, because that method copies
                    // the elements into a new list.
                    List<int> others = new List<int>();
                    Dictionary<int, List<int>> allZu = new Dictionary<int, List<int>>();
                    allZu.Clear();
                    // Groups cards by CardInfo.SortedNum and stores ServerNum, so the keys of
                    // allZu come from CardCommon's conversion rather than from the card % 13
                    // mapping used elsewhere in this method.
                    List<CardInfo> listInfo = CardCommon.ConvertServerNumList2CardInfoList(allcards);
                    foreach (CardInfo temp in listInfo)
                    {
                        if (!allZu.ContainsKey(temp.SortedNum))
                        {
                            allZu[temp.SortedNum] = new List<int>();
                            allZu[temp.SortedNum].Add(temp.ServerNum);
                        }
                        else
                        {
                            allZu[temp.SortedNum].Add(temp.ServerNum);
                        }
                    }
                    if (outedCardType == CARDKEYJ)
                    {
                        //先找出 炸弹4
                        foreach (int key in allZu.Keys)
                        {
                            // Only ranks with exactly four cards and a key above the lead rank
                            // serve as the four; each such rank yields its own set of hints.
                            if (allZu[key].Count == 4 && key > cardtype)
                            {
                                List<List<int>> zuheLs = new List<List<int>>();
                                List<List<int>> zuhe2Ls = new List<List<int>>();
                                // Collects candidate extras: zuheLs gets one card from each rank
                                // held once or three times, and zuhe2Ls gets two cards from each
                                // rank held twice or three times. Ranks held four times, including
                                // the chosen one, contribute nothing.
                                foreach (int key2 in allZu.Keys)
                                {
                                    //找出所以可以带的
                                    if (allZu[key2].Count == 3)
                                    {
                                        zuhe2Ls.Add(new List<int>());
                                        zuhe2Ls[zuhe2Ls.Count - 1].Add(allZu[key2][0]);
                                        zuhe2Ls[zuhe2Ls.Count - 1].Add(allZu[key2][1]);

                                        zuheLs.Add(new List<int>());
                                        zuheLs[zuheLs.Count - 1].Add(allZu[key2][0]);
                                    }
                                    if (allZu[key2].Count == 2)
                                    {
                                        zuhe2Ls.Add(new List<int>());
                                        zuhe2Ls[zuhe2Ls.Count - 1].Add(allZu[key2][0]);
                                        zuhe2Ls[zuhe2Ls.Count - 1].Add(allZu[key2][1]);

                                    }
                                    if (allZu[key2].Count == 1)
                                    {
                                        zuheLs.Add(new List<int>());
                                        zuheLs[zuheLs.Count - 1].Add(allZu[key2][0]);
                                    }
                                }

                                //带单牌
                                for (int i = 0; i < zuheLs.Count - 1; i++)
                                {
                                    // Together with the j > i test, this visits each unordered
                                    // pair of single candidates once and adds it to zuhe2Ls as a
                                    // two-card extra. Example: candidates a, b, c add (a,b), (a,c)
                                    // and (b,c); AddList2Tips skips any pair already present.
                                    for (int j = 1; j < zuheLs.Count; j++)
                                    {
                                        List<int> arr = new List<int>();
                                        if (j > i)
                                        {
                                            arr.Clear();
                                            arr.Add(zuheLs[i][0]);
                                            arr.Add(zuheLs[j][0]);
                                            AddList2Tips(arr, zuhe2Ls);
                                        }

                                    }
                                }

                                //带对牌,4带1对2，4带2对1
                                others.Clear();
                                // others starts as the four cards of the chosen rank.
                                foreach (int star in allZu[key])
                                {
                                    others.Add(star);
                                }
                                foreach (List<int> star in zuhe2Ls)
                                {
                                    // From the second extra set onward, the previous two extra
                                    // cards are cut off, so others always holds the four plus the
                                    // current two. Example: 7777 with extra sets (5,5) then (8,9)
                                    // gives 777755 and then 777789.
                                    if (others.Count > 4)
                                    {
                                        others.RemoveRange(4, 2);
                                    }
                                    foreach (int tem in star)
                                    {
                                        others.Add(tem);
                                    }
                                    tips = AddList2Tips(others, tips); ;
                                }
                            }
                        }
                    }
                    else if (outedCardType == CARDKEYQ)
                    {
                        //先找出 炸弹4
                        foreach (int key in allZu.Keys)
                        {
                            // Same walk as the type 11 branch, except that candidates are two
                            // cards from each rank held twice or three times, and each extra is
                            // formed from two such pairs.
                            if (allZu[key].Count == 4 && key > cardtype)
                            {
                                List<List<int>> zuheLs = new List<List<int>>();
                                List<List<int>> zuhe2Ls = new List<List<int>>();
                                foreach (int key2 in allZu.Keys)
                                {
                                    //找出所以可以带的
                                    if (allZu[key2].Count == 3)
                                    {
                                        zuheLs.Add(new List<int>());
                                        zuheLs[zuheLs.Count - 1].Add(allZu[key2][0]);
                                        zuheLs[zuheLs.Count - 1].Add(allZu[key2][1]);
                                    }
                                    if (allZu[key2].Count == 2)
                                    {
                                        zuheLs.Add(new List<int>());
                                        zuheLs[zuheLs.Count - 1].Add(allZu[key2][0]);
                                        zuheLs[zuheLs.Count - 1].Add(allZu[key2][1]);
                                    }

                                }

                                //带对牌,444455366677
                                for (int i = 0; i < zuheLs.Count - 1; i++)
                                {
                                    // Each unordered pair of two-card candidates becomes a
                                    // four-card extra in zuhe2Ls, which starts empty in this
                                    // branch. With pairs 33, 55 and 66 the extras are 3355, 3366
                                    // and 5566.
                                    for (int j = 1; j < zuheLs.Count; j++)
                                    {
                                        List<int> arr = new List<int>();
                                        if (j > i)
                                        {
                                            arr.Clear();
                                            arr.Add(zuheLs[i][0]);
                                            arr.Add(zuheLs[i][1]);
                                            arr.Add(zuheLs[j][0]);
                                            arr.Add(zuheLs[j][1]);
                                            AddList2Tips(arr, zuhe2Ls);
                                        }

                                    }
                                }

                                others.Clear();
                                foreach (int star in allZu[key])
                                {
                                    others.Add(star);
                                }
                                foreach (List<int> star in zuhe2Ls)
                                {
                                    // Keeps the four chosen cards and drops the previous four
                                    // extra cards before the next four are appended.
                                    if (others.Count > 4)
                                    {
                                        others.RemoveRange(4, 4);
                                    }
                                    foreach (int tem in star)
                                    {
                                        others.Add(tem);
                                    }
                                    tips = AddList2Tips(others, tips); ;
                                }
                            }
                        }
                    }
                }
                //查看是否有炸弹
                if (zhadanArray?.Count > 0)
                {
                    // Each bomb is appended as the cardsDict list itself, four cards of one rank,
                    // after the same-type hints.
                    for (int i = 0; i < zhadanArray.Count; i++)
                    {
                        tips.Add(cardsDict[zhadanArray[i]]);
                    }
                }

                //查看王炸
                if (allcards.IndexOf(CARDKEYXW) != -1 && allcards.IndexOf(CARDKEYDW) != -1)
                {
                    // The joker pair is offered last whenever both 52 and 53 are in the hand.
                    List<int> zuheWByWang = new List<int>();
                    zuheWByWang.Add(CARDKEYXW);
                    zuheWByWang.Add(CARDKEYDW);
                    tips.Add(zuheWByWang);
                }
            }

            return tips;
        }

        /// <summary>
        /// For exactly eight selected cards, returns two readings of the same cards. One is ordered
        /// by SortSandai and typed AIRCRAFT_SINGLE_CARD; the other is ordered by SortSidai and
        /// typed FOUR_WITH_TWO_PAIR. Each reading takes the SortedNum of its first ordered card as
        /// its key value. Any other count gives an empty list. Example: 3333 4444 fits both
        /// readings, which is the case IsNotClearCardType detects.
        /// </summary>
        public static List<CardGroup> GetAllCardGroup(List<int> selectedCardList)
        {
            List<CardGroup> _list = new List<CardGroup>();
            if (selectedCardList.Count == 8)
            {
                CardGroup tmpAircraft = null;
                List<int> cardList = SortSandai(selectedCardList);
                List<CardInfo> _cardInfoList = CardCommon.ConvertServerNumList2CardInfoList(cardList);
                tmpAircraft = new CardGroup(_cardInfoList, CardGroupType.AIRCRAFT_SINGLE_CARD, _cardInfoList[0].SortedNum);
                _list.Add(tmpAircraft);

                CardGroup tmpFourTake2 = null;
                List<int> cardList1 = SortSidai(selectedCardList);
                List<CardInfo> _cardInfoList1 = CardCommon.ConvertServerNumList2CardInfoList(cardList1);
                tmpFourTake2 = new CardGroup(_cardInfoList1, CardGroupType.FOUR_WITH_TWO_PAIR, _cardInfoList1[0].SortedNum);
                _list.Add(tmpFourTake2);
            }
            return _list;
        }

        /// <summary>
        /// Builds the same two readings as GetAllCardGroup, using the CardCommonGo, CardInfoGo and
        /// CardGroupGo types.
        /// </summary>
        public static List<CardGroupGo> GetAllCardGroupGo(List<int> selectedCardList)
        {
            List<CardGroupGo> _list = new List<CardGroupGo>();
            if (selectedCardList.Count == 8)
            {
                CardGroupGo tmpAircraft = null;
                List<int> cardList = SortSandai(selectedCardList);
                List<CardInfoGo> _cardInfoList = CardCommonGo.ConvertServerNumList2CardInfoList(cardList);
                tmpAircraft = new CardGroupGo(_cardInfoList, CardGroupTypeGo.AIRCRAFT_SINGLE_CARD, _cardInfoList[0].SortedNum);
                _list.Add(tmpAircraft);

                CardGroupGo tmpFourTake2 = null;
                List<int> cardList1 = SortSidai(selectedCardList);
                List<CardInfoGo> _cardInfoList1 = CardCommonGo.ConvertServerNumList2CardInfoList(cardList1);
                tmpFourTake2 = new CardGroupGo(_cardInfoList1, CardGroupTypeGo.FOUR_WITH_TWO_PAIR, _cardInfoList1[0].SortedNum);
                _list.Add(tmpFourTake2);
            }
            return _list;
        }


        /// <summary>
        /// Returns true only for eight cards made of two consecutive four-of-a-kind ranks without
        /// key 15, such as 3333 4444. GetCardType accepts such a set as type 9 or as type 12,
        /// depending on its cardTypeId hint.
        /// </summary>
        public static bool IsNotClearCardType(List<int> allcards)
		{
			if (allcards.Count != 8)
			{
				return false;
			}
			Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
			Dictionary<int, int> cardsStat = new Dictionary<int, int>();
			List<int> cardkeys = new List<int>();
			int cardKey = 0;
			int card = 0;
			int value;
			for (int i = 0; i < allcards.Count; i++)
			{
				card = allcards[i];
				if (card > 51)
				{
					cardKey = card;
				}
				else
				{
					cardKey = card % 13 + 1;
				}
				//让334455算更大牌型
				if (cardKey < 3)
				{
					cardKey += 13;
				}
				if (!cardsDict.ContainsKey(cardKey))
				{
					cardsDict.Add(cardKey, new List<int>());
					cardsStat.Add(cardKey, 0);
					cardkeys.Add(cardKey);
				}
				cardsDict[cardKey].Add(card);
				cardsStat[cardKey] += 1;
			}
			cardkeys.Sort();

            if (cardkeys.IndexOf(CARDKEYE) != -1)
            {
                return false;
            }

            return IsLianZha(cardsStat, cardkeys, out value);
		}

        /// <summary>
        /// Gives the same verdict as CanSend, but first applies two extra refusals to the player's
        /// own cards: a type 9 claim made of only two or three distinct ranks, and a type 10 claim
        /// in which any rank is held four or more times. Example: 3333 4444 played as type 9 has
        /// two ranks and is refused; 333 444 5555 played as type 10 is refused because of 5555.
        /// </summary>
        public static bool CanSend_Match(List<int> cards, List<int> upcards, int mycardtype, int outedCardtype)
        {
            int mycardtype1 = 0;
            int mycardvalue1 = 0;
            // mycardvalue1 receives the lead rank of cards, read with mycardtype as the hint for
            // eight-card sets that fit two types. The caller's mycardtype, not a recomputed type,
            // decides every branch below.
            DDZJDCardHelper.GetCardType(cards, out mycardvalue1, out mycardtype1, mycardtype);
            List<int> alloutcards = cards;

            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardKey = 0;
            int card = 0;
            for (int i = 0; i < alloutcards.Count; i++)
            {
                card = alloutcards[i];
                if (card > 51)
                {
                    cardKey = card;
                }
                else
                {
                    cardKey = card % 13 + 1;
                }
                //让334455算更大牌型
                if (cardKey < 3)
                {
                    cardKey += 13;
                }
                if (!cardsDict.ContainsKey(cardKey))
                {
                    cardsDict.Add(cardKey, new List<int>());
                    cardsStat.Add(cardKey, 0);
                    cardkeys.Add(cardKey);
                }
                cardsDict[cardKey].Add(card);
                cardsStat[cardKey] += 1;
            }
            cardkeys.Sort();


            //查询是不是飞机带单是不是三炸+一或二炸+二
            if (mycardtype == 9)
            {
                // This counts distinct ranks, not cards: 3333 4444 has two.
                if (cardkeys.Count == 2 || cardkeys.Count == 3)
                {
                    Debug.Log("飞机带一,是两炸或三炸或特殊牌型");
                    return false;
                }
            }

            if (mycardtype == 10)
            {//查询飞机带二对中是否有炸弹，是炸弹提示报错
                // A rank held four or more times refuses a type 10 claim, whether it sits among
                // the triples or among the pairs.
                for (int i = 0; i < cardkeys.Count; i++)
                {
                    int key = cardkeys[i];
                    int value = cardsStat[key];

                    Debug.LogFormat("---  key {0} value {1} ", key, value);
                    if (value >= 4)
                    {
                        Debug.Log("飞机带二对，两对是炸");
                        return false;
                    }
                }
            }


            // When leading with no upcards, any positive claimed type is accepted.
            if (upcards == null || upcards.Count == 0)
            {
                if (mycardtype > 0)
                {
                    return true;
                }
            }

            // Null upcards with a non-positive type end here.
            if (upcards == null)
            {
                return false;
            }

            // Two jokers beat everything, bombs included.
            if (mycardtype == CARDKEYA)
            {//加入的是王炸
                return true;
            }


            int cardtype = 0;
            int cardvalue = 0;
            // cardvalue receives the lead rank of upcards, read with outedCardtype as the hint.
            DDZJDCardHelper.GetCardType(upcards, out cardvalue, out cardtype, outedCardtype);
            // A bomb beats any play other than a bomb or the joker pair. Against a bomb it must
            // have a higher rank, checked below.
            if (outedCardtype != CARDKEYk && outedCardtype != CARDKEYA && mycardtype == CARDKEYk)
            {//如果上家不是炸弹 加入的是炸弹 可以直接加入
                return true;
            }

            //分析需要加入的牌和发出去的牌是不是同一种牌型
            if (outedCardtype == 1)
            {//单牌
                // Each type below follows only the same type with a strictly higher lead rank;
                // equal ranks fail.
                if (mycardtype == 1 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 2)
            {
                if (mycardtype == 2 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 3)
            {
                if (mycardtype == 3 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 4)
            {
                if (mycardtype == 4 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 5)
            {
                if (mycardtype == 5 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 6)
            {
                // Runs must also match in length: 5 6 7 8 9 cannot be followed by 6 7 8 9 10 11.
                if (mycardtype == 6 && cards.Count != upcards.Count)
                {
                    return false;
                }
                if (mycardtype == 6 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 7)
            {
                if (cards.Count != upcards.Count)
                {
                    return false;
                }
                if (mycardtype == 7 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 8)
            {
                // Triple runs need the same card count, which makes the number of triples equal.
                if (outedCardtype == mycardtype && mycardvalue1 > cardvalue)
                {
                    if (cards.Count != upcards.Count)
                    {
                        return false;
                    }
                    return true;
                }
            }
            else if (outedCardtype == 9)
            {
                // A type 9 lead also accepts a type 8 answer with the same card count. Example:
                // upcards 333 444 555 6 7 8 (twelve cards, lead 3) can be followed by 444 555 666
                // 777 (twelve cards, type 8, lead 4).
                if (mycardtype == 9 && mycardvalue1 > cardvalue && cards.Count == upcards.Count)
                {
                    return true;
                }
                if (mycardtype == 8 && mycardvalue1 > cardvalue && cards.Count == upcards.Count)
                {
                    return true;
                }
            }
            else if (outedCardtype == 10)
            {
                if (outedCardtype == mycardtype && mycardvalue1 > cardvalue)
                {
                    if (cards.Count != upcards.Count)
                    {
                        return false;
                    }
                    return true;
                }
            }
            else if (outedCardtype == CARDKEYk)
            {
                // Bomb against bomb: only a higher rank wins.
                if (mycardtype == CARDKEYk && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == CARDKEYJ)
            {
                if (mycardtype == CARDKEYJ && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == CARDKEYQ)
            {
                if (mycardtype == CARDKEYQ && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// Decides whether cards, claimed as type mycardtype, may follow upcards of type
        /// outedCardtype. Leading is allowed for any positive type, two jokers always win, and a
        /// bomb beats any lead that is not a bomb or the joker pair. Otherwise the types must match
        /// with a strictly higher lead rank from GetCardType, plus equal card counts for runs of
        /// singles, pairs and triples. A type 9 lead also accepts type 8.
        /// </summary>
        public static bool CanSend(List<int> cards, List<int> upcards, int mycardtype, int outedCardtype)
        {
            int mycardtype1 = 0;
            int mycardvalue1 = 0;
            // Only the lead rank is taken from this call; the checks below rely on the caller's
            // claimed type.
            GetCardType(cards, out mycardvalue1, out mycardtype1, mycardtype);
            if (upcards == null || upcards.Count == 0)
            {
                if (mycardtype > 0)
                {
                    return true;
                }
            }

            if (upcards == null)
            {
                return false;
            }

            if (mycardtype == CARDKEYA)
            {//加入的是王炸
                return true;
            }
            int cardtype = 0;
            int cardvalue = 0;
            GetCardType(upcards, out cardvalue, out cardtype, outedCardtype);
            if (outedCardtype != CARDKEYk && outedCardtype != CARDKEYA && mycardtype == CARDKEYk)
            {//如果上家不是炸弹 加入的是炸弹 可以直接加入
                return true;
            }

            //分析需要加入的牌和发出去的牌是不是同一种牌型
            if (outedCardtype == 1)
            {//单牌
                if (mycardtype == 1 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 2)
            {
                if (mycardtype == 2 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 3)
            {
                if (mycardtype == 3 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 4)
            {
                if (mycardtype == 4 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 5)
            {
                if (mycardtype == 5 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 6)
            {
                if (mycardtype == 6 && cards.Count != upcards.Count)
                {
                    return false;
                }
                if (mycardtype == 6 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 7)
            {
                // Pair runs must have the same card count regardless of the claimed type.
                if (cards.Count != upcards.Count)
                {
                    return false;
                }
                if (mycardtype == 7 && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == 8)
            {
                if (outedCardtype == mycardtype && mycardvalue1 > cardvalue)
                {
                    if (cards.Count != upcards.Count)
                    {
                        return false;
                    }
                    return true;
                }
            }
            else if (outedCardtype == 9)
            {
                if (mycardtype == 9 && mycardvalue1 > cardvalue && cards.Count == upcards.Count)
                {
                    return true;
                }
                if (mycardtype == 8 && mycardvalue1 > cardvalue && cards.Count == upcards.Count)
                {
                    return true;
                }
            }
            else if (outedCardtype == 10)
            {
                if (outedCardtype == mycardtype && mycardvalue1 > cardvalue)
                {
                    if (cards.Count != upcards.Count)
                    {
                        return false;
                    }
                    return true;
                }
            }
            else if (outedCardtype == CARDKEYk)
            {
                if (mycardtype == CARDKEYk && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == CARDKEYJ)
            {
                if (mycardtype == CARDKEYJ && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }
            else if (outedCardtype == CARDKEYQ)
            {
                if (mycardtype == CARDKEYQ && mycardvalue1 > cardvalue)
                {
                    return true;
                }
            }


            return false;
        }


        /// <summary>
        /// Classifies allcards, returning its type number (0 when no pattern fits) and writing the
        /// lead rank to keyvalue. cardTypeId matters only for sets that fit more than one pattern:
        /// with 0 the first match wins, and with 9 or 12 that reading is chosen. Example: 3333 4444
        /// returns 9 with lead 3 under hint 0 or 9, and 12 with lead 4 under hint 12.
        /// </summary>
        public static int GetCardType(List<int> allcards, out int keyvalue, out int feijicount, int cardTypeId = 0)
        {
            feijicount = 0;
            keyvalue = 0;
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardKey = 0;
            int card = 0;
            for (int i = 0; i < allcards.Count; i++)
            {
                card = allcards[i];
                if (card > 51)
                {
                    cardKey = card;
                }
                else
                {
                    cardKey = card % 13 + 1;
                }

                //让334455算更大牌型
                if (cardKey < 3)
                {
                    cardKey += 13;
                }
                if (!cardsDict.ContainsKey(cardKey))
                {
                    cardsDict.Add(cardKey, new List<int>());
                    cardsStat.Add(cardKey, 0);
                    cardkeys.Add(cardKey);
                }
                cardsDict[cardKey].Add(card);
                cardsStat[cardKey] += 1;
            }
            cardkeys.Sort();

            return GetCardType(cardsStat, cardkeys, allcards, out keyvalue, out feijicount, cardTypeId);
        }


        /// <summary>
        /// Returns each start key above cardvalue at which count consecutive keys are all present,
        /// ending at 14 or lower; cardkeys must be sorted and distinct. If any run above cardvalue
        /// would have to pass 14, it returns empty at once. Example: keys 3 to 9 with cardvalue 4
        /// and count 5 give only start 5, covering 5 to 9.
        /// </summary>
        static List<int> FindShunzi(List<int> cardkeys, int cardvalue, int count)
        {
            List<int> myResult = new List<int>();
            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return myResult;
            }

            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] > cardvalue && (i + count - 1) < cardkeys.Count && cardkeys[i + count - 1] == (cardkeys[i] + count - 1) && (cardkeys[i] + count - 1) <= CARDKEYA)
                {
                    myResult.Add(cardkeys[i]);
                }
            }
            return myResult;
        }

        /// <summary>
        /// Orders single-card hints above cardvalue. First come ranks held once outside runs of
        /// five, together with run ranks held twice, sorted ascending. Next comes one card from
        /// pair ranks, then pair-run ranks, triples and triple-run ranks, each group excluding
        /// bombs. After that come whole bombs, each joker alone and the joker pair, and last come
        /// cards pulled out of runs, highest rank first.
        /// </summary>
        private static List<List<int>> FindDanBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            List<List<int>> tips = new List<List<int>>();

            //检查是不是有大小王
            bool hasBoomBoom = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;

            //找出所以的炸弹
            List<int> zhadans = new List<int>();
            //找出顺子
            List<int> shunBomb = new List<int>();
            // Splits the keys into run ranks and the rest. Whenever five consecutive keys start at
            // i below CARDKEYJ, the while loop advances i one start at a time and records each
            // start in shunBomb; the run's last four keys are then added and i jumps to the run's
            // last key. zhadans receives whatever key i lands on, so it holds the keys outside
            // runs plus the last key of each run, leaving out the jokers when both are held.
            // Example: keys 3,4,5,6,7,8,10 give shunBomb 3 to 8 and zhadans 8 and 10.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                bool isFind = false;
                while (i + 4 < cardkeys.Count)
                {
                    if (cardkeys[i] >= CARDKEYJ)
                    {
                        break;
                    }
                    if (cardkeys[i + 4] - cardkeys[i] != 4)
                    {
                        break;
                    }

                    isFind = true;
                    shunBomb.Add(cardkeys[i]);

                    i = i + 1;
                }
                if (isFind)
                {
                    shunBomb.Add(cardkeys[i]);
                    shunBomb.Add(cardkeys[i + 1]);
                    shunBomb.Add(cardkeys[i + 2]);
                    shunBomb.Add(cardkeys[i + 3]);

                    i = i + 3;//用掉最后四位
                    isFind = false;
                }
                if (hasBoomBoom && cardkeys[i] >= CARDKEYXW)
                {

                }
                else
                {
                    zhadans.Add(cardkeys[i]);
                }

            }

            //找出可能的连对
            List<int> liandui_math = FindLianDui(cardsStat, cardkeys, 0, 3);
            //把连对转化为一张牌
            List<int> liandui = new List<int>();
            // Expands each start of three consecutive pair ranks into the keys it covers, for use
            // as a membership list; starts 5 and 6 cover 5, 6, 7 and 8.
            for (int i = 0; i < liandui_math.Count; i++)
            {
                liandui.Add(liandui_math[i]);
                if (liandui.IndexOf(liandui_math[i] + 1) == -1)
                {
                    liandui.Add(liandui_math[i] + 1);
                }
                if (liandui.IndexOf(liandui_math[i] + 2) == -1)
                {
                    liandui.Add(liandui_math[i] + 2);
                }
            }

            //找出对牌
            List<int> findduiresult = FindDui(cardsStat, 0);

            //找出飞机
            List<int> feijiArray_math = FindFeiji(cardsStat, cardkeys, 0, 2);
            List<int> feijiArray = new List<int>();//飞机
            // Same expansion for runs of two triples: each start adds itself and the next key.
            for (int i = 0; i < feijiArray_math.Count; i++)
            {
                feijiArray.Add(feijiArray_math[i]);
                if (feijiArray.IndexOf(feijiArray_math[i] + 1) == -1)
                {
                    feijiArray.Add(feijiArray_math[i] + 1);
                }
            }

            //找出三牌
            List<int> sanArr = FindSandai(cardsStat, 0);
            //顺便把炸弹也找出来
            List<int> zhadanArray = FindZhadan(cardsStat, 0);


            List<int> alltips = new List<int>();
            //检查比较大的单牌
            for (int i = 0; i < shunBomb.Count; i++)
            {
                // A run rank held twice can give up one card and still leave the run intact.
                if (shunBomb[i] > cardvalue && cardsStat[shunBomb[i]] == 2)
                {
                    alltips.Add(shunBomb[i]);
                }
            }

            for (int i = 0; i < zhadans.Count; i++)
            {
                // Ranks outside runs that are held once offer themselves. alltips is then sorted,
                // so both groups come out lowest rank first.
                if (zhadans[i] > cardvalue && cardsStat[zhadans[i]] == 1)
                {
                    alltips.Add(zhadans[i]);
                }
            }
            alltips.Sort();

            for (int i = 0; i < findduiresult.Count; i++)
            {
                // The groups from here on are not sorted together; they follow in the order pairs,
                // pair runs, triples, triple runs.
                if (findduiresult[i] > cardvalue && liandui.IndexOf(findduiresult[i]) == -1 && sanArr.IndexOf(findduiresult[i]) == -1 && zhadanArray.IndexOf(findduiresult[i]) == -1)
                {
                    alltips.Add(findduiresult[i]);
                }
            }
            for (int i = 0; i < liandui.Count; i++)
            {
                if (liandui[i] > cardvalue && sanArr.IndexOf(liandui[i]) == -1 && zhadanArray.IndexOf(liandui[i]) == -1)
                {
                    alltips.Add(liandui[i]);
                }
            }
            for (int i = 0; i < sanArr.Count; i++)
            {
                if (sanArr[i] > cardvalue && feijiArray.IndexOf(sanArr[i]) == -1 && zhadanArray.IndexOf(sanArr[i]) == -1)
                {
                    alltips.Add(sanArr[i]);
                }
            }
            for (int i = 0; i < feijiArray.Count; i++)
            {
                if (feijiArray[i] > cardvalue && zhadanArray.IndexOf(feijiArray[i]) == -1)
                {
                    alltips.Add(feijiArray[i]);
                }
            }

            // Each chosen rank contributes its first card.
            for (int i = 0; i < alltips.Count; i++)
            {
                List<int> zuhe = new List<int>();
                zuhe.Add(cardsDict[alltips[i]][0]);
                tips.Add(zuhe);
            }

            //查找炸弹，可能会漏掉王炸
            if (zhadanArray?.Count > 0)
            {
                for (int i = 0; i < zhadanArray.Count; i++)
                {
                    tips.Add(cardsDict[zhadanArray[i]]);
                }
            }

            //查看王炸
            if (hasBoomBoom)
            {
                // With both jokers held, each joker is offered alone before the pair.
                List<int> zuheWByWang = new List<int>();
                zuheWByWang.Add(CARDKEYXW);
                tips.Add(zuheWByWang);

                zuheWByWang = new List<int>();
                zuheWByWang.Add(CARDKEYDW);
                tips.Add(zuheWByWang);

                zuheWByWang = new List<int>();
                zuheWByWang.Add(CARDKEYXW);
                zuheWByWang.Add(CARDKEYDW);
                tips.Add(zuheWByWang);
            }

            //检查顺子之后， 拆大单
            for (int i = (shunBomb.Count - 1); i >= 0; i--)
            {//拆最大的
                // Walking shunBomb backwards offers run ranks held once from the highest down, so
                // breaking a run comes last.
                if (shunBomb[i] > cardvalue && cardsStat[shunBomb[i]] == 1)
                {
                    List<int> zuhe = new List<int>();
                    zuhe.Add(cardsDict[shunBomb[i]][0]);
                    tips.Add(zuhe);
                }
            }


            return tips;
        }


        /// <summary>
        /// Orders two-card hints above cardvalue. First come ranks held exactly twice that are
        /// outside pair runs and runs of five, then pair-run ranks held exactly twice. Next come
        /// two cards from triples outside triple runs, then from triple-run ranks. Whole bombs, the
        /// joker pair and finally pairs split from runs of five follow. Bomb ranks give no two-card
        /// hint.
        /// </summary>
        private static List<List<int>> FindDuiziBySort(Dictionary<int, List<int>> cardsDict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {//出对子，先考虑拆散连对，飞机少带对
            List<List<int>> tips = new List<List<int>>();

            //检查是不是有大小王
            bool hasBoomBoom = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;

            //找出所以的炸弹
            List<int> zhadans = new List<int>();
            //找出顺子
            List<int> shunBomb = new List<int>();
            // Uses the same run scan as FindDanBySort.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                bool isFind = false;
                while (i + 4 < cardkeys.Count)
                {
                    if (cardkeys[i] >= CARDKEYJ)
                    {
                        break;
                    }
                    if (cardkeys[i + 4] - cardkeys[i] != 4)
                    {
                        break;
                    }

                    isFind = true;
                    shunBomb.Add(cardkeys[i]);

                    i = i + 1;
                }
                if (isFind)
                {
                    shunBomb.Add(cardkeys[i]);
                    shunBomb.Add(cardkeys[i + 1]);
                    shunBomb.Add(cardkeys[i + 2]);
                    shunBomb.Add(cardkeys[i + 3]);

                    i = i + 3;//用掉最后四位
                    isFind = false;
                }
                if (hasBoomBoom && cardkeys[i] >= CARDKEYXW)
                {
                    //不拆王炸
                }
                else
                {
                    zhadans.Add(cardkeys[i]);
                }

            }


            //出自己可以打出的牌比较
            //找出所以的连对
            List<int> liandui_math = FindLianDui(cardsStat, cardkeys, 0, 3);
            //把连对转化为一张牌
            List<int> liandui = new List<int>();
            for (int i = 0; i < liandui_math.Count; i++)
            {
                liandui.Add(liandui_math[i]);
                if (liandui.IndexOf(liandui_math[i] + 1) == -1)
                {
                    liandui.Add(liandui_math[i] + 1);
                }
                if (liandui.IndexOf(liandui_math[i] + 2) == -1)
                {
                    liandui.Add(liandui_math[i] + 2);
                }
            }

            //找出对牌
            List<int> findduiresult = FindDui(cardsStat, 0);

            //找出飞机
            List<int> feijiArray_math = FindFeiji(cardsStat, cardkeys, 0, 2);
            List<int> feijiArray = new List<int>();//飞机
            for (int i = 0; i < feijiArray_math.Count; i++)
            {
                feijiArray.Add(feijiArray_math[i]);
                if (feijiArray.IndexOf(feijiArray_math[i] + 1) == -1)
                {
                    feijiArray.Add(feijiArray_math[i] + 1);
                }
            }

            //找出三牌
            List<int> sanArr = FindSandai(cardsStat, 0);
            //顺便把炸弹也找出来
            List<int> zhadanArray = FindZhadan(cardsStat, 0);

            List<int> canUse = new List<int>();
            for (int i = 0; i < findduiresult.Count; i++)
            {
                // Requiring exactly two cards keeps triples and bombs out of this first group.
                if (findduiresult[i] > cardvalue && cardsStat[findduiresult[i]] == 2 && liandui.IndexOf(findduiresult[i]) == -1 && shunBomb.IndexOf(findduiresult[i]) == -1)
                {
                    canUse.Add(findduiresult[i]);
                }
            }
            for (int i = 0; i < liandui.Count; i++)
            {
                if (liandui[i] > cardvalue && cardsStat[liandui[i]] == 2 && shunBomb.IndexOf(liandui[i]) == -1)
                {
                    canUse.Add(liandui[i]);
                }
            }

            for (int i = 0; i < sanArr.Count; i++)
            {
                if (sanArr[i] > cardvalue && feijiArray.IndexOf(sanArr[i]) == -1 && zhadanArray.IndexOf(sanArr[i]) == -1)
                {
                    canUse.Add(sanArr[i]);
                }
            }
            for (int i = 0; i < feijiArray.Count; i++)
            {
                if (feijiArray[i] > cardvalue && zhadanArray.IndexOf(feijiArray[i]) == -1)
                {
                    canUse.Add(feijiArray[i]);
                }
            }

            // Each chosen rank contributes its first two cards.
            for (int i = 0; i < canUse.Count; i++)
            {
                List<int> zuhe = new List<int>();
                zuhe.Add(cardsDict[canUse[i]][0]);
                zuhe.Add(cardsDict[canUse[i]][1]);
                tips.Add(zuhe);
            }

            //查找炸弹
            if (zhadanArray?.Count > 0)
            {
                for (int i = 0; i < zhadanArray.Count; i++)
                {
                    tips.Add(cardsDict[zhadanArray[i]]);
                }
            }

            //查看王炸
            if (hasBoomBoom)
            {
                List<int> zuheWByWang = new List<int>();
                zuheWByWang.Add(CARDKEYXW);
                zuheWByWang.Add(CARDKEYDW);
                tips.Add(zuheWByWang);
            }

            // Run ranks held twice are offered last, lowest first, unless they were already
            // offered above.
            for (int i = 0; i < shunBomb.Count; i++)
            {
                if (shunBomb[i] > cardvalue && cardsStat[shunBomb[i]] == 2 && canUse.IndexOf(shunBomb[i]) == -1)
                {
                    List<int> zuhe = new List<int>();
                    zuhe.Add(cardsDict[shunBomb[i]][0]);
                    zuhe.Add(cardsDict[shunBomb[i]][1]);
                    tips.Add(zuhe);
                }
            }

            return tips;
        }


        /// <summary>
        /// Orders three-card hints above cardvalue. First come triples outside triple runs, bombs
        /// and tmpZhadans, then triple-run ranks outside bombs and tmpZhadans, then three cards
        /// from each higher bomb. Whole bombs and the joker pair follow, and finally any higher
        /// triples that the earlier groups did not take.
        /// </summary>
        private static List<List<int>> FindSanzhangBySort(Dictionary<int, List<int>> cards_dict, Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue)
        {
            List<List<int>> tips = new List<List<int>>();

            //检查是不是有大小王
            bool hasBoomBoom = cardkeys.IndexOf(CARDKEYXW) != -1 && cardkeys.IndexOf(CARDKEYDW) != -1;

            //找出拆分的炸弹
            List<int> tmpZhadans = new List<int>();
            //找出所以的炸弹
            List<int> _zhadans = new List<int>();
            //找出顺子
            List<int> shunBomb = new List<int>();
            // Uses the same run scan as the single and pair helpers, plus an extra count that can
            // place run keys into tmpZhadans; those ranks are held back from the first two groups.
            for (int i = 0; i < cardkeys.Count; i++)
            {
                bool isFind = false;
                bool isChaifen = false;
                while (i + 4 < cardkeys.Count)
                {
                    if (cardkeys[i] >= CARDKEYJ)
                    {
                        break;
                    }
                    if (cardkeys[i + 4] - cardkeys[i] != 4)
                    {
                        break;
                    }

                    isFind = true;
                    isChaifen = false;
                    shunBomb.Add(cardkeys[i]);

                    //判断是不是可拆分的炸弹
                    int temCount = 0;
                    // Counts the keys at positions i through 4 of cardkeys that are held more than
                    // once. A count under three sets isChaifen and records the start in
                    // tmpZhadans; if isChaifen is still set after the last start, the run's last
                    // four keys are recorded too.
                    for (int tmpIndex = i; tmpIndex < 5; tmpIndex++)
                    {
                        if (cardsStat[cardkeys[tmpIndex]] != 1)
                        {
                            temCount = temCount + 1;
                        }
                    }

                    if (temCount < 3)
                    {
                        //可拆分
                        isChaifen = true;
                        tmpZhadans.Add(cardkeys[i]);
                    }

                    i = i + 1;
                }
                if (isFind)
                {
                    if (isChaifen)
                    {//顺子中，并且可拆分
                        tmpZhadans.Add(cardkeys[i]);
                        tmpZhadans.Add(cardkeys[i + 1]);
                        tmpZhadans.Add(cardkeys[i + 2]);
                        tmpZhadans.Add(cardkeys[i + 3]);
                    }

                    shunBomb.Add(cardkeys[i]);
                    shunBomb.Add(cardkeys[i + 1]);
                    shunBomb.Add(cardkeys[i + 2]);
                    shunBomb.Add(cardkeys[i + 3]);

                    i = i + 3;//用掉最后四位
                    isFind = false;

                }
                if (hasBoomBoom && cardkeys[i] >= CARDKEYXW)
                {
                    //不拆王炸
                }
                else
                {
                    _zhadans.Add(cardkeys[i]);
                }

            }


            //找出飞机
            List<int> feijiArray_math = FindFeiji(cardsStat, cardkeys, 0, 2);
            List<int> feijiArray = new List<int>();//飞机
            for (int i = 0; i < feijiArray_math.Count; i++)
            {
                feijiArray.Add(feijiArray_math[i]);
                if (feijiArray.IndexOf(feijiArray_math[i] + 1) == -1)
                {
                    feijiArray.Add(feijiArray_math[i] + 1);
                }
            }

            //找出三牌
            List<int> sanArr = FindSandai(cardsStat, 0);
            //顺便把炸弹也找出来
            List<int> zhadanArray = FindZhadan(cardsStat, 0);

            List<int> canUse = new List<int>();
            for (int i = 0; i < sanArr.Count; i++)
            {
                if (sanArr[i] > cardvalue && feijiArray.IndexOf(sanArr[i]) == -1 && zhadanArray.IndexOf(sanArr[i]) == -1 && tmpZhadans.IndexOf(sanArr[i]) == -1)
                {
                    canUse.Add(sanArr[i]);
                }
            }
            for (int i = 0; i < feijiArray.Count; i++)
            {
                if (feijiArray[i] > cardvalue && zhadanArray.IndexOf(feijiArray[i]) == -1 && tmpZhadans.IndexOf(feijiArray[i]) == -1)
                {
                    canUse.Add(feijiArray[i]);
                }
            }
            // Bomb ranks yield their first three cards here, ahead of the full bombs added below.
            for (int i = 0; i < zhadanArray.Count; i++)
            {
                if (zhadanArray[i] > cardvalue)
                {
                    canUse.Add(zhadanArray[i]);
                }
            }

            for (int i = 0; i < canUse.Count; i++)
            {
                List<int> zuhe = new List<int>();
                zuhe.Add(cards_dict[canUse[i]][0]);
                zuhe.Add(cards_dict[canUse[i]][1]);
                zuhe.Add(cards_dict[canUse[i]][2]);
                tips.Add(zuhe);
            }

            //查找炸弹
            if (zhadanArray?.Count > 0)
            {
                for (int i = 0; i < zhadanArray.Count; i++)
                {
                    tips.Add(cards_dict[zhadanArray[i]]);
                }
            }

            //查看王炸
            if (hasBoomBoom)
            {
                List<int> zuheWByWang = new List<int>();
                zuheWByWang.Add(CARDKEYXW);
                zuheWByWang.Add(CARDKEYDW);
                tips.Add(zuheWByWang);
            }

            for (int i = 0; i < sanArr.Count; i++)
            {
                // Picks up the higher triples skipped above, such as tmpZhadans ranks, and adds
                // them as whole triples at the end.
                if (!(canUse.IndexOf(sanArr[i]) != -1 || sanArr[i] <= cardvalue))
                {
                    List<int> zuhe = new List<int>();
                    zuhe.Add(cards_dict[sanArr[i]][0]);
                    zuhe.Add(cards_dict[sanArr[i]][1]);
                    zuhe.Add(cards_dict[sanArr[i]][2]);
                    tips.Add(zuhe);
                }
            }
            return tips;
        }
        /// <summary>
        /// Rank keys held at least twice and above cardvalue, in ascending order; triples and bombs
        /// are included.
        /// </summary>
        static List<int> FindDui(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> m_result = new List<int>();
            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value >= 2 && _key.Key > cardvalue)
                {
                    m_result.Add(_key.Key);
                }
            }
            m_result.Sort();
            return m_result;
        }

        /// <summary>
        /// Returns start keys of count consecutive ranks above cardvalue, each held at least twice.
        /// Runs whose last key would be 15 are rejected, and count 0 returns nothing. Example:
        /// counts 5:2, 6:3, 7:2, 8:2 with count 3 give starts 5 and 6.
        /// </summary>
        static List<int> FindLianDui(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count)
        {
            List<int> myResult = new List<int>();
            if (count == 0)
            {
                return myResult;
            }
            // For cardvalue 12 and count 3, any run would have to end at 15 or higher, so no
            // search is done.
            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return myResult;
            }
            bool isRun;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if ((cardkeys[i]) > cardvalue && (i + count - 1) < cardkeys.Count && (cardkeys[i + count - 1] == (cardkeys[i] + count - 1)) && (cardkeys[i] + count - 1) != CARDKEYE)
                {
                    isRun = true;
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
                        myResult.Add(cardkeys[i]);
                    }
                }
            }
            return myResult;
        }


        /// <summary>
        /// Rank keys held three or more times above cardvalue, in ascending order, so bombs appear
        /// here too.
        /// </summary>
        static List<int> FindSandai(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> m_result = new List<int>();

            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value >= 3 && _key.Key > cardvalue)
                {
                    m_result.Add(_key.Key);
                }
            }
            m_result.Sort();
            return m_result;
        }

        /// <summary>
        /// Returns start keys of count consecutive ranks above cardvalue, each held at least three
        /// times, or exactly three times when withPair is set; key 15 may be neither the first nor
        /// the last rank. IsFeijhiDui sets withPair, so a rank held four times cannot be a triple
        /// rank there.
        /// </summary>
        static List<int> FindFeiji(Dictionary<int, int> cardsStat, List<int> cardkeys, int cardvalue, int count, bool withPair = false)
        {
            List<int> myResult = new List<int>();
            if (count == 0)
            {
                return myResult;
            }
            if (cardvalue + count - 1 >= CARDKEYA)
            {
                return myResult;
            }
            bool isRun;
            for (int i = 0; i < cardkeys.Count; i++)
            {
                if (cardkeys[i] != CARDKEYE && (cardkeys[i]) > cardvalue && (i + count - 1) < cardkeys.Count && (cardkeys[i + count - 1] == (cardkeys[i] + count - 1)) && (cardkeys[i + count - 1] != CARDKEYE))
                {
                    isRun = true;
                    for (int j = i; j < i + count; j++)
                    {
                        if (withPair)
                        {
                            if (cardsStat[cardkeys[j]] != 3)
                            {
                                isRun = false;
                                break;
                            }
                        }
                        else if (cardsStat[cardkeys[j]] < 3)
                        {
                            isRun = false;
                            break;
                        }
                    }
                    if (isRun)
                    {
                        myResult.Add(cardkeys[i]);
                    }
                }
            }
            return myResult;
        }

        /// <summary>
        /// Rank keys held exactly four times above cardvalue, in ascending order.
        /// </summary>
        static List<int> FindZhadan(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> m_result = new List<int>();
            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value == 4)
                {
                    if (_key.Key > cardvalue)
                    {
                        m_result.Add(_key.Key);
                    }
                }
            }
            m_result.Sort();
            return m_result;
        }

        /// <summary>
        /// Tests the patterns in a fixed order and returns the first match: single-key sets by
        /// count, two-key sets of four or five cards and the joker pair, then runs, pair runs,
        /// triple runs, triples with singles, triples with pairs, four with two, four with two
        /// pairs and consecutive bombs. Each predicate rewrites keyvalue, so the value left on
        /// return belongs to the predicate that matched. cardTypeId lets a matching type 9 or type
        /// 12 reading be skipped so that a later reading is tried.
        /// </summary>
        private static int GetCardType(Dictionary<int, int> cardsStat, List<int> cardkeys, List<int> cards, out int keyvalue, out int feijicount, int cardTypeId = 0)
        {
            keyvalue = 0;
            feijicount = 0;
            if (cardsStat == null || cardsStat.Count == 0)
            {
                return 0;
            }

            // With one key, one, two or four cards give types 1, 2 and 13, and three cards give
            // type 3. A lone joker is type 1 with key 52 or 53.
            if (cardsStat.Count == 1)
            {
                foreach (KeyValuePair<int, int> _key in cardsStat)
                {
                    //检查单牌
                    if (cardsStat[_key.Key] == 1)
                    {
                        keyvalue = _key.Key;
                        return 1;
                    }//检查对牌
                    else if (cardsStat[_key.Key] == 2)
                    {
                        keyvalue = _key.Key;
                        return 2;
                    }//检查三牌
                    else if (cardsStat[_key.Key] == 3 && cards.Count == 3)
                    {
                        keyvalue = _key.Key;
                        return 3;
                    }//检查炸弹
                    else if (cardsStat[_key.Key] == 4)
                    {
                        keyvalue = _key.Key;
                        return CARDKEYk;
                    }
                }
            }
            else if (cardkeys.Count == 2)
            {
                //3带1
                if (cards.Count == 4 && IsSandaiDan(cardsStat, cardkeys, out keyvalue))
                {
                    // Four cards over two keys where one key is held three times, such as 777 5,
                    // give lead 7.
                    return 4;
                }
                else if (cards.Count == 5 && IsSandaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    // Five cards split as three plus two, such as 777 55; 7777 5 fails because the
                    // other key must be held twice.
                    return 5;
                }
                else if (cards.Count == 2 && cards.IndexOf(CARDKEYXW) != -1 && cards.IndexOf(CARDKEYDW) != -1)
                {
                    // The two jokers are keys 52 and 53, two keys with one card each.
                    return CARDKEYA;
                }
            }

            if (cardkeys.Count >= 2)
            {
                //顺子
                if (cardkeys.Count >= 5 && IsShunzi(cardsStat, cardkeys, out keyvalue))
                {
                    // A run needs five or more distinct keys, each held once.
                    return 6;
                }//连对
                else if (cardkeys.Count >= 3 && IsLiandui(cardsStat, cardkeys, out keyvalue))
                {
                    return 7;
                }
                //飞机
                else if (cards.Count % 3 == 0 && cardkeys.Count >= 2 && IsFeijhi0(cardsStat, cardkeys, out keyvalue))
                {
                    // Every key held exactly three times and gapless, such as 333 444 with lead 3.
                    return 8;
                }//飞机带单
                else if (cards.Count % 4 == 0 && IsFeijhiDan(cardsStat, cardkeys, out keyvalue))
                {
                    if (cardTypeId == 0 || cardTypeId == 9)
                    {//没传参数或这是这个类型
                        // Skipped when the hint names another type, so 3333 4444 can fall through
                        // to the type 12 reading.
                        return 9;
                    }
                }
                //飞机带对
                if (cards.Count % 5 == 0 && cardkeys.Count >= 3 && IsFeijhiDui(cardsStat, cardkeys, out keyvalue))
                {
                    // Example: 333 444 55 66 (ten cards) has lead 3.
                    return 10;
                }//4代2单
                else if (cardkeys.Count >= 2 && IsSiDaiDan(cardsStat, cardkeys, out keyvalue))
                {
                    return 11;
                }//4代2对
                else if (cardkeys.Count >= 2 && IsSiDaiDui(cardsStat, cardkeys, out keyvalue))
                {
                    if (cardTypeId == 0 || cardTypeId == 12)
                    {//没传参数或这是这个类型
                        return 12;
                    }
                }
                //炸弹
                if (IsLianZha(cardsStat, cardkeys, out keyvalue))
                {
                    // Consecutive four-of-a-kind sets that no earlier test accepted, such as 3333
                    // 4444 under a hint other than 0, 9 or 12, are reported as type 9.
                    return 9;
                }
            }

            return 0;
        }


        //4代2对判断
        static bool IsSiDaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count != 2 && cardkeys.Count != 3)
            {
                return false;
            }
            int sum = 0;
            foreach (int _num in cardsStat.Values)
            {
                sum += _num;
            }
            if (sum != 8)
            {
                return false;
            }

            bool hasFour = true;
            // hasFour stays true only if every key holds four cards; keyvalue then ends as the
            // highest key.
            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value != 4)
                {
                    hasFour = false;
                    break;
                }
                if (_key.Key > keyvalue)
                {
                    keyvalue = _key.Key;
                }
            }
            if (hasFour && keyvalue > 0)
            {//8个4，则是炸弹
                return true;
            }
            // Otherwise, the key held four or more times becomes keyvalue, and every other key
            // must be held exactly twice.
            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value >= 4)
                {
                    keyvalue = _key.Key;
                }
            }
            foreach (int _key in cardsStat.Keys)
            {
                if (_key != keyvalue && cardsStat[_key] != 2)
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
        /// Accepts six cards: a four-of-a-kind plus one other rank held twice (two keys), or plus
        /// two ranks held once each (three keys). Example: 5555 88 and 5555 8 9 both give keyvalue
        /// 5.
        /// </summary>
        static bool IsSiDaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            int sum = 0;
            foreach (int _num in cardsStat.Values)
            {
                sum += _num;
            }

            if (sum != 6)
            {
                return false;
            }

            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value >= 4)
                {
                    keyvalue = _key.Key;
                }
            }
            if (cardsStat.Count == 2)
            {
                foreach (int _key in cardsStat.Keys)
                {
                    if (_key != keyvalue && cardsStat[_key] != 2)
                    {
                        return false;
                    }
                }
            }
            else if (cardsStat.Count == 3)
            {
                foreach (int _key in cardsStat.Keys)
                {
                    if (_key != keyvalue && cardsStat[_key] != 1)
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

        /// <summary>
        /// True when every key is held once, no key exceeds 14 and the keys form one gapless
        /// stretch of five or more; keyvalue is the lowest key. Example: keys 10 to 14 pass, while
        /// a set holding key 15 or a joker fails the maximum check.
        /// </summary>
        static bool IsShunzi(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 5)
            {
                return false;
            }
            List<int> tmpkys = cardkeys;

            if (tmpkys.Max() > CARDKEYA)
            {
                return false;
            }
            if ((tmpkys.Max()) - (tmpkys.Min()) + 1 == tmpkys.Count)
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
        /// Reads the cards as a run of ranks each held exactly three times plus one pair per
        /// triple, where a rank held four times counts as two pairs. The number of triples is the
        /// total card count / 5. Example: 333 444 5555 gives two triples; CheckDuiZiCount subtracts
        /// 3 from keys 3 and 4, leaving 0, 0 and 4, which make two pairs, so keyvalue is 3.
        /// </summary>
        static bool IsFeijhiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 3)
            {
                return false;
            }
            int sum = 0;
            foreach (int _num in cardsStat.Values)
            {
                // A key held once rules the set out, since each key must form a triple or one or
                // two pairs.
                if (_num != 2 && _num != 3 && _num != 4)
                {
                    return false;
                }
                sum += _num;
            }
            int feijiCount = sum / 5;
            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, feijiCount, true);
            if (tmpkys.Count == 0 || tmpkys.Max() > CARDKEYA)
            {
                return false;
            }

            if (!CheckDuiZiCount(cardsStat, cardkeys, tmpkys, feijiCount))
            {
                return false;
            }

            if ((tmpkys.Max()) - (tmpkys.Min()) + 1 == tmpkys.Count)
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

        //检查飞机带2的位置合不合法
        static bool CheckDuiZiCount(Dictionary<int, int> _cardsStat, List<int> _cardkeys, List<int> tmpkys, int feijiCount)
        {
            bool myResult = true;
            Dictionary<int, int> tmpStat = new Dictionary<int, int>();
            foreach (int _key in tmpkys)
            {
                myResult = true;
                tmpStat.Clear();
                tmpStat = GameUtils.Clone(_cardsStat);
                for (int i = 0; i < feijiCount; i++)
                {
                    // The triple ranks run consecutively from _key, matching how FindFeiji reports
                    // starts.
                    tmpStat[_key + i] -= 3;
                }// 先把三个去掉

                int resultSum = 0;
                foreach (int _tmpStatKey in tmpStat.Keys)
                {
                    int result = tmpStat[_tmpStatKey];
                    if (result != 0 && (result % 2 > 0))
                    {
                        myResult = false; // 奇出的数不是2的整数倍
                        break;
                    }
                    resultSum += result / 2;
                }

                if (resultSum != feijiCount)
                {
                    myResult = false;
                }

                if (myResult)
                {
                    return myResult;
                }
            }
            return myResult;
        }

        /// <summary>
        /// True when every key is held exactly four times, none is 15, and the keys include a run
        /// of total / 4 consecutive keys. With all counts at four, that run must cover every key,
        /// so the whole set is one stretch of consecutive bombs; keyvalue is the lowest key.
        /// Example: 3333 4444 gives 3.
        /// </summary>
        static bool IsLianZha(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }

            int sum = 0;
            foreach (int _num in cardsStat.Values)
            {
                sum += _num;
            }

            if (sum % 2 != 0 && sum < 8)
            {
                return false;
            }

            //不能有333 444
            if (cardkeys.IndexOf(CARDKEYE) != -1)
            {
                return false;
            }


            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, sum / 4);
            if (tmpkys.Count == 0 || tmpkys.Max() > CARDKEYA)
            {
                return false;
            }
            foreach (int _key in cardsStat.Keys)
            {
                if (cardsStat[_key] != 4)
                {
                    return false;
                }
            }

            keyvalue = cardkeys[0];
            return true;
        }

        /// <summary>
        /// Reads the cards as total / 4 consecutive ranks held three or more times, plus the same
        /// number of extra cards; keyvalue is the lowest start. Example: 333 444 5 6 has 8 cards,
        /// so two consecutive triples starting at 3 are needed, giving keyvalue 3.
        /// </summary>
        static bool IsFeijhiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }
            int sum = 0;
            foreach (int _num in cardsStat.Values)
            {
                sum += _num;
            }
            if (sum % 2 != 0 && sum < 8)
            {
                return false;
            }

            List<int> tmpkys = FindFeiji(cardsStat, cardkeys, 0, sum / 4);
            if (tmpkys.Count == 0 || tmpkys.Max() > CARDKEYA)
            {
                return false;
            }

            // When several starts fit, they must be adjacent: 333 444 555 666 with 12 cards has
            // starts 3 and 4, which pass.
            if ((tmpkys.Max()) - (tmpkys.Min()) + 1 == tmpkys.Count)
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
        /// Accepts only sets in which every key is held exactly three times, the keys are gapless,
        /// none is 15 and none exceeds 14; keyvalue is the lowest key.
        /// </summary>
        static bool IsFeijhi0(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            if (cardkeys.Count < 2)
            {
                return false;
            }

            foreach (int _num in cardkeys)
            {
                if (_num == CARDKEYE)
                {
                    return false;
                }
            }

            List<int> tmpkys = null;
            if (tmpkys == null)
            {
                tmpkys = cardkeys;
            }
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
        /// Accepts three or more gapless keys, each held exactly twice and none above 14. Example:
        /// 55 66 77 gives keyvalue 5, while adding a third 7 makes it fail.
        /// </summary>
        static bool IsLiandui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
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
        /// Returns the key held three or more times. GetCardType calls this only for four cards
        /// over two keys, so a match means three of one rank plus one card.
        /// </summary>
        static bool IsSandaiDan(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value >= 3)
                {
                    keyvalue = _key.Key;
                }
            }
            if (keyvalue > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the key held three or more times when the other key is held exactly twice. For
        /// the five-card, two-key sets GetCardType passes in, this accepts 3 + 2 and rejects 4 + 1.
        /// </summary>
        static bool IsSandaiDui(Dictionary<int, int> cardsStat, List<int> cardkeys, out int keyvalue)
        {
            keyvalue = 0;
            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value >= 3)
                {
                    keyvalue = _key.Key;
                }
            }
            if (cardsStat.Count == 2)
            {
                foreach (int _key in cardsStat.Keys)
                {
                    if (_key != keyvalue && cardsStat[_key] != 2)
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
        /// Counts the four-of-a-kind ranks in allcards and adds one when both jokers are present.
        /// Jokers are kept out of the rank tables here, so only normal keys 3 to 15 can count, and
        /// all of them lie above the cardvalue 2 passed to FindZhadan.
        /// </summary>
        public static int FindZhadanNum(List<int> allcards)
        {
            Dictionary<int, List<int>> cardsDict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            List<int> cardkeys = new List<int>();
            int cardKey = 0;
            bool hasXW = false;
            bool hasDW = false;
            foreach (int card in allcards)
            {
                if (card == CARDKEYXW)
                {
                    hasXW = true;
                }
                else if (card == CARDKEYDW)
                {
                    hasDW = true;
                }
                else
                {
                    cardKey = card % 13 + 1;
                   
                    //让334455算更大牌型
                    if (cardKey < 3)
                    {
                        cardKey += 13;
                    }
                    if (!cardsDict.ContainsKey(cardKey))
                    {
                        cardsDict.Add(cardKey, new List<int>());
                        cardsStat.Add(cardKey, 0);
                        cardkeys.Add(cardKey);
                    }
                    cardsDict[cardKey].Add(card);
                    cardsStat[cardKey] += 1;
                }
            }
            cardkeys.Sort();
            int zhadanCount = FindZhadan(cardsStat, 2).Count;
            if (hasDW && hasXW)
            {
                zhadanCount = zhadanCount + 1;
            }

            return zhadanCount;
        }

        public static List<int> FindZhadanList(List<int> allcards)
        {
            return new List<int>();
        }


        /// <summary>
        /// Sorts the sandai.
        /// </summary>
        /// <returns>The sandai.</returns>
        /// <param name="alloutcards">Alloutcards.</param>

        public static List<int> SortSandai(List<int> alloutcards)
        {
            // Orders cards for a triples-with-singles reading. First come the first three cards of
            // each rank held three or more times, highest rank first. The remaining ranks follow,
            // highest first: single cards, both cards of pairs, and only the fourth card of ranks
            // held four times, whose first three already came out with the triples. Example: 3333
            // 4444 becomes 444 333 4 3.
            List<int> tmpList = new List<int>();
            Dictionary<int, List<int>> cards_dict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            int cardKey = 0;
            foreach (int card in alloutcards)
            {
                if (card > 51)
                {
                    cardKey = card;
                }
                else
                {
                    cardKey = card % 13 + 1;
                }
                //让334455算更大牌型
                if (cardKey < 3)
                {
                    cardKey += 13;
                }
                if (!cards_dict.ContainsKey(cardKey))
                {
                    cards_dict.Add(cardKey, new List<int>());
                    cardsStat.Add(cardKey, 0);
                }
                cards_dict[cardKey].Add(card);
                cardsStat[cardKey] += 1;
            }
            List<int> sanList = FindSandai(cardsStat, 0);
            for (int i = sanList.Count - 1; i >= 0; i--)
            {
                tmpList.Add(cards_dict[sanList[i]][0]);
                tmpList.Add(cards_dict[sanList[i]][1]);
                tmpList.Add(cards_dict[sanList[i]][2]);
            }

            List<int> tempArr = new List<int>();
            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value != 3)
                {
                    tempArr.Add(_key.Key);
                }
            }
            tempArr.Sort();

            for (int i = tempArr.Count - 1; i >= 0; i--)
            {
                if (cards_dict[tempArr[i]].Count == 1)
                {
                    tmpList.Add(cards_dict[tempArr[i]][0]);
                }
                else if (cards_dict[tempArr[i]].Count > 3)
                {
                    tmpList.Add(cards_dict[tempArr[i]][3]);
                }
                else if (cards_dict[tempArr[i]].Count == 2)
                {
                    tmpList.Add(cards_dict[tempArr[i]][0]);
                    tmpList.Add(cards_dict[tempArr[i]][1]);
                }
            }
            return tmpList;
        }


        /// <summary>
        /// Rank keys held exactly three times above cardvalue, in ascending order; unlike
        /// FindSandai, ranks held four times are excluded.
        /// </summary>
        static List<int> FindNumSan(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> m_result = new List<int>();

            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value == 3 && _key.Key > cardvalue)
                {
                    m_result.Add(_key.Key);
                }
            }
            m_result.Sort();
            return m_result;
        }


        /// <summary>
        /// Orders cards for a triples-with-pairs reading. Ranks held exactly three times come
        /// first, highest first. Then the other ranks follow, highest first: ranks held four times
        /// are written whole, then pairs and single cards as they come.
        /// </summary>
        public static List<int> SortFeijiWithPair(List<int> alloutcards)
        {
            List<int> tmpList = new List<int>();
            Dictionary<int, List<int>> cards_dict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            int cardKey = 0;
            foreach (int card in alloutcards)
            {
                cardKey = card % 13 + 1;
                //让334455算更大牌型
                if (cardKey < 3)
                {
                    cardKey += 13;
                }
                if (!cards_dict.ContainsKey(cardKey))
                {
                    cards_dict.Add(cardKey, new List<int>());
                    cardsStat.Add(cardKey, 0);
                }
                cards_dict[cardKey].Add(card);
                cardsStat[cardKey] += 1;
            }
            List<int> sanList = FindNumSan(cardsStat, 0);
            for (int i = sanList.Count - 1; i >= 0; i--)
            {
                tmpList.Add(cards_dict[sanList[i]][0]);
                tmpList.Add(cards_dict[sanList[i]][1]);
                tmpList.Add(cards_dict[sanList[i]][2]);
            }

            List<int> tempArr = new List<int>();
            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value != 3)
                {
                    tempArr.Add(_key.Key);
                }
            }
            tempArr.Sort();

            for (int i = tempArr.Count - 1; i >= 0; i--)
            {
                if (cards_dict[tempArr[i]].Count == 1)
                {
                    tmpList.Add(cards_dict[tempArr[i]][0]);
                }
                else if (cards_dict[tempArr[i]].Count > 3)
                {
                    tmpList.Add(cards_dict[tempArr[i]][0]);
                    tmpList.Add(cards_dict[tempArr[i]][1]);
                    tmpList.Add(cards_dict[tempArr[i]][2]);
                    tmpList.Add(cards_dict[tempArr[i]][3]);
                }
                else if (cards_dict[tempArr[i]].Count == 2)
                {
                    tmpList.Add(cards_dict[tempArr[i]][0]);
                    tmpList.Add(cards_dict[tempArr[i]][1]);
                }
            }
            return tmpList;
        }

        /// <summary>
        /// Rank keys held exactly four times above cardvalue, in ascending order.
        /// </summary>
        static List<int> FindSi(Dictionary<int, int> cardsStat, int cardvalue)
        {
            List<int> m_result = new List<int>();

            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value == 4 && _key.Key > cardvalue)
                {
                    m_result.Add(_key.Key);
                }
            }
            m_result.Sort();
            return m_result;
        }
        /// <summary>
        /// Orders cards for a four-with-extras reading. Each rank held four times comes first,
        /// highest first, followed by ranks held once or twice, highest first. The jokers get keys
        /// 16 and 17, so they sort above every normal key and keep separate keys. Example: 5555 77
        /// 99 becomes 5555 99 77.
        /// </summary>
        public static List<int> SortSidai(List<int> alloutcards)
        {
            List<int> tmpList = new List<int>();
            Dictionary<int, List<int>> cards_dict = new Dictionary<int, List<int>>();
            Dictionary<int, int> cardsStat = new Dictionary<int, int>();
            int cardKey = 0;
            foreach (int card in alloutcards)
            {
                if (card == CARDKEYXW)
                {
                    cardKey = 16;
                }
                else if (card == CARDKEYDW)
                {
                    cardKey = 17;
                }
                else
                {
                    cardKey = card % 13 + 1;
                    if (cardKey < 3)
                    {
                        cardKey += 13;
                    }
                }

                if (!cards_dict.ContainsKey(cardKey))
                {
                    cards_dict.Add(cardKey, new List<int>());
                    cardsStat.Add(cardKey, 0);
                }
                cards_dict[cardKey].Add(card);
                cardsStat[cardKey] += 1;
            }

            List<int> sanList = FindSi(cardsStat, 0);
            for (int i = sanList.Count - 1; i >= 0; i--)
            {
                tmpList.Add(cards_dict[sanList[i]][0]);
                tmpList.Add(cards_dict[sanList[i]][1]);
                tmpList.Add(cards_dict[sanList[i]][2]);
                tmpList.Add(cards_dict[sanList[i]][3]);
            }

            List<int> tempArr = new List<int>();
            foreach (KeyValuePair<int, int> _key in cardsStat)
            {
                if (_key.Value != 4)
                {
                    tempArr.Add(_key.Key);
                }
            }
            tempArr.Sort();
            for (int i = tempArr.Count - 1; i >= 0; i--)
            {
                if (cards_dict[tempArr[i]].Count == 1)
                {
                    tmpList.Add(cards_dict[tempArr[i]][0]);
                }
                else if (cards_dict[tempArr[i]].Count == 2)
                {
                    tmpList.Add(cards_dict[tempArr[i]][0]);
                    tmpList.Add(cards_dict[tempArr[i]][1]);
                }
            }

            return tmpList;
        }

        /// <summary>
        /// 比较两个牌组相不相等
        /// </summary>
        /// <returns><c>true</c>, if two arrays were compared, <c>false</c> otherwise.</returns>
        /// <param name="arrayA">Array a.</param>
        /// <param name="arrayB">Array b.</param>
        protected static bool CompareListEqual(List<int> arrayA, List<int> arrayB)
        {
            // Order matters: [1,2] and [2,1] compare unequal. The loop stops at the first position
            // that differs.
            bool compareResult = true;
            int i = 0;
            if (arrayA.Count == arrayB.Count)
            {
                while (compareResult && i < arrayA.Count)
                {
                    if (arrayA[i] != arrayB[i])
                    {
                        compareResult = false;
                    }
                    i++;
                }
            }
            else
            {
                compareResult = false;
            }
            return compareResult;
        }

        /// <summary>
        /// 将addTip添加addInTips中，并且检查是不是重复项,add The cards list addInTips The cards list check the Repeated cards
        /// </summary>
        /// <returns>The list2 tips.</returns>
        /// <param name="addTip">Add tip.</param>
        /// <param name="addInTips">Add in tips.</param>
        static List<List<int>> AddList2Tips(List<int> addTip, List<List<int>> addInTips)
        {
            // Compares addTip against each stored list, element by element and in order, so a
            // reordered copy of an existing hint is still added.
            for (int i = 0; i < addInTips.Count; i++)
            {
                if (CompareListEqual(addTip, addInTips[i]))
                {
                    return addInTips;//发现相同 退出
                }
            }
            // Stores a new list filled from addTip rather than addTip itself, so callers may keep
            // changing addTip without affecting stored hints. The same addInTips object is
            // returned.
            addInTips.Add(new List<int>());
            foreach (int _num in addTip)
            {
                addInTips[addInTips.Count - 1].Add(_num);
            }

            return addInTips;
        }

    }
}
